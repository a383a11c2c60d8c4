public enum CBattleField
{
    /// <summary>
    /// The cast is needed because an enum member cannot take another enum's value uncast.
    /// </summary>
    JOIN_ROOM = (int)NetWorkEventMsg_CS.JoinRommB_CS//12052 (rid, group)
}
