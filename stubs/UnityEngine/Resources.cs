// Stand-in of the Unity engine (Resources) for this build: a file <Application.dataPath>/Resources/<path>.<any extension> gives a blank placeholder of the asked type (a component type: the component the file's prefab holds, else null).
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
    public static class Resources
    {
        private static readonly Dictionary<string, Object> s_Cache = new Dictionary<string, Object>();

        public static Object Load(string path)
        {
            return Load(path, typeof(Object));
        }

        public static T Load<T>(string path) where T : Object
        {
            return Load(path, typeof(T)) as T;
        }

        public static AsyncOperation UnloadUnusedAssets()
        {
            // Nothing is unloaded and the load cache is kept; Unity frees assets that are no
            // longer referenced.
            return new AsyncOperation();
        }

        internal static void ClearCache()
        {
            s_Cache.Clear();
        }

        private static Object Load(string path, Type type)
        {
            string file = FindFile(path);
            if (file == null)
            {
                return null;
            }
            string key = file + "|" + type.FullName;
            Object cached;
            if (s_Cache.TryGetValue(key, out cached) && cached != null)
            {
                return cached;
            }
            Object result = Create(file, type);
            s_Cache[key] = result;
            return result;
        }

        private static string FindFile(string path)
        {
            // Only the one Resources folder directly under Application.dataPath is searched; Unity
            // looks through every folder named Resources in the project.
            string full = Path.Combine(Application.dataPath, "Resources", path);
            string dir = Path.GetDirectoryName(full);
            string stem = Path.GetFileName(full);
            if (!Directory.Exists(dir))
            {
                return null;
            }
            foreach (string f in Directory.GetFiles(dir))
            {
                if (Path.GetFileNameWithoutExtension(f) == stem && !f.EndsWith(".meta"))
                {
                    return f;
                }
            }
            return null;
        }

        private static Object Create(string file, Type type)
        {
            string name = Path.GetFileNameWithoutExtension(file);
            string ext = Path.GetExtension(file).ToLowerInvariant();
            if (type == typeof(GameObject) || typeof(Component).IsAssignableFrom(type) || (type == typeof(Object) && ext == ".prefab"))
            {
                GameObject go = ext == ".prefab" ? AssetReader.ParsePrefab(name, File.ReadAllText(file)) : GameObject.CreateAsset(name);
                if (type == typeof(GameObject) || type == typeof(Object))
                {
                    return go;
                }
                return go.GetComponent(type);
            }
            if (type == typeof(AudioClip))
            {
                return AudioClip.FromWav(name, File.ReadAllBytes(file));
            }
            if (type == typeof(Material))
            {
                Material mat = new Material((Shader)null);
                mat.name = name;
                return mat;
            }
            if (type == typeof(Shader))
            {
                return new Shader(name);
            }
            if (type == typeof(RuntimeAnimatorController))
            {
                RuntimeAnimatorController rac = new RuntimeAnimatorController();
                rac.name = name;
                return rac;
            }
            if (type == typeof(Font))
            {
                return new Font(name);
            }
            foreach (Object o in AssetReader.FromBytes(name, ext, File.ReadAllBytes(file)))
            {
                if (type.IsInstanceOfType(o))
                {
                    return o;
                }
            }
            return null;
        }
    }
}
