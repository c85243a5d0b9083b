/*
 * Draws a character's health bar, a strength label and a block bar. The block bar is created
 * lazily the first time block is shown. The health bar is found among the children in Awake, so
 * Awake must run before Init. Health changes use the bar's burn effect, which is applied at the
 * end of each combat turn.
 */
using UnityEngine;

public class CombatCharacterStatsView : MonoBehaviour
{
	private PercentBar _healthBar;
    private PercentBar _blockBar;
    public TextMesh _strengthText;
    public GameObject _strengthGO;
    private int _block;
    private int _blockMax;

    public void Awake()
	{
		_healthBar = GetComponentInChildren<PercentBar>();
	}

    public void Init( int initialHP, int initialMaxHP, int strength )
	{
		// Red fill over a dark background, with a dark red burn showing recently lost health until
		// ApplyBurn runs.
		_healthBar.Init( Color.red, new Color( 0.1f, 0.1f, 0.1f, 1.0f ) );
		_healthBar.UseBurn( new Color( 0.4f, 0.0f, 0.0f ) );
		_healthBar.SetValues( initialHP, initialMaxHP );

        UpdateStrength( strength );
	}

	public void UpdateHP( int hp, int maxHP )
	{
		if( this.gameObject != null && _healthBar != null )
		{
			_healthBar.SetValues( hp, maxHP );
		}
	}

    public void UpdateStrength( int strength )
    {
        // Zero or less hides the label entirely rather than showing 0.
        if( strength <= 0 )
        {
            _strengthGO.SetActive( false );
        }
        else
        {
            _strengthText.text = "" + strength;
            _strengthGO.SetActive( true );
        }
    }

    public void UpdateBlock( int block )
    {
        if( _blockBar == null ) 
            CreateBlockBar();

        if( block > 0 )
            _blockBar.gameObject.SetActive( true );

        if( block <= 0 )
            HideBlockBar();

        // The bar shows block as a fraction of the highest block since it was last hidden.
        // Example: block 8 sets the maximum to 8 and the bar is full; dropping to 3 shows 3/8.
        if( block > _blockMax )
            _blockMax = block;

        // When block is zero, HideBlockBar has already reset the maximum, so the bar gets 0 of 0.
        _block = block;
        _blockBar.SetValues( _block, _blockMax );
    }

    private void CreateBlockBar()
    {
        var blockGO = MonoBehaviour.Instantiate( Resources.Load( "Prefabs/PercentBar" ) ) as GameObject;
        blockGO.transform.parent = this.transform;
        blockGO.transform.localScale = _healthBar.transform.localScale;

        _blockBar = blockGO.GetComponent<PercentBar>();
        // Placed above the health bar by one bar height scaled to the health bar's vertical scale.
        blockGO.transform.position = _healthBar.transform.position +  new Vector3( 0.0f, 
                                      ( _blockBar._height * _healthBar.transform.localScale.y ), 0.0f );
        _blockBar.Init( new Color( 0.2f, 0.2f, 1.0f, 1.0f ), new Color( 0.1f, 0.1f, 0.1f, 1.0f ) );

        if( _blockBar.TextMesh != null && _blockBar.TextMesh.transform != null )
            _blockBar.TextMesh.transform.localScale = new Vector3( 64, 64, 1 );
    }

    private void HideBlockBar()
    {
        _blockBar.gameObject.SetActive( false );
        _blockMax = 0;
    }

	public void EndCombatTurn()
	{   
		_healthBar.ApplyBurn();
	}

    public void EndCombat()
    {
        // Resets the bar only if one was ever created.
        if( _blockBar != null )
            UpdateBlock( 0 );
    }
}
