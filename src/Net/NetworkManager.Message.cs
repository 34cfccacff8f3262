/*
 * Queues callbacks with due times on a stopwatch that starts with the manager, and UpdateMessages
 * runs and removes every entry whose time has come.
 */
using System.Collections.Generic;
using System.Diagnostics;

public partial class NetworkManager
{
    private struct DelayedMessage
    {
        public long due;
        public dgMessage message;
    }

    private readonly List<DelayedMessage> messages = new List<DelayedMessage>();
    private readonly Stopwatch clock = Stopwatch.StartNew();

    /// <summary>
    /// Calls the message on the main loop once the delay (in seconds) has passed.
    /// </summary>
    public void SendMessage(dgMessage message, float delay)
    {
        messages.Add(new DelayedMessage { due = clock.ElapsedMilliseconds + (long)(delay * 1000), message = message });
    }

    partial void UpdateMessages()
    {
        long now = clock.ElapsedMilliseconds;
        // Due entries are taken out before any of them runs, so a callback that queues another
        // message, even with delay 0, sees it run on a later update.
        List<DelayedMessage> due = messages.FindAll(m => m.due <= now);
        messages.RemoveAll(m => m.due <= now);
        foreach (DelayedMessage m in due)
            m.message();
    }
}
