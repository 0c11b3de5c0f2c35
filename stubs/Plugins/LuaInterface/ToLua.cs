// Stand-in of tolua's LuaInterface for this build: ToLua, the argument checks and pushes the wraps use.
// Checks throw LuaException (never a Lua error); the wrap's catch turns it into toluaL_exception.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq.Expressions;
using System.Reflection;
using KeraLua;
using KLua = KeraLua.Lua;

namespace LuaInterface
{
    public static class ToLua
    {
        static readonly Dictionary<Type, Func<LuaFunction, Delegate>> delegateMakers = new Dictionary<Type, Func<LuaFunction, Delegate>>();

        static LuaState StateOf(IntPtr L, out KLua l)
        {
            LuaState state = LuaState.Get(L, out l);
            if (state == null)
            {
                throw new LuaException("no LuaState for this lua_State");
            }
            return state;
        }

        internal static string TypeError(KLua l, int stackPos, string expected)
        {
            return "bad argument #" + stackPos + " (" + expected + " expected, got " + TypeName(l, stackPos) + ")";
        }

        static string TypeName(KLua l, int stackPos)
        {
            if (l.Type(stackPos) == LuaType.UserData)
            {
                LuaState state = LuaState.Get(l.Handle);
                object o;
                if (state != null && state.TryGetObject(l, stackPos, out o) && o != null)
                {
                    return o.GetType().FullName;
                }
            }
            return l.TypeName(stackPos);
        }

        /// <summary>Throws unless the stack holds exactly count values (self included).</summary>
        public static void CheckArgsCount(IntPtr L, int count)
        {
            int n = KLua.FromIntPtr(L).GetTop();
            if (n != count)
            {
                throw new LuaException("no overload for method takes '" + n + "' arguments");
            }
        }

        /// <summary>Any Lua value as C#: nil -> null, boolean, number (double), string, userdata's object, LuaTable, LuaFunction.</summary>
        public static object ToObject(IntPtr L, int stackPos)
        {
            KLua l;
            LuaState state = StateOf(L, out l);
            return state.ToObject(l, stackPos);
        }

        /// <summary>nil -> null, else the userdata's object, which must be a T.</summary>
        public static object CheckObject<T>(IntPtr L, int stackPos) where T : class
        {
            return CheckObject(L, stackPos, typeof(T));
        }

        /// <summary>nil -> null, else the userdata's object, which must be of type t (a boxed enum for an enum type).</summary>
        public static object CheckObject(IntPtr L, int stackPos, Type type)
        {
            KLua l;
            LuaState state = StateOf(L, out l);
            if (l.IsNoneOrNil(stackPos))
            {
                return null;
            }
            object o;
            if (state.TryGetObject(l, stackPos, out o) && (o == null || type.IsInstanceOfType(o)))
            {
                return o;
            }
            throw new LuaException(TypeError(l, stackPos, type.FullName));
        }

        /// <summary>nil -> null; a string, or a number as its string.</summary>
        public static string CheckString(IntPtr L, int stackPos)
        {
            KLua l = KLua.FromIntPtr(L);
            switch (l.Type(stackPos))
            {
                case LuaType.Nil:
                case LuaType.None:
                    return null;
                case LuaType.String:
                case LuaType.Number:
                    return l.ToString(stackPos, false);
                default:
                    throw new LuaException(TypeError(l, stackPos, "string"));
            }
        }

        /// <summary>nil -> null, else a Lua function.</summary>
        public static LuaFunction CheckLuaFunction(IntPtr L, int stackPos)
        {
            KLua l;
            LuaState state = StateOf(L, out l);
            LuaType t = l.Type(stackPos);
            if (t == LuaType.Nil || t == LuaType.None)
            {
                return null;
            }
            if (t != LuaType.Function)
            {
                throw new LuaException(TypeError(l, stackPos, "function"));
            }
            return (LuaFunction)state.ToObject(l, stackPos);
        }

        /// <summary>nil -> null; a T userdata; or a Lua function wrapped into a T that calls it.</summary>
        public static Delegate CheckDelegate<T>(IntPtr L, int stackPos) where T : Delegate
        {
            KLua l;
            LuaState state = StateOf(L, out l);
            LuaType t = l.Type(stackPos);
            if (t == LuaType.Nil || t == LuaType.None)
            {
                return null;
            }
            // Every delegate type is accepted here: its wrapper is compiled at runtime from the
            // type's Invoke signature and cached per type, whereas tolua itself builds the wrapper
            // with its generated DelegateFactory.
            if (t == LuaType.Function)
            {
                LuaFunction func = (LuaFunction)state.ToObject(l, stackPos);
                return MakeDelegate(typeof(T), func);
            }
            object o;
            if (state.TryGetObject(l, stackPos, out o) && o is T)
            {
                return (Delegate)o;
            }
            throw new LuaException(TypeError(l, stackPos, typeof(T).FullName));
        }

        /// <summary>nil -> null; a T[] userdata; or a Lua table of T userdata (nil entries give null).</summary>
        public static T[] CheckObjectArray<T>(IntPtr L, int stackPos) where T : class
        {
            KLua l;
            LuaState state = StateOf(L, out l);
            LuaType t = l.Type(stackPos);
            if (t == LuaType.Nil || t == LuaType.None)
            {
                return null;
            }
            if (t == LuaType.Table)
            {
                int pos = l.AbsIndex(stackPos);
                int n = (int)l.RawLen(pos);
                T[] array = new T[n];
                l.CheckStack(2);
                for (int i = 0; i < n; i++)
                {
                    l.RawGetInteger(pos, i + 1);
                    object item = null;
                    bool ok = l.IsNil(-1) || (state.TryGetObject(l, -1, out item) && (item == null || item is T));
                    if (!ok)
                    {
                        l.Pop(1);
                        throw new LuaException(TypeError(l, stackPos, typeof(T).FullName + "[]"));
                    }
                    array[i] = item as T;
                    l.Pop(1);
                }
                return array;
            }
            object o;
            if (state.TryGetObject(l, stackPos, out o) && o is T[])
            {
                return (T[])o;
            }
            throw new LuaException(TypeError(l, stackPos, typeof(T).FullName + "[]"));
        }

        /// <summary>nil -> null; a Lua string's bytes; or a byte[] userdata.</summary>
        public static byte[] CheckByteBuffer(IntPtr L, int stackPos)
        {
            KLua l;
            LuaState state = StateOf(L, out l);
            LuaType t = l.Type(stackPos);
            if (t == LuaType.Nil || t == LuaType.None)
            {
                return null;
            }
            if (t == LuaType.String)
            {
                return l.ToBuffer(stackPos, false);
            }
            object o;
            if (state.TryGetObject(l, stackPos, out o) && o is byte[])
            {
                return (byte[])o;
            }
            throw new LuaException(TypeError(l, stackPos, "string"));
        }

        public static void Push(IntPtr L, IEnumerator iter)
        {
            PushAny(L, iter);
        }

        public static void Push(IntPtr L, Array array)
        {
            PushAny(L, array);
        }

        public static void Push(IntPtr L, Delegate ev)
        {
            PushAny(L, ev);
        }

        /// <summary>The boxed enum as userdata.</summary>
        public static void Push(IntPtr L, Enum e)
        {
            PushAny(L, e);
        }

        /// <summary>nil for null or a destroyed object.</summary>
        public static void Push(IntPtr L, UnityEngine.Object obj)
        {
            PushAny(L, obj);
        }

        public static void PushObject(IntPtr L, object o)
        {
            PushAny(L, o);
        }

        public static void PushSealed<T>(IntPtr L, T o)
        {
            PushAny(L, o);
        }

        static void PushAny(IntPtr L, object o)
        {
            KLua l;
            LuaState state = StateOf(L, out l);
            state.Push(l, o);
        }

        /// <summary>__tostring: the object's ToString(), or nil.</summary>
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int op_ToString(IntPtr L)
        {
            try
            {
                object o = ToObject(L, 1);
                LuaDLL.lua_pushstring(L, o != null ? o.ToString() : null);
                return 1;
            }
            catch (Exception e)
            {
                return LuaDLL.toluaL_exception(L, e);
            }
        }

        /// <summary>A delegate of type delegateType whose invocation calls func with its arguments (and converts the first result).</summary>
        internal static Delegate MakeDelegate(Type delegateType, LuaFunction func)
        {
            Func<LuaFunction, Delegate> maker;
            lock (delegateMakers)
            {
                if (!delegateMakers.TryGetValue(delegateType, out maker))
                {
                    maker = BuildMaker(delegateType);
                    delegateMakers[delegateType] = maker;
                }
            }
            return maker(func);
        }

        static Func<LuaFunction, Delegate> BuildMaker(Type delegateType)
        {
            MethodInfo invoke = delegateType.GetMethod("Invoke");
            ParameterExpression funcParam = Expression.Parameter(typeof(LuaFunction), "func");
            ParameterInfo[] infos = invoke.GetParameters();
            ParameterExpression[] parameters = new ParameterExpression[infos.Length];
            Expression[] boxed = new Expression[infos.Length];
            for (int i = 0; i < infos.Length; i++)
            {
                parameters[i] = Expression.Parameter(infos[i].ParameterType, infos[i].Name);
                boxed[i] = Expression.Convert(parameters[i], typeof(object));
            }
            MethodInfo call = typeof(LuaFunction).GetMethod("Call", new Type[] { typeof(object[]) });
            Expression body = Expression.Call(funcParam, call, Expression.NewArrayInit(typeof(object), boxed));
            if (invoke.ReturnType == typeof(void))
            {
                body = Expression.Block(typeof(void), body);
            }
            else
            {
                MethodInfo convert = typeof(ToLua).GetMethod("FirstResult", BindingFlags.NonPublic | BindingFlags.Static).MakeGenericMethod(invoke.ReturnType);
                body = Expression.Call(convert, body);
            }
            LambdaExpression inner = Expression.Lambda(delegateType, body, parameters);
            Expression<Func<LuaFunction, Delegate>> outer = Expression.Lambda<Func<LuaFunction, Delegate>>(inner, funcParam);
            return outer.Compile();
        }

        static R FirstResult<R>(object[] results)
        {
            if (results == null || results.Length == 0 || results[0] == null)
            {
                return default(R);
            }
            object o = results[0];
            if (o is R)
            {
                return (R)o;
            }
            Type target = Nullable.GetUnderlyingType(typeof(R)) ?? typeof(R);
            if (target.IsEnum)
            {
                return (R)Enum.ToObject(target, Convert.ToInt64(o));
            }
            return (R)Convert.ChangeType(o, target);
        }
    }
}
