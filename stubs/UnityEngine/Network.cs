// Stand-in for the Unity engine's UnityEngine.Network, NetworkPlayer and NetworkReachability:
// this machine's address and the kinds of connection the engine reports.
using System.Net;
using System.Net.NetworkInformation;
using System.Net.Sockets;

namespace UnityEngine
{
    public enum NetworkReachability
    {
        NotReachable = 0,
        ReachableViaCarrierDataNetwork = 1,
        ReachableViaLocalAreaNetwork = 2
    }

    public struct NetworkPlayer
    {
        private string m_Address;

        internal NetworkPlayer(string address) { m_Address = address; }

        public string ipAddress { get { return m_Address ?? "0.0.0.0"; } }
    }

    public class Network
    {
        // The local player: this machine's first IPv4 address that is up and not loopback.
        public static NetworkPlayer player
        {
            get
            {
                try
                {
                    foreach (NetworkInterface ni in NetworkInterface.GetAllNetworkInterfaces())
                    {
                        if (ni.OperationalStatus != OperationalStatus.Up || ni.NetworkInterfaceType == NetworkInterfaceType.Loopback)
                            continue;
                        foreach (UnicastIPAddressInformation a in ni.GetIPProperties().UnicastAddresses)
                        {
                            if (a.Address.AddressFamily == AddressFamily.InterNetwork && !IPAddress.IsLoopback(a.Address))
                                return new NetworkPlayer(a.Address.ToString());
                        }
                    }
                }
                catch (NetworkInformationException)
                {
                }
                return new NetworkPlayer(IPAddress.Loopback.ToString());
            }
        }
    }
}
