/*
 * What CombatModule and the pickers need from an action: its name and targets, its row and
 * first-strike flags, target picking, and performing with a completion callback.
 */
using System.Collections.Generic;

public interface ICombatAction
{
    string Name { get; }
    List<CombatCharacter> Targets { get; }
    void SetOwnerVisuals( ICombatCharacterVisuals visuals );
    bool IsFirstStrike();
    bool CanBeUsedFromBackRow();
    void BeginPicking( List<CombatCharacter> allies, List<CombatCharacter> enemies,
                       SingleTargetPickerSpace.FinishedPickingTarget finishedPickingCallback );
    void Perform( AnimatedCombatAction.PerformActionCallback callback );
}
