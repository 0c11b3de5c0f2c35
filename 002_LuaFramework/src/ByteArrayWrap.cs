/*
 * Binds ByteArray to Lua through tolua. Register declares the class and maps each Lua name to a
 * static callback here. Each callback takes its arguments from the Lua stack and returns how many
 * results it pushed. Each one also wraps its work in try/catch, so a bad argument or a read past
 * the end comes back to Lua as an error instead of escaping into C#. Length and BytesAvailable get
 * no setter and so are read-only from Lua.
 */
using LuaInterface;
using System;

/// <summary>
/// Lua's view of ByteArray, the packet buffer that GameNet.Send takes and that GameNet.Update puts
/// into the queue: the reads and writes the packet classes' fill2c/fill2s hooks use.
/// </summary>
public class ByteArrayWrap
{
	public static void Register(LuaState L)
	{
		// Must be matched by EndClass; everything registered between the two belongs to ByteArray.
		L.BeginClass(typeof(ByteArray), typeof(System.Object));
		L.RegFunction("WriteByte", new LuaCSFunction(ByteArrayWrap.WriteByte));
		L.RegFunction("ReadByte", new LuaCSFunction(ByteArrayWrap.ReadByte));
		L.RegFunction("WriteShort", new LuaCSFunction(ByteArrayWrap.WriteShort));
		L.RegFunction("ReadShort", new LuaCSFunction(ByteArrayWrap.ReadShort));
		L.RegFunction("WriteInt", new LuaCSFunction(ByteArrayWrap.WriteInt));
		L.RegFunction("ReadInt", new LuaCSFunction(ByteArrayWrap.ReadInt));
		L.RegFunction("WriteString", new LuaCSFunction(ByteArrayWrap.WriteString));
		L.RegFunction("ReadString", new LuaCSFunction(ByteArrayWrap.ReadString));
		L.RegFunction("WriteBytes", new LuaCSFunction(ByteArrayWrap.WriteBytes));
		L.RegFunction("ReadBytes", new LuaCSFunction(ByteArrayWrap.ReadBytes));
		// Lua builds instances with ByteArray.New(); only the empty constructor is reachable,
		// because the byte[] one is not bound.
		L.RegFunction("New", new LuaCSFunction(ByteArrayWrap._CreateByteArray));
		// Lets Lua's tostring print a ByteArray through ToLua.op_ToString.
		L.RegFunction("__tostring", new LuaCSFunction(ToLua.op_ToString));
		L.RegVar("Length", new LuaCSFunction(ByteArrayWrap.get_Length), null);
		L.RegVar("Position", new LuaCSFunction(ByteArrayWrap.get_Position), new LuaCSFunction(ByteArrayWrap.set_Position));
		L.RegVar("BytesAvailable", new LuaCSFunction(ByteArrayWrap.get_BytesAvailable), null);
		L.EndClass();
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int _CreateByteArray(IntPtr L)
	{
		try
		{
			// Number of arguments on the Lua stack; New accepts none.
			int count = LuaDLL.lua_gettop(L);
			
			if (count == 0)
			{
				ByteArray obj = new ByteArray();
				ToLua.PushObject(L, obj);
				return 1;
			}
			else
			{
				// Any argument, for example ByteArray.New(buf), ends up here as a Lua error.
				return LuaDLL.luaL_throw(L, "invalid arguments to ctor method: ByteArray.New");
			}
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int WriteByte(IntPtr L)
	{
		try
		{
			// The receiver counts as argument 1, so the Lua call buf:WriteByte(7) has exactly two.
			ToLua.CheckArgsCount(L, 2);
			ByteArray obj = (ByteArray)ToLua.CheckObject<ByteArray>(L, 1);
			// Lua numbers arrive as doubles, and the cast truncates a fraction toward zero, so 7.9
			// is written as 7.
			System.Byte arg0 = (System.Byte)LuaDLL.luaL_checknumber(L, 2);
			obj.WriteByte(arg0);
			return 0;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int ReadByte(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 1);
			ByteArray obj = (ByteArray)ToLua.CheckObject<ByteArray>(L, 1);
			System.Byte o = obj.ReadByte();
			// Pushed as 0 to 255; ReadShort below keeps the sign instead.
			LuaDLL.lua_pushinteger(L, o);
			return 1;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int WriteShort(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 2);
			ByteArray obj = (ByteArray)ToLua.CheckObject<ByteArray>(L, 1);
			System.Int16 arg0 = (System.Int16)LuaDLL.luaL_checknumber(L, 2);
			obj.WriteShort(arg0);
			return 0;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int ReadShort(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 1);
			ByteArray obj = (ByteArray)ToLua.CheckObject<ByteArray>(L, 1);
			// Sign-extended: the bytes FF FE come back to Lua as -2.
			System.Int16 o = obj.ReadShort();
			LuaDLL.lua_pushinteger(L, o);
			return 1;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int WriteInt(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 2);
			ByteArray obj = (ByteArray)ToLua.CheckObject<ByteArray>(L, 1);
			// Truncated the same way as in WriteByte, so 3.5 goes out as 3.
			System.Int32 arg0 = (System.Int32)LuaDLL.luaL_checknumber(L, 2);
			obj.WriteInt(arg0);
			return 0;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int ReadInt(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 1);
			ByteArray obj = (ByteArray)ToLua.CheckObject<ByteArray>(L, 1);
			System.Int32 o = obj.ReadInt();
			LuaDLL.lua_pushinteger(L, o);
			return 1;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int WriteString(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 2);
			ByteArray obj = (ByteArray)ToLua.CheckObject<ByteArray>(L, 1);
			// CheckString takes the Lua string; WriteString then encodes it as UTF-8 behind its
			// 2-byte length and throws past 65535 bytes.
			System.String arg0 = ToLua.CheckString(L, 2);
			obj.WriteString(arg0);
			return 0;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int ReadString(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 1);
			ByteArray obj = (ByteArray)ToLua.CheckObject<ByteArray>(L, 1);
			System.String o = obj.ReadString();
			// Lua gets its own copy of the text, so later writes to the buffer don't change it.
			LuaDLL.lua_pushstring(L, o);
			return 1;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int WriteBytes(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 2);
			ByteArray obj = (ByteArray)ToLua.CheckObject<ByteArray>(L, 1);
			// A Lua string gives its bytes as they are.
			System.Byte[] arg0 = ToLua.CheckByteBuffer(L, 2);
			obj.WriteBytes(arg0);
			return 0;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int ReadBytes(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 2);
			ByteArray obj = (ByteArray)ToLua.CheckObject<ByteArray>(L, 1);
			// A negative or too-large count makes ReadBytes throw before any byte is consumed.
			System.Int32 arg0 = (System.Int32)LuaDLL.luaL_checknumber(L, 2);
			// The bytes come back to Lua as a string, the form WriteBytes takes.
			System.Byte[] o = obj.ReadBytes(arg0);
			LuaDLL.lua_pushlstring(L, o, o.Length);
			return 1;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_Length(IntPtr L)
	{
		object o = null;
		
		try
		{
			// ToObject does not check the type, so a nil or foreign first argument fails at the
			// cast or the property read, and the catch passes o and a nil-index message for the
			// error.
			o = ToLua.ToObject(L, 1);
			ByteArray obj = (ByteArray)o;
			System.Int32 ret = obj.Length;
			LuaDLL.lua_pushinteger(L, ret);
			return 1;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index Length on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_Position(IntPtr L)
	{
		object o = null;
		
		try
		{
			o = ToLua.ToObject(L, 1);
			ByteArray obj = (ByteArray)o;
			System.Int32 ret = obj.Position;
			LuaDLL.lua_pushinteger(L, ret);
			return 1;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index Position on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_BytesAvailable(IntPtr L)
	{
		object o = null;
		
		try
		{
			o = ToLua.ToObject(L, 1);
			ByteArray obj = (ByteArray)o;
			// Length minus Position, which is how many bytes a packet handler can still read.
			System.Int32 ret = obj.BytesAvailable;
			LuaDLL.lua_pushinteger(L, ret);
			return 1;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index BytesAvailable on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_Position(IntPtr L)
	{
		object o = null;
		
		try
		{
			// Looked up the same loose way as in the getters: the receiver isn't type-checked,
			// only the new value is.
			o = ToLua.ToObject(L, 1);
			ByteArray obj = (ByteArray)o;
			// Past the end or below 0 raises a Lua error.
			System.Int32 arg0 = (System.Int32)LuaDLL.luaL_checknumber(L, 2);
			obj.Position = arg0;
			return 0;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index Position on a nil value");
		}
	}
}
