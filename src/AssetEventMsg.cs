/// <summary>
/// Asset manager message ids start at the AssetManager base, 10000, and count up by one.
/// </summary>
public enum AssetEventMsg 
{ 
    LoadScence = (int)ManagerId.AssetManager,
    LoadAseetPrefab,
    LoadAseetSprite, 
    IsLoadPrefab,
    ClearLoadDeque
}
