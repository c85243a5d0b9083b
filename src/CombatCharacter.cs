/*
 * Models one fighter's combat state: health, block, strength, its action list and its row
 * placement, and exposes events that other components hook into. A turn starts with BeginTurn,
 * then BeginPickingAction hands the actions to the injected picker, which reports its choice back
 * through FinishedPickingAction to the caller's delegate. Incoming damage flows through
 * ModifyDamageEvent, then block, then HP, with each change pushed to the visuals. Setup,
 * CombatEnded and CombatTurnEnded forward to the picker and visuals, so a visuals object must be
 * assigned before any of these run.
 */
using UnityEngine;
using System.Collections.Generic;

public class CombatCharacter 
{
    private int _strength;
    private CombatFormation _formation;
    /// <summary>
    /// The character's own list of actions; AddAction also registers each one with the picker, but
    /// RemoveAction only removes it from this list.
    /// </summary>
    private List<ICombatAction> _combatActions = new List<ICombatAction>();
    private IActionPicker _actionPicker;
    private ICombatCharacterVisuals _visuals;
    /// <summary>
    /// Delegate types for the events below; each event starts with an empty handler, so raising it
    /// needs no null check.
    /// </summary>
    public delegate void BeginTurnDelegate();
    public delegate void AttackedDelegate( CombatCharacter attacker, ITargetedCombatAnimation animation );
    public delegate void AddedToFormationDelegate( CombatFormation combatFormation );
    public delegate void DiedDelegate();
    public delegate void DamagedDelegate( int damage );
    public delegate void HealDelegate( int healAmount );
    public delegate void CombatEndedDelegate();
    /// <summary>
    /// Handlers receive the raw damage by reference and may change it before block and HP are
    /// applied.
    /// </summary>
    public delegate void ModifyDamageDelegate( ref int damage );

    public delegate void CombatActionPicked( ICombatAction combatAction, CombatCharacter actionOwner );

    private CombatActionPicked _combatActionPicked;
    public event BeginTurnDelegate BeginTurnEvent = delegate { };
    public event AttackedDelegate AttackedEvent = delegate { };
    public event AddedToFormationDelegate AddedToFormationEvent = delegate { };
    public event DiedDelegate DiedEvent = delegate { };
    public event DamagedDelegate DamagedEvent = delegate { };
    public event HealDelegate HealEvent = delegate { };
    public event CombatEndedDelegate CombatEndedEvent = delegate { };
    public event ModifyDamageDelegate ModifyDamageEvent = delegate { };
    public event System.Action<CombatFormation> CombatStartedEvent = delegate { };
    public event System.Action PerformActionEvent = delegate { };

    /// <summary>
    /// Requested placement; the effective back-row state also depends on _hasFrontRowAllies.
    /// </summary>
    bool _wantsToBeInBackRow = false;
    /// <summary>
    /// Refreshed by CheckIfWeHaveFrontRowAllies at the start of each pick.
    /// </summary>
    bool _hasFrontRowAllies = true;

    bool _canActThisTurn = true;

    public int HP { get; private set; }

    public int MaxHP { get; private set; }

    public int Strength 
    {
        get { return _strength; }
        // Negative values are clamped to zero, then the new value is pushed into damage actions.
        set { _strength = Mathf.Max( value, 0 ); UpdateStrength();}
    }

    public int Block { get; private set; }

    public void ActionPerformed() { PerformActionEvent(); }

    public CombatFormation Formation { get { return _formation; } }

    public int NumActions {get { return _combatActions.Count; }}

    public ICombatCharacterVisuals Visuals 
    {
        get { return _visuals; }
        set { _visuals = value; UpdateActionVisuals(); }
    }

    public string Name { get; private set; }

    /// <summary>
    /// A character is treated as back row only if it asked for it and some ally stands in front; if
    /// every ally also wants the back row, it counts as front row.
    /// </summary>
    public bool IsInBackRow { get { return _wantsToBeInBackRow && _hasFrontRowAllies; } }
    public bool IsPlayer { get; set; }

    public CombatCharacter( int hp, int strength, IActionPicker actionPicker, ICombatCharacterVisuals visuals,
                            bool isInBackRow, string name )
    {
        // Runs before any action is added, so UpdateStrength has no damage actions to change here.
        Strength = strength;
        HP = hp;
        MaxHP = hp;
        _actionPicker = actionPicker;
        _wantsToBeInBackRow = isInBackRow;
        // Goes through the property setter, which pushes these visuals to existing actions.
        Visuals = visuals;
        Name = name;
        Block = 0;
    }

    public void UpdateActionVisuals()
    {
        _combatActions.ForEach( ( action ) =>
        {
            action.SetOwnerVisuals( _visuals );
        } );
    }

    public void SetupAsAttacker( ICombatVisuals combatVisuals )
    {
        Visuals.SetupAsAttacker( this, _wantsToBeInBackRow, combatVisuals );
        _actionPicker.BeginCombat();
    }

    public void SetupAsDefender( ICombatVisuals combatVisuals )
    {
        Visuals.SetupAsDefender( this, _wantsToBeInBackRow, combatVisuals );
        _actionPicker.BeginCombat();
    }

    public void AddAction( ICombatAction newAction )
    {
        // New actions get the current visuals right away; later visuals changes reach them through
        // UpdateActionVisuals.
        newAction.SetOwnerVisuals( _visuals );
        _combatActions.Add( newAction );
        _actionPicker.AddAction( newAction );
    }

    public void RemoveAction( ICombatAction action )
    {
        _combatActions.Remove( action );
    }

    public void BeginTurn()
    {
        // Calls the visuals' turn-ended hook, which applies the health bar's pending burn from the
        // previous turn.
        _visuals.CombatTurnEnded();
        BeginTurnEvent();
    }

    public void BeginPickingAction( List<CombatCharacter> allies, List<CombatCharacter> enemies,
                                    CombatActionPicked actionPickedDelegate )
    {
        CheckIfWeHaveFrontRowAllies( allies );
        // Stored so FinishedPickingAction can report the choice once the picker calls back, which
        // may happen later than this call.
        _combatActionPicked = actionPickedDelegate;
        _actionPicker.BeginPickingAction( _combatActions, allies, enemies, FinishedPickingAction,
                                          IsInBackRow, this );
    }

    public void CheckIfWeHaveFrontRowAllies( List<CombatCharacter> allies )
    {
        // Reads each ally's requested row directly rather than IsInBackRow, so the result does not
        // depend on other allies' front-row checks.
        _hasFrontRowAllies = allies.Find( ( character ) => { return !character._wantsToBeInBackRow; } ) != null;
    }

    private void FinishedPickingAction( ICombatAction chosenAction )
    {
        _combatActionPicked( chosenAction, this );
    }

    public void Attacked( CombatCharacter attacker, ITargetedCombatAnimation animation )
    {
        AttackedEvent( attacker, animation );
    }

    public void AddBlock( int block )
    {
        Block += block;
        Visuals.UpdateBlock( Block );
    }

    public void Damage( int damage )
    {
        // Modifiers run first, so block and HP see the adjusted amount.
        ModifyDamageEvent( ref damage );

        if( Block > 0 )
            DealBlockDamage( ref damage );

        if( damage > 0 )
            DealHPDamage( damage );
    }

    /// <summary>
    /// Sets HP to zero directly and raises DiedEvent, skipping block, damage events and visuals
    /// updates.
    /// </summary>
    public void Kill()
    {
        HP = 0;
        DiedEvent();
    }

    private void DealBlockDamage( ref int damage )
    {
        // Shown with the full incoming amount, before block absorbs any of it.
        Visuals.BlockDamage( damage );

        // Example: block 15 and damage 10 leave block 5 and damage 0; block 4 and damage 10 leave
        // block 0 and 6 damage for HP. Equal values take the else branch and end with both at
        // zero.
        if( Block > damage )
        {
            Block -= damage;
            damage = 0;
        }
        else
        {
            damage -= Block;
            Block = 0;
        }

        Visuals.UpdateBlock( Block );
    }

    private void DealHPDamage( int damage )
    {
        // Raised with the damage after block, before HP changes.
        DamagedEvent( damage );
        // HP is floored at zero. For example, 7 damage against 5 HP leaves 0.
        if( damage > HP )
        {
            HP = 0;
        }
        else
        {
            HP -= damage;
        }

        // Raised on every hit that leaves HP at or below zero, so a character already at zero
        // raises it again.
        if( HP <= 0 )
        {
            DiedEvent();
        }

        if( Visuals != null )
        {
            Visuals.HPDamage( damage );
            Visuals.UpdateHP( HP, MaxHP );
        }
    }

    public void Heal( int health )
    {
        // Healing is capped at the missing amount. For example, with MaxHP 20, HP 15 and a heal of
        // 10, only 5 is applied and reported.
        var maxHealthMissing = MaxHP - HP;
        if( maxHealthMissing == 0 ) 
            return;

        if( health > maxHealthMissing )
            health = maxHealthMissing;

        HP += health;
        Visuals.Heal( health );
        Visuals.UpdateHP( HP, MaxHP );
        HealEvent( health );
    }

    public void UpdateMaxHP( int maxHP )
    {
        MaxHP = maxHP;
        // A lowered maximum pulls current HP down with it; a raised one leaves HP unchanged.
        if( HP > MaxHP ) HP = MaxHP;

        Visuals.UpdateHP( HP, MaxHP );
    }

    public bool IsDead { get { return HP <= 0; } }

    public void Remove()
    {
        Visuals.Die();
    }

    public void CombatEnded()
    {
        // Raised before block is cleared, so handlers still see this combat's block.
        CombatEndedEvent();
        Block = 0;
        Visuals.CombatEnded();
        _actionPicker.EndCombat();
    }

    public bool CanActThisTurn 
    {
        get { return _canActThisTurn; }
        set { _canActThisTurn = value; }
    }

    public void CombatTurnEnded()
    {
        _canActThisTurn = true;
        _actionPicker.EndTurn();
    }

    private void UpdateStrength()
    {
        // Every damage action's damage is set to the full strength value. The visuals are updated
        // inside the loop, so this only happens when at least one damage action exists.
        var damageActions = _combatActions.FindAll( ( ICombatAction a ) =>
        {
            return a as DamageTargetsAction != null;
        });

        foreach( var action in damageActions )
        {
            DamageTargetsAction damageAction = action as DamageTargetsAction;
            if( damageAction != null )
            {
                damageAction.Damage = Strength;
            }

            if( Visuals != null )
            {
                Visuals.UpdateStrength( Strength );
            }
        }
    }

    public bool HasFirstStrikeCapability()
    {
        return _combatActions.FindAll( ( ICombatAction a ) =>
        {
            return a.IsFirstStrike();
        } ).Count > 0;
    }

    public bool HasNonFirstStrikeCapability()
    {
        return _combatActions.FindAll( ( ICombatAction a ) =>
        {
            return !a.IsFirstStrike();
        } ).Count > 0;
    }

    public void AddedToFormation( CombatFormation formation )
    {
        _formation = formation;
        AddedToFormationEvent( formation );

        // Combat-start notices from the formation are relayed through CombatStartedEvent.
        formation.CombatStartedEvent += CombatStarted;

        // Each call adds another DiedEvent handler that unsubscribes this character from that
        // formation when it dies.
        DiedEvent += ()=>
        {
            formation.CombatStartedEvent -= CombatStarted;
        };
    }

    private void CombatStarted( CombatFormation opponents )
    {
        CombatStartedEvent( opponents );
    }

	public ICombatAction GetActionByName( string name )
	{
		foreach( ICombatAction action in _combatActions )
		{
			if( action.Name == name )
			{
				return action;
			}
		}
		return null;
	}

    public void CleanUp()
    {
        // Destroys the visuals' game object, so the visuals must still be set when this runs.
        GameObject.Destroy( Visuals.GetGameObject() );
    }
}
