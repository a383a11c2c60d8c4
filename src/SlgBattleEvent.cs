/// <summary>
/// 50v50 view ids (consts), joined with the Survival view's numbers where the meaning is the same.
/// </summary>
public class SlgBattleEvent
{
    public const ushort UPDATE_CRYSTAL = 2436;//(List<Sj>, team) = SceneEvent.UpdateCrystalHp
    public const ushort ADD_COIN = 2443;//(int) = TestEvent.AddCash/AddCoin
    public const ushort REDUCE_COIN = 2580;//no sender
    public const ushort EXIT_BATTLE = 2040;//(uid) = NetWorkEvent.ExitRole
    public const ushort ALIVE = 2041;//(relives left)
    public const ushort CRYSTAL = 2581;//no sender
    public const ushort DEAD_INFO = 2582;//no sender
    public const ushort SHOW_MAP = 2583;//no sender
    public const ushort SORT = 2051;//(List<Sort>...) = BattleEvent.UpdateBasisScore
    public const ushort MOVE_ROLEBASE = 2584;//(terrain key): sent and heard by the view
    public const ushort MAP_CRYSTAL = 2585;//sent and heard by the view
    public const ushort INITROOM = (ushort)PlayerMsg.InitRoleInfoList;//(List<WarUser>) = BattleEvent.SetFight
}
