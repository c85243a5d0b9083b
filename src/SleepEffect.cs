/*
 * Stops the given character from acting this turn as soon as the effect is constructed.
 */
using UnityEngine;

public class SleepEffect
{
	private CombatCharacter _combatCharacter;

    public SleepEffect(CombatCharacter combatCharacter)
    {
        combatCharacter.CanActThisTurn = false;
    }
}
