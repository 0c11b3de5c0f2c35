/*
 * Tests PanelManager, ABMgr and AssetBundleWrapper against asset bundles that WriteBundle writes
 * into the streaming or data folder. The end-to-end tests start a Lua main script whose
 * CtrlManager and BagCtrl stubs append every callback to a calls table. Calls drains that table as
 * one comma-joined string, so each assertion sees only events since the last read. The lower-level
 * tests set ABMgr's manifest directly and call AddAB, CutLuaRef and the wrapper's Load to check
 * reference counts, dependency walks and asset keys. The constructor resets ABMgr's static
 * singleton and PanelManager's static loading dictionary, so no state carries over between tests.
 */
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using LuaFramework;
using LuaInterface;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class PanelTests : TestScene
{
    const string Bag = "uiprefabs/bag.assetbundle", Common = "uiprefabs/common.assetbundle";
    /// <summary>
    /// The root starts with anchors 0,0 to 1,1 and sizeDelta -20,-20, giving non-zero offsets. The
    /// zero offsets asserted after opening therefore show that opening reset them.
    /// </summary>
    const string BagPrefab = ". RectTransform anchorMin=0,0 anchorMax=1,1 sizeDelta=-20,-20\nBtn Image\n";
    /// <summary>
    /// rec converts every argument with tostring, including nils counted by select('#'), and joins
    /// them with spaces into one calls entry.
    /// </summary>
    const string MainLua = @"calls = {}
function rec(...) local t = {} for i = 1, select('#', ...) do t[i] = tostring((select(i, ...))) end calls[#calls + 1] = table.concat(t, ' ') end
CtrlManager = { OpenPanelFinish = function(go) rec('open', go) end }
BagCtrl = { Awake = function(go) rec('awake', go) end, Start = function() rec('start') end, Show = function() rec('show') end, OnDestroy = function() rec('destroy') end }
function Main() pm = LuaFramework.PanelManager.New() end";
    LuaState lua;
    Transform center, baseLayer;

    public PanelTests()
    {
        // Clearing the private static _instance makes ABMgr.ins build a fresh manager, and the
        // static loading dictionary is emptied as well; both would otherwise survive from the
        // previous test.
        typeof(ABMgr).GetField("_instance", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
        ((System.Collections.IDictionary)typeof(PanelManager).GetField("_loadingQueue", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null)).Clear();
    }

    void StartFramework(string manifest)
    {
        // A null manifest writes no manifest bundle, which the failed-load test relies on.
        // Manifest text lists a bundle and then its dependencies after a colon.
        if (manifest != null) WriteBundle(Path.Combine(streaming, "Assets"), "AssetBundleManifest", manifest);
        WriteLua("Main.lua", MainLua);
        var canvas = new GameObject("Canvas", typeof(RectTransform));
        // Both layers exist before Lua starts, and each is tagged with its own name.
        baseLayer = Layer(canvas, "baseLayer");
        center = Layer(canvas, "centerLayer");
        lua = StartLua();
    }

    static Transform Layer(GameObject canvas, string tag)
    {
        var go = new GameObject(tag, typeof(RectTransform));
        go.tag = tag;
        go.transform.SetParent(canvas.transform);
        return go.transform;
    }

    /// <summary>
    /// Reads and clears the calls table in one Lua chunk, so back-to-back reads return only new
    /// events; `_ = Calls` simply discards the backlog.
    /// </summary>
    string Calls => (string)lua.DoString("local s = table.concat(calls, ',') calls = {} return s")[0];

    /// <summary>
    /// Without a condition, plays five frames at 1/60 s each. With a condition, fails if it is not
    /// met within 5 seconds.
    /// </summary>
    void Run(string code, System.Func<bool> until = null)
    {
        lua.DoString(code);
        if (until != null) Assert.True(PlayerLoop.RunUntil(until, 5f));
        else PlayerLoop.RunFrames(5, 1f / 60);
    }

    [Fact]
    public void CreatePanelLoadsTheBundleAndItsDependenciesAndOpensThePanel()
    {
        WriteBundle(Path.Combine(streaming, Bag), "BagCtrl.prefab", BagPrefab);
        WriteBundle(Path.Combine(streaming, Common), "icon.png", new byte[1]);
        // The manifest makes common a dependency of bag, so opening the bag panel must load common
        // too.
        StartFramework(Bag + ": " + Common);
        Run("pm:LoadManifest(function() rec('manifest') end)", () => ABMgr.ins.m_AssetBundleManifest != null);
        Run("pm:CreatePanel('bag/BagCtrl', function(go, again) rec('fn', go, again) end)", () => center.Find("BagCtrl") != null);
        // One more frame lets BagCtrl.Start run after the panel appears.
        PlayerLoop.RunFrame(1f / 60);
        var rect = (RectTransform)center.Find("BagCtrl");
        Assert.Equal(Vector2.zero, rect.offsetMin);
        Assert.Equal(Vector2.zero, rect.offsetMax);
        Assert.True(ABMgr.ins.IsInAbList(Bag));
        Assert.NotNull(ABMgr.ins.GetAB(Common));
        // Expected order: manifest callback, OpenPanelFinish, Awake, the caller's callback with
        // again nil for a first open, then Start.
        Assert.Equal("manifest,open BagCtrl (UnityEngine.GameObject),awake BagCtrl (UnityEngine.GameObject),fn BagCtrl (UnityEngine.GameObject) nil,start", Calls);
    }

    [Fact]
    public void LoadManifestCallsBackAlsoWhenTheLoadFails()
    {
        StartFramework(null);
        Run("pm:LoadManifest(function() rec('manifest') end)");
        Assert.Equal("manifest", Calls);
        // The callback still fired even though the log shows '(5/5)' and the manifest stayed null.
        Assert.Contains("(5/5)", Log);
        Assert.Null(ABMgr.ins.m_AssetBundleManifest);
    }

    [Fact]
    public void RepeatRequestsShareOneLoadAndAnOpenPanelComesToTheFront()
    {
        WriteBundle(Path.Combine(streaming, Bag), "BagCtrl.prefab", BagPrefab);
        WriteBundle(Path.Combine(streaming, "uiprefabs/shop.assetbundle"), "ShopCtrl.prefab", ". Image");
        StartFramework("");
        Run("pm:LoadManifest()", () => ABMgr.ins.m_AssetBundleManifest != null);
        // Two Lua requests in the same frame create one panel, and only the second callback is
        // recorded.
        Run("pm:CreatePanel('bag/BagCtrl', function(go) rec('first') end) pm:CreatePanel('bag/BagCtrl', function(go) rec('second') end)");
        Assert.Equal("open BagCtrl (UnityEngine.GameObject),awake BagCtrl (UnityEngine.GameObject),second,start", Calls);
        var pm = (PanelManager)lua.DoString("return pm")[0];
        LuaFunction cb = lua.GetFunction("rec");
        // These C# calls pass null and false as the last two arguments, and unlike the Lua pair
        // they produce two ShopCtrl instances.
        pm.CreatePanel("shop/ShopCtrl", cb, null, false);
        pm.CreatePanel("shop/ShopCtrl", cb, null, false);
        PlayerLoop.RunFrames(5, 1f / 60);
        Assert.Equal(new[] { "BagCtrl", "ShopCtrl", "ShopCtrl" }, Children(center));
        _ = Calls;
        // Reopening an existing panel moves it to the last sibling position. It records show
        // instead of awake or start and passes again as true.
        Run("pm:CreatePanel('bag/BagCtrl', function(go, again) rec('fn', go, again) end)");
        Assert.Equal(new[] { "ShopCtrl", "ShopCtrl", "BagCtrl" }, Children(center));
        Assert.Equal("show,fn BagCtrl (UnityEngine.GameObject) true", Calls);
    }

    static string[] Children(Transform t)
    {
        var names = new List<string>();
        foreach (Transform c in t) names.Add(c.name);
        return names.ToArray();
    }

    [Fact]
    public void MainUiGoesUnderBaseLayerAndClosePanelCutsOnlyTheBundleItsRequestLoaded()
    {
        const string Shop = "uiprefabs/shop.assetbundle";
        WriteBundle(Path.Combine(streaming, Bag), "BagCtrl.prefab", BagPrefab);
        WriteBundle(Path.Combine(streaming, Shop), "ShopCtrl.prefab", ". Image");
        WriteBundle(Path.Combine(streaming, Common), "icon.png", new byte[1]);
        WriteBundle(Path.Combine(streaming, "uiprefabs/mainui.assetbundle"), "MainUICtrl.prefab", ". Image");
        StartFramework(Shop + ": " + Common);
        Run("pm:LoadManifest()", () => ABMgr.ins.m_AssetBundleManifest != null);
        Run("pm:CreatePanel('mainui/MainUICtrl')", () => baseLayer.Find("MainUICtrl") != null);
        // A repeat MainUICtrl request must not add a second child under baseLayer.
        Run("pm:CreatePanel('mainui/MainUICtrl')");
        Assert.Equal(1, baseLayer.childCount);
        // Loads bag ahead of CreatePanel, so the bag request below finds it already loaded.
        Run("pm:LoadAbToCache('bag/BagCtrl')", () => ABMgr.ins.GetAB(Bag) != null);
        Run("pm:CreatePanel('bag/BagCtrl') pm:CreatePanel('shop/ShopCtrl')", () => center.Find("ShopCtrl") != null);
        _ = Calls;
        // Closing shop unloads shop and its dependency common, but bag, loaded through
        // LoadAbToCache, stays. The repeat ClosePanel('Shop') must change nothing further.
        Run("pm:ClosePanel('Bag') pm:ClosePanel('Shop')");
        Run("pm:ClosePanel('Shop')");
        Assert.Equal(0, center.childCount);
        // Only BagCtrl has a Lua OnDestroy stub, so a single 'destroy' means it ran once.
        Assert.Equal("destroy", Calls);
        Assert.NotNull(ABMgr.ins.GetAB(Bag));
        Assert.Null(ABMgr.ins.GetAB(Shop));
        Assert.Null(ABMgr.ins.GetAB(Common));
    }

    [Fact]
    public void CachedBundleGivesPrefabsIconsAndFonts()
    {
        WriteBundle(Path.Combine(streaming, Bag), "Item.prefab", ". Image RectTransform localScale=2,2,2", "icon.png", new byte[1]);
        WriteBundle(Path.Combine(streaming, "fonts.assetbundle"), "round.ttf", new byte[1]);
        StartFramework(Bag + ": fonts.assetbundle");
        Run("pm:LoadManifest()", () => ABMgr.ins.m_AssetBundleManifest != null);
        Run("pm:LoadAbToCache('bag/Item')", () => ABMgr.ins.GetAB("fonts.assetbundle") != null);
        var pm = (PanelManager)lua.DoString("return pm")[0];
        // With no parent, the instance keeps the prefab's 2,2,2 scale and stays at the root.
        // Parented under center, its scale becomes one.
        GameObject free = pm.LoadPrefab("bag/Item"), child = pm.LoadPrefab("bag/Item", center);
        Assert.Equal(new Vector3(2, 2, 2), free.transform.localScale);
        Assert.Equal(Vector3.one, child.transform.localScale);
        Assert.Equal("Item", free.name);
        Assert.Null(free.transform.parent);
        Assert.Same(center, child.transform.parent);
        var image = new GameObject("i").AddComponent<Image>();
        Assert.True(pm.SetModuleIcon(image, "bag", "icon"));
        // A missing sprite returns false and keeps the sprite already set.
        Assert.False(pm.SetModuleIcon(image, "bag", "nothing"));
        Assert.Equal("icon", image.sprite.name);
        // A null name returns false and hides the Image.
        Assert.False(pm.SetModuleIcon(image, "bag", null));
        Assert.False(image.gameObject.activeSelf);
        var text = new GameObject("t").AddComponent<Text>();
        Assert.True(pm.SetFont(text, "round"));
        Assert.Equal("round", text.font.name);
        // A missing font returns false and leaves the previous font in place.
        Assert.False(pm.SetFont(text, "none"));
        Assert.Equal("round", text.font.name);
    }

    /// <summary>
    /// Writes a bundle file and loads it directly, outside ABMgr.
    /// </summary>
    static AssetBundle Bundle(string path, params object[] entries)
    {
        WriteBundle(path, entries);
        return AssetBundle.LoadFromFile(path);
    }

    AssetBundleManifest Manifest(string text)
    {
        return (AssetBundleManifest)Bundle(Path.Combine(dataDir, "m"), "AssetBundleManifest", text).LoadAsset("AssetBundleManifest");
    }

    /// <summary>
    /// Gives each bundle one x.txt asset when no entries are passed.
    /// </summary>
    AssetBundle Ab(string name, params object[] entries)
    {
        return Bundle(Path.Combine(dataDir, name), entries.Length > 0 ? entries : new object[] { "x.txt", "x" });
    }

    [Fact]
    public void AbMgrCountsReferencesWithDependenciesAndUnloadsAtZero()
    {
        ABMgr m = ABMgr.ins;
        // Here a depends on b. Because a is added twice, the first CutLuaRef leaves it loaded and
        // the second unloads it. b stays loaded until its own CutLuaRef.
        m.m_AssetBundleManifest = Manifest("a: b");
        m.AddAB("b", Ab("b"));
        m.AddAB("a", Ab("a"));
        m.AddAB("a", Ab("a2"));
        m.CutLuaRef("a");
        Assert.NotNull(m.GetAB("a"));
        m.CutLuaRef("a");
        Assert.Null(m.GetAB("a"));
        Assert.NotNull(m.GetAB("b"));
        m.CutLuaRef("b");
        Assert.Null(m.GetAB("b"));
    }

    [Fact]
    public void IsInAbListFollowsDependencyCycles()
    {
        ABMgr m = ABMgr.ins;
        // a and b depend on each other, and b also on c. IsInAbList is false while c is missing
        // and true for both once c is added, so the cycle has to end.
        m.m_AssetBundleManifest = Manifest("a: b\nb: a c");
        m.AddAB("a", Ab("a"));
        m.AddAB("b", Ab("b"));
        Assert.False(m.IsInAbList("a"));
        m.AddAB("c", Ab("c"));
        Assert.True(m.IsInAbList("a"));
        Assert.True(m.IsInAbList("b"));
    }

    [Fact]
    public void LoadPrefabCachesOnlyRegisteredNamesAndCacheBundlesAreRemoved()
    {
        ABMgr m = ABMgr.ins;
        m.m_AssetBundleManifest = Manifest("");
        // Passing false, true for p makes RemoveCacheResPath drop p while q, added without them,
        // stays.
        m.AddAB("p", Ab("p", "hero.prefab", ".", "other.prefab", "."), false, true);
        m.AddAB("q", Ab("q"));
        // Registering hero makes LoadPrefab keep its result. After p is removed, hero still
        // returns the same object, while other, never registered, returns null.
        m.SetAddCacheDic("prefabs/uiprefabs/hero");
        Object hero = m.LoadPrefab("p", "hero");
        Assert.NotNull(m.LoadPrefab("p", "other"));
        m.RemoveCacheResPath();
        Assert.Null(m.GetAB("p"));
        Assert.NotNull(m.GetAB("q"));
        Assert.Same(hero, m.LoadPrefab("p", "hero"));
        Assert.Null(m.LoadPrefab("p", "other"));
    }

    [Fact]
    public void LoadAllModeKeysAssetsByPrefix()
    {
        AssetBundle ab = Ab("bag", "BagCtrl.prefab", ".", "cfg.txt", "x", "icon.png", new byte[1]);
        // In load-all mode, the prefab is keyed as bag/ plus its name, and the text and sprite as
        // ui/bag/ plus theirs. Bare names return null, and after Unload(false) the keys are gone.
        var w = new AssetBundleWrapper(ab, Bag, true);
        Assert.Equal("BagCtrl", w.Load("bag/BagCtrl").name);
        Assert.IsType<TextAsset>(w.Load("ui/bag/cfg"));
        Assert.IsType<Sprite>(w.Load("ui/bag/icon"));
        Assert.Null(w.Load("BagCtrl"));
        Assert.Null(w.Load("cfg"));
        Assert.Equal(3, w.LoadAll().Length);
        w.Unload(false);
        Assert.Null(w.Load("bag/BagCtrl"));
    }

    [Fact]
    public void DestroyUsedTextureDestroysTheTexturesLoadedThroughTheWrapper()
    {
        AssetBundle ab = Ab("bag", "icon.png", new byte[1], "bg.png", new byte[1]);
        var w = new AssetBundleWrapper(ab, Bag);
        // bg is loaded straight from the AssetBundle, not through the wrapper, so
        // DestroyUsedTexture must leave it alive. icon's texture, loaded through Load (twice),
        // must be destroyed.
        Object icon = ((Sprite)w.Load("icon")).texture, bg = ab.LoadAsset<Texture2D>("bg");
        w.Load("icon");
        w.DestroyUsedTexture();
        // Unity's == null also reports a destroyed object, which Assert.Null would not detect.
        Assert.True(icon == null);
        Assert.False(bg == null);
    }
}
