using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Sockets;
using System.Threading;
using UnityEngine;

/// <summary>
/// The client's connections to the game server (GSERVER), the versus match server (ASERVER) and
/// the club server (CSERVER): one TCP connection each, one PacketFrame a message. Socket threads
/// only queue what they get; Update, which AppNetwork runs once a frame, hands connect results and
/// received packets to the registered callbacks on the main loop.
/// </summary>
public partial class NetworkManager : Singleton<NetworkManager>
{
    private class Session
    {
        public string host;
        public ushort port;
        public TcpClient client;
        public NetworkStream stream;
        public bool connected;
        /// <summary>Counts the connections; what an older one queued is dropped.</summary>
        public int generation;
        public int tokenIndex;
        public readonly Dictionary<int, int> tickets = new Dictionary<int, int>();
        /// <summary>Packets written before the connection came up (PacketWriter's bQueue).</summary>
        public readonly List<QueuedPacket> sendQ = new List<QueuedPacket>();

        public int ticket
        {
            get
            {
                int timecode;
                return tickets.TryGetValue(tokenIndex, out timecode) ? timecode : 0;
            }
        }
    }

    private struct QueuedPacket
    {
        public ushort protocol;
        public PACKET_ENCRYPT_TYPE encrypt;
        public byte[] body;
    }

    private readonly Session[] sessions = new Session[(int)SERVER_TYPE.SERVER_MAX];
    private readonly Queue<Action> mainQ = new Queue<Action>();
    private AppNetwork app;

    private NetworkCallBack.OnRecvMessage recv;
    private NetworkCallBack.OnRecvMessageAx recvAx;
    private NetworkCallBack.OnRecvMessageCx recvCx;

    public NetworkManager()
    {
        for (int i = 0; i < sessions.Length; i++)
            sessions[i] = new Session();
    }

    /// <summary>
    /// Takes the app's network side: its packet key and the per-frame Update. A null app keeps the
    /// one given before.
    /// </summary>
    public void Initialize(AppNetwork app)
    {
        if (app != null)
            this.app = app;
    }

    private string packetKey { get { return app != null ? app.packetKey : null; } }

    public void UpdateAddress(SERVER_TYPE type, string host, ushort port)
    {
        Session s = sessions[(int)type];
        s.host = host;
        s.port = port;
    }

    public int FindToken(SERVER_TYPE type)
    {
        return sessions[(int)type].tokenIndex;
    }

    /// <summary>
    /// Stores the server's time code as the ticket at that index; every later packet to that
    /// server carries it in its header.
    /// </summary>
    public void UpdateTicket(SERVER_TYPE type, int index, int timecode)
    {
        Session s = sessions[(int)type];
        s.tickets[index] = timecode;
        s.tokenIndex = index;
    }

    public PacketWriter PacketEx(PROTOCOL_TYPE type, PACKET_ENCRYPT_TYPE encrypt = PACKET_ENCRYPT_TYPE.pET_NONE)
    {
        return new PacketWriter(this, (ushort)type, type.ToString(), encrypt);
    }

    public PacketWriter PacketEx(PROTOCOL_TYPE_AX type, PACKET_ENCRYPT_TYPE encrypt = PACKET_ENCRYPT_TYPE.pET_NONE)
    {
        return new PacketWriter(this, (ushort)type, type.ToString(), encrypt);
    }

    public PacketWriter PacketEx(PROTOCOL_TYPE_CX type, PACKET_ENCRYPT_TYPE encrypt = PACKET_ENCRYPT_TYPE.pET_NONE)
    {
        return new PacketWriter(this, (ushort)type, type.ToString(), encrypt);
    }

    public void CallBackRecv(NetworkCallBack.OnRecvMessage callback) { recv = callback; }
    public void CallBackRecvAx(NetworkCallBack.OnRecvMessageAx callback) { recvAx = callback; }
    public void CallBackRecvCx(NetworkCallBack.OnRecvMessageCx callback) { recvCx = callback; }

    public bool IsConnected(SERVER_TYPE type)
    {
        return sessions[(int)type].connected;
    }

    /// <summary>
    /// Drops the packets that wait for a connection.
    /// </summary>
    public void ResetSendQ()
    {
        foreach (Session s in sessions)
            s.sendQ.Clear();
    }

    /// <summary>
    /// Opens the connection to the address last given by UpdateAddress, closing one that is open.
    /// The callback gets the outcome on the main loop; on success the queued packets go out first.
    /// </summary>
    public void ConnectToServerEx(NetworkCallBack.OnConnectResult callback, SERVER_TYPE type)
    {
        Disconnect(type);
        Session s = sessions[(int)type];
        int generation = s.generation;
        string host = s.host;
        ushort port = s.port;
        ThreadPool.QueueUserWorkItem(_ =>
        {
            TcpClient client = new TcpClient();
            try
            {
                client.NoDelay = true;
                client.Connect(host, port);
            }
            catch (Exception e)
            {
                client.Dispose();
                Debug.LogWarningFormat("[NET] {0} connect to {1}:{2} failed: {3}", type, host, port, e.Message);
                Post(() => { if (callback != null) callback(Outcome(type, e.Message)); });
                return;
            }
            Post(() => OnConnected(type, generation, client, callback));
        });
    }

    private void OnConnected(SERVER_TYPE type, int generation, TcpClient client, NetworkCallBack.OnConnectResult callback)
    {
        Session s = sessions[(int)type];
        if (s.generation != generation)
        {
            // Disconnect or another connect came first: this connection is not wanted any more.
            client.Dispose();
            if (callback != null)
                callback(Outcome(type, "connection dropped"));
            return;
        }
        s.client = client;
        s.stream = client.GetStream();
        s.connected = true;
        NetworkStream stream = s.stream;
        string key = packetKey;
        Thread thread = new Thread(() => ReceiveLoop(type, generation, stream, key));
        thread.IsBackground = true;
        thread.Name = "NET " + type;
        thread.Start();

        List<QueuedPacket> queued = new List<QueuedPacket>(s.sendQ);
        s.sendQ.Clear();
        foreach (QueuedPacket data in queued)
            Send(type, data.protocol, data.encrypt, data.body, false);

        if (callback != null)
            callback(Outcome(type, null));
    }

    private static NetworkResult Outcome(SERVER_TYPE type, string error)
    {
        return new NetworkResult { bResult = error == null, strErrorMessage = error, ServerType = type };
    }

    public void Disconnect(SERVER_TYPE type)
    {
        Session s = sessions[(int)type];
        s.generation++;
        s.connected = false;
        if (s.client != null)
        {
            s.client.Dispose();
            s.client = null;
            s.stream = null;
        }
    }

    /// <summary>
    /// Writes one packet to the server's connection (PacketWriter's SendPacket calls end here).
    /// Without a connection the packet waits in the send queue when bQueue says so; else false.
    /// </summary>
    internal bool Send(SERVER_TYPE type, ushort protocol, PACKET_ENCRYPT_TYPE encrypt, byte[] body, bool bQueue)
    {
        Session s = sessions[(int)type];
        if (!s.connected)
        {
            if (!bQueue)
                return false;
            s.sendQ.Add(new QueuedPacket { protocol = protocol, encrypt = encrypt, body = body });
            return true;
        }
        try
        {
            byte[] frame = PacketFrame.Build(protocol, encrypt, s.ticket, body, packetKey);
            s.stream.Write(frame, 0, frame.Length);
            return true;
        }
        catch (Exception e)
        {
            Debug.LogErrorFormat("[NET] {0} send {1} failed: {2}", type, protocol, e.Message);
            if (e is IOException || e is ObjectDisposedException)
                Disconnect(type);
            return false;
        }
    }

    private void ReceiveLoop(SERVER_TYPE type, int generation, NetworkStream stream, string key)
    {
        try
        {
            ushort protocol;
            byte[] body;
            while (PacketFrame.Read(stream, key, out protocol, out _, out body))
            {
                ushort code = protocol;
                byte[] data = body;
                Post(() => Dispatch(type, generation, code, data));
            }
        }
        catch (Exception e)
        {
            if (sessions[(int)type].generation == generation)
                Debug.LogWarningFormat("[NET] {0} receive stopped: {1}", type, e.Message);
        }
        Post(() =>
        {
            Session s = sessions[(int)type];
            if (s.generation == generation && s.connected)
            {
                Debug.LogWarningFormat("[NET] {0} connection closed by the server", type);
                Disconnect(type);
            }
        });
    }

    private void Dispatch(SERVER_TYPE type, int generation, ushort code, byte[] body)
    {
        if (sessions[(int)type].generation != generation)
            return;
        PacketRead reader = new PacketRead(body);
        switch (type)
        {
            case SERVER_TYPE.ASERVER:
                if (recvAx != null) recvAx((PROTOCOL_TYPE_AX)code, reader);
                break;
            case SERVER_TYPE.CSERVER:
                if (recvCx != null) recvCx((PROTOCOL_TYPE_CX)code, reader);
                break;
            default:
                if (recv != null) recv((PROTOCOL_TYPE)code, reader);
                break;
        }
    }

    private void Post(Action action)
    {
        lock (mainQ)
            mainQ.Enqueue(action);
    }

    /// <summary>
    /// Runs on the main loop once a frame: what the sockets queued since the last frame, in order,
    /// then the delayed messages that are due.
    /// </summary>
    public void Update()
    {
        while (true)
        {
            Action action;
            lock (mainQ)
            {
                if (mainQ.Count == 0)
                    break;
                action = mainQ.Dequeue();
            }
            action();
        }
        UpdateMessages();
    }

    partial void UpdateMessages();
}
