/// <summary>
/// The board layout contract: place a character on a side and row, and free its slot on death.
/// </summary>
public interface ICombatVisuals
{
    void SetupAsAttacker( CombatCharacterVisuals character, bool inBackRow );
    void SetupAsDefender( CombatCharacterVisuals character, bool inBackRow );
    void AttackerDied( CombatCharacterVisuals character, bool inBackRow );
    void DefenderDied( CombatCharacterVisuals character, bool inBackRow );
}
