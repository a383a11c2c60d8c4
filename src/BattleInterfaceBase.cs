/// <summary>
/// Marks the battle-state handlers kept by BattleManager.
/// </summary>
public interface BattleInterfaceBase
{
}
