/*
 * Exposes GameNet to Lua scripts through ToLua. Register builds a Lua class table whose functions
 * and properties point at the static callbacks below. Each callback reads its arguments off the
 * Lua stack by position, checks their count and types, calls the matching GameNet member, pushes
 * any result and returns how many values it pushed. Exceptions are caught in every callback and
 * turned into Lua errors instead of escaping. Register must run against a LuaState before scripts
 * can call GameNet.New or any member.
 */
using LuaInterface;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Net.Sockets;
using UnityEngine;

public class GameNetWrap
{
	
	/// <summary>
	/// BeginClass opens the class table and EndClass closes it, so every RegFunction and RegVar
	/// call must sit between them. The string keys are the names Lua code uses. "New" maps to
	/// _CreateGameNet, and __tostring uses ToLua's shared formatter.
	/// </summary>
	public static void Register(LuaState L)
	{
		L.BeginClass(typeof(GameNet), typeof(System.Object));
		L.RegFunction("Connect", new LuaCSFunction(GameNetWrap.Connect));
		L.RegFunction("LogConnect", new LuaCSFunction(GameNetWrap.LogConnect));
		L.RegFunction("Send", new LuaCSFunction(GameNetWrap.Send));
		L.RegFunction("Update", new LuaCSFunction(GameNetWrap.Update));
		L.RegFunction("DisConnect", new LuaCSFunction(GameNetWrap.DisConnect));
		L.RegFunction("RealDisConnect", new LuaCSFunction(GameNetWrap.RealDisConnect));
		L.RegFunction("IsConnected", new LuaCSFunction(GameNetWrap.IsConnected));
		L.RegFunction("Reset", new LuaCSFunction(GameNetWrap.Reset));
		L.RegFunction("GetIPType", new LuaCSFunction(GameNetWrap.GetIPType));
		L.RegFunction("New", new LuaCSFunction(GameNetWrap._CreateGameNet));
		L.RegFunction("__tostring", new LuaCSFunction(ToLua.op_ToString));
		// Each RegVar pairs a getter and a setter callback, so Lua reads and assignments on these
		// fields go through the get_/set_ methods below.
		L.RegVar("receiveBuff", new LuaCSFunction(GameNetWrap.get_receiveBuff), new LuaCSFunction(GameNetWrap.set_receiveBuff));
		L.RegVar("connectedCall", new LuaCSFunction(GameNetWrap.get_connectedCall), new LuaCSFunction(GameNetWrap.set_connectedCall));
		L.RegVar("isSending", new LuaCSFunction(GameNetWrap.get_isSending), new LuaCSFunction(GameNetWrap.set_isSending));
		L.RegVar("mAddressFamily", new LuaCSFunction(GameNetWrap.get_mAddressFamily), new LuaCSFunction(GameNetWrap.set_mAddressFamily));
		L.EndClass();
	}
	
	/// <summary>
	/// The attribute marks the static method as a native callback, which Mono needs under
	/// ahead-of-time compilation. The constructor accepts no arguments and leaves one value, the
	/// new object, on the stack.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int _CreateGameNet(IntPtr L)
	{
		try
		{
			int count = LuaDLL.lua_gettop(L);
			
			// Any argument count other than zero, e.g. GameNet.New(1), raises a Lua error instead
			// of building an object.
			if (count == 0)
			{
				GameNet obj = new GameNet();
				ToLua.PushObject(L, obj);
				return 1;
			}
			else
			{
				return LuaDLL.luaL_throw(L, "invalid arguments to ctor method: GameNet.New");
			}
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int Connect(IntPtr L)
	{
		try
		{
			// The count of four includes the instance at position 1, as with a colon call
			// net:Connect(host, port, queue).
			ToLua.CheckArgsCount(L, 4);
			GameNet obj = (GameNet)ToLua.CheckObject<GameNet>(L, 1);
			System.String arg0 = ToLua.CheckString(L, 2);
			// The Lua number is cast to Int32, which truncates toward zero, so 8080.9 becomes
			// 8080.
			System.Int32 arg1 = (System.Int32)LuaDLL.luaL_checknumber(L, 3);
			Queue<ByteArray> arg2 = (Queue<ByteArray>)ToLua.CheckObject<Queue<ByteArray>>(L, 4);
			// The enumerator is pushed back unstarted. This wrapper never iterates it, so the
			// caller decides how it is driven.
			System.Collections.IEnumerator o = obj.Connect(arg0, arg1, arg2);
			ToLua.Push(L, o);
			return 1;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int LogConnect(IntPtr L)
	{
		try
		{
			// Same shape as Connect without the queue: instance, string, then a number truncated
			// to Int32.
			ToLua.CheckArgsCount(L, 3);
			GameNet obj = (GameNet)ToLua.CheckObject<GameNet>(L, 1);
			System.String arg0 = ToLua.CheckString(L, 2);
			System.Int32 arg1 = (System.Int32)LuaDLL.luaL_checknumber(L, 3);
			System.Collections.IEnumerator o = obj.LogConnect(arg0, arg1);
			ToLua.Push(L, o);
			return 1;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int Send(IntPtr L)
	{
		try
		{
			// Send pushes nothing and returns 0, so the Lua call yields no values.
			ToLua.CheckArgsCount(L, 2);
			GameNet obj = (GameNet)ToLua.CheckObject<GameNet>(L, 1);
			ByteArray arg0 = (ByteArray)ToLua.CheckObject<ByteArray>(L, 2);
			obj.Send(arg0);
			return 0;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int Update(IntPtr L)
	{
		try
		{
			// Update, DisConnect, RealDisConnect, IsConnected and Reset take only the instance at
			// position 1.
			ToLua.CheckArgsCount(L, 1);
			GameNet obj = (GameNet)ToLua.CheckObject<GameNet>(L, 1);
			obj.Update();
			return 0;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}
	
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int DisConnect(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 1);
			GameNet obj = (GameNet)ToLua.CheckObject<GameNet>(L, 1);
			obj.DisConnect();
			return 0;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int RealDisConnect(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 1);
			GameNet obj = (GameNet)ToLua.CheckObject<GameNet>(L, 1);
			obj.RealDisConnect();
			return 0;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int IsConnected(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 1);
			GameNet obj = (GameNet)ToLua.CheckObject<GameNet>(L, 1);
			System.Boolean o = obj.IsConnected();
			LuaDLL.lua_pushboolean(L, o);
			return 1;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int Reset(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 1);
			GameNet obj = (GameNet)ToLua.CheckObject<GameNet>(L, 1);
			obj.Reset();
			return 0;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int GetIPType(IntPtr L)
	{
		try
		{
			// GetIPType is static, so position 1 is a string rather than an instance. Exactly four
			// values are required, yet only positions 1 and 2 are read. The two out results come
			// back as two Lua return values, the string first and the AddressFamily second.
			ToLua.CheckArgsCount(L, 4);
			System.String arg0 = ToLua.CheckString(L, 1);
			System.String arg1 = ToLua.CheckString(L, 2);
			string arg2 = null;
			AddressFamily arg3;
			GameNet.GetIPType(arg0, arg1, out arg2, out arg3);
			LuaDLL.lua_pushstring(L, arg2);
			ToLua.Push(L, arg3);
			return 2;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}
	
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_receiveBuff(IntPtr L)
	{
		// o is declared outside the try so the catch can pass it to toluaL_exception along with
		// the nil-index message. ToObject does no type check. If position 1 is nil, the cast
		// yields null and the field access throws, which lands in that catch.
		object o = null;
		
		try
		{
			o = ToLua.ToObject(L, 1);
			GameNet obj = (GameNet)o;
			System.Byte[] ret = obj.receiveBuff;
			ToLua.Push(L, ret);
			return 1;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index receiveBuff on a nil value");
		}
	}
	
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_connectedCall(IntPtr L)
	{
		object o = null;
		
		try
		{
			o = ToLua.ToObject(L, 1);
			GameNet obj = (GameNet)o;
			System.Action<System.Boolean> ret = obj.connectedCall;
			ToLua.Push(L, ret);
			return 1;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index connectedCall on a nil value");
		}
	}
	
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_isSending(IntPtr L)
	{
		object o = null;
		
		try
		{
			o = ToLua.ToObject(L, 1);
			GameNet obj = (GameNet)o;
			System.Boolean ret = obj.isSending;
			// A bool is pushed as a native Lua boolean, while the other getters use ToLua.Push for
			// their object types.
			LuaDLL.lua_pushboolean(L, ret);
			return 1;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index isSending on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_mAddressFamily(IntPtr L)
	{
		object o = null;
		
		try
		{
			o = ToLua.ToObject(L, 1);
			GameNet obj = (GameNet)o;
			AddressFamily ret = obj.mAddressFamily;
			ToLua.Push(L, ret);
			return 1;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index mAddressFamily on a nil value");
		}
	}
	
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_receiveBuff(IntPtr L)
	{
		object o = null;
		
		try
		{
			o = ToLua.ToObject(L, 1);
			GameNet obj = (GameNet)o;
			// In setters, position 1 is the instance and position 2 is the assigned value, checked
			// as a byte buffer here.
			System.Byte[] arg0 = ToLua.CheckByteBuffer(L, 2);
			obj.receiveBuff = arg0;
			return 0;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index receiveBuff on a nil value");
		}
	}
	
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_connectedCall(IntPtr L)
	{
		object o = null;
		
		try
		{
			o = ToLua.ToObject(L, 1);
			GameNet obj = (GameNet)o;
			// CheckDelegate converts the Lua value at position 2 to Action<bool> or raises an
			// error.
			System.Action<System.Boolean> arg0 = (System.Action<System.Boolean>)ToLua.CheckDelegate<System.Action<System.Boolean>>(L, 2);
			obj.connectedCall = arg0;
			return 0;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index connectedCall on a nil value");
		}
	}
	
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_isSending(IntPtr L)
	{
		object o = null;
		
		try
		{
			o = ToLua.ToObject(L, 1);
			GameNet obj = (GameNet)o;
			// luaL_checkboolean rejects non-boolean values at position 2.
			System.Boolean arg0 = LuaDLL.luaL_checkboolean(L, 2);
			obj.isSending = arg0;
			return 0;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index isSending on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_mAddressFamily(IntPtr L)
	{
		object o = null;
		
		try
		{
			o = ToLua.ToObject(L, 1);
			GameNet obj = (GameNet)o;
			// The non-generic CheckObject returns object, so the AddressFamily value is unboxed by
			// the cast.
			AddressFamily arg0 = (AddressFamily)ToLua.CheckObject(L, 2, typeof(AddressFamily));
			obj.mAddressFamily = arg0;
			return 0;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index mAddressFamily on a nil value");
		}
	}

}
