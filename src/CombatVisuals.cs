/// <summary>
/// Places each character set up in the next slot of its side and row; one that dies gives its
/// slot back.
/// </summary>
public class CombatVisuals : ICombatVisuals
{
    private UnitPlacer _unitPlacer;

    public CombatVisuals( UnitPlacer unitPlacer )
    {
        _unitPlacer = unitPlacer;
    }

    public void SetupAsAttacker( CombatCharacterVisuals character, bool inBackRow )
    {
        character.SetPosition( _unitPlacer.GrabAttackerPosition( character, inBackRow ) );
    }

    public void SetupAsDefender( CombatCharacterVisuals character, bool inBackRow )
    {
        character.SetPosition( _unitPlacer.GrabDefenderPosition( character, inBackRow ) );
    }

    public void AttackerDied( CombatCharacterVisuals character, bool inBackRow )
    {
        _unitPlacer.ReleaseAttackerPosition( character, inBackRow );
    }

    public void DefenderDied( CombatCharacterVisuals character, bool inBackRow )
    {
        _unitPlacer.ReleaseDefenderPosition( character, inBackRow );
    }
}
