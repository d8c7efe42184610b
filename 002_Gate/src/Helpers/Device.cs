/*
 * Builds a machine identifier from the first physical-media serial number and the first processor
 * ID that WMI reports, with spaces removed from each. It also formats a user-agent string from the
 * display name, app version, OS version and machine name.
 */
using System;
using System.Linq;
using System.Management;

namespace Gate.Helpers;

public static class Device
{
    /// <summary>
    /// Set once when the type initializes, with the disk serial first and the CPU ID second; if a
    /// query yields no value, that part is simply empty.
    /// </summary>
    public static string MachineCode = GetHDDSerialNo() + GetCpuId();

    private static string GetCpuId()
    {
        string cpuInfo = string.Empty;
        var searcher = new ManagementObjectSearcher("Select ProcessorID From Win32_processor");
        foreach (ManagementObject mo in searcher.Get().Cast<ManagementObject>())
        {
            cpuInfo = mo["ProcessorID"]?.ToString() ?? string.Empty;
            break;
        }

        return cpuInfo.Replace(" ", "");
    }

    private static string GetHDDSerialNo()
    {
        string? hDisk = string.Empty;
        var disk = new ManagementObjectSearcher("SELECT * FROM Win32_PhysicalMedia");
        foreach (ManagementObject dsk in disk.Get().Cast<ManagementObject>())
        {
            if (dsk["SerialNumber"] != null)
            {
                hDisk += dsk["SerialNumber"]?.ToString();
                break;
            }
        }

        return hDisk.Replace(" ", "");
    }

    public static string GetUserAgent()
    {
        return $"{Gate.Properties.Resources.AppDisplayName}/{App.Version} ({Environment.OSVersion}, {Environment.MachineName})";
    }
}
