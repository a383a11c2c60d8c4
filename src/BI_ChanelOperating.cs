/// <summary>
/// Battle interface whose implementers process a channel operation for the role they are given.
/// </summary>
public interface BI_ChanelOperating : BattleInterfaceBase
{
    void ChanelOperatingProcess(RoleBase roleBase);
}
