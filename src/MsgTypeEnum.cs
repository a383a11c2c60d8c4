public class MsgTypeEnum
{
    /// <summary>
    /// Despite the name, these are ushort consts, not enum members.
    /// </summary>
    public const ushort DUPHT_ROLE_OBJECT_MOVE = 2619;//no listener
    public const ushort DUPHT_BATTLE_CHANGE_POS = 2620;//no listener
}
