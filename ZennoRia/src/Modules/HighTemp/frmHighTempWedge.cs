/*
 * Shows a probe's wedge in side view with a temperature field from the high-temperature catalog
 * laid over it, traces beam paths through the wedge's high-temperature object, and fills that
 * catalog from XML cell files. Setting Probe fixes the order of work: slider ranges come from the
 * catalog, then DrawWedge runs, then the field lookup runs, whose legend needs the wedge extents.
 * Each trace request is built as a BatchTrace, run by RunBatchTrace into the beam layer, and can
 * be reported as HTML rows. Temperatures are kept on the document's subject piece and the palette
 * in TemperaturePaletteService, so both are shared beyond this form.
 */
using ZennoRia.Misc_Forms;
using ZennoRia.PA;
using MiraRa;
using MiraRa.Geometry;
using TelmeTra;
using TelmeTra.Palette;
using SYTAREX.Services;
using SYTAREX.UI;
using SYTAREX.UI.Graphite;
using SYTAREX.UI.Popups;
using SYTAREX.UI.Style;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Linq;
using System.Windows.Forms;
using System.Xml;

namespace ZennoRia.Modules.HighTemp
{
    /// <summary>
    /// The form holds one probe at a time. Probe must be set before any trace, temperature or
    /// export handler runs, because those handlers read _probe or Probe directly.
    /// </summary>
    public class frmHighTempWedge : Form
    {
        /// <summary>
        /// Backing field for Probe. Every drawing and trace method reads its wedge and transducer
        /// through this field.
        /// </summary>
        PAProbe _probe;
        /// <summary>
        /// Rebuilt by each DrawWedge call from the probe's transducer base line, in the same
        /// back-bottom frame as the outline.
        /// </summary>
        esgLine lnTransducerBase;

        /// <summary>
        /// The layer made by this initializer is replaced by InitLayers during construction. After
        /// the constructor, this field always refers to the "Beams" layer that is in the drawing.
        /// </summary>
        esgLayer layerBeam = new esgLayer("");
        /// <summary>
        /// Holds the wedge outline, the element shapes, the transducer outline and the part number
        /// text. DrawWedge clears and refills it, and AddLegend reads its extents.
        /// </summary>
        esgLayer layerWedge;
        /// <summary>
        /// Holds the temperature grid image and the palette legend. It is cleared by DrawWedge and
        /// by each successful temperature load.
        /// </summary>
        esgLayer layerCells;
        /// <summary>
        /// Set by DrawWedge, already transformed into the drawing frame. RenderProbeBeamsets works
        /// with its own local outline instead.
        /// </summary>
        esgPolygon outline;
        /// <summary>
        /// Stays null until the first successful temperature load, which is why the palette handler
        /// checks it before assigning.
        /// </summary>
        esgPaletteLegend paletteLegend;

        /// <summary>
        /// Beams are tagged with one of these two strings when they are drawn. UpdateBeamColors
        /// finds them by tag when a swatch changes.
        /// </summary>
        private const string TAG_NORMAL_BEAM = "NORMAL_BEAM";
        private const string TAG_CORRECTED_BEAM = "CORRECTED_BEAM";

        /// <summary>
        /// Replaced on every lookup through the out argument. Its MinValue and MaxValue set the
        /// palette range when a catalog entry is found.
        /// </summary>
        MiraRa.Utilities.InterpolationGrid _temperatureGrid;
        /// <summary>
        /// Filled by the same catalog lookup as the temperature grid, from the same entry.
        /// </summary>
        MiraRa.Utilities.InterpolationGrid _velLonGrid;
        /// <summary>
        /// Stays null until a catalog entry has been found. palettePicker1_Changed uses that null
        /// to ignore palette changes made before any field is shown.
        /// </summary>
        InterpolationGridGraphic _gridImage;
        private HighTempRenderer _renderer = new HighTempRenderer();

        /// <summary>
        /// Probe is not set here, so nothing is drawn and no field is loaded until the Probe setter
        /// runs.
        /// </summary>
        public frmHighTempWedge()
        {
            InitializeComponent();
            ShowInTaskbar = false;
            // The palette set up here is the one the grid image and legend use until the picker or
            // SaveParameters replaces it.
            HighTempCellPalette.Init();
            TemperaturePaletteService.Palette.LoadPaletteEclipseThermal();
            // This must follow InitializeComponent, because the drawing surface the layers are
            // added to is created there.
            InitLayers();
            drawing.StartToolPan();
            cmdAddDrawingSet.Visible = true;
            // The admin menu appears only when a debugger is attached.
            cmdAdminTools.Visible = System.Diagnostics.Debugger.IsAttached;
        }

        /// <summary>
        /// Settings stored by the closing handler are restored first, and the controls and
        /// components are then localized.
        /// </summary>
        private void frmHighTempWedge_Load(object sender, EventArgs e)
        {
            sytarexRegistry.FormSetting.Load(this);
            SYTAREX.UI.Services.StaticLocalization.LocalizeControls(this);
            SYTAREX.UI.Services.StaticLocalization.LocalizeComponents(components);
        }

        /// <summary>
        /// Pairs with the Load handler, so the settings restored there are the ones saved here.
        /// </summary>
        private void frmHighTempWedge_FormClosing(object sender, FormClosingEventArgs e)
        {
            sytarexRegistry.FormSetting.Save(this);
        }

        /// <summary>
        /// The three layer instances created here are kept for the life of the form. Later code
        /// clears and refills them rather than creating new ones, so the drawing keeps the same
        /// references.
        /// </summary>
        void InitLayers()
        {
            layerWedge = new esgLayer("Wedge");
            layerCells = new esgLayer("Cells");
            layerBeam = new esgLayer("Beams");

            drawing.Layers.Add(layerWedge);
            drawing.Layers.Add(layerCells);
            drawing.Layers.Add(layerBeam);
        }

        /// <summary>
        /// Setting this property redraws everything for the new probe. The value must not be null,
        /// because the setter reads its transducer and wedge straight away.
        /// </summary>
        public PAProbe Probe
        {
            get => _probe;
            set
            {
                _probe = value;
                // The element slider is bounded by the transducer's element count.
                valElement.Max = _probe.Transducer.TotalElements;
                // Slider ranges and values are loaded from the catalog and the document before
                // anything is drawn.
                LoadParameters();
                // DrawWedge clears all three layers, so the previous probe's wedge, field and
                // beams are gone before the lookup below.
                DrawWedge();
                // Passing an empty part number and zeros means the same as the parameterless call
                // that TemperatureChanged makes: the wedge's part number and the document
                // temperatures are used.
                LoadBestTemperatureSolution("", 0f, 0f);
                // The trace buttons are enabled only when the wedge carries a high-temperature
                // object. RunBatchTrace and RenderProbeBeamsets also return early without it.
                cmdRenderSingleElement.Enabled = cmdRenderTransducerBounds.Enabled = cmdRenderAllElements.Enabled = cmrCalculateCorrection.Enabled = cmrRenderProbeBeamsets.Enabled = (_probe.Wedge.HighTempWedgeObject != null);
            }
        }

        /// <summary>
        /// Both temperatures are read from and written to the document's subject piece, so they
        /// outlast this form.
        /// </summary>
        internal float TemperaturePiece
        {
            get => Controller.Document.SubjectPiece.TemperaturePiece;
            set => Controller.Document.SubjectPiece.TemperaturePiece = value;
        }

        internal float TemperatureAir
        {
            get => Controller.Document.SubjectPiece.TemperatureAir;
            set => Controller.Document.SubjectPiece.TemperatureAir = value;
        }

        /// <summary>
        /// Each call clears the wedge, cell and beam layers, so the temperature image and any
        /// traced beams disappear until the next load or trace adds them again.
        /// </summary>
        void DrawWedge()
        {
            layerWedge.Clear();
            layerCells.Clear();
            layerBeam.Clear();

            // All wedge, element and transducer geometry is put through the same inverse transform
            // as the traced beams, so they line up in one frame.
            Matrix2 trans = _probe.GetBackBottomTransformMatrixInverse();

            // The outline kept in the field is the transformed one, in the same frame as the beams
            // that RunBatchTrace draws.
            outline = _probe.Wedge.SideViewOutline(false);
            outline.Transform(trans);
            outline.Name = "outline";
            lnTransducerBase = _probe.TransducerBaseLine();
            lnTransducerBase.Transform(trans);
            lnTransducerBase.LineStyle = new Pen(Color.Red, 5f);
            lnTransducerBase.Name = "lnTransducerBase";

            // Each element graphic is transformed in place before the whole layer is appended to
            // the wedge layer.
            esgLayer elements = _probe.Transducer.DrawElements(2);
            elements.ForEach(x => x.Transform(trans));
            layerWedge.Append(elements);

            esgPolygon t = _probe.Transducer.SideViewOutline();
            t.Transform(trans);
            layerWedge.Add(t);

            // The part number is drawn 5 units from the start of the outline's last segment, in
            // the 90° direction.
            layerWedge.Add(new esgText(
                outline.LastSegment().Start.Project(5d, 90d),
                _probe.Wedge.PartNumber,
                MiraRa.TextAlignmentEnum.TopCenter));

            layerWedge.Add(outline);

            // The view is fitted after every graphic has been added, so the new wedge fills the
            // surface.
            drawing.ZoomFit();
        }

        /// <summary>
        /// Called with no arguments from TemperatureChanged and with empty and zero arguments from
        /// the Probe setter. In both cases the part number and temperatures come from the probe and
        /// the document.
        /// </summary>
        private void LoadBestTemperatureSolution(
            string WedgePartNo = "",
            float AirTemp = 0f,
            float PieceTemp = 0f)
        {
            // Empty or zero arguments fall back to the wedge part number and the document
            // temperatures, so a temperature of exactly 0 cannot be requested directly.
            if (string.IsNullOrEmpty(WedgePartNo))
                WedgePartNo = _probe.Wedge.PartNumber;
            if (AirTemp == 0f)
                AirTemp = TemperatureAir;
            if (PieceTemp == 0f)
                PieceTemp = TemperaturePiece;

            // C# requires the out arguments to be assigned, so both grid fields are replaced
            // whether or not an entry is found. On a miss only the drawing and status text are
            // left alone.
            bool found = HighTempCache.LoadBestTemperatureSolution(_probe, WedgePartNo, AirTemp, PieceTemp,
                out _temperatureGrid, out _velLonGrid, out HighTempWedgeObject wedgeObject);

            if (found)
            {
                // The old grid image and legend live on this layer and are cleared here, so
                // repeated loads do not stack legends.
                layerCells.Clear();
                // Beams traced against the earlier field are cleared as well, so no beam stays
                // drawn over a field it was not traced in.
                layerBeam.Clear();

                // The status reads, for example, "Catalog entry PartNo=ABC - TempAir=25 -
                // TempPiece=100", using the values that were actually looked up after the
                // fallbacks.
                lblStatus.Text = string.Format("Catalog entry PartNo={0} - TempAir={1} - TempPiece={2}", WedgePartNo, AirTemp, PieceTemp);
                // The palette range tracks the loaded field. For a grid spanning 50 to 250, 50
                // maps to the first palette colour and 250 to the last.
                TemperaturePaletteService.MinValue = (float)_temperatureGrid.MinValue;
                TemperaturePaletteService.MaxValue = (float)_temperatureGrid.MaxValue;

                // The colour delegate calls TemperaturePaletteService each time it runs, so a
                // later change of palette or range reaches the image once it is rebuilt, as
                // palettePicker1_Changed does through ImageChanged.
                _gridImage = new InterpolationGridGraphic(_temperatureGrid, x => TemperaturePaletteService.ValueColor((float)x), 300, 300, false, false);
                layerCells.Add(_gridImage);
                // The legend is placed from the wedge layer extents, so DrawWedge must have run
                // before the first load.
                AddLegend();
                // The view is refitted because the legend added just above lies to the right of
                // the wedge extents.
                drawing.ZoomFit();
                Controller.RequestRender();
            }
        }

        /// <summary>
        /// A new legend object is made on every call. An earlier one is removed only by the
        /// layerCells.Clear in the caller.
        /// </summary>
        private void AddLegend()
        {
            paletteLegend = new esgPaletteLegend();
            // The extents are those of the wedge layer alone, so the legend is placed beside the
            // wedge and not beside the field image.
            var r = layerWedge.Extents;

            // The legend runs from 10 units right of the top-right corner to 13 units right of the
            // bottom-right corner, so it sits slanted slightly outward.
            paletteLegend.Start = r.TopRight.Project(10, 0);
            paletteLegend.End = r.BottomRight.Project(13, 0);
            // The legend is given the service's palette object, the same one the grid image
            // colours from.
            paletteLegend.Palette = TemperaturePaletteService.Palette;
            layerCells.Add(paletteLegend);
        }

        private void cmdToolPan_Click(object sender, EventArgs e)
        {
            drawing.StartToolPan();
        }

        private void cmdToolZoomFit_Click(object sender, EventArgs e)
        {
            drawing.ZoomFit();
        }

        private void cmdToolWindow_Click(object sender, EventArgs e)
        {
            drawing.StartToolWindow();
        }

        private void cmdToolZoomIn_Click(object sender, EventArgs e)
        {
            drawing.ZoomIn(2f);
        }

        private void cmdToolZoomOut_Click(object sender, EventArgs e)
        {
            drawing.ZoomOut(2f);
        }

        /// <summary>
        /// Raised by the palette picker. The palette service is updated first, then the grid image
        /// and legend, and only then is the drawing refreshed.
        /// </summary>
        private void palettePicker1_Changed(object Sender)
        {
            // Palette changes are ignored until a temperature grid has been loaded.
            if (_gridImage is null) return;

            // The picker's palette is loaded into the service palette before ImageChanged, so the
            // rebuilt image uses the new colours.
            TemperaturePaletteService.Palette.LoadPalette(palettePicker1.Palette);
            TemperaturePaletteService.Changed();
            _gridImage.ImageChanged();
            if (!(paletteLegend is null))
                paletteLegend.Palette = TemperaturePaletteService.Palette;
            drawing.RefreshDrawing();

            // The form's own drawing is refreshed above, and the controller is then asked to
            // render as well.
            Controller.RequestRender();
        }

        private void cmdRenderBeamPath_Click(object sender, EventArgs e)
        {
            // Wired to the Single Element button. It traces one beam at the current element and
            // angle slider values.
            RenderSingleBeam(true);
        }

        /// <summary>
        /// Wired to the Calculate Correction button. It passes true so that beamsets render their
        /// bounds.
        /// </summary>
        private void cmdRenderProbeBeamsets_Click(object sender, EventArgs e)
        {
            RenderProbeBeamsets(true);
        }

        /// <summary>
        /// Wired to the Probe Beamsets button, which uses the default false for bounds.
        /// </summary>
        private void cmrRenderProbeBeamsets_Click(object sender, EventArgs e)
        {
            RenderProbeBeamsets();
        }

        /// <summary>
        /// Wired to the All Elements button.
        /// </summary>
        private void cmdRenderAllElements_Click_1(object sender, EventArgs e)
        {
            RenderAllElements(true);
        }

        private void cmdRenderAllElements_Click(object sender, EventArgs e)
        {
            RenderAllElements(true);
        }

        /// <summary>
        /// Creates a drawing in the document's drawing set and gives it a clone of this form's
        /// three layers as they are at the time of the click. If NewDrawing returns null, nothing
        /// else happens.
        /// </summary>
        private void cmdAddDrawingSet_Click(object sender, EventArgs e)
        {
            var drw = Controller.Document.DrawingSet.NewDrawing(
                    "High Temperature",
                    "Visualization of wedge temperature gradients.",
                    false, false, false, true,
                    "High Temperature");
            if (drw != null)
            {
                drw.Layers = drawing.Layers.Clone();
                Controller.ActivateDrawing(drw);
            }
        }

        /// <summary>
        /// Recolours only the straight beams. The beams traced through the field keep their colour.
        /// </summary>
        private void colorNormalBeam_Changed(object sender, EventArgs e)
        {
            UpdateBeamColors(TAG_NORMAL_BEAM, colorNormalBeam.Color);
        }

        /// <summary>
        /// Only graphics whose Tag equals the given string are recoloured, so beams must keep the
        /// NORMAL_BEAM or CORRECTED_BEAM tag.
        /// </summary>
        void UpdateBeamColors(string tag, Color color)
        {
            // Every graphic in every layer is visited. The tag comparison is an ordinal string
            // equality, so tags must match exactly.
            foreach (var g in drawing.Layers.Graphics)
                if (g.Tag == tag)
                    g.Color = color;
            drawing.RefreshDrawing();
        }

        /// <summary>
        /// Recolours only the traced beams, tagged CORRECTED_BEAM.
        /// </summary>
        private void colorCorrectedBeam_Changed(object sender, EventArgs e)
        {
            UpdateBeamColors(TAG_CORRECTED_BEAM, colorCorrectedBeam.Color);
        }

        private void cmdRenderTransducerBounds_Click(object sender, EventArgs e)
        {
            RenderTransducerBounds(true);
        }

        /// <summary>
        /// Applies both swatch colours. RunBatchTrace calls it after each batch, so the drawn beams
        /// always end up in the swatch colours.
        /// </summary>
        void UpdateBeamColors()
        {
            UpdateBeamColors(TAG_CORRECTED_BEAM, colorCorrectedBeam.Color);
            UpdateBeamColors(TAG_NORMAL_BEAM, colorNormalBeam.Color);
        }

        /// <summary>
        /// SaveParameters has to run first. The parameterless load falls back to TemperatureAir and
        /// TemperaturePiece, so the document must hold the new slider values before the lookup.
        /// </summary>
        private void TemperatureChanged(object sender, EventArgs e)
        {
            SaveParameters();
            LoadBestTemperatureSolution();
            Controller.RequestRender();
        }

        private void frmHighTempWedge_HelpButtonClicked(object sender, CancelEventArgs e)
        {
            // string.Format with no arguments returns the topic name unchanged. It matches the
            // help keyword set on the form in InitializeComponent.
            Help.ShowHelp(this, helpProvider.HelpNamespace,
                string.Format(@"ZennoRia_HighTemp.htm"));
        }

        /// <summary>
        /// Resolves an origin to a stub line in the drawing frame, then hands the stub's start
        /// point and angle to the wedge's high-temperature object for tracing.
        /// </summary>
        HighTempTraceResult TraceFromElement(BatchTrace.AngleAndElementOrStub origin)
        {
            // The stub is built once and written back onto the origin, so rerunning the same batch
            // reuses it. Beamset origins arrive with a stub already in the drawing frame.
            if (origin.Stub == null)
            {
                // Element is a double, so half-element positions such as 7.5 from the slider or
                // from RenderTransducerBounds are passed straight to BeamOrigin.
                origin.Stub = _probe.BeamOrigin(origin.Element, (float)origin.Angle);
                // This is the same inverse back-bottom transform as in DrawWedge, so the stub
                // starts in the frame of the drawn outline.
                Matrix2 trans = _probe.GetBackBottomTransformMatrixInverse();
                origin.Stub.Transform(trans);
            }

            // Every path is traced as a shear wave.
            var result = _probe.Wedge.HighTempWedgeObject.TraceInternalPath(origin.Stub.Start,
                origin.Stub.Angle, SoundModes.Shear);

            return result;
        }

        /// <summary>
        /// Shared by all four trace commands. It clears the beam layer, traces each origin in list
        /// order, draws and labels the results, and, when Report is true, writes the HTML summary.
        /// </summary>
        void RunBatchTrace(BatchTrace batchTrace, bool Report = true)
        {
            if (_probe.Wedge.HighTempWedgeObject == null)
                return;

            // The wait cursor and the status text are set before the first Refresh, so both show
            // while the loop blocks the UI thread.
            Application.UseWaitCursor = true;
            lblStatus.Text = "Rendering beam paths ...";
            Refresh();

            // The beam layer is re-added if it is no longer in the drawing, so traced lines stay
            // visible.
            if (!drawing.Layers.Contains(layerBeam))
                drawing.Layers.Add(layerBeam);
            // Beams from any earlier batch are removed, so only the current batch is shown.
            layerBeam.Clear();

            if (Report)
            {
                // The report is started only when Report is true. Every other html call below sits
                // under the same condition.
                html.HTMLStart("HighTemp");
                html.Table();
            }

            // Wall-clock time for the whole batch, shown in the status text when the batch ends.
            DateTime start = DateTime.Now;
            progress.Value = 0;
            // An empty batch skips the loop. The status then shows an elapsed time of about zero,
            // and the averages in the report are NaN.
            progress.Maximum = batchTrace.Elements.Count;
            progress.Visible = true;
            Refresh();

            foreach (var origin in batchTrace.Elements)
            {
                // Every origin gets a result, even a failed one, so Results ends up with one entry
                // per element of the batch.
                var result = TraceFromElement(origin);
                // The origin class defines no equality, so results are keyed by the origin
                // instance itself.
                batchTrace.Results[origin] = result;

                // The straight line is always drawn, and the bent path only when the trace
                // succeeded.
                var straightLine = result.BuildStraightLineFromSource();
                // The batch's pens are used here. The later UpdateBeamColors call keeps the pen
                // width but changes the colour to the swatch colour.
                straightLine.LineStyle = batchTrace.StraightLinePen;
                straightLine.Tag = TAG_NORMAL_BEAM;

                layerBeam.Add(straightLine);

                if (result.Success)
                {
                    // Only a successful result is turned into a polyline, so Success must be
                    // checked before GetPolyline is called.
                    var bentLine = result.GetPolyline(0);
                    bentLine.LineStyle = batchTrace.TracedLinePen;
                    bentLine.Tag = TAG_CORRECTED_BEAM;
                    layerBeam.Add(bentLine);
                }

                // The check runs before the increment, so Value is 0 on the first beam and Maximum
                // - 1 on the last. With three beams only the first and third get a label, and a
                // single beam gets one.
                if (progress.Value == 0 || progress.Value == progress.Maximum - 1)
                {
                    // AddBeamLabel returns without drawing anything for a failed trace, so a
                    // failed first or last beam gets no label.
                    AddBeamLabel(result, layerBeam);
                }

                // Value runs from 0 up to Maximum, so after the last beam Value equals the element
                // count.
                progress.Value++;

                if (Report)
                {
                    // Value has already been incremented, so beam numbers in the report start at
                    // 1. A failed trace adds no rows, so numbers can skip.
                    AddBeamToReport(progress.Value, result);
                }
                // The form repaints after every beam, so progress moves during long batches.
                Refresh();
            }

            progress.Visible = false;
            // Subtracting two DateTime values gives a TimeSpan, which the status string formats in
            // its default form.
            var elapsed = DateTime.Now - start;
            // The elapsed time is shown as a TimeSpan, for example "Ready - 00:00:01.2500000".
            lblStatus.Text = string.Format("Ready - {0}", elapsed);
            Application.UseWaitCursor = false;

            // This runs after the loop, so the current swatch colours override whatever pen
            // colours the batch used.
            UpdateBeamColors();
            drawing.RefreshDrawing();

            // The summary averages cover successful traces only, because both BatchTrace averages
            // filter on Success.
            if (Report)
            {
                html.TableRow();
                html.TableCell("colspan='3'", "<BR><B>Summary</B>");
                html.TableRow_();

                html.TableRow();
                html.TableCell("", "&nbsp;&nbsp;Average Deflection");
                html.TableCell("align=`right`", "{0:0.00}", batchTrace.AvgDeflection());
                html.TableCellText("&deg;");
                html.TableRow();
                html.TableRow();
                html.TableCell("", "&nbsp;&nbsp;Average Exit Delta");
                html.TableCell("align=`right`", "{0:0.00}", batchTrace.AvgDelta());
                html.TableCellText("mm");
                html.TableRow();

                // HTMLEnd closes the document and Render shows it in the Summary panel.
                html.HTMLEnd();
                html.Render();
            }
        }

        /// <summary>
        /// The single origin takes the angle and element from the sliders. The element slider steps
        /// by 0.5, so a half-element origin is possible.
        /// </summary>
        void RenderSingleBeam(bool Report = true)
        {
            var tb = new BatchTrace();
            tb.Elements.Add(new BatchTrace.AngleAndElementOrStub()
            {
                Angle = valAngle.Value,
                Element = valElement.Value
            });
            RunBatchTrace(tb, Report);
        }

        /// <summary>
        /// Traces one beam per whole element at the current angle. With 64 elements that is 64
        /// origins, and only the first and the last get a label.
        /// </summary>
        void RenderAllElements(bool Report = true)
        {
            var tb = new BatchTrace();
            // Elements are numbered from 1 up to TotalElements inclusive.
            tb.Elements.AddRange(Enumerable.Range(1, _probe.Transducer.TotalElements)
                .Select(i => new BatchTrace.AngleAndElementOrStub()
                {
                    Angle = valAngle.Value,
                    Element = i
                }));
            RunBatchTrace(tb, Report);
        }

        /// <summary>
        /// Traces three beams: the first element, the middle and the last. TotalElements / 2d keeps
        /// the middle exact, 8.0 for 16 elements and 7.5 for 15.
        /// </summary>
        void RenderTransducerBounds(bool Report = true)
        {
            var tb = new BatchTrace();
            tb.Elements.Add(new BatchTrace.AngleAndElementOrStub()
            {
                Angle = valAngle.Value,
                Element = 1
            });
            // For an odd element count the middle origin is a half element, which TraceFromElement
            // passes on unchanged.
            tb.Elements.Add(new BatchTrace.AngleAndElementOrStub()
            {
                Angle = valAngle.Value,
                Element = _probe.Transducer.TotalElements / 2d
            });
            tb.Elements.Add(new BatchTrace.AngleAndElementOrStub()
            {
                Angle = valAngle.Value,
                Element = _probe.Transducer.TotalElements
            });
            RunBatchTrace(tb, Report);
        }

        /// <summary>
        /// Adds four rows for a successful beam: incident angle, deflected angle, deflection and
        /// exit delta. beamNum is the already incremented progress value passed in by
        /// RunBatchTrace.
        /// </summary>
        private void AddBeamToReport(float beamNum, HighTempTraceResult result)
        {
            if (!result.Success) return;

            // The correction is built on each call. The label and the batch averages build their
            // own corrections from the same result.
            var beamCorrection = result.BuildBeamCorrection();
            var exitLine = result.ExitLine;

            var straightLine = result.BuildStraightLineFromSource();

            html.TableRow();
            html.TableCell("colspan='3'", "<B>Beam {0}</B>", beamNum);
            html.TableRow_();

            html.TableRow();
            html.TableCell("width=`100%`", "&nbsp;&nbsp;Incident Angle");
            // The line direction minus 90 is reported, so a direction of 135° shows as 45°.
            html.TableCell("align=`right`", "{0:0.00}", (float)(straightLine.End.Angle(straightLine.Start) - 90d));
            html.TableCellText("&deg;");
            html.TableRow();

            html.TableRow();
            html.TableCell("", "&nbsp;&nbsp;Deflected Angle");
            // The same minus-90 reading as the incident angle, taken from the exit line, so the
            // two can be compared directly.
            html.TableCell("align=`right`", "{0:0.00}", (float)(exitLine.End.Angle(exitLine.Start) - 90d));
            html.TableCellText("&deg;");
            html.TableRow();

            html.TableRow();
            html.TableCell("", "&nbsp;&nbsp;Deflection");
            html.TableCell("align=`right`", "{0:0.00}", beamCorrection.ExitDeflection);
            html.TableCellText("&deg;");
            html.TableRow();

            html.TableRow();
            html.TableCell("", "&nbsp;&nbsp;Exit Delta");
            html.TableCell("align=`right`", "{0:0.00}", beamCorrection.ExitDelta);
            html.TableCellText("mm");
            html.TableRow();
        }

        /// <summary>
        /// Draws a one-line summary at the beam's exit point. The layerBeam parameter hides the
        /// field of the same name, and RunBatchTrace passes that field.
        /// </summary>
        private void AddBeamLabel(HighTempTraceResult result, esgLayer layerBeam)
        {
            if (!result.Success) return;

            var beamCorrection = result.BuildBeamCorrection();
            var exitLine = result.ExitLine;

            // render a label with corrected angle direction

            var straightLine = result.BuildStraightLineFromSource();
            // A is the incident angle, B the deflected angle and D the exit delta, using the same
            // formulas as the report rows.
            string row0 = string.Format("A:{0:0.00}°", (float)(straightLine.End.Angle(straightLine.Start) - 90d));
            string row1 = string.Format("B:{0:0.00}°", (float)(exitLine.End.Angle(exitLine.Start) - 90d));
            // A label reads, for example, "A:45.00° - B:47.10° - D:1.25mm".
            string row2 = string.Format("D:{0:0.00}mm", (float)beamCorrection.ExitDelta);
            esgText t = new esgText(result.ExitPoint, string.Format("{0} - {1} - {2}", row0, row1, row2), MiraRa.TextAlignmentEnum.BottomLeft, 330, 0.4f);
            layerBeam.Add(t);
        }

        /// <summary>
        /// Traces every line of every displayed beamset. Each line is used as a ready stub, so
        /// TraceFromElement skips building an origin.
        /// </summary>
        void RenderProbeBeamsets(bool RenderBounds = false)
        {
            if (_probe.Wedge.HighTempWedgeObject == null)
                return;

            // The velocities dialog is shown only until it is accepted once. A cancel leaves the
            // flag false, so it is asked again next time, and tracing still goes ahead.
            if (!Controller.Document.SubjectPiece.TemperatureVelocitiesSet)
            {
                var frm = new frmTemperatureVelocities();
                // ShowDialog blocks until the dialog closes. Only an OK result sets the flag, so
                // the dialog is skipped on later runs only after it has been accepted once.
                Controller.Document.SubjectPiece.TemperatureVelocitiesSet = frm.ShowDialog() == DialogResult.OK;
            }

            var tb = new BatchTrace();
            // Beamset traces use 3-unit pens, while the other batches keep the 1-unit defaults.
            tb.TracedLinePen = new Pen(colorCorrectedBeam.Color, 3f);
            tb.StraightLinePen = new Pen(colorNormalBeam.Color, 3f);

            // The same inverse back-bottom transform as in DrawWedge, so the stubs line up with
            // the drawn outline.
            Matrix2 trans = _probe.GetBackBottomTransformMatrixInverse();
            var outline = _probe.Wedge.SideViewOutline(false);
            outline.Transform(trans);

            foreach (var beamset in _probe.Beamsets)
            {
                // Beamsets not marked for display are left out of the batch entirely.
                if (!beamset.DisplayOnDrawing) continue;

                // RenderBounds comes from the button. Calculate Correction passes true and Probe
                // Beamsets passes the default false.
                var graphic = beamset.RenderWedgeBeams(RenderBounds);

                // A beamset that returns no graphic adds no origins.
                if (graphic == null) continue;

                // Only line graphics become origins. Any other graphic kind returned by a beamset
                // is ignored.
                var lineGroup = graphic.Where(x => x is esgLine);
                foreach (esgLine line in lineGroup)
                {
                    // The clone, not the beamset's own line, is transformed and kept as the stub,
                    // with the tags carried over from the line.
                    esgLine cloneLine = line.CloneGeometry();
                    cloneLine.TagObject = line.TagObject;
                    cloneLine.Tag = line.Tag;

                    // After this transform the stub is in the drawing frame, which is what
                    // TraceFromElement expects when Stub is already set.
                    cloneLine.Transform(trans);

                    // TagObject has to hold a boxed int. Anything else makes the unboxing cast
                    // throw.
                    int beamsetIndex = (int)line.TagObject;
                    tb.Elements.Add(new BatchTrace.AngleAndElementOrStub() { Stub = cloneLine, Beamset = beamset, BeamsetIndex = beamsetIndex });
                }
            }
            // Report is left at its default of true, so beamset traces always write the HTML
            // summary.
            RunBatchTrace(tb);

            Controller.RequestRender();
        }

        /// <summary>
        /// A batch holds the origins to trace, each given either as element and angle or as a ready
        /// stub, plus the result for each origin once traced.
        /// </summary>
        class BatchTrace
        {
            /// <summary>
            /// Averages ExitDeflection over successful results only, building a correction for each
            /// one.
            /// </summary>
            public double AvgDeflection()
            {
                var q = Results.Values.Where(x => x.Success).Select(x => x.BuildBeamCorrection().ExitDeflection);
                // This is NaN when no trace succeeded, so the summary shows NaN rather than 0.
                return q.Any() ? q.Average() : double.NaN;
            }

            public double AvgDelta()
            {
                var q = Results.Values.Where(x => x.Success).Select(x => x.BuildBeamCorrection().ExitDelta);
                return q.Any() ? q.Average() : double.NaN;
            }

            /// <summary>
            /// The default pens are red and green at width 1. RenderProbeBeamsets swaps in width-3
            /// pens, and RunBatchTrace recolours both kinds afterwards.
            /// </summary>
            public Pen StraightLinePen = new Pen(Color.Red, 1f);
            public Pen TracedLinePen = new Pen(Color.Green, 1f);

            /// <summary>
            /// Origins are traced in list order, and that order decides which beams get labels and
            /// which numbers the report shows.
            /// </summary>
            public List<AngleAndElementOrStub> Elements = new List<AngleAndElementOrStub>();
            /// <summary>
            /// Keyed by origin reference. Adding the same origin instance twice makes the second
            /// trace overwrite the first result.
            /// </summary>
            public Dictionary<AngleAndElementOrStub, HighTempTraceResult> Results = new
                Dictionary<AngleAndElementOrStub, HighTempTraceResult>();
            /// <summary>
            /// Holds either an element and angle for TraceFromElement to turn into a stub, or a
            /// ready Stub. Beamset and BeamsetIndex are set only for origins built from beamsets.
            /// </summary>
            public class AngleAndElementOrStub
            {
                public MiraRa.esgLine Stub;
                public double Element;
                public double Angle;
                public PA.PABeamset Beamset;
                public int BeamsetIndex;
            }
        }

        /// <summary>
        /// Sets the palette picker and the temperature sliders from the catalog rows for the
        /// current wedge and from the document.
        /// </summary>
        private void LoadParameters()
        {
            // The picker shows the palette the service currently holds, so both start out the
            // same.
            palettePicker1.Palette = TemperaturePaletteService.Palette.CurrentPalette;

            // HighTempCache supplies the catalog table. A DataView filter then keeps only this
            // wedge's rows.
            var dv = new DataView(HighTempCache.GetHighTempTable());
            // Single quotes are doubled so that a part number containing an apostrophe stays
            // inside the filter literal, for example 'O''X'.
            dv.RowFilter = string.Format("PartNo='{0}'", Probe.Wedge.PartNumber?.Replace("'", "''"));

            // When the catalog has no rows for the part, Min stays float.MaxValue and Max stays
            // float.MinValue.
            float min = float.MaxValue;
            float max = float.MinValue;
            // Only the piece temperature range is gathered. With rows at piece temperatures of
            // 100, 150 and 250, the piece slider becomes 100 to 250.
            foreach (DataRowView drv in dv)
            {
                var atemp = drv.GetFloat("TempAir");
                var ptemp = drv.GetFloat("TempPiece");
                min = Math.Min(min, ptemp);
                max = Math.Max(max, ptemp);
            }
            // The air slider is not given a range here, so it keeps the one it already has.
            valTempPiece.Min = min;
            valTempPiece.Max = max;

            // The values are set only after the range, so they are applied against the new bounds.
            valTempAir.Value = TemperatureAir;
            // The document temperatures are shown on the sliders, so the form opens on the values
            // saved earlier.
            valTempPiece.Value = TemperaturePiece;
        }

        /// <summary>
        /// Writes the slider values into the document through the temperature properties, where
        /// LoadBestTemperatureSolution reads them.
        /// </summary>
        private void SaveParameters()
        {
            TemperatureAir = valTempAir.Value;
            TemperaturePiece = valTempPiece.Value;
            // The picker's palette becomes the shared palette used for the grid image and legend.
            TemperaturePaletteService.Palette = palettePicker1.GetPalette();
        }

        /// <summary>
        /// Admin import. Every file in the chosen folder, without subfolders and without an
        /// extension filter, is handed to the importer, so any file that is not XML makes doc.Load
        /// throw.
        /// </summary>
        private void importHighTempDataToCatalogToolStripMenuItem_Click(object sender, EventArgs e)
        {
            using (var fb = new FolderBrowserDialog())
            {
                if (fb.ShowDialog() == DialogResult.Cancel)
                    return;

                // Cancel returns before this point, so SelectedPath is always a path chosen in the
                // dialog.
                var di = new System.IO.DirectoryInfo(fb.SelectedPath);
                var files = di.GetFiles().Select(f => f.FullName);

                /*
                         <?xml version="1.0" encoding="utf-8"?>
                <Cells TemperatureAir="50" TemperaturePiece="100" WedgePartNo="1MON-N50S309"
                    SpacingX="10.000001" SpacingY="0.5" Version="10" xmlns="">
                    <C T="250" V="3026.2886" X="-150.000015" Y="-190.000015" />
                    <C T="250" V="3023.0786" X="-140.000015" Y="-190.000015" />
                    <C T="250" V="3003.876" X="-130.000015" Y="-190.000015" />
                */

                ImportCatalogFromFiles(files.Select(f => f));
            }
        }

        /// <summary>
        /// Each file replaces the catalog rows for its part, air and piece temperature, so
        /// importing the same file twice leaves one row. There is no transaction. A file without a
        /// part number throws after its delete has run, which leaves earlier files stored and later
        /// ones unread.
        /// </summary>
        private void ImportCatalogFromFiles(IEnumerable<string> filePaths)
        {
            // The sequence is enumerated by Any, then by Count and then by the loop, so it must
            // give the same files on every pass.
            if (filePaths == null || !filePaths.Any())
                return;

            // Setting Normal clears attributes such as read-only on the file at CatalogFileSpec
            // before any writing starts.
            var fi = new System.IO.FileInfo(Common.CatalogFileSpec());
            fi.Attributes = System.IO.FileAttributes.Normal;
            // The SQLite connection opens the file at HighTempCatalogFileSpec, and all the deletes
            // and inserts below use this one connection.
            string dataSource = "Data Source = " + Common.HighTempCatalogFileSpec() + "; Provider=System.Data.SQLite";
            using (System.Data.SQLite.SQLiteConnection con = new System.Data.SQLite.SQLiteConnection(dataSource))
            {
                // The connection is closed by the using block when the loop ends or when an
                // exception leaves it.
                con.Open();

                lblStatus.Text = string.Format("Importing cells");
                progress.Visible = true;
                progress.Value = 0;
                progress.Maximum = filePaths.Count();
                Refresh();

                // One document is reused, and each Load replaces its whole content.
                XmlDocument doc = new XmlDocument();
                // With no resolver, external DTDs and entities named in an import file are not
                // fetched.
                doc.XmlResolver = null;
                foreach (string fileName in filePaths)
                {
                    // A file that is not well-formed XML makes Load throw. The files before it
                    // stay stored, and the rest are not read.
                    doc.Load(fileName);
                    // This matches a Cells element in no namespace only. If none is found,
                    // cellsNode is null and the next line throws.
                    var cellsNode = (XmlElement)doc.SelectSingleNode("//Cells");
                    float airTemp = cellsNode.GetAttributeFloat("TemperatureAir");
                    float pieceTemp = cellsNode.GetAttributeFloat("TemperaturePiece");
                    string partNo = cellsNode.GetAttribute("WedgePartNo");
                    string gridType = cellsNode.GetAttribute("GridType");
                    double spacingX = cellsNode.GetAttributeDouble("SpacingX");
                    double spacingY = cellsNode.GetAttributeDouble("SpacingY");
                    int version = cellsNode.GetAttributeInt("Version");

                    System.Data.SQLite.SQLiteCommand cmd;
                    // Any row with the same part number, air temperature and piece temperature is
                    // deleted before the insert, which keeps one row per key.
                    cmd = new System.Data.SQLite.SQLiteCommand("delete from HighTempCells where PartNo=@PartNo and TempAir=@TempAir and TempPiece=@TempPiece", con);
                    cmd.Parameters.AddWithValue("@PartNo", partNo);
                    cmd.Parameters.AddWithValue("@TempAir", airTemp);
                    cmd.Parameters.AddWithValue("@TempPiece", pieceTemp);
                    cmd.ExecuteNonQuery();

                    // XmlElement.GetAttribute returns an empty string when the attribute is
                    // absent, so a file without WedgePartNo reaches the else branch below.
                    if (partNo.Length > 0)
                    {
                        cmd = new System.Data.SQLite.SQLiteCommand("insert into HighTempCells (PartNo, TempAir, TempPiece, CellData) values (@PartNo, @TempAir, @TempPiece, @CellData)", con);
                        cmd.Parameters.AddWithValue("@PartNo", partNo);
                        cmd.Parameters.AddWithValue("@TempAir", airTemp);
                        cmd.Parameters.AddWithValue("@TempPiece", pieceTemp);

                        // A new document is built for storage. It has the same header attributes
                        // as the source and keeps only the cells that pass the checks below.
                        var newDoc = new System.Xml.XmlDocument();
                        // create headers
                        var newHead = newDoc.CreateElement("Cells");
                        newHead.AddAttribute("TemperatureAir", airTemp);
                        newHead.AddAttribute("TemperaturePiece", pieceTemp);
                        newHead.AddAttribute("WedgePartNo", partNo);
                        newHead.AddAttribute("GridType", gridType);
                        newHead.AddAttribute("SpacingX", spacingX);
                        newHead.AddAttribute("SpacingY", spacingY);
                        newHead.AddAttribute("Version", version);

                        newDoc.AppendChild(newHead);

                        // loop
                        var cells = doc.SelectSingleNode("//Cells");

                        // Every child of Cells has to be an element, because a comment node would
                        // make this cast throw.
                        foreach (XmlElement c in cells.ChildNodes)
                        {
                            double difCheck;
                            var attValue = c.GetAttribute("T");
                            // Cells whose T does not parse as a number, or parses as NaN, are left
                            // out of the stored data.
                            if (!double.TryParse(attValue, out difCheck))
                                continue; // Header is not double
                            if (double.IsNaN(difCheck))
                                continue; // Skip NaN in difference

                            // Each kept cell is written as a C element with T, V, X and Y in that
                            // order.
                            var newCell = newDoc.CreateElement("C");
                            float temp = c.GetAttributeFloat("T");
                            float vel = c.GetAttributeFloat("V");
                            string x = c.GetAttribute("X");
                            string y = c.GetAttribute("Y");
                            // T and V are parsed as floats, so they are rounded to two places,
                            // 3026.2886 becoming "3026.29". X and Y are strings, which ignore the
                            // format, so "-150.000015" is stored as read.
                            newCell.AddAttribute("T", temp.ToString("0.00", XMLExtensions.DoubleNumberFormat));
                            newCell.AddAttribute("V", vel.ToString("0.00", XMLExtensions.DoubleNumberFormat));
                            newCell.AddAttribute("X", string.Format("{0:0.00}", x));
                            newCell.AddAttribute("Y", string.Format("{0:0.00}", y));
                            newHead.AppendChild(newCell);
                        }

                        // The rebuilt document is stored as one text value per catalog row.
                        cmd.Parameters.AddWithValue("@CellData", newDoc.OuterXml);
                        // One row is inserted per file, holding the whole rebuilt document as
                        // CellData.
                        cmd.ExecuteNonQuery();
                    }
                    else
                        throw new ApplicationException("Missing PartNo for : " + fileName);

                    // The progress bar moves only after a file has been stored, so it shows how
                    // many files are done.
                    progress.Value++;
                }

                // Not reached when a file throws, so the progress bar then stays visible and the
                // status stays on "Importing cells".
                progress.Visible = false;
                lblStatus.Text = "Ready";
            }
        }

        /// <summary>
        /// Reads every catalog row into a DataTable. The connection closes at the end of the using
        /// block, and the filled table is still returned.
        /// </summary>
        private DataTable GetAllHighTempSolutionsFromCatalog()
        {
            string dataSource = "Data Source = " + Common.HighTempCatalogFileSpec() + "; Provider=System.Data.SQLite";

            // The same attribute reset as in the importer, again on the file at CatalogFileSpec.
            var fi = new System.IO.FileInfo(Common.CatalogFileSpec());
            fi.Attributes = System.IO.FileAttributes.Normal;
            DataTable dt = new DataTable();
            using (System.Data.SQLite.SQLiteConnection con = new System.Data.SQLite.SQLiteConnection(dataSource))
            {
                con.Open();

                var sel = new System.Data.SQLite.SQLiteCommand("select * from HighTempCells", con);

                System.Data.SQLite.SQLiteDataAdapter adapter = new System.Data.SQLite.SQLiteDataAdapter(sel);
                adapter.Fill(dt);
            }
            return dt;
        }

        /// <summary>
        /// Writes each catalog row's CellData to its own file in the high-temperature solutions
        /// folder.
        /// </summary>
        private void cmdExportHighTempSolutions_Click(object sender, EventArgs e)
        {
            var dt = GetAllHighTempSolutionsFromCatalog();
            foreach (DataRow r in dt.Rows)
            {
                var doc = new XmlDocument();
                // LoadXml parses the stored text. A row whose CellData is not well-formed XML
                // throws here and stops the rest of the export.
                doc.LoadXml(r.GetString("CellData", ""));
                // The name is the folder followed by PartNo.TempAir.TempPiece.hts, for example
                // "PartNo.50.100.hts". The folder is concatenated directly, so it must end with a
                // separator. Rows that trim to the same three values overwrite each other's file.
                doc.Save(string.Format(@"{0}{1}.{2}.{3}.hts", Common.HighTempSolutionsFolder(),
                    r.GetString("PartNo", "").Trim(), r.GetString("TempAir", "").Trim(), r.GetString("TempPiece", "").Trim()));
            }
        }

        /// <summary>
        /// Exports the outline in the wedge's own frame, not in the back-bottom frame used for
        /// drawing.
        /// </summary>
        private void cmdExportWedgeGrid_Click(object sender, EventArgs e)
        {
            // This outline is a fresh one from the wedge. The outline field drawn by DrawWedge is
            // not used.
            var outline = Probe.Wedge.SideViewOutline(false);

            Matrix2 m = new Matrix2();
            // This shifts the outline so that its second point lies at x = 0. A point at x = 42.5
            // moves everything left by 42.5.
            m.Translate((float)-outline.Points[1].X, 0d, MatrixOrder.Append);
            outline.Transform(m);

            var saveFileDialog = new SaveFileDialog();
            // The suggested file name is the wedge part number with an .xml extension.
            saveFileDialog.FileName = Probe.Wedge.PartNumber + ".xml";
            saveFileDialog.DefaultExt = "Xml files (*.xml)|*.xml|All files (*.*)|*.*";
            if (saveFileDialog.ShowDialog() == DialogResult.OK)
                frmVisualWedgePicker.ExportWedgeGridXML(outline, Probe.Wedge.PartNumber, 1d, saveFileDialog.FileName);
        }

        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// The components container holds superTips, which was created with it, so disposing the
        /// container disposes the tooltip.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Besides layout, this wires the events: both temperature sliders raise
        /// TemperatureChanged, Calculate Correction calls cmdRenderProbeBeamsets_Click, Single
        /// Element calls cmdRenderBeamPath_Click, and All Elements calls
        /// cmdRenderAllElements_Click_1.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmHighTempWedge));
            this.split = new System.Windows.Forms.SplitContainer();
            this.groupBox3 = new SYTAREX.UI.Graphite.GroupBox();
            this.html = new SYTAREX.UI.HTML.HTMLBrowser();
            this.groupBox2 = new SYTAREX.UI.Graphite.GroupBox();
            this.valElement = new SYTAREX.UI.Graphite.SpinSlider();
            this.valAngle = new SYTAREX.UI.Graphite.SpinSlider();
            this.groupBox1 = new SYTAREX.UI.Graphite.GroupBox();
            this.label2 = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.colorCorrectedBeam = new SYTAREX.UI.Style.StyleColor();
            this.colorNormalBeam = new SYTAREX.UI.Style.StyleColor();
            this.palettePicker1 = new TelmeTra.Palette.PalettePicker();
            this.valTempPiece = new SYTAREX.UI.Graphite.SpinSlider();
            this.valTempAir = new SYTAREX.UI.Graphite.SpinSlider();
            this.drawing = new MiraRa.RenderSurface();
            this.helpProvider = new System.Windows.Forms.HelpProvider();
            this.toolbar = new SYTAREX.UI.Plastic.PlasticToolStrip();
            this.cmdToolZoomOut = new System.Windows.Forms.ToolStripButton();
            this.cmdToolZoomIn = new System.Windows.Forms.ToolStripButton();
            this.cmdToolWindow = new System.Windows.Forms.ToolStripButton();
            this.cmdToolZoomFit = new System.Windows.Forms.ToolStripButton();
            this.cmdToolPan = new System.Windows.Forms.ToolStripButton();
            this.cmdAdminTools = new System.Windows.Forms.ToolStripDropDownButton();
            this.cmdExportHighTempSolutions = new System.Windows.Forms.ToolStripMenuItem();
            this.cmdExportWedgeGrid = new System.Windows.Forms.ToolStripMenuItem();
            this.importHighTempDataToCatalogToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.cmrCalculateCorrection = new System.Windows.Forms.ToolStripButton();
            this.toolStripLabel2 = new System.Windows.Forms.ToolStripLabel();
            this.cmdRenderSingleElement = new System.Windows.Forms.ToolStripButton();
            this.cmdRenderTransducerBounds = new System.Windows.Forms.ToolStripButton();
            this.cmdRenderAllElements = new System.Windows.Forms.ToolStripButton();
            this.cmrRenderProbeBeamsets = new System.Windows.Forms.ToolStripButton();
            this.cmdAddDrawingSet = new System.Windows.Forms.ToolStripButton();
            this.plasticStatusStrip1 = new SYTAREX.UI.Plastic.PlasticStatusStrip();
            this.progress2 = new System.Windows.Forms.ToolStripProgressBar();
            this.lblOperation = new System.Windows.Forms.ToolStripStatusLabel();
            this.progress = new System.Windows.Forms.ToolStripProgressBar();
            this.lblStatus = new System.Windows.Forms.ToolStripStatusLabel();
            this.superTips = new SYTAREX.UI.Popups.SuperTooltip(this.components);
            ((System.ComponentModel.ISupportInitialize)(this.split)).BeginInit();
            this.split.Panel1.SuspendLayout();
            this.split.Panel2.SuspendLayout();
            this.split.SuspendLayout();
            this.groupBox3.SuspendLayout();
            this.groupBox2.SuspendLayout();
            this.groupBox1.SuspendLayout();
            this.toolbar.SuspendLayout();
            this.plasticStatusStrip1.SuspendLayout();
            this.SuspendLayout();
            // 
            // split
            // 
            this.split.BackColor = System.Drawing.Color.DarkGray;
            this.split.Dock = System.Windows.Forms.DockStyle.Fill;
            this.split.FixedPanel = System.Windows.Forms.FixedPanel.Panel1;
            this.split.Location = new System.Drawing.Point(0, 30);
            this.split.Name = "split";
            // 
            // split.Panel1
            // 
            this.split.Panel1.BackColor = System.Drawing.Color.WhiteSmoke;
            this.split.Panel1.Controls.Add(this.groupBox3);
            this.split.Panel1.Controls.Add(this.groupBox2);
            this.split.Panel1.Controls.Add(this.groupBox1);
            this.superTips.SetToolTipImage(this.split.Panel1, null);
            // 
            // split.Panel2
            // 
            this.split.Panel2.Controls.Add(this.drawing);
            this.superTips.SetToolTipImage(this.split.Panel2, null);
            this.split.Size = new System.Drawing.Size(1232, 585);
            this.split.SplitterDistance = 300;
            this.split.TabIndex = 0;
            this.superTips.SetToolTipImage(this.split, null);
            // 
            // groupBox3
            // 
            this.groupBox3.BackColor = System.Drawing.Color.WhiteSmoke;
            this.groupBox3.BarHeight = 29;
            this.groupBox3.Caption = "$1824 Summary";
            this.groupBox3.ClientColor = System.Drawing.SystemColors.Control;
            this.groupBox3.Collapsed = false;
            this.groupBox3.Controls.Add(this.html);
            this.groupBox3.Dock = System.Windows.Forms.DockStyle.Fill;
            this.groupBox3.DrawOptions = SYTAREX.UI.Graphite.GroupBox.DrawFlags.DrawTopBorder | SYTAREX.UI.Graphite.GroupBox.DrawFlags.Caption;
            this.groupBox3.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.groupBox3.Glyph = null;
            this.groupBox3.Location = new System.Drawing.Point(0, 213);
            this.groupBox3.Name = "groupBox3";
            this.groupBox3.Padding = new System.Windows.Forms.Padding(2, 22, 1, 0);
            this.groupBox3.Size = new System.Drawing.Size(300, 372);
            this.groupBox3.Style = SYTAREX.UI.Graphite.GroupBoxStyles.Header;
            this.groupBox3.TabIndex = 2;
            this.superTips.SetToolTipImage(this.groupBox3, null);
            // 
            // html
            // 
            this.html.DateFormat = "yyyy.MM.dd";
            this.html.Dock = System.Windows.Forms.DockStyle.Fill;
            this.html.HTMLPath = "";
            this.html.Location = new System.Drawing.Point(2, 22);
            this.html.MailBody = "";
            this.html.MailTo = "";
            this.html.MailToCc = "";
            this.html.Name = "html";
            this.html.ShowToolbar = false;
            this.html.Size = new System.Drawing.Size(297, 350);
            this.html.TabIndex = 0;
            this.superTips.SetToolTipImage(this.html, null);
            // 
            // groupBox2
            // 
            this.groupBox2.BackColor = System.Drawing.Color.WhiteSmoke;
            this.groupBox2.BarHeight = 29;
            this.groupBox2.Caption = "$1827 Reference Beam";
            this.groupBox2.ClientColor = System.Drawing.SystemColors.Control;
            this.groupBox2.Collapsed = false;
            this.groupBox2.Controls.Add(this.valElement);
            this.groupBox2.Controls.Add(this.valAngle);
            this.groupBox2.Dock = System.Windows.Forms.DockStyle.Top;
            this.groupBox2.DrawOptions = SYTAREX.UI.Graphite.GroupBox.DrawFlags.DrawTopBorder | SYTAREX.UI.Graphite.GroupBox.DrawFlags.Caption;
            this.groupBox2.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.groupBox2.Glyph = null;
            this.groupBox2.Location = new System.Drawing.Point(0, 148);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Padding = new System.Windows.Forms.Padding(2, 22, 1, 0);
            this.groupBox2.Size = new System.Drawing.Size(300, 65);
            this.groupBox2.Style = SYTAREX.UI.Graphite.GroupBoxStyles.Header;
            this.groupBox2.TabIndex = 1;
            this.superTips.SetToolTipImage(this.groupBox2, null);
            // 
            // valElement
            // 
            this.valElement.AllowMouseScrollWheel = true;
            this.valElement.CaptionAlignment = SYTAREX.UI.CaptionAlignments.Left;
            this.valElement.CaptionWidth = 70;
            this.valElement.DisplayMode = SYTAREX.UI.Graphite.SpinSlider.SpinSliderDisplayModes.Slider;
            this.valElement.FillVisible = true;
            this.valElement.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.valElement.Format = "0.0";
            this.valElement.Image = null;
            this.valElement.HardMax = 1E+07F;
            this.valElement.HardMin = -1E+07F;
            this.valElement.HideDisabledText = false;
            this.valElement.Increment = 0.5F;
            this.valElement.Key = null;
            this.valElement.Location = new System.Drawing.Point(5, 24);
            this.valElement.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.valElement.Max = 255F;
            this.valElement.MaximumSize = new System.Drawing.Size(500, 15);
            this.valElement.Min = 1F;
            this.valElement.MinimumSize = new System.Drawing.Size(30, 15);
            this.valElement.Name = "valElement";
            this.valElement.OverrideMax = false;
            this.valElement.ScaleValue = 1F;
            this.valElement.ShowDisabledValue = true;
            this.valElement.Size = new System.Drawing.Size(291, 15);
            this.valElement.TabIndex = 7;
            this.valElement.Text = "$1825 Element";
            this.valElement.TicSpace = 0F;
            this.superTips.SetToolTip(this.valElement, "$1828 Element");
            this.superTips.SetToolTipImage(this.valElement, null);
            this.valElement.UnitLabel = "";
            this.valElement.UnitMode = SYTAREX.UI.UnitModes.Count;
            this.valElement.UnitSystem = SYTAREX.Services.UnitsSystems.Metric;
            this.valElement.UnitWidth = 30;
            this.valElement.Value = 1F;
            this.valElement.ValueCM = 0.1F;
            this.valElement.ValueDM = 0.01F;
            this.valElement.ValueFT = 0.00328084F;
            this.valElement.ValueIN = 0.0393701F;
            this.valElement.ValueM = 0.001F;
            this.valElement.ValueMM = 1F;
            // 
            // valAngle
            // 
            this.valAngle.AllowMouseScrollWheel = true;
            this.valAngle.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.valAngle.CaptionAlignment = SYTAREX.UI.CaptionAlignments.Left;
            this.valAngle.CaptionWidth = 70;
            this.valAngle.DisplayMode = SYTAREX.UI.Graphite.SpinSlider.SpinSliderDisplayModes.Slider;
            this.valAngle.FillVisible = true;
            this.valAngle.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.valAngle.Format = "0.00";
            this.valAngle.Image = null;
            this.valAngle.HardMax = 1E+07F;
            this.valAngle.HardMin = -1E+07F;
            this.valAngle.HideDisabledText = false;
            this.valAngle.Increment = 1F;
            this.valAngle.Key = null;
            this.valAngle.Location = new System.Drawing.Point(5, 43);
            this.valAngle.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.valAngle.Max = 72F;
            this.valAngle.MaximumSize = new System.Drawing.Size(500, 15);
            this.valAngle.Min = -72F;
            this.valAngle.MinimumSize = new System.Drawing.Size(30, 15);
            this.valAngle.Name = "valAngle";
            this.valAngle.OverrideMax = false;
            this.valAngle.ScaleValue = 0F;
            this.valAngle.ShowDisabledValue = true;
            this.valAngle.Size = new System.Drawing.Size(291, 15);
            this.valAngle.TabIndex = 6;
            this.valAngle.Text = "$1826 Angle";
            this.valAngle.TicSpace = 0F;
            this.superTips.SetToolTip(this.valAngle, "$1829 Angle");
            this.superTips.SetToolTipImage(this.valAngle, null);
            this.valAngle.UnitLabel = "°";
            this.valAngle.UnitMode = SYTAREX.UI.UnitModes.Angle;
            this.valAngle.UnitSystem = SYTAREX.Services.UnitsSystems.Metric;
            this.valAngle.UnitWidth = 30;
            this.valAngle.Value = 0F;
            this.valAngle.ValueCM = 0F;
            this.valAngle.ValueDM = 0F;
            this.valAngle.ValueFT = 0F;
            this.valAngle.ValueIN = 0F;
            this.valAngle.ValueM = 0F;
            this.valAngle.ValueMM = 0F;
            // 
            // groupBox1
            // 
            this.groupBox1.BackColor = System.Drawing.Color.WhiteSmoke;
            this.groupBox1.BarHeight = 29;
            this.groupBox1.Caption = "$1823 Temperature";
            this.groupBox1.ClientColor = System.Drawing.SystemColors.Control;
            this.groupBox1.Collapsed = false;
            this.groupBox1.Controls.Add(this.label2);
            this.groupBox1.Controls.Add(this.label1);
            this.groupBox1.Controls.Add(this.colorCorrectedBeam);
            this.groupBox1.Controls.Add(this.colorNormalBeam);
            this.groupBox1.Controls.Add(this.palettePicker1);
            this.groupBox1.Controls.Add(this.valTempPiece);
            this.groupBox1.Controls.Add(this.valTempAir);
            this.groupBox1.Dock = System.Windows.Forms.DockStyle.Top;
            this.groupBox1.DrawOptions = SYTAREX.UI.Graphite.GroupBox.DrawFlags.DrawBottomBorder | SYTAREX.UI.Graphite.GroupBox.DrawFlags.Caption;
            this.groupBox1.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.groupBox1.Glyph = null;
            this.groupBox1.Location = new System.Drawing.Point(0, 0);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Padding = new System.Windows.Forms.Padding(2, 22, 1, 0);
            this.groupBox1.Size = new System.Drawing.Size(300, 148);
            this.groupBox1.Style = SYTAREX.UI.Graphite.GroupBoxStyles.Header;
            this.groupBox1.TabIndex = 0;
            this.superTips.SetToolTipImage(this.groupBox1, null);
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label2.Location = new System.Drawing.Point(71, 125);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(163, 14);
            this.label2.TabIndex = 9;
            this.label2.Text = "$1818 Corrected Beam Path";
            this.superTips.SetToolTipImage(this.label2, null);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label1.Location = new System.Drawing.Point(71, 103);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(146, 14);
            this.label1.TabIndex = 9;
            this.label1.Text = "$1817 Normal Beam Path";
            this.superTips.SetToolTipImage(this.label1, null);
            // 
            // colorCorrectedBeam
            // 
            this.colorCorrectedBeam.Color = System.Drawing.Color.Chartreuse;
            this.colorCorrectedBeam.Glyph = null;
            this.colorCorrectedBeam.Location = new System.Drawing.Point(5, 123);
            this.colorCorrectedBeam.MaximumSize = new System.Drawing.Size(200, 16);
            this.colorCorrectedBeam.MinimumSize = new System.Drawing.Size(18, 16);
            this.colorCorrectedBeam.Name = "colorCorrectedBeam";
            this.colorCorrectedBeam.PreviewStyle = SYTAREX.UI.Style.StyleColor.ColorPreviewStyles.Swatch;
            this.colorCorrectedBeam.ShowAlpha = false;
            this.colorCorrectedBeam.ShowNone = false;
            this.colorCorrectedBeam.Size = new System.Drawing.Size(60, 16);
            this.colorCorrectedBeam.TabIndex = 8;
            this.colorCorrectedBeam.Text = "styleColor1";
            this.superTips.SetToolTipImage(this.colorCorrectedBeam, null);
            this.colorCorrectedBeam.Changed += new System.EventHandler(this.colorCorrectedBeam_Changed);
            // 
            // colorNormalBeam
            // 
            this.colorNormalBeam.Color = System.Drawing.Color.Green;
            this.colorNormalBeam.Glyph = null;
            this.colorNormalBeam.Location = new System.Drawing.Point(5, 101);
            this.colorNormalBeam.MaximumSize = new System.Drawing.Size(200, 16);
            this.colorNormalBeam.MinimumSize = new System.Drawing.Size(18, 16);
            this.colorNormalBeam.Name = "colorNormalBeam";
            this.colorNormalBeam.PreviewStyle = SYTAREX.UI.Style.StyleColor.ColorPreviewStyles.Swatch;
            this.colorNormalBeam.ShowAlpha = false;
            this.colorNormalBeam.ShowNone = false;
            this.colorNormalBeam.Size = new System.Drawing.Size(60, 16);
            this.colorNormalBeam.TabIndex = 8;
            this.colorNormalBeam.Text = "styleColor1";
            this.superTips.SetToolTipImage(this.colorNormalBeam, null);
            this.colorNormalBeam.Changed += new System.EventHandler(this.colorNormalBeam_Changed);
            // 
            // palettePicker1
            // 
            this.palettePicker1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.palettePicker1.BackColor = System.Drawing.SystemColors.Window;
            this.palettePicker1.Cursor = System.Windows.Forms.Cursors.Arrow;
            this.palettePicker1.Location = new System.Drawing.Point(5, 69);
            this.palettePicker1.MaximumSize = new System.Drawing.Size(2000, 21);
            this.palettePicker1.MinimumSize = new System.Drawing.Size(21, 21);
            this.palettePicker1.Name = "palettePicker1";
            this.palettePicker1.Palette = TelmeTra.StandardPalettes.Thermal1;
            this.palettePicker1.SelectedItem = null;
            this.palettePicker1.SelectedKey = "";
            this.palettePicker1.ShowScrollBar = false;
            this.palettePicker1.Size = new System.Drawing.Size(291, 21);
            this.palettePicker1.TabIndex = 7;
            this.superTips.SetToolTipImage(this.palettePicker1, null);
            this.palettePicker1.Changed += this.palettePicker1_Changed;
            // 
            // valTempPiece
            // 
            this.valTempPiece.AllowMouseScrollWheel = true;
            this.valTempPiece.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.valTempPiece.CaptionAlignment = SYTAREX.UI.CaptionAlignments.Left;
            this.valTempPiece.CaptionWidth = 80;
            this.valTempPiece.DisplayMode = SYTAREX.UI.Graphite.SpinSlider.SpinSliderDisplayModes.Slider;
            this.valTempPiece.FillVisible = true;
            this.valTempPiece.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.valTempPiece.Format = "0.0";
            this.valTempPiece.Image = null;
            this.valTempPiece.HardMax = 1E+07F;
            this.valTempPiece.HardMin = -1E+07F;
            this.valTempPiece.HideDisabledText = false;
            this.valTempPiece.Increment = 0.1F;
            this.valTempPiece.Key = null;
            this.valTempPiece.Location = new System.Drawing.Point(3, 42);
            this.valTempPiece.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.valTempPiece.Max = 350F;
            this.valTempPiece.MaximumSize = new System.Drawing.Size(500, 15);
            this.valTempPiece.Min = 50F;
            this.valTempPiece.MinimumSize = new System.Drawing.Size(30, 15);
            this.valTempPiece.Name = "valTempPiece";
            this.valTempPiece.OverrideMax = false;
            this.valTempPiece.ScaleValue = 100F;
            this.valTempPiece.ShowDisabledValue = true;
            this.valTempPiece.Size = new System.Drawing.Size(294, 15);
            this.valTempPiece.TabIndex = 6;
            this.valTempPiece.Text = "$1821 Piece";
            this.valTempPiece.TicSpace = 25F;
            this.superTips.SetToolTip(this.valTempPiece, "$1822 Piece Temperature");
            this.superTips.SetToolTipImage(this.valTempPiece, null);
            this.valTempPiece.UnitLabel = "°C";
            this.valTempPiece.UnitMode = SYTAREX.UI.UnitModes.Temperature;
            this.valTempPiece.UnitSystem = SYTAREX.Services.UnitsSystems.Metric;
            this.valTempPiece.UnitWidth = 35;
            this.valTempPiece.Value = 100F;
            this.valTempPiece.ValueCM = 10F;
            this.valTempPiece.ValueDM = 1F;
            this.valTempPiece.ValueFT = 0.328084F;
            this.valTempPiece.ValueIN = 3.93701F;
            this.valTempPiece.ValueM = 0.1F;
            this.valTempPiece.ValueMM = 100F;
            this.valTempPiece.Changed += new System.EventHandler(this.TemperatureChanged);
            // 
            // valTempAir
            // 
            this.valTempAir.AllowMouseScrollWheel = true;
            this.valTempAir.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.valTempAir.CaptionAlignment = SYTAREX.UI.CaptionAlignments.Left;
            this.valTempAir.CaptionWidth = 80;
            this.valTempAir.DisplayMode = SYTAREX.UI.Graphite.SpinSlider.SpinSliderDisplayModes.Slider;
            this.valTempAir.FillVisible = true;
            this.valTempAir.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.valTempAir.Format = "0.0";
            this.valTempAir.Image = null;
            this.valTempAir.HardMax = 1E+07F;
            this.valTempAir.HardMin = -1E+07F;
            this.valTempAir.HideDisabledText = false;
            this.valTempAir.Increment = 0.1F;
            this.valTempAir.Key = null;
            this.valTempAir.Location = new System.Drawing.Point(3, 23);
            this.valTempAir.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.valTempAir.Max = 55F;
            this.valTempAir.MaximumSize = new System.Drawing.Size(500, 15);
            this.valTempAir.Min = 25F;
            this.valTempAir.MinimumSize = new System.Drawing.Size(30, 15);
            this.valTempAir.Name = "valTempAir";
            this.valTempAir.OverrideMax = false;
            this.valTempAir.ScaleValue = 25F;
            this.valTempAir.ShowDisabledValue = true;
            this.valTempAir.Size = new System.Drawing.Size(294, 15);
            this.valTempAir.TabIndex = 6;
            this.valTempAir.Text = "$1819 Air";
            this.valTempAir.TicSpace = 5F;
            this.superTips.SetToolTip(this.valTempAir, "$1820 Air Temperature");
            this.superTips.SetToolTipImage(this.valTempAir, null);
            this.valTempAir.UnitLabel = "°C";
            this.valTempAir.UnitMode = SYTAREX.UI.UnitModes.Temperature;
            this.valTempAir.UnitSystem = SYTAREX.Services.UnitsSystems.Metric;
            this.valTempAir.UnitWidth = 35;
            this.valTempAir.Value = 25F;
            this.valTempAir.ValueCM = 2.5F;
            this.valTempAir.ValueDM = 0.25F;
            this.valTempAir.ValueFT = 0.08202101F;
            this.valTempAir.ValueIN = 0.9842525F;
            this.valTempAir.ValueM = 0.025F;
            this.valTempAir.ValueMM = 25F;
            this.valTempAir.Changed += new System.EventHandler(this.TemperatureChanged);
            // 
            // drawing
            // 
            this.drawing.BackColor = System.Drawing.Color.White;
            this.drawing.ConstrainAngle = false;
            this.drawing.ConstrainAngleTo = 0F;
            this.drawing.ConstrainDistance = false;
            this.drawing.ConstrainDistanceTo = 0D;
            this.drawing.CrosshairStyle = MiraRa.CrosshairStyles.Cross;
            this.drawing.CurrentTool = MiraRa.esgTools.None;
            this.drawing.Cursor = System.Windows.Forms.Cursors.Default;
            this.drawing.DefaultTool = MiraRa.esgTools.None;
            this.drawing.Dock = System.Windows.Forms.DockStyle.Fill;
            this.drawing.DoRenderOverride = false;
            this.drawing.DrawBorder = true;
            this.drawing.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.drawing.Location = new System.Drawing.Point(0, 0);
            this.drawing.MenuCommands = null;
            this.drawing.MenuGeometries = null;
            this.drawing.MouseWheelMode = MiraRa.MouseZoomModes.Standard;
            this.drawing.MouseWheelZoom = true;
            this.drawing.Name = "drawing";
            this.drawing.OrthoTolerance = 45F;
            this.drawing.RetainTool = false;
            this.drawing.ScaleMode = SYTAREX.Services.UnitsSystems.Metric;
            this.drawing.SelectionBox = true;
            this.drawing.ShowAlignmentMarker = false;
            this.drawing.ShowAnnotations = true;
            this.drawing.ShowAxisLabels = true;
            this.drawing.ShowCrossHair = false;
            this.drawing.ShowDynamicDimensions = false;
            this.drawing.ShowGrid = false;
            this.drawing.ShowGridAxis = false;
            this.drawing.ShowImages = true;
            this.drawing.ShowRulerMarkers = true;
            this.drawing.ShowRulers = true;
            this.drawing.ShowViewports = true;
            this.drawing.Size = new System.Drawing.Size(928, 585);
            this.drawing.SnapGrid = true;
            this.drawing.SnapMidPoint = false;
            this.drawing.SnapNearest = false;
            this.drawing.SnapOrtho = false;
            this.drawing.SnapPoint = false;
            this.drawing.TabIndex = 1;
            this.superTips.SetToolTipImage(this.drawing, null);
            // 
            // helpProvider
            // 
            this.helpProvider.HelpNamespace = "ZennoRia.chm";
            // 
            // toolbar
            // 
            this.toolbar.AutoSize = false;
            this.toolbar.ClickThrough = true;
            this.toolbar.Font = new System.Drawing.Font("Calibri", 10F);
            this.toolbar.GripMargin = new System.Windows.Forms.Padding(0, 0, 2, 0);
            this.toolbar.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
            this.toolbar.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.cmdToolZoomOut,
            this.cmdToolZoomIn,
            this.cmdToolWindow,
            this.cmdToolZoomFit,
            this.cmdToolPan,
            this.cmdAdminTools,
            this.cmrCalculateCorrection,
            this.toolStripLabel2,
            this.cmdRenderSingleElement,
            this.cmdRenderTransducerBounds,
            this.cmdRenderAllElements,
            this.cmrRenderProbeBeamsets,
            this.cmdAddDrawingSet});
            this.toolbar.Location = new System.Drawing.Point(0, 0);
            this.toolbar.Name = "toolbar";
            this.toolbar.OfficeRendererStyle = SYTAREX.UI.Plastic.OfficeRendererStyles.Office2007;
            this.toolbar.OverrideBackground = false;
            this.toolbar.Padding = new System.Windows.Forms.Padding(3, 3, 3, 2);
            this.toolbar.ShowButtonAlways = false;
            this.toolbar.ShowDropButtonAlways = false;
            this.toolbar.ShowItemToolTips = false;
            this.toolbar.Size = new System.Drawing.Size(1232, 30);
            this.toolbar.SuppressHighlighting = false;
            this.toolbar.TabIndex = 0;
            this.toolbar.Text = "plasticToolStrip1";
            this.superTips.SetToolTipImage(this.toolbar, null);
            // 
            // cmdToolZoomOut
            // 
            this.cmdToolZoomOut.Alignment = System.Windows.Forms.ToolStripItemAlignment.Right;
            this.cmdToolZoomOut.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.cmdToolZoomOut.Image = global::ZennoRia.Properties.Resources.ZoomOut;
            this.cmdToolZoomOut.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.cmdToolZoomOut.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.cmdToolZoomOut.Name = "cmdToolZoomOut";
            this.cmdToolZoomOut.Size = new System.Drawing.Size(23, 22);
            this.cmdToolZoomOut.Text = "cmdToolZoomOut";
            this.superTips.SetToolTip(this.cmdToolZoomOut, "$1049 Zoom Out (Mouse Scroll Wheel)");
            this.superTips.SetToolTipImage(this.cmdToolZoomOut, null);
            this.cmdToolZoomOut.Click += new System.EventHandler(this.cmdToolZoomOut_Click);
            // 
            // cmdToolZoomIn
            // 
            this.cmdToolZoomIn.Alignment = System.Windows.Forms.ToolStripItemAlignment.Right;
            this.cmdToolZoomIn.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.cmdToolZoomIn.Image = global::ZennoRia.Properties.Resources.ZoomIn;
            this.cmdToolZoomIn.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.cmdToolZoomIn.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.cmdToolZoomIn.Name = "cmdToolZoomIn";
            this.cmdToolZoomIn.Size = new System.Drawing.Size(23, 22);
            this.cmdToolZoomIn.Text = "cmdToolZoomIn";
            this.superTips.SetToolTip(this.cmdToolZoomIn, "$1048 Zoom In (Mouse Scroll Wheel)");
            this.superTips.SetToolTipImage(this.cmdToolZoomIn, null);
            this.cmdToolZoomIn.Click += new System.EventHandler(this.cmdToolZoomIn_Click);
            // 
            // cmdToolWindow
            // 
            this.cmdToolWindow.Alignment = System.Windows.Forms.ToolStripItemAlignment.Right;
            this.cmdToolWindow.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.cmdToolWindow.Image = global::ZennoRia.Properties.Resources.ZoomWindow;
            this.cmdToolWindow.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.cmdToolWindow.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.cmdToolWindow.Name = "cmdToolWindow";
            this.cmdToolWindow.Size = new System.Drawing.Size(23, 22);
            this.cmdToolWindow.Text = "toolStripButton12";
            this.superTips.SetToolTip(this.cmdToolWindow, "$1156 Zoom Window");
            this.superTips.SetToolTipImage(this.cmdToolWindow, null);
            this.cmdToolWindow.Click += new System.EventHandler(this.cmdToolWindow_Click);
            // 
            // cmdToolZoomFit
            // 
            this.cmdToolZoomFit.Alignment = System.Windows.Forms.ToolStripItemAlignment.Right;
            this.cmdToolZoomFit.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.cmdToolZoomFit.Image = global::ZennoRia.Properties.Resources.ZoomFit;
            this.cmdToolZoomFit.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.cmdToolZoomFit.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.cmdToolZoomFit.Name = "cmdToolZoomFit";
            this.cmdToolZoomFit.Size = new System.Drawing.Size(23, 22);
            this.cmdToolZoomFit.Text = "cmdToolZoomFit";
            this.superTips.SetToolTip(this.cmdToolZoomFit, "$1047 Zoom Fit");
            this.superTips.SetToolTipImage(this.cmdToolZoomFit, null);
            this.cmdToolZoomFit.Click += new System.EventHandler(this.cmdToolZoomFit_Click);
            // 
            // cmdToolPan
            // 
            this.cmdToolPan.Alignment = System.Windows.Forms.ToolStripItemAlignment.Right;
            this.cmdToolPan.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.cmdToolPan.Image = global::ZennoRia.Properties.Resources.ToolPan;
            this.cmdToolPan.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.cmdToolPan.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.cmdToolPan.Name = "cmdToolPan";
            this.cmdToolPan.Size = new System.Drawing.Size(23, 22);
            this.cmdToolPan.Text = "toolStripButton10";
            this.superTips.SetToolTip(this.cmdToolPan, "$1155 Pan Drawing");
            this.superTips.SetToolTipImage(this.cmdToolPan, null);
            this.cmdToolPan.Click += new System.EventHandler(this.cmdToolPan_Click);
            // 
            // cmdAdminTools
            // 
            this.cmdAdminTools.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.cmdAdminTools.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.cmdExportHighTempSolutions,
            this.cmdExportWedgeGrid,
            this.importHighTempDataToCatalogToolStripMenuItem});
            this.cmdAdminTools.Image = global::ZennoRia.Properties.Resources.ProbeMore;
            this.cmdAdminTools.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.cmdAdminTools.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.cmdAdminTools.Name = "cmdAdminTools";
            this.cmdAdminTools.Size = new System.Drawing.Size(29, 22);
            this.cmdAdminTools.Text = "toolStripDropDownButton1";
            this.superTips.SetToolTipImage(this.cmdAdminTools, null);
            // 
            // cmdExportHighTempSolutions
            // 
            this.cmdExportHighTempSolutions.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.cmdExportHighTempSolutions.Name = "cmdExportHighTempSolutions";
            this.cmdExportHighTempSolutions.Size = new System.Drawing.Size(268, 22);
            this.cmdExportHighTempSolutions.Text = "Export High Temp Solutions";
            this.superTips.SetToolTipImage(this.cmdExportHighTempSolutions, null);
            this.cmdExportHighTempSolutions.Click += new System.EventHandler(this.cmdExportHighTempSolutions_Click);
            // 
            // cmdExportWedgeGrid
            // 
            this.cmdExportWedgeGrid.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.cmdExportWedgeGrid.Name = "cmdExportWedgeGrid";
            this.cmdExportWedgeGrid.Size = new System.Drawing.Size(268, 22);
            this.cmdExportWedgeGrid.Text = "Export Wedge Grid";
            this.superTips.SetToolTipImage(this.cmdExportWedgeGrid, null);
            this.cmdExportWedgeGrid.Click += new System.EventHandler(this.cmdExportWedgeGrid_Click);
            // 
            // importHighTempDataToCatalogToolStripMenuItem
            // 
            this.importHighTempDataToCatalogToolStripMenuItem.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.importHighTempDataToCatalogToolStripMenuItem.Name = "importHighTempDataToCatalogToolStripMenuItem";
            this.importHighTempDataToCatalogToolStripMenuItem.Size = new System.Drawing.Size(268, 22);
            this.importHighTempDataToCatalogToolStripMenuItem.Text = "Import HighTemp Data To Catalog";
            this.superTips.SetToolTipImage(this.importHighTempDataToCatalogToolStripMenuItem, null);
            this.importHighTempDataToCatalogToolStripMenuItem.Click += new System.EventHandler(this.importHighTempDataToCatalogToolStripMenuItem_Click);
            // 
            // cmrCalculateCorrection
            // 
            this.cmrCalculateCorrection.Image = global::ZennoRia.Properties.Resources.Wedge3;
            this.cmrCalculateCorrection.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.cmrCalculateCorrection.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.cmrCalculateCorrection.Name = "cmrCalculateCorrection";
            this.cmrCalculateCorrection.Size = new System.Drawing.Size(180, 22);
            this.cmrCalculateCorrection.Text = "$1812 Calculate Correction";
            this.superTips.SetToolTip(this.cmrCalculateCorrection, "$1816 Calculate Correction");
            this.superTips.SetToolTipImage(this.cmrCalculateCorrection, null);
            this.cmrCalculateCorrection.Click += new System.EventHandler(this.cmdRenderProbeBeamsets_Click);
            // 
            // toolStripLabel2
            // 
            this.toolStripLabel2.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.toolStripLabel2.Name = "toolStripLabel2";
            this.toolStripLabel2.Size = new System.Drawing.Size(17, 22);
            this.toolStripLabel2.Text = "   ";
            this.superTips.SetToolTipImage(this.toolStripLabel2, null);
            // 
            // cmdRenderSingleElement
            // 
            this.cmdRenderSingleElement.Image = global::ZennoRia.Properties.Resources.beamSingle;
            this.cmdRenderSingleElement.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.cmdRenderSingleElement.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.cmdRenderSingleElement.Name = "cmdRenderSingleElement";
            this.cmdRenderSingleElement.Size = new System.Drawing.Size(149, 22);
            this.cmdRenderSingleElement.Tag = "";
            this.cmdRenderSingleElement.Text = "$1809 Single Element";
            this.superTips.SetToolTip(this.cmdRenderSingleElement, "$1813 Single Element");
            this.superTips.SetToolTipImage(this.cmdRenderSingleElement, null);
            this.cmdRenderSingleElement.Click += new System.EventHandler(this.cmdRenderBeamPath_Click);
            // 
            // cmdRenderTransducerBounds
            // 
            this.cmdRenderTransducerBounds.Image = global::ZennoRia.Properties.Resources.beamTransducerBounds;
            this.cmdRenderTransducerBounds.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.cmdRenderTransducerBounds.Name = "cmdRenderTransducerBounds";
            this.cmdRenderTransducerBounds.Size = new System.Drawing.Size(172, 22);
            this.cmdRenderTransducerBounds.Text = "$1810 Transducer Bounds";
            this.superTips.SetToolTip(this.cmdRenderTransducerBounds, "$1814 Transducer Bounds");
            this.superTips.SetToolTipImage(this.cmdRenderTransducerBounds, null);
            this.cmdRenderTransducerBounds.Click += new System.EventHandler(this.cmdRenderTransducerBounds_Click);
            // 
            // cmdRenderAllElements
            // 
            this.cmdRenderAllElements.Image = global::ZennoRia.Properties.Resources.beamLinear;
            this.cmdRenderAllElements.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.cmdRenderAllElements.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.cmdRenderAllElements.Name = "cmdRenderAllElements";
            this.cmdRenderAllElements.Size = new System.Drawing.Size(135, 22);
            this.cmdRenderAllElements.Text = "$1811 All Elements";
            this.superTips.SetToolTip(this.cmdRenderAllElements, "$1815 All Elements");
            this.superTips.SetToolTipImage(this.cmdRenderAllElements, null);
            this.cmdRenderAllElements.Click += new System.EventHandler(this.cmdRenderAllElements_Click_1);
            // 
            // cmrRenderProbeBeamsets
            // 
            this.cmrRenderProbeBeamsets.Image = global::ZennoRia.Properties.Resources.DimBeamExit;
            this.cmrRenderProbeBeamsets.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.cmrRenderProbeBeamsets.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.cmrRenderProbeBeamsets.Name = "cmrRenderProbeBeamsets";
            this.cmrRenderProbeBeamsets.Size = new System.Drawing.Size(157, 22);
            this.cmrRenderProbeBeamsets.Text = "$1830 Probe Beamsets";
            this.superTips.SetToolTip(this.cmrRenderProbeBeamsets, "$1831 Probe Beamsets");
            this.superTips.SetToolTipImage(this.cmrRenderProbeBeamsets, null);
            this.cmrRenderProbeBeamsets.Click += new System.EventHandler(this.cmrRenderProbeBeamsets_Click);
            // 
            // cmdAddDrawingSet
            // 
            this.cmdAddDrawingSet.Alignment = System.Windows.Forms.ToolStripItemAlignment.Right;
            this.cmdAddDrawingSet.Image = global::ZennoRia.Properties.Resources.DrawingAdd;
            this.cmdAddDrawingSet.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.cmdAddDrawingSet.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.cmdAddDrawingSet.Name = "cmdAddDrawingSet";
            this.cmdAddDrawingSet.Size = new System.Drawing.Size(156, 22);
            this.cmdAddDrawingSet.Text = "$1858 Add Drawingset";
            this.superTips.SetToolTipImage(this.cmdAddDrawingSet, null);
            this.cmdAddDrawingSet.Click += new System.EventHandler(this.cmdAddDrawingSet_Click);
            // 
            // plasticStatusStrip1
            // 
            this.plasticStatusStrip1.Font = new System.Drawing.Font("Calibri", 10F, System.Drawing.FontStyle.Bold);
            this.plasticStatusStrip1.GripMargin = new System.Windows.Forms.Padding(0, 0, 2, 0);
            this.plasticStatusStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.progress2,
            this.lblOperation,
            this.progress,
            this.lblStatus});
            this.plasticStatusStrip1.Location = new System.Drawing.Point(0, 615);
            this.plasticStatusStrip1.Name = "plasticStatusStrip1";
            this.plasticStatusStrip1.OfficeRendererStyle = SYTAREX.UI.Plastic.OfficeRendererStyles.Office2007;
            this.plasticStatusStrip1.Padding = new System.Windows.Forms.Padding(3, 3, 3, 2);
            this.plasticStatusStrip1.ShowButtonAlways = false;
            this.plasticStatusStrip1.ShowDropButtonAlways = false;
            this.plasticStatusStrip1.Size = new System.Drawing.Size(1232, 27);
            this.plasticStatusStrip1.TabIndex = 1;
            this.plasticStatusStrip1.Text = "plasticStatusStrip1";
            this.superTips.SetToolTipImage(this.plasticStatusStrip1, null);
            // 
            // progress2
            // 
            this.progress2.Name = "progress2";
            this.progress2.Size = new System.Drawing.Size(100, 16);
            this.superTips.SetToolTipImage(this.progress2, null);
            this.progress2.Visible = false;
            // 
            // lblOperation
            // 
            this.lblOperation.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.lblOperation.Image = global::ZennoRia.Properties.Resources.beamLinear;
            this.lblOperation.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.lblOperation.Name = "lblOperation";
            this.lblOperation.Size = new System.Drawing.Size(16, 17);
            this.lblOperation.Text = "toolStripStatusLabel1";
            this.superTips.SetToolTipImage(this.lblOperation, null);
            this.lblOperation.Visible = false;
            // 
            // progress
            // 
            this.progress.Alignment = System.Windows.Forms.ToolStripItemAlignment.Right;
            this.progress.Name = "progress";
            this.progress.Size = new System.Drawing.Size(200, 16);
            this.superTips.SetToolTipImage(this.progress, null);
            this.progress.Visible = false;
            // 
            // lblStatus
            // 
            this.lblStatus.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.lblStatus.Name = "lblStatus";
            this.lblStatus.Size = new System.Drawing.Size(83, 17);
            this.lblStatus.Text = "$2098 Ready";
            this.superTips.SetToolTipImage(this.lblStatus, null);
            // 
            // superTips
            // 
            this.superTips.InitialDelay = 1000;
            this.superTips.ShowDelay = 10000;
            // 
            // frmHighTempWedge
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.ClientSize = new System.Drawing.Size(1232, 642);
            this.Controls.Add(this.split);
            this.Controls.Add(this.toolbar);
            this.Controls.Add(this.plasticStatusStrip1);
            this.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.HelpButton = true;
            this.helpProvider.SetHelpKeyword(this, "ZennoRia_HighTemp.htm");
            this.helpProvider.SetHelpNavigator(this, System.Windows.Forms.HelpNavigator.Topic);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmHighTempWedge";
            this.helpProvider.SetShowHelp(this, true);
            this.Text = "$2095 High Temperature Wedge";
            this.superTips.SetToolTipImage(this, null);
            this.HelpButtonClicked += new System.ComponentModel.CancelEventHandler(this.frmHighTempWedge_HelpButtonClicked);
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.frmHighTempWedge_FormClosing);
            this.Load += new System.EventHandler(this.frmHighTempWedge_Load);
            this.split.Panel1.ResumeLayout(false);
            this.split.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.split)).EndInit();
            this.split.ResumeLayout(false);
            this.groupBox3.ResumeLayout(false);
            this.groupBox2.ResumeLayout(false);
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.toolbar.ResumeLayout(false);
            this.toolbar.PerformLayout();
            this.plasticStatusStrip1.ResumeLayout(false);
            this.plasticStatusStrip1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private System.Windows.Forms.SplitContainer split;
        private SYTAREX.UI.Graphite.GroupBox groupBox1;
        private SYTAREX.UI.Plastic.PlasticToolStrip toolbar;
        private System.Windows.Forms.ToolStripButton cmdToolZoomOut;
        private System.Windows.Forms.ToolStripButton cmdToolZoomIn;
        private System.Windows.Forms.ToolStripButton cmdToolWindow;
        private System.Windows.Forms.ToolStripButton cmdToolZoomFit;
        private System.Windows.Forms.ToolStripButton cmdToolPan;
        /// <summary>
        /// The 50 to 350 range set in the designer is replaced by LoadParameters with the piece
        /// temperatures found in the catalog.
        /// </summary>
        private SYTAREX.UI.Graphite.SpinSlider valTempPiece;
        /// <summary>
        /// Keeps the 25 to 55 range from the designer, because no code changes it.
        /// </summary>
        private SYTAREX.UI.Graphite.SpinSlider valTempAir;
        /// <summary>
        /// Ranges from -72 to 72 in steps of 1. Every element-based trace reads its angle from
        /// here.
        /// </summary>
        private SYTAREX.UI.Graphite.SpinSlider valAngle;
        /// <summary>
        /// The surface that all three layers are added to. Zoom, pan and refresh all act on it.
        /// </summary>
        private MiraRa.RenderSurface drawing;
        private SYTAREX.UI.Graphite.GroupBox groupBox2;
        private SYTAREX.UI.Popups.SuperTooltip superTips;
        private SYTAREX.UI.Plastic.PlasticStatusStrip plasticStatusStrip1;
        private System.Windows.Forms.ToolStripStatusLabel lblStatus;
        /// <summary>
        /// Shared by tracing and importing. Both set Maximum from their item count and hide the bar
        /// when they finish.
        /// </summary>
        private System.Windows.Forms.ToolStripProgressBar progress;
        private System.Windows.Forms.ToolStripLabel toolStripLabel2;
        private TelmeTra.Palette.PalettePicker palettePicker1;
        /// <summary>
        /// Its Max is reset by the Probe setter to the transducer's element count, and it steps by
        /// 0.5.
        /// </summary>
        private SYTAREX.UI.Graphite.SpinSlider valElement;
        private System.Windows.Forms.ToolStripButton cmdAddDrawingSet;
        private SYTAREX.UI.Graphite.GroupBox groupBox3;
        /// <summary>
        /// The HTML Summary panel that RunBatchTrace writes its report into.
        /// </summary>
        private SYTAREX.UI.HTML.HTMLBrowser html;
        private System.Windows.Forms.ToolStripProgressBar progress2;
        private System.Windows.Forms.ToolStripStatusLabel lblOperation;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label label1;
        /// <summary>
        /// Colour of the traced beams. Changing it recolours every graphic tagged CORRECTED_BEAM.
        /// </summary>
        private SYTAREX.UI.Style.StyleColor colorCorrectedBeam;
        /// <summary>
        /// Colour of the straight beams. Changing it recolours every graphic tagged NORMAL_BEAM.
        /// </summary>
        private SYTAREX.UI.Style.StyleColor colorNormalBeam;
        private System.Windows.Forms.ToolStripButton cmdRenderSingleElement;
        private System.Windows.Forms.ToolStripButton cmdRenderTransducerBounds;
        private System.Windows.Forms.ToolStripButton cmrRenderProbeBeamsets;
        /// <summary>
        /// Enabled by the Probe setter only when the wedge has a high-temperature object, like the
        /// other trace buttons.
        /// </summary>
        private System.Windows.Forms.ToolStripButton cmrCalculateCorrection;
        protected System.Windows.Forms.HelpProvider helpProvider;
        private System.Windows.Forms.ToolStripButton cmdRenderAllElements;
        /// <summary>
        /// Shown only while a debugger is attached. It holds the catalog export, wedge grid export
        /// and import commands.
        /// </summary>
        private System.Windows.Forms.ToolStripDropDownButton cmdAdminTools;
        private System.Windows.Forms.ToolStripMenuItem cmdExportHighTempSolutions;
        private System.Windows.Forms.ToolStripMenuItem cmdExportWedgeGrid;
        private System.Windows.Forms.ToolStripMenuItem importHighTempDataToCatalogToolStripMenuItem;
    }
}
