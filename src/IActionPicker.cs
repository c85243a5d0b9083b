/*
 * Chooses one of a character's actions per turn and reports it through finishedPickingAction.
 * RandomActionPicker leaves every lifecycle method empty.
 */
using System.Collections.Generic;

public interface IActionPicker
{
    void BeginCombat();
    void EndCombat();
    void EndTurn();
    void AddAction( ICombatAction action );
    void BeginPickingAction( List<ICombatAction> actions, List<CombatCharacter> allies, List<CombatCharacter> enemies,
                             System.Action<ICombatAction> finishedPickingAction, bool isInBackRow, CombatCharacter character );
}
