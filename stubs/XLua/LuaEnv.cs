// Stand-in for xLua (XLua.LuaEnv, LuaBase, LuaTable): not xLua; a Lua 5.4 state from NLua/KeraLua with the members the project's code uses.
using System;
using System.Linq;
using System.Reflection;
using KeraLua;
using LuaAPI = XLua.LuaDLL.Lua;

namespace XLua
{
	public class LuaEnv : IDisposable
	{
		internal NLua.Lua lua;
		internal ObjectTranslator translator;
		internal int helpersRef;
		public IntPtr L;
		public object luaEnvLock = new object();
		public int errorFuncRef;
		public LuaTable Global;

		// Lua side of the stand-in: print to the engine log as xLua's ("LUA: ..."), CS.<type> by reflection for types without a wrapper
		// (NLua's), the error trampoline for C# functions, protected get/set, and the metatable closures Utils builds.
		const string Helpers = @"
local log = print
function print(...) local t = table.pack(...) for i = 1, t.n do t[i] = tostring(t[i]) end log(table.concat(t, '\t')) end
local function ns(fqn) return setmetatable({}, {__index = function(t, k)
	local name = fqn and fqn .. '.' .. k or k
	local v = luanet.import_type(name) or ns(name)
	rawset(t, k, v) return v
end}) end
CS = ns()
local H = {}
local function chk(ok, ...) if ok then return ... end error((...), 0) end
function H.wrap(cf) return function(...) return chk(cf(...)) end end
function H.get(t, k) return t[k] end
function H.set(t, k, v) t[k] = v end
function H.objindex(methods, getters) return function(o, k)
	local m = methods[k] if m ~= nil then return m end
	local g = getters[k] if g ~= nil then return g(o) end
end end
function H.objnewindex(setters) return function(o, k, v)
	local s = setters[k] if s == nil then error('no settable member ' .. tostring(k), 2) end s(o, v)
end end
function H.clsindex(getters) return function(t, k) local g = getters[k] if g ~= nil then return g() end end end
function H.clsnewindex(setters) return function(t, k, v) local s = setters[k] if s == nil then rawset(t, k, v) else s(v) end end end
function H.place(path, cls)
	local t, last = CS
	for p in path:gmatch('[^%.]+') do if last then t[last] = t[last] or {} t = t[last] end last = p end
	t[last] = cls
end
return H";

		public LuaEnv()
		{
			lua = new NLua.Lua();
			var s = lua.State;
			L = s.Handle;
			translator = new ObjectTranslator(this);
			ObjectTranslatorPool.Instance.Add(L, translator);
			lua.RegisterFunction("print", null, typeof(LuaEnv).GetMethod(nameof(Print), BindingFlags.NonPublic | BindingFlags.Static));
			foreach (var a in AppDomain.CurrentDomain.GetAssemblies().Where(a => !a.IsDynamic)) lua.DoString("luanet.load_assembly('" + a.GetName().Name + "')");
			s.LoadString(Helpers, "xlua-standin");
			s.Call(0, 1);
			helpersRef = s.Ref(LuaRegistry.Index);
			s.GetGlobal("debug");
			s.GetField(-1, "traceback");
			errorFuncRef = s.Ref(LuaRegistry.Index);
			s.Pop(1);
			s.RawGetInteger(LuaRegistry.Index, (long)LuaRegistryIndex.Globals);
			Global = new LuaTable(s.Ref(LuaRegistry.Index), this);
			// xLua's generated registration is missing: register every generated wrapper (XxxWrap.__Register) that is loaded.
			foreach (var t in ObjectTranslator.LoadedTypes().Where(t => t.Name.EndsWith("Wrap")))
			{
				var m = t.GetMethod("__Register", BindingFlags.Public | BindingFlags.Static, null, new[] { typeof(IntPtr) }, null);
				if (m != null) m.Invoke(null, new object[] { L });
			}
		}

		static void Print(string s) { UnityEngine.Debug.Log("LUA: " + s); }

		public LuaTable NewTable()
		{
			lock (luaEnvLock)
			{
				lua.State.NewTable();
				return new LuaTable(lua.State.Ref(LuaRegistry.Index), this);
			}
		}

		// Runs chunk; with env, the chunk's _ENV is env (as load(chunk, name, "t", env)).
		public object[] DoString(string chunk, string chunkName = "chunk", LuaTable env = null)
		{
			lock (luaEnvLock)
			{
				var s = lua.State;
				int top = s.GetTop();
				int errFunc = LuaAPI.load_error_func(L, errorFuncRef);
				if (s.LoadString(chunk, chunkName) != LuaStatus.OK) ThrowExceptionFromError(top);
				if (env != null)
				{
					LuaAPI.lua_getref(L, env.luaReference);
					s.SetUpValue(-2, 1);
				}
				if (s.PCall(0, -1, errFunc) != LuaStatus.OK) ThrowExceptionFromError(top);
				var ret = new object[s.GetTop() - errFunc];
				for (int i = 0; i < ret.Length; i++) ret[i] = translator.GetObject(L, errFunc + 1 + i, typeof(object));
				s.SetTop(top);
				return ret;
			}
		}

		// Reads the error message on top, restores the stack to oldTop and throws.
		public void ThrowExceptionFromError(int oldTop)
		{
			object err = translator.GetObject(L, -1, typeof(object));
			lua.State.SetTop(oldTop);
			throw new Exception(err is Exception ? ((Exception)err).Message : "" + err, err as Exception);
		}

		public void Tick()
		{
			lock (luaEnvLock) lua.State.GarbageCollector(LuaGC.Step, 0);
		}

		/// <summary>
		/// Frees the state with no check, unlike xLua, which throws when C# delegates still hold
		/// Lua functions.
		/// </summary>
		public void Dispose()
		{
			ObjectTranslatorPool.Instance.Remove(L);
			lua.Dispose();
			lua = null;
		}
	}

	public abstract class LuaBase : IDisposable
	{
		public int luaReference;
		public LuaEnv luaEnv;
		bool disposed;

		public LuaBase(int reference, LuaEnv luaenv)
		{
			luaReference = reference;
			luaEnv = luaenv;
		}

		public virtual void Dispose()
		{
			if (disposed || luaEnv.lua == null) return;
			disposed = true;
			lock (luaEnv.luaEnvLock) luaEnv.lua.State.Unref(LuaRegistry.Index, luaReference);
		}
	}

	public class LuaTable : LuaBase
	{
		public LuaTable(int reference, LuaEnv luaenv) : base(reference, luaenv) { }

		public T Get<T>(string key)
		{
			T value;
			Get(key, out value);
			return value;
		}

		public void Get<TKey, TValue>(TKey key, out TValue value)
		{
			lock (luaEnv.luaEnvLock)
			{
				var L = luaEnv.L;
				int top = LuaAPI.lua_gettop(L);
				LuaAPI.lua_getref(L, luaReference);
				luaEnv.translator.Push(L, key);
				if (LuaAPI.xlua_pgettable(L, -2) != 0) luaEnv.ThrowExceptionFromError(top);
				value = (TValue)luaEnv.translator.GetObject(L, -1, typeof(TValue));
				LuaAPI.lua_settop(L, top);
			}
		}

		public void Set<TKey, TValue>(TKey key, TValue value)
		{
			lock (luaEnv.luaEnvLock)
			{
				var L = luaEnv.L;
				int top = LuaAPI.lua_gettop(L);
				LuaAPI.lua_getref(L, luaReference);
				luaEnv.translator.Push(L, key);
				luaEnv.translator.Push(L, value);
				if (LuaAPI.xlua_psettable(L, -3) != 0) luaEnv.ThrowExceptionFromError(top);
				LuaAPI.lua_settop(L, top);
			}
		}

		public void SetMetaTable(LuaTable metaTable)
		{
			lock (luaEnv.luaEnvLock)
			{
				var s = luaEnv.lua.State;
				s.RawGetInteger(LuaRegistry.Index, luaReference);
				s.RawGetInteger(LuaRegistry.Index, metaTable.luaReference);
				s.SetMetaTable(-2);
				s.Pop(1);
			}
		}
	}
}
