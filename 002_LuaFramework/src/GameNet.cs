using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.Net;
using System.Net.Sockets;
using System.Threading.Tasks;
using Debug = UnityEngine.Debug;

/// <summary>
/// TCP client of the game server. Each packet is a 4-byte big-endian length (of the body)
/// followed by the body. Connect/LogConnect are coroutines that report through connectedCall;
/// Update, pumped every frame, puts each whole packet that arrived into the queue given to
/// Connect.
/// </summary>
public class GameNet
{
    private const int HeadLength = 4;
    private const float ConnectTimeoutSeconds = 10f;
    private static readonly EndianBitConverter converter = new BigEndianBitConverter();

    /// <summary>
    /// Read buffer for one socket read; a packet may span several reads.
    /// </summary>
    public byte[] receiveBuff = new byte[8192];
    public Action<bool> connectedCall;
    public bool isSending;
    public AddressFamily mAddressFamily = AddressFamily.InterNetwork;

    private Socket m_socket;
    private Queue<ByteArray> m_queue;
    private byte[] m_pending = new byte[8192];
    private int m_pendingCount;

    public GameNet()
    {
    }

    public IEnumerator Connect(string host, int port, Queue<ByteArray> queue)
    {
        m_queue = queue;
        return DoConnect(host, port);
    }

    /// <summary>
    /// Connect with a log line for each step; packets go to the queue of the last Connect.
    /// </summary>
    public IEnumerator LogConnect(string host, int port)
    {
        Debug.Log("GameNet: connecting to " + host + ":" + port);
        return DoConnect(host, port);
    }

    private IEnumerator DoConnect(string host, int port)
    {
        RealDisConnect();
        string ip;
        AddressFamily family;
        Socket socket;
        Task task;
        try
        {
            GetIPType(host, port.ToString(), out ip, out family);
            mAddressFamily = family;
            socket = new Socket(family, SocketType.Stream, ProtocolType.Tcp);
            socket.NoDelay = true;
            task = socket.ConnectAsync(IPAddress.Parse(ip), port);
        }
        catch (Exception e)
        {
            Debug.LogError("GameNet: connect to " + host + ":" + port + " failed: " + e.Message);
            OnConnected(false);
            yield break;
        }
        m_socket = socket;
        Stopwatch watch = Stopwatch.StartNew();
        while (!task.IsCompleted && watch.Elapsed.TotalSeconds < ConnectTimeoutSeconds)
        {
            yield return null;
        }
        if (m_socket != socket)
        {
            // Disconnected or reconnected while this attempt was under way.
            socket.Close();
            yield break;
        }
        if (!task.IsCompleted || task.IsFaulted || task.IsCanceled || !socket.Connected)
        {
            string reason = task.Exception != null ? task.Exception.GetBaseException().Message : "timed out";
            Debug.LogError("GameNet: connect to " + host + ":" + port + " failed: " + reason);
            RealDisConnect();
            OnConnected(false);
            yield break;
        }
        OnConnected(true);
    }

    private void OnConnected(bool ok)
    {
        if (connectedCall != null)
        {
            connectedCall(ok);
        }
    }

    public bool IsConnected()
    {
        return m_socket != null && m_socket.Connected;
    }

    /// <summary>
    /// Writes one packet: the body's length (4 bytes, big-endian), then the body.
    /// </summary>
    public void Send(ByteArray byteArray)
    {
        if (!IsConnected())
        {
            Debug.LogWarning("GameNet: send while not connected");
            return;
        }
        byte[] body = byteArray.ToArray();
        byte[] packet = new byte[HeadLength + body.Length];
        converter.CopyBytes(body.Length, packet, 0);
        Buffer.BlockCopy(body, 0, packet, HeadLength, body.Length);
        isSending = true;
        try
        {
            int sent = 0;
            while (sent < packet.Length)
            {
                sent += m_socket.Send(packet, sent, packet.Length - sent, SocketFlags.None);
            }
        }
        catch (Exception e)
        {
            Debug.LogError("GameNet: send failed: " + e.Message);
            DisConnect();
        }
        finally
        {
            isSending = false;
        }
    }

    /// <summary>
    /// Reads what has arrived without blocking and queues every whole packet, in order.
    /// </summary>
    public void Update()
    {
        if (!IsConnected())
        {
            return;
        }
        try
        {
            if (receiveBuff == null || receiveBuff.Length == 0)
            {
                receiveBuff = new byte[8192];
            }
            while (m_socket != null && m_socket.Available > 0)
            {
                int count = m_socket.Receive(receiveBuff, 0, Math.Min(m_socket.Available, receiveBuff.Length), SocketFlags.None);
                Append(receiveBuff, count);
                ReadPackets();
            }
            // Readable with nothing to read: the server closed the connection.
            if (m_socket != null && m_socket.Poll(0, SelectMode.SelectRead) && m_socket.Available == 0)
            {
                Debug.LogWarning("GameNet: connection closed by the server");
                DisConnect();
            }
        }
        catch (Exception e)
        {
            Debug.LogError("GameNet: receive failed: " + e.Message);
            DisConnect();
        }
    }

    private void Append(byte[] data, int count)
    {
        if (m_pendingCount + count > m_pending.Length)
        {
            Array.Resize(ref m_pending, Math.Max(m_pendingCount + count, m_pending.Length * 2));
        }
        Buffer.BlockCopy(data, 0, m_pending, m_pendingCount, count);
        m_pendingCount += count;
    }

    private void ReadPackets()
    {
        int offset = 0;
        while (m_pendingCount - offset >= HeadLength)
        {
            int length = converter.ToInt32(m_pending, offset);
            if (length < 0)
            {
                throw new InvalidOperationException("bad packet length " + length);
            }
            if (m_pendingCount - offset - HeadLength < length)
            {
                break;
            }
            byte[] body = new byte[length];
            Buffer.BlockCopy(m_pending, offset + HeadLength, body, 0, length);
            offset += HeadLength + length;
            if (m_queue != null)
            {
                m_queue.Enqueue(new ByteArray(body));
            }
        }
        // Keep the start of an unfinished packet for the next read.
        Buffer.BlockCopy(m_pending, offset, m_pending, 0, m_pendingCount - offset);
        m_pendingCount -= offset;
    }

    /// <summary>
    /// Graceful close: lets what was sent go out first. Packets already queued stay queued.
    /// </summary>
    public void DisConnect()
    {
        Socket socket = m_socket;
        m_socket = null;
        m_pendingCount = 0;
        if (socket == null)
        {
            return;
        }
        try
        {
            if (socket.Connected)
            {
                socket.Shutdown(SocketShutdown.Both);
            }
        }
        catch (SocketException)
        {
        }
        socket.Close();
    }

    /// <summary>
    /// Immediate close: unsent data is dropped.
    /// </summary>
    public void RealDisConnect()
    {
        Socket socket = m_socket;
        m_socket = null;
        m_pendingCount = 0;
        if (socket != null)
        {
            socket.Close(0);
        }
    }

    /// <summary>
    /// Back to the state of a new GameNet (connectedCall is kept).
    /// </summary>
    public void Reset()
    {
        RealDisConnect();
        m_queue = null;
        isSending = false;
    }

    /// <summary>
    /// The address to connect to and its family: an IPv6 or IPv4 literal as it is, a host name
    /// through DNS (its first address).
    /// </summary>
    public static void GetIPType(string serverIp, string serverPort, out string newServerIp, out AddressFamily mIPType)
    {
        IPAddress address;
        if (!IPAddress.TryParse(serverIp, out address))
        {
            IPAddress[] addresses = Dns.GetHostAddresses(serverIp);
            if (addresses.Length == 0)
            {
                throw new SocketException((int)SocketError.HostNotFound);
            }
            address = addresses[0];
        }
        newServerIp = address.ToString();
        mIPType = address.AddressFamily;
    }
}
