// Stand-in for the game's servers (game, club and versus), written so that the client can run
// here. It is not the real game server: it keeps no accounts or data beyond one run, and answers
// every request R_X with its reply A_X, whose body is the result code 0 followed by zeros (the
// client reads that as success with empty lists and blank strings) unless the data folder holds a
// file named after the reply (or after the reply and the request's leading bytes). A file named
// after a request with ".push" lists the messages to send on that connection after the request's
// reply, as the real servers send them on their own (after a request whose body starts with given
// bytes only, some time later, or after a later request, as the file says); a message's values can
// copy bytes of what the client sent on the connection.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;

namespace GameServer
{
    public enum ServerKind { Game, Club, Versus }

    public class StandInServer : IDisposable
    {
        /// <summary>Zeros after a reply's own values: more than any reply's fixed part.</summary>
        public const int ZeroPadding = 4096;

        static readonly string[] LoadPackets = { "E_LOAD_GAMEINFO", "E_LOAD_CARDINFO", "E_LOAD_ITEMINFO", "E_LOAD_CLUBINFO" };

        readonly string packetKey;
        readonly string dataDir;
        readonly List<TcpListener> listeners = new List<TcpListener>();
        readonly object teamLock = new object();
        bool teamExists;
        byte teamNo;
        string teamName;
        int gamePort;
        int clubPort;
        int versusPort;

        public TextWriter log = Console.Out;

        public StandInServer(string packetKey, string dataDir)
        {
            this.packetKey = packetKey;
            this.dataDir = dataDir;
        }

        /// <summary>
        /// Listens on 127.0.0.1 at the port (0 takes a free one) and returns the port.
        /// </summary>
        public int Listen(ServerKind kind, int port)
        {
            TcpListener listener = new TcpListener(IPAddress.Loopback, port);
            listener.Start();
            listeners.Add(listener);
            port = ((IPEndPoint)listener.LocalEndpoint).Port;
            if (kind == ServerKind.Game)
                gamePort = port;
            if (kind == ServerKind.Club)
                clubPort = port;
            if (kind == ServerKind.Versus)
                versusPort = port;
            Thread thread = new Thread(() => Accept(kind, listener)) { IsBackground = true, Name = kind + " accept" };
            thread.Start();
            Log("{0} server listening on 127.0.0.1:{1}", kind, port);
            return port;
        }

        public void Dispose()
        {
            foreach (TcpListener listener in listeners)
                listener.Stop();
        }

        void Accept(ServerKind kind, TcpListener listener)
        {
            while (true)
            {
                TcpClient client;
                try { client = listener.AcceptTcpClient(); }
                catch (Exception) { return; }
                Thread thread = new Thread(() => Serve(kind, client)) { IsBackground = true, Name = kind + " client" };
                thread.Start();
            }
        }

        void Serve(ServerKind kind, TcpClient client)
        {
            Type codes = kind == ServerKind.Game ? typeof(PROTOCOL_TYPE) : kind == ServerKind.Club ? typeof(PROTOCOL_TYPE_CX) : typeof(PROTOCOL_TYPE_AX);
            Log("{0}: client {1} connected", kind, client.Client.RemoteEndPoint);
            using (client)
            using (NetworkStream stream = client.GetStream())
            {
                try
                {
                    ushort protocol;
                    byte[] body;
                    Session session = new Session();
                    while (PacketFrame.Read(stream, packetKey, out protocol, out _, out body))
                    {
                        string name = Enum.GetName(codes, (int)protocol);
                        Log("{0}: <- {1} ({2}), {3} bytes: {4}", kind, name ?? "unknown", protocol, body.Length, Convert.ToHexString(body));
                        if (name != null)
                        {
                            session.sent[name] = body;
                            Answer(kind, codes, name, body, stream, session);
                            Push(kind, codes, name, body, stream, session);
                        }
                    }
                }
                catch (Exception e)
                {
                    Log("{0}: connection ended: {1}", kind, e.Message);
                }
            }
            Log("{0}: client disconnected", kind);
        }

        /// <summary>
        /// R_X gets A_X; a numbered request (R_TEAM_CREATE2) gets the reply of its first form when
        /// it has none of its own. Notices (N_) get nothing.
        /// </summary>
        void Answer(ServerKind kind, Type codes, string request, byte[] body, NetworkStream stream, Session session)
        {
            if (!request.StartsWith("R_"))
                return;
            string reply = "A_" + request.Substring(2);
            if (!Enum.IsDefined(codes, reply))
                reply = reply.TrimEnd('0', '1', '2', '3', '4', '5', '6', '7', '8', '9');
            if (!Enum.IsDefined(codes, reply))
            {
                Log("{0}: no reply type for {1}", kind, request);
                return;
            }

            if (reply == "A_GAMEACCOUNT_LOGIN")
            {
                bool pushLoads;
                lock (teamLock)
                    pushLoads = teamExists || HasFile(LoadPackets[0]);
                byte[] login = FromFile(reply) ?? LoginReply(pushLoads);
                Send(kind, codes, reply, login, stream);
                if (pushLoads)
                    PushLoads(kind, codes, stream);
                return;
            }

            byte[] answer = FromFile(KeyedReply(reply, body), session) ?? (reply == "A_CLUB_CONNECT" ? AddressReply(clubPort) : Zeros(1));
            Send(kind, codes, reply, answer, stream);
            if (reply == "A_TEAM_CREATE" && answer[0] == 0)
            {
                lock (teamLock)
                {
                    ReadTeam(request, body);
                    teamExists = true;
                }
                PushLoads(kind, codes, stream);
            }
        }

        /// <summary>
        /// "A_X.HEX" takes the place of "A_X" after a request whose body starts with those bytes
        /// (hex, as the log shows them: "A_TURNVERSUS_MATCH_PLAY.00"), as "REQUEST.HEX.push" does
        /// for the pushes.
        /// </summary>
        string KeyedReply(string reply, byte[] body)
        {
            if (string.IsNullOrEmpty(dataDir))
                return reply;
            string hex = Convert.ToHexString(body);
            foreach (string path in Directory.GetFiles(dataDir, reply + ".*"))
            {
                string key = Path.GetFileName(path).Substring(reply.Length).TrimStart('.');
                if (key.Length > 0 && key.All(Uri.IsHexDigit) && hex.StartsWith(key, StringComparison.OrdinalIgnoreCase))
                    return reply + "." + key;
            }
            return reply;
        }

        /// <summary>
        /// The messages that the data folder's "REQUEST.push" names, one a line ('#' starts a comment
        /// line), each sent with the values of its own file (zeros without one). "REQUEST.HEX.push"
        /// takes the place of "REQUEST.push" after a request whose body starts with those bytes (hex,
        /// as the log shows them: "N_MATCH_STATUS.1C.push"). A line "NAME.SUFFIX" sends NAME with the
        /// values of the file "NAME.SUFFIX", so one message can go out with different values; a line
        /// "wait MS" waits that many milliseconds first, as a message that comes later (from another
        /// player) does. A line "on REQUEST" or "on REQUEST.HEX" keeps the lines after it for the
        /// connection's next such request, which they answer in place of its own push file, as a
        /// server answers a player's next message from what came before; the latest kept answer goes
        /// first.
        /// </summary>
        void Push(ServerKind kind, Type codes, string request, byte[] body, NetworkStream stream, Session session)
        {
            string hex = Convert.ToHexString(body);
            int kept = session.kept.FindLastIndex(k => Keyed(k.Key, request, hex));
            if (kept >= 0)
            {
                List<string> lines = session.kept[kept].Value;
                session.kept.RemoveAt(kept);
                Push(kind, codes, lines, stream, session);
                return;
            }
            string path = PushPath(request, body);
            if (path != null)
                Push(kind, codes, File.ReadAllLines(path).Select(l => l.Trim()).Where(l => l.Length > 0 && !l.StartsWith("#")).ToList(), stream, session);
        }

        void Push(ServerKind kind, Type codes, List<string> lines, NetworkStream stream, Session session)
        {
            for (int i = 0; i < lines.Count; i++)
            {
                string line = lines[i];
                if (line.StartsWith("on "))
                {
                    session.kept.Add(new KeyValuePair<string, List<string>>(line.Substring(3).Trim(), lines.GetRange(i + 1, lines.Count - i - 1)));
                    return;
                }
                if (line.StartsWith("wait "))
                {
                    Thread.Sleep(int.Parse(line.Substring(5), CultureInfo.InvariantCulture));
                    continue;
                }
                string message = line.Split('.')[0];
                if (!Enum.IsDefined(codes, message))
                {
                    Log("{0}: no message {1} on this server", kind, message);
                    continue;
                }
                Send(kind, codes, message, FromFile(line, session) ?? Zeros(1), stream);
            }
        }

        /// <summary>"REQUEST" or "REQUEST.HEX" names the request, and the leading bytes of its body.</summary>
        static bool Keyed(string key, string request, string hex)
        {
            int dot = key.IndexOf('.');
            string name = dot < 0 ? key : key.Substring(0, dot);
            return name == request && (dot < 0 || hex.StartsWith(key.Substring(dot + 1), StringComparison.OrdinalIgnoreCase));
        }

        string PushPath(string request, byte[] body)
        {
            if (string.IsNullOrEmpty(dataDir))
                return null;
            string hex = Convert.ToHexString(body);
            foreach (string path in Directory.GetFiles(dataDir, request + ".*.push"))
            {
                string key = Path.GetFileName(path);
                key = key.Substring(request.Length + 1, key.Length - request.Length - ".push".Length - 1);
                if (hex.StartsWith(key, StringComparison.OrdinalIgnoreCase))
                    return path;
            }
            return FilePath(request + ".push");
        }

        /// <summary>
        /// Code 0 when the load packets follow, 1 (logged in, no team yet) when they don't; then the
        /// time code, this game server's address and an empty security token.
        /// </summary>
        byte[] LoginReply(bool pushLoads)
        {
            MemoryStream ms = new MemoryStream();
            BinaryWriter bw = new BinaryWriter(ms);
            bw.Write((byte)(pushLoads ? 0 : 1));
            bw.Write(0);
            WriteText(bw, "127.0.0.1", Encoding.Unicode);
            bw.Write((ushort)gamePort);
            WriteText(bw, string.Empty, Encoding.UTF8);
            bw.Write(new byte[ZeroPadding]);
            return ms.ToArray();
        }

        /// <summary>Code 0, then the address of this stand-in's server at port (A_CLUB_CONNECT).</summary>
        static byte[] AddressReply(int port)
        {
            MemoryStream ms = new MemoryStream();
            BinaryWriter bw = new BinaryWriter(ms);
            bw.Write((byte)0);
            WriteText(bw, "127.0.0.1", Encoding.Unicode);
            bw.Write((ushort)port);
            bw.Write(new byte[ZeroPadding]);
            return ms.ToArray();
        }

        void PushLoads(ServerKind kind, Type codes, NetworkStream stream)
        {
            foreach (string load in LoadPackets)
            {
                byte[] body = FromFile(load);
                if (body == null && load == "E_LOAD_GAMEINFO" && teamExists)
                {
                    // The team made in this run: its number and name lead the game info.
                    MemoryStream ms = new MemoryStream();
                    BinaryWriter bw = new BinaryWriter(ms);
                    bw.Write(teamNo);
                    WriteText(bw, teamName, Encoding.Unicode);
                    bw.Write(new byte[ZeroPadding]);
                    body = ms.ToArray();
                }
                Send(kind, codes, load, body ?? Zeros(0), stream);
            }
        }

        /// <summary>
        /// R_TEAM_CREATE: team number, name ...; R_TEAM_CREATE2: name, team number ...
        /// </summary>
        void ReadTeam(string request, byte[] body)
        {
            BinaryReader br = new BinaryReader(new MemoryStream(body));
            if (request == "R_TEAM_CREATE2")
            {
                teamName = ReadText(br);
                teamNo = br.ReadByte();
            }
            else
            {
                teamNo = br.ReadByte();
                teamName = ReadText(br);
            }
            Log("Game: team {0} \"{1}\" created", teamNo, teamName);
        }

        void Send(ServerKind kind, Type codes, string name, byte[] body, NetworkStream stream)
        {
            ushort code = (ushort)(int)Enum.Parse(codes, name);
            byte[] frame = PacketFrame.Build(code, PACKET_ENCRYPT_TYPE.pET_NONE, 0, body, packetKey);
            lock (stream)
                stream.Write(frame, 0, frame.Length);
            Log("{0}: -> {1} ({2})", kind, name, code);
        }

        static byte[] Zeros(int codeAndValues)
        {
            return new byte[codeAndValues + ZeroPadding];
        }

        string FilePath(string name)
        {
            if (string.IsNullOrEmpty(dataDir))
                return null;
            string path = Path.Combine(dataDir, name);
            if (File.Exists(path))
                return path;
            path += ".txt";
            return File.Exists(path) ? path : null;
        }

        bool HasFile(string name) { return FilePath(name) != null; }

        /// <summary>
        /// The reply's values from the data folder, one a line as "type value" (byte 0, int 12,
        /// string Tigers ...; '#' starts a comment line), followed by zeros. Null without a file.
        /// "bytes REQUEST OFFSET COUNT" copies COUNT bytes from OFFSET of the body that the
        /// connection's last REQUEST carried (zeros where it carried none), as a server builds a
        /// message from what the players sent.
        /// </summary>
        byte[] FromFile(string name, Session session = null)
        {
            string path = FilePath(name);
            if (path == null)
                return null;
            MemoryStream ms = new MemoryStream();
            BinaryWriter bw = new BinaryWriter(ms);
            int lineNo = 0;
            foreach (string raw in File.ReadAllLines(path))
            {
                lineNo++;
                string line = raw.Trim();
                if (line.Length == 0 || line.StartsWith("#"))
                    continue;
                int space = line.IndexOf(' ');
                string type = space < 0 ? line : line.Substring(0, space);
                string value = space < 0 ? string.Empty : line.Substring(space + 1);
                CultureInfo inv = CultureInfo.InvariantCulture;
                switch (type)
                {
                    case "byte": bw.Write(byte.Parse(value, inv)); break;
                    case "sbyte": bw.Write(sbyte.Parse(value, inv)); break;
                    case "bool": bw.Write((byte)(bool.Parse(value) ? 1 : 0)); break;
                    case "short": bw.Write(short.Parse(value, inv)); break;
                    case "ushort": bw.Write(ushort.Parse(value, inv)); break;
                    case "int": bw.Write(int.Parse(value, inv)); break;
                    case "uint": bw.Write(uint.Parse(value, inv)); break;
                    case "long": bw.Write(long.Parse(value, inv)); break;
                    case "float": bw.Write(float.Parse(value, inv)); break;
                    case "double": bw.Write(double.Parse(value, inv)); break;
                    case "string": WriteText(bw, value, Encoding.Unicode); break;
                    case "stringA": WriteText(bw, value, Encoding.UTF8); break;
                    case "port": bw.Write((ushort)(value == "versus" ? versusPort : value == "club" ? clubPort : gamePort)); break;
                    case "bytes": bw.Write(Copied(session, value.Split(' '))); break;
                    default: throw new InvalidDataException(string.Format("{0}:{1}: unknown type '{2}'", path, lineNo, type));
                }
            }
            bw.Write(new byte[ZeroPadding]);
            return ms.ToArray();
        }

        static byte[] Copied(Session session, string[] from)
        {
            byte[] body = null;
            session?.sent.TryGetValue(from[0], out body);
            int offset = int.Parse(from[1], CultureInfo.InvariantCulture);
            byte[] bytes = new byte[int.Parse(from[2], CultureInfo.InvariantCulture)];
            if (body != null && offset < body.Length)
                Array.Copy(body, offset, bytes, 0, Math.Min(bytes.Length, body.Length - offset));
            return bytes;
        }

        /// <summary>Strings as the client writes them: UInt16 byte count, then the bytes.</summary>
        static void WriteText(BinaryWriter bw, string text, Encoding encoding)
        {
            byte[] bytes = encoding.GetBytes(text);
            bw.Write((ushort)bytes.Length);
            bw.Write(bytes);
        }

        static string ReadText(BinaryReader br)
        {
            int size = br.ReadUInt16();
            return Encoding.Unicode.GetString(br.ReadBytes(size));
        }

        /// <summary>What the stand-in keeps of one connection: each request's last body, and the
        /// answers kept for later requests ("on").</summary>
        class Session
        {
            public readonly Dictionary<string, byte[]> sent = new Dictionary<string, byte[]>();
            public readonly List<KeyValuePair<string, List<string>>> kept = new List<KeyValuePair<string, List<string>>>();
        }

        void Log(string format, params object[] args)
        {
            TextWriter w = log;
            if (w != null)
                lock (w)
                    w.WriteLine(format, args);
        }
    }
}
