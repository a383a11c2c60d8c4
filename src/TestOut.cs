/// <summary>
/// XLua generates a bridge so a Lua function can run as this delegate.
/// </summary>
[XLua.CSharpCallLua]
public delegate int TestOutDelegate(HotfixCalc calc, int a, out double b, ref string c);
