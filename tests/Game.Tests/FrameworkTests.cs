/*
 * Checks the Lua framework that StartFramework boots by adding Main to a GameManager object and
 * running one frame. It covers the managers registered in AppFacade, how Main.lua is found on disk
 * or in bundles, and how C# reaches Lua through Util.CallMethod, LuaBehaviour, messages and
 * FixedUpdate. Other tests run Lua chunks against the wrapped C# classes to check their values and
 * error texts, then cover scene switching through SManager and the Reporter log. The LuaState read
 * after start-up is kept in lua and used by every Lua call, and Lua numbers come back as double.
 */
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using DragonBones;
using LuaFramework;
using LuaInterface;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class FrameworkTests : TestScene
{
    private LuaState lua;

    /// <summary>
    /// A non-null main replaces Main.lua with a Main that counts its calls in mainCalls; null keeps
    /// the script already in the Lua folder. lua stays null when start-up registered no Lua
    /// manager.
    /// </summary>
    private GameObject StartFramework(string main = null)
    {
        if (main != null)
        {
            WriteLua("Main.lua", main + "\nfunction Main() mainCalls = (mainCalls or 0) + 1 end");
        }
        var gm = new GameObject("GameManager");
        gm.AddComponent<Main>();
        // The framework starts during this frame, and the managers and Lua state exist only after
        // it.
        PlayerLoop.RunFrame();
        LuaManager manager = AppFacade.Instance.GetManager<LuaManager>(ManagerName.Lua);
        lua = manager != null ? manager.lua : null;
        return gm;
    }

    private object[] Lua(string chunk)
    {
        return lua.DoString(chunk);
    }

    [Fact]
    public void StartUpAddsEachManagerOnceAndRunsMainOnce()
    {
        // An empty main gives a Main.lua holding only the counting Main.
        GameObject gm = StartFramework("");
        Assert.NotNull(gm.GetComponent<AppView>());
        Assert.NotNull(gm.GetComponent<TimerManager>());
        Assert.NotNull(gm.GetComponent<CoroutineManager>());
        Assert.NotNull(gm.GetComponent<GameNetManager>());
        Assert.Same(gm.GetComponent<SDKManager>(), AppFacade.Instance.GetManager<SDKManager>(ManagerName.Sdk));
        Assert.Same(gm.GetComponent<LuaManager>(), AppFacade.Instance.GetManager<LuaManager>(ManagerName.Lua));
        Assert.Same(gm.GetComponent<SoundManager>(), AppFacade.Instance.GetManager<SoundManager>(ManagerName.Sound));
        Assert.Same(gm.GetComponent<ThreadManager>(), AppFacade.Instance.GetManager<ThreadManager>(ManagerName.Thread));
        Assert.Same(gm.GetComponent<ObjectPoolManager>(), AppFacade.Instance.GetManager<ObjectPoolManager>(ManagerName.ObjectPool));
        Assert.Same(gm.GetComponent<GameManager>(), AppFacade.Instance.GetManager<GameManager>(ManagerName.Game));

        // The EditParticle preview starts after the framework is already up. It adds no second
        // LuaManager or AppView and does not run Main again, so mainCalls stays 1.
        new GameObject("Editor").AddComponent<EditParticle>();
        PlayerLoop.RunFrame();
        Assert.Single(gm.GetComponents<LuaManager>());
        Assert.Single(gm.GetComponents<AppView>());
        Assert.Equal(1.0, Lua("return mainCalls")[0]);
    }

    [Fact]
    public void StartUpStopsWithoutTheLuaFolder()
    {
        // Without the Lua folder, start-up stops before adding the view or the Lua manager and
        // logs why.
        Directory.Delete(Path.Combine(streaming, "Lua"), true);
        GameObject gm = StartFramework();
        Assert.Null(gm.GetComponent<AppView>());
        Assert.Null(gm.GetComponent<LuaManager>());
        Assert.Null(AppFacade.Instance.GetManager<LuaManager>(ManagerName.Lua));
        Assert.Contains("Lua folder not found", Log);
    }

    [Fact]
    public void CallMethodReachesModuleFunctionsWithTheirArguments()
    {
        Directory.CreateDirectory(Path.Combine(streaming, "Lua", "ui"));
        WriteLua("ui/Mod.lua", "Mod = { loaded = 'yes' }");
        StartFramework("require 'ui.Mod'\nM = {}\nfunction M.f(...) args = { ... } end");
        var go = new GameObject("Arg");
        // The arguments reach M.f in order: the float 2.5 arrives as a Lua number and the
        // GameObject as the same instance. Mod.loaded shows that require 'ui.Mod' loaded
        // ui/Mod.lua.
        Util.CallMethod("M", "f", go, 2.5f, "s", true);
        object[] r = Lua("return args[1], args[2], args[3], args[4], Mod.loaded");
        Assert.Same(go, r[0]);
        Assert.Equal(2.5, r[1]);
        Assert.Equal("s", r[2]);
        Assert.Equal(true, r[3]);
        Assert.Equal("yes", r[4]);
        // An unknown table or function gives null without logging an error.
        Assert.Null(Util.CallMethod("Nope", "f"));
        Assert.Null(Util.CallMethod("M", "nope"));
        Assert.DoesNotContain("Error", Log);
    }

    [Fact]
    public void BundleModeReadsMainAndRequiredModulesFromAddedBundles()
    {
        // LuaBundleMode is static, so finally restores it for the tests that follow.
        AppConst.LuaBundleMode = true;
        try
        {
            Directory.Delete(Path.Combine(streaming, "Lua"));
            // With the Lua folder gone, Main.lua comes from lua/lua.unity3d and the required
            // module x from lua/x.unity3d.
            WriteBundle(Path.Combine(streaming, "lua", "lua.unity3d"), "Main.lua", "require 'x'\nfunction Main() mainRan = X end");
            WriteBundle(Path.Combine(streaming, "lua", "x.unity3d"), "x.lua", "X = 'from x'");
            StartFramework();
            Assert.Equal("from x", Lua("return mainRan")[0]);
        }
        finally
        {
            AppConst.LuaBundleMode = false;
        }
    }

    [Fact]
    public void LuaBehaviourCallsTheTableNamedAfterItsObject()
    {
        // Each Panel function records its own name and keeps any argument as awakeGo; the table is
        // named like the object.
        StartFramework("Panel = {}\ncalls = {}\nfor _, n in ipairs({ 'Awake', 'Start', 'OnClick', 'Show', 'OnDestroy' }) do Panel[n] = function(a) calls[#calls + 1] = n; if a then awakeGo = a end end end");
        var go = new GameObject("Panel");
        var behaviour = go.AddComponent<LuaBehaviour>();
        PlayerLoop.RunFrame();
        // OnClick is non-public and reached by reflection, while Show is public.
        typeof(LuaBehaviour).GetMethod("OnClick", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(behaviour, null);
        behaviour.Show();
        Object.Destroy(go);
        PlayerLoop.RunFrame();
        Assert.Equal("Awake Start OnClick Show OnDestroy", Lua("return table.concat(calls, ' ')")[0]);
        // The argument passed to the Lua functions is the behaviour's own GameObject.
        Assert.Same(go, Lua("return awakeGo")[0]);
    }

    [Fact]
    public void FixUpdateManagerForwardsEveryFrame()
    {
        // Five frames add exactly five to the counter, so FixedUpdate is forwarded once per frame.
        StartFramework("LuaTimerManager = { n = 0 }\nfunction LuaTimerManager.FixedUpdate() LuaTimerManager.n = LuaTimerManager.n + 1 end");
        double before = (double)Lua("return LuaTimerManager.n")[0];
        PlayerLoop.RunFrames(5);
        Assert.Equal(before + 5, Lua("return LuaTimerManager.n")[0]);
    }

    [Fact]
    public void SocketMessagesReachNetworkOnSocket()
    {
        StartFramework("Network = {}\nfunction Network.OnSocket(cmd, buf) got = { cmd, buf } end");
        var buffer = new ByteBuffer(new byte[] { 1, 2 });
        // The pair's key becomes the command, 7, and its value the buffer, passed as the same
        // object.
        AppFacade.Instance.SendMessageCommand(NotiConst.DISPATCH_MESSAGE, new KeyValuePair<int, ByteBuffer>(7, buffer));
        // The chunk clears got after reading it, so the null message below is shown to call
        // nothing.
        object[] r = Lua("local g = got; got = nil; return g[1], g[2]");
        Assert.Equal(7.0, r[0]);
        Assert.Same(buffer, r[1]);
        AppFacade.Instance.SendMessageCommand(NotiConst.DISPATCH_MESSAGE, null);
        Assert.Null(Lua("return got")[0]);
    }

    [Fact]
    public void WrapsServePanelsSocketsAndDragonBonesToLua()
    {
        // Bag counts its Show calls; the Bag object under the Layer tagged centerLayer carries a
        // LuaBehaviour.
        StartFramework("Bag = { shows = 0 }\nfunction Bag.Show() Bag.shows = Bag.shows + 1 end");
        var layer = new GameObject("Layer");
        layer.tag = "centerLayer";
        var bag = new GameObject("Bag");
        bag.transform.SetParent(layer.transform);
        bag.AddComponent<LuaBehaviour>();
        var json = new TextAsset("{\"name\":\"hero\",\"armature\":[{\"name\":\"hero\"}]}");
        // Makes the Transform and the TextAsset the Lua globals parent and json.
        Set("parent, json", layer.transform, json);
        // Each of the four CreatePanel forms calls Bag.Show, so shows ends at 4. Three of them
        // pass cb, which gets a true second argument each time, so again ends at 3. GetIPType on
        // ::1 gives InterNetworkV6.
        object[] r = Lua(@"pm = LuaFramework.PanelManager.New()
            local again = 0
            local function cb(go, yes) if yes then again = again + 1 end end
            pm:CreatePanel('ui/Bag')
            pm:CreatePanel('ui/Bag', cb)
            pm:CreatePanel('ui/Bag', cb, parent)
            pm:CreatePanel('ui/Bag', cb, parent, true)
            net = GameNet.New()
            net.isSending = true
            net.connectedCall = function(ok) connected = ok end
            local ip, family = GameNet.GetIPType('::1', '80', nil, nil)
            net.mAddressFamily = family
            d = DragonBones.UnityDragonBonesData.New()
            d.dataName = 'hero'
            d.dragonBonesJSON = json
            d.textureAtlas = {}
            return pm:GetABName('mainui/MainUICtrl'), pm:GetAssetName('mainui/MainUICtrl'), Bag.shows, again,
                net:IsConnected(), net.isSending, ip, net.mAddressFamily, d.dataName, d.dragonBonesJSON == json,
                d == DragonBones.UnityDragonBonesData.New(), tostring(d), net.connectedCall ~= nil, d.textureAtlas");
        // r[..11] takes the first 11 results. d == New() is false, so each New builds a separate
        // object.
        Assert.Equal(new object[] { "uiprefabs/mainui.assetbundle", "MainUICtrl", 4.0, 3.0, false, true, "::1",
            System.Net.Sockets.AddressFamily.InterNetworkV6, "hero", true, false }, r[..11]);
        var net = (GameNet)Lua("return net")[0];
        var d = (UnityDragonBonesData)Lua("return d")[0];
        // tostring in Lua gives the object's ToString.
        Assert.Equal(d.ToString(), r[11]);
        Assert.Empty(d.textureAtlas);
        Assert.Same(d.textureAtlas, r[13]);
        Assert.Equal(true, r[12]);
        // The Lua function stored in connectedCall can be called from C#, and it sets the Lua
        // global connected.
        net.connectedCall(true);
        Assert.Equal(true, Lua("return connected")[0]);
        // RemoveFromFactory removes the hero data both with no argument and with false; the data
        // is loaded again before each form.
        foreach (string remove in new[] { "d:RemoveFromFactory()", "d:RemoveFromFactory(false)" })
        {
            UnityFactory.factory.LoadData(d);
            Assert.NotNull(UnityFactory.factory.BuildArmature("hero"));
            Lua(remove);
            Assert.Null(UnityFactory.factory.BuildArmature("hero"));
        }
    }

    [Fact]
    public void WrongCallsFromLuaRaiseTheWrapsErrorsAndTheProgramGoesOn()
    {
        // Bad.f calls GameNet.New with an argument it rejects, so a call that fails inside
        // CallMethod can be checked.
        StartFramework("Bad = {}\nfunction Bad.f() GameNet.New(1) end");
        // e runs each function under pcall and records 'ok' or the error text. The rawget lines
        // take a property getter or setter from a type's .get or .set table and call it with nil
        // as the object.
        object[] r = Lua(@"local pm, net = LuaFramework.PanelManager.New(), GameNet.New()
            local d = DragonBones.UnityDragonBonesData.New()
            local errs = {}
            local function e(f, ...) local ok, m = pcall(f, ...); errs[#errs + 1] = ok and 'ok' or m end
            e(pm.GetABName, pm)
            e(pm.CreatePanel, pm)
            e(LuaFramework.PanelManager.New, 1)
            e(GameNet.New, 1)
            e(GameNet.GetIPType, '::1', '80')
            e(rawget(GameNet, '.get').isSending, nil)
            e(rawget(GameNet, '.set').connectedCall, nil, print)
            e(DragonBones.UnityDragonBonesData.New, 1)
            e(d.RemoveFromFactory, d, true, 1)
            e(rawget(DragonBones.UnityDragonBonesData, '.set').dataName, nil, 'x')
            return table.unpack(errs)");
        Assert.Equal(new object[] {
            "no overload for method takes '1' arguments",
            "invalid arguments to method: LuaFramework.PanelManager.CreatePanel",
            "invalid arguments to ctor method: LuaFramework.PanelManager.New",
            "invalid arguments to ctor method: GameNet.New",
            "no overload for method takes '2' arguments",
            "attempt to index isSending on a nil value",
            "attempt to index connectedCall on a nil value",
            "invalid arguments to ctor method: DragonBones.UnityDragonBonesData.New",
            "invalid arguments to method: DragonBones.UnityDragonBonesData.RemoveFromFactory",
            "attempt to index dataName on a nil value" }, r);
        // The failing Lua call returns null and logs the error, and the state stays usable: Main
        // still ran only once.
        Assert.Null(Util.CallMethod("Bad", "f"));
        Assert.Contains("invalid arguments to ctor method: GameNet.New", Log);
        Assert.Equal(1.0, Lua("return mainCalls")[0]);
    }

    [Fact]
    public void SwitchSceneKeepsTheFrameworkAndRaisesTheLuaFunction()
    {
        StartFramework("function OnScene(s) scene = s end\nM = { Ask = function() return 'here' end }");
        // OnScene receives the Scene after each switch.
        SManager.Ins.Init(lua.GetFunction("OnScene"));
        SManager.Ins.SwitchScene("main");
        PlayerLoop.RunFrame();
        Assert.Equal("main", SManager.Ins.GetSceneName());
        Assert.Equal("main", ((Scene)Lua("return scene")[0]).name);
        // isGameStart is private and read by reflection; the first switch sets it.
        Assert.True((bool)typeof(SManager).GetField("isGameStart", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(SManager.Ins));
        // The async load waits for SetallowSceneActivation: a frame later it is not done and the
        // scene is still main.
        SManager.Ins.SwitchSceneAsync("fight");
        PlayerLoop.RunFrame();
        Assert.False(SManager.Ins.asopen.isDone);
        Assert.Equal("main", SManager.Ins.GetSceneName());
        SManager.Ins.SetallowSceneActivation();
        PlayerLoop.RunFrame();
        Assert.True(SManager.Ins.asopen.isDone);
        Assert.Equal("fight", ((Scene)Lua("return scene")[0]).name);
        // Lua still answers after both switches, so the framework lived through them.
        Assert.Equal("here", Util.CallMethod("M", "Ask")[0]);
    }

    [Fact]
    public void ReporterGuiDrawsTheGameLogOnTheNextOnGui()
    {
        var go = new GameObject("Reporter");
        var reporter = go.AddComponent<Reporter>();
        go.AddComponent<ReporterGUI>();
        // A log line shows in the Reporter output on the frame after it is logged, prefixed with
        // [Reporter]; errors also carry Error:.
        Debug.Log("first");
        PlayerLoop.RunFrame();
        Assert.Contains("[Reporter] first", Log);
        Debug.LogError("second");
        PlayerLoop.RunFrame();
        Assert.Contains("[Reporter] Error: second", Log);
        // A disabled reporter writes nothing.
        reporter.enabled = false;
        Debug.Log("third");
        PlayerLoop.RunFrame();
        Assert.DoesNotContain("[Reporter] third", Log);
    }

    /// <summary>
    /// Builds a Lua function that assigns its varargs to the listed globals, then calls it:
    /// Set("parent, json", a, b) runs parent, json = a, b.
    /// </summary>
    private void Set(string names, params object[] values)
    {
        ((LuaFunction)Lua("return function(...) " + names + " = ... end")[0]).Call(values);
    }
}
