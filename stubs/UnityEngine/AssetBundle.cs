// Stand-in of the Unity engine (AssetBundle, AssetBundleManifest) for this build: a bundle is a zip archive whose entries are the assets, read by AssetReader below (text prefabs, .asset ScriptableObjects, an AssetBundleManifest entry of `bundle: dep dep` lines).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public sealed class AssetBundle : Object
    {
        private sealed class Entry
        {
            public string fullName;
            public List<Object> objects = new List<Object>();
        }

        private readonly List<Entry> m_Entries = new List<Entry>();

        private AssetBundle()
        {
        }

        public static AssetBundle LoadFromMemory(byte[] binary)
        {
            return Load(binary, "");
        }

        public static AssetBundle LoadFromFile(string path)
        {
            if (!File.Exists(path))
            {
                Debug.LogError("Unable to open archive file: " + path);
                return null;
            }
            return Load(File.ReadAllBytes(path), Path.GetFileName(path));
        }

        internal static AssetBundle Load(byte[] binary, string bundleName)
        {
            if (binary == null || binary.Length == 0)
            {
                Debug.LogError("Failed to read data for the AssetBundle '" + bundleName + "'.");
                return null;
            }
            try
            {
                AssetBundle bundle = new AssetBundle();
                bundle.name = bundleName;
                bundle.Read(binary);
                return bundle;
            }
            catch (InvalidDataException)
            {
                Debug.LogError("Failed to read data for the AssetBundle '" + bundleName + "'.");
                return null;
            }
        }

        private void Read(byte[] binary)
        {
            Dictionary<Entry, string> assetTexts = new Dictionary<Entry, string>();
            using (ZipArchive zip = new ZipArchive(new MemoryStream(binary), ZipArchiveMode.Read))
            {
                foreach (ZipArchiveEntry ze in zip.Entries)
                {
                    if (ze.FullName.EndsWith("/"))
                    {
                        continue;
                    }
                    byte[] data;
                    using (Stream s = ze.Open())
                    using (MemoryStream ms = new MemoryStream())
                    {
                        s.CopyTo(ms);
                        data = ms.ToArray();
                    }
                    Entry e = new Entry { fullName = ze.FullName };
                    string assetName = Path.GetFileNameWithoutExtension(ze.Name);
                    string ext = Path.GetExtension(ze.Name).ToLowerInvariant();
                    if (assetName == "AssetBundleManifest")
                    {
                        e.objects.Add(new AssetBundleManifest(WWW.DecodeUtf8(data)));
                    }
                    else if (ext == ".asset")
                    {
                        assetTexts[e] = WWW.DecodeUtf8(data);
                    }
                    else
                    {
                        e.objects.AddRange(AssetReader.FromBytes(assetName, ext, data));
                    }
                    m_Entries.Add(e);
                }
            }
            // ScriptableObjects: create all first, then fill their fields (values may name other entries).
            foreach (KeyValuePair<Entry, string> pair in assetTexts)
            {
                ScriptableObject so = AssetReader.CreateScriptableObject(pair.Value);
                if (so != null)
                {
                    so.name = Path.GetFileNameWithoutExtension(pair.Key.fullName);
                    pair.Key.objects.Add(so);
                }
            }
            foreach (KeyValuePair<Entry, string> pair in assetTexts)
            {
                if (pair.Key.objects.Count > 0)
                {
                    AssetReader.FillScriptableObject(pair.Key.objects[0], pair.Value, FindObject);
                }
            }
        }

        private static bool Matches(Entry e, string assetName)
        {
            string file = Path.GetFileName(e.fullName);
            return Same(e.fullName, assetName) || Same(StripExt(e.fullName), assetName) || Same(file, assetName) || Same(StripExt(file), assetName);
        }

        private static bool Same(string a, string b)
        {
            return string.Equals(a, b, StringComparison.OrdinalIgnoreCase);
        }

        private static string StripExt(string path)
        {
            string ext = Path.GetExtension(path);
            return ext.Length == 0 ? path : path.Substring(0, path.Length - ext.Length);
        }

        // The first object of the asked type among the entries of that name (full entry name or file name, with or without extension, any case).
        private Object FindObject(string assetName, Type type)
        {
            if (string.IsNullOrEmpty(assetName))
            {
                return null;
            }
            foreach (Entry e in m_Entries)
            {
                if (!Matches(e, assetName))
                {
                    continue;
                }
                foreach (Object o in e.objects)
                {
                    if (type.IsInstanceOfType(o) && o != null)
                    {
                        return o;
                    }
                }
            }
            return null;
        }

        // An image answers its Sprite; its Texture2D stays reachable through LoadAsset<Texture2D> and sprite.texture.
        public Object LoadAsset(string name)
        {
            return FindObject(name, typeof(Sprite)) ?? FindObject(name, typeof(Object));
        }

        public T LoadAsset<T>(string name) where T : Object
        {
            return (T)FindObject(name, typeof(T));
        }

        public Object[] LoadAllAssets()
        {
            return LoadAllAssets<Object>();
        }

        public T[] LoadAllAssets<T>() where T : Object
        {
            List<T> list = new List<T>();
            foreach (Entry e in m_Entries)
            {
                foreach (Object o in e.objects)
                {
                    if (o is T && o != null)
                    {
                        list.Add((T)o);
                    }
                }
            }
            return list.ToArray();
        }

        // Unload(false) keeps what was loaded usable; Unload(true) destroys it too.
        public void Unload(bool unloadAllLoadedObjects)
        {
            if (unloadAllLoadedObjects)
            {
                foreach (Entry e in m_Entries)
                {
                    foreach (Object o in e.objects)
                    {
                        DestroyImmediate(o, true);
                    }
                }
            }
            m_Entries.Clear();
            m_Destroyed = true;
        }
    }

    public class AssetBundleManifest : Object
    {
        private readonly Dictionary<string, string[]> m_Deps = new Dictionary<string, string[]>();

        // One line per bundle: `bundle: dep dep`.
        internal AssetBundleManifest(string text)
        {
            name = "AssetBundleManifest";
            foreach (string raw in text.Split('\n'))
            {
                string line = raw.Trim();
                int colon = line.IndexOf(':');
                if (line.Length == 0 || line.StartsWith("#") || colon < 0)
                {
                    continue;
                }
                string bundle = line.Substring(0, colon).Trim();
                m_Deps[bundle] = line.Substring(colon + 1).Split(new[] { ' ', '\t', ',' }, StringSplitOptions.RemoveEmptyEntries);
            }
        }

        public string[] GetAllDependencies(string assetBundleName)
        {
            List<string> result = new List<string>();
            Queue<string> todo = new Queue<string>();
            todo.Enqueue(assetBundleName);
            while (todo.Count > 0)
            {
                string[] deps;
                if (!m_Deps.TryGetValue(todo.Dequeue(), out deps))
                {
                    continue;
                }
                foreach (string d in deps)
                {
                    if (d != assetBundleName && !result.Contains(d))
                    {
                        result.Add(d);
                        todo.Enqueue(d);
                    }
                }
            }
            return result.ToArray();
        }
    }

    // Turns entry bytes / placeholder files into engine objects (shared by AssetBundle and Resources).
    internal static class AssetReader
    {
        private static readonly Dictionary<string, Type> s_Types = new Dictionary<string, Type>();

        public static List<Object> FromBytes(string assetName, string ext, byte[] data)
        {
            List<Object> list = new List<Object>();
            switch (ext)
            {
                case ".png":
                    // The PNG bytes in data are never handed to the texture here, so the image
                    // content is dropped; a Unity bundle yields the stored image.
                    Texture2D tex = new Texture2D(0, 0);
                    tex.name = assetName;
                    list.Add(tex);
                    list.Add(new Sprite(tex));
                    break;
                case ".wav":
                    list.Add(AudioClip.FromWav(assetName, data));
                    break;
                case ".ttf":
                    // Only the name reaches the Font here; the .ttf bytes are dropped.
                    list.Add(new Font(assetName));
                    break;
                case ".prefab":
                    list.Add(ParsePrefab(assetName, WWW.DecodeUtf8(data)));
                    break;
                case ".mat":
                    // The material gets no shader and none of the entry's contents, only its name;
                    // .shader and .controller entries below likewise keep only a name.
                    Material mat = new Material((Shader)null);
                    mat.name = assetName;
                    list.Add(mat);
                    break;
                case ".shader":
                    list.Add(new Shader(assetName));
                    break;
                case ".controller":
                    RuntimeAnimatorController rac = new RuntimeAnimatorController();
                    rac.name = assetName;
                    list.Add(rac);
                    break;
                default:
                    TextAsset ta = new TextAsset(data);
                    ta.name = assetName;
                    list.Add(ta);
                    break;
            }
            return list;
        }

        // Prefab text: one object per line, `path/to/child Component Component...` ("." is the root);
        // `member=value` sets a field/property of the component before it. Every object has a RectTransform.
        public static GameObject ParsePrefab(string rootName, string text)
        {
            GameObject root = GameObject.CreateAsset(rootName);
            root.ReplaceTransform(new RectTransform());
            foreach (string raw in text.Split('\n'))
            {
                string[] tokens = raw.Split((char[])null, StringSplitOptions.RemoveEmptyEntries);
                if (tokens.Length == 0)
                {
                    continue;
                }
                GameObject go = Ensure(root, tokens[0]);
                Component target = null;
                for (int i = 1; i < tokens.Length; i++)
                {
                    string tok = tokens[i];
                    int eq = tok.IndexOf('=');
                    if (eq > 0 && target != null)
                    {
                        string member = tok.Substring(0, eq);
                        string value = tok.Substring(eq + 1);
                        Type mt = MemberType(target, member);
                        if (mt == null)
                        {
                            Debug.LogWarning("Prefab " + rootName + ": no member " + member + " on " + target.GetType().Name);
                        }
                        else
                        {
                            SetMember(target, member, Convert(value, mt, null));
                        }
                    }
                    else
                    {
                        Type ct = ComponentType(tok);
                        if (ct == null)
                        {
                            Debug.LogWarning("Prefab " + rootName + ": unknown component " + tok);
                            continue;
                        }
                        target = go.GetComponent(ct) ?? go.AddComponent(ct);
                    }
                }
            }
            return root;
        }

        private static GameObject Ensure(GameObject root, string path)
        {
            if (path == ".")
            {
                return root;
            }
            Transform t = root.transform;
            foreach (string part in path.Split('/'))
            {
                Transform next = t.Find(part);
                if (next == null)
                {
                    GameObject child = GameObject.CreateAsset(part);
                    child.ReplaceTransform(new RectTransform());
                    child.transform.m_Parent = t;
                    t.m_Children.Add(child.transform);
                    next = child.transform;
                }
                t = next;
            }
            return t.gameObject;
        }

        public static Type ComponentType(string name)
        {
            return FindType(name, typeof(Component), new[] { "UnityEngine.UI.", "UnityEngine.", "UnityEngine.EventSystems." });
        }

        public static Type FindType(string name, Type baseType, string[] prefixes)
        {
            string key = baseType.FullName + "|" + name;
            lock (s_Types)
            {
                Type found;
                if (s_Types.TryGetValue(key, out found))
                {
                    return found;
                }
                Assembly own = typeof(Object).Assembly;
                foreach (string p in prefixes)
                {
                    Type t = own.GetType(p + name);
                    if (t != null && baseType.IsAssignableFrom(t))
                    {
                        found = t;
                        break;
                    }
                }
                if (found == null)
                {
                    foreach (Assembly asm in AppDomain.CurrentDomain.GetAssemblies())
                    {
                        Type[] types;
                        try
                        {
                            types = asm.GetTypes();
                        }
                        catch (ReflectionTypeLoadException e)
                        {
                            types = e.Types.Where(x => x != null).ToArray();
                        }
                        found = types.FirstOrDefault(x => x.FullName == name && baseType.IsAssignableFrom(x))
                            ?? types.FirstOrDefault(x => x.Name == name && baseType.IsAssignableFrom(x));
                        if (found != null)
                        {
                            break;
                        }
                    }
                }
                if (found != null)
                {
                    s_Types[key] = found;
                }
                return found;
            }
        }

        // .asset text: first line the ScriptableObject's type full name, then `field: value` lines.
        public static ScriptableObject CreateScriptableObject(string text)
        {
            string typeName = text.Split('\n')[0].Trim();
            Type t = FindType(typeName, typeof(ScriptableObject), new string[0]);
            if (t == null)
            {
                Debug.LogError("The asset's script type " + typeName + " can't be found.");
                return null;
            }
            return (ScriptableObject)Activator.CreateInstance(t, true);
        }

        // Values: numbers, strings, Vector2/3 as comma lists;
        // a value for an Object-typed field names another entry of the bundle.
        public static void FillScriptableObject(Object so, string text, Func<string, Type, Object> lookup)
        {
            string[] lines = text.Split('\n');
            for (int i = 1; i < lines.Length; i++)
            {
                string line = lines[i].Trim();
                int colon = line.IndexOf(':');
                if (line.Length == 0 || line.StartsWith("#") || colon < 0)
                {
                    continue;
                }
                string field = line.Substring(0, colon).Trim();
                string value = line.Substring(colon + 1).Trim();
                try
                {
                    Type mt = MemberType(so, field) ?? throw new MissingMemberException(so.GetType().Name, field);
                    SetMember(so, field, Convert(value, mt, lookup));
                }
                catch (Exception e)
                {
                    Debug.LogWarning("Asset " + so.name + ": can't set " + field + ": " + e.Message);
                }
            }
        }

        private const BindingFlags Flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;

        private static FieldInfo FindField(Type t, string name)
        {
            for (; t != null; t = t.BaseType)
            {
                FieldInfo f = t.GetField(name, Flags | BindingFlags.DeclaredOnly);
                if (f != null)
                {
                    return f;
                }
            }
            return null;
        }

        private static PropertyInfo FindProperty(Type t, string name)
        {
            for (; t != null; t = t.BaseType)
            {
                PropertyInfo p = t.GetProperty(name, Flags | BindingFlags.DeclaredOnly);
                if (p != null && p.CanWrite)
                {
                    return p;
                }
            }
            return null;
        }

        private static Type MemberType(object target, string name)
        {
            FieldInfo f = FindField(target.GetType(), name);
            if (f != null)
            {
                return f.FieldType;
            }
            PropertyInfo p = FindProperty(target.GetType(), name);
            return p == null ? null : p.PropertyType;
        }

        private static void SetMember(object target, string name, object value)
        {
            FieldInfo f = FindField(target.GetType(), name);
            if (f != null)
            {
                f.SetValue(target, value);
                return;
            }
            FindProperty(target.GetType(), name).SetValue(target, value);
        }

        private static object Convert(string value, Type type, Func<string, Type, Object> lookup)
        {
            if (typeof(Object).IsAssignableFrom(type))
            {
                return lookup == null || value.Length == 0 ? null : lookup(value, type);
            }
            if (type == typeof(string))
            {
                return value;
            }
            float[] n = value.Split(',').Select(s => s.Trim().Length == 0 ? 0f : float.Parse(s, CultureInfo.InvariantCulture)).ToArray();
            if (type == typeof(Vector2))
            {
                return new Vector2(n[0], n.Length > 1 ? n[1] : 0f);
            }
            if (type == typeof(Vector3))
            {
                return new Vector3(n[0], n.Length > 1 ? n[1] : 0f, n.Length > 2 ? n[2] : 0f);
            }
            return System.Convert.ChangeType(value, type, CultureInfo.InvariantCulture);
        }
    }
}
