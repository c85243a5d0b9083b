/*
 * Narrows allies and enemies down to the characters an action may target.
 */
using System.Collections.Generic;

public interface ITargetFilter
{
    List<CombatCharacter> FilterTargetChoices( List<CombatCharacter> allies, List<CombatCharacter> enemies );
}
