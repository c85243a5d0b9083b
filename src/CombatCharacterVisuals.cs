/*
 * Shows a combat character in the scene and connects it to the stats view, a hover description and
 * the battle-wide combat visuals. Init sets up the collider, description and stats, and
 * SetupAsAttacker or SetupAsDefender then places it on a side and row. Damage spawns a floating
 * number, and Die notifies the combat visuals. After that, Update fades the sprite out and
 * destroys the object once the fade ends.
 */
using UnityEngine;

public class CombatCharacterVisuals : MonoBehaviour, ICombatCharacterVisuals
{
    /// <summary>
    /// Fade-out duration in the same units the tweener's duration parameter takes.
    /// </summary>
    private const float kFadeoutTime = 0.3f;
	
	private FloatTweener _alphaTweener = new FloatTweener();
    private bool _dead = false;
    private OverheadMessenger _messenger;
    public event DiedDelegate DiedEvent = delegate{};

    private CombatCharacterStatsView _statsView;

    private MouseOverDescription _description;
    private ICombatVisuals _combatVisuals;
    /// <summary>
    /// Side and row are kept so Die can tell the combat visuals which slot became empty.
    /// </summary>
    private bool _attacker;
    private bool _visualBackRow;

    public void Init( string name, CombatCharacterStatsView statsView, int initialHP, int initialMaxHP, int strength )
    {
        _statsView = statsView;
        _statsView.Init( initialHP, initialMaxHP, strength );

        var box = gameObject.GetComponent<BoxCollider>();
        if( box == null )
            box = gameObject.AddComponent<BoxCollider>();

        // A trigger collider, presumably for hover detection, that does not collide physically.
        box.isTrigger = true;

        _description = gameObject.GetComponent<MouseOverDescription>();
        if( _description == null )
            _description = gameObject.AddComponent<MouseOverDescription>();

        _description.Init( name );
        UpdateHP( initialHP, initialMaxHP );
        UpdateStrength( strength );
    }

    public void SetupAsAttacker( CombatCharacter combatCharacter, bool inBackRow, ICombatVisuals combatVisuals )
    {
        _combatVisuals = combatVisuals;
        _attacker = true;
        _visualBackRow = inBackRow;
        combatVisuals.SetupAsAttacker( this, inBackRow );
        // Attackers get their description above them; defenders get it below and inverted.
        _description.OffsetDescriptionFromMyPosition( new Vector3( 0, 35.0f, -20.0f ) );
        _description.DisableInvert();
    }

    public void SetupAsDefender( CombatCharacter combatCharacter, bool inBackRow, ICombatVisuals combatVisuals )
    {
        _combatVisuals = combatVisuals;
        _attacker = false;
        _visualBackRow = inBackRow;
        combatVisuals.SetupAsDefender( this, inBackRow );
        _description.OffsetDescriptionFromMyPosition( new Vector3( 0, -25.0f, -20.0f ) );
        _description.InvertDescriptionDisplay();       
    }

    public Vector3 GetPosition()
    {
        return transform.position;
    }

    public void SetPosition( Vector3 position )
    {
        transform.position = position;
    }

    public void UpdateBlock( int block )
    {
        _statsView.UpdateBlock( block );
    }

    public void Heal( int health )
    {
    }

    public void UpdateHP( int hp, int maxHP )
    {
        if( _statsView != null )
        {
            _statsView.UpdateHP( hp, maxHP );
        }

        if( _description != null )
        {
            _description.UpdateTag( "Health", hp.ToString() );
        }
    }

    public void HPDamage( int damage )
    {
        // Populate a damage doober with this guy's location and go.
        var damageDooberRes = Resources.Load( "DamageDoober" ) as GameObject;

        var damageDooberGO = MonoBehaviour.Instantiate( damageDooberRes ) as GameObject;

        // The number is shown negated, so damage appears as a negative amount.
        damageDooberGO.GetComponent<DamageNumber>().SetAmount( -damage );

        // The prefab's own position is used as an offset from the character.
        damageDooberGO.transform.position = transform.position + damageDooberRes.transform.position;
    }

    public void BlockDamage( int damage )
    {

    }

    public void UpdateStrength( int strength )
    {
        _statsView.UpdateStrength( strength );
        _description.UpdateTag( "Strength", strength.ToString() );
    }

    public void Die()
    {
        // Ensures that a second Die call does not notify the combat visuals or raise DiedEvent
        // again.
        if( _dead ) return;

        if( _combatVisuals != null )
        {
            if( _attacker ) _combatVisuals.AttackerDied( this, _visualBackRow );
            else            _combatVisuals.DefenderDied( this, _visualBackRow );
        }

        _dead = true;
        _alphaTweener = Tweener.Tween( 1.0f, 0.0f, kFadeoutTime, TweenAlgorithms.TweenType.Linear );
        // Alpha is set to zero immediately; Update then overwrites it with the tween value on the
        // next frame.
        this.gameObject.renderer.material.color = new Color( 1.0f, 1.0f, 1.0f, 0.0f );
        DiedEvent();
    }

    void Update()
    {
        if( _alphaTweener.IsRunning() ) 
        {
            _alphaTweener.Update();

            this.gameObject.renderer.material.color = new Color( 1.0f, 1.0f, 1.0f, _alphaTweener.GetValue() );

            // Destroys the object once the death fade has finished.
            if( !_alphaTweener.IsRunning() && _dead )
            {
                GameObject.Destroy( this.gameObject );
            }
        }
    }

    public GameObject GetGameObject() {
        return gameObject;
    }

    public void CombatEnded() {
        // An inactive object gets no Update calls, so an unfinished fade stops here.
        gameObject.SetActive( false );
        _statsView.EndCombat();
    }

    public void CombatTurnEnded() {
        _statsView.EndCombatTurn();
    }
}
