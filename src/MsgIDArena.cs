public enum MsgID
{
    ARENA50V50 = 2637//no listener
}
