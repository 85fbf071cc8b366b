/*
 * Holds one STAGETM row as a plain property bag with no logic of its own. Each property carries an
 * AttributeMapping that names table STAGETM and a column spelled like the property, and the data
 * layer reads and writes the row through those mappings. Whatever behaviour goes beyond the fields
 * comes from the EntityObject base.
 */
using System;
using Dot.StreamObject;

namespace Ixlelin.Entity
{
    /// <summary>
    /// One row of STAGETM as the data layer reads and writes it: the stage, its audit stamps and its
    /// security codes.
    /// </summary>
    public class STAGETMEntity : EntityObject
    {
        /// <summary>
        /// The table and column are separate strings from the property name, so renaming a property
        /// must keep ColumnName in step with the column it stands for.
        /// </summary>
        [AttributeMapping(TableName = "STAGETM", ColumnName = "STAGE_CODE")]
        public string STAGE_CODE { get; set; }

        [AttributeMapping(TableName = "STAGETM", ColumnName = "STAGE_NAME01")]
        public string STAGE_NAME01 { get; set; }

        /// <summary>
        /// ZADD_DATE and ZCHG_DATE are non-nullable DateTime, so an instance that was never stamped
        /// holds DateTime.MinValue rather than null.
        /// </summary>
        [AttributeMapping(TableName = "STAGETM", ColumnName = "ZADD_DATE")]
        public DateTime ZADD_DATE { get; set; }

        [AttributeMapping(TableName = "STAGETM", ColumnName = "ZADD_USER")]
        public string ZADD_USER { get; set; }

        [AttributeMapping(TableName = "STAGETM", ColumnName = "ZCHG_DATE")]
        public DateTime ZCHG_DATE { get; set; }

        [AttributeMapping(TableName = "STAGETM", ColumnName = "ZCHG_USER")]
        public string ZCHG_USER { get; set; }

        /// <summary>
        /// ZSECURITY_CODE1 to ZSECURITY_CODE6 are six parallel string columns, and each starts as
        /// null on a new instance.
        /// </summary>
        [AttributeMapping(TableName = "STAGETM", ColumnName = "ZSECURITY_CODE1")]
        public string ZSECURITY_CODE1 { get; set; }

        [AttributeMapping(TableName = "STAGETM", ColumnName = "ZSECURITY_CODE2")]
        public string ZSECURITY_CODE2 { get; set; }

        [AttributeMapping(TableName = "STAGETM", ColumnName = "ZSECURITY_CODE3")]
        public string ZSECURITY_CODE3 { get; set; }

        [AttributeMapping(TableName = "STAGETM", ColumnName = "ZSECURITY_CODE4")]
        public string ZSECURITY_CODE4 { get; set; }

        [AttributeMapping(TableName = "STAGETM", ColumnName = "ZSECURITY_CODE5")]
        public string ZSECURITY_CODE5 { get; set; }

        [AttributeMapping(TableName = "STAGETM", ColumnName = "ZSECURITY_CODE6")]
        public string ZSECURITY_CODE6 { get; set; }

        /// <summary>
        /// This is the only integer column, so a new instance holds 0 here until it is set.
        /// </summary>
        [AttributeMapping(TableName = "STAGETM", ColumnName = "ZSECURITY_RIGHT")]
        public int ZSECURITY_RIGHT { get; set; }
    }
}
