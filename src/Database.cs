/*
 * Wraps a single OLE DB connection to a password-protected database file. The constructor only
 * builds the connection string. OpenDB creates and opens the connection, ExeSQL fills a DataSet
 * through it, and CloseDB closes it, so OpenDB must run before the other two.
 */
using System;
using System.Data.OleDb;
using System.Windows.Forms;

namespace SYDERO
{
    class Database
    {
        public OleDbConnection Connection;
        public string _filename;
        public string _conn;
        public Database(string filen)
        {
            _filename = filen;
            _conn = "Provider=Microsoft.Jet.OLEDB.4.0;Data Source=" + filen + ";Jet OleDb:DataBase Password=YOUR_DB_PASSWORD";
        }

        public void OpenDB()
        {
            try
            {
                Connection = new OleDbConnection(_conn);
                Connection.Open();
            }
            catch (Exception)
            {
                MessageBox.Show("数据库打开失败！");
            }
        }

        public void CloseDB()
        {
            Connection.Close();
        }

        /// <summary>
        /// Errors are shown in a message box and then swallowed, so a failed query returns an empty
        /// DataSet instead of throwing.
        /// </summary>
        public System.Data.DataSet ExeSQL(string sql)
        {
            System.Data.DataSet ds = new System.Data.DataSet();
            try
            {
                OleDbDataAdapter adapter = new OleDbDataAdapter(sql, Connection);
                adapter.Fill(ds);
            }
            catch (Exception)
            {
                MessageBox.Show("数据库查询失败！");
            }
            return ds;
        }


    }
}
