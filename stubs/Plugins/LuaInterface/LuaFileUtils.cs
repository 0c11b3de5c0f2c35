// Stand-in of tolua's LuaInterface for this build: LuaFileUtils, where DoFile and require find Lua files.
// Without beZip a file is looked up as <search folder>/<name>.lua (dots in module names are folders);
// with beZip it is looked up in the asset bundles added with AddSearchBundle.
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;

namespace LuaInterface
{
    public class LuaFileUtils
    {
        protected static LuaFileUtils instance;

        /// <summary>Look in the added bundles instead of the search folders.</summary>
        public bool beZip = false;

        protected List<string> searchPaths = new List<string>();
        protected Dictionary<string, AssetBundle> zipMap = new Dictionary<string, AssetBundle>();

        public LuaFileUtils()
        {
            instance = this;
        }

        /// <summary>The current instance; a default one is created when none exists.</summary>
        public static LuaFileUtils Instance
        {
            get
            {
                if (instance == null)
                {
                    instance = new LuaFileUtils();
                }
                return instance;
            }
        }

        /// <summary>A folder holding Lua files (a "folder/?.lua" pattern is accepted too).</summary>
        public void AddSearchPath(string path)
        {
            if (string.IsNullOrEmpty(path))
            {
                return;
            }
            path = path.Replace('\\', '/');
            if (!path.Contains("?"))
            {
                path = path.TrimEnd('/') + "/?.lua";
            }
            if (!searchPaths.Contains(path))
            {
                searchPaths.Add(path);
            }
        }

        /// <summary>A bundle of Lua files: "lua" for the root folder, else the folder with '/' as '_', lower case ("ui_main").</summary>
        public void AddSearchBundle(string name, AssetBundle bundle)
        {
            if (name != null && bundle != null)
            {
                zipMap[name.ToLowerInvariant()] = bundle;
            }
        }

        /// <summary>The bytes of a Lua file ("Main", "Main.lua", "ui.Login", "ui/Login.lua"), or null when not found.</summary>
        public virtual byte[] ReadFile(string fileName)
        {
            if (string.IsNullOrEmpty(fileName))
            {
                return null;
            }
            string name = ModuleName(fileName);
            if (beZip)
            {
                return ReadZipFile(name);
            }
            foreach (string pattern in searchPaths)
            {
                string path = pattern.Replace("?", name);
                if (File.Exists(path))
                {
                    return File.ReadAllBytes(path);
                }
            }
            if (Path.IsPathRooted(fileName) && File.Exists(fileName))
            {
                return File.ReadAllBytes(fileName);
            }
            return null;
        }

        byte[] ReadZipFile(string name)
        {
            int slash = name.LastIndexOf('/');
            string folder = slash < 0 ? string.Empty : name.Substring(0, slash);
            string file = slash < 0 ? name : name.Substring(slash + 1);
            List<AssetBundle> bundles = new List<AssetBundle>();
            string bundleName = folder.Length == 0 ? "lua" : folder.Replace('/', '_').ToLowerInvariant();
            AssetBundle bundle;
            if (zipMap.TryGetValue(bundleName, out bundle))
            {
                bundles.Add(bundle);
            }
            if (zipMap.TryGetValue("lua_" + bundleName, out bundle) && !bundles.Contains(bundle))
            {
                bundles.Add(bundle);
            }
            foreach (AssetBundle other in zipMap.Values)
            {
                if (!bundles.Contains(other))
                {
                    bundles.Add(other);
                }
            }
            string[] assetNames = { file + ".lua", file, file + ".lua.bytes", name + ".lua", name, name + ".lua.bytes" };
            foreach (AssetBundle b in bundles)
            {
                if (b == null)
                {
                    continue;
                }
                foreach (string assetName in assetNames)
                {
                    UnityEngine.Object asset = b.LoadAsset(assetName);
                    if (asset is TextAsset text)
                    {
                        return text.bytes;
                    }
                }
            }
            return null;
        }

        /// <summary>"ui.Login.lua" -> "ui/Login"; "ui/Login" stays.</summary>
        internal static string ModuleName(string fileName)
        {
            string name = fileName.Replace('\\', '/');
            if (name.EndsWith(".lua", StringComparison.OrdinalIgnoreCase))
            {
                name = name.Substring(0, name.Length - 4);
            }
            if (!Path.IsPathRooted(name))
            {
                name = name.Replace('.', '/');
            }
            return name;
        }

        /// <summary>The chunk name used in Lua messages: "ui/Login.lua".</summary>
        internal static string ChunkPath(string fileName)
        {
            return ModuleName(fileName) + ".lua";
        }

        internal static byte[] StripBom(byte[] buffer)
        {
            if (buffer.Length >= 3 && buffer[0] == 0xEF && buffer[1] == 0xBB && buffer[2] == 0xBF)
            {
                byte[] rest = new byte[buffer.Length - 3];
                Array.Copy(buffer, 3, rest, 0, rest.Length);
                return rest;
            }
            return buffer;
        }
    }
}
