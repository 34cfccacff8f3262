using System.IO;
using UnityEngine;

namespace Garlania.Plugins
{
    /// <summary>
    /// The native helpers of IUtil for the device the game runs on. Reached as
    /// Singleton&lt;Garlania.Plugins.Utility&gt;.Inst.
    /// </summary>
    public class Utility : IUtil
    {
        /// <summary>
        /// Free bytes on the drive that holds the game's saved data, where patches are written.
        /// </summary>
        public long _GetFreeDiskSize()
        {
            string root = Path.GetPathRoot(Path.GetFullPath(Application.persistentDataPath));
            return new DriveInfo(root).AvailableFreeSpace;
        }

        public void _ShowToastMsg(string msg)
        {
            Debug.Log(msg);
        }

        public void _Log(string msg)
        {
            Debug.Log(msg);
        }

        public void _LogWarning(string msg)
        {
            Debug.LogWarning(msg);
        }

        public void _LogError(string msg)
        {
            Debug.LogError(msg);
        }

        /// <summary>
        /// Empty when the device has no phone line.
        /// </summary>
        public string _GetPhoneNumber()
        {
            return string.Empty;
        }
    }
}
