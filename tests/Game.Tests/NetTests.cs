/*
 * Exercises GameNet against a real TCP listener on a port the system picks. Each test connects a
 * GameNet to that listener, accepts the peer socket, and checks the length-prefixed framing in
 * both directions. Connect is an enumerator stepped by CoroutineManager, and its result arrives
 * through connectedCall, which the constructor wires to the calls list that Run watches. Received
 * packets reach the shared queue only while net.Update is pumped, so Pump keeps calling Update
 * until the queue reaches the expected count.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using LuaInterface;
using UnityEngine;
using Xunit;

public class NetTests : TestScene
{
    /// <summary>
    /// Port 0 lets the system choose a free port, which Port reads back after Start.
    /// </summary>
    readonly TcpListener server = new TcpListener(IPAddress.IPv6Any, 0);
    readonly Queue<ByteArray> queue = new Queue<ByteArray>();
    /// <summary>
    /// Each connectedCall result in arrival order; Run reads only the entry appended after it
    /// starts.
    /// </summary>
    readonly List<bool> calls = new List<bool>();
    readonly GameNet net = new GameNet();

    public NetTests()
    {
        server.Server.DualMode = true;
        server.Start();
        // Provides the CoroutineManager that Run starts Connect enumerators on.
        new GameObject("GameManager").AddComponent<CoroutineManager>();
        net.connectedCall = calls.Add;
    }

    int Port { get { return ((IPEndPoint)server.LocalEndpoint).Port; } }

    /// <summary>
    /// Notes how many callbacks already exist, starts the enumerator, and plays frames for up to 30
    /// seconds until one more arrives. The new entry's flag is returned, so an earlier result can
    /// never satisfy the wait.
    /// </summary>
    bool Run(IEnumerator connect)
    {
        int n = calls.Count;
        CoroutineManager.ins.StartLoader(connect);
        Assert.True(PlayerLoop.RunUntil(() => calls.Count > n, 30f));
        return calls[n];
    }

    Socket Open(string host = "127.0.0.1")
    {
        Assert.True(Run(net.Connect(host, Port, queue)));
        return server.AcceptSocket();
    }

    /// <summary>
    /// Frames a body with a 4-byte big-endian length prefix, so Packet(2, 3) gives
    /// 00-00-00-02-02-03.
    /// </summary>
    static byte[] Packet(params byte[] body)
    {
        var p = new byte[4 + body.Length];
        new BigEndianBitConverter().CopyBytes(body.Length, p, 0);
        body.CopyTo(p, 4);
        return p;
    }

    /// <summary>
    /// Sends one slice of data, then calls Update each frame until the queue holds exactly packets
    /// entries. A partial slice can therefore be checked to yield only the whole packets received
    /// so far.
    /// </summary>
    void Pump(Socket peer, byte[] data, int from, int count, int packets)
    {
        peer.Send(data, from, count, SocketFlags.None);
        Assert.True(PlayerLoop.RunUntil(() => { net.Update(); return queue.Count == packets; }, 5f));
    }

    [Fact]
    public void LuaConnectsSendsAndReadsPacketsThroughTheWraps()
    {
        // Lua steps Connect with MoveNext from FixedUpdate until connectedCall reports true. It
        // then sends two packets once and calls Update each tick, and when two packets are queued
        // it stores their fields in got.
        WriteLua("Main.lua", @"LuaTimerManager = {}
            function Main()
                q, net = System.Collections.Generic.Queue_ByteArray.New(), GameNet.New()
                net.connectedCall = function(ok) connected = ok end
                step = net:Connect('127.0.0.1', " + Port + @", q)
            end
            function LuaTimerManager.FixedUpdate()
                if not connected then return step and step:MoveNext() end -- step Connect until connectedCall(true)
                for i = 1, sent and 0 or 2 do -- two packets, once
                    local b = ByteArray.New()
                    b:WriteByte(i) b:WriteShort(-i) b:WriteInt(i * 256) b:WriteString('p' .. i) b:WriteBytes('\0z')
                    net:Send(b)
                end
                sent = true
                net:Update()
                if q.Count == 2 then
                    local a, b = q:Dequeue(), q:Dequeue()
                    got = table.concat({ a.Length, a:ReadInt(), a:ReadString(), b:ReadByte(), b:ReadShort(), b:ReadBytes(b.BytesAvailable) }, ' ')
                end
            end");
        LuaState lua = StartLua();
        // sent becomes non-nil only after the connection succeeded and both packets were sent, so
        // a connection is waiting to be accepted.
        Assert.True(PlayerLoop.RunUntil(() => lua.DoString("return sent")[0] != null, 30f));
        using (Socket peer = server.AcceptSocket())
        {
            // Each Lua body is 13 bytes: byte 1, short 2, int 4, string 'p1' as a 2-byte length
            // plus 2 chars, and the raw bytes 00-7A. With the 4-byte prefix that is 17 per packet,
            // or 34 for both.
            var got = new byte[34];
            for (int n = 0; n < got.Length;) n += peer.Receive(got, n, got.Length - n, SocketFlags.None);
            // Values are big-endian, so WriteShort(-1) gives FF-FF and WriteInt(256) gives
            // 00-00-01-00.
            Assert.Equal("00-00-00-0D-01-FF-FF-00-00-01-00-00-02-70-31-00-7A-00-00-00-0D-02-FF-FE-00-00-02-00-00-02-70-32-00-7A", BitConverter.ToString(got));
            // The first body reads back as length 8, int 00-00-01-02 = 258 and string 'hi'. The
            // second reads as byte 7, short FF-FE = -2 and the remaining bytes 'ok'. Both go out
            // in one write, so Update has to split them.
            peer.Send(Packet(0, 0, 1, 2, 0, 2, (byte)'h', (byte)'i').Concat(Packet(7, 0xFF, 0xFE, (byte)'o', (byte)'k')).ToArray());
            Assert.True(PlayerLoop.RunUntil(() => lua.DoString("return got")[0] != null, 5f));
            Assert.Equal("8 258 hi 7 -2 ok", lua.DoString("return got")[0]);
        }
    }

    [Fact]
    public void UpdateQueuesEveryWholePacketInOrder()
    {
        using (Socket peer = Open())
        {
            // Bodies of 1, 2 and 3 bytes frame to 5, 6 and 7 bytes, 18 in total. Holding back the
            // last 5 leaves the third packet 2 bytes short, so only 2 packets may be queued until
            // the rest arrives.
            byte[] data = Packet(1).Concat(Packet(2, 3)).Concat(Packet(4, 5, 6)).ToArray();
            Pump(peer, data, 0, data.Length - 5, 2);
            Pump(peer, data, data.Length - 5, 5, 3);
            Assert.Equal(new[] { "01", "02-03", "04-05-06" }, queue.Select(b => BitConverter.ToString(b.ToArray())));
        }
    }

    [Theory]
    [InlineData("DisConnect")]
    [InlineData("RealDisConnect")]
    public void ClosingLeavesItDisconnected(string close)
    {
        using (Socket peer = Open())
        {
            // Calls the close method by name through reflection so one test covers both.
            typeof(GameNet).GetMethod(close).Invoke(net, null);
            Assert.False(net.IsConnected());
            // A readable poll within one second shows that the peer observed the close.
            Assert.True(peer.Poll(1000000, SelectMode.SelectRead));
            // A send after closing is expected to log the not-connected message.
            net.Send(new ByteArray(new byte[] { 1 }));
            Assert.Contains("send while not connected", Log);
        }
    }

    [Fact]
    public void RefusedConnectCallsBackFalseAndLogConnectUsesTheLastQueue()
    {
        // Starting and stopping a listener yields a loopback port that nothing listens on, so the
        // connect below is refused.
        var closed = new TcpListener(IPAddress.Loopback, 0);
        closed.Start();
        int port = ((IPEndPoint)closed.LocalEndpoint).Port;
        closed.Stop();
        Assert.False(Run(net.Connect("127.0.0.1", port, queue)));
        Assert.False(net.IsConnected());
        // LogConnect takes no queue, yet the packet below must land in queue, the one given to the
        // earlier failed Connect.
        Assert.True(Run(net.LogConnect("127.0.0.1", Port)));
        Assert.Contains("GameNet: connecting to 127.0.0.1:" + Port, Log);
        using (Socket peer = server.AcceptSocket())
        {
            // Packet(7) is 5 bytes: the 4-byte prefix plus one body byte.
            Pump(peer, Packet(7), 0, 5, 1);
            Assert.Equal(new byte[] { 7 }, queue.Single().ToArray());
        }
    }

    [Theory]
    [InlineData("127.0.0.1", AddressFamily.InterNetwork)]
    [InlineData("localhost", AddressFamily.Unspecified)]
    public void GetIPTypeChoosesTheFamilyConnectUses(string host, AddressFamily literal)
    {
        using (var lua = new LuaState())
        {
            LuaBinder.Bind(lua);
            // GetIPType returns the address string and its AddressFamily; the last two arguments
            // are passed as nil from Lua.
            object[] r = lua.DoString("return GameNet.GetIPType('" + host + "', '80', nil, nil)");
            var ip = IPAddress.Parse((string)r[0]);
            Assert.True(IPAddress.IsLoopback(ip));
            Assert.Equal(ip.AddressFamily, (AddressFamily)r[1]);
            // localhost may resolve to an IPv4 or an IPv6 loopback address, so only the literal
            // address pins the family.
            if (literal != AddressFamily.Unspecified) Assert.Equal(literal, ip.AddressFamily);
            Open(host).Dispose();
            // Connecting to the same host must record the family that GetIPType chose.
            Assert.Equal(ip.AddressFamily, net.mAddressFamily);
        }
    }

    /// <summary>
    /// Stops the listener, then closes the client, then lets the base class tear down the scene.
    /// </summary>
    public override void Dispose()
    {
        server.Stop();
        net.RealDisConnect();
        base.Dispose();
    }
}
