/// <summary>
/// Camera message ids begin one above the CameraManager base, at 18001; MaxValue comes last.
/// </summary>
public enum CameraEventMsg
{
    CameraMove = (int)ManagerId.CameraManager + 1,
    CameraMoveRange3_3,
    CameraMoveRange50_50,
    CameraMoveRangeBeing,
    CameraMoveRangePve,
    CameraMoveToRole,
    MaxValue
}
