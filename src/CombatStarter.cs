/*
 * A Unity component. On Start it builds the two formations from the name lists, wraps them in a
 * CombatModule under a CombatDriver and begins combat; each Update then advances the driver. The
 * name lists must be filled before Start runs, as Program does right after AddComponent. Once the
 * driver reports that combat has finished, Update cleans up and disables the component.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Starts a combat between the named attackers and defenders and drives it every frame; once it
/// has finished and is cleaned up, this disables itself.
/// </summary>
public class CombatStarter : MonoBehaviour
{
    public List<string> _attackerNames = new List<string>();
    public List<string> _defenderNames = new List<string>();
    private CombatDriver _combatDriver;
    private bool _isFinished;

    void Start()
    {
        // Attackers face the defenders from below.
        var attackerPosition = new GameObject( "AttackerPosition" );
        attackerPosition.transform.position = new Vector3( 0.0f, -30.0f, 0.0f );
        var defenderPosition = new GameObject( "DefenderPosition" );
        defenderPosition.transform.position = new Vector3( 0.0f, 30.0f, 0.0f );
        var combatVisuals = new CombatVisuals( new UnitPlacer( attackerPosition, defenderPosition, 20.0f, 20.0f ) );

        var attackers = CreateFormation( true, _attackerNames, combatVisuals );
        var defenders = CreateFormation( false, _defenderNames, combatVisuals );

        _combatDriver = new CombatDriver( new CombatModule( attackers, defenders ) );
        _combatDriver.RegisterToCombatFinishedEvent( () => { _isFinished = true; } );
        _combatDriver.BeginCombat();
    }

    private CombatFormation CreateFormation( bool isAttacker, List<string> names, ICombatVisuals combatVisuals )
    {
        var formation = new CombatFormation( isAttacker, combatVisuals );
        foreach( string name in names )
        {
            CombatCharacter character = CombatFactory.CreateCombatCharacter( name );
            formation.AddCharacterToCombat( character );
            // This follows CombatFormation's order: the character is added first, then told its
            // formation.
            character.AddedToFormation( formation );
        }

        return formation;
    }

    void Update()
    {
        // The driver stays null if Start threw, for instance on an unknown name. In that case the
        // component stays enabled and never finishes.
        if( _combatDriver == null )
            return;

        _combatDriver.Update();

        if( _isFinished )
        {
            _combatDriver.CleanupCombat();
            enabled = false;
        }
    }
}
