namespace LuaFramework
{
    public static class AppConst
    {
        /// <summary>
        /// Lua sources from AssetBundles (true) or from loose files under Util.DataPath + "Lua" (false).
        /// </summary>
        public static bool LuaBundleMode = false;
    }
}
