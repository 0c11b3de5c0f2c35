using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Threading;
using LuaInterface;
using UnityEngine;
using Xunit;

public class NetTests : TestScene
{
    readonly TcpListener server = new TcpListener(IPAddress.IPv6Any, 0);
    readonly Queue<ByteArray> queue = new Queue<ByteArray>();
    readonly List<bool> calls = new List<bool>();
    readonly GameNet net = new GameNet();

    public NetTests()
    {
        server.Server.DualMode = true;
        server.Start();
        new GameObject("GameManager").AddComponent<CoroutineManager>();
        net.connectedCall = calls.Add;
    }

    int Port { get { return ((IPEndPoint)server.LocalEndpoint).Port; } }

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

    static byte[] Packet(params byte[] body)
    {
        var p = new byte[4 + body.Length];
        new BigEndianBitConverter().CopyBytes(body.Length, p, 0);
        body.CopyTo(p, 4);
        return p;
    }

    void Pump(Socket peer, byte[] data, int from, int count)
    {
        peer.Send(data, from, count, SocketFlags.None);
        Thread.Sleep(20);
        net.Update();
    }

    [Fact]
    public void LuaConnectsSendsAndReadsPacketsThroughTheWraps()
    {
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
        Assert.True(PlayerLoop.RunUntil(() => lua.DoString("return sent")[0] != null, 30f));
        using (Socket peer = server.AcceptSocket())
        {
            var got = new byte[34];
            for (int n = 0; n < got.Length;) n += peer.Receive(got, n, got.Length - n, SocketFlags.None);
            Assert.Equal("00-00-00-0D-01-FF-FF-00-00-01-00-00-02-70-31-00-7A-00-00-00-0D-02-FF-FE-00-00-02-00-00-02-70-32-00-7A", BitConverter.ToString(got));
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
            byte[] two = Packet(1).Concat(Packet(2, 3)).ToArray(), split = Packet(4, 5, 6);
            Pump(peer, two, 0, two.Length);
            Assert.Equal(new[] { "01", "02-03" }, queue.Select(b => BitConverter.ToString(b.ToArray())));
            queue.Clear();
            Pump(peer, split, 0, 2);
            Assert.Empty(queue);
            Pump(peer, split, 2, 5);
            Assert.Equal(new byte[] { 4, 5, 6 }, queue.Single().ToArray());
        }
    }

    [Theory]
    [InlineData("DisConnect")]
    [InlineData("RealDisConnect")]
    [InlineData("Reset")]
    public void ClosingLeavesItDisconnected(string close)
    {
        using (Socket peer = Open())
        {
            typeof(GameNet).GetMethod(close).Invoke(net, null);
            Assert.False(net.IsConnected());
            Assert.True(peer.Poll(1000000, SelectMode.SelectRead));
            net.Send(new ByteArray(new byte[] { 1 }));
            Assert.Contains("send while not connected", Log);
        }
    }

    [Fact]
    public void RefusedConnectCallsBackFalseAndLogConnectUsesTheLastQueue()
    {
        var closed = new TcpListener(IPAddress.Loopback, 0);
        closed.Start();
        int port = ((IPEndPoint)closed.LocalEndpoint).Port;
        closed.Stop();
        Assert.False(Run(net.Connect("127.0.0.1", port, queue)));
        Assert.False(net.IsConnected());
        Assert.True(Run(net.LogConnect("127.0.0.1", Port)));
        Assert.Contains("GameNet: connecting to 127.0.0.1:" + Port, Log);
        using (Socket peer = server.AcceptSocket())
        {
            Pump(peer, Packet(7), 0, 5);
            Assert.Equal(new byte[] { 7 }, queue.Single().ToArray());
        }
    }

    [Theory]
    [InlineData("127.0.0.1", AddressFamily.InterNetwork)]
    [InlineData("::1", AddressFamily.InterNetworkV6)]
    [InlineData("localhost", AddressFamily.Unspecified)]
    public void GetIPTypeChoosesTheFamilyConnectUses(string host, AddressFamily literal)
    {
        using (var lua = new LuaState())
        {
            LuaBinder.Bind(lua);
            object[] r = lua.DoString("return GameNet.GetIPType('" + host + "', '80', nil, nil)");
            var ip = IPAddress.Parse((string)r[0]);
            Assert.True(IPAddress.IsLoopback(ip));
            Assert.Equal(ip.AddressFamily, (AddressFamily)r[1]);
            if (literal != AddressFamily.Unspecified) Assert.Equal(literal, ip.AddressFamily);
            Open(host).Dispose();
            Assert.Equal(ip.AddressFamily, net.mAddressFamily);
        }
    }

    [Fact]
    public void IsSendingWhileASendIsUnderWay()
    {
        using (Socket peer = Open())
        {
            var send = new Thread(() => net.Send(new ByteArray(new byte[32 << 20])));
            send.Start();
            Assert.True(SpinWait.SpinUntil(() => Volatile.Read(ref net.isSending), 2000));
            var sink = new byte[1 << 20];
            for (int got = 0; got < (32 << 20) + 4;) got += peer.Receive(sink);
            send.Join();
            Assert.False(net.isSending);
        }
    }

    [Fact]
    public void PacketsAreBigEndian()
    {
        var ba = new ByteArray();
        ba.WriteByte(1);
        ba.WriteShort(-2);
        ba.WriteInt(0x01020304);
        ba.WriteString("\u00e9");
        ba.WriteBytes(new byte[] { 9 });
        Assert.Equal("01-FF-FE-01-02-03-04-00-02-C3-A9-09", BitConverter.ToString(ba.ToArray()));
        var read = new ByteArray(ba.ToArray());
        Assert.Equal(new object[] { (byte)1, (short)-2, 0x01020304, "\u00e9", (byte)9 },
            new object[] { read.ReadByte(), read.ReadShort(), read.ReadInt(), read.ReadString(), read.ReadBytes(1)[0] });
        Assert.Throws<IndexOutOfRangeException>(() => read.ReadByte());
        var conv = new BigEndianBitConverter();
        MethodInfo from = typeof(BigEndianBitConverter).GetMethod("FromBytes", BindingFlags.NonPublic | BindingFlags.Instance);
        Assert.Equal(65535L, from.Invoke(conv, new object[] { new byte[] { 0xFF, 0xFF }, 0, 2 }));
        var four = new byte[4];
        conv.CopyBytes(-2, four, 0);
        Assert.Equal(new byte[] { 0xFF, 0xFF, 0xFF, 0xFE }, four);
    }

    [Fact]
    public void MessageHooksAreHandedThePacket()
    {
        var ba = new ByteArray(new byte[] { 1, 2 });
        new GameNetInfo().fill2c(ba); new GameNetInfo().fill2s(ba);
        new IncommingBase().fill2c(ba);
        new IncommingSubData().fill2c(ba); new IncommingSubData().fill2s(ba);
        new OutgoingBase().fill2s(ba);
        new OutgoinSubData().fill(ba); new OutgoinSubData().fill2c(ba); new OutgoinSubData().fill2s(ba);
        Assert.Equal(0, ba.Position);
        Assert.Equal(new byte[] { 1, 2 }, ba.ToArray());
    }

    public override void Dispose()
    {
        server.Stop();
        net.RealDisConnect();
        base.Dispose();
    }
}
