/*
 * Hands out per-texture material copies for UI images and sprites. Each getter loads a material
 * asset from Resources by path, instantiates a copy on the first request for a texture, and caches
 * it in the dictionary for that kind, so later requests for the same texture get the same object.
 * The Set helpers pick a material from the sprite texture of an Image or SpriteRenderer and assign
 * it, often choosing by whether the texture name contains "etc". RecycleMaterial puts a material
 * back in the ETC cache, and DestroyMaterial destroys and forgets every cached copy for one
 * texture. SetAssets and Dispose hold and later unload one asset bundle.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class GamePool
{
    /// <summary>
    /// One cache per kind (ETC, colour ETC, HALF, grey, half-grey), each keyed by texture, so a
    /// getter only ever returns the kind it makes.
    /// </summary>
    private static Dictionary<Texture2D, Material> mtDic = new Dictionary<Texture2D, Material>();
    private static Dictionary<Texture2D, Material> mtColorDic = new Dictionary<Texture2D, Material>();
    private static Dictionary<Texture2D, Material> mtHalfDic = new Dictionary<Texture2D, Material>();
    private static Dictionary<Texture2D, Material> mtGrayDic = new Dictionary<Texture2D, Material>();
    private static Dictionary<Texture2D, Material> mtHalfGrayDic = new Dictionary<Texture2D, Material>();


    /// <summary>
    /// Set by SetAssets and unloaded by Dispose; the field keeps its value after unloading.
    /// </summary>
    static AssetBundle assetBundle;

    /// <summary>
    /// 第二alpha
    /// </summary>
    static Material halfMt;

    /// <summary>
    /// Built lazily with new Material from the UI-Default shader rather than copied from a material
    /// asset. It is never put in the texture caches, so DestroyMaterial does not touch it.
    /// </summary>
    static Material uiDefaultMt;


    /// <summary>
    /// 获取材质ETC1
    /// </summary>
    /// <returns>The eTC material.</returns>
    public static Material GetETCMaterial(Texture2D _alphaTexture)
    {
        // A cache hit returns the same instance handed out before, so a change one caller makes to
        // it shows on every image that uses this alpha texture.
        if (mtDic.ContainsKey(_alphaTexture))
        {
            return mtDic[_alphaTexture];
        }


        // GetMaterial returns the asset itself. Instantiating gives this texture its own copy, so
        // setting _AlphaTex below changes neither the shared asset nor the copies made for other
        // textures.
        Material mt = Object.Instantiate(GetMaterial("shader/UIETC"));
        mt.SetTexture("_AlphaTex", _alphaTexture);
        mtDic[_alphaTexture] = mt;
        return mt;
    }

    /// <summary>
    /// 获取材质ETC1
    /// </summary>
    /// <returns>The eTC material.</returns>
    public static Material GetColorETCMaterial(Texture2D _alphaTexture)
    {
        if (mtColorDic.ContainsKey(_alphaTexture))
        {
            return mtColorDic[_alphaTexture];
        }


        // Same flow as GetETCMaterial but with the ColorUIETC material and its own cache, so one
        // alpha texture can have an ETC copy and a colour ETC copy at once.
        Material mt = Object.Instantiate(GetMaterial("shader/ColorUIETC"));
        mt.SetTexture("_AlphaTex", _alphaTexture);
        mtColorDic[_alphaTexture] = mt;
        return mt;
    }

    /// <summary>
    /// 这种用作保留图像，但不显示
    /// </summary>
    /// <returns>The ba shader.</returns>
    public static Material GetBaShader(Texture2D halfTexture)
    {
        // Case-sensitive substring test on the texture name: "bg_etc" takes the HALF branch, while
        // "bg_ETC" or "bg" fall through to Sprites-Default.
        if (halfTexture.name.IndexOf("etc") != -1)
        {
            if (mtHalfDic.ContainsKey(halfTexture))
            {
                return mtHalfDic[halfTexture];
            }

            // Shares mtHalfDic with GetHalfMaterial(Texture2D), so both return the same copy for
            // one texture; halfMt also keeps the latest copy made by either method.
            Material mt = halfMt = Object.Instantiate(GetMaterial("shader/HALF"));
            mtHalfDic[halfTexture] = mt;
            return mt;
        }
        // The loaded asset is returned as it is, neither copied nor cached, so DestroyMaterial
        // never destroys it.
        return Resources.Load<Material>("shader/Sprites-Default");
    }

    /// <summary>
    /// 设置第二张图,用作遮罩
    ///     暂时用作黑白
    /// </summary>
    /// <returns>The half material.</returns>
    public static Material GetHalfMaterial(Texture2D halfTexture)
    {
        // Textures whose names lack "etc" get null here, not a fallback material, and the Sprite
        // and Image overloads pass that null on.
        if (halfTexture.name.IndexOf("etc") == -1)
        {
            return null;
        }
        if (mtHalfDic.ContainsKey(halfTexture))
        {
            return mtHalfDic[halfTexture];
        }

        Material mt = halfMt = Object.Instantiate(GetMaterial("shader/HALF"));
        mtHalfDic[halfTexture] = mt;
        return mt;
    }

    public static Material GetHalfMaterial()
    {
        // Returns the HALF asset itself rather than a per-texture copy, so any edit to it also
        // affects the asset that later copies are instantiated from.
        return GetMaterial("shader/HALF");
    }

    public static Material GetHalfMaterial(Sprite sprite)
    {
        if (sprite == null || sprite.texture == null)
        {
            return null;
        }
        return GetHalfMaterial(sprite.texture);
    }

    public static Material GetHalfMaterial(Image image)
    {
        if (image == null || image.sprite == null)
        {
            return null;
        }
        return GetHalfMaterial(image.sprite);
    }

    public static void SetHalfMaterial(SpriteRenderer sp)
    {
        if (sp == null || sp.sprite == null || sp.sprite.texture == null)
        {
            return;
        }
        Material mt = GetHalfMaterial(sp.sprite);
        // Skipping null keeps the renderer's current material for textures whose names lack "etc".
        if (mt != null)
        {
            sp.material = mt;
        }
    }

    public static void SetHalfMaterial(Image image)
    {
        if (image == null || image.sprite == null)
        {
            return;
        }
        Material mt = GetHalfMaterial(image.sprite);
        // Unlike the SpriteRenderer overload, this assigns null as well, so for a texture whose
        // name lacks "etc" the Image loses any custom material and draws with its default one.
        image.material = mt;
    }

    public static void SetUIDefaultMaterial(Image image)
    {
        if (image == null || image.sprite == null)
        {
            return;
        }
        // If the shader is missing, the image is reset to null and no shared material is made, so
        // the next call tries the load again.
        Shader shader = Resources.Load<Shader>("shader/UI-Default");
        if (shader != null)
        {
            // One material is made on the first call and shared by every later call.
            if (uiDefaultMt == null)
            {
                uiDefaultMt = new Material(shader);
            }
            image.material = uiDefaultMt;
        }
        else
        {
            image.material = null;
        }
    }
    #region 灰色shader
    public static Material GetHalfGrayMaterial(Texture2D halfTexture)
    {
        if (mtHalfGrayDic.ContainsKey(halfTexture))
        {
            return mtHalfGrayDic[halfTexture];
        }

        // No texture is set on this copy; the key only gives each texture its own instance.
        Material mt = Object.Instantiate(GetMaterial("shader/MyHalfShaderGray"));
        mtHalfGrayDic[halfTexture] = mt;
        return mt;
    }
    public static Material GetHalfGrayMaterial(Sprite sprite)
    {
        if (sprite == null || sprite.texture == null)
        {
            return null;
        }
        return GetHalfGrayMaterial(sprite.texture);
    }

    public static Material GetHalfGrayMaterial(Image image)
    {
        if (image == null || image.sprite == null)
        {
            return null;
        }
        return GetHalfGrayMaterial(image.sprite);
    }

    public static void SetHalfGrayMaterial(Image image)
    {
        if (image == null || image.sprite == null || image.sprite.texture == null)
        {
            return;
        }
        Texture2D texture = image.sprite.texture;
        // Only names containing "etc" get the half-grey material; every other name, with or
        // without "png", gets the plain grey one.
        if (texture.name.IndexOf("etc") != -1)
        {
            Material mt = GetHalfGrayMaterial(image.sprite);
            image.material = mt;
        }
        else if (texture.name.IndexOf("png") != -1)
        {
            image.material = GetGrayMaterial(image.sprite);
        }
        else
        {
            image.material = GetGrayMaterial(image.sprite);
        }
    }

    #endregion

    #region grayshader

    public static Material GetGrayMaterial(Texture2D texture)
    {
        if (mtGrayDic.ContainsKey(texture))
        {
            return mtGrayDic[texture];
        }

        // Same miss path as the half-grey getter, here copying the MyShaderGray asset into
        // mtGrayDic.
        Material mt = Object.Instantiate(GetMaterial("shader/MyShaderGray"));
        mtGrayDic[texture] = mt;
        return mt;
    }
    public static Material GetGrayMaterial(Sprite sprite)
    {
        if (sprite == null || sprite.texture == null)
        {
            return null;
        }
        return GetGrayMaterial(sprite.texture);
    }

    public static Material GetGrayMaterial(Image image)
    {
        if (image == null || image.sprite == null)
        {
            return null;
        }
        return GetGrayMaterial(image.sprite);
    }

    public static void SetGrayMaterial(Image image)
    {
        if (image == null || image.sprite == null)
        {
            return;
        }
        image.material = GetGrayMaterial(image.sprite);
    }

    #endregion





    /// <summary>
    /// 回收材质
    /// </summary>
    /// <param name="mt"></param>
    public static bool RecycleMaterial(Material mt)
    {
        if (mt != null)
        {
            // Only materials with a Texture2D in _AlphaTex are registered again, in the ETC cache,
            // and they replace any existing entry for that texture there.
            Texture2D _alphaTexture = mt.GetTexture("_AlphaTex") as Texture2D;
            if (_alphaTexture != null)
            {
                mtDic[_alphaTexture] = mt;
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// 释放
    /// </summary>
    /// <param name="texture"></param>
    /// <returns></returns>
    public static bool DestroyMaterial(Texture2D texture)
    {
        // A null texture skips every branch. The same texture is looked up in all five caches,
        // because one texture can have a copy in several of them.
        if (texture != null && mtDic.ContainsKey(texture))
        {
            Material mt = mtDic[texture];
            // The second argument allows destroying asset objects as well as instances. This
            // method always returns false. Each entry leaves its cache, so the getters make a new one.
            Object.DestroyImmediate(mt, true);
            mtDic.Remove(texture);
        }

        if (texture != null && mtColorDic.ContainsKey(texture))
        {
            Object.DestroyImmediate(mtColorDic[texture], true);
            mtColorDic.Remove(texture);
        }

        if (texture != null && mtHalfDic.ContainsKey(texture))
        {
            Object.DestroyImmediate(mtHalfDic[texture], true);
            mtHalfDic.Remove(texture);
        }

        if (texture != null && mtGrayDic.ContainsKey(texture))
        {
            Material mt = mtGrayDic[texture];
            Object.DestroyImmediate(mt, true);
            mtGrayDic.Remove(texture);
        }

        if (texture != null && mtHalfGrayDic.ContainsKey(texture))
        {
            Object.DestroyImmediate(mtHalfGrayDic[texture], true);
            mtHalfGrayDic.Remove(texture);
        }
        return false;
    }

    #region 设置连续播放的css条   var keys
    /// <summary>
    /// 设置连续播放的css条   var keys
    /// </summary>
    private static Dictionary<string, Queue<IDispose>> disDic = new Dictionary<string, Queue<IDispose>>();

    /// <summary>
    /// Takes the next pooled object for a type key. It returns null when the key is unknown or its
    /// queue is empty, and it never creates an object.
    /// </summary>
    private static IDispose GetInfo(string type)
    {
        if (disDic.ContainsKey(type))
        {
            Queue<IDispose> queue = disDic[type];
            if (queue.Count > 0)
            {
                return queue.Dequeue();
            }
        }
        return null;
    }
    #endregion



    public static void SetAssets(AssetBundle asset)
    {
        // LoadAllAssets loads every asset in the bundle now, and the bundle is kept so that
        // Dispose can unload it later.
        Object[] objectList = asset.LoadAllAssets();
        assetBundle = asset;
    }

    public static void Dispose()
    {
        if (assetBundle != null)
        {
            // Passing false unloads only the bundle's own data; assets already loaded from it,
            // such as those loaded in SetAssets, stay in memory.
            assetBundle.Unload(false);
        }
    }

    public static Material GetMaterial(string name)
    {
        // Resources.Load returns null for a missing path, and the getters pass that null to
        // Object.Instantiate, which throws, so each shader path must exist under a Resources
        // folder.
        return Resources.Load<Material>(name);
    }

    public static Shader GetShader(string name)
    {
        return Resources.Load<Shader>(name);
    }
}
