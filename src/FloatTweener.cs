using UnityEngine;

/// <summary>
/// Moves a value linearly from one number to another over a time, advanced by Update. A new
/// FloatTweener made without values is not running.
/// </summary>
public class FloatTweener
{
    private float _from;
    private float _to;
    private float _time;
    private float _elapsed;
    private bool _isRunning;

    public FloatTweener()
    {
    }

    public FloatTweener( float from, float to, float time )
    {
        _from = from;
        _to = to;
        _time = time;
        _isRunning = true;
    }

    public bool IsRunning()
    {
        return _isRunning;
    }

    public void Update()
    {
        _elapsed += Time.deltaTime;
        if( _elapsed >= _time )
        {
            _elapsed = _time;
            _isRunning = false;
        }
    }

    public float GetValue()
    {
        return _time > 0 ? _from + ( _to - _from ) * _elapsed / _time : _to;
    }
}
