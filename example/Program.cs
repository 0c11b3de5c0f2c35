// The start: does the engine's part and no more. It points the engine stand-in at Data/, serves the
// server list with the web server stand-in on the port app.json's surl names, builds the scene objects
// the code looks up, puts Game and StartLoader on a Game object and runs frames until the launcher has
// handed over to the Lua framework and Lua's Main() has run.
using System;
using System.IO;
using System.Text.Json.Nodes;
using UnityEngine;
using UnityEngine.UI;

public static class Program
{
    public static int Main(string[] args)
    {
        string root = FindRoot();
        Application.dataPath = Path.Combine(root, "Data");
        var surl = new Uri(FindString(JsonNode.Parse(File.ReadAllText(Path.Combine(Application.dataPath, "StreamingAssets", "app.json"))), "surl"));
        using (new WebServer.StaticFileServer(Path.Combine(root, "stubs", "WebServer", "www"), surl.Port))
        {
            GameObject gameObject = BuildScene();
            bool done = PlayerLoop.RunUntil(LuaRan, 30f);
            Debug.Log("server list loaded: " + (Game.ins.appInfo.serverList == null ? 0 : Game.ins.appInfo.serverList.Count) + " server(s)");
            Debug.Log("channel: " + Game.ins.appInfo.channel);
            Debug.Log(done ? "the launcher handed over and Lua's Main() ran" : "stopped at the time limit");
            return done ? 0 : 1;
        }
    }

    /// <summary>The scene objects the launcher and the framework look up, and the Game object with its start.</summary>
    public static GameObject BuildScene()
    {
        var canvas = new GameObject("Canvas", typeof(RectTransform));
        Child(canvas, "tipDesc");
        Child(canvas, "loading");
        GameObject alert = Child(canvas, "alert");
        Child(alert, "title").AddComponent<Text>();
        Child(alert, "content").AddComponent<Text>();
        Child(Child(alert, "ok"), "Text").AddComponent<Text>();
        Child(Child(alert, "canel"), "Text").AddComponent<Text>();
        alert.transform.Find("ok").gameObject.AddComponent<Button>();
        alert.transform.Find("canel").gameObject.AddComponent<Button>();
        Child(alert, "closeBtn").AddComponent<Button>();
        Child(canvas, "platView");
        Child(canvas, "updateData");
        new GameObject("GameManager");
        var camera = new GameObject("Main Camera");
        camera.tag = "MainCamera";
        camera.AddComponent<Camera>();
        camera.AddComponent<AudioSource>();
        Child(canvas, "baseLayer").tag = "baseLayer";
        Child(canvas, "centerLayer").tag = "centerLayer";
        var game = new GameObject("Game");
        game.AddComponent<Game>();
        game.AddComponent<StartLoader>();
        return game;
    }

    /// <summary>Lua's Main() has run once the framework's LuaManager started FixUpdateManager.</summary>
    public static bool LuaRan()
    {
        GameObject manager = GameObject.Find("GameManager");
        return manager != null && manager.GetComponent<FixUpdateManager>() != null;
    }

    private static GameObject Child(GameObject parent, string name)
    {
        var child = new GameObject(name, typeof(RectTransform));
        child.transform.SetParent(parent.transform);
        return child;
    }

    private static string FindString(JsonNode node, string key)
    {
        if (node is JsonObject obj)
        {
            foreach (var pair in obj)
            {
                string found = pair.Key == key ? pair.Value?.ToString() : FindString(pair.Value, key);
                if (found != null) return found;
            }
        }
        return null;
    }

    public static string FindRoot()
    {
        string dir = AppContext.BaseDirectory;
        while (dir != null && !File.Exists(Path.Combine(dir, "Game.csproj")))
        {
            dir = Path.GetDirectoryName(dir);
        }
        return dir ?? Environment.CurrentDirectory;
    }
}
