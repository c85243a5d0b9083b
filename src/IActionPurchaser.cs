/// <summary>
/// A marker interface with no members; the factory passes null for it.
/// </summary>
public interface IActionPurchaser
{
}
