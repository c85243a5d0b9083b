/*
 * Runs a combat in turns. RunTurn has every living character that can act pick an action, collects
 * the picks through ActionPicked and sorts them first-strike first. Each Update then starts the
 * next pick and waits for ActionPerformed before starting another. Once IsRunningTurn turns false,
 * the caller runs FinishThisTurn, which removes newly dead characters once and sets IsFinished
 * when a side has no one living.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;

/// <summary>
/// Runs the turns of a combat between an attacking and a defending formation. The actions picked
/// in a turn are performed one after another across frames, first-strike ones first.
/// </summary>
public class CombatModule : ICombatModule
{
    private CombatFormation _attackers;
    private CombatFormation _defenders;
    private bool _hasStarted;
    private int _turn;
    private List<KeyValuePair<CombatCharacter, ICombatAction>> _pickedActions = new List<KeyValuePair<CombatCharacter, ICombatAction>>();
    private bool _isPerformingAction;
    private List<CombatCharacter> _removedCharacters = new List<CombatCharacter>();

    public CombatModule( CombatFormation attackers, CombatFormation defenders )
    {
        _attackers = attackers;
        _defenders = defenders;
        _attackers.Opponents = _defenders;
        _defenders.Opponents = _attackers;
    }

    public bool IsRunningTurn { get; private set; }

    public bool IsFinished { get; private set; }

    private List<CombatCharacter> AllCharacters { get { return _attackers.Characters.Concat( _defenders.Characters ).ToList(); } }

    private List<CombatCharacter> LivingCharacters { get { return AllCharacters.FindAll( ( c ) => { return !c.IsDead; } ); } }

    public void RunTurn()
    {
        // Both formations raise CombatStartedEvent once, on the first turn, each passing its
        // opponents.
        if( !_hasStarted )
        {
            _hasStarted = true;
            _attackers.BeginCombat();
            _defenders.BeginCombat();
        }

        Debug.Log( "Turn " + ++_turn );
        IsRunningTurn = true;
        _pickedActions.Clear();

        List<CombatCharacter> living = LivingCharacters;
        living.ForEach( ( c ) => { c.BeginTurn(); } );

        foreach( CombatCharacter character in living )
        {
            if( character.CanActThisTurn )
            {
                // The whole formations are passed, dead characters included, because Characters
                // keeps them.
                character.BeginPickingAction( character.Formation.Characters, character.Formation.Opponents.Characters,
                                              ActionPicked );
            }
        }

        // This sorts only the picks already reported when RunTurn returns. OrderBy is stable, so
        // within each group the picks keep the order in which characters were asked: attackers
        // before defenders.
        _pickedActions = _pickedActions.OrderBy( ( pick ) => { return pick.Value.IsFirstStrike() ? 0 : 1; } ).ToList();
    }

    private void ActionPicked( ICombatAction action, CombatCharacter owner )
    {
        _pickedActions.Add( new KeyValuePair<CombatCharacter, ICombatAction>( owner, action ) );
    }

    /// <summary>
    /// Starts the next picked action once the one before has called back; the turn ends when none
    /// is left. An owner that has died meanwhile is skipped.
    /// </summary>
    public void Update()
    {
        if( !IsRunningTurn || _isPerformingAction )
            return;

        // Example: the picks are Archer, Knight, Wolf, and the Archer's Shoot kills the Knight.
        // The next Update drops the Knight's pick here and starts the Wolf's.
        _pickedActions.RemoveAll( ( pick ) => { return pick.Key.IsDead; } );
        if( _pickedActions.Count == 0 )
        {
            IsRunningTurn = false;
            return;
        }

        KeyValuePair<CombatCharacter, ICombatAction> next = _pickedActions[0];
        _pickedActions.RemoveAt( 0 );
        // This flag is set before Perform because Perform can call back at once, as it does for an
        // empty pick, and clear the flag within the same call.
        _isPerformingAction = true;
        next.Value.Perform( () => { ActionPerformed( next.Key, next.Value ); } );
    }

    private void ActionPerformed( CombatCharacter owner, ICombatAction action )
    {
        string targets = string.Join( ", ", action.Targets.Select( ( t ) => { return t.Name + " (HP " + t.HP + "/" + t.MaxHP + ")"; } ) );
        Debug.Log( owner.Name + " performs " + action.Name + ( targets == "" ? ": no target left" : " on " + targets ) );
        _isPerformingAction = false;
    }

    public void FinishThisTurn()
    {
        foreach( CombatCharacter character in AllCharacters )
        {
            if( !character.IsDead )
            {
                character.CombatTurnEnded();
            }
            else if( !_removedCharacters.Contains( character ) )
            {
                Debug.Log( character.Name + " has died" );
                _removedCharacters.Add( character );
                character.Remove();
            }
        }

        bool attackersLive = _attackers.LivingCharacters.Count > 0;
        bool defendersLive = _defenders.LivingCharacters.Count > 0;
        if( attackersLive && defendersLive )
            return;

        IsFinished = true;
        // When both sides have fallen, no character is left to receive CombatEnded.
        LivingCharacters.ForEach( ( c ) => { c.CombatEnded(); } );
        Debug.Log( attackersLive ? "The attackers win" : defendersLive ? "The defenders win" : "Both sides have fallen" );
    }

    public void CleanupCombat()
    {
        AllCharacters.ForEach( ( c ) => { c.CleanUp(); } );
    }
}
