/*
 * Checks, on the in-memory reader stub, that DeviceManipulator writes a user's fingers through a
 * ZkemClient and reads them back as one entry per finger, that a second client on the same address
 * and port sees the same data, and that deleting a template works only once.
 */
using FingerPrint;
using Xunit;

namespace Api.Models.Tests;

/// <summary>The Gate program's reader classes, on the reader stand-in as FingerHelper joins them.</summary>
public class FingerPrintTests
{
    private static UserInfo Finger(string enrollNumber, int fingerIndex, string tmpData) => new()
    {
        MachineNumber = 1, EnrollNumber = enrollNumber, Name = "M-1001", FingerIndex = fingerIndex,
        TmpData = tmpData, Enabled = true, Privelage = 0, iFlag = "1", Password = ""
    };

    [Fact]
    public void SetUserInfo_WritesUserAndTemplate_GetAllUserInfoListsEachFinger()
    {
        var manipulator = new DeviceManipulator();
        var client = new ZkemClient((_, _) => { });
        Assert.True(client.Connect_Net("127.0.0.1", 14370));
        // The stub keeps one table per address and port, so this port starts empty unless another
        // test uses it.
        Assert.Empty(manipulator.GetAllUserInfo(client, 1));

        Assert.True(manipulator.SetUserInfo(client, Finger("1", 0, "TEMPLATE-A")));
        Assert.True(manipulator.SetUserInfo(client, Finger("1", 1, "TEMPLATE-B")));
        Assert.True(client.SSR_EnableUser(1, "1", false));

        // Another connection to the same reader sees what was written.
        var other = new ZkemClient((_, _) => { });
        other.Connect_Net("127.0.0.1", 14370);
        var users = manipulator.GetAllUserInfo(other, 1);
        Assert.Equal(new[] { ("1", 0, "TEMPLATE-A"), ("1", 1, "TEMPLATE-B") }, users.Select(u => (u.EnrollNumber, u.FingerIndex, u.TmpData)));
        Assert.All(users, u => Assert.False(u.Enabled));

        Assert.True(other.DelUserTmp(1, 1, 0));
        // The template was already removed, so the stub's Remove finds nothing the second time.
        Assert.False(other.DelUserTmp(1, 1, 0));
        Assert.Equal(new[] { 1 }, manipulator.GetAllUserInfo(client, 1).Select(u => u.FingerIndex));
    }
}
