/// <summary>
/// Scene change: SCENE_CHANGE_NODATA(scene) is SceneProcessEvent's, the value the other scene change
/// names and the raw 20000 share; SCENE_CHANGE is the web bundle scene load (AssetEventMsg.LoadScence).
/// </summary>
public enum MsgId
{
    SCENE_CHANGE_NODATA = (int)SceneMsg.SceneLoad,
    SCENE_CHANGE = (int)AssetEventMsg.LoadScence
}
