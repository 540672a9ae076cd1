/*
 * Tests Database against a throwaway SQLite file: a query returns its rows in order, and a failed
 * open or query shows a message box and yields a DataSet with no tables. xUnit builds a new
 * instance per test, so each test gets its own random temp path, which Dispose deletes. MessageOf
 * closes each box so no test blocks.
 */
using System;
using System.Data;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using Mono.Data.Sqlite;
using Xunit;

namespace SYDERO
{
    public class DatabaseTests : IDisposable
    {
        private readonly string file = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName() + ".mdb");

        public void Dispose()
        {
            File.Delete(file);
        }

        /// <summary>
        /// Creates the file with a dev table whose integer primary key numbers the given names 1,
        /// 2, 3 in insert order; the using block closes the connection before Database opens the
        /// file.
        /// </summary>
        private void MakeDevices(params string[] names)
        {
            using (SqliteConnection connection = new SqliteConnection("Data Source=" + file))
            {
                connection.Open();
                new SqliteCommand("create table dev (id integer primary key, name text)", connection).ExecuteNonQuery();
                foreach (string name in names)
                {
                    SqliteCommand insert = new SqliteCommand("insert into dev (name) values (@name)", connection);
                    insert.Parameters.AddWithValue("@name", name);
                    insert.ExecuteNonQuery();
                }
            }
        }

        /// <summary>
        /// Runs the call, closes the message box it shows with a WinForms Timer and returns its text.
        /// </summary>
        private static string MessageOf(Action call)
        {
            string text = null;
            // Tick can fire only while the box's modal loop pumps messages during call; the
            // handler reads the private msgbox_text of the first open form, stops the timer so it
            // acts once, and closes the box so call can return. If no box appears, text stays
            // null.
            Timer timer = new Timer { Interval = 100 };
            timer.Tick += delegate
            {
                foreach (Form box in Application.OpenForms)
                {
                    text = (string)box.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(box);
                    timer.Stop();
                    box.Close();
                    return;
                }
            };
            timer.Start();
            call();
            timer.Dispose();
            return text;
        }

        [Fact]
        public void QueryGivesTheRowsInOrder()
        {
            MakeDevices("printer", "scanner", "copier");
            Database db = new Database(file);
            db.OpenDB();
            DataSet ds = db.ExeSQL("select id, name from dev order by id");
            db.CloseDB();
            DataRowCollection rows = ds.Tables[0].Rows;
            Assert.Equal(3, rows.Count);
            // SQLite gives integer columns as Int64, hence 1L; copier is the third insert, so it
            // gets id 3.
            Assert.Equal(new object[] { 1L, "printer" }, rows[0].ItemArray);
            Assert.Equal(new object[] { 3L, "copier" }, rows[2].ItemArray);
        }

        [Fact]
        public void FailuresShowTheirMessageAndGiveNoTables()
        {
            DataSet ds = null;
            // The file does not exist yet, so both the open and the later query on this object
            // fail.
            Database missing = new Database(file);
            Assert.Equal("数据库打开失败！", MessageOf(() => missing.OpenDB()));
            Assert.Equal("数据库查询失败！", MessageOf(() => ds = missing.ExeSQL("select * from dev")));
            Assert.Empty(ds.Tables);

            MakeDevices("printer");
            Database db = new Database(file);
            db.OpenDB();
            Assert.Equal("数据库查询失败！", MessageOf(() => ds = db.ExeSQL("select * from nothing")));
            db.CloseDB();
            Assert.Empty(ds.Tables);
        }
    }
}
