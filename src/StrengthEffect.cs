/*
 * Raises a character's strength on construction and removes the gain after the given number of
 * turn starts.
 */
using UnityEngine;

public class StrengthEffect
{
    private CombatCharacter _owner;
    private int _strength, _duration;

    public StrengthEffect(CombatCharacter owner, int strength, int duration)
    {
        _strength = strength;
        _duration = duration;
        _owner = owner;
        int preValue = _owner.Strength;
        _owner.Strength += _strength;
        // Keeps the change actually applied, so if the setter adjusts +5 to +3, expiry subtracts
        // 3.
        _strength = _owner.Strength - preValue;
        _owner.BeginTurnEvent += BeginTurn;
    }

    private void BeginTurn()
    {
        _duration--;
        if (_duration <= 0)
        {
            _owner.Strength -= _strength;
            _owner.BeginTurnEvent -= BeginTurn;
        }
    }
}
