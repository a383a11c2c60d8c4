public enum JumpCtrlType
{
    /// <summary>
    /// Explicit value, so the member keeps 2445 whatever the declaration order.
    /// </summary>
    gettask = 2445//no listener
}
