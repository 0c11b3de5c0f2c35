/*
 * Runs the launcher through Program.BuildScene against a local StaticFileServer. The server hands
 * out servers.json, update files and DLL files from the www folder, while app.json and channel are
 * written into the streaming folder. Boot drives start-up until the channel is read and captures
 * in args the Hashtable that gameInit receives. The tests then check the server list, alerts, DLL
 * loading, updates, logins and the BuyBox process. Static state crosses tests, so the constructor
 * clears LogicInitManager.calls and Dispose resets DllLoader.logicAssembly.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Text;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

/// <summary>Stands for the downloaded logic DLL's entry class.</summary>
public class LogicInitManager
{
    /// <summary>
    /// DllLoader.InvokeAssembly reaches this class by type name, the static ins and a method name.
    /// Each call is recorded in calls: Init by its Hashtable and ChangePlatform as
    /// "platform/account".
    /// </summary>
    public static LogicInitManager ins { get; } = new LogicInitManager();
    public static List<object> calls = new List<object>();
    public void Init(Hashtable args) { calls.Add(args); }
    public void ChangePlatform(string platform, string account) { calls.Add(platform + "/" + account); }
}

public class LauncherTests : TestScene
{
    /// <summary>
    /// Folder the server hands out; a file placed here is reachable under server.Url.
    /// </summary>
    private readonly string www;
    private readonly WebServer.StaticFileServer server;
    /// <summary>
    /// Hashtable passed to gameInit; it stays null while the launcher has not reached game start.
    /// </summary>
    private Hashtable args;
    /// <summary>
    /// Process id written by the BuyBox launch script; Dispose kills that process if it was set.
    /// </summary>
    private int buyBoxPid;

    public LauncherTests()
    {
        www = Path.Combine(dataDir, "www");
        Directory.CreateDirectory(www);
        // Each test gets its own server on a free loopback port.
        server = new WebServer.StaticFileServer(www);
        LogicInitManager.calls.Clear();
    }

    public override void Dispose()
    {
        // Errors are ignored because the process may already have ended.
        if (buyBoxPid != 0) { try { Process.GetProcessById(buyBoxPid).Kill(); } catch (Exception) { } }
        // logicAssembly is static and would otherwise carry into the next test.
        DllLoader.logicAssembly = null;
        server.Dispose();
        base.Dispose();
    }

    /// <summary>
    /// top adds top-level fields to app.json, and app adds fields inside its app object, starting
    /// with a comma. The URLs point at this test's server; surl, for example, is server.Url plus
    /// servers.json.
    /// </summary>
    private void Boot(string top = "\"platform\":\"pc\"", string app = "", RuntimePlatform rp = RuntimePlatform.WindowsPlayer, Action beforeInterim = null)
    {
        // The server fields are strings, and the launcher turns id, status and port into ints.
        File.WriteAllText(Path.Combine(www, "servers.json"), "[{\"id\":\"3\",\"name\":\"S\",\"status\":\"1\",\"ip\":\"127.0.0.1\",\"port\":\"9001\"}]");
        File.WriteAllText(Path.Combine(streaming, "app.json"), "{" + top + ",\"version\":\"1.0.0\",\"accountName\":\"tester\",\"app\":{\"surl\":\"" +
            server.Url + "servers.json\",\"uurl\":\"" + server.Url + "\",\"zurl\":\"z/\",\"version\":\"1.0.1\",\"update_file_size\":\"12345\"" + app + "}}");
        // The spaces and newline around the channel are trimmed, so args holds channel "ch".
        File.WriteAllText(Path.Combine(streaming, "channel"), " ch \n");
        // The platform is set before the scene is built.
        Application.platform = rp;
        Program.BuildScene();
        var panel = new GameObject("panel");
        panel.transform.SetParent(GameObject.Find("Canvas").transform);
        // Adds an inactive panel/LoginPanel under the Canvas, which logins show and logouts hide.
        new GameObject("LoginPanel").transform.SetParent(panel.transform);
        UI("panel/LoginPanel").SetActive(false);
        PlayerLoop.RunFrame();
        // gameInit is hooked after the first frame, which creates Game.ins. beforeInterim then
        // runs while the launcher is still in its interim, before the channel is read.
        Game.ins.appInfo.gameInit = a => args = a;
        beforeInterim?.Invoke();
        Assert.True(PlayerLoop.RunUntil(() => Game.ins.appInfo.channel != null, 60f));
    }

    /// <summary>
    /// transform.Find also reaches inactive children, unlike GameObject.Find, so hidden parts such
    /// as alert can be checked.
    /// </summary>
    private static GameObject UI(string path) { return GameObject.Find("Canvas").transform.Find(path).gameObject; }

    private static string Txt(string path) { return UI("alert/" + path).GetComponent<Text>().text; }

    /// <summary>
    /// The GZipStream is disposed before ToArray so that its final block is written; a closed
    /// MemoryStream still gives its bytes.
    /// </summary>
    private static byte[] Gzip(string text)
    {
        var ms = new MemoryStream();
        using (var gz = new GZipStream(ms, CompressionMode.Compress)) { gz.Write(Encoding.UTF8.GetBytes(text)); }
        return ms.ToArray();
    }

    [Fact]
    public void StartWaitsTheInterimThenLoadsServersAndCallsGameInit()
    {
        Boot(beforeInterim: () =>
        {
            // 35 frames into the interim, tipDesc has InitGame and the alert has no GameAlert yet.
            PlayerLoop.RunFrames(35);
            Assert.NotNull(UI("tipDesc").GetComponent<InitGame>());
            Assert.Null(UI("alert").GetComponent<GameAlert>());
        });
        // After the interim the loading text shows the server-list message. The alert exists but
        // is hidden, and the platform view is hidden with Enter off.
        Assert.Equal("正在加载服务器列表...", UI("loading").GetComponent<LoadingEffect>().txt);
        Assert.NotNull(UI("alert").GetComponent<GameAlert>());
        Assert.False(UI("alert").activeSelf);
        Assert.False(UI("platView").GetComponent<PlatView>().enterVisible);
        Assert.False(UI("platView").activeSelf);

        AppInfo info = Game.ins.appInfo;
        // update_file_size "12345" is parsed to a long. version is the top-level 1.0.0, and
        // last_version is the app object's 1.0.1.
        Assert.Equal(12345L, info.updateFileSize);
        Assert.Null(info.ext);
        Assert.Equal(0, info.reinstall);
        Assert.Equal("1.0.0", info.version);

        string[] keys = { "account_name", "server_list", "enable_debug_log", "persistent_files", "distributor", "platform", "last_version", "channel",
            "reinstall", "server_status", "server_tips", "qr_login_forward_url", "static_url", "game_name", "game_chname", "ext", "update_file_size",
            "uurl", "zurl", "isNeedClearPath" };
        // Both sides are sorted, so args must hold exactly these 20 keys, in any order.
        Assert.Equal(keys.OrderBy(k => k), args.Keys.Cast<string>().OrderBy(k => k));
        Assert.Equal("tester", args["account_name"]);
        Assert.Equal("ch", args["channel"]);
        Assert.Equal("1.0.1", args["last_version"]);
        Assert.Equal("z/", args["zurl"]);
        Assert.Equal(12345L, args["update_file_size"]);
        // server_list is keyed from 1, and the string fields 3, 1 and 9001 arrive as ints.
        var s = ((Dictionary<int, Hashtable>)args["server_list"])[1];
        Assert.Equal(new object[] { 3, "S", 1, "127.0.0.1", 9001 }, new[] { s["id"], s["name"], s["status"], s["ip"], s["port"] });
    }

    [Fact]
    public void AFailedServerListOffersAReloadThatGoesOn()
    {
        Boot(beforeInterim: () =>
        {
            string list = Path.Combine(www, "servers.json");
            // Hiding servers.json makes the load fail, and the alert shows with its reload label.
            // Restoring the file and pressing ok then loads the list.
            File.Move(list, list + ".x");
            Assert.True(PlayerLoop.RunUntil(() => Txt("ok/Text") == "重新加载", 30f));
            Assert.True(UI("alert").activeSelf);
            File.Move(list + ".x", list);
            UI("alert/ok").GetComponent<Button>().onClick.Invoke();
        });
        Assert.Equal("S", ((Dictionary<int, Hashtable>)args["server_list"])[1]["name"]);
    }

    [Fact]
    public void GameInitChildSkipsTheSecondInterim()
    {
        Boot(beforeInterim: () =>
        {
            // With a gameInit child on the Canvas, that child is hidden and tipDesc gets no
            // InitGame, yet the alert comes up and gameInit is called.
            new GameObject("gameInit").transform.SetParent(GameObject.Find("Canvas").transform);
            PlayerLoop.RunFrames(32);
            Assert.NotNull(UI("alert").GetComponent<GameAlert>());
            Assert.False(UI("gameInit").activeSelf);
            Assert.Null(UI("tipDesc").GetComponent<InitGame>());
        });
        Assert.NotNull(args);
    }

    [Fact]
    public void DllLoaderUnzipsThenDecryptRefusesAndALaterLoadChangesPlatform()
    {
        Directory.CreateDirectory(Path.Combine(streaming, "bytes"));
        // Config.bytes holds valid gzip of "logic", so unzipping succeeds and decryption refuses
        // the result.
        File.WriteAllBytes(Path.Combine(streaming, "bytes", "Config.bytes"), Gzip("logic"));
        Boot("\"platform\":\"pc\",\"enableReflection\":true");
        // After the refusal no assembly is set, loading stays shown, gameInit is not called, and
        // the file is listed in persistentFiles.
        Assert.True(PlayerLoop.RunUntil(() => Log.Contains("can't be decrypted"), 30f));
        Assert.Null(DllLoader.logicAssembly);
        Assert.True(UI("loading").activeSelf);
        Assert.Contains("bytes/Config.bytes", GameUtil.persistentFiles);
        Assert.Equal("file://" + streaming + "/bytes/GameLogic.bytes", DllLoader.DllPath("GameLogic"));
        Assert.Null(args);

        // With an assembly set by hand, LoadDlls calls ChangePlatform with pc and tester and adds
        // no second DllLoader.
        DllLoader.logicAssembly = typeof(LogicInitManager).Assembly;
        Game.ins.LoadDlls();
        Assert.Equal(new object[] { "pc/tester" }, LogicInitManager.calls);
        Assert.Single(Game.ins.gameObject.GetComponents<DllLoader>());
        Hashtable init = Game.ins.InitArgs(Game.ins.appInfo);
        // InvokeAssembly passes the same Hashtable instance to Init.
        DllLoader.InvokeAssembly("LogicInitManager", "ins", "Init", new object[] { init });
        Assert.Same(init, LogicInitManager.calls[1]);

        // Once Config.bytes is gone, a new DllLoader fails to load it, and the alert content
        // starts with the failure words.
        File.Delete(Path.Combine(streaming, "bytes", "Config.bytes"));
        Game.ins.gameObject.AddComponent<DllLoader>();
        Assert.True(PlayerLoop.RunUntil(() => UI("alert").activeSelf, 5f));
        Assert.StartsWith("下载失败 ", Txt("content"));
    }

    [Fact]
    public void PhoneDownloadsRemoteDllsAndKeepsThem()
    {
        byte[] dll = Gzip("logic");
        Directory.CreateDirectory(Path.Combine(www, "bytes"));
        File.WriteAllBytes(Path.Combine(www, "bytes", "Config.bytes"), dll);
        // use_remote_dll 1 on Android makes DllPath the server's uurl plus bytes/Config.bytes.
        Boot("\"platform\":\"pc\",\"enableReflection\":true", ",\"use_remote_dll\":1", RuntimePlatform.Android);
        Assert.Equal(server.Url + "bytes/Config.bytes", DllLoader.DllPath("Config"));
        // The download starts after login, and the file is saved unchanged in
        // persistentDataPath/bytes before decryption refuses it.
        Game.ins.onAutoLoginSucc("u1");
        Assert.True(PlayerLoop.RunUntil(() => Log.Contains("can't be decrypted"), 30f));
        Assert.Equal(dll, File.ReadAllBytes(Path.Combine(Application.persistentDataPath, "bytes", "Config.bytes")));
        Assert.Null(DllLoader.logicAssembly);

        Game.ins.appInfo.useRemoteDll = 0;
        Assert.Equal("file:///" + Application.persistentDataPath + "/bytes/Config.bytes", DllLoader.DllPath("Config"));
        Assert.Equal("jar:file://" + dataDir + "!/assets/bytes/Engine.bytes", DllLoader.DllPath("Engine"));
        Application.platform = RuntimePlatform.IPhonePlayer;
        Assert.Equal("file://" + dataDir + "/Raw/bytes/Engine.bytes", DllLoader.DllPath("Engine"));
    }

    /// <summary>
    /// Hands out a three-byte game.apk, leaves an old version file, and boots Android with
    /// update_file pointing at file on the server. aname gives got.apk as the saved name, and
    /// reinstall sets the given flag.
    /// </summary>
    private void BootUpdate(int reinstall, string file)
    {
        File.WriteAllBytes(Path.Combine(www, "game.apk"), new byte[] { 1, 2, 3 });
        File.WriteAllText(Path.Combine(Application.persistentDataPath, "version"), "old");
        Boot(app: ",\"update_file\":\"" + server.Url + file + "\",\"aname\":\"got.apk\",\"reinstall\":" + reinstall, rp: RuntimePlatform.Android);
    }

    [Fact]
    public void PhoneDownloadsTheUpdateThenGoesOn()
    {
        BootUpdate(0, "game.apk");
        var view = UI("updateData").GetComponent<UpdateDataView>();
        // The update view shows the current 1.0.0 and the target 1.0.1.
        Assert.Equal(new[] { "1.0.0", "1.0.1" }, new[] { view.version, view.lastVersion });
        // Once the view hides, the download is saved under aname and the version file holds
        // last_version. Loading is hidden and the change-platform control is shown.
        Assert.True(PlayerLoop.RunUntil(() => !UI("updateData").activeSelf, 30f));
        Assert.Equal(new byte[] { 1, 2, 3 }, File.ReadAllBytes(Path.Combine(Application.persistentDataPath, "got.apk")));
        Assert.Equal("1.0.1", File.ReadAllText(Game.ins.GetVerFilePath()));
        Assert.False(UI("loading").activeSelf);
        Assert.True(UI("platView").GetComponent<PlatView>().changeplatVisible);
    }

    [Fact]
    public void FailedUpdateOffersRetryAndReinstallDropsTheVersionFile()
    {
        // later.apk is not served yet, so the first download fails and offers a retry.
        BootUpdate(1, "later.apk");
        Assert.True(PlayerLoop.RunUntil(() => UI("alert").activeSelf, 30f));
        Assert.Equal("重新下载", Txt("ok/Text"));
        Assert.StartsWith("下载失败", Txt("content"));
        // Once the file exists, pressing ok downloads it. With reinstall 1 the version file is
        // deleted and the saved apk is passed to installApp.
        File.Copy(Path.Combine(www, "game.apk"), Path.Combine(www, "later.apk"));
        UI("alert/ok").GetComponent<Button>().onClick.Invoke();
        string version = Game.ins.GetVerFilePath();
        Assert.True(PlayerLoop.RunUntil(() => !File.Exists(version), 30f));
        Assert.True(File.Exists(Path.Combine(Application.persistentDataPath, "got.apk")));
        Assert.Contains("AndroidJavaClass com.calvotix.GameUtil.installApp(" + Path.Combine(Application.persistentDataPath, "got.apk") + ")", Log);
        // Even 70 frames later the update view stays, the platform view is hidden, and gameInit
        // has not run.
        PlayerLoop.RunFrames(70);
        Assert.True(UI("updateData").activeSelf);
        Assert.False(UI("platView").activeSelf);
        Assert.Null(args);
        Assert.Contains("got.apk", UpdateData.GetDirFiles(Application.persistentDataPath));
    }

    [Fact]
    public void SdkLoginSuccessLoadsWithItsAccountAndLogoutHidesLoginPanel()
    {
        // A file in a subfolder of persistentDataPath is later reported as a relative path with a
        // forward slash.
        Directory.CreateDirectory(Path.Combine(Application.persistentDataPath, "sub"));
        File.WriteAllText(Path.Combine(Application.persistentDataPath, "sub", "a.txt"), "");
        Boot(rp: RuntimePlatform.Android);
        // On Android with platform pc, the launcher waits for login: gameInit is not called and
        // loading is hidden.
        Assert.Null(args);
        Assert.False(UI("loading").activeSelf);
        // Login success passes its account to gameInit and shows LoginPanel; logout hides the
        // panel, and Enter stays off.
        Game.ins.onAutoLoginSucc("u1");
        Assert.Equal("u1", args["account_name"]);
        Assert.Contains("sub/a.txt", (List<string>)args["persistent_files"]);
        Assert.True(UI("panel/LoginPanel").activeSelf);
        Game.ins.PlatformLogout();
        Assert.False(UI("panel/LoginPanel").activeSelf);
        Assert.False(UI("platView").GetComponent<PlatView>().enterVisible);
    }

    [Fact]
    public void QqLoginFailuresAlertAndLogoutShowsEnter()
    {
        // Platform qq shows Enter at once. A blank account from createLoginView hides it and shows
        // the login failure alert without calling gameInit.
        Boot("\"platform\":\"qq\"", rp: RuntimePlatform.Android);
        var plat = UI("platView").GetComponent<PlatView>();
        Assert.True(plat.enterVisible);
        Game.ins.createLoginView(" ");
        Assert.False(plat.enterVisible);
        Assert.Null(args);
        Assert.True(UI("alert").activeSelf);
        Assert.Equal("登录失败，请点击切换账号重新登录", Txt("content"));
        // The install tip alert and the login-fail alert have only the ok button.
        Game.ins.tencentInstallTip("qq");
        Assert.Equal("抱歉，你未安装QQ客户端", Txt("content"));
        Assert.False(UI("alert/canel").activeSelf);
        UI("alert/ok").GetComponent<Button>().onClick.Invoke();
        Game.ins.tencentLoginFail("qq");
        Assert.False(UI("alert/canel").activeSelf);

        // On this platform, logout shows Enter again and hides LoginPanel; QQPlatformInit sets the
        // platform.
        UI("panel/LoginPanel").SetActive(true);
        Game.ins.PlatformLogout();
        Assert.True(plat.enterVisible);
        Assert.False(UI("panel/LoginPanel").activeSelf);
        Game.ins.QQPlatformInit("wx");
        Assert.Equal("wx", Game.ins.appInfo.platform);

        // Escape neither quits nor opens an alert, while Home requests quit.
        Input.PressKey(KeyCode.Escape);
        PlayerLoop.RunFrame();
        Assert.False(Application.isQuitRequested || UI("alert").activeSelf);
        Input.PressKey(KeyCode.Home);
        PlayerLoop.RunFrame();
        Assert.True(Application.isQuitRequested);
    }

    [Fact]
    public void AlertFormsSetTextsAndButtonsRunCallbacksThenReset()
    {
        Boot();
        GameAlert alert = Game.GetAlert();
        // The alert from GetAlert sits at local position zero.
        Assert.Equal(Vector3.zero, alert.transform.localPosition);
        var got = new List<object>();
        // A single argument sets only the content.
        alert.showAlert("c1");
        Assert.Equal("c1", Txt("content"));
        alert.showAlert("c2", "t2", () => got.Add("ok2"), "o2");
        Assert.Equal(new[] { "t2", "c2", "o2" }, new[] { Txt("title"), Txt("content"), Txt("ok/Text") });
        UI("alert/ok").GetComponent<Button>().onClick.Invoke();
        // The one-parameter ok callback receives the parameter given after it, p3.
        alert.showAlert("c3", "t3", p => got.Add(p), "p3", "o3");
        alert.okClick();
        // Cancel runs the cancel callback. In the eight-argument form each button passes its own
        // parameter, so cancel gives q5.
        alert.showAlert("c4", "t4", () => got.Add("ok4"), "o4", () => got.Add("no4"), "n4");
        Assert.Equal("n4", Txt("canel/Text"));
        UI("alert/canel").GetComponent<Button>().onClick.Invoke();
        alert.showAlert("c5", "t5", p => got.Add(p), "p5", "o5", p => got.Add(p), "q5", "n5");
        alert.canelClick();
        // An alert without a callback just closes on ok.
        alert.showAlert("c6");
        alert.okClick();
        // An ok callback that opens another alert leaves that alert showing, so c8 is on screen
        // and its ok runs next.
        alert.showAlert("c7", "t7", () => alert.showAlert("c8", "t8", () => got.Add("ok8"), "o8"), "o7", () => { }, "n7");
        alert.okClick();
        Assert.Equal(new[] { "c8", "o8" }, new[] { Txt("content"), Txt("ok/Text") });
        alert.okClick();
        // After the last close the alert is hidden, and the title, ok and cancel texts are back to
        // their defaults.
        Assert.Equal(new object[] { "ok2", "p3", "no4", "q5", "ok8" }, got);
        Assert.False(alert.gameObject.activeSelf);
        Assert.Equal(new[] { "提示", "确定", "取消" }, new[] { Txt("title"), Txt("ok/Text"), Txt("canel/Text") });
    }

    [Fact]
    public void AlertKeepOpenOneButtonAndHiddenClose()
    {
        Boot();
        GameAlert alert = Game.GetAlert();
        // DoNoCloseRight and DoNoCloseLeft keep the alert open after both ok and cancel.
        alert.showAlert("c", "t", () => { }, "o", () => { }, "n");
        alert.DoNoCloseRight();
        alert.DoNoCloseLeft();
        alert.okClick();
        alert.canelClick();
        Assert.True(alert.gameObject.activeSelf);
        // showOneButton hides cancel and moves ok to (5, -68, 0); HideCloseButton hides the close
        // button.
        alert.showOneButton();
        alert.HideCloseButton();
        Assert.False(UI("alert/canel").activeSelf || UI("alert/closeBtn").activeSelf);
        Assert.Equal(new Vector3(5f, -68f, 0f), UI("alert/ok").transform.localPosition);
        // Close hides the alert and restores all three buttons and ok's position.
        UI("alert/closeBtn").GetComponent<Button>().onClick.Invoke();
        Assert.False(alert.gameObject.activeSelf);
        Assert.True(UI("alert/ok").activeSelf && UI("alert/canel").activeSelf && UI("alert/closeBtn").activeSelf);
        Assert.Equal(Vector3.zero, UI("alert/ok").transform.localPosition);
        // A new alert closes on ok again, so the keep-open settings did not last.
        alert.showAlert("c");
        alert.okClick();
        Assert.False(alert.gameObject.activeSelf);
    }

    [Fact]
    public void BuyBoxStartsTheProgramAndSendsItEvents()
    {
        // Walks up from the test binary to the folder that holds Game.csproj, under which the
        // BuyBox program is built.
        string root = AppContext.BaseDirectory;
        while (!File.Exists(Path.Combine(root, "Game.csproj"))) root = Path.GetDirectoryName(root);
        string script = Path.Combine(dataDir, "buybox.sh"), output = Path.Combine(dataDir, "out.txt"), pid = Path.Combine(dataDir, "pid");
        // The script writes its own pid, then execs BuyBox with the given arguments, so the pid
        // stays that of BuyBox; BuyBox's output goes to out.txt.
        File.WriteAllText(script, "#!/bin/sh\necho $$ > '" + pid + "'\nexec '" + Path.Combine(root, "stubs/BuyBox/bin/Debug/net10.0/BuyBox") + "' \"$@\" > '" + output + "'\n");
        File.SetUnixFileMode(script, UnixFileMode.UserRead | UnixFileMode.UserWrite | UnixFileMode.UserExecute);
        File.Delete(Path.Combine(Path.GetTempPath(), "BuyBox Share"));

        BuyBox box = BuyBox.Instance;
        Assert.Same(box, BuyBox.Instance);
        box.Init(script);
        box.Show();
        // The success log comes only after at least 5 s of game time.
        Assert.True(PlayerLoop.RunUntil(() => Log.Contains("BuyBox launched success!"), 60f));
        Assert.True(Time.time >= 5f);
        buyBoxPid = int.Parse(File.ReadAllText(pid));
        var lines = new List<string> { "BuyBox stand-in started ShowAtStart=True" };
        // expect sends an event, adds the lines BuyBox should print, and waits until the output
        // file has that many lines.
        Action<Action, string[]> expect = (send, printed) =>
        {
            send();
            lines.AddRange(printed);
            Assert.True(PlayerLoop.RunUntil(() => File.ReadAllLines(output).Length >= lines.Count, 30f));
        };
        expect(box.Show, new[] { "Event=ShowBuyBox|Params=;" });
        expect(box.Hide, new[] { "Event=HideBuyBox|Params=;" });
        // By default OpenUrl shows the box first; passing false sends only OpenUrl.
        expect(() => box.OpenUrl("http://pay/1"), new[] { "Event=ShowBuyBox|Params=;", "Event=OpenUrl|Params=http://pay/1;" });
        expect(() => box.OpenUrl("http://pay/2", false), new[] { "Event=OpenUrl|Params=http://pay/2;" });
        expect(() => box.Send("Buy", "7"), new[] { "Event=Buy|Params=7;" });
        Assert.Equal(lines, File.ReadAllLines(output));

        // Loading another scene keeps the instance. Destroying its object ends the BuyBox process
        // within 3 s.
        SceneManager.LoadScene("next");
        PlayerLoop.RunFrame();
        Assert.True(BuyBox.IsValidInstance() && box != null);
        Process proc = Process.GetProcessById(buyBoxPid);
        UnityEngine.Object.Destroy(box.gameObject);
        PlayerLoop.RunFrame();
        Assert.True(proc.WaitForExit(3000));
    }
}
