/*
 * The presentation side of a combat character: placing it as attacker or defender, its position,
 * shown block, damage, healing, HP and strength, its death, turn and combat end, and its game
 * object.
 */
using UnityEngine;

public interface ICombatCharacterVisuals
{
    void SetupAsAttacker( CombatCharacter combatCharacter, bool inBackRow, ICombatVisuals combatVisuals );
    void SetupAsDefender( CombatCharacter combatCharacter, bool inBackRow, ICombatVisuals combatVisuals );
    Vector3 GetPosition();
    void SetPosition( Vector3 position );
    void UpdateBlock( int block );
    void BlockDamage( int damage );
    void HPDamage( int damage );
    void UpdateHP( int hp, int maxHP );
    void Heal( int health );
    void UpdateStrength( int strength );
    void Die();
    void CombatEnded();
    void CombatTurnEnded();
    GameObject GetGameObject();
}
