/*
 * Runs the Gate program's FingerSocket and FingerHelper, with a small Gate.App holding the static
 * members they use; each capture test sends its own template to port 1634 and waits until
 * App.Helper.Fingerprint carries it.
 */
using System.Collections.Concurrent;
using System.Net.Sockets;
using System.Text;
using FingerPrint;
using Gate.Helpers;
using Xunit;

namespace Gate
{
    /// <summary>Stands in for the WPF App in the tests: the members that the linked Gate helpers use.</summary>
    public static class App
    {
        public static string ApiKey = "<API_KEY>", Version = "1.0";
        public static readonly HelperState Helper = new();
        public static readonly ConcurrentQueue<string> Messages = new();
        public static void ShowMessage(string message) => Messages.Enqueue(message);

        public class HelperState { public Models.SocketDataModel Fingerprint; }
    }
}

namespace Api.Models.Tests
{
    /// <summary>The Gate program's capture socket (started as App starts it) and its reader helper.</summary>
    public class GateHelpersTests
    {
        /// <summary>
        /// Starts the socket once, before this class's first test; it may not be listening yet when
        /// a test begins, hence the retries in Connect.
        /// </summary>
        static GateHelpersTests() => Task.Run(() => new FingerSocket());

        private static async Task<TcpClient> Connect()
        {
            // The exception filter catches the first 50 refusals, 100 ms apart, so only the 51st
            // refusal reaches the test.
            for (var i = 0; ; i++)
                try { return new TcpClient("127.0.0.1", 1634); }
                catch (SocketException) when (i < 50) { await Task.Delay(100); }
        }

        private static async Task<string> Received(string tmpData)
        {
            // Fingerprint is shared by all tests, so this polls for up to about five seconds for
            // this test's template and returns the last value seen.
            for (var i = 0; i < 50 && Gate.App.Helper.Fingerprint?.TmpData != tmpData; i++) await Task.Delay(100);
            return Gate.App.Helper.Fingerprint?.TmpData;
        }

        [Fact]
        public async Task FingerSocket_TakesTheCaptureToolsJson()
        {
            using (var client = await Connect())
                client.GetStream().Write(Encoding.UTF8.GetBytes("{\"EnrollNumber\":1,\"TmpData\":\"PLAIN-TEMPLATE\",\"ImagePath\":null}"));

            Assert.Equal("PLAIN-TEMPLATE", await Received("PLAIN-TEMPLATE"));
        }

        [Fact]
        public async Task FingerSocket_TakesAWebSocketClientsMaskedMessage()
        {
            using var client = await Connect();
            var stream = client.GetStream();
            stream.Write(Encoding.UTF8.GetBytes("GET / HTTP/1.1\r\nUpgrade: websocket\r\nConnection: Upgrade\r\nSec-WebSocket-Key: dGhlIHNhbXBsZSBub25jZQ==\r\nSec-WebSocket-Version: 13\r\n\r\n"));
            var answer = new byte[1024];
            // The accept value is the base64 SHA-1 of the key joined with the fixed WebSocket
            // GUID, so finding it shows the handshake was answered.
            Assert.Contains("s3pPLMBiTxaQ9kYGzzhZRbK+xOo=", Encoding.UTF8.GetString(answer, 0, stream.Read(answer)));

            var template = new string('W', 300);
            var payload = Encoding.UTF8.GetBytes("{\"EnrollNumber\":2,\"TmpData\":\"" + template + "\"}");
            byte[] mask = { 1, 2, 3, 4 };
            // The 331-byte payload exceeds 125, so the frame is 0x81 (final text frame), 0xFE
            // (mask bit plus length code 126), length bytes 1 and 75, the four mask bytes, then
            // each payload byte XORed with mask[i % 4].
            stream.Write(new byte[] { 0x81, 0xFE, (byte)(payload.Length >> 8), (byte)payload.Length }.Concat(mask).Concat(payload.Select((b, i) => (byte)(b ^ mask[i % 4]))).ToArray());

            Assert.Equal(template, await Received(template));
        }

        [Fact]
        public async Task FingerSocket_ClosesAClientThatLeavesWithoutData()
        {
            using var client = await Connect();
            client.Client.Shutdown(SocketShutdown.Send);
            client.Client.ReceiveTimeout = 5000;

            // Receive gives 0 only when the server closes its side; otherwise the five-second
            // timeout throws.
            Assert.Equal(0, client.Client.Receive(new byte[1]));
        }

        [Fact]
        public void FingerHelper_EnrolsOnAnEmptyReaderAndKeepsFingerIndexesInRange()
        {
            var helper = new FingerHelper(7);
            Assert.Equal((1, 0), (helper.GetNextEnrollNumber(1), helper.GetNextFingerIndex(1)));

            Assert.True(helper.SetUserInfo(new UserInfo { MachineNumber = 1, EnrollNumber = "1", Name = "M-1001", FingerIndex = 9, TmpData = "T", iFlag = "1", Password = "", Enabled = true }));
            // With finger 9 of user 1 taken, the helper moves to user 2, finger 0, rather than
            // index 10, which the stub's SetUserTmpExStr refuses.
            Assert.Equal((2, 0), (helper.GetNextEnrollNumber(1), helper.GetNextFingerIndex(1)));
        }
    }
}
