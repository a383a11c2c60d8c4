/// <summary>
/// Ushort consts for case labels, each reusing another id: role added, scene load, camera
/// move-to-role.
/// </summary>
public class MsgBaseEvent
{
    public const ushort ADD_ROLE = 2429;//(WarUser) = BattleEvent.PlayerWaitRebirth
    public const ushort CHANGE_SCENE = (ushort)SceneMsg.SceneLoad;//(scene)
    public const ushort OPENCAM = (ushort)CameraEventMsg.CameraMoveToRole;//(Transform)
}
