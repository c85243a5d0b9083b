/// <summary>
/// A random source. RandomActionPicker indexes with Range(0, count), so the end must be exclusive.
/// </summary>
public interface IRandomAdapter
{
    int Range( int start, int end );
    float Range( float start, float end );
    float Value();
}
