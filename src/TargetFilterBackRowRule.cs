/*
 * Narrows choices to living back-row characters, and returns the original list unchanged when none
 * remain, so the picker still has candidates.
 */
using UnityEngine;
using System.Collections.Generic;

public class TargetFilterBackRowRule : ITargetFilterRule
{
    public List<CombatCharacter> Filter(List<CombatCharacter> choices)
    {
        List<CombatCharacter> newChoices = new List<CombatCharacter>(choices);

        newChoices.RemoveAll(character => character.IsInBackRow == false);
        newChoices.RemoveAll(character => character.IsDead);

        if (newChoices.Count == 0)
            return choices;
        else
            return newChoices;
    }
}
