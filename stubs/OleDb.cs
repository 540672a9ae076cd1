// Stand-in for the Jet OLE DB provider off Windows: the connection string's Data Source is opened as an SQLite database through Mono.Data.Sqlite.
using System.Data.Common;
using Mono.Data.Sqlite;

namespace System.Data.OleDb
{
    /// <summary>
    /// Opens the Data Source as an SQLite file; a missing file fails to open, as with Jet.
    /// </summary>
    internal class OleDbConnection
    {
        internal SqliteConnection Sqlite;

        public OleDbConnection(string connectionString)
        {
            DbConnectionStringBuilder given = new DbConnectionStringBuilder();
            given.ConnectionString = connectionString;
            SqliteConnectionStringBuilder sqlite = new SqliteConnectionStringBuilder();
            sqlite.DataSource = (string)given["Data Source"];
            sqlite.FailIfMissing = true;
            Sqlite = new SqliteConnection(sqlite.ConnectionString);
        }

        public void Open()
        {
            Sqlite.Open();
        }

        public void Close()
        {
            Sqlite.Close();
        }
    }

    /// <summary>
    /// Runs the SQL as given on the connection's SQLite database.
    /// </summary>
    internal class OleDbDataAdapter
    {
        private SqliteDataAdapter adapter;

        public OleDbDataAdapter(string sql, OleDbConnection connection)
        {
            adapter = new SqliteDataAdapter(sql, connection.Sqlite);
        }

        public int Fill(DataSet dataSet)
        {
            return adapter.Fill(dataSet);
        }
    }
}
