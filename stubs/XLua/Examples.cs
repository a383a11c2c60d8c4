// Stand-in for xLua's example classes (LuaBehaviour, InvokeLua, HotfixCalc) that the project names: only the members it uses.
public class LuaBehaviour
{
	public static float lastGCTime = 0;
}

public class InvokeLua
{
	public interface ICalc
	{
		int Add(int a, int b);
		int Mult { get; set; }
	}
}

public class HotfixCalc { }
