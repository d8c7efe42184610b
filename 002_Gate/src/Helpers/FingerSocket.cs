using Gate.Models;
using Newtonsoft.Json;
using System;
using System.Buffers.Binary;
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
            // This loop blocks the constructing thread for good, so that thread is given over to
            // accepting clients.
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
            bool webSocket = false;
            while (true)
            {
                if (networkStream.DataAvailable)
                {
                    while (client.Available < 3) ;
                    // Reads everything buffered so far as one message; the busy-wait above holds
                    // out until at least 3 bytes have arrived.
                    ar = new byte[client.Available];
                    networkStream.Read(ar, 0, ar.Length);
                    string str = Encoding.UTF8.GetString(ar);
                    // A GET starts the WebSocket upgrade and the loop goes on; anything else ends
                    // the loop, with ar holding that data as the message.
                    if (Regex.IsMatch(str, "^GET", RegexOptions.IgnoreCase))
                    {
                        const string eol = "\r\n"; // HTTP/1.1 defines the sequence CR LF as the end-of-line marker
                        // The accept value is the Base64 SHA-1 of the client's Sec-WebSocket-Key
                        // joined with the fixed WebSocket GUID.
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
                        webSocket = true;
                    }
                    else { break; }
                }
                else if (client.Poll(0, SelectMode.SelectRead) && client.Available == 0)
                {
                    // The client left without sending its data.
                    client.Close();
                    return;
                }
            }
            try
            {
                // After a handshake, ar holds a frame, which has to be unmasked before it can be
                // parsed as JSON.
                if (webSocket)
                    ar = Decode(ar);
                SocketDataModel result = JsonConvert.DeserializeObject<SocketDataModel>(Encoding.UTF8.GetString(ar, 0, ar.Length));
                // A JSON null literal deserializes to null and leaves the stored fingerprint as it
                // was.
                if (result != null)
                    App.Helper.Fingerprint = result;
            }
            catch (Exception ex)
            {
                // Decode and JSON errors are shown, and the connection is still closed below.
                App.ShowMessage(ex.Message);
            }
            client.Close();
        }

        /// <summary>
        /// The payload of a WebSocket frame, which a client always masks (RFC 6455, section 5.2).
        /// </summary>
        private static byte[] Decode(byte[] frame)
        {
            // The low 7 bits of byte 1 give the length, where 126 means a 16-bit length follows
            // and 127 a 64-bit one. For example, a 5-byte text frame has frame[1] = 0x85, so the
            // length is 5 and the offset is 2.
            int length = frame[1] & 127, offset = 2;
            if (length == 126) { length = frame[2] << 8 | frame[3]; offset = 4; }
            else if (length == 127) { length = (int)BinaryPrimitives.ReadUInt64BigEndian(frame.AsSpan(2)); offset = 10; }
            byte[] payload = new byte[length];
            for (int i = 0; i < length; i++)
                payload[i] = (byte)(frame[offset + 4 + i] ^ frame[offset + i % 4]);
            return payload;
        }
    }
}
