// Stand-in for SQL Server: the System.Data.SqlClient members that module.cs calls, handing the work to SQLite.
// The database that the connection string names lives in <Database>.db in the working folder;
// when that file is missing on first use it is made from <Database>.sql beside the program.
using System.IO;
using System.Text.RegularExpressions;
using Mono.Data.Sqlite;

namespace System.Data.SqlClient
{
    class SqlConnection
    {
        string database, file;
        internal SqliteConnection sqlite;

        public SqlConnection(string connectionString)
        {
            database = Regex.Match(connectionString, @"Database\s*=\s*([^;]*)").Groups[1].Value.Trim();
            file = Path.GetFullPath(database + ".db");
            sqlite = new SqliteConnection("Data Source=" + file);
        }

        internal void Make()
        {
            if (File.Exists(file)) return;
            string schema = File.ReadAllText(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, database + ".sql"));
            using (SqliteConnection made = new SqliteConnection("Data Source=" + file))
            {
                made.Open();
                new SqliteCommand(schema, made).ExecuteNonQuery();
            }
        }

        public void Open()
        {
            Make();
            sqlite.Open();
        }

        public void Close()
        {
            sqlite.Close();
        }
    }

    class SqlCommand
    {
        SqliteCommand command;

        public SqlCommand(string cmdText, SqlConnection connection)
        {
            command = new SqliteCommand(cmdText, connection.sqlite);
        }

        public int ExecuteNonQuery()
        {
            return command.ExecuteNonQuery();
        }
    }

    class SqlDataAdapter
    {
        SqlConnection connection;
        public SqliteCommand SelectCommand;

        public SqlDataAdapter(string selectCommandText, SqlConnection selectConnection)
        {
            connection = selectConnection;
            SelectCommand = new SqliteCommand(selectCommandText, selectConnection.sqlite);
        }

        public int Fill(DataSet dataSet)
        {
            connection.Make();
            return new SqliteDataAdapter(SelectCommand).Fill(dataSet);
        }
    }
}
