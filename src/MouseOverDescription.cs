using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// A name and tagged lines of text, shown at an offset from the object while the pointer is over
/// it.
/// </summary>
public class MouseOverDescription : MonoBehaviour
{
    public TextMesh _descriptionText;
    private string _name;
    private List<string> _tags = new List<string>();
    private List<string> _values = new List<string>();

    void Awake()
    {
        var textGO = new GameObject( "Description" );
        textGO.transform.parent = transform;
        textGO.SetActive( false );
        _descriptionText = textGO.AddComponent<TextMesh>();
    }

    public void Init( string name )
    {
        _name = name;
        Refresh();
    }

    /// <summary>
    /// Adds a line for a new tag, or replaces the line of a known one.
    /// </summary>
    public void UpdateTag( string tag, string value )
    {
        int index = _tags.IndexOf( tag );
        if( index == -1 )
        {
            _tags.Add( tag );
            _values.Add( value );
        }
        else
        {
            _values[index] = value;
        }

        Refresh();
    }

    private void Refresh()
    {
        string text = _name;
        for( int i = 0; i < _tags.Count; i++ )
        {
            text += "\n" + _tags[i] + ": " + _values[i];
        }

        _descriptionText.text = text;
    }

    public void OffsetDescriptionFromMyPosition( Vector3 offset )
    {
        _descriptionText.transform.position = transform.position + offset;
    }

    /// <summary>
    /// The text grows downward from its point.
    /// </summary>
    public void InvertDescriptionDisplay()
    {
        _descriptionText.anchor = TextAnchor.UpperCenter;
    }

    /// <summary>
    /// The text grows upward from its point.
    /// </summary>
    public void DisableInvert()
    {
        _descriptionText.anchor = TextAnchor.LowerCenter;
    }

    void OnMouseEnter()
    {
        _descriptionText.gameObject.SetActive( true );
    }

    void OnMouseExit()
    {
        _descriptionText.gameObject.SetActive( false );
    }
}
