using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;

/// <summary>
/// Marks a request as waiting for its reply, so that a second one is not sent meanwhile: the
/// sender takes the lock (false when it is held) and the reply handler releases it. Codes of the
/// three enums do not overlap, so one table holds them all.
/// </summary>
public static class Packet
{
    public static bool Lock(PROTOCOL_TYPE type) { return PacketChecker.Lock((int)type); }
    public static bool Lock(PROTOCOL_TYPE_AX type) { return PacketChecker.Lock((int)type); }
    public static bool Lock(PROTOCOL_TYPE_CX type) { return PacketChecker.Lock((int)type); }

    public static void Unlock(PROTOCOL_TYPE type) { PacketChecker.Unlock((int)type); }
    public static void Unlock(PROTOCOL_TYPE_AX type) { PacketChecker.Unlock((int)type); }
    public static void Unlock(PROTOCOL_TYPE_CX type) { PacketChecker.Unlock((int)type); }

    /// <summary>
    /// Releases every match-server lock, for when the match connection is left.
    /// </summary>
    public static void UnlockAllAX()
    {
        PacketChecker.UnlockRange((int)PROTOCOL_TYPE_AX.PROTOCOL_BEGIN, (int)PROTOCOL_TYPE_AX.VERSUS_MAX);
    }
}

/// <summary>
/// The lock table behind Packet, with the reply wait limit: a lock older than the latency time
/// (SystemDefine.NetworkLatencyTime, handed in by Refresh) counts as released, so a request whose
/// reply never came can be sent again.
/// </summary>
public static class PacketChecker
{
    private static readonly Dictionary<int, long> locks = new Dictionary<int, long>();
    private static readonly Stopwatch clock = Stopwatch.StartNew();
    private static float latencyTime = 20.0f;

    public static void Refresh(float latency)
    {
        latencyTime = latency;
    }

    public static void UnlockAll()
    {
        lock (locks)
            locks.Clear();
    }

    internal static bool Lock(int code)
    {
        lock (locks)
        {
            long now = clock.ElapsedMilliseconds;
            long since;
            if (locks.TryGetValue(code, out since) && now - since < (long)(latencyTime * 1000))
                return false;
            locks[code] = now;
            return true;
        }
    }

    internal static void Unlock(int code)
    {
        lock (locks)
            locks.Remove(code);
    }

    internal static void UnlockRange(int first, int last)
    {
        lock (locks)
            locks.Keys.Where(code => first <= code && code <= last).ToList().ForEach(code => locks.Remove(code));
    }
}
