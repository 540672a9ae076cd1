/*
 * Reads and writes INI values through the kernel32 profile-string functions, with each method
 * resolving its own file. The file may sit next to the executing assembly, under Program Files, or
 * in the application startup folder. The conf read and write pair only does anything when the
 * static ifWriteLogOfPingAndSNMP flag is set. The SNMP-device, MAC and scan-flag writers skip
 * writing when their file is missing. Their matching readers fall back to the unresolved path,
 * which returns the empty default.
 */
using System;
using System.IO;
using System.Runtime.InteropServices;
using System.Text;
using System.Windows.Forms;
using System.Reflection;

namespace SYDERO
{
    public class INIFileUtil
    {
        [DllImport("kernel32")]
        private static extern long WritePrivateProfileString(string section, string key, string val, string filePath);




        [DllImport("kernel32")]
        private static extern int GetPrivateProfileString(string section, string key, string def, StringBuilder retVal, int size, string filePath);


        public static string path = Application.StartupPath + "\\protservice.ini";

        public static string confpath = Application.StartupPath + "\\test3050.ini";

	    /// <summary>
	    /// Starts false, so until other code sets it, IniWriteConfValue writes nothing and
	    /// IniReadConfValue returns an empty string.
	    /// </summary>
	    public static bool ifWriteLogOfPingAndSNMP = false;
        /// <summary>
        /// 写IP到配置文件
        /// </summary>
        public static void IniWriteSNMPDev(string value)
        {
           
            // The leading backslash lets the name be appended straight to GetDirectoryName's
            // result, which has no trailing separator.
            string iniFilePath = "\\"+"GB-1403dnw_udpr.ini";
            bool isfindinifile = false;
            if (File.Exists(System.IO.Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location) + iniFilePath))
            {
                isfindinifile = true;
                iniFilePath = System.IO.Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location) + iniFilePath;
            }
            // Writing only when the file was found stops the API from creating a new INI file at
            // the bare relative path.
            if (isfindinifile == true)
            {
                WritePrivateProfileString("mdns", "net_devices", value, iniFilePath);
            }
        }

        public static void IniWriteDevMAC(string value)
        {

            // Uses the same lookup as IniWriteSNMPDev, but takes the file name from
            // SNMP_status.ini_name and the section from SNMP_status.mdns_device_name_for_ip.
            string iniFilePath = "\\" + SNMP_status.ini_name;
            bool isfindinifile = false;
            if (File.Exists(System.IO.Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location) + iniFilePath))
            {
                isfindinifile = true;
                iniFilePath = System.IO.Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location) + iniFilePath;
            }
            if (isfindinifile == true)
            {
                WritePrivateProfileString(SNMP_status.mdns_device_name_for_ip, "MAC", value, iniFilePath);
            }
        }

        /// <summary>
        /// 写扫描结束标志到大的配置文件
        /// </summary>
        public static void IniWriteSNMPDevIfOver(string value)
        {

            string iniFilePath = "\\" + "SYDALIA\\OEP3050DN\\SYDALIA_NET_Param.ini";
            bool isfindinifile = false;
            // Program Files is checked before the x86 folder, so if both hold a copy, only the
            // first one is written.
            if (File.Exists(Environment.GetFolderPath(Environment.SpecialFolder.ProgramFiles) + iniFilePath))
            {
                iniFilePath = Environment.GetFolderPath(Environment.SpecialFolder.ProgramFiles) + iniFilePath;
                isfindinifile = true;
            }
            else if (File.Exists(Environment.GetFolderPath(Environment.SpecialFolder.ProgramFilesX86) + iniFilePath))
            {
                iniFilePath = Environment.GetFolderPath(Environment.SpecialFolder.ProgramFilesX86) + iniFilePath;
                isfindinifile = true;
            }
            if (isfindinifile == true)
            {
                WritePrivateProfileString("Scan", "IsOver", value, iniFilePath);
            }
        }
        /// <summary>
        /// 从大的配置文件读取扫描结束标志
        /// </summary>
        public static String IniReadSNMPDevIfOver()
        {
            // The capacity matches the size argument below, so longer values come back truncated
            // to fit the buffer.
            StringBuilder temp = new StringBuilder(2550);

	        string iniFilePath = "\\" + "SYDALIA\\OEP3050DN\\SYDALIA_NET_Param.ini";

            if (File.Exists(Environment.GetFolderPath(Environment.SpecialFolder.ProgramFiles) + iniFilePath))
            {
                iniFilePath = Environment.GetFolderPath(Environment.SpecialFolder.ProgramFiles) + iniFilePath;
            }
            else if (File.Exists(Environment.GetFolderPath(Environment.SpecialFolder.ProgramFilesX86) + iniFilePath))
            {
                iniFilePath = Environment.GetFolderPath(Environment.SpecialFolder.ProgramFilesX86) + iniFilePath;
            }
            // If neither folder has the file, the call reads the unresolved path and returns the
            // empty default, so callers see an empty string.
            GetPrivateProfileString("Scan", "IsOver", "", temp, 2550,iniFilePath);
          


            return temp.ToString();
        }


        /// <summary>
        /// 写入配置文件
        /// </summary>
        public static void IniWriteConfValue(string Section, string Key, string Value)
        {
            // When the flag is false this returns early, so confpath is never touched.
            if (!ifWriteLogOfPingAndSNMP) {
                return;
            }
            WritePrivateProfileString(Section, Key, Value, confpath);
        }


        /// <summary>
        /// 读取配置文件
        /// </summary>
        public static String IniReadConfValue(string Section, string Key)
        {
	        if (!ifWriteLogOfPingAndSNMP) {
                return "";
	        }
            StringBuilder temp = new StringBuilder(2550);
            GetPrivateProfileString(Section, Key, "", temp, 2550, confpath);
            return temp.ToString();
        }

        /// <summary>
        /// 提取SNMP服务器的IP
        /// </summary>
        public static String IniReadSNMPDev()
        {
            StringBuilder temp = new StringBuilder(2550);
            string iniFilePath = "\\" + "GB-1403dnw_udpr.ini";
            if (File.Exists(System.IO.Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location) + iniFilePath))
            {
                iniFilePath = System.IO.Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location) + iniFilePath;
            }
            // Unlike IniWriteSNMPDev, this still calls the API when the file is missing, which
            // simply yields an empty string.
            GetPrivateProfileString("mdns", "net_devices", "", temp, 2550, iniFilePath);
            return temp.ToString();
        }


        /// <summary>
        /// Reads protservice.ini from the startup folder with no existence check or flag gate; a
        /// missing key returns an empty string.
        /// </summary>
        static public String IniReadServValue(string Section, string Key)
        {
            StringBuilder temp = new StringBuilder(2550);
            GetPrivateProfileString(Section, Key, "", temp, 2550, path);
            return temp.ToString();
        }
    }
}
