// Stand-in of tolua's LuaInterface for this build: the wrap of System.Collections.IEnumerator that
// tolua registers among its base types, so Lua can step an enumerator C# hands it (MoveNext, Current).
using System;
using System.Collections;

namespace LuaInterface
{
    static class System_Collections_IEnumeratorWrap
    {
        public static void Register(LuaState L)
        {
            L.BeginClass(typeof(IEnumerator), null);
            L.RegFunction("MoveNext", MoveNext);
            L.RegFunction("__tostring", ToLua.op_ToString);
            L.RegVar("Current", get_Current, null);
            L.EndClass();
        }

        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        static int MoveNext(IntPtr L)
        {
            try
            {
                ToLua.CheckArgsCount(L, 1);
                IEnumerator obj = (IEnumerator)ToLua.CheckObject<IEnumerator>(L, 1);
                LuaDLL.lua_pushboolean(L, obj.MoveNext());
                return 1;
            }
            catch (Exception e)
            {
                return LuaDLL.toluaL_exception(L, e);
            }
        }

        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        static int get_Current(IntPtr L)
        {
            object o = null;
            try
            {
                o = ToLua.ToObject(L, 1);
                ToLua.PushObject(L, ((IEnumerator)o).Current);
                return 1;
            }
            catch (Exception e)
            {
                return LuaDLL.toluaL_exception(L, e, o, "attempt to index Current on a nil value");
            }
        }
    }
}
