// Stand-in for System.Data.OleDb's command, parameters and data adapter (see OleDbConnection.cs): the statement runs
// on SQLite with the parameters bound by name.
using System;
using System.Collections.Generic;
using System.Globalization;
using Mono.Data.Sqlite;

namespace System.Data.OleDb
{
    public enum OleDbType
    {
        Boolean,
        Date,
        Decimal,
        Integer,
        VarChar
    }

    public class OleDbParameter
    {
        readonly string name;

        /// <summary>
        /// The data type, and at 45 the size, are dropped, whereas System.Data.OleDb keeps them on
        /// the parameter; the value is bound by name, where OLE DB binds text commands by position.
        /// </summary>
        public OleDbParameter(string name, OleDbType dataType)
        {
            this.name = name;
        }

        public OleDbParameter(string name, OleDbType dataType, int size) : this(name, dataType)
        {
        }

        public object Value { get; set; }

        /// <summary>Bound as Jet keeps it: dates to the second, yes/no as 1 or 0.</summary>
        internal SqliteParameter ToSqlite()
        {
            object value = Value;
            if (value is DateTime) value = ((DateTime)value).ToString("yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture);
            if (value is bool) value = (bool)value ? 1 : 0;
            return new SqliteParameter(name, value);
        }
    }

    public class OleDbCommand : IDisposable
    {
        readonly string commandText;
        readonly OleDbConnection connection;

        public OleDbCommand(string cmdText, OleDbConnection connection)
        {
            commandText = cmdText;
            this.connection = connection;
            Parameters = new List<OleDbParameter>();
        }

        public List<OleDbParameter> Parameters { get; private set; }

        public int ExecuteNonQuery()
        {
            using (SqliteCommand command = ToSqlite())
            {
                return command.ExecuteNonQuery();
            }
        }

        internal SqliteCommand ToSqlite()
        {
            SqliteCommand command = new SqliteCommand(commandText, connection.Connection);
            foreach (OleDbParameter parameter in Parameters)
            {
                command.Parameters.Add(parameter.ToSqlite());
            }
            return command;
        }

        /// <summary>
        /// This does nothing, unlike OleDbCommand.Dispose in System.Data.OleDb.
        /// </summary>
        public void Dispose()
        {
        }
    }

    public class OleDbDataAdapter
    {
        readonly OleDbCommand selectCommand;

        public OleDbDataAdapter(OleDbCommand selectCommand)
        {
            this.selectCommand = selectCommand;
        }

        public int Fill(DataSet dataSet, string srcTable)
        {
            using (SqliteCommand command = selectCommand.ToSqlite())
            {
                return new SqliteDataAdapter(command).Fill(dataSet, srcTable);
            }
        }
    }
}
