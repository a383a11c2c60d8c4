/// <summary>
/// A callback type that takes no arguments and returns nothing, declared in the global namespace.
/// </summary>
public delegate void Action();
