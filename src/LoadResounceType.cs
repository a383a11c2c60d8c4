/// <summary>
/// Ways to load resources, numbered 0 to 2 in declaration order.
/// </summary>
public enum LoadResounceType
{
    AssetBundle,
    Prefab,
    WebBundle,
}
