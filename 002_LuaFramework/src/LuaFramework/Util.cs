using System.IO;
using UnityEngine;

namespace LuaFramework
{
    public static class Util
    {
        /// <summary>
        /// The StreamingAssets folder, ending in "/"; the Lua files are in its Lua/ folder.
        /// </summary>
        public static string DataPath
        {
            get { return Application.dataPath + "/StreamingAssets/"; }
        }

        /// <summary>
        /// Calls the Lua function module.func; does nothing when Lua or the function is missing.
        /// </summary>
        public static object[] CallMethod(string module, string func, params object[] args)
        {
            LuaManager luaManager = AppFacade.Instance.GetManager<LuaManager>(ManagerName.Lua);
            if (luaManager == null)
            {
                return null;
            }
            return luaManager.CallFunction(module + "." + func, args);
        }

        /// <summary>
        /// True when the Lua folder (in bundle mode the lua/ folder of the bundles) exists; otherwise logs an error.
        /// </summary>
        public static bool CheckEnvironment()
        {
            string luaPath = DataPath + (AppConst.LuaBundleMode ? "lua" : "Lua");
            if (!Directory.Exists(luaPath))
            {
                Debug.LogError("Lua folder not found: " + luaPath);
                return false;
            }
            return true;
        }
    }
}
