using System;
using System.IO;
using System.IO.Compression;
using System.Reflection;
using System.Text;
using UnityEngine;
using Xunit;

// The engine stand-in and the project's singletons are process-wide: tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>A fresh scene and data folder (with the shipped Data/Resources) for each test, and files in the formats the code reads.</summary>
public abstract class TestScene : IDisposable
{
    protected readonly string dataDir;
    protected readonly string streaming;
    private readonly StringWriter log = new StringWriter();
    private readonly TextWriter console = Console.Out;

    protected TestScene()
    {
        PlayerLoop.Reset();
        PlayerPrefs.DeleteAll();
        typeof(AppFacade).GetField("_instance", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
        dataDir = Path.Combine(Path.GetTempPath(), "game-tests", Guid.NewGuid().ToString("N"));
        streaming = Path.Combine(dataDir, "StreamingAssets");
        Directory.CreateDirectory(Path.Combine(streaming, "Lua"));
        string shipped = Path.Combine(Program.FindRoot(), "Data");
        foreach (string f in Directory.GetFiles(Path.Combine(shipped, "Resources"), "*", SearchOption.AllDirectories))
        {
            string to = Path.Combine(dataDir, Path.GetRelativePath(shipped, f));
            Directory.CreateDirectory(Path.GetDirectoryName(to));
            File.Copy(f, to);
        }
        Application.dataPath = dataDir;
        Application.persistentDataPath = Path.Combine(dataDir, "persistent");
        Directory.CreateDirectory(Application.persistentDataPath);
        Console.SetOut(TextWriter.Synchronized(log));
    }

    /// <summary>What the code logged so far.</summary>
    protected string Log { get { return log.ToString(); } }

    protected void WriteLua(string name, string code)
    {
        File.WriteAllText(Path.Combine(streaming, "Lua", name), code);
    }

    /// <summary>Starts the Lua framework as the scene does (GameManager with Main) and gives its Lua state once Main() ran.</summary>
    protected static LuaInterface.LuaState StartLua()
    {
        new GameObject("GameManager").AddComponent<LuaFramework.Main>();
        Assert.True(PlayerLoop.RunUntil(Program.LuaRan, 5f));
        return AppFacade.Instance.GetManager<LuaFramework.LuaManager>(LuaFramework.ManagerName.Lua).lua;
    }

    /// <summary>A bundle in the engine stand-in's zip format: entry name, then text or bytes.</summary>
    protected static void WriteBundle(string path, params object[] entries)
    {
        Directory.CreateDirectory(Path.GetDirectoryName(path));
        using (var zip = ZipFile.Open(path, ZipArchiveMode.Create))
        {
            for (int i = 0; i < entries.Length; i += 2)
            {
                using (Stream s = zip.CreateEntry((string)entries[i]).Open())
                {
                    byte[] bytes = entries[i + 1] as byte[] ?? Encoding.UTF8.GetBytes((string)entries[i + 1]);
                    s.Write(bytes, 0, bytes.Length);
                }
            }
        }
    }

    /// <summary>A silent 8 kHz mono 8-bit WAV of the given length.</summary>
    protected static byte[] Wav(float seconds)
    {
        int n = (int)(8000 * seconds);
        var ms = new MemoryStream();
        var w = new BinaryWriter(ms);
        w.Write(Encoding.ASCII.GetBytes("RIFF")); w.Write(36 + n); w.Write(Encoding.ASCII.GetBytes("WAVEfmt "));
        w.Write(16); w.Write((short)1); w.Write((short)1); w.Write(8000); w.Write(8000); w.Write((short)1); w.Write((short)8);
        w.Write(Encoding.ASCII.GetBytes("data")); w.Write(n); w.Write(new byte[n]);
        return ms.ToArray();
    }

    public virtual void Dispose()
    {
        PlayerLoop.Reset();
        Console.SetOut(console);
        try { Directory.Delete(dataDir, true); } catch (IOException) { }
    }
}
