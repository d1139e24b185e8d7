using System;
using System.Net.Sockets;

namespace AlneViaUpdate
{
    class ConnectionChecker
    {
        // 0 when the update server cannot be reached, 1 when it answers on its port.
        public int CheckConnection()
        {
            Uri server = new Uri(Resources.UpdateServer);
            try
            {
                using (TcpClient client = new TcpClient())
                {
                    if (!client.ConnectAsync(server.Host, server.Port).Wait(5000)) return 0;
                    return client.Connected ? 1 : 0;
                }
            }
            catch (Exception)
            {
                return 0;
            }
        }
    }
}
