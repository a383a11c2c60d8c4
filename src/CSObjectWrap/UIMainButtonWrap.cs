/*
 * Exposes UIMainButton to Lua through xLua. __Register fills the instance member tables and the
 * class table, and each callback it registers moves values between the Lua stack and the C#
 * object. Instance callbacks read the target object from stack slot 1 and any argument from slot
 * 2. The static Instance accessors have no target, so their setter takes its value from slot 1.
 * Every callback returns the number of results it pushed and turns a thrown C# exception into a
 * Lua error carrying the exception text. The callbacks are private and reached only through
 * __Register.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using XLua;
using LuaDLL = XLua.LuaDLL;
using RealStatePtr = System.IntPtr;

namespace CSObjectWrap
{
    public class UIMainButtonWrap
    {
        /// <summary>
        /// Looks up the translator for this Lua state, registers the instance members first and
        /// then builds the class table used for construction and static access.
        /// </summary>
        public static void __Register(RealStatePtr L)
        {
			ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            System.Type type = typeof(UIMainButton);
            // The counts after the translator reserve metamethod, method, getter and setter slots:
            // 0, 7, 2 and 2, matching the registrations below, so adding or removing a member
            // means updating them.
            Utils.BeginObjectRegister(type, L, translator, 0, 7, 2, 2, -1);
			
			
			// Each string is the key Lua code calls; it maps to the callback that unpacks the
			// stack for that method.
			Utils.RegisterFunc(L, Utils.METHOD_IDX, "ProcessEvent", _m_ProcessEvent);
			Utils.RegisterFunc(L, Utils.METHOD_IDX, "OnAwake", _m_OnAwake);
			Utils.RegisterFunc(L, Utils.METHOD_IDX, "StarOnAwake", _m_StarOnAwake);
			Utils.RegisterFunc(L, Utils.METHOD_IDX, "LoadPanel", _m_LoadPanel);
			Utils.RegisterFunc(L, Utils.METHOD_IDX, "StartLoading", _m_StartLoading);
			Utils.RegisterFunc(L, Utils.METHOD_IDX, "Button_Shop", _m_Button_Shop);
			Utils.RegisterFunc(L, Utils.METHOD_IDX, "CurrentToggleFalse", _m_CurrentToggleFalse);
			
			
			// Getters and setters are registered separately, so reading shop or current in Lua
			// hits a _g_ callback and assigning to it hits the matching _s_ callback.
			Utils.RegisterFunc(L, Utils.GETTER_IDX, "shop", _g_get_shop);
            Utils.RegisterFunc(L, Utils.GETTER_IDX, "current", _g_get_current);
            
			Utils.RegisterFunc(L, Utils.SETTER_IDX, "shop", _s_set_shop);
            Utils.RegisterFunc(L, Utils.SETTER_IDX, "current", _s_set_current);
            
			
			Utils.EndObjectRegister(type, L, translator, null, null,
			    null, null, null);

		    // The class counts 1, 1, 1 cover the single class field UnderlyingSystemType, the
		    // static Instance getter and its setter, and __CreateInstance runs when Lua calls the
		    // class as a constructor.
		    Utils.BeginClassRegister(type, L, __CreateInstance, 1, 1, 1);
			Utils.RegisterObject(L, translator, Utils.CLS_IDX, "UnderlyingSystemType", typeof(UIMainButton));
			
			Utils.RegisterFunc(L, Utils.CLS_GETTER_IDX, "Instance", _g_get_Instance);
            
			Utils.RegisterFunc(L, Utils.CLS_SETTER_IDX, "Instance", _s_set_Instance);
            
			
			Utils.EndClassRegister(type, L, translator);
        }
		
		/// <summary>
		/// MonoPInvokeCallback lets native Lua code call this static method under ahead-of-time
		/// compilation, which is why every callback here carries it.
		/// </summary>
		[MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        static int __CreateInstance(RealStatePtr L)
        {
            ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            
			try {
				// Exactly one value on the stack is the only accepted shape, and it selects the
				// parameterless constructor; any other count skips this block and reaches the
				// invalid-arguments error below.
				if(LuaDLL.Lua.lua_gettop(L) == 1)
				{
					UIMainButton gen_ret = new UIMainButton();
					translator.Push(L, gen_ret);
                    
					return 1;
				}
				
			} catch(System.Exception gen_e) {
				// luaL_error raises a Lua error instead of returning normally, so the C# exception
				// text reaches the Lua caller.
				return LuaDLL.Lua.luaL_error(L, "c# exception:" + gen_e);
			}
            return LuaDLL.Lua.luaL_error(L, "invalid arguments to UIMainButton constructor!");
        }
		
		
		/// <summary>
		/// Slot 1 holds the UIMainButton receiver and slot 2 the message, which GetObject converts
		/// to MsgBase before the call.
		/// </summary>
		[MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        static int _m_ProcessEvent(RealStatePtr L)
        {
            ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
		    UIMainButton gen_to_be_invoked = (UIMainButton)translator.FastGetCSObj(L, 1);
			try {
                {
                    MsgBase msg = (MsgBase)translator.GetObject(L, 2, typeof(MsgBase));
                    
                    gen_to_be_invoked.ProcessEvent( msg );
                    
                    
                    
                    // Returning 0 tells Lua no results were pushed, since ProcessEvent returns
                    // nothing.
                    return 0;
                }
            } catch(System.Exception gen_e) {
                return LuaDLL.Lua.luaL_error(L, "c# exception:" + gen_e);
            }
        }
        
		/// <summary>
		/// OnAwake, StarOnAwake, LoadPanel and Button_Shop share one pattern: take the receiver
		/// from slot 1, call the parameterless method, push nothing and return 0.
		/// </summary>
		[MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        static int _m_OnAwake(RealStatePtr L)
        {
            ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
		    UIMainButton gen_to_be_invoked = (UIMainButton)translator.FastGetCSObj(L, 1);
			try {
                {
                    
                    gen_to_be_invoked.OnAwake(  );
                    
                    
                    
                    return 0;
                }
            } catch(System.Exception gen_e) {
                return LuaDLL.Lua.luaL_error(L, "c# exception:" + gen_e);
            }
        }
        
		[MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        static int _m_StarOnAwake(RealStatePtr L)
        {
            ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
		    UIMainButton gen_to_be_invoked = (UIMainButton)translator.FastGetCSObj(L, 1);
			try {
                {
                    
                    gen_to_be_invoked.StarOnAwake(  );
                    
                    
                    
                    return 0;
                }
            } catch(System.Exception gen_e) {
                return LuaDLL.Lua.luaL_error(L, "c# exception:" + gen_e);
            }
        }
        
		[MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        static int _m_LoadPanel(RealStatePtr L)
        {
            ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
		    UIMainButton gen_to_be_invoked = (UIMainButton)translator.FastGetCSObj(L, 1);
			try {
                {
                    
                    gen_to_be_invoked.LoadPanel(  );
                    
                    
                    
                    return 0;
                }
            } catch(System.Exception gen_e) {
                return LuaDLL.Lua.luaL_error(L, "c# exception:" + gen_e);
            }
        }
        
		[MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        static int _m_StartLoading(RealStatePtr L)
        {
            ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
		    UIMainButton gen_to_be_invoked = (UIMainButton)translator.FastGetCSObj(L, 1);
			try {
                {
                    
                        // The enumerator goes to Lua as a C# object reference and is not advanced
                        // here; whoever receives it in Lua decides when to step it.
                        System.Collections.IEnumerator gen_ret = gen_to_be_invoked.StartLoading(  );
                        translator.Push(L, gen_ret);
                    
                    
                    
                    // One result, the enumerator, is on the stack.
                    return 1;
                }
            } catch(System.Exception gen_e) {
                return LuaDLL.Lua.luaL_error(L, "c# exception:" + gen_e);
            }
        }
        
		[MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        static int _m_Button_Shop(RealStatePtr L)
        {
            ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
		    UIMainButton gen_to_be_invoked = (UIMainButton)translator.FastGetCSObj(L, 1);
			try {
                {
                    
                    gen_to_be_invoked.Button_Shop(  );
                    
                    
                    
                    return 0;
                }
            } catch(System.Exception gen_e) {
                return LuaDLL.Lua.luaL_error(L, "c# exception:" + gen_e);
            }
        }
        
		[MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        static int _m_CurrentToggleFalse(RealStatePtr L)
        {
            ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
		    UIMainButton gen_to_be_invoked = (UIMainButton)translator.FastGetCSObj(L, 1);
			try {
                {
                    // The toggle argument comes from slot 2 and is converted by GetObject to the
                    // Toggle type before being passed on.
                    UnityEngine.UI.Toggle toggle = (UnityEngine.UI.Toggle)translator.GetObject(L, 2, typeof(UnityEngine.UI.Toggle));
                    
                    gen_to_be_invoked.CurrentToggleFalse( toggle );
                    
                    
                    
                    return 0;
                }
            } catch(System.Exception gen_e) {
                return LuaDLL.Lua.luaL_error(L, "c# exception:" + gen_e);
            }
        }
        
		
        
		/// <summary>
		/// Static getter: there is no receiver on the stack, so the current UIMainButton.Instance
		/// value is pushed directly and one result is returned.
		/// </summary>
		[MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        static int _g_get_Instance(RealStatePtr L)
        {
			ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			try {
			    translator.Push(L, UIMainButton.Instance);
			} catch(System.Exception gen_e) {
				return LuaDLL.Lua.luaL_error(L, "c# exception:" + gen_e);
			}
            return 1;
        }
        
        /// <summary>
        /// Instance getters read the receiver from slot 1 and push the field's current value;
        /// current below works the same way with a GameObject.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        static int _g_get_shop(RealStatePtr L)
        {
			ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			try {
                UIMainButton gen_to_be_invoked = (UIMainButton)translator.FastGetCSObj(L, 1);
                translator.Push(L, gen_to_be_invoked.shop);
            } catch(System.Exception gen_e) {
                return LuaDLL.Lua.luaL_error(L, "c# exception:" + gen_e);
            }
            return 1;
        }
        
        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        static int _g_get_current(RealStatePtr L)
        {
			ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			try {
                UIMainButton gen_to_be_invoked = (UIMainButton)translator.FastGetCSObj(L, 1);
                translator.Push(L, gen_to_be_invoked.current);
            } catch(System.Exception gen_e) {
                return LuaDLL.Lua.luaL_error(L, "c# exception:" + gen_e);
            }
            return 1;
        }
        
        /// <summary>
        /// Static setter: with no receiver, the new value is in slot 1, and it replaces the shared
        /// static Instance seen by both C# and Lua readers.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        static int _s_set_Instance(RealStatePtr L)
        {
	        ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
		    try {
				UIMainButton.Instance = (UIMainButton)translator.GetObject(L, 1, typeof(UIMainButton));
            } catch(System.Exception gen_e) {
                return LuaDLL.Lua.luaL_error(L, "c# exception:" + gen_e);
            }
            return 0;
        }
        
        /// <summary>
        /// Instance setters take the receiver from slot 1 and the new value from slot 2, converting
        /// it to the field type before assigning; here that type is Button.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        static int _s_set_shop(RealStatePtr L)
        {
	        ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
		    try {
                UIMainButton gen_to_be_invoked = (UIMainButton)translator.FastGetCSObj(L, 1);
                gen_to_be_invoked.shop = (UnityEngine.UI.Button)translator.GetObject(L, 2, typeof(UnityEngine.UI.Button));
            } catch(System.Exception gen_e) {
                return LuaDLL.Lua.luaL_error(L, "c# exception:" + gen_e);
            }
            return 0;
        }
        
        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        static int _s_set_current(RealStatePtr L)
        {
	        ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
		    try {
                UIMainButton gen_to_be_invoked = (UIMainButton)translator.FastGetCSObj(L, 1);
                // Same as the shop setter, but slot 2 is converted to a GameObject for the current
                // field.
                gen_to_be_invoked.current = (UnityEngine.GameObject)translator.GetObject(L, 2, typeof(UnityEngine.GameObject));
            } catch(System.Exception gen_e) {
                return LuaDLL.Lua.luaL_error(L, "c# exception:" + gen_e);
            }
            return 0;
        }
    }
}
