using System.IO;

namespace Game.Tests
{
    /// <summary>
    /// The stand-in server's log as a test reads it: the server writes from its own threads under a
    /// lock on the writer, and reading takes the same lock.
    /// </summary>
    sealed class ServerLog : StringWriter
    {
        public override string ToString()
        {
            lock (this)
                return base.ToString();
        }
    }
}
