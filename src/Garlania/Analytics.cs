using System.Net;
using System.Net.Sockets;
using System.Runtime.InteropServices;

namespace Garlania
{
    /// <summary>
    /// Facts about the device that the account login reports to the game server.
    /// </summary>
    public static class Analytics
    {
        /// <summary>
        /// The device's own IPv4 address on its network; the loopback address when it has none.
        /// </summary>
        public static string ClientIP
        {
            get
            {
                try
                {
                    foreach (IPAddress address in Dns.GetHostAddresses(Dns.GetHostName()))
                    {
                        if (address.AddressFamily == AddressFamily.InterNetwork && !IPAddress.IsLoopback(address))
                            return address.ToString();
                    }
                }
                catch (SocketException)
                {
                }
                return IPAddress.Loopback.ToString();
            }
        }

        public static string DeviceModel
        {
            get { return RuntimeInformation.OSDescription; }
        }
    }
}
