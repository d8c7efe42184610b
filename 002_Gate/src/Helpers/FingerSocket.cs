using Gate.Models;
using Newtonsoft.Json;
using System;
using System.Net;
using System.Net.Sockets;
using System.Security.Cryptography;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;

namespace Gate.Helpers
{
    public class FingerSocket
    {
        readonly TcpListener tcpListener = new(IPAddress.Parse("127.0.0.1"), 1634);
        public FingerSocket()
        {
            tcpListener.Start();
            while (true)
            {
                Socket client = tcpListener.AcceptSocket();
                client.ReceiveBufferSize = int.MaxValue;
                if (client.Connected)
                {
                    Thread thread = new(() => Listeners(client));
                    thread.Start();
                }
            }
        }
        private void Listeners(Socket client)
        {
            NetworkStream networkStream = new(client);
            byte[] ar;
            while (true)
            {
                if (networkStream.DataAvailable)
                {
                    while (client.Available < 3) ;
                    ar = new byte[client.Available];
                    networkStream.Read(ar, 0, ar.Length);
                    string str = Encoding.UTF8.GetString(ar);
                    if (Regex.IsMatch(str, "^GET", RegexOptions.IgnoreCase))
                    {
                        const string eol = "\r\n"; // HTTP/1.1 defines the sequence CR LF as the end-of-line marker
                        byte[] response = Encoding.UTF8.GetBytes("HTTP/1.1 101 Switching Protocols" + eol
                            + "Connection: Upgrade" + eol
                            + "Upgrade: websocket" + eol
                            + "Sec-WebSocket-Accept: " + Convert.ToBase64String(
                                SHA1.Create().ComputeHash(
                                    Encoding.UTF8.GetBytes(
                                        new Regex("Sec-WebSocket-Key: (.*)").Match(str).Groups[1].Value.Trim() + "258EAFA5-E914-47DA-95CA-C5AB0DC85B11"
                                    )
                                )
                            ) + eol
                            + eol);
                        networkStream.Write(response, 0, response.Length);
                    }
                    else { break; }
                }
            }
            try
            {
                SocketDataModel result = JsonConvert.DeserializeObject<SocketDataModel>(Encoding.UTF8.GetString(ar, 0, ar.Length));
                if (result != null)
                    App.Helper.Fingerprint = result;
            }
            catch
            {
            }
            client.Close();
        }
    }
}
