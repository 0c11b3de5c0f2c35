/*
 * Lua file loader built on LuaFileUtils. It assigns itself to the inherited instance field and
 * takes its bundle mode from AppConst.LuaBundleMode. AddBundle reads a bundle file under
 * Util.DataPath into memory and registers it for search under a short name.
 */
using UnityEngine;
using LuaInterface;
using System.IO;
using Debug = UnityEngine.Debug;
namespace LuaFramework
{
    public class LuaLoader : LuaFileUtils
    {
        public LuaLoader()
        {
            instance = this;
            beZip = AppConst.LuaBundleMode;
        }
        /// <summary>
        /// 添加打包的Lua文件
        /// </summary>
        public void AddBundle(string bundleName)
        {
            string url = Util.DataPath + bundleName.ToLower();
            if (File.Exists(url))
            {
                byte[] stream = File.ReadAllBytes(url);
                AssetBundle bundle = AssetBundle.LoadFromMemory(stream); //关联数据的素材绑定
                if (bundle != null)
                {
                    // For "lua/lua_ui.unity3d" the search name becomes "lua_ui". A missing file or
                    // a failed load registers nothing.
                    bundleName = bundleName.Replace("lua/", string.Empty).Replace(".unity3d", string.Empty);
                    AddSearchBundle(bundleName.ToLower().Replace(".assetbundle",string.Empty), bundle);
                }
            }
        }

        /// <summary>
        /// 截断上层虚方法
        /// </summary>
       public override byte[] ReadFile(string fileName)
        {
            return base.ReadFile(fileName);
        }
    }
}
