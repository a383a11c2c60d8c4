public enum MsgManager
{
    /// <summary>
    /// Explicit value keeps the id at 2283 whatever members are added.
    /// </summary>
    PUBROOM = 2283//(List<RoomB>) = BattleEvent.RefreshBasisData
}
