/// <summary>
/// Battle interface whose one method handles a died role, which it receives as an argument.
/// </summary>
public interface BI_RoleDied : BattleInterfaceBase
{
    void RoleDiedProcess(RoleBase roleBase);
}
