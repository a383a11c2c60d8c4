/// <summary>
/// 生存模式下的的房间难度类别
/// </summary>
public enum RoomDiffType
{
    /// <summary>
    /// Steps of 8.
    /// </summary>
    Easy = 0,
    Normal = 8,
    Diffculty = 16,
    Secret = 24,
}
