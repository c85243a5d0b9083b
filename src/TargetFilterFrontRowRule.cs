/*
 * Narrows choices to living front-row characters; if none qualify, the unfiltered input list
 * itself is returned, dead characters included.
 */
using UnityEngine;
using System.Collections.Generic;

public class TargetFilterFrontRowRule : ITargetFilterRule
{
    public List<CombatCharacter> Filter(List<CombatCharacter> choices)
    {
        List<CombatCharacter> newChoices = new List<CombatCharacter>(choices);

        newChoices.RemoveAll(character => character.IsInBackRow == true);
        newChoices.RemoveAll(character => character.IsDead);

        if (newChoices.Count > 0)
            return newChoices;
        else
            return choices;
    }
}
