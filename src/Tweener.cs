public static class Tweener
{
    /// <summary>
    /// The tweener returned is running.
    /// </summary>
    public static FloatTweener Tween( float from, float to, float time, TweenAlgorithms.TweenType tweenType )
    {
        return new FloatTweener( from, to, time );
    }
}
