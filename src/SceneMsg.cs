/// <summary>
/// Scene message ids start at the SceneManager base, 20000.
/// </summary>
public enum SceneMsg
{
    SceneLoad = (int)ManagerId.SceneManager,
}
