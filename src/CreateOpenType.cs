/// <summary>
/// NewBattle reuses SceneMsg.SceneLoad's id, so it travels as that scene-load message.
/// </summary>
public enum CreateOpenType
{
    NewBattle = (int)SceneMsg.SceneLoad//(scene)
}
