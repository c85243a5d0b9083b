/*
 * Picks an action's targets. BeginPicking chooses and calls back when done, ConfirmPick rechecks
 * the pick against the current sides before the action is performed, and Targets holds the result.
 */
using System.Collections.Generic;

namespace SingleTargetPickerSpace
{
    public delegate void FinishedPickingTarget();
}

public interface ITargetPicker
{
    List<CombatCharacter> Targets { get; }
    void BeginPicking( List<CombatCharacter> allies, List<CombatCharacter> enemies, CombatCharacter picker,
                       SingleTargetPickerSpace.FinishedPickingTarget finishedPickingCallback );
    void ConfirmPick( List<CombatCharacter> allies, List<CombatCharacter> enemies );
}
