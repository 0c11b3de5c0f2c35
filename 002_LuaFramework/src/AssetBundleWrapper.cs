/*
 * Wraps one loaded AssetBundle in one of two modes. In one mode it keeps the bundle and loads
 * assets by name on demand. In the other it loads every asset up front into a dictionary keyed by
 * path-derived prefixes, then unloads the bundle. Load and Unload pick the mode by whether asset
 * is null. AddRef and CutRef keep a reference count for the owner, and textures handed out on
 * demand are tracked for later destruction.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public class AssetBundleWrapper :IDispose
{
	public static string UI_PREFABS_URL = "uiprefabs/";
	public static string ROOT_URL = "uiprefabs/";

	public AssetBundle asset = null;
	string prefabPrefix = string.Empty;
	string resPrefix = string.Empty;

	int luaReferencedCount = 0;
    private Dictionary<string,UnityEngine.Object> assetDic = null;

    private Dictionary<Texture,int> usedTexture = new Dictionary<Texture, int>();


	public AssetBundleWrapper(AssetBundle _asset,string path, bool isLoadAll = false){

		// For path "uiprefabs/bag.assetbundle", prefabPrefix becomes "bag/" and resPrefix becomes
		// "ui/bag/"; these prefixes build the dictionary keys in load-all mode.
		prefabPrefix = path.Replace (UI_PREFABS_URL, string.Empty).Replace (".assetbundle","/");
		resPrefix = path.Replace (ROOT_URL, "ui/").Replace (".assetbundle","/");
		if (!isLoadAll) {
			asset = _asset;
		} else {
            assetDic = new Dictionary<string, UnityEngine.Object>();
			UnityEngine.Object[] objs = _asset.LoadAllAssets();
			int len = objs.Length;
			// Transforms are keyed by bare name, GameObjects by prefabPrefix plus name, and
			// everything else by resPrefix plus name; a repeated key keeps the last object.
			for(int i = 0;i < len;i++)
            {
                UnityEngine.Object obj = objs[i];
				if( obj is Transform)
					assetDic[obj.name] = obj;
                else if(obj is GameObject)
					assetDic[prefabPrefix + obj.name] = obj;
				else if(isResource(obj.name))
					assetDic[resPrefix + obj.name] = obj;
				else
                    assetDic[resPrefix + obj.name] = obj;
            }

			// Unload(false) frees the bundle but keeps the objects just loaded, and asset stays
			// null so later calls go through assetDic.
			_asset.Unload(false);

		}
	}

    public void AddRef()
    {
        luaReferencedCount++;
    }

    /// <summary>
    /// 返回true代表引用计数为0
    /// </summary>
    /// <returns></returns>
    public bool CutRef()
    {
		// Returns true once the count reaches zero or below, e.g. after two AddRef calls the first
		// CutRef returns false and the second returns true.
		return (--luaReferencedCount) <= 0;
	}

	

	public void Unload(bool unLoadAllObjects) {

		if (asset != null) {
			asset.Unload(unLoadAllObjects);
		} else {
            if (assetDic == null) return;
			// In load-all mode each cached object is destroyed immediately, and passing true also
			// allows asset objects to be destroyed; a null dictionary returns early above.
			foreach(var it in assetDic.Values)
			{
                if (unLoadAllObjects)
                {
                    GameObject.DestroyImmediate(it,true);
                }
                else
                {
                    GameObject.DestroyImmediate(it);
                }
			}

			assetDic.Clear();
		}
	}

	public UnityEngine.Object  Load(string name) {
		
		if (asset != null) {
            var obj = asset.LoadAsset(name);
            // Each on-demand load is counted so DestroyUsedTexture can destroy the texture
            // afterwards.
            InsertTexture(obj);
            return obj;
		} else {

			if(assetDic.ContainsKey(name))
			{
				return assetDic[name] ;
			}
			return null;
		}
	

	}

	public UnityEngine.Object[] LoadAll(){
		if (asset != null) {
			UnityEngine.Object[] objs = asset.LoadAllAssets();
			string str = string.Empty;
			for (int i = 0; i < objs.Length; i++)
				str+=objs [i].name+" , ";
			Debug.Log (str);
			return objs;
		} else {
			return GetAllFromDic ().ToArray ();
		}
	}

	public List<UnityEngine.Object> GetAllFromDic()
	{
		var all = new List<UnityEngine.Object>();
		foreach(var it in assetDic.Values)
		{
			all.Add(it);
		}

		return all;
	}

    /// <summary>
    /// Sprites are counted under their underlying texture, so several sprites on one texture share
    /// one entry.
    /// </summary>
    void InsertTexture(UnityEngine.Object o)
    {
        if (isSprite(o))
        {
            Texture2D tex = (o as Sprite).texture;
            if (usedTexture.ContainsKey(tex))
            {
                usedTexture[tex]++;
            }
            else
            {
                usedTexture[tex] = 1;
            }

        }
        else if(isTexture(o))
        {
            Texture2D tex = (o as Texture2D);
            if (usedTexture.ContainsKey(tex))
            {
                usedTexture[tex]++;
            }
            else
            {
                usedTexture[tex] = 1;
            }
        }
    }

    public void DestroyUsedTexture()
    {
        // Every tracked texture is destroyed regardless of its count, with asset destruction
        // allowed, and then the table is emptied.
        foreach(Texture2D tex in usedTexture.Keys)
        {
            GameObject.DestroyImmediate(tex, true);
        }

        usedTexture.Clear();
    }

    bool isResource(string name)
    {
        return false;
    }

    bool isSprite(UnityEngine.Object o)
    {
        if (o is Sprite)
            return true;
        else
            return false;
    }
    bool isTexture(UnityEngine.Object o)
    {
        if (o is Texture2D)
            return true;
        else
            return false;
    }

	#region IDispose interface

	public void Dispose()
	{
	}

	#endregion
}
