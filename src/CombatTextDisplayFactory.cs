using UnityEngine;

public class CombatTextDisplayFactory
{
    /// <summary>
    /// Shows the text, and the sub-text below it, over the combat for a moment.
    /// </summary>
    public GameObject CreateCombatTextDisplay( string text, string subText, Color colour )
    {
        var display = MonoBehaviour.Instantiate( Resources.Load( "DamageDoober" ) ) as GameObject;
        var textMesh = display.GetComponent<TextMesh>();
        textMesh.text = subText == string.Empty ? text : text + "\n" + subText;
        textMesh.color = colour;
        Debug.Log( textMesh.text );
        return display;
    }
}
