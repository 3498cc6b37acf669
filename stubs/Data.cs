// Stand-in for the Welririx framework's data access: one in-memory DataSet instead of the database.
namespace Welririx.Core.Data
{
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.Data;
    using System.IO;
    using System.Linq;

    /// <summary>
    /// How an operative compares a column with its value.
    /// </summary>
    public enum ComparisonOperator
    {
        Equal,
        StartsWith,
        InList
    }

    /// <summary>
    /// One condition on a "Table.Column" of a product family's data.
    /// </summary>
    public class IDOperativeByCommonID
    {
        public IDOperativeByCommonID(string p_ProductFamily, string p_CommonID, ComparisonOperator p_Operator, object p_Value)
        {
            ProductFamily = p_ProductFamily;
            CommonID = p_CommonID;
            Operator = p_Operator;
            Value = p_Value;
        }

        public string ProductFamily { get; private set; }
        public string CommonID { get; private set; }
        public ComparisonOperator Operator { get; private set; }
        public object Value { get; private set; }

        public string TableName { get { return CommonID.Substring(0, CommonID.IndexOf('.')); } }
        public string ColumnName { get { return CommonID.Substring(CommonID.IndexOf('.') + 1); } }

        /// <summary>
        /// True when the row's column meets the condition; StartsWith ignores case.
        /// </summary>
        public bool Matches(DataRow p_Row)
        {
            object cell = p_Row[ColumnName];
            switch (Operator)
            {
                case ComparisonOperator.StartsWith:
                    return Convert.ToString(cell).StartsWith(Convert.ToString(Value), StringComparison.OrdinalIgnoreCase);
                case ComparisonOperator.InList:
                    return ((IEnumerable)Value).Cast<object>().Any(item => SameValue(cell, item));
                default:
                    return SameValue(cell, Value);
            }
        }

        private static bool SameValue(object p_Cell, object p_Value)
        {
            return p_Cell != DBNull.Value && p_Value != null
                && p_Cell.Equals(Convert.ChangeType(p_Value, p_Cell.GetType()));
        }
    }

    /// <summary>
    /// Conditions that a row must all meet.
    /// </summary>
    public class DBOperativeCollection : List<IDOperativeByCommonID>
    {
    }

    /// <summary>
    /// The tables of every App_Data/*.xml beside the program, read on first use; changes last for the run.
    /// </summary>
    public static class DataStore
    {
        private static DataSet m_Data;

        public static DataTable Table(string p_TableName)
        {
            if (m_Data == null)
            {
                Reset();
            }
            return m_Data.Tables[p_TableName];
        }

        /// <summary>
        /// The rows of the table that meet every operative.
        /// </summary>
        public static List<DataRow> Select(string p_TableName, DBOperativeCollection p_Operatives)
        {
            return Table(p_TableName).Rows.Cast<DataRow>()
                .Where(row => row.RowState != DataRowState.Deleted && p_Operatives.All(op => op.Matches(row))).ToList();
        }

        /// <summary>
        /// The highest value of an int column plus one.
        /// </summary>
        public static int NextKey(string p_TableName, string p_ColumnName)
        {
            return Table(p_TableName).Rows.Cast<DataRow>().Where(row => row.RowState != DataRowState.Deleted)
                .Select(row => (int)row[p_ColumnName]).DefaultIfEmpty(0).Max() + 1;
        }

        /// <summary>
        /// Reads the seed data again, dropping all changes.
        /// </summary>
        public static void Reset()
        {
            DataSet data = new DataSet("Welririx");
            foreach (string file in Directory.GetFiles(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "App_Data"), "*.xml").OrderBy(f => f))
            {
                DataSet fileData = new DataSet();
                fileData.ReadXml(file, XmlReadMode.ReadSchema);
                data.Merge(fileData);
            }
            data.AcceptChanges();
            m_Data = data;
        }
    }
}
