/// <summary>
/// LoadingScene(scene name) is the scene change SceneProcessEvent handles (MsgId.SCENE_CHANGE_NODATA).
/// </summary>
public enum CsSysEvent
{
    LoadingScene = (int)SceneMsg.SceneLoad//20000
}
