// Stand-in for the OLE DB provider and the Jet engine behind System.Data.OleDb, which Mono lacks (its OleDb is not
// implemented). Compiled into valvovo on builds that are not on Windows, so that DbHelperOleDb stays as written:
// the connection string's Data Source names the database file, which SQLite (Mono.Data.Sqlite) holds.
using System;
using System.Data.Common;
using System.IO;
using Mono.Data.Sqlite;

namespace System.Data.OleDb
{
    public class OleDbConnection : IDisposable
    {
        readonly string file;
        internal readonly SqliteConnection Connection;

        public OleDbConnection(string connectionString)
        {
            DbConnectionStringBuilder builder = new DbConnectionStringBuilder { ConnectionString = connectionString };
            string directory = AppDomain.CurrentDomain.GetData("DataDirectory") as string ?? AppDomain.CurrentDomain.BaseDirectory;
            file = ((string)builder["Data Source"]).Replace("|DataDirectory|", directory).Replace('\\', Path.DirectorySeparatorChar);
            Connection = new SqliteConnection("Data Source=" + file);
        }

        /// <summary>Opens the file; a new one gets the tables of the stock-count schema shipped beside the program.</summary>
        public void Open()
        {
            bool isNew = !File.Exists(file);
            Connection.Open();
            if (isNew)
            {
                string schema = Path.Combine(Path.GetDirectoryName(new Uri(typeof(OleDbConnection).Assembly.CodeBase).LocalPath), "db", "pd.sql");
                using (SqliteCommand create = new SqliteCommand(File.ReadAllText(schema), Connection))
                {
                    create.ExecuteNonQuery();
                }
            }
        }

        public void Dispose()
        {
            Connection.Dispose();
        }
    }
}
