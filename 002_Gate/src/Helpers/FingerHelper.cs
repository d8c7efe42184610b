/*
 * Wraps a fingerprint reader connection. Each constructor creates a ZkemClient with a disconnect
 * callback and connects it, either over the network after a ping or over USB. It records the
 * result in IsDeviceConnected and reports failures through App.ShowMessage instead of throwing.
 * The other methods pass calls through to the client or to a DeviceManipulator. Several of them
 * derive values by reading the full user list from the device on every call.
 */
using FingerPrint;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Gate.Helpers
{
    internal class FingerHelper
    {
        /// <summary>
        /// Set in either constructor before connecting, so it exists even when the connection
        /// fails; IsDeviceConnected records whether it connected.
        /// </summary>
        public ZkemClient objZkeeper;
        public bool IsDeviceConnected { get; set; }
        private readonly DeviceManipulator manipulator = new();

        public FingerHelper(string IP = "192.168.100.201", int Port = 4370)
        {
            try
            {
                IsDeviceConnected = false;
                objZkeeper = new(RaiseDeviceEvent);
                // Pinging first means an unreachable address gives the "not response" message
                // without a connect attempt.
                if (UniversalStatic.PingTheDevice(IP))
                {
                    IsDeviceConnected = objZkeeper.Connect_Net(IP, Port);
                    if (!IsDeviceConnected)
                    {
                        App.ShowMessage("The device not connected");
                    }
                }
                else
                {
                    App.ShowMessage("The device not response");
                }
            }
            catch (Exception ex)
            {
                App.ShowMessage(ex.Message);
            }
        }

        public FingerHelper(int MachineNumber = 1)
        {
            try
            {
                IsDeviceConnected = false;
                objZkeeper = new(RaiseDeviceEvent);
                IsDeviceConnected = objZkeeper.Connect_USB(MachineNumber);
                if (!IsDeviceConnected)
                {
                    App.ShowMessage("The device not connected");
                }
            }
            catch (Exception ex)
            {
                App.ShowMessage(ex.Message);
            }
        }

        public List<UserInfo> GetAllUserInfo(int machineNumber)
        {
            return manipulator.GetAllUserInfo(objZkeeper, machineNumber).ToList();
        }

        public int GetNextEnrollNumber(int machineNumber)
        {
            // The next user number is one above the highest enroll number. For example, users 3
            // and 7 give 8, and an empty device gives 0 + 1 = 1. int.Parse throws on a non-numeric
            // enroll number.
            return GetAllUserInfo(machineNumber)
                .Select(x => int.Parse(x.EnrollNumber))
                .DefaultIfEmpty(0)
                .Max()
                + 1;
        }

        /// <summary>
        /// A reader keeps fingers 0 to 9 of each user; each enrolment is a new user, so the index
        /// wraps round after 9.
        /// </summary>
        public int GetNextFingerIndex(int machineNumber)
        {
            // Examples: a highest index of 9 gives (9 + 1) % 10 = 0, and no users gives (-1 + 1) %
            // 10 = 0.
            return (GetAllUserInfo(machineNumber)
                .Select(x => x.FingerIndex)
                .DefaultIfEmpty(-1)
                .Max()
                + 1) % 10;
        }

        public bool SetUserInfo(UserInfo info)
        {
            return manipulator.SetUserInfo(objZkeeper, info);
        }

        public bool EnableUser(int machineNumber, string EnrollNumber, bool Enabled)
        {
            return objZkeeper
                .SSR_EnableUser(machineNumber, EnrollNumber, Enabled);
        }
        public bool DeleteUser(int machineNumber, int EnrollNumber)
        {
            // If no user has this enroll number, FingerIndex falls back to 0.
            int FingerIndex = GetAllUserInfo(machineNumber)
                .FirstOrDefault(x => x.EnrollNumber == EnrollNumber.ToString())
                ?.FingerIndex ?? default;
            return objZkeeper.DelUserTmp(machineNumber, EnrollNumber, FingerIndex);
        }

        private void RaiseDeviceEvent(object sender, String actionType)
        {
            // Only the "Disconnected" action is reported; other action types are ignored.
            if (actionType == "Disconnected")
            {
                App.ShowMessage("The device is switched off");
            }
        }
    }
}
