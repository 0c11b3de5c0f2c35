/*
 * Exercises the runtime services by stepping simulated frames: AudioManager playback, pooling,
 * settings and voices; button clicks through SoundManager; TimerManager; CoroutineManager; HTTP
 * downloads with their watchdog timer; local version reading; and the EC event hub. Scene builds a
 * GameManager holding the timer and coroutine managers, plus a main camera with an AudioSource. It
 * then nulls two private statics of AudioManager by reflection and empties its pool, so no sources
 * or attack bundle from an earlier test are reused. Clip writes silent WAV files under the test's
 * Resources/audio folder. Download records each callback as one text|ok|url string in calls, the
 * list most assertions read.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using LuaFramework;
using LuaInterface;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class ServiceTests : TestScene
{
    /// <summary>
    /// Callback record in arrival order; assertions compare it as an ordered sequence.
    /// </summary>
    private readonly List<string> calls = new List<string>();
    /// <summary>
    /// The camera's source: background music plays on it, and sound objects are created under its
    /// transform.
    /// </summary>
    private AudioSource camAudio;

    private void Scene()
    {
        var gm = new GameObject("GameManager");
        gm.AddComponent<TimerManager>();
        gm.AddComponent<CoroutineManager>();
        var cam = new GameObject("Main Camera") { tag = "MainCamera" };
        cam.AddComponent<Camera>();
        camAudio = cam.AddComponent<AudioSource>();
        foreach (string f in new[] { "instance", "allAttackAudio" })
            typeof(AudioManager).GetField(f, BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
        AudioManager.ins.ClearAudioPool();
    }

    private void Clip(string name, float seconds)
    {
        string path = Path.Combine(dataDir, "Resources", "audio", name + ".wav");
        Directory.CreateDirectory(Path.GetDirectoryName(path));
        File.WriteAllBytes(path, Wav(seconds));
    }

    /// <summary>
    /// Pooling deactivates a finished source instead of destroying it, so alive means the object
    /// exists and is active.
    /// </summary>
    private static bool Alive(AudioSource a) { return a != null && a.gameObject.activeSelf; }

    private void Download(string url, string file)
    {
        // The callback gets the content, a success flag and the base URL; joined with | they read
        // like "1.2.3|True|" followed by the server URL.
        new DownLoadFileHttps(url, file, (c, ok, u) => calls.Add(c + "|" + ok + "|" + u)).loadFromServer();
    }

    [Fact]
    public void PlayBGLoadsTheBundleFromTheCdnStoresItAndThenPlaysTheLocalCopy()
    {
        Scene();
        string www = Path.Combine(dataDir, "www");
        WriteBundle(Path.Combine(www, "audio", "bgm.assetbundle"), "bgm.wav", Wav(2));
        var game = new GameObject("Game").AddComponent<Game>();
        // The Game component is disabled so that only its appInfo is used here, not its own
        // update.
        game.enabled = false;
        // With no appInfo, PlayBG must fail quietly: two frames run and nothing logs an exception.
        AudioManager.ins.PlayBG("bgm");
        PlayerLoop.RunFrames(2);
        Assert.DoesNotContain("Exception", Log);
        // Once staticUrl points at the local server, PlayBG downloads audio/bgm.assetbundle,
        // writes it under persistentDataPath and plays it, with a 30-second limit on the wait.
        using (var server = new WebServer.StaticFileServer(www))
        {
            game.appInfo = new AppInfo { staticUrl = server.Url };
            AudioManager.ins.PlayBG("bgm");
            Assert.True(PlayerLoop.RunUntil(() => camAudio.isPlaying, 30f));
        }
        Assert.Equal("bgm", camAudio.clip.name);
        // Background music plays at volume 0.3.
        Assert.Equal(0.3f, camAudio.volume);
        Assert.True(File.Exists(Path.Combine(Application.persistentDataPath, "audio", "bgm.assetbundle")));
        AudioManager.ins.StopBG();
        Assert.False(camAudio.isPlaying);
        // The server is gone by now, so playing again within two frames shows the stored copy is
        // read.
        AudioManager.ins.PlayBG("bgm");
        PlayerLoop.RunFrames(2);
        Assert.True(camAudio.isPlaying);
    }

    [Fact]
    public void PlayCapsPoolsAndReusesCopiesAndSystemSoundsBlockPlay()
    {
        Scene();
        Clip("hit", 0.5f);
        Clip("sys/facai", 1f);
        var am = AudioManager.ins;
        AudioSource a = am.Play("hit");
        // The source object is named Audio: plus the clip name, and the 0.5 s length comes from
        // the WAV written by Clip.
        Assert.Equal("Audio:hit", a.gameObject.name);
        Assert.Equal(0.5f, a.clip.length);
        Assert.True(a.isPlaying);
        am.Play("hit");
        am.Play("hit");
        // A fourth play of the same clip while three are running returns null.
        Assert.Null(am.Play("hit"));
        // After 35 frames the 0.5 s clip has ended; the source is deactivated into the pool, and
        // the next Play hands back that very object.
        PlayerLoop.RunFrames(35);
        Assert.False(a.gameObject.activeSelf);
        Assert.Same(a, am.Play("hit"));
        Assert.True(a.gameObject.activeSelf);

        // An unknown clip returns null and leaves no Audio:none object after a frame.
        Assert.Null(am.Play("none"));
        PlayerLoop.RunFrame();
        Assert.Null(GameObject.Find("Audio:none"));

        // The attack bundle's hit.wav (2 s) takes precedence over the 0.5 s file in Resources; a
        // text entry sits beside it in the same bundle.
        WriteBundle(Path.Combine(dataDir, "attack.bundle"), "hit.wav", Wav(2), "x.txt", "not audio");
        am.SetAttackAudio(AssetBundle.LoadFromFile(Path.Combine(dataDir, "attack.bundle")));
        PlayerLoop.RunFrames(35);
        Assert.Equal(2f, am.Play("hit").clip.length);

        var loops = new List<AudioSource>();
        // Looping sources parented to the camera are not capped: all four still play after 200
        // frames. Clear destroys them, which shows as == null after the next frame.
        for (int i = 0; i < 4; i++) loops.Add(am.Play("hit", camAudio.transform, true));
        PlayerLoop.RunFrames(200);
        Assert.All(loops, l => Assert.True(Alive(l) && l.isPlaying));
        am.Clear();
        PlayerLoop.RunFrame();
        Assert.All(loops, l => Assert.True(l == null));

        // While the 1 s system sound plays, ordinary Play returns null; 65 frames later hit plays
        // again.
        Assert.NotNull(am.Play("sys/facai"));
        Assert.Null(am.Play("hit"));
        PlayerLoop.RunFrames(65);
        Assert.NotNull(am.Play("hit"));
    }

    [Fact]
    public void AnEndedAttackSoundIsPooledOnceSoTwoMorePlayOnTwoSources()
    {
        Scene();
        Clip("hit", 0.5f);
        // After the first sound ends, two new calls must land on two distinct playing children. If
        // the ended source were pooled twice, both calls would get the same object and only one
        // would count.
        AudioManager.ins.PlayAttack("hit", camAudio.transform);
        PlayerLoop.RunFrames(35);
        AudioManager.ins.PlayAttack("hit", camAudio.transform);
        AudioManager.ins.PlayAttack("hit", camAudio.transform);
        Assert.Equal(2, camAudio.GetComponentsInChildren<AudioSource>(true).Count(a => a != camAudio && a.isPlaying));
    }

    [Fact]
    public void SettingsLoginSoundsAndVoices()
    {
        Scene();
        Clip("hit", 0.5f);
        WriteBundle(Path.Combine(streaming, "audio", "login.assetbundle"), "login.wav", Wav(3));
        var am = AudioManager.ins;
        // Passing false stores "true" under SoundBGMute and disables the camera source; passing
        // true deletes the key and enables it again.
        am.SetSoundBGMute(false);
        Assert.Equal("true", PlayerPrefs.GetString("SoundBGMute"));
        Assert.False(camAudio.enabled);
        am.SetSoundBGMute(true);
        Assert.False(PlayerPrefs.HasKey("SoundBGMute"));
        Assert.True(camAudio.enabled);

        // The effect flag is stored the other way round: false deletes SoundEffect and makes Play
        // return null, and true stores "true".
        am.SetSoundEffectVal(false);
        Assert.False(PlayerPrefs.HasKey("SoundEffect"));
        Assert.Null(am.Play("hit"));
        am.SetSoundEffectVal(true);
        Assert.Equal("true", PlayerPrefs.GetString("SoundEffect"));

        // PlayLogin returns null until an object named loadScene exists, then parents its sound
        // object under it.
        Assert.Null(am.PlayLogin("hit"));
        var scene = new GameObject("loadScene");
        Assert.Same(scene.transform, am.PlayLogin("hit").transform.parent);
        // The login bundle is read from StreamingAssets/audio.
        WriteBundle(Path.Combine(streaming, "audio", "bgm.assetbundle"), "bgm.wav", Wav(3));
        am.PlayBG("bgm");
        am.PlayLoginBG("login");
        // PlayLoginBG puts a looping AudioSource on loadScene itself, leaving the camera's bgm
        // clip in place.
        Assert.True(PlayerLoop.RunUntil(() => scene.GetComponent<AudioSource>() != null, 1f));
        AudioSource bg = scene.GetComponent<AudioSource>();
        Assert.True(bg.loop && bg.isPlaying && bg.clip.name == "login");
        Assert.Equal("bgm", camAudio.clip.name);

        // PlayVoice creates Audio:hit under the camera; ClearVoice destroys it, which is visible
        // after one frame.
        am.PlayVoice("hit");
        GameObject voice = camAudio.transform.Find("Audio:hit").gameObject;
        am.ClearVoice();
        PlayerLoop.RunFrame();
        Assert.True(voice == null);

        bool called = false;
        // The callback for a 1-second player voice has not run after 50 frames but has after 12
        // more, by which time the voice object under the camera is gone.
        am.PlayPlayerVoice(new AudioClip("v", 1f), () => called = true);
        PlayerLoop.RunFrames(50);
        Assert.False(called);
        PlayerLoop.RunFrames(12);
        Assert.True(called);
        Assert.Null(GameObject.Find("Main Camera/voice"));
    }

    [Fact]
    public void AddClickPlaysTheClickSoundThroughSoundManager()
    {
        Scene();
        Clip("btn_click", 0.2f);
        // AddClick plays btn_click through the SoundManager registered with the facade, so it is
        // added before the click.
        AppFacade.Instance.AddManager<SoundManager>(ManagerName.Sound);
        var panel = new GameObject("panel");
        var btn = new GameObject("ok");
        btn.transform.SetParent(panel.transform);
        btn.AddComponent<Button>();
        var view = panel.AddComponent<LuaBaseView>();
        using (var lua = new LuaState())
        {
            lua.DoString("function onOk() clicked = true end");
            view.AddClick(btn, lua.GetFunction("onOk"));
            btn.GetComponent<Button>().onClick.Invoke();
            // The click runs the Lua function, and the sound is left as a non-looping
            // Audio:btn_click source under the camera.
            Assert.Equal(true, lua.DoString("return clicked")[0]);
        }
        AudioSource click = camAudio.transform.Find("Audio:btn_click").GetComponent<AudioSource>();
        Assert.True(click.isPlaying && !click.loop);
    }

    [Fact]
    public void TimersFireOnceAfterTheirDelayAndRemoveTimerCancelsTheName()
    {
        Scene();
        var t = TimerManager.ins;
        // Two timers may share a name (both "a" timers fire), while RemoveTimer("c") cancels both
        // "c" timers.
        t.AddTimer(this, "a", 1f, () => calls.Add("a1"));
        t.AddTimer(this, "a", 0.4f, () => calls.Add("a2"));
        t.AddTimer(this, "b", 0.6f, o => calls.Add("b" + o), 7);
        t.AddTimer(this, "c", 0.3f, () => calls.Add("c"));
        t.AddTimer(this, "c", 0.6f, () => calls.Add("c"));
        t.RemoveTimer("c");
        PlayerLoop.RunFrame(0.25f);
        Assert.Empty(calls);
        // With 0.25 s frames: a2 (0.4 s) fires in the frame reaching 0.5 s, b (0.6 s, passed 7) at
        // 0.75 s, and a1 at 1.0 s. Eight more frames add nothing, so each fires once.
        PlayerLoop.RunFrame(0.25f);
        Assert.Equal(new[] { "a2" }, calls);
        PlayerLoop.RunFrames(2, 0.25f);
        Assert.Equal(new[] { "a2", "b7", "a1" }, calls);
        PlayerLoop.RunFrames(8, 0.25f);
        Assert.Equal(3, calls.Count);
    }

    private IEnumerator Count()
    {
        while (true) { calls.Add("tick"); yield return null; }
    }

    [Fact]
    public void CoroutineManagerRunsRoutinesAndDelays()
    {
        Scene();
        var cm = CoroutineManager.ins;
        // Ticks continue after StopCoroutineEx("Count"). Starting records one tick at once and the
        // first frame adds another; four frames give five in all.
        cm.StartLoader(Count());
        cm.StopCoroutineEx("Count");
        // DelayFrameDo fires in the first frame. DelayInvoke (0.5 s) and DelayToInvokeDo (0.7 s)
        // have both fired by 1.0 s, in that order.
        cm.DelayInvoke(() => calls.Add("invoke"), 0.5f);
        cm.StartLoader(DelayToInvoke.DelayToInvokeDo(() => calls.Add("delay"), 0.7f));
        cm.StartLoader(DelayToInvoke.DelayFrameDo(() => calls.Add("frame")));
        PlayerLoop.RunFrame(0.25f);
        Assert.Equal(new[] { "tick", "tick", "frame" }, calls);
        PlayerLoop.RunFrames(3, 0.25f);
        Assert.Equal(5, calls.FindAll(c => c == "tick").Count);
        // Length > 4 excludes "tick" and the filter names "frame", leaving only the two delayed
        // calls.
        Assert.Equal(new[] { "invoke", "delay" }, calls.FindAll(c => c.Length > 4 && c != "frame"));
    }

    [Fact]
    public void LoadFromServerCallsBackWithTheTextAndDropsItsWatchdog()
    {
        Scene();
        string www = Path.Combine(dataDir, "www");
        Directory.CreateDirectory(www);
        File.WriteAllText(Path.Combine(www, "ver.txt"), "1.2.3");
        using (var server = new WebServer.StaticFileServer(www))
        {
            Download(server.Url, "ver.txt");
            Assert.True(PlayerLoop.RunUntil(() => calls.Count > 0, 30f));
            // The private timer list must be empty, showing that the watchdog timer started for
            // the request was removed once the response came.
            var timers = (IList)typeof(TimerManager).GetField("m_timers", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(TimerManager.ins);
            Assert.Empty(timers);
            Assert.Equal(new[] { "1.2.3|True|" + server.Url }, calls);
        }
    }

    [Fact]
    public void FailedRequestsAndTheWatchdogReportTheFailureOnce()
    {
        Scene();
        using (var server = new WebServer.StaticFileServer(dataDir))
        {
            // A missing file reports empty content, False and the URL, once.
            Download(server.Url, "missing.txt");
            Assert.True(PlayerLoop.RunUntil(() => calls.Count > 0, 30f));
            Assert.Equal(new[] { "|False|" + server.Url }, calls);
        }
        calls.Clear();
        // This listener accepts the connection but never answers, so only the watchdog can end the
        // request.
        var hang = new TcpListener(IPAddress.Loopback, 0);
        hang.Start();
        try
        {
            Task<TcpClient> accepted = hang.AcceptTcpClientAsync();
            string url = "http://127.0.0.1:" + ((IPEndPoint)hang.LocalEndpoint).Port + "/";
            Download(url, "ver.txt");
            Assert.True(accepted.Wait(5000));
            // Nothing is reported by 170 s of simulated time, but one failure arrives by 190 s.
            // RunUntil then waits a further second for a second callback, and the assertion shows
            // none came.
            PlayerLoop.RunFrame(170f);
            Assert.Empty(calls);
            PlayerLoop.RunFrame(20f);
            PlayerLoop.RunUntil(() => calls.Count > 1, 1f);
            Assert.Equal(new[] { "|False|" + url }, calls);
        }
        finally { hang.Stop(); }
    }

    [Fact]
    public void GetInlayDataTriesFiveTimesAndReadLocalVersionFileLogsTheContent()
    {
        string file = Path.Combine(dataDir, "ver.txt");
        File.WriteAllText(file, "9.9");
        GetLocalUtil.readLocalVersionFile("file://" + file);
        Assert.Contains("p_inlay_data===>9.9", Log);

        var listener = new TcpListener(IPAddress.Loopback, 0);
        listener.Start();
        int requests = 0;
        // Minimal HTTP server: it counts each connection, answers with an empty 404 and closes.
        // Stopping the listener ends its accept loop through the caught exception.
        Task.Run(async () =>
        {
            byte[] buf = new byte[4096];
            byte[] reply = Encoding.ASCII.GetBytes("HTTP/1.1 404 Not Found\r\nContent-Length: 0\r\nConnection: close\r\n\r\n");
            try
            {
                while (true)
                {
                    using (TcpClient c = await listener.AcceptTcpClientAsync())
                    {
                        Interlocked.Increment(ref requests);
                        NetworkStream s = c.GetStream();
                        await s.ReadAsync(buf);
                        await s.WriteAsync(reply);
                    }
                }
            }
            catch (Exception) { }
        });
        try
        {
            // After failed attempts the result is an empty string, and the server saw exactly five
            // connections, one per attempt.
            Assert.Equal("", GetLocalUtil.getInlayData("http://127.0.0.1:" + ((IPEndPoint)listener.LocalEndpoint).Port + "/v"));
            Assert.Equal(5, requests);
        }
        finally { listener.Stop(); }
    }

    [Fact]
    public void EcRunsEachListenerOnceLastAddedFirstAndCallsTheOneCallBack()
    {
        // A fresh GUID name keeps these listeners apart from anything else registered on the
        // static hub.
        string m = Guid.NewGuid().ToString("N");
        Action<object> p1 = o => calls.Add("p1" + o), p2 = o => calls.Add("p2" + o);
        Action n1 = () => calls.Add("n1"), n2 = () => calls.Add("n2");
        EC.AddListener(m, p1);
        EC.AddListener(m, p2);
        // Duplicate adds do not make a listener run twice. Listeners with and without a payload
        // are kept apart, and dispatch with or without an argument reaches only the matching kind.
        EC.AddListener(m, p1);
        EC.AddListener(m, n1);
        EC.AddListener(m, n2);
        EC.AddListener(m, n1);
        EC.dispatch(m, 5);
        EC.dispatch(m);
        Assert.Equal(new[] { "p15", "p25", "n1", "n2" }, calls);
        calls.Clear();
        EC.RemoveListener(m, p2);
        EC.RemoveListener(m, n1);
        EC.dispatch(m, 1);
        EC.dispatch(m);
        // Dispatching a name nobody registered does nothing, with or without an argument.
        EC.dispatch(m + "x");
        EC.dispatch(m + "x", 1);
        Assert.Equal(new[] { "p11", "n2" }, calls);
        calls.Clear();
        string r = m + "r";
        EC.AddListener(r, p1);
        // Only the removing listeners log anything. p1, n1 and n2 are removed during the same
        // dispatch by a listener added after them and do not run, so that later listener ran
        // first, and removal takes effect within the dispatch in progress.
        EC.AddListener(r, o => { calls.Add("r" + o); EC.RemoveListener(r, p1); });
        EC.AddListener(r, n1);
        EC.AddListener(r, n2);
        EC.AddListener(r, () => { calls.Add("r"); EC.RemoveListener(r, n1); EC.RemoveListener(r, n2); });
        EC.dispatch(r, 2);
        EC.dispatch(r);
        Assert.Equal(new[] { "r2", "r" }, calls);

        // With no callback, call returns null. A second AddCallBack replaces the first and logs
        // the name followed by 回调被覆盖; the first add logs nothing.
        Assert.Null(EC.call(m, 1));
        EC.AddCallBack(m, o => "a" + o);
        Assert.DoesNotContain("回调被覆盖", Log);
        EC.AddCallBack(m, o => "b" + o);
        Assert.Equal("b1", EC.call(m, 1));
        Assert.Contains(m + "回调被覆盖", Log);
    }
}
