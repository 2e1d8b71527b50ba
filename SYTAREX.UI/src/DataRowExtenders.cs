using System;
using System.Data;

namespace SYTAREX.UI
{
    /// <summary>
    /// Safe reads of data rows for the controls.
    /// </summary>
    public static class DataRowExtenders
    {
        /// <summary>
        /// The cell as text; a missing column or a null cell gives the default.
        /// </summary>
        public static string GetString(this DataRow row, string columnName, string defaultValue)
        {
            if (row == null || !row.Table.Columns.Contains(columnName))
            {
                return defaultValue;
            }
            object value = row[columnName];
            if (value == null || value == DBNull.Value)
            {
                return defaultValue;
            }
            return value.ToString();
        }

        /// <summary>
        /// The cell at the column index as text; an index out of range or a null cell gives the
        /// default.
        /// </summary>
        public static string GetString(this DataRow row, int columnIndex, string defaultValue)
        {
            if (row == null || columnIndex < 0 || columnIndex >= row.Table.Columns.Count)
            {
                return defaultValue;
            }
            object value = row[columnIndex];
            if (value == null || value == DBNull.Value)
            {
                return defaultValue;
            }
            return value.ToString();
        }

        public static string GetString(this DataRowView row, string columnName, string defaultValue)
        {
            return row == null ? defaultValue : row.Row.GetString(columnName, defaultValue);
        }

        /// <summary>
        /// True for columns of a numeric type.
        /// </summary>
        public static bool IsNumeric(this DataColumn column)
        {
            switch (Type.GetTypeCode(column.DataType))
            {
                case TypeCode.Byte:
                case TypeCode.SByte:
                case TypeCode.Int16:
                case TypeCode.UInt16:
                case TypeCode.Int32:
                case TypeCode.UInt32:
                case TypeCode.Int64:
                case TypeCode.UInt64:
                case TypeCode.Single:
                case TypeCode.Double:
                case TypeCode.Decimal:
                    return true;
            }
            return false;
        }
    }
}
