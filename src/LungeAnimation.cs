using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Its object lunges a quarter of the way toward the first target and back over a short time,
/// then calls back.
/// </summary>
public class LungeAnimation : MonoBehaviour, ITargetedCombatAnimation
{
    private const float kLungeTime = 0.25f;
    private FloatTweener _tweener = new FloatTweener();
    private System.Action _finishedCallback;
    private Vector3 _start;
    private Vector3 _toTarget;

    public void PrepareAnimation( List<CombatCharacter> targets )
    {
        _start = transform.position;
        _toTarget = targets[0].Visuals.GetPosition() - _start;
    }

    public void BeginAnimation( System.Action finishedCallback )
    {
        _finishedCallback = finishedCallback;
        _tweener = Tweener.Tween( 0.0f, 1.0f, kLungeTime, TweenAlgorithms.TweenType.Linear );
    }

    void Update()
    {
        if( !_tweener.IsRunning() )
            return;

        _tweener.Update();
        float progress = _tweener.GetValue();
        transform.position = _start + _toTarget * ( 0.5f * ( progress < 0.5f ? progress : 1.0f - progress ) );

        if( !_tweener.IsRunning() )
            _finishedCallback();
    }
}
