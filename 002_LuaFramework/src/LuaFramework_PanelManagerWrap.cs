using System;
using LuaInterface;

/// <summary>
/// Exposes LuaFramework.PanelManager to Lua. Each wrapper reads its arguments from the Lua stack,
/// with slot 1 holding the PanelManager instance. It calls the matching C# method, pushes any
/// result and returns how many values it pushed.
/// </summary>
public class LuaFramework_PanelManagerWrap
{
	/// <summary>
	/// BeginClass declares PanelManager with Singleton&lt;PanelManager&gt; as its base type. Every
	/// RegFunction call must sit between BeginClass and EndClass to land on this class. "New" maps
	/// to the constructor wrapper, and __tostring reuses ToLua.op_ToString.
	/// </summary>
	public static void Register(LuaState L)
	{
		L.BeginClass(typeof(LuaFramework.PanelManager), typeof(Singleton<LuaFramework.PanelManager>));
		L.RegFunction("GetABName", new LuaCSFunction(LuaFramework_PanelManagerWrap.GetABName));
		L.RegFunction("GetAssetName", new LuaCSFunction(LuaFramework_PanelManagerWrap.GetAssetName));
		L.RegFunction("LoadManifest", new LuaCSFunction(LuaFramework_PanelManagerWrap.LoadManifest));
		L.RegFunction("LoadAbToCache", new LuaCSFunction(LuaFramework_PanelManagerWrap.LoadAbToCache));
		L.RegFunction("LoadPrefab", new LuaCSFunction(LuaFramework_PanelManagerWrap.LoadPrefab));
		L.RegFunction("SetModuleIcon", new LuaCSFunction(LuaFramework_PanelManagerWrap.SetModuleIcon));
		L.RegFunction("SetFont", new LuaCSFunction(LuaFramework_PanelManagerWrap.SetFont));
		L.RegFunction("CreatePanel", new LuaCSFunction(LuaFramework_PanelManagerWrap.CreatePanel));
		L.RegFunction("ClosePanel", new LuaCSFunction(LuaFramework_PanelManagerWrap.ClosePanel));
		L.RegFunction("CutLuaRef", new LuaCSFunction(LuaFramework_PanelManagerWrap.CutLuaRef));
		L.RegFunction("New", new LuaCSFunction(LuaFramework_PanelManagerWrap._CreateLuaFramework_PanelManager));
		L.RegFunction("__tostring", new LuaCSFunction(ToLua.op_ToString));
		L.EndClass();
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int _CreateLuaFramework_PanelManager(IntPtr L)
	{
		int result;
		try
		{
			// The constructor only accepts an empty stack. PanelManager.New() yields one new
			// object, and any argument at all raises the Lua error below instead.
			int num = LuaDLL.lua_gettop(L);
			if (num == 0)
			{
				LuaFramework.PanelManager obj = new LuaFramework.PanelManager();
				ToLua.PushObject(L, obj);
				result = 1;
			}
			else
			{
				result = LuaDLL.luaL_throw(L, "invalid arguments to ctor method: LuaFramework.PanelManager.New");
			}
		}
		catch (Exception e)
		{
			// A C# exception thrown by an argument check or by the call itself is turned into a
			// Lua error here, so it is reported to the Lua caller instead of leaving the native
			// callback. The same pattern closes every wrapper in this class.
			result = LuaDLL.toluaL_exception(L, e, null);
		}
		return result;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int GetABName(IntPtr L)
	{
		int result;
		try
		{
			// Exactly two slots are required: the instance and a string. With Lua colon syntax,
			// pm:GetABName("x") puts pm in slot 1 and "x" in slot 2.
			ToLua.CheckArgsCount(L, 2);
			LuaFramework.PanelManager panelManager = (LuaFramework.PanelManager)ToLua.CheckObject<LuaFramework.PanelManager>(L, 1);
			string luaName = ToLua.CheckString(L, 2);
			string abName = panelManager.GetABName(luaName);
			// The returned string is pushed as the single Lua result, so the wrapper returns 1.
			LuaDLL.lua_pushstring(L, abName);
			result = 1;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, null);
		}
		return result;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int GetAssetName(IntPtr L)
	{
		int result;
		try
		{
			// The shape matches GetABName: the instance plus one string in, one string out.
			ToLua.CheckArgsCount(L, 2);
			LuaFramework.PanelManager panelManager = (LuaFramework.PanelManager)ToLua.CheckObject<LuaFramework.PanelManager>(L, 1);
			string luaName = ToLua.CheckString(L, 2);
			string assetName = panelManager.GetAssetName(luaName);
			LuaDLL.lua_pushstring(L, assetName);
			result = 1;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, null);
		}
		return result;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int LoadManifest(IntPtr L)
	{
		int result;
		try
		{
			// The overload is chosen by stack size. One slot calls LoadManifest(null), and two
			// slots turn the Lua function in slot 2 into an Action. LoadManifest returns nothing,
			// so both branches return 0.
			int num = LuaDLL.lua_gettop(L);
			if (num == 1)
			{
				LuaFramework.PanelManager panelManager = (LuaFramework.PanelManager)ToLua.CheckObject<LuaFramework.PanelManager>(L, 1);
				panelManager.LoadManifest(null);
				result = 0;
			}
			else if (num == 2)
			{
				LuaFramework.PanelManager panelManager2 = (LuaFramework.PanelManager)ToLua.CheckObject<LuaFramework.PanelManager>(L, 1);
				// The Lua function becomes a C# Action here, so Lua code can pass a plain function
				// as the completion callback.
				Action complete = (Action)ToLua.CheckDelegate<Action>(L, 2);
				panelManager2.LoadManifest(complete);
				result = 0;
			}
			else
			{
				result = LuaDLL.luaL_throw(L, "invalid arguments to method: LuaFramework.PanelManager.LoadManifest");
			}
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, null);
		}
		return result;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int LoadAbToCache(IntPtr L)
	{
		int result;
		try
		{
			// The call needs the instance and an asset bundle name. Nothing is pushed back, so Lua
			// receives no return value.
			ToLua.CheckArgsCount(L, 2);
			LuaFramework.PanelManager panelManager = (LuaFramework.PanelManager)ToLua.CheckObject<LuaFramework.PanelManager>(L, 1);
			string abName = ToLua.CheckString(L, 2);
			panelManager.LoadAbToCache(abName);
			result = 0;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, null);
		}
		return result;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int LoadPrefab(IntPtr L)
	{
		int result;
		try
		{
			// With two slots the prefab is loaded with a null parent. A third slot must hold a
			// Transform, which is passed on as the parent. Any other count raises a Lua error.
			int num = LuaDLL.lua_gettop(L);
			if (num == 2)
			{
				LuaFramework.PanelManager panelManager = (LuaFramework.PanelManager)ToLua.CheckObject<LuaFramework.PanelManager>(L, 1);
				string luaName = ToLua.CheckString(L, 2);
				UnityEngine.GameObject o = panelManager.LoadPrefab(luaName, null);
				// PushSealed pushes the GameObject as a Lua userdata, which becomes the single
				// return value.
				ToLua.PushSealed<UnityEngine.GameObject>(L, o);
				result = 1;
			}
			else if (num == 3)
			{
				LuaFramework.PanelManager panelManager2 = (LuaFramework.PanelManager)ToLua.CheckObject<LuaFramework.PanelManager>(L, 1);
				string luaName2 = ToLua.CheckString(L, 2);
				UnityEngine.Transform parent = (UnityEngine.Transform)ToLua.CheckObject<UnityEngine.Transform>(L, 3);
				UnityEngine.GameObject o2 = panelManager2.LoadPrefab(luaName2, parent);
				ToLua.PushSealed<UnityEngine.GameObject>(L, o2);
				result = 1;
			}
			else
			{
				result = LuaDLL.luaL_throw(L, "invalid arguments to method: LuaFramework.PanelManager.LoadPrefab");
			}
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, null);
		}
		return result;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int SetModuleIcon(IntPtr L)
	{
		int result;
		try
		{
			// Four slots are required in order: the instance, an Image, a panel name and an icon
			// name. The boolean result of SetModuleIcon is pushed so Lua can test it.
			ToLua.CheckArgsCount(L, 4);
			LuaFramework.PanelManager panelManager = (LuaFramework.PanelManager)ToLua.CheckObject<LuaFramework.PanelManager>(L, 1);
			UnityEngine.UI.Image image = (UnityEngine.UI.Image)ToLua.CheckObject<UnityEngine.UI.Image>(L, 2);
			string panelName = ToLua.CheckString(L, 3);
			string iconName = ToLua.CheckString(L, 4);
			bool b = panelManager.SetModuleIcon(image, panelName, iconName);
			LuaDLL.lua_pushboolean(L, b);
			result = 1;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, null);
		}
		return result;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int SetFont(IntPtr L)
	{
		int result;
		try
		{
			// Three slots are required: the instance, a Text component and a font name. The
			// boolean result of SetFont is returned to Lua.
			ToLua.CheckArgsCount(L, 3);
			LuaFramework.PanelManager panelManager = (LuaFramework.PanelManager)ToLua.CheckObject<LuaFramework.PanelManager>(L, 1);
			UnityEngine.UI.Text text = (UnityEngine.UI.Text)ToLua.CheckObject<UnityEngine.UI.Text>(L, 2);
			string fontName = ToLua.CheckString(L, 3);
			bool b = panelManager.SetFont(text, fontName);
			LuaDLL.lua_pushboolean(L, b);
			result = 1;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, null);
		}
		return result;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int CreatePanel(IntPtr L)
	{
		int result;
		try
		{
			// The overload is picked by argument count, from 2 to 5, and omitted trailing
			// arguments get defaults: callback null, parent null, needCache true. For example,
			// pm:CreatePanel("Bag", cb) gives a count of 3 and calls CreatePanel("Bag", cb, null,
			// true). Only the five-slot form lets Lua turn caching off.
			int num = LuaDLL.lua_gettop(L);
			if (num == 2)
			{
				LuaFramework.PanelManager panelManager = (LuaFramework.PanelManager)ToLua.CheckObject<LuaFramework.PanelManager>(L, 1);
				string name = ToLua.CheckString(L, 2);
				panelManager.CreatePanel(name, null, null, true);
				result = 0;
			}
			else if (num == 3)
			{
				LuaFramework.PanelManager panelManager2 = (LuaFramework.PanelManager)ToLua.CheckObject<LuaFramework.PanelManager>(L, 1);
				string name2 = ToLua.CheckString(L, 2);
				// CheckLuaFunction requires slot 3 to hold a Lua function, which is handed to
				// CreatePanel as a LuaFunction reference.
				LuaFunction func = ToLua.CheckLuaFunction(L, 3);
				panelManager2.CreatePanel(name2, func, null, true);
				result = 0;
			}
			else if (num == 4)
			{
				LuaFramework.PanelManager panelManager3 = (LuaFramework.PanelManager)ToLua.CheckObject<LuaFramework.PanelManager>(L, 1);
				string name3 = ToLua.CheckString(L, 2);
				LuaFunction func2 = ToLua.CheckLuaFunction(L, 3);
				UnityEngine.Transform parent = (UnityEngine.Transform)ToLua.CheckObject<UnityEngine.Transform>(L, 4);
				panelManager3.CreatePanel(name3, func2, parent, true);
				result = 0;
			}
			else if (num == 5)
			{
				LuaFramework.PanelManager panelManager4 = (LuaFramework.PanelManager)ToLua.CheckObject<LuaFramework.PanelManager>(L, 1);
				string name4 = ToLua.CheckString(L, 2);
				LuaFunction luaFunction = ToLua.CheckLuaFunction(L, 3);
				UnityEngine.Transform parent2 = (UnityEngine.Transform)ToLua.CheckObject<UnityEngine.Transform>(L, 4);
				// Only the five-argument form reads needCache, from slot 5 as a boolean.
				bool needCache = LuaDLL.luaL_checkboolean(L, 5);
				panelManager4.CreatePanel(name4, luaFunction, parent2, needCache);
				result = 0;
			}
			else
			{
				result = LuaDLL.luaL_throw(L, "invalid arguments to method: LuaFramework.PanelManager.CreatePanel");
			}
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, null);
		}
		return result;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int ClosePanel(IntPtr L)
	{
		int result;
		try
		{
			// ClosePanel takes the instance and a panel name and returns nothing to Lua.
			ToLua.CheckArgsCount(L, 2);
			LuaFramework.PanelManager panelManager = (LuaFramework.PanelManager)ToLua.CheckObject<LuaFramework.PanelManager>(L, 1);
			string name = ToLua.CheckString(L, 2);
			panelManager.ClosePanel(name);
			result = 0;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, null);
		}
		return result;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int CutLuaRef(IntPtr L)
	{
		int result;
		try
		{
			// CutLuaRef takes the instance and a name, calls the method of the same name and
			// pushes nothing, so it returns 0.
			ToLua.CheckArgsCount(L, 2);
			LuaFramework.PanelManager panelManager = (LuaFramework.PanelManager)ToLua.CheckObject<LuaFramework.PanelManager>(L, 1);
			string name = ToLua.CheckString(L, 2);
			panelManager.CutLuaRef(name);
			result = 0;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, null);
		}
		return result;
	}
}
