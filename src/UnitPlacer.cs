/*
 * Assigns world positions to combat visuals using four slot lists, for the front and back rows of
 * attacker and defender. Grabbing fills the lowest free slot, or appends one, and turns the slot
 * index into an x offset that alternates around the anchor. Releasing nulls the slot so it can be
 * reused. Back rows sit one row offset below the attacker anchor and above the defender anchor,
 * and every position uses z of -1.
 */
using UnityEngine;
using System.Collections.Generic;

public class UnitPlacer
{
    private GameObject _attackerPosition, _defenderPosition;
    private float _unitXOffset = 20, _battleRowYOffset = 20;

    private List<CombatCharacterVisuals> _frontRowAttackerPositions = new List<CombatCharacterVisuals>();
    private List<CombatCharacterVisuals> _backRowAttackerPositions = new List<CombatCharacterVisuals>();
    private List<CombatCharacterVisuals> _frontRowDefenderPositions = new List<CombatCharacterVisuals>();
    private List<CombatCharacterVisuals> _backRowDefenderPositions = new List<CombatCharacterVisuals>();

    public UnitPlacer(GameObject attackerPosition, GameObject defenderPosition,
        float xOffset, float yOffset)
    {
        _attackerPosition = attackerPosition;
        _defenderPosition = defenderPosition;
        _unitXOffset = xOffset;
        _battleRowYOffset = yOffset;
    }

    public Vector3 GrabAttackerPosition(CombatCharacterVisuals character, bool inBackRow)
    {
        if (inBackRow)
        {
            return _attackerPosition.transform.position + new Vector3(GrabXOffsetFromPositions(character,
                _backRowAttackerPositions), -_battleRowYOffset, -1);
        }
        else
        {
            return _attackerPosition.transform.position + new Vector3(GrabXOffsetFromPositions(character,
                _frontRowAttackerPositions), 0, -1);
        }
    }

    private float GrabXOffsetFromPositions(CombatCharacterVisuals character, List<CombatCharacterVisuals> positions)
    {
        int index = FindNextAvailablePositionIndex(positions);
        // The slot is claimed before the offset is worked out, so a character grabbed twice holds
        // two slots.
        positions[index] = character;
        return GetXOffset(index);
    }

    /// <summary>
    /// Returns the first null slot, so released gaps fill before the list grows.
    /// </summary>
    private int FindNextAvailablePositionIndex(List<CombatCharacterVisuals> positions)
    {
        for (int i = 0; i < positions.Count; i++)
        {
            if (positions[i] == null)
                return i;
        }

        // insert a new position at the end
        positions.Add(null);
        return positions.Count - 1;
    }

    private float GetXOffset(int currentNumInGroup)
    {
        // Spreads units out from the centre: with an offset of 20, indices 0, 1, 2, 3 and 4 give
        // 0, 20, -20, 40 and -40.
        bool numberIsOdd = (currentNumInGroup % 2) == 1;

        if (numberIsOdd)
            return _unitXOffset * (1 + (currentNumInGroup / 2));
        else
            return _unitXOffset * -(currentNumInGroup / 2);
    }

    public Vector3 GrabDefenderPosition(CombatCharacterVisuals character, bool inBackRow)
    {
        if (inBackRow)
            return _defenderPosition.transform.position + new Vector3(GrabXOffsetFromPositions(character,
                 _backRowDefenderPositions), _battleRowYOffset, -1);
        else
            return _defenderPosition.transform.position + new Vector3(GrabXOffsetFromPositions(character,
                 _frontRowDefenderPositions), 0, -1);
    }

    /// <summary>
    /// The row flag must match the one used when grabbing; otherwise the wrong list is searched and
    /// the slot stays taken.
    /// </summary>
    public void ReleaseAttackerPosition(CombatCharacterVisuals character, bool inBackRow)
    {
        if (inBackRow)
        {
            ReleaseFromList(_backRowAttackerPositions, character);
        }
        else
        {
            ReleaseFromList(_frontRowAttackerPositions, character);
        }
    }

    private void ReleaseFromList(List<CombatCharacterVisuals> positions, CombatCharacterVisuals character)
    {
        // Only the first matching slot is cleared; releasing a character that isn't present does
        // nothing.
        int index = positions.FindIndex(ccv => ccv == character);
        if (index != -1)
            positions[index] = null;
    }

    public void ReleaseDefenderPosition(CombatCharacterVisuals character, bool inBackRow)
    {
        if (inBackRow)
        {
            ReleaseFromList(_backRowDefenderPositions, character);
        }
        else
        {
            ReleaseFromList(_frontRowDefenderPositions, character);
        }
    }
}
