// Stand-in for xLua (XLua attributes): not xLua; the markers the project's code puts on its types, which only need to exist here.
using System;

namespace XLua
{
	public class LuaCallCSharpAttribute : Attribute { }
	public class CSharpCallLuaAttribute : Attribute { }
	public enum HotfixFlag { Stateless }
	public class HotfixAttribute : Attribute
	{
		public HotfixAttribute() { }
		public HotfixAttribute(HotfixFlag flag) { }
	}
	public class MonoPInvokeCallbackAttribute : Attribute
	{
		public MonoPInvokeCallbackAttribute(Type type) { }
	}
}
