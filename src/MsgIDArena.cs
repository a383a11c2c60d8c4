public enum MsgID
{
    /// <summary>
    /// Literal 12051, one below CBattleField.JOIN_ROOM's 12052.
    /// </summary>
    ARENA50V50 = 12051//(rid) the 50v50 room list request (270)
}
