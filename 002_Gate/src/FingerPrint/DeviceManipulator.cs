/*
 * Reads every user and finger template from a reader and writes one back, all through a ZkemClient
 * the caller supplies. Reading flattens the reader's data into one UserInfo per user and stored
 * template. Writing takes one such UserInfo and uses the MachineNumber stored in it rather than a
 * separate argument. Neither method calls Connect_Net or Connect_USB, so connecting is left to the
 * caller.
 */
using System.Collections.Generic;

namespace FingerPrint
{
    public class DeviceManipulator
    {
        /// <summary>
        /// Each user of the reader once for each finger that has a stored template.
        /// </summary>
        public ICollection<UserInfo> GetAllUserInfo(ZkemClient objZkeeper, int machineNumber)
        {
            var users = new List<UserInfo>();
            objZkeeper.ReadAllUserID(machineNumber);
            // ReadAllUserID's result is not checked, and the loop runs until SSR_GetAllUserInfo
            // returns false.
            while (objZkeeper.SSR_GetAllUserInfo(machineNumber, out string enrollNumber, out string name, out string password, out int privilege, out bool enabled))
            {
                // Finger indexes 0 to 9 are probed for each user, and each one that returns a
                // template adds an entry. A user with templates on fingers 0 and 6 appears twice,
                // and a user with none is left out.
                for (int fingerIndex = 0; fingerIndex < 10; fingerIndex++)
                {
                    if (objZkeeper.GetUserTmpExStr(machineNumber, enrollNumber, fingerIndex, out int flag, out string tmpData, out _))
                    {
                        users.Add(new UserInfo
                        {
                            MachineNumber = machineNumber,
                            EnrollNumber = enrollNumber,
                            Name = name,
                            FingerIndex = fingerIndex,
                            TmpData = tmpData,
                            Privelage = privilege,
                            Password = password,
                            Enabled = enabled,
                            iFlag = flag.ToString()
                        });
                    }
                }
            }
            return users;
        }

        /// <summary>
        /// Writes the user, then its finger template, and refreshes the reader.
        /// </summary>
        public bool SetUserInfo(ZkemClient objZkeeper, UserInfo info)
        {
            // The && chain stops at the first false step. iFlag must hold an integer: if it does
            // not, int.Parse throws after SSR_SetUserInfo has already written the user.
            return objZkeeper.SSR_SetUserInfo(info.MachineNumber, info.EnrollNumber, info.Name, info.Password, info.Privelage, info.Enabled)
                && objZkeeper.SetUserTmpExStr(info.MachineNumber, info.EnrollNumber, info.FingerIndex, int.Parse(info.iFlag), info.TmpData)
                && objZkeeper.RefreshData(info.MachineNumber);
        }
    }
}
