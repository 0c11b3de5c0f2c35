// Stand-in of tolua's LuaInterface for this build: LuaDLL, the few raw stack calls the wraps use.
// None of them raises a Lua error: the checks are done in C# and throw LuaException, and
// toluaL_exception only marks the result of the running LuaCSFunction as an error.
using System;
using KeraLua;
using KLua = KeraLua.Lua;

namespace LuaInterface
{
    public static class LuaDLL
    {
        public static int lua_gettop(IntPtr L)
        {
            return KLua.FromIntPtr(L).GetTop();
        }

        /// <summary>Pushes the string, or nil for null.</summary>
        public static void lua_pushstring(IntPtr L, string str)
        {
            KLua l = KLua.FromIntPtr(L);
            l.CheckStack(1);
            if (str == null)
            {
                l.PushNil();
            }
            else
            {
                l.PushString(str);
            }
        }

        public static void lua_pushinteger(IntPtr L, long n)
        {
            KLua l = KLua.FromIntPtr(L);
            l.CheckStack(1);
            l.PushInteger(n);
        }

        /// <summary>Pushes the first size bytes of str as a Lua string.</summary>
        public static void lua_pushlstring(IntPtr L, byte[] str, int size)
        {
            KLua l = KLua.FromIntPtr(L);
            l.CheckStack(1);
            l.PushBuffer(str.AsSpan(0, size).ToArray());
        }

        public static void lua_pushboolean(IntPtr L, bool value)
        {
            KLua l = KLua.FromIntPtr(L);
            l.CheckStack(1);
            l.PushBoolean(value);
        }

        /// <summary>A number, or a string convertible to one, at stackPos; else throws LuaException.</summary>
        public static double luaL_checknumber(IntPtr L, int stackPos)
        {
            KLua l = KLua.FromIntPtr(L);
            if (!l.IsNumber(stackPos))
            {
                throw new LuaException(ToLua.TypeError(l, stackPos, "number"));
            }
            return l.ToNumber(stackPos);
        }

        /// <summary>A real boolean at stackPos; anything else (nil too) throws LuaException.</summary>
        public static bool luaL_checkboolean(IntPtr L, int stackPos)
        {
            KLua l = KLua.FromIntPtr(L);
            if (l.Type(stackPos) != LuaType.Boolean)
            {
                throw new LuaException(ToLua.TypeError(l, stackPos, "boolean"));
            }
            return l.ToBoolean(stackPos);
        }

        /// <summary>Never returns: throws LuaException(msg), which the wrap's catch turns into a Lua error.</summary>
        public static int luaL_throw(IntPtr L, string msg)
        {
            throw new LuaException(msg);
        }

        /// <summary>Pushes msg (or e's message when msg is null) and marks the result as a Lua error.</summary>
        public static int toluaL_exception(IntPtr L, Exception e, string msg = null)
        {
            string message = msg ?? (e != null ? e.Message : "unknown error");
            KLua l = KLua.FromIntPtr(L);
            l.CheckStack(1);
            l.PushString(message);
            LuaState.MarkError();
            return 1;
        }

        /// <summary>Raises msg when o is null or a destroyed Unity object (a nil receiver), else e's message.</summary>
        public static int toluaL_exception(IntPtr L, Exception e, object o, string msg)
        {
            bool isNull = o == null || o.Equals(null) || (o is UnityEngine.Object uo && uo == null);
            return toluaL_exception(L, e, isNull ? msg : null);
        }
    }
}
