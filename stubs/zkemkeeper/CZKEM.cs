// Stand-in for the fingerprint reader's SDK (zkemkeeper's CZKEM) and for the reader itself, which is
// a device and cannot be had here. Each reader address (or USB machine number) has one in-memory
// user table, shared by the whole process; only the members that the Gate program calls exist.
using System.Collections.Concurrent;

namespace zkemkeeper;

public class CZKEM
{
    private class User
    {
        public string Name = "", Password = "";
        public int Privilege;
        public bool Enabled;
        public readonly Dictionary<int, (int Flag, string TmpData)> Templates = new();
    }

    private static readonly ConcurrentDictionary<string, Dictionary<string, User>> Readers = new();
    private Dictionary<string, User>? users;
    private Queue<string> reading = new();

    /// <summary>Raised when the connection to the reader drops.</summary>
    public event Action? OnDisConnected;

    public bool Connect_Net(string IPAdd, int Portl) => Connect($"{IPAdd}:{Portl}");

    public bool Connect_USB(int MachineNumber) => Connect($"usb:{MachineNumber}");

    /// <summary>
    /// Connecting always succeeds in this stub and only selects the shared table for that address,
    /// so any address or port acts as a reader; the real SDK contacts the device and returns false
    /// when it cannot reach it.
    /// </summary>
    private bool Connect(string address)
    {
        users = Readers.GetOrAdd(address, _ => new Dictionary<string, User>());
        return true;
    }

    public void Disconnect()
    {
        if (users == null) return;
        users = null;
        OnDisConnected?.Invoke();
    }

    /// <summary>Starts a pass over the users; SSR_GetAllUserInfo then gives them one at a time.</summary>
    public bool ReadAllUserID(int dwMachineNumber)
    {
        if (users == null) return false;
        lock (users) reading = new Queue<string>(users.Keys);
        return true;
    }

    public bool SSR_GetAllUserInfo(int dwMachineNumber, out string dwEnrollNumber, out string Name, out string Password, out int Privilege, out bool Enabled)
    {
        dwEnrollNumber = Name = Password = "";
        Privilege = 0;
        Enabled = false;
        if (users == null) return false;
        lock (users)
        {
            while (reading.TryDequeue(out var enrollNumber))
            {
                if (!users.TryGetValue(enrollNumber, out var user)) continue;
                (dwEnrollNumber, Name, Password, Privilege, Enabled) = (enrollNumber, user.Name, user.Password, user.Privilege, user.Enabled);
                return true;
            }
        }
        return false;
    }

    public bool GetUserTmpExStr(int dwMachineNumber, string dwEnrollNumber, int dwFingerIndex, out int Flag, out string TmpData, out int TmpLength)
    {
        (Flag, TmpData, TmpLength) = (0, "", 0);
        if (users == null) return false;
        lock (users)
        {
            if (!users.TryGetValue(dwEnrollNumber, out var user) || !user.Templates.TryGetValue(dwFingerIndex, out var template)) return false;
            (Flag, TmpData, TmpLength) = (template.Flag, template.TmpData, template.TmpData.Length);
            return true;
        }
    }

    public bool SSR_SetUserInfo(int dwMachineNumber, string dwEnrollNumber, string Name, string Password, int Privilege, bool Enabled)
    {
        if (users == null || string.IsNullOrEmpty(dwEnrollNumber)) return false;
        lock (users)
        {
            if (!users.TryGetValue(dwEnrollNumber, out var user)) users[dwEnrollNumber] = user = new User();
            (user.Name, user.Password, user.Privilege, user.Enabled) = (Name ?? "", Password ?? "", Privilege, Enabled);
        }
        return true;
    }

    public bool SetUserTmpExStr(int dwMachineNumber, string dwEnrollNumber, int dwFingerIndex, int Flag, string TmpData)
    {
        if (users == null || string.IsNullOrEmpty(TmpData) || dwFingerIndex < 0 || dwFingerIndex > 9) return false;
        lock (users)
        {
            if (!users.TryGetValue(dwEnrollNumber, out var user)) return false;
            user.Templates[dwFingerIndex] = (Flag, TmpData);
        }
        return true;
    }

    public bool SSR_EnableUser(int dwMachineNumber, string dwEnrollNumber, bool bFlag)
    {
        if (users == null) return false;
        lock (users)
        {
            if (!users.TryGetValue(dwEnrollNumber, out var user)) return false;
            user.Enabled = bFlag;
        }
        return true;
    }

    public bool DelUserTmp(int dwMachineNumber, int dwEnrollNumber, int dwFingerIndex)
    {
        if (users == null) return false;
        lock (users)
        {
            return users.TryGetValue(dwEnrollNumber.ToString(), out var user) && user.Templates.Remove(dwFingerIndex);
        }
    }

    public bool RefreshData(int dwMachineNumber) => users != null;
}
