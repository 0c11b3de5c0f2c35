// Stand-in of tolua's LuaInterface for this build: the small types (LuaCSFunction, MonoPInvokeCallbackAttribute, LuaException).
using System;

namespace LuaInterface
{
    /// <summary>A C# function Lua calls: reads its arguments from the stack of L, pushes its results and returns their count.</summary>
    public delegate int LuaCSFunction(IntPtr luaState);

    /// <summary>Marks a method handed to native Lua as a callback (kept for the wraps; nothing reads it here).</summary>
    [AttributeUsage(AttributeTargets.Method)]
    public sealed class MonoPInvokeCallbackAttribute : Attribute
    {
        public MonoPInvokeCallbackAttribute(Type type)
        {
        }
    }

    /// <summary>A Lua error seen from C#, or a C# check that fails inside a LuaCSFunction.</summary>
    public class LuaException : Exception
    {
        public LuaException(string message) : base(message)
        {
        }
    }
}
