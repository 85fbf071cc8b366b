// Stand-in for the Dot.StreamObject data layer of the Ixlelin framework, which cannot be had: entities
// mapped by [AttributeMapping] to SQLite tables, read and written through the shared SqliteHelper.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Reflection;
using Ixlelin.Framework;
using Ixlelin.Framework.Data;
using Mono.Data.Sqlite;

namespace Dot.StreamObject
{
    [AttributeUsage(AttributeTargets.Property)]
    public class AttributeMapping : Attribute
    {
        public string TableName { get; set; }
        public string ColumnName { get; set; }
        public string Name { get; set; }
    }

    public class EntityObject
    {
        /// <summary>True once the row was read from or written to the database.</summary>
        public bool Verified { get; set; }
    }

    /// <summary>Terms of one condition are ANDed; its children are ORed, and that group is ANDed with the terms.</summary>
    public class Condition
    {
        private List<object[]> _Terms = new List<object[]>();
        private List<Condition> _Children = new List<Condition>();

        public void Equals(string column, object value) { _Terms.Add(new object[] { column, "=", value }); }
        public void GreaterThan(string column, object value) { _Terms.Add(new object[] { column, ">", value }); }
        public void LessThan(string column, object value) { _Terms.Add(new object[] { column, "<", value }); }
        public void Expression(string column, object value) { _Terms.Add(new object[] { column, "LIKE", "%" + value + "%" }); }

        public Condition NewCondition()
        {
            Condition child = new Condition();
            _Children.Add(child);
            return child;
        }

        /// <summary>The SQL of this condition; a term whose column does not match adds nothing.</summary>
        public string Sql(Func<string, string> column, List<object> values)
        {
            List<string> parts = new List<string>();
            foreach (object[] term in _Terms)
            {
                string name = column((string)term[0]);
                if (name == null) continue;
                values.Add(term[2]);
                parts.Add(name + " " + term[1] + " @p" + (values.Count - 1));
            }
            List<string> any = new List<string>();
            foreach (Condition child in _Children)
            {
                string sql = child.Sql(column, values);
                if (sql != "") any.Add("(" + sql + ")");
            }
            if (any.Count > 0) parts.Add("(" + string.Join(" OR ", any) + ")");
            return string.Join(" AND ", parts);
        }
    }

    public class CriteriaRetrieve
    {
        private Condition _Condition = new Condition();
        private List<string> _OrderBy = new List<string>();

        public CriteriaRetrieve(Type entityType) { EntityType = entityType; }

        public Type EntityType { get; private set; }
        /// <summary>The most rows to read; 0 is no limit.</summary>
        public int Top { get; set; }

        public Condition NewCondition() { return _Condition; }

        public void OrderBy(string column, bool ascending) { _OrderBy.Add((ascending ? "+" : "-") + column); }

        public string Sql(List<object> values)
        {
            Mapping map = Mapping.Of(EntityType);
            string sql = "SELECT " + string.Join(", ", map.Columns) + " FROM " + map.Table;
            string where = _Condition.Sql(map.Column, values);
            if (where != "") sql += " WHERE " + where;
            List<string> order = new List<string>();
            foreach (string item in _OrderBy)
            {
                string name = map.Column(item.Substring(1));
                if (name != null) order.Add(name + (item[0] == '+' ? " ASC" : " DESC"));
            }
            if (order.Count > 0) sql += " ORDER BY " + string.Join(", ", order);
            if (Top > 0) sql += " LIMIT " + Top;
            return sql;
        }
    }

    /// <summary>The table and columns of an entity type, from its [AttributeMapping] properties.</summary>
    public class Mapping
    {
        public string Table;
        public List<string> Columns = new List<string>();
        public Dictionary<string, PropertyInfo> Properties = new Dictionary<string, PropertyInfo>();

        public static Mapping Of(Type type)
        {
            Mapping map = new Mapping();
            foreach (PropertyInfo property in type.GetProperties())
            {
                AttributeMapping mapping = (AttributeMapping)Attribute.GetCustomAttribute(property, typeof(AttributeMapping));
                if (mapping == null) continue;
                map.Table = mapping.TableName;
                map.Columns.Add(mapping.ColumnName);
                map.Properties[mapping.ColumnName] = property;
            }
            return map;
        }

        /// <summary>The mapped column that a name (with an optional TABLE. prefix) stands for, else null.</summary>
        public string Column(string name)
        {
            if (name == null) return null;
            if (name.StartsWith(Table + ".")) name = name.Substring(Table.Length + 1);
            return Columns.Contains(name) ? name : null;
        }
    }

    public class StreamContext
    {
        private SqliteConnection _Connection;
        private SqliteTransaction _Transaction;

        /// <summary>Named values (ZZQLite's) that bind to every command whose text names them.</summary>
        public Dictionary<string, object> Parameters = new Dictionary<string, object>();

        public StreamContext(string dbName) { DbName = dbName; }

        public string DbName { get; private set; }

        /// <summary>Setting it begins a transaction, which Commit, RollBack or Close ends.</summary>
        public bool Writeable
        {
            get { return _Transaction != null; }
            set
            {
                if (!value || _Transaction != null) return;
                _Connection = SqliteHelper.Open(DbName);
                _Transaction = _Connection.BeginTransaction();
            }
        }

        public void Commit() { if (_Transaction != null) { _Transaction.Commit(); End(); } }
        public void RollBack() { if (_Transaction != null) { _Transaction.Rollback(); End(); } }
        public void Close() { RollBack(); }

        private void End()
        {
            _Connection.Close();
            _Connection = null;
            _Transaction = null;
        }

        public List<VContexts> Rows(string sql, params object[] values) { return Run(sql, values, SqliteHelper.Rows); }

        public int Execute(string sql, params object[] values) { return Run(sql, values, SqliteHelper.Execute); }

        /// <summary>Runs a command inside the open transaction, else on a connection of its own.</summary>
        private T Run<T>(string sql, object[] values, Func<SqliteCommand, T> run)
        {
            if (_Transaction != null) return run(SqliteHelper.Command(_Connection, _Transaction, sql, values, Parameters));
            using (SqliteConnection connection = SqliteHelper.Open(DbName)) return run(SqliteHelper.Command(connection, null, sql, values, Parameters));
        }

        /// <summary>The primary key columns of a table, from its own definition.</summary>
        public List<string> PrimaryKeys(string table)
        {
            List<string> keys = new List<string>();
            foreach (VContexts row in Rows("SELECT name FROM pragma_table_info(@p0) WHERE pk > 0 ORDER BY pk", table)) keys.Add(row["name"]);
            return keys;
        }

        public List<T> RetrieveEntitys<T>(CriteriaRetrieve criteria) where T : EntityObject
        {
            List<T> entities = new List<T>();
            List<object> values = new List<object>();
            Mapping map = Mapping.Of(criteria.EntityType);
            foreach (VContexts row in Rows(criteria.Sql(values), values.ToArray()))
            {
                T entity = (T)Activator.CreateInstance(criteria.EntityType);
                Fill(entity, row, map);
                entities.Add(entity);
            }
            return entities;
        }

        /// <summary>The first entity that the criteria find, or null.</summary>
        public EntityObject RetrieveEntity(CriteriaRetrieve criteria)
        {
            criteria.Top = 1;
            List<EntityObject> entities = RetrieveEntitys<EntityObject>(criteria);
            return entities.Count > 0 ? entities[0] : null;
        }

        /// <summary>Fills the entity by its primary key; Verified when the row exists.</summary>
        public void RetrieveEntity(EntityObject entity)
        {
            Mapping map = Mapping.Of(entity.GetType());
            List<object> values = new List<object>();
            List<VContexts> rows = Rows("SELECT " + string.Join(", ", map.Columns) + " FROM " + map.Table + " WHERE " + KeyWhere(map, entity, values), values.ToArray());
            if (rows.Count > 0) Fill(entity, rows[0], map);
        }

        /// <summary>UPDATE by primary key when Verified, else INSERT.</summary>
        public void SaveChanges(EntityObject entity)
        {
            Mapping map = Mapping.Of(entity.GetType());
            List<object> values = new List<object>();
            List<string> names = new List<string>();
            foreach (string column in map.Columns)
            {
                values.Add(map.Properties[column].GetValue(entity, null));
                names.Add(entity.Verified ? column + " = @p" + (values.Count - 1) : "@p" + (values.Count - 1));
            }
            if (entity.Verified)
            {
                Execute("UPDATE " + map.Table + " SET " + string.Join(", ", names) + " WHERE " + KeyWhere(map, entity, values), values.ToArray());
            }
            else
            {
                Execute("INSERT INTO " + map.Table + " (" + string.Join(", ", map.Columns) + ") VALUES (" + string.Join(", ", names) + ")", values.ToArray());
            }
            entity.Verified = true;
        }

        public void DeleteEntity(EntityObject entity)
        {
            Mapping map = Mapping.Of(entity.GetType());
            List<object> values = new List<object>();
            Execute("DELETE FROM " + map.Table + " WHERE " + KeyWhere(map, entity, values), values.ToArray());
        }

        private string KeyWhere(Mapping map, EntityObject entity, List<object> values)
        {
            List<string> terms = new List<string>();
            foreach (string key in PrimaryKeys(map.Table))
            {
                values.Add(map.Properties[key].GetValue(entity, null));
                terms.Add(key + " = @p" + (values.Count - 1));
            }
            return string.Join(" AND ", terms);
        }

        /// <summary>Sets each mapped property from the row; NULL gives the property type's default.</summary>
        private static void Fill(EntityObject entity, VContexts row, Mapping map)
        {
            foreach (KeyValuePair<string, PropertyInfo> column in map.Properties)
            {
                Type type = column.Value.PropertyType;
                string text = row.Get(column.Key);
                object value = type.IsValueType ? Activator.CreateInstance(type) : null;
                if (text != null) value = type == typeof(DateTime) ? DateTime.Parse(text, CultureInfo.InvariantCulture) : Convert.ChangeType(text, type, CultureInfo.InvariantCulture);
                column.Value.SetValue(entity, value, null);
            }
            entity.Verified = true;
        }
    }
}
