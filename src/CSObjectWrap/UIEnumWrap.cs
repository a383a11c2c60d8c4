/*
 * Registers the UIEnum type with an xLua state so Lua can read its constants and turn numbers or
 * names into UIEnum values. __Register builds the class table from each named constant plus
 * UnderlyingSystemType and the __CastFrom function. Lua later calls __CastFrom with one argument,
 * and it pushes the matching UIEnum. Both methods look up the ObjectTranslator for the state they
 * are handed and use it to push the values.
 */
using System;
using XLua;
using Object = UnityEngine.Object;
using LuaAPI = XLua.LuaDLL.Lua;
using RealStatePtr = System.IntPtr;
using LuaCSFunction = XLua.LuaDLL.lua_CSFunction;
namespace CSObjectWrap
{
    public class UIEnumWrap
	{
        public static void __Register(RealStatePtr L)
        {
			ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			// The instance side gets zero for all four counts and no handlers in
			// EndObjectRegister, so every member Lua sees for UIEnum is on the class table.
			Utils.BeginObjectRegister(typeof(UIEnum), L, translator, 0, 0, 0, 0);
			
			
			
			
			Utils.EndObjectRegister(typeof(UIEnum), L, translator, null, null,
			    null, null, null);

		    // The 21 matches the 19 enum constants plus UnderlyingSystemType and __CastFrom that
		    // are registered before EndClassRegister.
		    Utils.BeginClassRegister(typeof(UIEnum), L, null, 21, 0, 0);
			Utils.RegisterObject(L, translator, Utils.CLS_IDX, "Panel_PvpRoomA", UIEnum.Panel_PvpRoomA);
			Utils.RegisterObject(L, translator, Utils.CLS_IDX, "Panel_CreatRoom", UIEnum.Panel_CreatRoom);
			Utils.RegisterObject(L, translator, Utils.CLS_IDX, "Panel_JoinRoom", UIEnum.Panel_JoinRoom);
			Utils.RegisterObject(L, translator, Utils.CLS_IDX, "Panel_BattlePrepare", UIEnum.Panel_BattlePrepare);
			Utils.RegisterObject(L, translator, Utils.CLS_IDX, "Panel_Login", UIEnum.Panel_Login);
			Utils.RegisterObject(L, translator, Utils.CLS_IDX, "Panel_UINewBattleField", UIEnum.Panel_UINewBattleField);
			Utils.RegisterObject(L, translator, Utils.CLS_IDX, "Panel_Shop", UIEnum.Panel_Shop);
			Utils.RegisterObject(L, translator, Utils.CLS_IDX, "Panel_BigMap", UIEnum.Panel_BigMap);
			Utils.RegisterObject(L, translator, Utils.CLS_IDX, "Panel_RoleBase", UIEnum.Panel_RoleBase);
			Utils.RegisterObject(L, translator, Utils.CLS_IDX, "Panel_Achieve", UIEnum.Panel_Achieve);
			Utils.RegisterObject(L, translator, Utils.CLS_IDX, "Panel_Shops", UIEnum.Panel_Shops);
			Utils.RegisterObject(L, translator, Utils.CLS_IDX, "Panel_Task", UIEnum.Panel_Task);
			Utils.RegisterObject(L, translator, Utils.CLS_IDX, "Panel_Arena_50V50", UIEnum.Panel_Arena_50V50);
			Utils.RegisterObject(L, translator, Utils.CLS_IDX, "Panel_RankList", UIEnum.Panel_RankList);
			Utils.RegisterObject(L, translator, Utils.CLS_IDX, "Panel_ChooseMine", UIEnum.Panel_ChooseMine);
			Utils.RegisterObject(L, translator, Utils.CLS_IDX, "Panel_PveChoosRoom", UIEnum.Panel_PveChoosRoom);
			Utils.RegisterObject(L, translator, Utils.CLS_IDX, "Panel_Survival", UIEnum.Panel_Survival);
			Utils.RegisterObject(L, translator, Utils.CLS_IDX, "Panel_Balance", UIEnum.Panel_Balance);
			// MaxValue is registered the same way as the panels, so Lua sees it as one more
			// constant.
			Utils.RegisterObject(L, translator, Utils.CLS_IDX, "MaxValue", UIEnum.MaxValue);
			Utils.RegisterObject(L, translator, Utils.CLS_IDX, "UnderlyingSystemType", typeof(UIEnum));
			
			
			
			Utils.RegisterFunc(L, Utils.CLS_IDX, "__CastFrom", __CastFrom);
			
			Utils.EndClassRegister(typeof(UIEnum), L, translator);
        }
		
		
		/// <summary>
		/// The attribute marks this static method as a Lua C function that native code can call
		/// back into, which ahead-of-time compiled builds require.
		/// </summary>
		[MonoPInvokeCallback(typeof(LuaCSFunction))]
        static int __CastFrom(RealStatePtr L)
        {
			ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			LuaTypes lua_type = LuaAPI.lua_type(L, 1);
			// A number is cast straight to UIEnum with no check that a named member has that
			// value, so any integer, named or not, becomes a UIEnum.
			if (lua_type == LuaTypes.LUA_TNUMBER)
			{
				translator.PushUIEnum(L, (UIEnum)LuaAPI.xlua_tointeger(L, 1));
			}
			else if(lua_type == LuaTypes.LUA_TSTRING)
			{
				// A string is compared with each constant name in turn, and the first whole-string
				// match pushes its value. For example, "Panel_Shop" pushes UIEnum.Panel_Shop and
				// never reaches the "Panel_Shops" test.
				if(LuaAPI.xlua_is_eq_str(L, 1, "Panel_PvpRoomA"))
				{
					translator.PushUIEnum(L, UIEnum.Panel_PvpRoomA);
				}
				else if(LuaAPI.xlua_is_eq_str(L, 1, "Panel_CreatRoom"))
				{
					translator.PushUIEnum(L, UIEnum.Panel_CreatRoom);
				}
				else if(LuaAPI.xlua_is_eq_str(L, 1, "Panel_JoinRoom"))
				{
					translator.PushUIEnum(L, UIEnum.Panel_JoinRoom);
				}
				else if(LuaAPI.xlua_is_eq_str(L, 1, "Panel_BattlePrepare"))
				{
					translator.PushUIEnum(L, UIEnum.Panel_BattlePrepare);
				}
				else if(LuaAPI.xlua_is_eq_str(L, 1, "Panel_Login"))
				{
					translator.PushUIEnum(L, UIEnum.Panel_Login);
				}
				else if(LuaAPI.xlua_is_eq_str(L, 1, "Panel_UINewBattleField"))
				{
					translator.PushUIEnum(L, UIEnum.Panel_UINewBattleField);
				}
				else if(LuaAPI.xlua_is_eq_str(L, 1, "Panel_Shop"))
				{
					translator.PushUIEnum(L, UIEnum.Panel_Shop);
				}
				else if(LuaAPI.xlua_is_eq_str(L, 1, "Panel_BigMap"))
				{
					translator.PushUIEnum(L, UIEnum.Panel_BigMap);
				}
				else if(LuaAPI.xlua_is_eq_str(L, 1, "Panel_RoleBase"))
				{
					translator.PushUIEnum(L, UIEnum.Panel_RoleBase);
				}
				else if(LuaAPI.xlua_is_eq_str(L, 1, "Panel_Achieve"))
				{
					translator.PushUIEnum(L, UIEnum.Panel_Achieve);
				}
				else if(LuaAPI.xlua_is_eq_str(L, 1, "Panel_Shops"))
				{
					translator.PushUIEnum(L, UIEnum.Panel_Shops);
				}
				else if(LuaAPI.xlua_is_eq_str(L, 1, "Panel_Task"))
				{
					translator.PushUIEnum(L, UIEnum.Panel_Task);
				}
				else if(LuaAPI.xlua_is_eq_str(L, 1, "Panel_Arena_50V50"))
				{
					translator.PushUIEnum(L, UIEnum.Panel_Arena_50V50);
				}
				else if(LuaAPI.xlua_is_eq_str(L, 1, "Panel_RankList"))
				{
					translator.PushUIEnum(L, UIEnum.Panel_RankList);
				}
				else if(LuaAPI.xlua_is_eq_str(L, 1, "Panel_ChooseMine"))
				{
					translator.PushUIEnum(L, UIEnum.Panel_ChooseMine);
				}
				else if(LuaAPI.xlua_is_eq_str(L, 1, "Panel_PveChoosRoom"))
				{
					translator.PushUIEnum(L, UIEnum.Panel_PveChoosRoom);
				}
				else if(LuaAPI.xlua_is_eq_str(L, 1, "Panel_Survival"))
				{
					translator.PushUIEnum(L, UIEnum.Panel_Survival);
				}
				else if(LuaAPI.xlua_is_eq_str(L, 1, "Panel_Balance"))
				{
					translator.PushUIEnum(L, UIEnum.Panel_Balance);
				}
				else if(LuaAPI.xlua_is_eq_str(L, 1, "MaxValue"))
				{
					translator.PushUIEnum(L, UIEnum.MaxValue);
				}
				else
				{
					// A string that matches none of the names ends in a Lua error, not a pushed
					// value.
					return LuaAPI.luaL_error(L, "invalid string for UIEnum!");
				}
			}
			else
			{
				// Any other argument type, such as nil, a table, a boolean or userdata, is
				// rejected, and the Lua type appears in the message.
				return LuaAPI.luaL_error(L, "invalid lua type for UIEnum! Expect number or string, got + " + lua_type);
			}
			
			// This returns one result to Lua: the UIEnum pushed by whichever branch matched.
			return 1;
        }
	}
}
