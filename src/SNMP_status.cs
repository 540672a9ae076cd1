using System;

namespace SYDERO
{
    /// <summary>
    /// State of the device being scanned, read by INIFileUtil.IniWriteDevMAC.
    /// </summary>
    public class SNMP_status
    {
        /// <summary>
        /// File name of the device's INI, beside the assembly.
        /// </summary>
        public static string ini_name = "";

        /// <summary>
        /// Name found by mDNS for the device's IP: the section its MAC goes under.
        /// </summary>
        public static string mdns_device_name_for_ip = "";
    }
}
