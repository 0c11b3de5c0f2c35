/*
 * Exposes Queue<ByteArray> to Lua through ToLua. Register fills the class table, and each callback
 * reads its arguments from the Lua stack, pushes its result and returns the number of values
 * pushed. An exception thrown inside a callback comes back to Lua as an error through
 * toluaL_exception.
 */
using LuaInterface;
using System;
using System.Collections.Generic;

/// <summary>
/// Lua's view of Queue&lt;ByteArray&gt;, the queue GameNet.Connect takes and GameNet.Update fills
/// with the packets that arrived. Lua reaches it as System.Collections.Generic.Queue_ByteArray.
/// </summary>
public class System_Collections_Generic_Queue_ByteArrayWrap
{
	public static void Register(LuaState L)
	{
		L.BeginClass(typeof(Queue<ByteArray>), typeof(System.Object), "Queue_ByteArray");
		L.RegFunction("Dequeue", new LuaCSFunction(System_Collections_Generic_Queue_ByteArrayWrap.Dequeue));
		L.RegFunction("New", new LuaCSFunction(System_Collections_Generic_Queue_ByteArrayWrap._CreateSystem_Collections_Generic_Queue_ByteArray));
		L.RegFunction("__tostring", new LuaCSFunction(ToLua.op_ToString));
		// The null setter makes Count read-only from Lua.
		L.RegVar("Count", new LuaCSFunction(System_Collections_Generic_Queue_ByteArrayWrap.get_Count), null);
		L.EndClass();
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int _CreateSystem_Collections_Generic_Queue_ByteArray(IntPtr L)
	{
		try
		{
			// New takes no arguments: Queue_ByteArray.New() pushes one empty queue, and any
			// argument raises a Lua error.
			int count = LuaDLL.lua_gettop(L);
			
			if (count == 0)
			{
				Queue<ByteArray> obj = new Queue<ByteArray>();
				ToLua.PushObject(L, obj);
				return 1;
			}
			else
			{
				return LuaDLL.luaL_throw(L, "invalid arguments to ctor method: System.Collections.Generic.Queue<ByteArray>.New");
			}
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int Dequeue(IntPtr L)
	{
		try
		{
			// Called as q:Dequeue(), so the queue itself is the single argument, at stack index 1.
			ToLua.CheckArgsCount(L, 1);
			Queue<ByteArray> obj = (Queue<ByteArray>)ToLua.CheckObject<Queue<ByteArray>>(L, 1);
			// An empty queue raises a Lua error; Count tells first.
			ByteArray o = obj.Dequeue();
			ToLua.PushObject(L, o);
			return 1;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_Count(IntPtr L)
	{
		object o = null;
		
		try
		{
			// With a nil receiver o stays null, so reading Count throws and the catch reports it
			// as indexing nil.
			o = ToLua.ToObject(L, 1);
			Queue<ByteArray> obj = (Queue<ByteArray>)o;
			System.Int32 ret = obj.Count;
			LuaDLL.lua_pushinteger(L, ret);
			return 1;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index Count on a nil value");
		}
	}
}
