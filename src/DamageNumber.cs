using UnityEngine;

/// <summary>
/// Shows its text, rises, and removes itself after a moment.
/// </summary>
public class DamageNumber : MonoBehaviour
{
    private const float kLifetime = 0.8f;
    private const float kRiseSpeed = 20.0f;
    private float _age;

    public void SetAmount( int amount )
    {
        GetComponent<TextMesh>().text = amount.ToString();
    }

    void Update()
    {
        _age += Time.deltaTime;
        transform.position = transform.position + new Vector3( 0.0f, kRiseSpeed * Time.deltaTime, 0.0f );

        if( _age >= kLifetime )
            Destroy( gameObject );
    }
}
