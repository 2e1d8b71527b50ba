using System;
using System.Data;
using System.Globalization;

namespace ZennoRia.Modules.HighTemp
{
	/// <summary>
	/// Reads of high-temperature catalog rows.
	/// </summary>
	public static class DataRowViewExtensions
	{
		/// <summary>
		/// The cell as a float; catalog numbers stored as text are read with the invariant culture.
		/// </summary>
		public static float GetFloat(this DataRowView row, string columnName)
			=> Convert.ToSingle(row[columnName], CultureInfo.InvariantCulture);
	}
}
