// Part of the SQL Server stand-in: runs each T-SQL statement on one SQLite file through Mono.Data.Sqlite,
// after translating the few T-SQL forms that valvovo's SQL uses and SQLite lacks.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;
using System.Text.RegularExpressions;
using Mono.Data.Sqlite;

namespace SqlServerStandIn
{
    /// <summary>What one statement gave: rows with their column names and declared types, or a count of rows changed.</summary>
    class Result
    {
        public string[] Names;
        public string[] DeclaredTypes;
        public List<object[]> Rows = new List<object[]>();
        public int Count;
    }

    class Database
    {
        const RegexOptions Options = RegexOptions.IgnoreCase | RegexOptions.Singleline;
        readonly SqliteConnection connection;

        /// <summary>Opens the file; a new file gets the tables of the schema script that lies beside this program.</summary>
        public Database(string file)
        {
            bool isNew = !File.Exists(file);
            connection = new SqliteConnection("Data Source=" + file);
            connection.Open();
            if (isNew)
            {
                string schema = Path.Combine(Path.GetDirectoryName(new Uri(typeof(Database).Assembly.CodeBase).LocalPath), "valvovo.sql");
                foreach (string statement in Split(File.ReadAllText(schema)))
                {
                    Execute(statement, new List<KeyValuePair<string, object>>());
                }
            }
        }

        /// <summary>The statements of a batch, split at semicolons outside quotes, without comments.</summary>
        public static List<string> Split(string sql)
        {
            List<string> statements = new List<string>();
            StringBuilder current = new StringBuilder();
            bool quoted = false;
            for (int i = 0; i < sql.Length; i++)
            {
                char c = sql[i];
                if (!quoted && c == '-' && i + 1 < sql.Length && sql[i + 1] == '-')
                {
                    while (i + 1 < sql.Length && sql[i + 1] != '\n') i++;
                    continue;
                }
                if (c == '\'') quoted = !quoted;
                if (!quoted && c == ';')
                {
                    Add(statements, current);
                    continue;
                }
                current.Append(c);
            }
            Add(statements, current);
            return statements;
        }

        static void Add(List<string> statements, StringBuilder current)
        {
            if (current.ToString().Trim() != "") statements.Add(current.ToString());
            current.Clear();
        }

        /// <summary>The T-SQL forms that SQLite lacks, in SQLite's words.</summary>
        public static string Translate(string sql)
        {
            sql = Regex.Replace(sql, @"\bint\s+identity\s*\(\s*1\s*,\s*1\s*\)\s+primary\s+key", "integer primary key autoincrement", Options);
            sql = Regex.Replace(sql, @"@@identity\b", "last_insert_rowid()", Options);
            // CONVERT(varchar[(n)], x, 120): style 120 is the start of the stored 'yyyy-MM-dd HH:mm:ss.fff' text
            sql = Regex.Replace(sql, @"\bconvert\s*\(\s*varchar\s*(?:\(\s*(\d+)\s*\))?\s*,\s*([^,()]+?)\s*,\s*120\s*\)",
                m => "substr(" + m.Groups[2].Value + ",1," + (m.Groups[1].Success ? Math.Min(19, int.Parse(m.Groups[1].Value)) : 19) + ")", Options);
            sql = Regex.Replace(sql, @"^\s*delete\s+(?!from\b)", "delete from ", Options);
            Match top = Regex.Match(sql, @"^\s*select\s+top\s+(\d+)\s", Options);
            if (top.Success)
            {
                sql = "select " + sql.Substring(top.Length) + " limit " + top.Groups[1].Value;
            }
            return sql;
        }

        /// <summary>Runs one statement with the parameters of its batch; SQLite's error reaches the caller.</summary>
        public Result Execute(string statement, List<KeyValuePair<string, object>> parameters)
        {
            using (SqliteCommand command = connection.CreateCommand())
            {
                command.CommandText = Translate(statement);
                foreach (KeyValuePair<string, object> parameter in parameters)
                {
                    command.Parameters.Add(new SqliteParameter(parameter.Key, Stored(parameter.Value)));
                }
                using (SqliteDataReader reader = command.ExecuteReader())
                {
                    Result result = new Result();
                    if (reader.FieldCount == 0)
                    {
                        result.Count = Math.Max(reader.RecordsAffected, 0);
                        return result;
                    }
                    result.Names = new string[reader.FieldCount];
                    result.DeclaredTypes = new string[reader.FieldCount];
                    for (int i = 0; i < reader.FieldCount; i++)
                    {
                        result.Names[i] = reader.GetName(i);
                        result.DeclaredTypes[i] = reader.GetDataTypeName(i);
                    }
                    while (reader.Read())
                    {
                        object[] row = new object[reader.FieldCount];
                        reader.GetValues(row);
                        result.Rows.Add(row);
                    }
                    result.Count = result.Rows.Count;
                    return result;
                }
            }
        }

        /// <summary>A parameter's value as it is stored: datetimes as text whose start is style 120, CHAR unpadded.</summary>
        static object Stored(object value)
        {
            if (value == null) return DBNull.Value;
            if (value is DateTime) return ((DateTime)value).ToString("yyyy-MM-dd HH:mm:ss.fff", CultureInfo.InvariantCulture);
            if (value is decimal) return (double)(decimal)value;
            if (value is bool) return (bool)value ? 1L : 0L;
            return value;
        }
    }
}
