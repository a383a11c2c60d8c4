public enum NetEvent
{
    /// <summary>
    /// Value fixed at 2444, next to SlgBattleEvent.ADD_COIN's 2443.
    /// </summary>
    CloseTip = 2444//no listener
}
