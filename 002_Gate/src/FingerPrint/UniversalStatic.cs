using System.Net.NetworkInformation;

namespace FingerPrint
{
    public static class UniversalStatic
    {
        /// <summary>
        /// True when the reader answers a ping within two seconds.
        /// </summary>
        public static bool PingTheDevice(string ipAdd)
        {
            try
            {
                using var ping = new Ping();
                return ping.Send(ipAdd, 2000).Status == IPStatus.Success;
            }
            catch (PingException)
            {
                return false;
            }
        }
    }
}
