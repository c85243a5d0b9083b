/*
 * An abstract combat action that joins a target picker to an animation. BeginPicking hands the two
 * sides and a callback to the picker. Perform later has the picker confirm its pick against the
 * owner's current formations, plays the animation, and then runs the subclass's PerformAction.
 * Owner.ActionPerformed and the caller's callback run only once PerformAction calls back, so a
 * subclass that never calls its callback halts the turn there. Targets is read live from the
 * picker, so it always reflects the latest pick.
 */
using System.Collections.Generic;

/// <summary>
/// An action that picks its targets through its target picker and plays its animation on them
/// before it takes effect.
/// </summary>
public abstract class AnimatedCombatAction : ICombatAction
{
    public delegate void PerformActionCallback();

    private ITargetPicker _targetPicker;
    private IActionPurchaser _actionPurchaser;
    private bool _canBeUsedFromBackRow;
    private bool _isFirstStrike;

    public AnimatedCombatAction( ITargetPicker targetPicker, ITargetedCombatAnimation animation,
                                 IActionPurchaser actionPurchaser, CombatCharacter owner, bool canBeUsedFromBackRow,
                                 bool isFirstStrike, string name, string description )
    {
        _targetPicker = targetPicker;
        Animation = animation;
        _actionPurchaser = actionPurchaser;
        Owner = owner;
        _canBeUsedFromBackRow = canBeUsedFromBackRow;
        _isFirstStrike = isFirstStrike;
        Name = name;
        Description = description;
    }

    public string Name { get; private set; }

    public string Description { get; private set; }

    public List<CombatCharacter> Targets { get { return _targetPicker.Targets; } }

    protected CombatCharacter Owner { get; private set; }

    protected ITargetedCombatAnimation Animation { get; private set; }

    /// <summary>
    /// Null until SetOwnerVisuals is called, because the constructor does not set it.
    /// </summary>
    protected ICombatCharacterVisuals OwnerVisuals { get; private set; }

    public void SetOwnerVisuals( ICombatCharacterVisuals visuals )
    {
        OwnerVisuals = visuals;
    }

    public bool IsFirstStrike()
    {
        return _isFirstStrike;
    }

    public bool CanBeUsedFromBackRow()
    {
        return _canBeUsedFromBackRow;
    }

    public void BeginPicking( List<CombatCharacter> allies, List<CombatCharacter> enemies,
                              SingleTargetPickerSpace.FinishedPickingTarget finishedPickingCallback )
    {
        _targetPicker.BeginPicking( allies, enemies, Owner, finishedPickingCallback );
    }

    /// <summary>
    /// The pick is confirmed against the owner's formation and its opponents; with no target left
    /// the action only calls back.
    /// </summary>
    public void Perform( PerformActionCallback callback )
    {
        // This lets the picker recheck a pick made at the start of the turn against the formations
        // as they are now, so the pick can come back empty.
        _targetPicker.ConfirmPick( Owner.Formation.Characters, Owner.Formation.Opponents.Characters );

        if( Targets.Count == 0 )
        {
            callback();
            return;
        }

        // The empty-target check above has to come first, because LungeAnimation reads targets[0]
        // here.
        Animation.PrepareAnimation( Targets );
        Animation.BeginAnimation( () =>
        {
            PerformAction( () =>
            {
                Owner.ActionPerformed();
                callback();
            } );
        } );
    }

    protected abstract void PerformAction( PerformActionCallback callback );
}
