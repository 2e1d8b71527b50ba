/*
 * Keeps an in-memory list of high-temperature wedge objects and builds new ones from a SQLite
 * catalog of cell data, keyed by wedge part number and air and piece temperature. Get looks for
 * the most recently added object with exactly matching part number and temperatures and passes it
 * through CloneForNewProbe for the given probe. Only when nothing matches and create is set does
 * it call LoadBestTemperatureSolution. That method picks the nearest catalog row for the part,
 * reads its XML cells and builds temperature and velocity grids through BuildInterpolationGrids.
 * It then attaches the new object to the probe's wedge and adds it to the list, so a later Get
 * with the same request finds it there.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SQLite;
using System.Globalization;
using System.Linq;
using System.Xml;
using SYTAREX.Services;

namespace ZennoRia.Modules.HighTemp
{
	public static class HighTempCache
	{
		/// <summary>
		/// Ordered oldest to newest; Add moves an object that is already present (by Equals) to the
		/// end, so the list holds no duplicates and the Reverse in Get picks the most recent match.
		/// </summary>
		static List<HighTempWedgeObject> _addOrder = new List<HighTempWedgeObject>();

		public static void Add(HighTempWedgeObject obj)
		{
			if (_addOrder.Contains(obj))
				_addOrder.Remove(obj);
			_addOrder.Add(obj);
		}

		public static bool Get(PA.PAProbe probe, string partNo, double airTemp, double pieceTemp, out HighTempWedgeObject obj, bool create = false) {
			// Temperatures are compared with exact equality, so 20.0 does not match a stored
			// 20.0001; stored objects carry the requested temperatures, so repeating the same
			// request matches.
			obj = _addOrder.Where(o => o.HighTempProperties.AirTemperature == airTemp && o.HighTempProperties.PieceTemperature == pieceTemp && o.HighTempProperties.WedgePartNo == partNo).Reverse().FirstOrDefault();
			if (obj != null)
				obj = obj.CloneForNewProbe(probe);
			
			if (obj == null && create) {
				// The out grids are discarded here; the callee also stores the new object on
				// probe.Wedge and in the list. When no catalog row is usable, obj stays null and
				// Get returns false.
				LoadBestTemperatureSolution(probe, partNo, (float)airTemp, (float)pieceTemp, out var temperatureGrid, out var velocityGrid, out obj);
			}

			return obj != null;
		}

		public static DataTable GetHighTempTable()
		{
			DataTable highTempTable = new DataTable();
			using (SQLiteConnection connection = Controller.GetHighTempCatalogConnection())
			{
				// Only the key columns are read for every cell, not the CellData XML, so the
				// nearest-row search does not load every grid.
				var command = new SQLiteCommand("SELECT PartNo, TempAir, TempPiece from HighTempCells", connection);
				var reader = command.ExecuteReader();
				highTempTable.Load(reader);
			}
			return highTempTable;
		}

		static XmlElement LoadCatalogCellData(string partNo, float airTemp, float pieceTemp)
		{
			XmlElement cells;
			using (SQLiteConnection connection = Controller.GetHighTempCatalogConnection())
			{
				// Temperatures are formatted with the invariant culture so the decimal separator
				// is a point on any locale. Matching is exact on the float values, which lines up
				// because the caller passes values read back from the same table.
				var queryString = string.Format(CultureInfo.InvariantCulture, "select CellData from HighTempCells where PartNo=@partNo and TempAir={0} and TempPiece={1}", airTemp, pieceTemp);
				var command = new SQLiteCommand(queryString, connection);
				command.Parameters.AddWithValue("@partNo", partNo);
				var reader = command.ExecuteReader();
				// No matching row gives null; if several rows match, only the first is read.
				if (!reader.Read())
					return null;

				var xmlDoc = new XmlDocument();
				xmlDoc.LoadXml(reader.GetString(0));
				// Returns the first Cells element anywhere in the stored XML, or null when there
				// is none.
				cells = (XmlElement)xmlDoc.SelectSingleNode("//Cells");
			}
			return cells;
		}

		public static bool LoadBestTemperatureSolution(PA.PAProbe probe, string WedgePartNo, float AirTemp, float PieceTemp,
			out MiraRa.Utilities.InterpolationGrid temperatureGrid, out MiraRa.Utilities.InterpolationGrid velocityGrid, out HighTempWedgeObject wedgeObject)
		{
			temperatureGrid = velocityGrid = null;
			wedgeObject = null;

			//Grab the best possible match from highTempTable
			float bestMatchAirTemp = float.NaN;
			float bestMatchPieceTemp = float.NaN;
			var highTempTable = GetHighTempTable();
			DataView dv = new DataView(highTempTable);
			dv.RowFilter = string.Format("PartNo='{0}'", WedgePartNo);

			// Both temperatures are taken from the one row for the part nearest to the request (sum
			// of the air and piece differences), and on a tie the earlier row is kept. For example,
			// rows (20,100) and (50,200) with a request of (45,110) give the row (20,100).
			foreach (DataRowView rowView in dv)
			{
				// If it is the first match on this data, or the current row is closer to target temps, use the current row's air/piece temps
				if (float.IsNaN(bestMatchAirTemp) || Math.Abs(rowView.GetFloat("TempAir") - AirTemp) + Math.Abs(rowView.GetFloat("TempPiece") - PieceTemp) < Math.Abs(bestMatchAirTemp - AirTemp) + Math.Abs(bestMatchPieceTemp - PieceTemp))
				{
					bestMatchAirTemp = rowView.GetFloat("TempAir");
					bestMatchPieceTemp = rowView.GetFloat("TempPiece");
				}
			}

			//Now that we have the 'best' searching data, load the HighTemp data from the sqlite catalog
			if (!float.IsNaN(bestMatchAirTemp))
			{
				dv.RowFilter = string.Format(CultureInfo.InvariantCulture, "PartNo='{0}' and TempAir={1} and TempPiece={2}", WedgePartNo, bestMatchAirTemp, bestMatchPieceTemp);
				var cells = LoadCatalogCellData(WedgePartNo, bestMatchAirTemp, bestMatchPieceTemp);
				// Only cells whose GridType attribute is Square are used; missing cells or any
				// other grid type leave the outputs null and return false.
				if (cells != null && cells.HasAttribute(("GridType")) && cells.GetAttribute("GridType") == "Square") {
					BuildInterpolationGrids(probe, cells, out temperatureGrid, out velocityGrid);
					// The properties record the requested temperatures, not the nearest catalog
					// ones, so the exact-match lookup in Get succeeds for the same request later.
					var highTempProperties = new HighTempWedgeObject.HighTempWedgeObjectProperties() {
						AirTemperature = AirTemp,
						PieceTemperature = PieceTemp,
						WedgePartNo = WedgePartNo,
					};
					wedgeObject = new HighTempWedgeObject(probe, null, velocityGrid, temperatureGrid, highTempProperties);

					// The new object becomes the probe wedge's HighTempWedgeObject with
					// useForBackTrace set, and Add then puts it at the end of the cache list.
					probe.Wedge.HighTempWedgeObject = wedgeObject;
					probe.Wedge.HighTempWedgeObject.useForBackTrace = true;
					Add(probe.Wedge.HighTempWedgeObject);

					return true;
				}
			}

			return false;
		}

		static void BuildInterpolationGrids(PA.PAProbe probe, XmlElement cells,
			out MiraRa.Utilities.InterpolationGrid temperatureGrid, out MiraRa.Utilities.InterpolationGrid velocityLongGrid)
		{
			temperatureGrid = null;
			velocityLongGrid = null;

			// Bounds start inverted so that the first cell sets them; if cells has no element
			// children they stay inverted.
			double minX = double.MaxValue;
			double maxX = double.MinValue;
			double minZ = double.MaxValue;
			double maxZ = double.MinValue;

			foreach (var child in cells)
			{
				if (child is XmlElement)
				{
					XmlElement element = child as XmlElement;
					double x = element.GetAttributeDouble("X");
					// The catalog's Y attribute is used as the grid's Z coordinate here and when
					// values are set below.
					double z = element.GetAttributeDouble("Y");
					minX = Math.Min(minX, x);
					maxX = Math.Max(maxX, x);
					minZ = Math.Min(minZ, z);
					maxZ = Math.Max(maxZ, z);
				}
			}

			double xGridSpacing = cells.GetAttributeDouble("SpacingX", 1d);
			double zGridSpacing = cells.GetAttributeDouble("SpacingY", 1d);
			// The point count covers the span inclusively, with spacing defaulting to 1 when the
			// attribute is absent; for example, X from 0 to 10 with SpacingX 3 gives ceil(3.33) +
			// 1 = 5 points.
			int xGridPoints = (int)Math.Ceiling((maxX - minX) / xGridSpacing) + 1;
			int zGridPoints = (int)Math.Ceiling((maxZ - minZ) / zGridSpacing) + 1;

			// Both grids get the same spacing, extents, vectors and wedge outline (taken through
			// the probe's inverse back-bottom transform), so they line up point for point.
			var isoXVectors = new MiraRa.Matrix2();
			var wedgeOutline = probe.Wedge.SideViewOutline(false);
			wedgeOutline.Transform(probe.GetBackBottomTransformMatrixInverse());
			temperatureGrid = new MiraRa.Utilities.InterpolationGrid(xGridSpacing, zGridSpacing, xGridPoints, zGridPoints, minX, minZ, maxX, maxZ, isoXVectors, wedgeOutline, 10);
			velocityLongGrid = new MiraRa.Utilities.InterpolationGrid(xGridSpacing, zGridSpacing, xGridPoints, zGridPoints, minX, minZ, maxX, maxZ, isoXVectors, wedgeOutline, 10);

			var cellList = new List<TemperatureCell>();
			// Values come only from direct C children, while the bounds loop above scanned every
			// element child.
			foreach (var child in cells.SelectNodes("C"))
			{
				if (child is XmlElement)
				{
					XmlElement element = child as XmlElement;
					double cx = element.GetAttributeDouble("X");
					double cz = element.GetAttributeDouble("Y");
					double t = element.GetAttributeDouble("T");
					double v = element.GetAttributeDouble("V");
					temperatureGrid.SetValue(cx, cz, t);
					// V is divided by 1000 before storing; for example, a catalog V of 2337 is
					// stored as 2.337.
					velocityLongGrid.SetValue(cx, cz, v / 1000d);
				}
			}

			// Runs only after every cell has been set, so it covers the grid points that no C
			// element supplied.
			temperatureGrid.SetUnknownValues();
			velocityLongGrid.SetUnknownValues();
		}
	}
}
