// Stand-in for ZKTeco.exe, the tool that captures a finger on the USB scanner (a device, not here).
// Each template line typed on its console is sent, as the scanner's capture would be, to the Gate
// program's socket on 127.0.0.1:1634 as JSON { EnrollNumber, TmpData, ImagePath }.
using System.Net.Sockets;
using System.Text;
using System.Text.Json;

var enrollNumber = 0;
Console.WriteLine("Type a fingerprint template and press Enter to send it to the Gate program.");
while (Console.ReadLine() is { } line)
{
    if (line.Trim().Length == 0) continue;
    try
    {
        using var client = new TcpClient("127.0.0.1", 1634);
        var json = JsonSerializer.Serialize(new { EnrollNumber = ++enrollNumber, TmpData = line.Trim(), ImagePath = (string?)null });
        client.GetStream().Write(Encoding.UTF8.GetBytes(json));
        Console.WriteLine($"Sent capture {enrollNumber}.");
    }
    catch (SocketException ex)
    {
        Console.WriteLine($"The Gate program is not listening: {ex.Message}");
    }
}
