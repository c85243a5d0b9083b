/// <summary>
/// Damage starts at the owner's strength; CombatCharacter keeps it there as strength changes.
/// </summary>
public class DamageTargetsAction : AnimatedCombatAction
{
    public DamageTargetsAction( ITargetPicker targetPicker, ITargetedCombatAnimation animation,
                                IActionPurchaser actionPurchaser, CombatCharacter owner, bool canBeUsedFromBackRow,
                                bool isFirstStrike, string name, string description )
        : base( targetPicker, animation, actionPurchaser, owner, canBeUsedFromBackRow, isFirstStrike, name, description )
    {
        // The damage is copied once, at creation: a Knight built with strength 5 deals 5 to each
        // target until something sets Damage.
        Damage = owner.Strength;
    }

    public int Damage { get; set; }

    protected override void PerformAction( PerformActionCallback callback )
    {
        foreach( CombatCharacter target in Targets )
        {
            // Each target is told of the attacker before the damage is applied to it, one target
            // at a time.
            target.Attacked( Owner, Animation );
            target.Damage( Damage );
        }

        // The callback runs synchronously after the last target, so the owner's ActionPerformed
        // follows at once.
        callback();
    }
}
