/// <summary>
/// Platform kinds: Local is 0 and Web is 1, by declaration order.
/// </summary>
public enum PlatFormType
{
    Local,
    Web
}
