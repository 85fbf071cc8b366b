// Stand-in for the Ixlelin framework, which cannot be had: the one shared database helper, on SQLite
// through Mono.Data.Sqlite. Values always go in as parameters.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text.RegularExpressions;
using Mono.Data.Sqlite;

namespace Ixlelin.Framework.Data
{
    public static class SqliteHelper
    {
        public const string DateFormat = "yyyy-MM-dd HH:mm:ss";

        public static SqliteConnection Open(string dbName)
        {
            SqliteConnection connection = new SqliteConnection("Data Source=" + dbName + ";Version=3");
            connection.Open();
            return connection;
        }

        /// <summary>A command whose values bind to @p0, @p1, ...; a named value binds where the text names it.</summary>
        public static SqliteCommand Command(SqliteConnection connection, SqliteTransaction transaction, string sql,
            object[] values, IDictionary<string, object> named)
        {
            SqliteCommand command = connection.CreateCommand();
            command.Transaction = transaction;
            command.CommandText = sql;
            for (int i = 0; i < values.Length; i++) command.Parameters.Add(new SqliteParameter("@p" + i, Value(values[i])));
            if (named != null)
            {
                foreach (KeyValuePair<string, object> value in named)
                {
                    if (Regex.IsMatch(sql, Regex.Escape(value.Key) + @"\b")) command.Parameters.Add(new SqliteParameter(value.Key, Value(value.Value)));
                }
            }
            return command;
        }

        public static int Execute(SqliteCommand command)
        {
            using (command) return command.ExecuteNonQuery();
        }

        /// <summary>Each row as a VContexts in column order; a NULL column is there with a null value.</summary>
        public static List<VContexts> Rows(SqliteCommand command)
        {
            List<VContexts> rows = new List<VContexts>();
            using (command)
            using (SqliteDataReader reader = command.ExecuteReader())
            {
                while (reader.Read())
                {
                    VContexts row = new VContexts();
                    for (int i = 0; i < reader.FieldCount; i++)
                    {
                        row.Add(reader.GetName(i), reader.IsDBNull(i) ? null : Text(reader.GetValue(i)));
                    }
                    rows.Add(row);
                }
            }
            return rows;
        }

        public static List<VContexts> Rows(string dbName, string sql, params object[] values)
        {
            using (SqliteConnection connection = Open(dbName)) return Rows(Command(connection, null, sql, values, null));
        }

        private static object Value(object value)
        {
            if (value is DateTime && (DateTime)value == DateTime.MinValue) return DBNull.Value;
            if (value is DateTime) return ((DateTime)value).ToString(DateFormat, CultureInfo.InvariantCulture);
            return value ?? DBNull.Value;
        }

        private static string Text(object value)
        {
            if (value is DateTime) return ((DateTime)value).ToString(DateFormat, CultureInfo.InvariantCulture);
            return Convert.ToString(value, CultureInfo.InvariantCulture);
        }
    }
}
