/*
 * Targets its own owner. BeginPicking confirms at once, ignoring both lists and the picker
 * argument, and calls back synchronously. ConfirmPick rebuilds the list on every call, so it is
 * empty once the owner is dead.
 */
using System.Collections.Generic;

/// <summary>
/// Its owner is its target, while the owner lives.
/// </summary>
public class SelfTargetPicker : ITargetPicker
{
    private CombatCharacter _owner;

    public SelfTargetPicker( CombatCharacter owner )
    {
        _owner = owner;
        Targets = new List<CombatCharacter>();
    }

    public List<CombatCharacter> Targets { get; private set; }

    public void BeginPicking( List<CombatCharacter> allies, List<CombatCharacter> enemies, CombatCharacter picker,
                              SingleTargetPickerSpace.FinishedPickingTarget finishedPickingCallback )
    {
        ConfirmPick( allies, enemies );
        finishedPickingCallback();
    }

    public void ConfirmPick( List<CombatCharacter> allies, List<CombatCharacter> enemies )
    {
        // The list is cleared first, so repeated confirms never add the owner twice.
        Targets.Clear();
        if( !_owner.IsDead )
            Targets.Add( _owner );
    }
}
