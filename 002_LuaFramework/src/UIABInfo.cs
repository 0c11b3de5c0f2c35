/*
 * Indexes the contents of a Unity AssetBundle by name. The constructor parses the atlas XML named
 * by confgXml and loads every asset once. Sprites go into a flat name map and into sequence groups
 * keyed by the text before the first underscore, and texture records from the XML are kept by
 * name. Every getter returns null for an unknown name, and Dispose drops the bundle reference and
 * sets isDispose.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
/// <summary>
/// ab包内的资源管理结构
/// </summary>
public class UIABInfo : IDispose {
    private AssetBundle asset;
    private Dictionary<string, Sprite> allSprite = new Dictionary<string, Sprite>();
    private Dictionary<string, List<Sprite>> folder = new Dictionary<string, List<Sprite>>();
    private Dictionary<string, List<Sprite>> alphaFolder = new Dictionary<string, List<Sprite>>();
    private Dictionary<string, TextureInfo> texInfoDic = new Dictionary<string, TextureInfo>();
    private string confg = string.Empty;
    public bool isDispose = false;

    /// <summary>
    /// Indexing runs immediately, so the bundle must still be loaded and must contain the confgXml
    /// asset when this is constructed.
    /// </summary>
    public UIABInfo(AssetBundle ab, string confgXml) {
        asset = ab;
        var abName = asset.name;
        confg = confgXml;
        InitAssetBundle();
    }

    private void InitAssetBundle() {
        var temp = new Dictionary<string, AtlasInfo>();
        // The config asset's ToString text is what gets parsed; the atlas map filled into temp is
        // not kept and is cleared at the end.
        var texinfos = Utility.AnalyzeAtlasXml(asset.LoadAsset(confg).ToString(), temp);
        var objs = asset.LoadAllAssets();

        foreach (var obj in objs) {
            if (obj is Sprite) {
                var sprite = obj as Sprite;
                // A sprite whose name repeats overwrites the earlier entry, so the last one loaded
                // wins.
                allSprite[sprite.name] = sprite;
                // A two-part name like "btn_ok" joins folder "btn", and three or more parts like
                // "btn_ok_a" join alphaFolder "btn"; a name without an underscore is found only
                // through allSprite.
                var key = sprite.name.Split('_');
                if (key.Length > 2) {
                    if (!alphaFolder.ContainsKey(key[0])) {
                        alphaFolder[key[0]] = new List<Sprite>();
                    }
                    alphaFolder[key[0]].Add(sprite);
                }
                else if (key.Length > 1) {
                    if (!folder.ContainsKey(key[0])) {
                        folder[key[0]] = new List<Sprite>();
                    }
                    folder[key[0]].Add(sprite);
                }
            }
        }

        for (int i = 0; i < texinfos.Length; i++) {
            texInfoDic[texinfos[i].name] = texinfos[i];
        }

        objs = null;
        temp.Clear();
    }

    /// <summary>
    /// 获取单个art图片
    /// </summary>
    /// <param name="spriteName">Name of the sprite.</param>
    /// <returns>The sprite.</returns>
    public Sprite GetSprite(string spriteName) {
        if (allSprite.ContainsKey(spriteName)) {
            return allSprite[spriteName];
        }
        return null;
    }

    /// <summary>
    /// 获取单个alpha通道图片
    /// </summary>
    /// <returns>The alpha sprite.</returns>
    /// <param name="spriteName">Sprite name.</param>
    public Sprite GetAlphaSprite(string spriteName) {
        // Reads the same allSprite map as GetSprite, so both return the same sprite for a given
        // name.
        if (allSprite.ContainsKey(spriteName)) {
            return allSprite[spriteName];
        }
        return null;
    }


    /// <summary>
    /// 获取一个art序列的图片
    /// </summary>
    /// <returns>The folder.</returns>
    /// <param name="folderName">Folder name.</param>
    public Sprite[] GetFolder(string folderName) {
        if (folder.ContainsKey(folderName)) {
            // ToArray returns a fresh copy, so callers can change the array without altering the
            // stored group.
            return folder[folderName].ToArray();
        }
        return null;
    }

    /// <summary>
    /// 获取一个alpha通道的序列图片
    /// </summary>
    /// <returns>The alpha folder.</returns>
    public Sprite[] GetAlphaFolder(string folderName) {
        if (alphaFolder.ContainsKey(folderName)) {
            return alphaFolder[folderName].ToArray();
        }
        return null;
    }

    public TextureInfo GetTextureInfo(string texName) {
        if (texInfoDic.ContainsKey(texName)) {
            return texInfoDic[texName];
        }
        return null;
    }

    public void Dispose() {
        asset = null;
        folder.Clear();
        allSprite.Clear();
        isDispose = true;
    }
}
