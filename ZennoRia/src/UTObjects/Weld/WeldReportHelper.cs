/*
 * Builds HTML table fragments for a weld bevel report by appending to one shared StringBuilder.
 * GetRegionsTable picks one region table: K fill, offset fill, or the standard regions, which are
 * split into left and right tables when asymmetric. It then adds the cap and dissimilar-material
 * tables, making a new helper for each table over the same builder. Length and velocity cells are
 * converted from millimetres to inches when the imperial flag is set. GetZonesTable writes zone
 * rows from labels that are already formatted and takes its unit from the application options
 * rather than from a flag.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using ZennoRia.UTObjects.Weld;
using ZennoRia.UTObjects.Weld.Regions;
using SYTAREX.UI.Services;

namespace ZennoRia.UTObjects.Weld
{
    public class WeldReportHelper
    {
        /// <summary>
        /// This is the caller's buffer. Every method here appends to it and none clears it, so the
        /// caller reads the finished HTML from it.
        /// </summary>
        private StringBuilder _sb;
        /// <summary>
        /// Holds the column kinds of the table being written and is set by AddHeaderRow. AddRow
        /// walks this list, so a header row must be written before any data row.
        /// </summary>
        private List<ColTypes> _colTypes;
        /// <summary>
        /// When true, lengths are shown in inches and velocities in inches per microsecond. Angles
        /// are never converted.
        /// </summary>
        private bool _imperial;

        public WeldReportHelper(StringBuilder stringBuilder, bool imperial)
        {
            _sb = stringBuilder;
            _imperial = imperial;
        }

        /// <summary>
        /// Opens a table and writes one header cell per name. The colTypes list must follow the
        /// same order as headers, because AddRow formats cell i using colTypes[i].
        /// </summary>
        private void AddHeaderRow(List<string> headers, List<ColTypes> colTypes)
        {
            _colTypes = colTypes;
            _sb.AppendFormat("<table border=0 cellSpacing=0 cellPadding=4>");
            _sb.AppendFormat("<tr>");
            foreach (var header in headers)
                _sb.AppendFormat("<td class='header'>" + header + "</td>");
            _sb.AppendFormat("</tr>");
        }

        private void AddRow(System.Drawing.Color color, params object[] values)
        {
            _sb.AppendFormat("<tr style='background-color: {0}'>", color.Name);
            // Unboxes a numeric cell as either float or double and widens it to double for the
            // formatters.
            Func<int, double> getValue = j => { if (values[j].GetType() == typeof(float)) return (float)values[j]; else return (double)values[j]; };
            // Writes one cell per column type, not per value, so missing trailing values and nulls
            // become blank cells. For example, a root row (name, null, height, gap) in the
            // six-column layout leaves Angle, Radius and Landing blank.
            for (int i = 0; i < _colTypes.Count; i++)
            {
                // Only the sixth column, Landing in the J-type layout, gets the right-aligned
                // class. The four-column layout has no right-aligned cell.
                string cssClass = i == 5 ? "row right" : "row";

                ColTypes colType = _colTypes[i];
                if (i >= values.Length || values[i] == null)
                {
                    _sb.AppendFormat("<td class='" + cssClass + "'>&nbsp;</td>");
                }
                else if (colType == ColTypes.Text)
                {
                    _sb.AppendFormat("<td class='" + cssClass + "'>{0}</td>", (string)values[i]);
                }
                else if (colType == ColTypes.Angle)
                {
                    AddAngleValue(getValue(i), cssClass);
                }
                else if (colType == ColTypes.Length)
                {
                    AddDistanceValue(getValue(i), cssClass);
                }
            }
            _sb.AppendFormat("</tr>");
        }

        public enum ColTypes
        {
            Text,
            Angle,
            Length
        }

        /// <summary>
        /// Writes the regions from top to bottom: upper fill, fills, hot pass, root, root hot pass
        /// and root fills. Each one is skipped when it is null. Cells are formatted by the column
        /// types chosen for the header.
        /// </summary>
        public void AddRegionsTable_standardWeld(esgAdvancedWeldBevel.StandardWeld _standardWeld)
        {
            // Radius and Landing columns are added when either hot pass is J type. V-type and fill
            // rows in that table leave those cells blank.
            if (_standardWeld._hotPass is WeldBevelRegionHotPassJType || _standardWeld._rootHotPass is WeldBevelRegionRootHotPassJType)
                AddHeaderRow(new List<string> { "Region", "Angle", "Height", "Gap", "Radius", "Landing" },
                    new List<ColTypes> { ColTypes.Text, ColTypes.Angle, ColTypes.Length, ColTypes.Length, ColTypes.Length, ColTypes.Length });
            else
                AddHeaderRow(new List<string> { "Region", "Angle", "Height", "Gap" },
                    new List<ColTypes> { ColTypes.Text, ColTypes.Angle, ColTypes.Length, ColTypes.Length });

            if (_standardWeld._upperFill != null)
            {
                // The upper fill shows its calculated height and supplies no gap.
                AddRow(WeldBevelRegionUpperFill.Color,
                    _standardWeld._upperFill.Name,
                    _standardWeld._upperFill.Angle, _standardWeld._upperFill.CalculatedHeight);
            }
            if (_standardWeld._fills != null)
            {
                foreach (var fill in _standardWeld._fills)
                {
                    AddRow(WeldBevelRegionFill.Color,
                        fill.Name,
                        fill.Angle, fill.Height);
                }
            }

            if (_standardWeld._hotPass != null)
            {
                // A hot pass that is neither J type nor V type writes no row.
                if (_standardWeld._hotPass is WeldBevelRegionHotPassJType)
                {
                    var _hotPass = (WeldBevelRegionHotPassJType)_standardWeld._hotPass;
                    // J-type rows have no angle and no gap. The height is CalculatedHeight when
                    // AutoHeight is set and the entered Height otherwise.
                    AddRow(WeldBevelRegionHotPass.Color, _hotPass.Name, null, (_hotPass.AutoHeight ? _hotPass.CalculatedHeight : _hotPass.Height), null, _hotPass.Radius, _hotPass.LandingWidth);
                }
                else if (_standardWeld._hotPass is WeldBevelRegionHotPassVType)
                {
                    var _hotPass = (WeldBevelRegionHotPassVType)_standardWeld._hotPass;
                    AddRow(WeldBevelRegionHotPass.Color, _hotPass.Name, _hotPass.Angle, _hotPass.Height);
                }
            }
            if (_standardWeld._root != null)
            {
                // The root has no angle, and its gap cell carries GapWidth.
                AddRow(WeldBevelRegionRoot.Color, _standardWeld._root.Name, null, _standardWeld._root.Height, _standardWeld._root.GapWidth);
            }

            if (_standardWeld._rootHotPass != null)
            {
                if (_standardWeld._rootHotPass is WeldBevelRegionRootHotPassJType)
                {
                    var _rootHotPass = (WeldBevelRegionRootHotPassJType)_standardWeld._rootHotPass;
                    // Follows the same rule as the J-type hot pass: CalculatedHeight is used under
                    // AutoHeight, and Angle and Gap are left blank.
                    AddRow(WeldBevelRegionRootHotPass.Color, _rootHotPass.Name, null, (_rootHotPass.AutoHeight ? _rootHotPass.CalculatedHeight : _rootHotPass.Height), null, _rootHotPass.Radius, _rootHotPass.LandingWidth);
                }
                else if (_standardWeld._rootHotPass is WeldBevelRegionRootHotPassVType)
                {
                    var _rootHotPass = (WeldBevelRegionRootHotPassVType)_standardWeld._rootHotPass;
                    AddRow(WeldBevelRegionRootHotPass.Color, _rootHotPass.Name, _rootHotPass.Angle, _rootHotPass.Height);
                }
            }
            if (_standardWeld._rootFills != null)
            {
                foreach (var rootFill in _standardWeld._rootFills)
                {
                    AddRow(WeldBevelRegionRootFill.Color, rootFill.Name, rootFill.Angle, rootFill.Height);
                }
            }

            _sb.AppendFormat("</table>");

        }

        /// <summary>
        /// Values are taken as millimetres. In imperial mode they are divided by 25.4, so 12.7 is
        /// shown as 0.5 IN.
        /// </summary>
        public void AddDistanceValue(double value, string cssclass = "")
        {
            if (_imperial)
            {
                AddStandardRowValue(2, "IN", value / 25.4, cssclass);
            }
            else
            {
                AddStandardRowValue(2, "mm", value, cssclass);
            }
        }

        public void AddAngleValue(double angle, string cssclass = "")
        {
            // Angles are written in degrees whatever the unit system.
            AddStandardRowValue(2, "°", angle, cssclass);
        }

        public void AddVelocityValue(double value, string cssclass = "")
        {
            var units = _imperial ? "IN/µs" : "mm/µs";
            // 0.03937… is 1/25.4, so 3.2 mm/µs is shown as about 0.126 IN/µs.
            var multiplier = _imperial ? 0.03937007874015748 : 1;
            AddStandardRowValue(2, units, value * multiplier, cssclass);
        }

        public string GetNumberFormat()
        {
            // The pattern "0.##" shows at most two decimals and drops trailing zeros. The
            // localization suffix is appended to that pattern.
            string val = "0.##" + StaticLocalization.ExtraDecimalPointStringHash;
            return val;
        }

        public void AddStandardRowValue(int decimalPoints, string unit, double value, string cssclass = "")
        {
            string numFormat = GetNumberFormat();
            // An empty class falls back to the plain row style. The single-row tables depend on
            // this because they pass no class.
            if (cssclass == "") cssclass = "row";
            // The number pattern is placed inside the {0:…} placeholder, and the unit text follows
            // the number directly with no space.
            _sb.AppendFormat("<td class='" + cssclass + "'>{0:" + numFormat + "}" + unit + "</td>", value);
        }

        /// <summary>
        /// Writes one header row and a single value row: upper height, upper angle, lower height
        /// and lower angle.
        /// </summary>
        public void AddRegionsTable_kFill(WeldBevelRegionKFill fill)
        {
            //Header
            _sb.AppendFormat("<table border=0 cellSpacing=0 cellPadding=4>");
            _sb.AppendFormat("<tr>");
            _sb.AppendFormat("<td class='header'>Upper Height</td>");
            _sb.AppendFormat("<td class='header'>Upper Angle</td>");
            _sb.AppendFormat("<td class='header'>Lower Height</td>");
            _sb.AppendFormat("<td class='header'>Lower Angle</td>");
            _sb.AppendFormat("</tr>");

            _sb.AppendFormat("<tr>");
            AddDistanceValue(fill.UpperHeight);
            AddAngleValue(fill.UpperAngle);
            AddDistanceValue(fill.LowerHeight);
            AddAngleValue(fill.LowerAngle);
            _sb.AppendFormat("</tr>");
            _sb.AppendFormat("</table>");
        }

        /// <summary>
        /// Writes one header row and a single value row: fill height, fill angle and contact angle.
        /// </summary>
        public void AddRegionsTable_offsetFill(WeldBevelRegionOffsetFill fill)
        {
            //Header
            _sb.AppendFormat("<table border=0 cellSpacing=0 cellPadding=4>");
            _sb.AppendFormat("<tr>");
            _sb.AppendFormat("<td class='header'>Fill Height</td>");
            _sb.AppendFormat("<td class='header'>Fill Angle</td>");
            _sb.AppendFormat("<td class='header'>Contact Angle</td>");
            _sb.AppendFormat("</tr>");

            _sb.AppendFormat("<tr>");
            AddDistanceValue(fill.FillHeight);
            AddAngleValue(fill.FillAngle);
            AddAngleValue(fill.ContactAngle);
            _sb.AppendFormat("</tr>");
            _sb.AppendFormat("</table>");
        }

        /// <summary>
        /// Writes a row only for each cap that is present. Width is not stored; it is measured as
        /// the length of the cap line built against the document's subject piece.
        /// </summary>
        public void AddRegionsTable_Caps(esgAdvancedWeldBevel weld)
        {
            _sb.AppendFormat("<br />");
            _sb.AppendFormat("<table border=0 cellSpacing=0 cellPadding=4>");
            _sb.AppendFormat("<tr>");
            _sb.AppendFormat("<td class='header'>Cap</td>");
            _sb.AppendFormat("<td class='header'>Height</td>");
            _sb.AppendFormat("<td class='header'>Width</td>");
            _sb.AppendFormat("<td class='header'>Overlap</td>");
            _sb.AppendFormat("</tr>");

            if (weld.HasTopCap)
            {
                _sb.AppendFormat("<tr>");
                _sb.AppendFormat("<td class='row'>Top</td>");
                AddDistanceValue(weld.TopCap.Height);
                AddDistanceValue(weld.BuildTopCapLine(Controller.Document.SubjectPiece).Length);
                AddDistanceValue(weld.TopCap.Overlap);
                _sb.AppendFormat("</tr>");
            }
            if (weld.HasBottomCap)
            {
                _sb.AppendFormat("<tr>");
                _sb.AppendFormat("<td class='row'>Bottom</td>");
                AddDistanceValue(weld.BottomCap.Height);
                AddDistanceValue(weld.BuildBottomCapLine(Controller.Document.SubjectPiece, true).Length);
                AddDistanceValue(weld.BottomCap.Overlap);
                _sb.AppendFormat("</tr>");
            }
            _sb.AppendFormat("</table>");
        }

        public void AddRegionsTable_DissimilarWeld(esgAdvancedWeldBevel weld)
        {
            // Writes nothing unless the weld is marked dissimilar. Otherwise one row shows the
            // material name and the two velocities, with the compression column filled from
            // VelocityLong.
            if (!weld.DissimilarWeld)
                return;
            _sb.AppendFormat("<br />");
            _sb.AppendFormat("<table border=0 cellSpacing=0 cellPadding=4>");
            _sb.AppendFormat("<tr>");
            _sb.AppendFormat("<td class='header'>Weld Material</td>");
            _sb.AppendFormat("<td class='header'>Shear Velocity</td>");
            _sb.AppendFormat("<td class='header'>Compression Velocity</td>");
            _sb.AppendFormat("</tr>");
            _sb.AppendFormat("<tr>");
            _sb.Append("<td class='row'>" + weld.MaterialName + "</td>");
            AddVelocityValue(weld.VelocityShear);
            AddVelocityValue(weld.VelocityLong);
            _sb.AppendFormat("</tr>");
            _sb.AppendFormat("</table>");
        }

        /// <summary>
        /// Writes exactly one region table: K fill takes priority over offset fill, and offset fill
        /// takes priority over the standard regions.
        /// </summary>
        public static string GetRegionsTable(esgAdvancedWeldBevel weld, bool imperial)
        {
            StringBuilder sb = new StringBuilder();
            if (weld.KFill != null)
            {
                WeldReportHelper weldReportHelper = new WeldReportHelper(sb, imperial);
                weldReportHelper.AddRegionsTable_kFill(weld.KFill);
            }
            else if (weld.OffsetFill != null)
            {
                WeldReportHelper weldReportHelper = new WeldReportHelper(sb, imperial);
                weldReportHelper.AddRegionsTable_offsetFill(weld.OffsetFill);
            }
            else
            {
                // Asymmetric welds get two labelled tables, and the right-hand one uses the
                // regions returned by GetWeldRightSide.
                if (weld.StandardWeldRegions.AnyAsymmetric)
                {
                    sb.Append("<b>Left</b><br/>");
                    var weldReportLeft = new WeldReportHelper(sb, imperial);
                    weldReportLeft.AddRegionsTable_standardWeld(weld.StandardWeldRegions);
                    sb.Append("<b>Right</b><br/>");
                    var weldReportRight = new WeldReportHelper(sb, imperial);
                    weldReportRight.AddRegionsTable_standardWeld(weld.StandardWeldRegions.GetWeldRightSide());
                }
                else
                {
                    var weldReportHelper = new WeldReportHelper(sb, imperial);
                    weldReportHelper.AddRegionsTable_standardWeld(weld.StandardWeldRegions);
                }
            }

            // The caps table follows only when at least one cap exists.
            if (weld.HasTopCap || weld.HasBottomCap)
            {
                WeldReportHelper weldReportHelper = new WeldReportHelper(sb, imperial);
                weldReportHelper.AddRegionsTable_Caps(weld);
            }

            // The dissimilar-material table comes last. AddRegionsTable_DissimilarWeld makes the
            // same check on its own as well.
            if (weld.DissimilarWeld)
            {
                WeldReportHelper weldReportHelper = new WeldReportHelper(sb, imperial);
                weldReportHelper.AddRegionsTable_DissimilarWeld(weld);
            }

            return sb.ToString();
        }

        /// <summary>
        /// Zone values arrive as formatted labels, so no conversion is done here. Only the unit
        /// suffix follows the preferred units, and the angle label always gets a degree sign.
        /// </summary>
        public static string GetZonesTable(esgAdvancedWeldBevel weld)
        {
            StringBuilder sb = new StringBuilder();
            //Header
            sb.AppendFormat("<table border=0 cellSpacing=0 cellPadding=4>");
            sb.AppendFormat("<tr>");
            sb.AppendFormat("<td class='header'>Zone</td>");
            sb.AppendFormat("<td class='header'>Angle</td>");
            sb.AppendFormat("<td class='header'>Length</td>");
            sb.AppendFormat("<td class='header'>Height</td>");
            // The Depth header is right-aligned to match the right-aligned depth cell in each zone
            // row.
            sb.AppendFormat("<td class='header right'>Depth</td>");
            sb.AppendFormat("</tr>");

            foreach (var zone in weld.Zones)
            {
                sb.AppendFormat("<tr>");
                sb.AppendFormat("<td class='row'>{0}</td>", zone.Name);
                sb.AppendFormat("<td class='row'>{0}°</td>", zone.AngleLabel);
                string unit = "mm";
                // Inches are marked with a double-quote sign, and any other preference shows mm.
                if (Controller.Options.PreferedUnits() == ValueScaleUnit.IN)
                    unit = "\"";
                sb.AppendFormat("<td class='row'>{0}{1}</td>", zone.LengthLabel, unit);
                sb.AppendFormat("<td class='row'>{0}{1}</td>", zone.HeightLabel, unit);
                sb.AppendFormat("<td class='row right'>{0}{1}</td>", zone.DepthLabel, unit);
                sb.AppendFormat("</tr>");
            }
            sb.AppendFormat("</table>");
            return sb.ToString();
        }
    }
}
