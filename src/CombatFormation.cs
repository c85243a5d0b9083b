using System.Collections.Generic;

/// <summary>
/// One side of a combat. Its characters stay in it when they die.
/// </summary>
public class CombatFormation
{
    private bool _isAttacker;
    private ICombatVisuals _combatVisuals;

    public event System.Action<CombatFormation> CombatStartedEvent = delegate { };

    public CombatFormation( bool isAttacker, ICombatVisuals combatVisuals )
    {
        _isAttacker = isAttacker;
        _combatVisuals = combatVisuals;
        Characters = new List<CombatCharacter>();
    }

    public List<CombatCharacter> Characters { get; private set; }

    public CombatFormation Opponents { get; set; }

    public List<CombatCharacter> LivingCharacters { get { return Characters.FindAll( ( c ) => { return !c.IsDead; } ); } }

    /// <summary>
    /// The caller then tells the character of its formation with AddedToFormation.
    /// </summary>
    public void AddCharacterToCombat( CombatCharacter character )
    {
        Characters.Add( character );

        if( _isAttacker )
            character.SetupAsAttacker( _combatVisuals );
        else
            character.SetupAsDefender( _combatVisuals );
    }

    public void BeginCombat()
    {
        CombatStartedEvent( Opponents );
    }
}
