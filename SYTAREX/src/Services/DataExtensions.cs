using System.Data;

namespace SYTAREX.Services
{
    /// <summary>
    /// Column tests and UUID reads on data rows, as UUIDList uses them.
    /// </summary>
    public static class DataExtensions
    {
        public static bool ContainsColumn(this DataTable table, string columnName)
        {
            return table.Columns.Contains(columnName);
        }

        public static bool ContainsColumn(this DataRow row, string columnName)
        {
            return row.Table.Columns.Contains(columnName);
        }

        public static bool ContainsColumn(this DataRowView row, string columnName)
        {
            return row.Row.Table.Columns.Contains(columnName);
        }

        /// <summary>
        /// The row's UUID as text; a DBNull value gives "".
        /// </summary>
        public static string GetUUID(this DataRow row, string columnName = "UUID")
        {
            return SafeDataCaster.ToString(row[columnName], "");
        }

        public static string GetUUID(this DataRowView row, string columnName = "UUID")
        {
            return SafeDataCaster.ToString(row[columnName], "");
        }
    }
}
