/*
 * Tests INIFileUtil's readers and writers against real files: the conf file honours the logging
 * flag, the service file is read, and the device list, device MAC and scan flag go to fixed files
 * that each test creates first and deletes after. The constructor points the static path and
 * confpath at a fresh temp folder; because these fields and the flag are shared static state,
 * Dispose resets the flag and removes the folder.
 */
using System;
using System.IO;
using Xunit;

namespace SYDERO
{
    public class INIFileUtilTests : IDisposable
    {
        private readonly string dir = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
        /// <summary>
        /// Folder of the assembly holding INIFileUtil, where the device list and device INI files
        /// are looked for.
        /// </summary>
        private readonly string beside = Path.GetDirectoryName(typeof(INIFileUtil).Assembly.Location);

        public INIFileUtilTests()
        {
            Directory.CreateDirectory(dir);
            INIFileUtil.path = Path.Combine(dir, "protservice.ini");
            INIFileUtil.confpath = Path.Combine(dir, "test3050.ini");
        }

        public void Dispose()
        {
            INIFileUtil.ifWriteLogOfPingAndSNMP = false;
            Directory.Delete(dir, true);
        }

        [Fact]
        public void ConfValuesAreDroppedWhileLoggingIsOff()
        {
            File.WriteAllText(INIFileUtil.confpath, "[Ping]\r\nCount=3\r\n");
            INIFileUtil.IniWriteConfValue("Ping", "Count", "4");
            // With logging off, the write leaves the file exactly as it was, and the read returns
            // empty even though Count=3 is present.
            Assert.Equal("[Ping]\r\nCount=3\r\n", File.ReadAllText(INIFileUtil.confpath));
            Assert.Equal("", INIFileUtil.IniReadConfValue("Ping", "Count"));
        }

        [Fact]
        public void ConfValuesRoundTripWhileLoggingIsOn()
        {
            INIFileUtil.ifWriteLogOfPingAndSNMP = true;
            INIFileUtil.IniWriteConfValue("Ping", "Count", "4");
            INIFileUtil.IniWriteConfValue("SNMP", "Reply", "ok");
            Assert.Equal("4", INIFileUtil.IniReadConfValue("Ping", "Count"));
            Assert.Equal("ok", INIFileUtil.IniReadConfValue("SNMP", "Reply"));
        }

        [Fact]
        public void ServValuesAreReadFromProtservice()
        {
            File.WriteAllText(INIFileUtil.path, "[Service]\r\nPort=161\r\n[Log]\r\nLevel=2\r\n");
            Assert.Equal("161", INIFileUtil.IniReadServValue("Service", "Port"));
            Assert.Equal("2", INIFileUtil.IniReadServValue("Log", "Level"));
            // A key absent from its section reads as an empty string.
            Assert.Equal("", INIFileUtil.IniReadServValue("Service", "Missing"));
        }

        [Fact]
        public void DeviceListIsWrittenOnlyIntoAFileBesideTheAssembly()
        {
            string file = Path.Combine(beside, "GB-1403dnw_udpr.ini");
            INIFileUtil.IniWriteSNMPDev("127.0.0.1");
            // The writer creates nothing when the file is absent, so the test makes an empty one
            // before the real write.
            Assert.False(File.Exists(file));
            File.WriteAllText(file, "");
            try
            {
                INIFileUtil.IniWriteSNMPDev("127.0.0.1;127.0.0.2");
                Assert.Equal("127.0.0.1;127.0.0.2", INIFileUtil.IniReadSNMPDev());
            }
            finally
            {
                File.Delete(file);
            }
        }

        [Fact]
        public void DevMACGoesUnderTheDeviceSection()
        {
            SNMP_status.ini_name = "dev.ini";
            SNMP_status.mdns_device_name_for_ip = "printer-1";
            string file = Path.Combine(beside, SNMP_status.ini_name);
            File.WriteAllText(file, "[other]\r\nMAC=x\r\n");
            try
            {
                INIFileUtil.IniWriteDevMAC("00:11:22:33:44:55");
                // The MAC lands as key MAC in a new section named by mdns_device_name_for_ip,
                // appended after the existing section, whose own MAC is untouched.
                Assert.Equal("[other]\r\nMAC=x\r\n[printer-1]\r\nMAC=00:11:22:33:44:55\r\n", File.ReadAllText(file));
            }
            finally
            {
                File.Delete(file);
            }
        }

        [Fact]
        public void ScanFlagIsWrittenAndReplaced()
        {
            // Under Mono, Program Files is "", so this folder is rooted at /.
            string folder = Environment.GetFolderPath(Environment.SpecialFolder.ProgramFiles) + "\\SYDALIA";
            // The flag file is created empty first; the second write replaces the value rather
            // than adding one, as the read of 0 shows.
            Directory.CreateDirectory(folder + "\\OEP3050DN");
            File.WriteAllText(folder + "\\OEP3050DN\\SYDALIA_NET_Param.ini", "");
            try
            {
                INIFileUtil.IniWriteSNMPDevIfOver("1");
                Assert.Equal("1", INIFileUtil.IniReadSNMPDevIfOver());
                INIFileUtil.IniWriteSNMPDevIfOver("0");
                Assert.Equal("0", INIFileUtil.IniReadSNMPDevIfOver());
            }
            finally
            {
                Directory.Delete(folder, true);
            }
        }
    }
}
