using System.Net.NetworkInformation;

namespace SelvaNo.Util
{
    public static class Network
    {
        /// <summary>
        /// Se a máquina tem alguma conexão de rede
        /// </summary>
        public static bool IsConnected()
        {
            return NetworkInterface.GetIsNetworkAvailable();
        }
    }
}
