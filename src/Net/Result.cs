namespace Net
{
    /// <summary>
    /// What a protocol handler hands its caller: the server's result code (server, also code) and
    /// a client code that the handler sets when it finds a problem itself (client, 0 when none).
    /// </summary>
    public class Result
    {
        /// <summary>Client code of a request that could not be sent.</summary>
        public const ushort CLIENT_FAILED = 1;
        /// <summary>Client code of a request refused because the same one still waits for its reply.</summary>
        public const ushort CLIENT_LOCKED = 2;

        public static readonly Result OK = new Result(0);
        public static readonly Result Failed = new Result(0, CLIENT_FAILED);
        public static readonly Result Locked = new Result(0, CLIENT_LOCKED);

        public readonly ushort server;
        public readonly ushort client;

        public Result(int server) : this(server, 0)
        {
        }

        public Result(int server, int client)
        {
            this.server = (ushort)server;
            this.client = (ushort)client;
        }

        public Result(ERROR_LEVEL level, ERROR_STEP step) : this((int)level, (int)step)
        {
        }

        public int code { get { return server; } }
        public bool isOK { get { return server == 0 && client == 0; } }
        public bool isClientOK { get { return client == 0; } }

        public override string ToString()
        {
            return client == 0 ? server.ToString() : string.Format("{0}:{1}", server, client);
        }
    }

    /// <summary>
    /// Server result codes of the season replies.
    /// </summary>
    public static class AckCode
    {
        public const ushort OK = 0;
        public const ushort SEASON_ONGAME_WAIT = 1;
        public const ushort UNIQUE_INFO = 2;
        public const ushort NOT_THREE = 3;
        public const ushort PLAY_ALREADY = 4;
        public const ushort REROSTER = 5;
    }
}
