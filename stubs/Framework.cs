// Stand-in for the Ixlelin framework, which cannot be had: values, settings, defaults, rights and the
// list queries (ZZUSQL), on SQLite through StreamContext.
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Globalization;
using Dot.StreamObject;

namespace Ixlelin.Framework
{
    /// <summary>Strings by key, in the order they were added; a missing key reads "".</summary>
    public class VContexts : NameValueCollection
    {
        /// <summary>
        /// NameValueCollection's own indexer gives null for a missing key. This one hides it with
        /// "", but it only hides the indexer and does not override it, so Get and any access
        /// through a NameValueCollection reference still see null.
        /// </summary>
        public new string this[string key]
        {
            get { return base[key] ?? ""; }
            set { base[key] = value; }
        }

        public string getValue(string key) { return this[key]; }

        public int getInteger(string key)
        {
            int value;
            int.TryParse(this[key], out value);
            return value;
        }

        public bool getBoolean(string key) { return this[key] == "YES"; }
    }

    public class XConvert
    {
        public string ZZLiveBlock { get; set; }
        public StreamContext Trans { get; set; }

        public string ToDateTimeString(DateTime value)
        {
            return value == DateTime.MinValue ? "" : value.ToString("yyyy/MM/dd HH:mm:ss", CultureInfo.InvariantCulture);
        }

        public string ToString(string value) { return value ?? ""; }
    }

    public class ZZSetting
    {
        public string ZZLOGON_ID { get; set; }
        public StreamContext Trans { get; set; }

        /// <summary>The ZZSETTING value, else the default; YES is true.</summary>
        public bool getBoolean(string code, string defaultValue)
        {
            List<VContexts> rows = Trans.Rows("SELECT SETTING_VALUE FROM ZZSETTING WHERE SETTING_CODE = @p0", code);
            return (rows.Count > 0 ? rows[0]["SETTING_VALUE"] : defaultValue) == "YES";
        }
    }

    public class ZZDefault
    {
        public string UID_CODE { get; set; }
        public string ZZLiveBlock { get; set; }
        public StreamContext Trans { get; set; }
        public string ZZLOGON_ID { get; set; }

        /// <summary>The ZZDEFAULT value for this screen's column, else the value given.</summary>
        public string getDefault(string column, string value)
        {
            List<VContexts> rows = Trans.Rows("SELECT DEFAULT_VALUE FROM ZZDEFAULT WHERE UID_CODE = @p0 AND COLUMN_NAME = @p1", UID_CODE, column);
            return rows.Count > 0 ? rows[0]["DEFAULT_VALUE"] : value;
        }
    }

    public class ZZDocsPermission
    {
        public string ZZLiveBlock { get; set; }
        public StreamContext Trans { get; set; }

        public bool AccessRight(string uid, string logonId, string right)
        {
            return Trans.Rows("SELECT 1 FROM ZZRIGHT WHERE UID_CODE = @p0 AND LOGON_ID = @p1 AND RIGHT_CODE = @p2", uid, logonId, right).Count > 0;
        }
    }

    public class ZZDataPermission
    {
        public string ZZLiveBlock { get; set; }
        public StreamContext Trans { get; set; }
        public string TABLE_NAME { get; set; }
        public string ZZLOGON_ID { get; set; }

        private VContexts _ACCESS_AUTH = new VContexts();
        /// <summary>The logon's SECURITY_CODE1..6 and SECURITY_RIGHT on TABLE_NAME.</summary>
        public VContexts ACCESS_AUTH { get { return _ACCESS_AUTH; } }

        public void DataAccessRight()
        {
            List<VContexts> rows = Trans.Rows("SELECT SECURITY_CODE1, SECURITY_CODE2, SECURITY_CODE3, SECURITY_CODE4, SECURITY_CODE5, SECURITY_CODE6, SECURITY_RIGHT"
                + " FROM ZZDATA_RIGHT WHERE LOGON_ID = @p0 AND TABLE_NAME = @p1", ZZLOGON_ID, TABLE_NAME);
            _ACCESS_AUTH = rows.Count > 0 ? rows[0] : new VContexts();
        }

        public void AccessCondition(Condition condition) { Restrict(condition); }
        public void UpdateCondition(Condition condition) { Restrict(condition); }
        public void DeleteCondition(Condition condition) { Restrict(condition); }

        /// <summary>For each security code the logon holds, ZSECURITY_CODEn must be it.</summary>
        private void Restrict(Condition condition)
        {
            for (int i = 1; i <= 6; i++)
            {
                string code = _ACCESS_AUTH["SECURITY_CODE" + i];
                if (code != "") condition.Equals("ZSECURITY_CODE" + i, code);
            }
        }
    }

    public class ZZCOLUMN
    {
        public StreamContext Trans { get; set; }
        public bool PK_COLUMN_BIT { get; private set; }

        public void getDefault(string table, string column)
        {
            PK_COLUMN_BIT = Trans.PrimaryKeys(table).Contains(column);
        }
    }

    public class ZZHDKeyLib
    {
        public StreamContext Trans { get; set; }
    }

    public class ZZSQLStatement
    {
        public StreamContext Trans { get; set; }
        public string UID_CODE { get; set; }
        public string ZZLiveBlock { get; set; }
        public int Restrict { get; set; }
        public ZZQLite oZZQLite { get; private set; }

        /// <summary>Makes oZZQLite for the ZZUSQL query of that code.</summary>
        public void Process(string code)
        {
            oZZQLite = new ZZQLite(Trans, Restrict);
            foreach (VContexts row in Trans.Rows("SELECT TABLE_NAME, COLUMN_NAME FROM ZZUSQL WHERE USQL_CODE = @p0 ORDER BY ORDINAL", code))
            {
                oZZQLite.AttributeMappings.Add(new AttributeMapping { TableName = row["TABLE_NAME"], ColumnName = row["COLUMN_NAME"], Name = row["COLUMN_NAME"] });
            }
        }
    }

    /// <summary>A list query; its values are named parameters that its StreamContext keeps and binds.</summary>
    public class ZZQLite
    {
        private StreamContext _Trans;
        private int _Restrict;
        private List<string> _Clauses = new List<string>();

        public ZZQLite(StreamContext trans, int restrict)
        {
            _Trans = trans;
            _Restrict = restrict;
        }

        public List<AttributeMapping> AttributeMappings = new List<AttributeMapping>();
        public string SQLStatement { get; private set; }

        /// <summary>Mode "": that column LIKE '%value%'; ZZLOOKUP_ANY_COLUMN: any column of a ';' list.</summary>
        public void AddXWhereClause(string mode, string columns, string value)
        {
            if (string.IsNullOrEmpty(columns) || string.IsNullOrEmpty(value)) return;
            string key = "@q" + _Trans.Parameters.Count;
            List<string> any = new List<string>();
            foreach (string name in mode == "ZZLOOKUP_ANY_COLUMN" ? columns.Split(';') : new string[] { columns })
            {
                string column = Column(name);
                if (column != null) any.Add(column + " LIKE " + key);
            }
            if (any.Count == 0) return;
            _Trans.Parameters[key] = "%" + value + "%";
            _Clauses.Add("(" + string.Join(" OR ", any) + ")");
        }

        public void Make()
        {
            List<string> columns = new List<string>();
            List<string> tables = new List<string>();
            foreach (AttributeMapping mapping in AttributeMappings)
            {
                columns.Add(mapping.TableName + "." + mapping.ColumnName);
                if (!tables.Contains(mapping.TableName)) tables.Add(mapping.TableName);
            }
            string sql = "SELECT " + string.Join(", ", columns) + " FROM " + string.Join(", ", tables);
            if (_Clauses.Count > 0) sql += " WHERE " + string.Join(" AND ", _Clauses);
            if (columns.Count > 0) sql += " ORDER BY " + columns[0];
            if (_Restrict > 0) sql += " LIMIT " + _Restrict;
            SQLStatement = sql;
        }

        /// <summary>The query's column that a name (with an optional TABLE. prefix) stands for, else null.</summary>
        private string Column(string name)
        {
            foreach (AttributeMapping mapping in AttributeMappings)
            {
                string column = mapping.TableName + "." + mapping.ColumnName;
                if (name == mapping.ColumnName || name == column) return column;
            }
            return null;
        }
    }

    public class QueryRows
    {
        private StreamContext _Trans;
        private List<VContexts> _Rows = new List<VContexts>();
        private int _Index;

        public QueryRows(StreamContext trans) { _Trans = trans; }

        public string CommandText { get; set; }
        /// <summary>The most rows to read; 0 is all.</summary>
        public int Top { get; set; }

        public void Open()
        {
            _Rows = _Trans.Rows(CommandText);
            if (Top > 0 && _Rows.Count > Top) _Rows.RemoveRange(Top, _Rows.Count - Top);
            _Index = 0;
        }

        public bool EOF { get { return _Index >= _Rows.Count; } }
        public object this[int column] { get { return _Rows[_Index].Get(column); } }
        public void MoveNext() { _Index++; }
        public void Close() { _Rows.Clear(); }
    }
}
