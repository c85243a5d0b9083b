using System.Collections.Generic;

/// <summary>
/// Picks at random among the actions usable from the character's row, lets the action pick its
/// targets, then reports the pick. With no usable action nothing is reported.
/// </summary>
public class RandomActionPicker : IActionPicker
{
    private IRandomAdapter _random;

    public RandomActionPicker( IRandomAdapter random )
    {
        _random = random;
    }

    public void BeginCombat()
    {
    }

    public void EndCombat()
    {
    }

    public void EndTurn()
    {
    }

    public void AddAction( ICombatAction action )
    {
    }

    public void BeginPickingAction( List<ICombatAction> actions, List<CombatCharacter> allies, List<CombatCharacter> enemies,
                                    System.Action<ICombatAction> finishedPickingAction, bool isInBackRow,
                                    CombatCharacter character )
    {
        List<ICombatAction> usable = actions.FindAll( ( action ) => { return !isInBackRow || action.CanBeUsedFromBackRow(); } );
        if( usable.Count == 0 )
            return;

        ICombatAction picked = usable[_random.Range( 0, usable.Count )];
        picked.BeginPicking( allies, enemies, () => { finishedPickingAction( picked ); } );
    }
}
