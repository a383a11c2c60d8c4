// Stand-in for xLua (XLua.ObjectTranslator, ObjectTranslatorPool, Utils): not xLua; moves C# values to and from the Lua stack and builds the
// metatables the generated wrappers register. Objects of a wrapped type are userdata with the wrapper's metatable; others are NLua's userdata.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Reflection;
using System.Runtime.InteropServices;
using KeraLua;
using KLua = KeraLua.Lua;
using LuaAPI = XLua.LuaDLL.Lua;
using LuaCSFunction = XLua.LuaDLL.lua_CSFunction;

namespace XLua
{
	public class ObjectTranslatorPool
	{
		public static ObjectTranslatorPool Instance = new ObjectTranslatorPool();
		readonly Dictionary<IntPtr, ObjectTranslator> translators = new Dictionary<IntPtr, ObjectTranslator>();

		public ObjectTranslator Find(IntPtr L)
		{
			ObjectTranslator t;
			return translators.TryGetValue(L, out t) ? t : translators[KLua.FromIntPtr(L).MainThread.Handle];
		}

		internal void Add(IntPtr L, ObjectTranslator t) { translators[L] = t; }
		internal void Remove(IntPtr L) { translators.Remove(L); }
	}

	public class ObjectTranslator
	{
		internal readonly LuaEnv env;
		readonly List<object> objects = new List<object> { null };
		readonly Dictionary<object, int> objectIds = new Dictionary<object, int>(ReferenceEqualityComparer.Instance);
		readonly Dictionary<Type, int> typeMetas = new Dictionary<Type, int>();
		readonly List<Delegate> keepAlive = new List<Delegate>();
		readonly int cacheRef;

		internal ObjectTranslator(LuaEnv env)
		{
			this.env = env;
			var s = env.lua.State;
			s.NewTable();
			s.NewTable();
			s.PushString("v");
			s.SetField(-2, "__mode");
			s.SetMetaTable(-2);
			cacheRef = s.Ref(LuaRegistry.Index);
		}

		internal static IEnumerable<Type> LoadedTypes()
		{
			foreach (var a in AppDomain.CurrentDomain.GetAssemblies())
			{
				Type[] types;
				try { types = a.GetTypes(); } catch (ReflectionTypeLoadException e) { types = e.Types.Where(t => t != null).ToArray(); }
				foreach (var t in types) yield return t;
			}
		}

		public void Push(IntPtr L, object o)
		{
			var s = KLua.FromIntPtr(L);
			if (o == null) { s.PushNil(); return; }
			switch (o is Enum ? TypeCode.Object : Type.GetTypeCode(o.GetType()))
			{
				case TypeCode.Boolean: s.PushBoolean((bool)o); return;
				case TypeCode.String: s.PushString((string)o); return;
				case TypeCode.Char: case TypeCode.SByte: case TypeCode.Byte: case TypeCode.Int16: case TypeCode.UInt16:
				case TypeCode.Int32: case TypeCode.UInt32: case TypeCode.Int64: case TypeCode.UInt64:
					// A ulong above long.MaxValue makes Convert.ToInt64 throw OverflowException,
					// unlike xLua, which pushes it as its own uint64 value.
					s.PushInteger(Convert.ToInt64(o)); return;
				case TypeCode.Single: case TypeCode.Double: case TypeCode.Decimal: s.PushNumber(Convert.ToDouble(o)); return;
			}
			var lb = o as LuaBase;
			if (lb != null) { s.RawGetInteger(LuaRegistry.Index, lb.luaReference); return; }
			int meta = 0;
			for (var t = o is Enum ? null : o.GetType(); t != null && meta == 0; t = t.BaseType) typeMetas.TryGetValue(t, out meta);
			if (meta == 0)
			{
				// No wrapper for this type (or an enum): NLua's reflection userdata (pushed on the main state).
				env.lua.Push(o);
				if (L != env.L) env.lua.State.XMove(s, 1);
				return;
			}
			int id;
			// Ids are never freed, so every wrapped object stays referenced for the translator's
			// life, unlike xLua, whose __gc releases the slot.
			if (!objectIds.TryGetValue(o, out id)) { id = objects.Count; objects.Add(o); objectIds[o] = id; }
			s.RawGetInteger(LuaRegistry.Index, cacheRef);
			if (s.RawGetInteger(-1, id) != LuaType.Nil) { s.Remove(-2); return; }
			s.Pop(1);
			Marshal.WriteInt32(s.NewUserData(4), id);
			s.RawGetInteger(LuaRegistry.Index, meta);
			s.SetMetaTable(-2);
			s.PushCopy(-1);
			s.RawSetInteger(-3, id);
			s.Remove(-2);
		}

		// In xLua a generated pusher; here enums go to Lua as NLua's userdata (equal values compare equal, NLua methods take them).
		public void PushUIEnum(IntPtr L, Enum value) { Push(L, value); }

		public object FastGetCSObj(IntPtr L, int index)
		{
			var s = KLua.FromIntPtr(L);
			int id = WrappedId(s, index);
			return id > 0 ? objects[id] : GetObject(L, index, typeof(object));
		}

		// The object id of a userdata pushed with a wrapper's metatable, else 0.
		int WrappedId(KLua s, int index)
		{
			if (s.Type(index) != LuaType.UserData || !s.GetMetaTable(index)) return 0;
			bool mine = s.GetField(-1, "__xlua") != LuaType.Nil;
			s.Pop(2);
			return mine ? Marshal.ReadInt32(s.ToUserData(index)) : 0;
		}

		public object GetObject(IntPtr L, int index, Type type)
		{
			var s = KLua.FromIntPtr(L);
			index = s.AbsIndex(index);
			object v;
			switch (s.Type(index))
			{
				case LuaType.None: case LuaType.Nil:
					return type.IsValueType ? Activator.CreateInstance(type) : null;
				case LuaType.Boolean: v = s.ToBoolean(index); break;
				case LuaType.Number: v = s.IsInteger(index) ? (object)s.ToInteger(index) : s.ToNumber(index); break;
				case LuaType.String: v = s.ToString(index, false); break;
				case LuaType.Table:
					if (type.IsInterface) return MakeBridge(s, index, type);
					if (type == typeof(object) || type == typeof(LuaTable)) { s.PushCopy(index); return new LuaTable(s.Ref(LuaRegistry.Index), env); }
					goto default;
				case LuaType.Function:
					if (typeof(Delegate).IsAssignableFrom(type)) { s.PushCopy(index); return MakeDelegate(type, s.Ref(LuaRegistry.Index)); }
					goto default;
				case LuaType.UserData:
					int id = WrappedId(s, index);
					if (id > 0) return objects[id];
					goto default;
				default:
					s.PushCopy(index);
					if (L != env.L) s.XMove(env.lua.State, 1);
					v = env.lua.Pop();
					break;
			}
			if (v == null || type.IsInstanceOfType(v)) return v;
			if (type.IsEnum) return Enum.ToObject(type, Convert.ToInt64(v));
			return v is IConvertible ? Convert.ChangeType(v, Nullable.GetUnderlyingType(type) ?? type) : v;
		}

		// A Lua table seen as a C# interface: the generated bridge (a LuaBase implementing it, with __Create) wraps the table.
		object MakeBridge(KLua s, int index, Type iface)
		{
			var bridge = LoadedTypes().First(t => iface.IsAssignableFrom(t) && typeof(LuaBase).IsAssignableFrom(t));
			s.PushCopy(index);
			return bridge.GetMethod("__Create").Invoke(null, new object[] { s.Ref(LuaRegistry.Index), env });
		}

		// A C# delegate that calls the Lua function held by reference.
		Delegate MakeDelegate(Type type, int reference)
		{
			var invoke = type.GetMethod("Invoke");
			var ps = invoke.GetParameters().Select(p => Expression.Parameter(p.ParameterType, p.Name)).ToArray();
			var args = Expression.NewArrayInit(typeof(object), ps.Select(p => Expression.Convert(p, typeof(object))));
			Expression body = Expression.Call(Expression.Constant(this), typeof(ObjectTranslator).GetMethod(nameof(CallFunction), BindingFlags.NonPublic | BindingFlags.Instance),
				Expression.Constant(reference), args, Expression.Constant(invoke.ReturnType));
			if (invoke.ReturnType != typeof(void)) body = Expression.Convert(body, invoke.ReturnType);
			return Expression.Lambda(type, body, ps).Compile();
		}

		object CallFunction(int reference, object[] args, Type returnType)
		{
			lock (env.luaEnvLock)
			{
				var L = env.L;
				int top = LuaAPI.lua_gettop(L);
				int errFunc = LuaAPI.load_error_func(L, env.errorFuncRef);
				LuaAPI.lua_getref(L, reference);
				foreach (var a in args) Push(L, a);
				if (LuaAPI.lua_pcall(L, args.Length, 1, errFunc) != 0) env.ThrowExceptionFromError(top);
				object ret = returnType == typeof(void) ? null : GetObject(L, -1, returnType);
				LuaAPI.lua_settop(L, top);
				return ret;
			}
		}

		// Pushes a C# function as a Lua function. A luaL_error or exception in it comes back as (false, message), and the Lua-side
		// wrapper raises the error, so no Lua error jumps over managed frames.
		internal void PushFunction(KLua s, LuaCSFunction f)
		{
			KeraLua.LuaFunction trampoline = l =>
			{
				var ls = KLua.FromIntPtr(l);
				int n;
				LuaAPI.pendingError = null;
				try { n = f(l); } catch (Exception e) { LuaAPI.pendingError = e.ToString(); n = 0; }
				if (LuaAPI.pendingError != null)
				{
					ls.PushBoolean(false);
					ls.PushString(LuaAPI.pendingError);
					LuaAPI.pendingError = null;
					return 2;
				}
				ls.PushBoolean(true);
				ls.Insert(-(n + 1));
				return n + 1;
			};
			keepAlive.Add(trampoline);
			LuaAPI.PushHelper(s, "wrap");
			s.PushCFunction(trampoline);
			s.Call(1, 1);
		}

		internal void SetTypeMeta(Type type, int reference) { typeMetas[type] = reference; }
	}

	// Wrapper registration. BeginObjectRegister pushes four tables (metatable, methods, getters, setters), BeginClassRegister four more
	// (class table, its metatable, static getters, static setters); the *_IDX constants are their stack positions.
	public static class Utils
	{
		public const int METHOD_IDX = -3, GETTER_IDX = -2, SETTER_IDX = -1;
		public const int CLS_IDX = -4, CLS_META_IDX = -3, CLS_GETTER_IDX = -2, CLS_SETTER_IDX = -1;

		static void PushTables(IntPtr L, int n) { var s = KLua.FromIntPtr(L); for (int i = 0; i < n; i++) s.NewTable(); }

		// Sets t[name] = helper(args...) where t, args are absolute stack indices.
		static void SetMade(KLua s, int t, string name, string helper, params int[] args)
		{
			LuaAPI.PushHelper(s, helper);
			foreach (var a in args) s.PushCopy(a);
			s.Call(args.Length, 1);
			s.SetField(t, name);
		}

		public static void BeginObjectRegister(Type type, IntPtr L, ObjectTranslator translator, int meta_count, int method_count, int getter_count, int setter_count, int type_id = -1)
		{
			PushTables(L, 4);
		}

		/// <summary>
		/// csIndexer, csNewIndexer, base_type and the array indexers are ignored here, so a member
		/// missing from this type's own tables reads as nil. In xLua, lookup falls back to those
		/// functions and to the base type's metatable.
		/// </summary>
		public static void EndObjectRegister(Type type, IntPtr L, ObjectTranslator translator, LuaCSFunction csIndexer, LuaCSFunction csNewIndexer, Type base_type, LuaCSFunction arrayIndexer, LuaCSFunction arrayNewIndexer)
		{
			var s = KLua.FromIntPtr(L);
			int top = s.GetTop(), meta = top - 3;
			SetMade(s, meta, "__index", "objindex", top - 2, top - 1);
			SetMade(s, meta, "__newindex", "objnewindex", top);
			s.PushBoolean(true);
			s.SetField(meta, "__xlua");
			s.PushString(type.FullName);
			s.SetField(meta, "__name");
			s.PushCopy(meta);
			translator.SetTypeMeta(type, s.Ref(LuaRegistry.Index));
			s.SetTop(top - 4);
		}

		public static void BeginClassRegister(Type type, IntPtr L, LuaCSFunction creator, int class_field_count, int static_getter_count, int static_setter_count)
		{
			PushTables(L, 4);
			if (creator != null) RegisterFunc(L, CLS_META_IDX, "__call", creator);
		}

		public static void EndClassRegister(Type type, IntPtr L, ObjectTranslator translator)
		{
			var s = KLua.FromIntPtr(L);
			int top = s.GetTop(), cls = top - 3, meta = top - 2;
			SetMade(s, meta, "__index", "clsindex", top - 1);
			SetMade(s, meta, "__newindex", "clsnewindex", top);
			s.PushCopy(meta);
			s.SetMetaTable(cls);
			LuaAPI.PushHelper(s, "place");
			s.PushString(type.FullName.Replace('+', '.'));
			s.PushCopy(cls);
			s.Call(2, 0);
			s.SetTop(top - 4);
		}

		public static void RegisterFunc(IntPtr L, int idx, string name, LuaCSFunction func)
		{
			var s = KLua.FromIntPtr(L);
			idx = s.AbsIndex(idx);
			ObjectTranslatorPool.Instance.Find(L).PushFunction(s, func);
			s.SetField(idx, name);
		}

		public static void RegisterObject(IntPtr L, ObjectTranslator translator, int idx, string name, object obj)
		{
			var s = KLua.FromIntPtr(L);
			idx = s.AbsIndex(idx);
			translator.Push(L, obj);
			s.SetField(idx, name);
		}
	}
}
