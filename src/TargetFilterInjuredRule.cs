/*
 * Keeps only characters not at maximum HP, and falls back to the full input list when everyone is
 * at full health.
 */
using UnityEngine;
using System.Collections.Generic;

public class TargetFilterInjuredRule : ITargetFilterRule
{
    public List<CombatCharacter> Filter(List<CombatCharacter> choices)
    {
        List<CombatCharacter> newChoices = new List<CombatCharacter>(choices);

        newChoices.RemoveAll(character => character.HP == character.MaxHP);

        if (newChoices.Count == 0)
            return choices;
        else
            return newChoices;
    }
}
