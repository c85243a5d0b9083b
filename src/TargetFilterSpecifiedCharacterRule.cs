/*
 * Returns a copy of the choices without one given character. Unlike the row and injury rules, the
 * result can be empty.
 */
using UnityEngine;
using System.Collections.Generic;

public class TargetFilterSpecifiedCharacterRule : ITargetFilterRule
{
    private CombatCharacter _toRemove;

    public TargetFilterSpecifiedCharacterRule(CombatCharacter toRemove)
    {
        _toRemove = toRemove;
    }

    public List<CombatCharacter> Filter(List<CombatCharacter> choices)
    {
        List<CombatCharacter> newChoices = new List<CombatCharacter>(choices);

        newChoices.RemoveAll(character => character == _toRemove);

        return newChoices;
    }
}
