/*
 * Makes a Lua table act as a C# InvokeLua.ICalc. Each member reads a field of the table held by
 * luaReference through the raw Lua stack, and Add also calls that field. Each member locks
 * luaEnv.luaEnvLock because they all share the one state luaEnv.L, and each puts the stack back to
 * the height it found on success.
 */
using XLua;
using LuaAPI = XLua.LuaDLL.Lua;

namespace CSObjectWrap
{
public class InvokeLuaICalcBridge : LuaBase, InvokeLua.ICalc
{
    public InvokeLuaICalcBridge(int reference, XLua.LuaEnv luaenv) : base(reference, luaenv)
    {
    }

    public static XLua.LuaBase __Create(int reference, XLua.LuaEnv luaenv)
    {
        return new InvokeLuaICalcBridge(reference, luaenv);
    }

    public int Add(int a, int b)
    {
        lock (luaEnv.luaEnvLock)
        {
            var L = luaEnv.L;
            // errFunc is the stack index of the pushed error handler, so errFunc - 1 is the height
            // before the call began, and that is the height every error path passes.
            var errFunc = LuaAPI.load_error_func(L, luaEnv.errorFuncRef);
            LuaAPI.lua_getref(L, luaReference);
            LuaAPI.xlua_pushasciistring(L, "Add");
            if (0 != LuaAPI.xlua_pgettable(L, -2))
            {
                luaEnv.ThrowExceptionFromError(errFunc - 1);
            }
            if (!LuaAPI.lua_isfunction(L, -1))
            {
                LuaAPI.xlua_pushasciistring(L, "no such function Add");
                luaEnv.ThrowExceptionFromError(errFunc - 1);
            }
            // The code copies the table as the first argument and removes the original below the
            // function, which leaves errFunc, Add, self, a, b. From an empty stack that is indices
            // 1 to 5, so pcall gets three arguments.
            LuaAPI.lua_pushvalue(L, -2);
            LuaAPI.lua_remove(L, -3);
		LuaAPI.xlua_pushinteger(L, a);
		LuaAPI.xlua_pushinteger(L, b);
            int __gen_error = LuaAPI.lua_pcall(L, 3, 1, errFunc);
            if (__gen_error != 0)
                luaEnv.ThrowExceptionFromError(errFunc - 1);
            // pcall swaps the function and its arguments for the single result, so the result sits
            // at errFunc + 1, which is index 2 in that example. settop then drops the handler as
            // well.
            int __gen_ret = LuaAPI.xlua_tointeger(L, errFunc + 1);
            LuaAPI.lua_settop(L, errFunc - 1);
            return __gen_ret;
        }
    }

    public int Mult
    {
        get
        {
            lock (luaEnv.luaEnvLock)
            {
                var L = luaEnv.L;
                int top = LuaAPI.lua_gettop(L);
                LuaAPI.lua_getref(L, luaReference);
                LuaAPI.xlua_pushasciistring(L, "Mult");
                if (0 != LuaAPI.xlua_pgettable(L, -2))
                    luaEnv.ThrowExceptionFromError(top);
                int __gen_ret = LuaAPI.xlua_tointeger(L, -1);
                LuaAPI.lua_pop(L, 2);
                return __gen_ret;
            }
        }
        set {
            lock (luaEnv.luaEnvLock)
            {
                var L = luaEnv.L;
                int top = LuaAPI.lua_gettop(L);
                LuaAPI.lua_getref(L, luaReference);
                LuaAPI.xlua_pushasciistring(L, "Mult");
                LuaAPI.xlua_pushinteger(L, value);
                
                // The table is at -3, under the key and the value. The set consumes those two,
                // which leaves only the table to pop.
                if (0 != LuaAPI.xlua_psettable(L, -3))
                    luaEnv.ThrowExceptionFromError(top);
                LuaAPI.lua_pop(L, 1);
            }
        }
    }
}
}
