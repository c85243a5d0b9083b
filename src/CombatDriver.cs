/*
 * Steps a combat module one turn at a time from a per-frame Update after BeginCombat. It starts a
 * turn when none is running and combat is not finished, and ends the turn once the module stops
 * running it. Registered listeners are notified after the turn in which the module reports it is
 * finished.
 */
using UnityEngine;

public class CombatDriver
{
    public delegate void CombatFinishedDelegate();
    private event CombatFinishedDelegate _combatFinishedEvent;
    private bool _hasBegunCombat;
    private bool _isRunningTurn;
    public ICombatModule CombatModule { get; private set; }

    public CombatDriver( ICombatModule combatModule )
    {
        CombatModule = combatModule;
    }

    public void RegisterToCombatFinishedEvent( CombatFinishedDelegate del )
    {
        _combatFinishedEvent += del;
    }

    public void BeginCombat()
    {
        _hasBegunCombat = true;
    }

    public void Update()
    {
        // The else-if means a turn never ends and the next one starts in the same frame.
        if( _isRunningTurn && !CombatModule.IsRunningTurn )
        {
            FinishTurn();
        }       
        else if( _hasBegunCombat && !CombatModule.IsRunningTurn && !CombatModule.IsFinished )
        {
            RunTurn();
        }

        // The module is updated every frame, even before combat begins.
        CombatModule.Update();
    }

    private void RunTurn() 
    {
        _isRunningTurn = true;
		CombatModule.RunTurn();
    }

    private void FinishTurn()
    {
        _isRunningTurn = false;
		CombatModule.FinishThisTurn();
        
        if ( CombatModule.IsFinished && _combatFinishedEvent != null )
        {
            _combatFinishedEvent();
        }
    }

    public void CleanupCombat()
    {
        // Restores normal game speed before the module cleans up.
        Time.timeScale = 1f;
        CombatModule.CleanupCombat();
    }
}
