using System.IO;
using UnityEngine;

namespace Garlania.Plugins
{
    /// <summary>
    /// Native helpers for the device the game runs on. Reached as
    /// Singleton&lt;Garlania.Plugins.Utility&gt;.Inst.
    /// </summary>
    public class Utility
    {
        /// <summary>
        /// Free bytes on the drive that holds the game's saved data, where patches are written.
        /// </summary>
        public long _GetFreeDiskSize()
        {
            string root = Path.GetPathRoot(Path.GetFullPath(Application.persistentDataPath));
            return new DriveInfo(root).AvailableFreeSpace;
        }
    }
}
