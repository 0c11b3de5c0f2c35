/*
 * Runs the full start-up from Program.BuildScene. app.json points surl at a local static server,
 * and the test waits up to 60 s for Main.lua to run. It then checks that the server list was
 * fetched and parsed, and that the channel file was read.
 */
using System.Collections;
using System.IO;
using UnityEngine;
using Xunit;

public class StartTests : TestScene
{
    [Fact]
    public void StartLoaderLoadsTheServerListAndHandsOverToLua()
    {
        string www = Path.Combine(dataDir, "www");
        Directory.CreateDirectory(www);
        File.WriteAllText(Path.Combine(www, "servers.json"),
            "[{\"id\":\"7\",\"name\":\"One\",\"status\":\"1\",\"ip\":\"127.0.0.1\",\"port\":\"9001\"},{\"id\":\"8\",\"name\":\"Two\",\"status\":\"2\",\"ip\":\"127.0.0.1\",\"port\":\"9002\"}]");
        using (var server = new WebServer.StaticFileServer(www))
        {
            File.WriteAllText(Path.Combine(streaming, "app.json"),
                "{\"platform\":\"pc\",\"version\":\"1.0.0\",\"encryptKey\":\"\",\"enableReflection\":false,\"accountName\":\"tester\"," +
                "\"app\":{\"surl\":\"" + server.Url + "servers.json\",\"update_file_size\":\"0\",\"version\":\"1.0.1\"}}");
            // The surrounding spaces and newline are trimmed, giving "test-channel".
            File.WriteAllText(Path.Combine(streaming, "channel"), " test-channel \n");
            WriteLua("Main.lua", "function Main() print('main ran in lua') end");

            Program.BuildScene();
            Assert.True(PlayerLoop.RunUntil(Program.LuaRan, 60f));

            AppInfo info = Game.ins.appInfo;
            Assert.Equal(2, info.serverList.Count);
            // Entries are keyed from 1 in list order, so key 2 is the second server (id 8), and
            // the string port "9002" has become the integer 9002.
            var second = (Hashtable)info.serverList[2];
            Assert.Equal("Two", second["name"]);
            Assert.Equal(9002, second["port"]);
            Assert.Equal("test-channel", info.channel);
            Assert.Contains("main ran in lua", Log);
        }
    }
}
