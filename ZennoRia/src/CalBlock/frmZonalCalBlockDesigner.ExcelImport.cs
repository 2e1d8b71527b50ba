/*
 * Imports calibration-block test-piece parameters from an Excel workbook into the open document,
 * and holds the designer's help, generate and auto/manual button handlers. The import reads fixed
 * cells of the first worksheet. It checks a marker cell and the pipe sizes, then writes OD and
 * thickness to the subject piece. It then builds a new ZonalCalBlock and installs it on the form
 * and the document. Finally it walks the reflector rows, building upstream and/or downstream zone
 * targets for each row's type and side and adding them to that cal block. The button handlers
 * always copy the view into the model before generating or changing table editability.
 */
using System;
using System.Windows.Forms;
using System.Linq;
using Microsoft.Office.Interop.Excel;
using Range = Microsoft.Office.Interop.Excel.Range;

using MiraRa;
using MathUtils;
using MoreLinq;
using Newtonsoft.Json;

using devDept.Graphics;

using SYTAREX.Services;

using Controller = ZennoRia.Controller;

namespace ZennoRia.CalBlock
{
	public partial class frmZonalCalBlockDesigner : Form
	{
        /// <summary>
        /// Returns false, after showing a message box, when the marker cell is wrong or OD or
        /// thickness is not positive. Those checks all happen before the document is touched. Once
        /// they pass, the document is changed and the method returns true, even if no reflector
        /// rows produce a target.
        /// </summary>
        bool ImportTORDALORTestPieceParameters(string fileName)
        {

            Microsoft.Office.Interop.Excel.Application excelApp = new Microsoft.Office.Interop.Excel.Application();
            // The workbook is opened read-only, so the import never writes back to the
            // spreadsheet.
            Workbook workBook = excelApp.Workbooks.Open(fileName, ReadOnly: true);
            Worksheet sheetTestPieceParameters = workBook.Sheets[1];
            Range rangeReflectorCount = sheetTestPieceParameters.Cells[17, 1];
            string category = SafeDataCaster.ToString(rangeReflectorCount.Value,"");
            // The marker must read exactly "Reflector Count" (case-sensitive). Any other layout is
            // rejected here, before any other cell is read.
            if (category != "Reflector Count")
            {
                MessageBox.Show("This spreadsheet does not conform to the proper IF Settings Config Test Piece Parameters format");
                return false;
            }

            //Read pipe params
            Range rangeReflectorCalBlockNo = sheetTestPieceParameters.Cells[3, 3];
            // The header fields in column 3, rows 3 to 6, are kept as plain strings and copied
            // unchanged into the cal block details further down.
            string calBlockNo = SafeDataCaster.ToString(rangeReflectorCalBlockNo.Value, "");

            Range RangeReflectorProjectNo = sheetTestPieceParameters.Cells[4, 3];
            string project = SafeDataCaster.ToString(RangeReflectorProjectNo.Value, "");

            Range RangeReflectorRev = sheetTestPieceParameters.Cells[5, 3];
            string rev = SafeDataCaster.ToString(RangeReflectorRev.Value, "");

            Range RangeReflectorDate = sheetTestPieceParameters.Cells[6, 3];
            string date = SafeDataCaster.ToString(RangeReflectorDate.Value, "");


            Range RangeReflectorPipeOD = sheetTestPieceParameters.Cells[7, 3];
            float pipeODIN = SafeDataCaster.ToFloat(RangeReflectorPipeOD.Value, 0f);
            // OD is entered in inches and converted to millimetres, e.g. 12.75 in gives 323.85 mm.
            // Thickness below is used as read and is stored as the millimetre value in the
            // details.
            float pipeODMM = pipeODIN * 25.4f;

            Range RangeReflectorPipeThick = sheetTestPieceParameters.Cells[8, 3];
            float thick = SafeDataCaster.ToFloat(RangeReflectorPipeThick.Value, 0f);

            Range RangeReflectorCalBlockLength = sheetTestPieceParameters.Cells[9, 3];
            float calBlockLength = SafeDataCaster.ToFloat(RangeReflectorCalBlockLength.Value, 0f);

            Range RangeReflectorCenterLineLength = sheetTestPieceParameters.Cells[10, 3];
            float centerLineLength = SafeDataCaster.ToFloat(RangeReflectorCenterLineLength.Value, 0f);

            Range RangeReflectorWidth = sheetTestPieceParameters.Cells[11, 3];
            float width = SafeDataCaster.ToFloat(RangeReflectorWidth.Value, 0f);


            Range RangeReflectorRegistration = sheetTestPieceParameters.Cells[12, 3];
            float reg = SafeDataCaster.ToFloat(RangeReflectorRegistration.Value, 0f);

            // A blank or non-numeric cell falls back to 0 and is rejected by these checks. The
            // other lengths have no such check and are used even when they are zero.
            if(pipeODMM <= 0)
            {
                MessageBox.Show("Pipe OD must be greater than zero", "Cal Block Import");
                return false;
            }

            if(thick <= 0)
            {
                MessageBox.Show("Pipe Thickness must be greater than zero", "Cal Block Import");
                return false;
            }

            // Enter params into the Pipe panel
            Controller.Document.SubjectPiece.OD = pipeODMM;
            // The pipe panel is updated and all views refreshed before the cal block is built, so
            // the subject piece already has the imported size.
            Controller.Document.SubjectPiece.Thickness = thick;
            Controller.BroadcastUpdateAllViews();

            // Enter params into the Cal Block panel
            ZonalCalBlock calBlock = new ZonalCalBlock();
            // All builders are switched off first, so only ones enabled explicitly below (the
            // wall-thickness strip) take part.
            calBlock.DisableAllBuilders();

            calBlock.Details["NominalWTMM"] = thick.ToString("0.00");
            // The inch values are derived from the millimetre values, e.g. 15.875 mm gives
            // "0.625". Dividing by the double literal makes this a double computation.
            calBlock.Details["NominalWTInch"] = (thick/25.4).ToString("0.000");
            calBlock.Details["NominalDiaMM"] = pipeODMM.ToString("0.00");
            calBlock.Details["NominalDiaInch"] = (pipeODMM/25.4).ToString("0.000");
            calBlock.Width = width;
            // Only half of the registration value becomes the overlap width, e.g. 10 gives 5.
            calBlock.OverlapWidth = reg/2f;

            calBlock.AutoLength = false;

            // The block length is split symmetrically with automatic length off. For a block of
            // 600 and a center line of 200, each wing is 200 and each center half is 100, which
            // add back to 600.
            calBlock.USWingLength = (calBlockLength - centerLineLength) / 2f;
            calBlock.USCenterLength = centerLineLength/2f;
            calBlock.DSCenterLength = centerLineLength/2f;
            calBlock.DSWingLength = (calBlockLength - centerLineLength) / 2f;
            calBlock.PositionFrom = PositionFrom.Center;
            calBlock.AutoPositioning = false;

            calBlock.ShowReportZones = false;
            calBlock.ShowReportColors = false;
            calBlock.ShowNotchEdgeDims = true;
            calBlock.HorizontalTopView = true;

            calBlock.ShowUSODPositionDims = true;
            calBlock.ShowUSIDPositionDims = false;
            calBlock.ShowDSODPositionDims = false;
            calBlock.ShowDSIDPositionDims = true;

            // Default TORDALOR Frame
            calBlock.ReportFrameTemplate = ZonalCalBlock.GetDefaultFrameTemplatePath() + @"ZonalCalBlockReportFrame - TORDALOR.btrl";


            // These are the header strings read from rows 3 to 6; empty cells give empty strings.
            calBlock.Details["CalBlockNo"] = calBlockNo;
            calBlock.Details["Project"] = project;
            calBlock.Details["Rev"] = rev;
            calBlock.Details["Date"] = date;


            // Parse Actual Targets onto State Model
            this._calBlock = calBlock;
            // The new block goes onto the form field and the document before any targets exist.
            // The targets and strip settings added in the loop therefore land on the same object
            // the document holds.
            Controller.Document.ZonalCalBlock = calBlock;


            //Determine # of reflectors
            Range RangeReflectorNumber = sheetTestPieceParameters.Cells[17, 2];
            // The reflector count sits next to the marker cell. A blank or zero count skips the
            // loop entirely, leaving a cal block with no manual targets.
            int reflectorNumber = SafeDataCaster.ToInt(RangeReflectorNumber.Value, 0);


            int firstReflectorRow = 19;
            // The rows are read contiguously from row 19, e.g. a count of 5 covers rows 19 to 23.
            // Columns used are 2 (ID), 3, 5, 6, 7, 8 (type), 9, 10, 11 and 12 (side); column 4 is
            // never read.
            for (int i = firstReflectorRow; i < firstReflectorRow + reflectorNumber; i++)
            {
                Range RangeReflectorID = sheetTestPieceParameters.Cells[i, 2];
                string calBlockID = SafeDataCaster.ToString(RangeReflectorID.Value,"");

                Range RangeReflectorDiaOrHZ1 = sheetTestPieceParameters.Cells[i, 3];
                double diaOrHZ1 = SafeDataCaster.ToDouble(RangeReflectorDiaOrHZ1.Value, 0d);

                Range RangeReflectorLocHZ1 = sheetTestPieceParameters.Cells[i, 5];
                double locOrHZ1 = SafeDataCaster.ToDouble(RangeReflectorLocHZ1.Value, 0d);

                Range RangeReflectorDepth1 = sheetTestPieceParameters.Cells[i, 6];
                double depth1 = SafeDataCaster.ToDouble(RangeReflectorDepth1.Value, 0d);

                Range RangeReflectorDepth2 = sheetTestPieceParameters.Cells[i, 7];
                double depth2 = SafeDataCaster.ToDouble(RangeReflectorDepth2.Value, 0d);

                Range RangeTargetType = sheetTestPieceParameters.Cells[i, 8];
                string type = SafeDataCaster.ToString(RangeTargetType.Value, "");

                Range RangeWidthOrHZ2 = sheetTestPieceParameters.Cells[i, 9];
                double widthOrHZ2 = SafeDataCaster.ToDouble(RangeWidthOrHZ2.Value, 0d);

                Range RangeLengthOrHZ3 = sheetTestPieceParameters.Cells[i, 10];
                double lengthOrHZ3 = SafeDataCaster.ToDouble(RangeLengthOrHZ3.Value, 0d);

                Range RangeLocationOrHZ4 = sheetTestPieceParameters.Cells[i, 11];
                double locOrHZ4 = SafeDataCaster.ToDouble(RangeLocationOrHZ4.Value, 0d);

                Range RangeSide = sheetTestPieceParameters.Cells[i, 12];
                string calBlockSide = SafeDataCaster.ToString(RangeSide.Value, "");

                // Skip TEMP entries
                if (calBlockID == "TEMP")
                {

                }
                else
                {
                    // These are only reached for rows whose ID is not exactly "TEMP". Rows with
                    // that ID fall into the empty branch above and add nothing.
                    ZoneTarget calBlockZoneTargetUpstream = null;
                    ZoneTarget calBlockZoneTargetDownstream = null;

                    bool createUpstream = false;
                    bool createDownstream = false;
                    bool mirror = false;

                    // An unrecognised or blank side leaves both create flags false, so no notch,
                    // hole or FBH target is built for that row. Only "Mirrored" sets the mirror
                    // flag.
                    switch(calBlockSide){

                        case "Upstream":
                            createUpstream = true;
                            createDownstream = false;
                            break;
                        case "Downstream":
                            createUpstream = false;
                            createDownstream = true;
                            break;
                        case "Mirrored":
                            createUpstream = true;
                            createDownstream = true;
                            mirror = true;
                            break;
                    }


                    // DIA Param Convert and Reset Default Params
                    double dia = widthOrHZ2;
                    // By default the diameter comes from the width column, and the dip angle
                    // starts at zero for every row; some notch types override either below.
                    double dipAngle = 0;


                    // Type names must match exactly. A row whose type matches no case builds
                    // nothing but is otherwise skipped silently.
                    switch (type)
                    {
                        case "1 mm Machined Notch":
                        case "2 mm Machined Notch":
                        case "EDM Notch V Bottom":
                        case "EDM Slot":
                        case "Transverse OD Notch":
                        case "Transverse ID Notch":

                            // These overrides replace spreadsheet values: fixed diameters for
                            // machined and V-bottom notches (the latter also with a 45 dip), and
                            // for transverse notches width 2 with depth1 set to 0 (OD) or 180
                            // (ID). "EDM Slot" keeps the sheet values.
                            if (type == "1 mm Machined Notch")
                            {
                                dia = 1;
                            }
                            else if (type == "2 mm Machined Notch")
                            {
                                dia = 2;
                            }
                            else if (type == "EDM Notch V Bottom")
                            {
                                dia = 2;
                                dipAngle = 45;

                            }
                            else if (type == "Transverse OD Notch")
                            {
                                widthOrHZ2 = 2;
                                depth1 = 0;
                            }
                            else if (type == "Transverse ID Notch")
                            {
                                widthOrHZ2 = 2;
                                depth1 = 180;
                            }

                            // Create Root Notch Target
                            if (calBlockID.StartsWith("RT"))
                            {
                                // Root notches sit at the ID surface (y = -thick) and shift
                                // axially by the remaining ligament times the tangent of the
                                // negated angle. For example, thick 20, loc 5 and depth1 30 give
                                // 15 × tan(-30°) ≈ -8.66.
                                double axialLocOffset = (thick - locOrHZ1) * Math.Tan(Angles.Radians(-depth1));
     
                                if (createUpstream)
                                {
                                    // Upstream positions are the negated axial distance and
                                    // downstream positions the positive one, so the two wings
                                    // mirror about the center.
                                    calBlockZoneTargetUpstream = ZoneTargetBuilder.BuildRootNotch(calBlock, CalBlockSides.Upstream, CalBlockTargetTypes.RootNotch, calBlockID, new esgPoint(-diaOrHZ1 - axialLocOffset, -thick, PointTypes.CalBlock), -depth1, dia, widthOrHZ2, lengthOrHZ3, true);
                                }
                                if (createDownstream)
                                {
                                    calBlockZoneTargetDownstream = ZoneTargetBuilder.BuildRootNotch(calBlock, CalBlockSides.Downstream, CalBlockTargetTypes.RootNotch, calBlockID, new esgPoint(diaOrHZ1 + axialLocOffset, -thick, PointTypes.CalBlock), -depth1, dia, widthOrHZ2, lengthOrHZ3, true);
                                }
                            }

                            // Create Cap Notch Target
                            else if (calBlockID.StartsWith("CN"))
                            {
                                // Cap notches sit at the OD surface (y = 0) and shift by loc ×
                                // tan(depth1). For example, loc 3 and 45° give an offset of 3, so
                                // upstream x is -HZ1 - 3.
                                double axialLocOffset = locOrHZ1 * Math.Tan(Angles.Radians(depth1));

                                if (createUpstream)
                                {
                                    calBlockZoneTargetUpstream = ZoneTargetBuilder.BuildCapNotch(calBlock, CalBlockSides.Upstream, CalBlockTargetTypes.CapNotch, calBlockID, new esgPoint(-diaOrHZ1 - axialLocOffset, 0, PointTypes.CalBlock), depth1, dia, widthOrHZ2, lengthOrHZ3, true);
                                }
                                if (createDownstream)
                                {
                                    calBlockZoneTargetDownstream = ZoneTargetBuilder.BuildCapNotch(calBlock, CalBlockSides.Downstream, CalBlockTargetTypes.CapNotch, calBlockID, new esgPoint(diaOrHZ1 + axialLocOffset, 0, PointTypes.CalBlock), depth1, dia, widthOrHZ2, lengthOrHZ3, true);
                                }
                            }


                            // Building TOFD OD or ID Notch
                            else if (calBlockID.StartsWith("TOFD"))
                            {
                                // Define Surface and Angle
                                double surface = -lengthOrHZ3;
                                // The surface depth is measured from the OD for OD notches and
                                // from the ID when the ID contains "ID" anywhere. For example,
                                // thick 20 and column-10 value 2 give -2 for OD and -18 with angle
                                // 180 for ID.
                                double angle = 0;

                                if(calBlockID.Contains("ID"))
                                {
                                    surface = -(thick - lengthOrHZ3);
                                    angle = 180;
                                }

                                if (createUpstream)
                                {
                                    calBlockZoneTargetUpstream = ZoneTargetBuilder.BuildTOFD(calBlock, CalBlockSides.Upstream, calBlockID, new esgPoint(-diaOrHZ1, surface, PointTypes.CalBlock), angle, dia, widthOrHZ2, dipAngle);
                                }
                                if (createDownstream)
                                {
                                    calBlockZoneTargetDownstream = ZoneTargetBuilder.BuildTOFD(calBlock, CalBlockSides.Downstream, calBlockID, new esgPoint(diaOrHZ1, surface, PointTypes.CalBlock), angle, dia, widthOrHZ2, dipAngle);
                                }

                                
                            }

                            // Building Transverse OD or ID
                            else if (calBlockID.StartsWith("TR"))
                            {
                                // Define Surface and Angle
                                double surface = -lengthOrHZ3;
                                // This uses the same OD/ID surface and angle rule as the TOFD
                                // branch above; the depth1 override for transverse types does not
                                // feed this call.
                                double angle = 0;

                                if(calBlockID.Contains("ID"))
                                {
                                    surface = -(thick - lengthOrHZ3);
                                    angle = 180;
                                }
                                

                                if (createUpstream)
                                {
                                    calBlockZoneTargetUpstream = ZoneTargetBuilder.BuildTransverse(calBlock, CalBlockSides.Upstream, calBlockID, new esgPoint(-diaOrHZ1, surface, PointTypes.CalBlock), angle, dia, widthOrHZ2, true);
                                }
                                if (createDownstream)
                                {
                                    calBlockZoneTargetDownstream = ZoneTargetBuilder.BuildTransverse(calBlock, CalBlockSides.Downstream, calBlockID, new esgPoint(diaOrHZ1, surface, PointTypes.CalBlock), angle, dia, widthOrHZ2, true);
                                }
                            }

                            // Default Targets to Cap Notch
                            else
                            {
                                // A notch type whose ID matches no known prefix falls back to a
                                // generic cap notch. That target is built from raw coordinates
                                // without the cal block, with y = -loc and a final flag of false
                                // instead of true.
                                if (createUpstream)
                                {
                                    calBlockZoneTargetUpstream = ZoneTargetBuilder.BuildTarget(CalBlockTargetTypes.CapNotch, CalBlockSides.Upstream, calBlockID, -diaOrHZ1, -locOrHZ1, dia, widthOrHZ2, lengthOrHZ3, depth1, dipAngle,false);
                                }
                                if (createDownstream)
                                {
                                    calBlockZoneTargetDownstream = ZoneTargetBuilder.BuildTarget(CalBlockTargetTypes.CapNotch, CalBlockSides.Downstream, calBlockID, diaOrHZ1, -locOrHZ1, dia, widthOrHZ2, lengthOrHZ3, depth1, dipAngle,false);
                                }
                            }

                            break;

                        case "Flat Bottom Hole":
                        
                            // For flat-bottom holes the column-6 value is turned into its
                            // complement before use, e.g. 30 becomes 60.
                            depth1 = 90 - depth1;
                            CalBlockTargetTypes fbhTypes = CalBlockTargetTypes.Fill;
                            CalBlockSides fbhSide = CalBlockSides.Upstream;


                            // The prefix checks run in order, so "HP" wins over "F". An F-prefixed
                            // row stays Fill even when depth2 is nonzero, and CL/CP are only
                            // reached when depth2 is zero. Any other ID keeps the Fill/Upstream
                            // default.
                            if (calBlockID.StartsWith("HP"))
                            {
                                fbhTypes = CalBlockTargetTypes.HotPass;
                                fbhSide = CalBlockSides.Upstream;
                            }
                            else if (calBlockID.StartsWith("F"))
                            {
                                fbhTypes = CalBlockTargetTypes.Fill;
                                fbhSide = CalBlockSides.Upstream;
                            }
                            else if (calBlockID.StartsWith("V") || depth2 != 0)
                            {
                                fbhTypes = CalBlockTargetTypes.Volumetric;
                                fbhSide = CalBlockSides.Center;

                            }
                            else if (calBlockID.StartsWith("CL"))
                            {
                                fbhTypes = CalBlockTargetTypes.CenterLine;
                                fbhSide = CalBlockSides.Upstream;

                            }
                            else if (calBlockID.StartsWith("CP"))
                            {
                                fbhTypes = CalBlockTargetTypes.CrossPenetration;
                                fbhSide = CalBlockSides.Upstream;

                            }

                            if (createUpstream)
                            {
                                // A non-center side is rewritten to the wing being built, so a
                                // mirrored row yields one upstream and one downstream target.
                                // Volumetric holes keep Center on both.
                                if (fbhSide != CalBlockSides.Center)
                                {
                                    fbhSide = CalBlockSides.Upstream;
                                }
                                calBlockZoneTargetUpstream = ZoneTargetBuilder.BuildFBH(calBlock, CalBlockSides.Upstream, fbhSide, fbhTypes, calBlockID, new esgPoint(-diaOrHZ1, -locOrHZ1, PointTypes.CalBlock), depth1, dia);
                            }

                            if (createDownstream)
                            {
                                if (fbhSide != CalBlockSides.Center)
                                {
                                    fbhSide = CalBlockSides.Downstream;
                                }

                                calBlockZoneTargetDownstream = ZoneTargetBuilder.BuildFBH(calBlock, CalBlockSides.Downstream, fbhSide, fbhTypes, calBlockID, new esgPoint(diaOrHZ1, -locOrHZ1, PointTypes.CalBlock), depth1, dia);
                            }

                            break;

                        case "Side Hole":
                            
                            // Side-drilled holes always use diameter 2 and 30 in place of the
                            // width column. Separate wings are switched on even when the side
                            // flags built no target.
                            dia = 2;
                            widthOrHZ2 = 30;

                            if (createUpstream)
                            {
                                calBlockZoneTargetUpstream = ZoneTargetBuilder.BuildSDH(calBlock, CalBlockSides.Upstream, calBlockID, new esgPoint(-diaOrHZ1, -locOrHZ1, PointTypes.CalBlock), dia, widthOrHZ2, lengthOrHZ3);
                            }

                            if (createDownstream)
                            {
                                calBlockZoneTargetDownstream = ZoneTargetBuilder.BuildSDH(calBlock, CalBlockSides.Downstream, calBlockID, new esgPoint(diaOrHZ1, -locOrHZ1, PointTypes.CalBlock), dia, widthOrHZ2, lengthOrHZ3);
                            }

                            calBlock.SeparateWings = true;


                            break;


                        case "Thickness Strip":
                        case "Wall Thickness":

                            // The strip ignores the side column and builds no zone target. Depth
                            // is the wall left below the column-10 value (e.g. 20 - 5 = 15), and a
                            // later strip row overwrites an earlier one.
                            calBlock.WTStripBuilder.Enabled = true;
                            calBlock.WTStripBuilder.Depth = thick-lengthOrHZ3;
                            calBlock.WTStripBuilder.Length = widthOrHZ2;
                            break;
                    }

                    // Every built target is marked manual and placed by column 11: negated
                    // upstream, positive downstream. For example, 40 gives -40 and +40.
                    if (calBlockZoneTargetUpstream != null)
                    {
                        calBlockZoneTargetUpstream.Manual = true;
                        calBlockZoneTargetUpstream.Position = -locOrHZ4;
                        calBlock.ManualZoneTargets.Add(calBlockZoneTargetUpstream);
                    }

                    if (calBlockZoneTargetDownstream != null)
                    {
                        calBlockZoneTargetDownstream.Manual = true;
                        calBlockZoneTargetDownstream.Position = locOrHZ4;
                        // Only the downstream half of a mirrored pair is flagged as the symmetric
                        // copy; the upstream target is added as an ordinary manual target.
                        if (mirror)
                        {
                            calBlockZoneTargetDownstream.SymmetricCopy = true;
                        }
                        calBlock.ManualZoneTargets.Add(calBlockZoneTargetDownstream);
                    }

                }


            }

            // Reached even when every row was TEMP, unmatched or sideless.
            return true;

        }

        private void cmdHelp_Click(System.Object sender, System.EventArgs e)
        {
            // Opens this designer's topic page within the help file set on the form's help
            // provider.
            Help.ShowHelp(this,
            theHelpProvider.HelpNamespace, @"ZennoRia_CalBlock.htm");
        }

        private void cmdGenerate_Click(object sender, EventArgs e)
        {
            // The view is copied into the model first so that generation uses the values currently
            // shown in the form.
            CopyViewToModel();
            Generate(true);
        }

        private void cmdAutoGenerate_Click(object sender, EventArgs e)
        {
            // Auto and manual behave as a two-way toggle, and this handler keeps their checked
            // states opposite. Generation runs with false here, against true in the generate
            // button, and table editability is updated only after generating.
            cmdAutoGenerate.Checked = true;
            cmdManual.Checked = false;
            CopyViewToModel();
            Generate(false);
            UpdateTableEditability();
        }

        private void cmdManual_Click(object sender, EventArgs e)
        {
            // Switching to manual copies the view into the model and updates editability without
            // generating anything.
            cmdAutoGenerate.Checked = false;
            cmdManual.Checked = true;
            CopyViewToModel();
            UpdateTableEditability();
        }


        /// <summary>
        /// Has an empty body, so calling it leaves the form unchanged.
        /// </summary>
        public void UpdateView() {
        }
    }
}
