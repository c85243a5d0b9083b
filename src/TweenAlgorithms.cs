/// <summary>
/// Holds the tween type enum. Tweener ignores it and always tweens linearly.
/// </summary>
public static class TweenAlgorithms
{
    public enum TweenType
    {
        Linear
    }
}
