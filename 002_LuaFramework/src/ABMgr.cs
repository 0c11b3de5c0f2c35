/*
 * Keeps a single registry of loaded asset bundles, keyed by name and wrapped in
 * AssetBundleWrapper, and serves fonts, sprites, sprite assets and prefabs loaded from them.
 * Bundle lifetime is counted through the manifest's dependency graph. AddAB registers a bundle and
 * adds a reference to it and to its loaded dependencies. CutLuaRef takes those references away and
 * unloads any bundle whose CutRef returns true. The manifest must be assigned before IsInAbList or
 * CutLuaRef are called, and prefabs are cached only under names first registered with
 * SetAddCacheDic.
 */
using System.Collections.Generic;
using UnityEngine;

public class ABMgr { 
	private static ABMgr _instance;
	public AssetBundleManifest m_AssetBundleManifest;
	public Dictionary<string, string[]> m_Dependencies = new Dictionary<string, string[]>();
	private Dictionary<string, AssetBundleWrapper> abList = new Dictionary<string, AssetBundleWrapper>();
	private List<string> cacheResPath = new List<string>();
	private Dictionary<string, UnityEngine.Object> cacheDic = new Dictionary<string, UnityEngine.Object>();
	private List<string> dependenciesPool = new List<string>();
	private ABMgr() {
	}
	public static ABMgr ins {
		get {
			if (_instance == null) {
				_instance = new ABMgr();
			}
			return _instance;
		}
	}
	public Font GetFont(string fontName) {
		if (GetAB("fonts.assetbundle") == null) {
			return null;
		}
		AssetBundleWrapper bundle = GetAB("fonts.assetbundle");
		UnityEngine.Object obj = bundle.Load(fontName);
		return obj as Font;
	}
	public Sprite GetSprite(string abName, string spriteName) {
		if (GetAB(abName) == null) {
			return null;
		}
		AssetBundleWrapper bundle = GetAB(abName);
		Sprite sprite = bundle.Load(spriteName) as Sprite;
		return sprite;
	}
	public SpriteAsset GetObjectSpriteAsset(string abName, string name) {
		if (GetAB(abName) == null) {
			return null;
		}
		AssetBundleWrapper bundle = GetAB(abName);
		SpriteAsset spriteAsset = bundle.Load(name) as SpriteAsset;
		return spriteAsset;
	}
	public AssetBundleWrapper GetAB(string path) {
		if (abList.ContainsKey(path)) {
			return abList[path];
		}
		return null;
	}
	/// <summary>
	/// If a bundle is already registered under the name, it is kept and the new one is ignored, but
	/// a reference is still added on every call. Passing isCache marks the name for the bulk unload
	/// in RemoveCacheResPath.
	/// </summary>
	public void AddAB(string name, AssetBundle ab, bool isLoadAll = false, bool isCache = false) {
		if (ab != null) {
			if (!abList.ContainsKey(name)) {
				abList.Add(name, new AssetBundleWrapper(ab, name, isLoadAll));
			}
			AddLuaRef(name);
			if (isCache) {
				cacheResPath.Add(name);
			}
		}
	}
	public void RemoveAB(string name, bool unloadAllLoadedObjects = false) {
		if (!string.IsNullOrEmpty(name) && abList.ContainsKey(name)) {
			abList[name].DestroyUsedTexture();
			abList[name].Unload(unloadAllLoadedObjects);
			abList.Remove(name);
		}
	}
	public void RemoveCacheResPath() {
		foreach (string current in cacheResPath) {
			if (!string.IsNullOrEmpty(current) && abList.ContainsKey(current)) {
				abList[current].DestroyUsedTexture();
				abList[current].Unload(false);
				abList.Remove(current);
			}
		}
		Resources.UnloadUnusedAssets();
		cacheResPath.Clear();
	}
	/// <summary>
	/// Returns true only when the bundle and, recursively, every manifest dependency are
	/// registered. dependenciesPool records the names already visited during one top-level call, so
	/// shared or cyclic dependencies are checked once. Recursive calls pass false so the pool is
	/// kept.
	/// </summary>
	public bool IsInAbList(string name, bool cleanPool = true) {
		if (cleanPool) {
			dependenciesPool.Clear();
		}
		dependenciesPool.Add(name);
		string[] allDependencies = ins.m_AssetBundleManifest.GetAllDependencies(name);
		for (int i = 0; i < allDependencies.Length; i++) {
			if (dependenciesPool.Contains(allDependencies[i])) {
				continue;
			}
			if (!ins.IsInAbList(allDependencies[i], false)) {
				return false;
			}
		}
		return abList.ContainsKey(name);
	}
	/// <summary>
	/// Returns a cached object only when the name was pre-registered and already holds a non-null
	/// value. Otherwise it loads from the bundle and stores the result, but only if the name is
	/// registered.
	/// </summary>
	public UnityEngine.Object LoadPrefab(string ab, string prefab) {
		bool flag = cacheDic.ContainsKey(prefab);
		if (flag && cacheDic[prefab] != null) {
			return cacheDic[prefab] as GameObject;
		}
		if (!abList.ContainsKey(ab)) {
			return null;
		}
		UnityEngine.Object obj = abList[ab].Load(prefab);
		AddCacheDic(prefab, obj);
		return obj;
	}
	/// <summary>
	/// Each loaded dependency gets one reference alongside the bundle itself. With no manifest
	/// assigned, nothing is counted.
	/// </summary>
	public void AddLuaRef(string ab) {
		if (ins.m_AssetBundleManifest == null) {
			return;
		}
		string[] allDependencies = ins.m_AssetBundleManifest.GetAllDependencies(ab);
		for (int i = 0; i < allDependencies.Length; i++) {
			string text = allDependencies[i];
			if (ins.IsInAbList(text, true)) {
				abList[text].AddRef();
			}
		}
		if (!abList.ContainsKey(ab)) {
			return;
		}
		abList[ab].AddRef();
	}
	public void CutLuaRef(string ab) {
		string[] allDependencies = ins.m_AssetBundleManifest.GetAllDependencies(ab);
		for (int i = 0; i < allDependencies.Length; i++) {
			string text = allDependencies[i];
			// A dependency whose CutRef returns true is unloaded without destroying the objects
			// already loaded from it.
			if (ins.IsInAbList(allDependencies[i], true) && abList[text].CutRef()) {
				RemoveAB(text, false);
			}
		}
		if (!abList.ContainsKey(ab)) {
			return;
		}
		if (abList[ab].CutRef()) {
			RemoveAB(ab, false);
		}
	}
	public void AddCacheDic(string path, UnityEngine.Object obj) {
		if (cacheDic.ContainsKey(path)) {
			cacheDic[path] = obj;
		}
	}
	/// <summary>
	/// The key has the prefabs/uiprefabs/ prefix stripped, so prefabs/uiprefabs/shop becomes shop.
	/// Dictionary.Add throws if that key is already present.
	/// </summary>
	public void SetAddCacheDic(string path) {
		cacheDic.Add(path.Replace("prefabs/uiprefabs/", string.Empty), null);
	}
	public GameObject GetGameObject(string abName, string assetName) {
		UnityEngine.Object obj = null;
		if (IsInAbList(abName, true)) {
			obj = ins.LoadPrefab(abName, assetName);
		}
		if (obj == null) {
			MyDebug.LogError("预制体为空：" + abName + "___" + assetName);
			return null;
		}
		return obj as GameObject;
	}
}
