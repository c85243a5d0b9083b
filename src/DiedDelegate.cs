/// <summary>
/// A parameterless callback type for a death notice.
/// </summary>
public delegate void DiedDelegate();
