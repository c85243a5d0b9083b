/*
 * Builds a bar from three coloured parts and a text child in Awake, so Init, UseBurn, SetValues
 * and ApplyBurn need Awake to have run. SetValues scales the fill to the current fraction and lets
 * the burn only grow, and ApplyBurn brings the burn back down to the fill.
 */
using UnityEngine;

/// <summary>
/// A bar whose fill is scaled to value of max, with "value/max" as its text. Its burn part, when
/// used, keeps showing what was lost since the last ApplyBurn.
/// </summary>
public class PercentBar : MonoBehaviour
{
    public float _height = 4.0f;
    public Transform _background;
    public Transform _burn;
    public Transform _fill;
    private float _burnFraction;

    public TextMesh TextMesh { get; private set; }

    void Awake()
    {
        _background = CreatePart( "Background", 0.0f );
        // The parts get different depths (0, -0.1, -0.2), so they sit apart along z.
        _burn = CreatePart( "Burn", -0.1f );
        _fill = CreatePart( "Fill", -0.2f );
        // The burn stays hidden until UseBurn turns it on.
        _burn.gameObject.SetActive( false );

        var textGO = new GameObject( "Text" );
        textGO.transform.parent = transform;
        TextMesh = textGO.AddComponent<TextMesh>();
    }

    private Transform CreatePart( string partName, float depth )
    {
        var part = new GameObject( partName );
        part.AddComponent<MeshRenderer>().material = new Material( Shader.Find( "Unlit/Color" ) );
        part.transform.parent = transform;
        part.transform.position = transform.position + new Vector3( 0.0f, 0.0f, depth );
        return part.transform;
    }

    public void Init( Color fillColour, Color backgroundColour )
    {
        _fill.gameObject.renderer.material.color = fillColour;
        _background.gameObject.renderer.material.color = backgroundColour;
    }

    public void UseBurn( Color burnColour )
    {
        _burn.gameObject.renderer.material.color = burnColour;
        _burn.gameObject.SetActive( true );
    }

    /// <summary>
    /// Nothing is filled where max is 0.
    /// </summary>
    public void SetValues( int value, int max )
    {
        // The cast keeps the fraction from becoming integer division, so 3 of 4 gives 0.75 rather
        // than 0.
        float fraction = max == 0 ? 0.0f : (float)value / max;
        _fill.localScale = new Vector3( fraction, _height, 1.0f );

        // The burn keeps the largest fraction seen since the last ApplyBurn. For example, 100/100
        // then 60/100 leaves the fill at 0.6 and the burn at 1.0, which shows the 0.4 that was
        // lost.
        _burnFraction = Mathf.Max( _burnFraction, fraction );
        _burn.localScale = new Vector3( _burnFraction, _height, 1.0f );

        TextMesh.text = value + "/" + max;
    }

    public void ApplyBurn()
    {
        _burnFraction = _fill.localScale.x;
        _burn.localScale = _fill.localScale;
    }
}
