/*
 * Runs the SQL in the second argument against the database file named in the first, prints each
 * row of each result table tab-separated, then calls each INIFileUtil reader and writer once.
 * OpenDB must come before ExeSQL.
 */
using System;
using System.Data;

namespace SYDERO
{
    /// <summary>
    /// Example &lt;database file&gt; &lt;sql&gt;: prints the query's rows, then makes each INIFileUtil call once.
    /// </summary>
    class Program
    {
        static void Main(string[] args)
        {
            Database db = new Database(args[0]);
            db.OpenDB();
            foreach (DataTable table in db.ExeSQL(args[1]).Tables)
            {
                foreach (DataRow row in table.Rows)
                {
                    Console.WriteLine(string.Join("\t", row.ItemArray));
                }
            }
            db.CloseDB();

            Console.WriteLine("service Port: " + INIFileUtil.IniReadServValue("Service", "Port"));

            // Conf values are written and read only while this flag is true; left false, the next
            // write would be dropped and the read would print an empty value.
            INIFileUtil.ifWriteLogOfPingAndSNMP = true;
            INIFileUtil.IniWriteConfValue("Ping", "Count", "4");
            Console.WriteLine("conf Ping Count: " + INIFileUtil.IniReadConfValue("Ping", "Count"));

            INIFileUtil.IniWriteSNMPDev("127.0.0.1");
            Console.WriteLine("device list: " + INIFileUtil.IniReadSNMPDev());

            SNMP_status.ini_name = "GB-1403dnw_udpr.ini";
            SNMP_status.mdns_device_name_for_ip = "printer-1";
            INIFileUtil.IniWriteDevMAC("00:11:22:33:44:55");

            INIFileUtil.IniWriteSNMPDevIfOver("1");
            Console.WriteLine("scan over: " + INIFileUtil.IniReadSNMPDevIfOver());
        }
    }
}
