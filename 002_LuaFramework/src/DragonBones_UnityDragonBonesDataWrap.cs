/*
 * Exposes DragonBones.UnityDragonBonesData to Lua scripts through ToLua. Register declares the
 * class with ScriptableObject as its base, then binds a constructor, RemoveFromFactory, equality
 * and tostring metamethods, and three read/write properties to the static callbacks below. Each
 * callback reads its arguments from the Lua stack at L, calls into the C# object, pushes any
 * results and returns how many values it pushed. Exceptions are caught inside each callback and
 * handed to toluaL_exception instead of escaping into the native caller.
 */
using System;
using LuaInterface;
using DragonBones;

public class DragonBones_UnityDragonBonesDataWrap
{
	public static void Register(LuaState L)
	{
		// Every RegFunction and RegVar call must sit between BeginClass and EndClass so it lands
		// on this class's table.
		L.BeginClass(typeof(DragonBones.UnityDragonBonesData), typeof(UnityEngine.ScriptableObject));
		L.RegFunction("RemoveFromFactory", RemoveFromFactory);
		L.RegFunction("New", _CreateDragonBones_UnityDragonBonesData);
		// Binding __eq lets Lua's == operator on two wrapped objects call op_Equality.
		L.RegFunction("__eq", op_Equality);
		L.RegFunction("__tostring", ToLua.op_ToString);
		L.RegVar("dataName", get_dataName, set_dataName);
		L.RegVar("dragonBonesJSON", get_dragonBonesJSON, set_dragonBonesJSON);
		L.RegVar("textureAtlas", get_textureAtlas, set_textureAtlas);
		L.EndClass();
	}

	/// <summary>
	/// The attribute marks the method as a LuaCSFunction callback that native Lua code invokes
	/// directly.
	/// </summary>
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int _CreateDragonBones_UnityDragonBonesData(IntPtr L)
	{
		try
		{
			int count = LuaDLL.lua_gettop(L);

			// Only the zero-argument form is accepted, so New() builds an instance, while New(x)
			// sees a count of 1 and raises the ctor error.
			if (count == 0)
			{
				DragonBones.UnityDragonBonesData obj = new DragonBones.UnityDragonBonesData();
				ToLua.Push(L, obj);
				return 1;
			}
			else
			{
				return LuaDLL.luaL_throw(L, "invalid arguments to ctor method: DragonBones.UnityDragonBonesData.New");
			}
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int RemoveFromFactory(IntPtr L)
	{
		try
		{
			int count = LuaDLL.lua_gettop(L);

			// With one stack value (the object itself, as in data:RemoveFromFactory()), the call
			// passes true; with two, as in data:RemoveFromFactory(false), the second value is read
			// as the boolean.
			if (count == 1)
			{
				DragonBones.UnityDragonBonesData obj = (DragonBones.UnityDragonBonesData)ToLua.CheckObject<DragonBones.UnityDragonBonesData>(L, 1);
				obj.RemoveFromFactory(true);
				return 0;
			}
			else if (count == 2)
			{
				DragonBones.UnityDragonBonesData obj = (DragonBones.UnityDragonBonesData)ToLua.CheckObject<DragonBones.UnityDragonBonesData>(L, 1);
				System.Boolean arg0 = LuaDLL.luaL_checkboolean(L, 2);
				obj.RemoveFromFactory(arg0);
				return 0;
			}
			return LuaDLL.luaL_throw(L, "invalid arguments to method: DragonBones.UnityDragonBonesData.RemoveFromFactory");
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}
	
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int op_Equality(IntPtr L)
	{
		try
		{
			// Any count other than two raises an error before either operand is read.
			ToLua.CheckArgsCount(L, 2);
			UnityEngine.Object arg0 = (UnityEngine.Object)ToLua.ToObject(L, 1);
			UnityEngine.Object arg1 = (UnityEngine.Object)ToLua.ToObject(L, 2);
			// Comparing as UnityEngine.Object uses Unity's overloaded ==, so a destroyed object
			// compares equal to nil.
			bool o = arg0 == arg1;
			LuaDLL.lua_pushboolean(L, o);
			return 1;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get_dataName(IntPtr L)
	{
		// o is declared outside the try so the catch can pass whatever was read, possibly null, to
		// toluaL_exception with the nil-index message.
		object o = null;
		try
		{
			o = ToLua.ToObject(L, 1);
			// If the first value is not this type, the cast throws and the catch reports it as a
			// Lua error.
			DragonBones.UnityDragonBonesData obj = (DragonBones.UnityDragonBonesData)o;
			string ret = obj.dataName;
			LuaDLL.lua_pushstring(L, ret);
			// Getters push exactly one value, so they return 1.
			return 1;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index dataName on a nil value");
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get_dragonBonesJSON(IntPtr L)
	{
		object o = null;
		try
		{
			o = ToLua.ToObject(L, 1);
			DragonBones.UnityDragonBonesData obj = (DragonBones.UnityDragonBonesData)o;
			UnityEngine.TextAsset ret = obj.dragonBonesJSON;
			ToLua.Push(L, ret);
			return 1;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index dragonBonesJSON on a nil value");
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get_textureAtlas(IntPtr L)
	{
		object o = null;
		try
		{
			o = ToLua.ToObject(L, 1);
			DragonBones.UnityDragonBonesData obj = (DragonBones.UnityDragonBonesData)o;
			DragonBones.UnityDragonBonesData.TextureAtlas[] ret = obj.textureAtlas;
			ToLua.Push(L, ret);
			return 1;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index textureAtlas on a nil value");
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int set_dataName(IntPtr L)
	{
		object o = null;
		try
		{
			o = ToLua.ToObject(L, 1);
			DragonBones.UnityDragonBonesData obj = (DragonBones.UnityDragonBonesData)o;
			// CheckString requires the assigned value to be readable as a string.
			string arg0 = ToLua.CheckString(L, 2);
			obj.dataName = arg0;
			// Setters push nothing, so they return 0.
			return 0;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index dataName on a nil value");
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int set_dragonBonesJSON(IntPtr L)
	{
		object o = null;
		try
		{
			o = ToLua.ToObject(L, 1);
			DragonBones.UnityDragonBonesData obj = (DragonBones.UnityDragonBonesData)o;
			UnityEngine.TextAsset arg0 = (UnityEngine.TextAsset)ToLua.CheckObject<UnityEngine.TextAsset>(L, 2);
			obj.dragonBonesJSON = arg0;
			return 0;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index dragonBonesJSON on a nil value");
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int set_textureAtlas(IntPtr L)
	{
		object o = null;
		try
		{
			o = ToLua.ToObject(L, 1);
			DragonBones.UnityDragonBonesData obj = (DragonBones.UnityDragonBonesData)o;
			// The Lua value at index 2 is converted to a TextureAtlas array, which then replaces
			// the object's textureAtlas field.
			DragonBones.UnityDragonBonesData.TextureAtlas[] arg0 = ToLua.CheckObjectArray<DragonBones.UnityDragonBonesData.TextureAtlas>(L, 2);
			obj.textureAtlas = arg0;
			return 0;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index textureAtlas on a nil value");
		}
	}
}
