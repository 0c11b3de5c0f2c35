using System;
using System.IO;
using LuaInterface;
using UnityEngine;

namespace LuaFramework
{
    /// <summary>
    /// Owns the Lua state. Created on Awake; InitStart (from GameManager) runs Main.lua's Main().
    /// </summary>
    public class LuaManager : Manager
    {
        public LuaState lua;
        public LuaLoader loader;
        private bool started;

        void Awake()
        {
            // The loader first: it becomes the LuaFileUtils instance the state reads files through.
            loader = new LuaLoader();
            lua = new LuaState();
            lua.AddSearchPath(Util.DataPath + "Lua");
            // Bundle mode: every lua/*.unity3d is added ("lua/lua.unity3d" holds Main.lua).
            if (AppConst.LuaBundleMode && Directory.Exists(Util.DataPath + "lua"))
            {
                foreach (string file in Directory.GetFiles(Util.DataPath + "lua", "*.unity3d"))
                {
                    loader.AddBundle("lua/" + Path.GetFileName(file));
                }
            }
            LuaBinder.Bind(lua);
        }

        /// <summary>
        /// Runs Main.lua and its global Main() once, then starts FixUpdateManager.
        /// </summary>
        public void InitStart()
        {
            if (started || lua == null)
            {
                return;
            }
            started = true;
            try
            {
                lua.DoFile("Main.lua");
            }
            catch (Exception e)
            {
                Debug.LogError("Main.lua: " + e.Message);
                return;
            }
            CallFunction("Main");
            gameObject.AddComponent<FixUpdateManager>();
        }

        /// <summary>
        /// Calls "Module.func" or "func"; null when Lua or the function is missing or it fails.
        /// </summary>
        public object[] CallFunction(string funcName, params object[] args)
        {
            if (lua == null)
            {
                return null;
            }
            try
            {
                LuaFunction func = lua.GetFunction(funcName, false);
                if (func == null)
                {
                    return null;
                }
                try
                {
                    return func.Call(args);
                }
                finally
                {
                    // Each GetFunction holds its own reference; release it after the call.
                    func.Dispose();
                }
            }
            catch (Exception e)
            {
                Debug.LogError(funcName + ": " + e.Message);
                return null;
            }
        }

        void OnDestroy()
        {
            if (lua != null)
            {
                lua.Dispose();
                lua = null;
            }
        }
    }
}
