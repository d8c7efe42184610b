/*
 * Wraps one zkemkeeper CZKEM object. Each method passes its arguments straight through and returns
 * the SDK's bool unchanged. The connect methods and all later reads and writes act on that same
 * object, so they must go through the same ZkemClient. The constructor ties the SDK's disconnect
 * event to a caller-supplied callback, which receives this client and the text "Disconnected".
 */
using System;
using zkemkeeper;

namespace FingerPrint
{
    /// <summary>
    /// The reader SDK's connection, reporting "Disconnected" through the callback when the reader drops.
    /// </summary>
    public class ZkemClient
    {
        /// <summary>
        /// Created with the client and never replaced, so its state belongs to this client alone.
        /// </summary>
        private readonly CZKEM objCZKEM = new();

        public ZkemClient(Action<object, string> RaiseDeviceEvent)
        {
            // The lambda captures this and the callback, and nothing here removes the handler.
            objCZKEM.OnDisConnected += () => RaiseDeviceEvent(this, "Disconnected");
        }

        public bool Connect_Net(string IPAdd, int Port) => objCZKEM.Connect_Net(IPAdd, Port);

        public bool Connect_USB(int MachineNumber) => objCZKEM.Connect_USB(MachineNumber);

        public bool ReadAllUserID(int dwMachineNumber) => objCZKEM.ReadAllUserID(dwMachineNumber);

        public bool SSR_GetAllUserInfo(int dwMachineNumber, out string dwEnrollNumber, out string Name, out string Password, out int Privilege, out bool Enabled)
            => objCZKEM.SSR_GetAllUserInfo(dwMachineNumber, out dwEnrollNumber, out Name, out Password, out Privilege, out Enabled);

        /// <summary>
        /// DeviceManipulator discards TmpLength and keeps the template as the TmpData string.
        /// </summary>
        public bool GetUserTmpExStr(int dwMachineNumber, string dwEnrollNumber, int dwFingerIndex, out int Flag, out string TmpData, out int TmpLength)
            => objCZKEM.GetUserTmpExStr(dwMachineNumber, dwEnrollNumber, dwFingerIndex, out Flag, out TmpData, out TmpLength);

        public bool SSR_SetUserInfo(int dwMachineNumber, string dwEnrollNumber, string Name, string Password, int Privilege, bool Enabled)
            => objCZKEM.SSR_SetUserInfo(dwMachineNumber, dwEnrollNumber, Name, Password, Privilege, Enabled);

        public bool SetUserTmpExStr(int dwMachineNumber, string dwEnrollNumber, int dwFingerIndex, int Flag, string TmpData)
            => objCZKEM.SetUserTmpExStr(dwMachineNumber, dwEnrollNumber, dwFingerIndex, Flag, TmpData);

        public bool SSR_EnableUser(int dwMachineNumber, string dwEnrollNumber, bool bFlag)
            => objCZKEM.SSR_EnableUser(dwMachineNumber, dwEnrollNumber, bFlag);

        /// <summary>
        /// Here the enroll number is an int, unlike the string taken by the SSR_ methods, so a
        /// UserInfo.EnrollNumber must be converted first.
        /// </summary>
        public bool DelUserTmp(int dwMachineNumber, int dwEnrollNumber, int dwFingerIndex)
            => objCZKEM.DelUserTmp(dwMachineNumber, dwEnrollNumber, dwFingerIndex);

        /// <summary>
        /// DeviceManipulator.SetUserInfo calls this last, and only after the user and template
        /// writes both succeed.
        /// </summary>
        public bool RefreshData(int dwMachineNumber) => objCZKEM.RefreshData(dwMachineNumber);
    }
}
