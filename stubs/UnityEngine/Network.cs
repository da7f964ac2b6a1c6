// Stand-in for Unity's legacy Network.player: the device's own address (its first IPv4 address that is not the loopback,
// else 127.0.0.1, the address of a device with no network).
using System.Linq;
using System.Net.NetworkInformation;
using System.Net.Sockets;

namespace UnityEngine
{
    public static class Network
    {
        public static NetworkPlayer player => new NetworkPlayer();
    }

    public struct NetworkPlayer
    {
        public string ipAddress => NetworkInterface.GetAllNetworkInterfaces()
            .Where(n => n.OperationalStatus == OperationalStatus.Up)
            .SelectMany(n => n.GetIPProperties().UnicastAddresses).Select(a => a.Address)
            .FirstOrDefault(a => a.AddressFamily == AddressFamily.InterNetwork && !System.Net.IPAddress.IsLoopback(a))?.ToString() ?? "127.0.0.1";
    }
}
