// Stand-in for xLua (XLua.LuaDLL): not xLua's native library; the Lua C calls the generated wrappers make, done in C# over KeraLua's Lua 5.4.
using System;
using KeraLua;
using KLua = KeraLua.Lua;

namespace XLua
{
	public enum LuaTypes { LUA_TNONE = -1, LUA_TNIL, LUA_TBOOLEAN, LUA_TLIGHTUSERDATA, LUA_TNUMBER, LUA_TSTRING, LUA_TTABLE, LUA_TFUNCTION, LUA_TUSERDATA, LUA_TTHREAD }
}

namespace XLua.LuaDLL
{
	public delegate int lua_CSFunction(IntPtr L);

	public static class Lua
	{
		// luaL_error leaves its message here; the function trampoline (ObjectTranslator.PushFunction) raises it from Lua,
		// because a longjmp over managed frames is not allowed on Linux.
		[ThreadStatic] internal static string pendingError;

		internal static KLua S(IntPtr L) { return KLua.FromIntPtr(L); }

		// Pushes one of the helper functions made in LuaEnv's ctor.
		internal static void PushHelper(KLua s, string name)
		{
			s.RawGetInteger(LuaRegistry.Index, ObjectTranslatorPool.Instance.Find(s.Handle).env.helpersRef);
			s.GetField(-1, name);
			s.Remove(-2);
		}

		public static int load_error_func(IntPtr L, int reference) { var s = S(L); s.RawGetInteger(LuaRegistry.Index, reference); return s.GetTop(); }
		public static void lua_getref(IntPtr L, int reference) { S(L).RawGetInteger(LuaRegistry.Index, reference); }
		public static void xlua_pushasciistring(IntPtr L, string str) { S(L).PushString(str); }
		public static void xlua_pushinteger(IntPtr L, int n) { S(L).PushInteger(n); }
		public static int xlua_tointeger(IntPtr L, int idx) { return (int)S(L).ToInteger(idx); }
		public static bool lua_isfunction(IntPtr L, int idx) { return S(L).IsFunction(idx); }
		public static void lua_pushvalue(IntPtr L, int idx) { S(L).PushCopy(idx); }
		public static void lua_remove(IntPtr L, int idx) { S(L).Remove(idx); }
		public static int lua_gettop(IntPtr L) { return S(L).GetTop(); }
		public static void lua_settop(IntPtr L, int idx) { S(L).SetTop(idx); }
		public static void lua_pop(IntPtr L, int n) { S(L).Pop(n); }
		public static int lua_pcall(IntPtr L, int nArgs, int nResults, int errfunc) { return (int)S(L).PCall(nArgs, nResults, errfunc); }
		public static LuaTypes lua_type(IntPtr L, int idx) { return (LuaTypes)(int)S(L).Type(idx); }
		public static bool xlua_is_eq_str(IntPtr L, int idx, string str) { var s = S(L); return s.Type(idx) == LuaType.String && s.ToString(idx, false) == str; }
		public static int luaL_error(IntPtr L, string message) { pendingError = message; return 0; }

		// t[key] under pcall: t at idx, key on top; the key is replaced by the value (or the error message, returning non-zero).
		public static int xlua_pgettable(IntPtr L, int idx)
		{
			var s = S(L);
			idx = s.AbsIndex(idx);
			PushHelper(s, "get");
			s.PushCopy(idx);
			s.PushCopy(-3);
			int r = (int)s.PCall(2, 1, 0);
			s.Remove(-2);
			return r;
		}

		// t[key] = value under pcall: t at idx, key and value on top, both popped on success.
		public static int xlua_psettable(IntPtr L, int idx)
		{
			var s = S(L);
			idx = s.AbsIndex(idx);
			PushHelper(s, "set");
			s.PushCopy(idx);
			s.PushCopy(-4);
			s.PushCopy(-4);
			int r = (int)s.PCall(3, 0, 0);
			if (r == 0) s.Pop(2);
			return r;
		}
	}
}
