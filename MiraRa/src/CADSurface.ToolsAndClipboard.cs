/*
 * Forwards the CAD control's toolbar, menu, keyboard and command-line actions to the wrapped
 * surface object, which does the drawing, zooming, exporting and clipboard work, and turns the
 * results back into UI state. Most editing handlers change the selection through surface and then
 * call RaiseGeometriesChanged, RefreshDrawing and often UpdateToolbarState, so listeners, the
 * picture and the toolbar follow the edit. The position, size and construction-helper text boxes
 * evaluate typed values into world units and then move, scale or constrain the current selection.
 * The surface reports constraint changes back into those same boxes. Command-line input goes first
 * to CLICommandEntered subscribers and reaches the active tool only when none of them marks it
 * handled.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using devDept.Eyeshot;
using devDept.Graphics;
using System.IO;
using MiraRa.Tools;
using System.Drawing.Imaging;
using SYTAREX;
using SYTAREX.UI;
using SYTAREX.UI.Services;
using MathUtils;
using System.Text.RegularExpressions;
using System.Windows.Forms.VisualStyles;
using System.Linq;
using System.Drawing;
using SYTAREX.Services;

namespace MiraRa
{
    public partial class CADSurface : UserControl, IFormatReadout
    {
        #region Event Handlers
        private void drawPiecePolyline_Click(object sender, EventArgs e)
        {
            surface.DrawPiecePolyline();
        }

        private void drawPieceRectangle_Click(object sender, EventArgs e)
        {
        }

        private void drawPieceEllipse_Click(object sender, EventArgs e)
        {
            surface.DrawPieceEllipse();
        }

        private void drawPiecePolygon_Click(object sender, EventArgs e)
        {
            surface.DrawPiecePolygon();
            // Called after the tool starts, so whatever toolbar state it computes sees the polygon
            // tool as the active one.
            UpdateToolbarState();
        }

        private void drawLine_Click(object sender, EventArgs e)
        {
            surface.DrawLine();
            UpdateToolbarState();
        }

        private void drawArc_Click(object sender, EventArgs e)
        {
            surface.DrawArc();
        }

        private void drawPolyline_Click(object sender, EventArgs e)
        {
            surface.DrawPolyline();
        }

        private void drawRectangle_Click(object sender, EventArgs e)
        {
            surface.DrawRectangle();
        }

        private void drawEllipse_Click(object sender, EventArgs e)
        {
            surface.DrawEllipse();
        }

        private void drawPolygon_Click(object sender, EventArgs e)
        {
            surface.DrawPolygon();
        }

        private void drawText_Click(object sender, EventArgs e)
        {
            surface.DrawText();
        }

        private void drawSymbol_Click(object sender, EventArgs e)
        {
            surface.DrawSymbol();
        }

        private void drawImage_Click(object sender, EventArgs e)
        {
            surface.DrawImage();
        }

        private void drawDimLinear_Click(object sender, EventArgs e)
        {
            surface.DrawDimLinear();
        }

        private void mnuDimCallOut_Click(object sender, EventArgs e)
        {
            surface.DrawDimCallOut();
        }

        private void cmdDrawArcDim_Click(object sender, EventArgs e)
        {
            surface.DrawDimArc();
        }

        private void drawDimAngle_Click(object sender, EventArgs e)
        {
            surface.DrawDimAngle();
        }

        private void drawDimPoly_Click(object sender, EventArgs e)
        {
            surface.DrawDimPoly();
        }

        private void cmdToolArrow_Click(object sender, EventArgs e)
        {
            StartToolArrow();
        }

        /// <summary>
        /// Uses the FormatDimension delegate when one is assigned, passing this control and the raw
        /// measurement. Otherwise the format string is "0.00", then the ExtraDecimalPointStringHash
        /// localization text, then a literal " mm". For example, 12.345 becomes 12.35 mm when that
        /// text adds no further digits.
        /// </summary>
        internal string GetDimensionFormat(float Measurement)
        {
            if (FormatDimension != null)
                return FormatDimension(this, Measurement);
            else
                return Measurement.ToString("0.00" + StaticLocalization.ExtraDecimalPointStringHash + " mm");
        }

        /// <summary>
        /// Works like GetDimensionFormat, but the delegate also receives the two velocities, which
        /// default to -1 when the caller gives none. The fallback path formats only Length and
        /// ignores both velocities.
        /// </summary>
        internal string GetPolyDimensionFormat(double Length, float VelocityShear = -1.0F, float VelocityLong = -1.0F)
        {
            if (FormatPolyDimension != null)
                return FormatPolyDimension(this, Length, VelocityShear, VelocityLong);
            else
                return Length.ToString("0.00" + StaticLocalization.ExtraDecimalPointStringHash + " mm");
        }

        public void ZoomFit(FitAlignment Alignment = FitAlignment.Center)
        {
            surface.ZoomFit(Alignment);
        }

        public void Zoom(float Factor)
        {
            surface.Zoom(Factor);
        }

        public void Zoom(float Factor, esgPoint Center)
        {
            surface.Zoom(Factor, Center);
        }

        public void ZoomIn(float Factor = 2.0F)
        {
            surface.ZoomIn(Factor);
        }


        public void ZoomOut(float Factor = 2.0F)
        {
            surface.Zoom(Factor);
        }

        /// <summary>
        /// Reads and writes the view centre of RenderSurface directly, with no refresh call made
        /// here.
        /// </summary>
        public esgPoint Center
        {
            get
            {
                return RenderSurface.Center;
            }

            set
            {
                RenderSurface.Center = value;
            }
        }


        public bool EditGeometryMenu
        {
            get
            {
                return _blnEditGeometryMenu;
            }
            set
            {
                _blnEditGeometryMenu = value;
            }
        }

        /// <summary>
        /// Every assignment re-runs InitFeatures, even when the new value equals the old one.
        /// </summary>
        public bool ShowNextGenFeatures
        {
            get
            {
                return _showNextGenFeatures;
            }

            set
            {
                _showNextGenFeatures = value;
                InitFeatures();
            }
        }

        void InitFeatures()
        {
        }

        #endregion

        #region Event handlers

        private void cmdZoomFit_Click(object sender, EventArgs e)
        {
            ZoomFit();
        }
        #endregion

        #region File operations
        /// <summary>
        /// A Height of 0 is passed through unchanged when the caller gives only a width. The final
        /// true is a fixed argument that callers of this method cannot change.
        /// </summary>
        public void ExportToFile(string FileName, int Width, int Height = 0)
        {
            surface.ExportToFile(FileName, Width, Height, true);
        }

        public void ExportDXF(string FileName)
        {
            surface.ExportDXF(FileName);
        }

        public void ExportDXF(string FileName, List<esgLayer> Layers, bool SwapXY, bool SimpleGeometry)
        {
            surface.ExportDXF(FileName, Layers, SwapXY, SimpleGeometry);
        }

        /// <summary>
        /// Returns the HTML string built by surface for the given pixel size, with a fixed true as
        /// the third argument.
        /// </summary>
        public string GenerateImageHTML(int Width, int Height)
        {
            return surface.GenerateImageHTML(Width, Height, true);
        }



        #endregion

        #region Clipboard Action
        public void ClearSelection()
        {
            surface.ClearSelection();
            UpdateToolbarState();
        }

        private RenderSurface BackgroundRender()
        {
            return BackgroundRender(this.Width);
        }

        /// <summary>
        /// Builds a separate RenderSurface that draws the same layers. It takes its width from
        /// surface and sets its height from the aspect ratio of the layer extents. For example, a
        /// width of 800 with extents of 200 x 100 gives (800 / 200) * 100 = 400 pixels. The
        /// selection on this control is cleared first, which also refreshes the toolbar through
        /// ClearSelection.
        /// </summary>
        private RenderSurface BackgroundRender(int Width)
        {
            ClearSelection();
            esgRegion regExtents = surface.LayerExtents;
            RenderSurface rs = new RenderSurface();
            rs.Size = surface.Size;
            rs.Width = surface.Width;
            rs.ShowRulers = false;
            rs.Height = (int)((rs.Width / regExtents.Width) * regExtents.Height);
            // This refresh runs before Layers, extents and padding are assigned. RefreshDrawing at
            // the end is the call that renders with all of them in place.
            rs.Refresh();
            rs.Layers = surface.Layers;
            rs.Dock = DockStyle.Fill;
            rs.SetExtents(Extents);
            rs.Pad = surface.Pad;
            rs.RefreshDrawing();
            return rs;
        }

        /// <summary>
        /// The size copied from this control is overridden at once by the explicit Width and
        /// Height. ZoomFit then fits the layers into that box. Unlike the single-width overload,
        /// this one leaves the selection alone.
        /// </summary>
        private RenderSurface BackgroundRender(int Width, int Height)
        {
            esgRegion regExtents = surface.LayerExtents;
            RenderSurface rs = new RenderSurface();
            rs.Size = Size;
            rs.Width = Width;
            rs.Height = Height;
            rs.Layers = surface.Layers;
            rs.ZoomFit();
            return rs;
        }

        public void CopyBitmapToClipboard()
        {
            surface.CopyBitmapToClipboard();
        }

        public System.Drawing.Bitmap CopyBitmap(int Width, int Height, bool Fit = false)
        {
            return surface.CopyBitmap(Width, Height, Fit);
        }

        public esgImage CopyImage(int Width, int Height, bool Fit = false)
        {
            return surface.CopyImage(Width, Height, Fit);
        }

        /// <summary>
        /// Renders the drawing at this control's current pixel size into ExportTemp.emf in the
        /// application's base directory, replacing that file on every call. The clipboard receives
        /// a file drop list holding that path, not the metafile data itself. Any exception during
        /// export or clipboard access ends in a single error message box.
        /// </summary>
        public void CopyMetafileToClipboard(EmfType MetafileType)
        {
            try
            {
                string FileName = AppDomain.CurrentDomain.BaseDirectory + "\\ExportTemp.emf";

                ExportToFile(FileName, Width, Height);
                Clipboard.SetFileDropList(new System.Collections.Specialized.StringCollection { FileName });
            }

            catch
            {
                MessageBox.Show("Unable to copy metafile.", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        public void CopySVGToClipboard()
        {
            surface.CopySVGToClipboard();
        }
        #endregion

        #region Context menu event handlers

        #region Toolbar geometry options

        /// <summary>
        /// Opens the properties dialog for the current selection. The Apply event is wired before
        /// the dialog opens, so ApplyGeometriesChanged can push edits to the graphics while the
        /// dialog is still open. When nothing is selected the method returns before the dialog is
        /// loaded or shown. Any exception from the dialog or the updates is swallowed, which also
        /// skips the Focus call.
        /// </summary>
        private void cmdGeometryProperties_Click(object sender, EventArgs eventArgs)
        {
            var properties = new MiraRa.Tools.frmProperties();
            properties.Apply += ApplyGeometriesChanged;

            if (surface.Layers.FirstSelected == null)
                return;

            properties.LoadGraphics(surface.Layers.Selection);

            try
            {
                if (properties.ShowDialog() == DialogResult.OK)
                {
                    // On OK, every selected graphic is updated again from the dialog's final
                    // values before one "Edit Appearance" change is raised.
                    foreach (esgGraphic graphic in surface.Layers.Selection)
                        properties.UpdateGraphic(graphic);

                    RaiseGeometriesChanged("Edit Appearance");
                    RefreshDrawing();
                }

                Focus();
            }
            catch { }
        }

        /// <summary>
        /// The sender is cast to frmProperties, so this handler only works when attached to that
        /// dialog's Apply event. It updates the graphics and redraws but raises no geometry-changed
        /// event; that happens only when the dialog closes with OK.
        /// </summary>
        private void ApplyGeometriesChanged(object sender, EventArgs e)
        {
	        foreach (esgGraphic graphic in surface.Layers.Selection)
		        ( (MiraRa.Tools.frmProperties)sender ).UpdateGraphic( graphic );

	        RefreshDrawing();
        }

        /// <summary>
        /// The new value is the inverse of the first selected graphic's flag, and it is written to
        /// every selected graphic. A mixed selection therefore becomes uniform. For example, if the
        /// first is false and the others are true, all become true.
        /// </summary>
        private void cmdToggleDefect_Click(object sender, EventArgs e)
        {
            var defect = !surface.Layers.FirstSelected.Reflective;

            foreach (esgGraphic graphic in surface.Layers.Selection)
                graphic.Reflective = defect;

            RaiseGeometriesChanged("Toggle Reflective");
        }

        /// <summary>
        /// Same rule as the reflective toggle: the first selected graphic decides the value given
        /// to the whole selection.
        /// </summary>
        private void cmdToggleRefractive_Click(object sender, EventArgs e)
        {
            var refractive = !surface.Layers.FirstSelected.Refractive;

            foreach (esgGraphic graphic in surface.Layers.Selection)
                graphic.Refractive = refractive;

            RaiseGeometriesChanged("Toggle Refractive");
        }

        private void cmdGeometriesMoveToFront_Click(object sender, EventArgs e)
        {
            surface.Layers.MoveSelectedToFront();
            // Passes false as the second argument, unlike the delete handler and the align
            // handlers further down.
            RaiseGeometriesChanged("Move to Front", false);
            RefreshDrawing();
        }

        private void cmdGeometriesMoveToBack_Click(object sender, EventArgs e)
        {
            surface.Layers.MoveSelectionToBack();
            RaiseGeometriesChanged("Move to Back", false);
            RefreshDrawing();
        }

        private void cmdGeometriesDeleteSelected_Click(object sender, EventArgs e)
        {	        
	        surface.Layers.DeleteSelected();
            RaiseGeometriesChanged("Delete");
            RefreshDrawing();
        }
        #endregion

        #region Clipboard calls
        private void cmdEditPaste_Click(object sender, EventArgs e)
        {
            DoClipboardPaste();
        }

        /// <summary>
        /// Cut and copy refresh the toolbar afterwards, but paste does not call UpdateToolbarState
        /// here.
        /// </summary>
        private void DoClipboardPaste()
        {
            surface.DoClipboardPaste();
        }

        private void cmdEditCut_Click(object sender, EventArgs e)
        {
            DoClipboardCut();
        }

        private void DoClipboardCut()
        {
            surface.DoClipboardCut();
            UpdateToolbarState();
        }

        private void cmdEditCopy_Click(object sender, EventArgs e)
        {
            DoClipboardCopy();
        }

        private void DoClipboardCopy()
        {
            surface.DoClipboardCopy();
            UpdateToolbarState();
        }

        /// <summary>
        /// FormatDistance and FormatAngle are the public members that implement IFormatReadout, and
        /// both simply delegate to surface.
        /// </summary>
        public string FormatDistance(double Value)
        {
            return surface.FormatDistance(Value);
        }

        public string FormatAngle(double Value)
        {
            return surface.FormatAngle(Value);
        }

        internal double ScaleDistanceValue(double Value)
        {
            return surface.ScaleDistanceValue(Value);
        }

        internal double ScaleDistanceWorldToUser(double Value)
        {
            return surface.ScaleDistanceWorldToUser(Value);
        }
        #endregion

        #region Background Panel

        /// <summary>
        /// When the size lock is on, the height follows the width through the stored ratio. For
        /// example, ratio 2 and width 10 give height 5. Writing txtHeight fires
        /// txtHeight_TextChanged, which writes txtWidth back from the rounded height, so each box
        /// is recomputed from the other's two-decimal value.
        /// </summary>
        private void txtWidth_TextChanged(object sender, EventArgs e)
        {
            if (lockSize.Checked)
                txtHeight.Text = Math.Round(txtWidth.Text.ToDouble() / lockSize.LockRatio, 2).ToString();
        }

        private void txtHeight_TextChanged(object sender, EventArgs e)
        {
            if (lockSize.Checked)
                txtWidth.Text = Math.Round(txtHeight.Text.ToDouble() * lockSize.LockRatio, 2).ToString();
        }

        private void txtLocationX_Enter(object sender, EventArgs e)
        {
            txtLocationX.SelectAll();
        }

        private void txtLocationY_Enter(object sender, EventArgs e)
        {
            txtLocationY.SelectAll();
        }

        private void txtWidth_Enter(object sender, EventArgs e)
        {
            txtWidth.SelectAll();
        }

        private void txtHeight_Enter(object sender, EventArgs e)
        {
            txtHeight.SelectAll();
        }

        private void alignSelected_Changed(object sender, EventArgs e)
        {
            UpdateSelectedConstructionHelper();
            RefreshDrawing();
        }

        /// <summary>
        /// Any typed character other than '-', '.' or a digit is swallowed. Backspace is then
        /// re-allowed. Enter is also caught by the filter and triggers the move.
        /// </summary>
        private void txtLocationX_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (Regex.IsMatch(e.KeyChar.ToString(), "[^-.0-9]"))
                e.Handled = true;

            if (e.KeyChar == (char)8) //backspace
                e.Handled = false;

            if (e.KeyChar == (char)13)
            {
                e.Handled = true;

                try
                {
                    ExpressionEvaluator.Calculator calculator = new ExpressionEvaluator.Calculator();

                    // Both boxes are evaluated as expressions and converted to world units. The
                    // target is compared with the anchor point of the selection bounds chosen by
                    // alignSelected. Each selected graphic moves by the difference. For example,
                    // an anchor at (5,5) and typed values 20 and 10 give an offset of (15,5).
                    esgPoint ptPosition = new esgPoint(WorldValue(calculator.Evaluate(txtLocationX.Text)), WorldValue(calculator.Evaluate(txtLocationY.Text)), PointTypes.Vertex);
                    esgRegion rBounds = surface.Layers.SelectionRegion;
                    esgPoint ptSelectedLocation = rBounds.GetLocation(alignSelected.Alignment);

                    double dblOffsetX = ptPosition.X - ptSelectedLocation.X ;
                    double dblOffsetY = ptPosition.Y - ptSelectedLocation.Y ;

                    // Every graphic gets the same offset, so their positions relative to each
                    // other are kept.
                    foreach (esgGraphic graphic in surface.Layers.Selection)
                        graphic.Move(dblOffsetX, dblOffsetY, this.RenderSurface);

                    surface.Focus();
                }
                catch { }
                finally
                {
                    // This block runs even when evaluation failed and the catch swallowed the
                    // error, so an "Edit" change is raised and the view redrawn either way.
                    RaiseGeometriesChanged("Edit");
                    RefreshDrawing();
                    UpdateToolbarState();
                }
            }
        }

        /// <summary>
        /// Shared KeyPress handler for the width and height boxes, with the same character filter
        /// as the position box. On Enter it resizes the selection to the typed width and height.
        /// </summary>
        private void DimensionsKeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
        {
            if (Regex.IsMatch(e.KeyChar.ToString(), "[^-.0-9]"))
                e.Handled = true;

            if (e.KeyChar == (char)8) //backspace
                e.Handled = false;

            if (e.KeyChar == (char)13)// Enter key
            {
                //Hide the key character
                e.Handled = true;
                try
                {
                    // The sender is the box that received Enter, which can be either the width or
                    // the height box despite the variable name.
                    TextBox height = (TextBox)sender; // Get height and width
                    if (height.Text == "0") // A zero dimension is not accepted
                    {
                        height.Text = string.Empty; // Clear your data
                        height.Focus(); // Focus for new data
                    }

                    ExpressionEvaluator.Calculator calculator = new ExpressionEvaluator.Calculator();

                    esgPoint ptScale = new esgPoint(WorldValue(calculator.Evaluate(txtWidth.Text)), WorldValue(calculator.Evaluate(txtHeight.Text)), PointTypes.Vertex);
                    esgRegion rBounds = surface.Layers.SelectionRegion;
                    esgPoint ptSelectedLocation = rBounds.GetLocation(alignSelected.Alignment);

                    // Each scale factor is the typed size divided by the current selection bounds.
                    // Scaling is about the alignment anchor point, so that point stays fixed. For
                    // example, bounds of 40 x 20 with typed 80 and 20 give factors 2 and 1.
                    double dblScaleX = ptScale.X / rBounds.Width;
                    double dblScaleY = ptScale.Y / rBounds.Height;

                    foreach (esgGraphic graphic in surface.Layers.Selection)
                        graphic.Scale(ptSelectedLocation, dblScaleX, dblScaleY);

                    surface.Focus();
                }
                catch { }
                finally
                {
                    RaiseGeometriesChanged("Edit");
                    RefreshDrawing();
                    UpdateToolbarState();
                }
            }
        }

        #region Construction Helper
        /// <summary>
        /// The relative-point button needs both texts to parse. Each lock button is enabled from
        /// its own validity, and only a valid lock pushes its checked state and value to surface.
        /// An invalid text leaves surface's earlier constraint in place.
        /// </summary>
        void ConstructionValuesChanged()
        {
            cmdClickReletivePoint.Enabled = ValidLockAngle() && ValidLockDistance();

            if (cmdLockAngle.Enabled = ValidLockAngle())
            {
                surface.ConstrainAngle = cmdLockAngle.Checked;
                // Both values are parsed with ToFloat; the distance is stored into a field named
                // as a double.
                surface._fltConstrainAngleTo = txtLockAngle.Text.ToFloat();
            }

            if (cmdLockDistance.Enabled = ValidLockDistance())
            {
                surface.ConstrainDistance = cmdLockDistance.Checked;
                surface._dblConstrainDistanceTo = txtLockDistance.Text.ToFloat();
            }
        }

        /// <summary>
        /// Distance and angle locks are exclusive: checking one unchecks the other before the
        /// values are pushed.
        /// </summary>
        private void cmdLockDistance_Click(object sender, EventArgs e)
        {
            if (cmdLockDistance.Checked)
                cmdLockAngle.Checked = false;

            ConstructionValuesChanged();
        }

        private void cmdLockAngle_Click(object sender, EventArgs e)
        {
            if (cmdLockAngle.Checked)
                cmdLockDistance.Checked = false;

            ConstructionValuesChanged();
        }

        /// <summary>
        /// Succeeds only when float.Parse accepts the text under the current culture. An empty box
        /// or a lone "-" makes it false and disables the lock.
        /// </summary>
        bool ValidLockAngle()
        {
            try
            {
                float.Parse(txtLockAngle.Text);
                return true;
            }
            catch
            {
                return false;
            }
        }

        bool ValidLockDistance()
        {
            try
            {
                float.Parse(txtLockDistance.Text);
                return true;
            }
            catch
            {
                return false;
            }
        }

        private void txtLockDistance_Enter(object sender, EventArgs e)
        {
            txtLockDistance.SelectAll();
        }

        private void txtLockAngle_Enter(object sender, EventArgs e)
        {
            txtLockAngle.SelectAll();
        }

        /// <summary>
        /// Strips characters outside '-', '.' and digits. The lock is then checked only for a
        /// parseable value above zero, so "0" or a negative value unchecks it. Running the click
        /// handler next applies the exclusive rule; for example, typing 5 here unchecks the angle
        /// lock.
        /// </summary>
        private void txtLockDistance_TextChanged(object sender, EventArgs e)
        {
            txtLockDistance.Text = Regex.Replace(txtLockDistance.Text, "[^-.0-9]", "");
            cmdLockDistance.Checked = ValidLockDistance() && (float.Parse(txtLockDistance.Text) > 0);
            cmdLockDistance_Click(sender, e);
            ConstructionValuesChanged();
        }

        private void txtLockAngle_TextChanged(object sender, EventArgs e)
        {
            txtLockAngle.Text = Regex.Replace(txtLockAngle.Text, "[^-.0-9]", "");
            cmdLockAngle.Checked = ValidLockAngle() && (float.Parse(txtLockAngle.Text) > 0);
            cmdLockAngle_Click(sender, e);
            ConstructionValuesChanged();
        }

        /// <summary>
        /// Uses the active tool's last point as the base and projects from it by the typed
        /// distance, scaled by ScaleDistanceValue, at the typed angle. It returns when that point
        /// is not valid. It then sends the tool a left-button down, move and up at the projected
        /// point, in that order, so the tool handles it like a mouse click there.
        /// </summary>
        private void cmdClickReletivePoint_Click(object sender, EventArgs e)
        {
            surface.ptLastClicked = surface._ActiveTool.LastPoint();
            esgPoint pt = surface.ptLastClicked;

            if (!pt.IsValid)
                return;

            esgPoint ptClickPoint = pt.Project(ScaleDistanceValue(float.Parse(txtLockDistance.Text)), float.Parse(txtLockAngle.Text), PointTypes.Vertex);
            // The same projected point is passed as both point arguments of the event args.
            ToolEventArgs args = new ToolEventArgs(MouseButtons.Left, 1, 0, 0, 0, ptClickPoint, ptClickPoint);

            surface._ActiveTool.OnMouseDown(args);
            surface._ActiveTool.OnMouseMove(args);
            surface._ActiveTool.OnMouseUp(args);
        }
        #endregion

        /// <summary>
        /// Each click adds a new open composite polyline and a light-blue filled composite polygon
        /// to the current layer, each with one arc point, then fits the view to them.
        /// </summary>
        private void cmdTest_Click(object sender, EventArgs e)
        {
            esgCompositPolyline p = new esgCompositPolyline(0, 0);
            p.AddPoint(10, 0, PointTypes.Vertex);
            p.AddPoint(15, 5, PointTypes.Arc);
            p.AddPoint(10, 10, PointTypes.Vertex);
            p.AddPoint(0, 10, PointTypes.Vertex);
            RenderSurface.Layers.CurrentLayer.Add(p);

            esgCompositPolygon r = new esgCompositPolygon(30, 10);
            r.AddPoint(40, 10, PointTypes.Vertex);
            r.AddPoint(45, 5, PointTypes.Arc);
            r.AddPoint(40, 0, PointTypes.Vertex);
            r.AddPoint(30, 0, PointTypes.Vertex);
            r.FillStyle = Brushes.LightBlue;
            RenderSurface.Layers.CurrentLayer.Add(r);

            ZoomFit(FitAlignment.Center);
            RefreshDrawing();
        }

        /// <summary>
        /// Adds a circle, centre and cross marker at (10,10) to the current layer on every click,
        /// then fits the view.
        /// </summary>
        private void cmdTest_Click_1(object sender, EventArgs e)
        {
            esgMarker m = new esgMarker(new esgPoint(10, 10), 1,false);
            m.Style = MarkerDrawStyles.Circle | MarkerDrawStyles.Center | MarkerDrawStyles.Cross;
            RenderSurface.Layers.CurrentLayer.Add(m);
            ZoomFit(FitAlignment.Center);
            RefreshDrawing();
        }

        /// <summary>
        /// Re-raises the surface's double-click to GeometryDoubleClick subscribers; with no
        /// subscriber nothing happens.
        /// </summary>
        private void surface_GeometryDoubleClick(esgGraphic Geometry)
        {
            if (GeometryDoubleClick != null)
                GeometryDoubleClick(Geometry);
        }
        #endregion

        #region Form events
        protected override void OnResize(EventArgs e)
        {	   
	        base.OnResize(e);
	        UpdateToolbarVisibility();
        }

        /// <summary>
        /// Keys that an earlier handler already marked handled are not passed to RenderSurface.
        /// </summary>
        public void OnKeyDown( KeyEventArgs e )
        {
            if( e.Handled ) return;
            RenderSurface.DoKeyDown(e, RenderSurface);
        }

        #endregion

        #region Toolbar
        /// <summary>
        /// The snap panel shows only if all five panels fit within the control width, and the
        /// geometry panel only if the other four fit, so the snap panel hides first as the control
        /// narrows. For example, panel widths snap 100, tools 200, geometry 150, edit 150, style
        /// 100 in a 650-wide control give 700 (snap hidden) and 600 (geometry shown).
        /// </summary>
        private void UpdateToolbarVisibility()
        {
            panelSnap.Visible = panelSnap.Width + panelTools.Width + panelGeometry.Width + panelEdit.Width + panelStyle.Width < Width;
            panelGeometry.Visible = panelTools.Width + panelGeometry.Width + panelEdit.Width + panelStyle.Width < Width;
        }

        #region Drawing

        /// <summary>
        /// Each snap handler copies its button's checked state straight into the matching surface
        /// field and then refreshes the toolbar.
        /// </summary>
        private void cmdSnapPoint_Click(object sender, EventArgs e)
        {
            surface._snapPoint = cmdSnapPoint.Checked;
            UpdateToolbarState();
        }

        private void cmdSnapMidpoint_Click(object sender, EventArgs e)
        {
            surface._snapMidPoint = cmdSnapMidpoint.Checked;
            UpdateToolbarState();
        }

        private void cmdSnapNearest_Click(object sender, EventArgs e)
        {
            surface._snapNearest = cmdSnapNearest.Checked;
            UpdateToolbarState();
        }

        private void cmdSnapOrtho_Click(object sender, EventArgs e)
        {
            surface._snapOrtho = cmdSnapOrtho.Checked;
            UpdateToolbarState();
        }

        private void cmdSnapAlign_Click(object sender, EventArgs e)
        {
            surface._snapAlignment = cmdSnapAlign.Checked;
            UpdateToolbarState();
        }

        private void cmdSnapGrid_Click(object sender, EventArgs e)
        {
            surface._snapGrid = cmdSnapGrid.Checked;
            UpdateToolbarState();
        }

        private void legendToolStripMenuItem_Click(object sender, EventArgs e)
        {
            surface.DrawLegend();
        }
        #endregion

        #region Background
        /// <summary>
        /// Flips the browser panel's visibility. The toolbar is then sent to the back of the
        /// z-order, which WinForms also uses to order docked controls.
        /// </summary>
        private void cmdShowGeometryBrowser_Click(object sender, EventArgs e)
        {	        
	        panelGeometryBrowser.Visible = !panelGeometryBrowser.Visible;
	        toolbar.SendToBack();
	        UpdateToolbarState();
        }
        #endregion
        #endregion

        #region Property Grid Box
        public void ClearGraphic()
        {
            geometryProperties.SelectedObject = null;
        }

        public void SelectGraphic(esgGraphic Geometry)
        {
	        geometryProperties.SelectedObject = Geometry;
        }

        /// <summary>
        /// The selection is copied into an object array because SelectedObjects takes object[].
        /// </summary>
        public void SelectGraphic(IEnumerable<esgGraphic> selection)
        {
            var list = new List<object>(selection);

	        geometryProperties.SelectedObjects = list.ToArray();
        }
        #endregion

        #region Callout Dimension Leaders Controls
        private void txtCalloutID_Enter(object sender, EventArgs e)
        {
            txtCalloutID.SelectAll();
        }

        /// <summary>
        /// On Enter, writes the text as LegendID of the first selected graphic. If that graphic is
        /// not an IDimensionCaption, the cast throws and is swallowed, but the change event, redraw
        /// and toolbar refresh still run.
        /// </summary>
        private void txtCalloutID_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (e.KeyChar == (char) 13)
            {
                try
                {
                    ((IDimensionCaption)surface.Layers.FirstSelected).LegendID = txtCalloutID.Text;
                    surface.Focus();
                }
                catch { }
                finally
                {
                    RaiseGeometriesChanged("Changed Callout ID");
                    RefreshDrawing();
                    UpdateToolbarState();
                }
            }
        }
        #endregion

        #region CLI
        /// <summary>
        /// Subscribers see the command first, and setting Handled stops it reaching the active
        /// tool.
        /// </summary>
        void CLIPrompt_CommandEntered(CLIArgs args)
        {
            if (CLICommandEntered != null)
                CLICommandEntered(args);

            if (args.Handled)
                return;

            // Pass the CLI from the surface command prompt onto the tool instance to handle
            RenderSurface._ActiveTool.OnCLICommand(args.Command, args.Parameter);
        }

        /// <summary>
        /// An empty Parameter takes the prompt text as its value.
        /// </summary>
        public void CLIPrompt(string prompt, string Parameter = "")
        {	        
	        if (Parameter.Length == 0) 
                Parameter = prompt;
	        promptCLI.Prompt = prompt;
            promptCLI.Parameter = Parameter;
        }
        #endregion

        #region Piece
        private void drawPiecePolyline_Click_1(object sender, EventArgs e)
        {
            surface.DrawPiecePolyline();
        }

        private void drawPieceRectangle_Click_1(object sender, EventArgs e)
        {
            surface.DrawPieceRectangle();
        }

        private void panelPiece_Load(object sender, EventArgs e)
        {
        }

        private void drawPolyline_Click_1(object sender, EventArgs e)
        {
            surface.DrawPolyline();
        }

        private void drawRectangle_Click_1(object sender, EventArgs e)
        {
            surface.DrawRectangle();
        }

        /// <summary>
        /// Acts only when SingleItemSelected is true and that item is an esgPolyline. It trims at
        /// the world point of the surface's last tool event, in TrimShortest mode.
        /// </summary>
        private void mnuGeometryTrimPolyline_Click(object sender, EventArgs e)
        {
            if (surface.Layers.SingleItemSelected)
            {
                esgPolyline poly = surface.Layers.FirstSelected as esgPolyline;

                if (poly == null)
                    return;

                poly.TrimAtPoint(surface._LastToolEventArgs.World, TrimModes.TrimShortest);
                RaiseGeometriesChanged("Trim Polyline");
            }
        }
        #endregion

        #region Piece Editing

        /// <summary>
        /// Stores width divided by height from the boxes; for example, 30 and 15 give a ratio of 2,
        /// which the TextChanged handlers then keep.
        /// </summary>
        private void lockSize_Click(object sender, EventArgs e)
        {
            lockSize.LockRatio = (double)(txtWidth.Text.ToDouble() / txtHeight.Text.ToDouble());
        }



        #endregion

        #region Tool tab events
        private void cmdTestTool_Click(object sender, EventArgs e)
        {

        }
        #endregion

        #region Implementaion
        /// <summary>
        /// Once the active tool reports Complete, focus moves to the command prompt, but only while
        /// the CLI is shown.
        /// </summary>
        public void RenderSurfaceMouseUp()
        {	        
            if (!RenderSurface._ActiveTool.Complete)
                return;

            if (ShowCLI)
                promptCLI.Focus();

        }

        #endregion
        private void cmdDrawViewPort_Click(object sender, EventArgs e)
        {
            surface.DrawViewPort();
        }

        private void cmdDrawZone_Click(object sender, EventArgs e)
        {
            surface.DrawZone();
        }

        /// <summary>
        /// Marks the key handled before forwarding it, so OnKeyDown will not send the same event to
        /// RenderSurface again.
        /// </summary>
        private void promptCLI_UnhandledKeyDown(object sender, KeyEventArgs e)
        {
            e.Handled = true;
            RenderSurface.DoKeyDown(e, RenderSurface);
        }

        /// <summary>
        /// The view manager gets the current geometry layers before the popup opens above
        /// cmdLayersPopup.
        /// </summary>
        private void cmdViews_Click(object sender, EventArgs e)
        {
            _popupViewManagerControl.Layers = GeometryLayers;
            _popupStoredViews.ShowAbove(cmdLayersPopup);
        }

        private void cmdShowCLI_Click(object sender, EventArgs e)
        {
            ShowCLI = !ShowCLI;
            UpdateToolbarState();
        }

        /// <summary>
        /// Normalises the height to an absolute value rounded to two places, so -3.456 becomes
        /// 3.46. A result of 0, such as from 0.004, clears the box and keeps focus there.
        /// </summary>
        private void txtHeight_Leave(object sender, EventArgs e)
        {
            txtHeight.Text = Math.Abs(Math.Round(txtHeight.Text.ToDouble(), 2)).ToString();
            if (txtHeight.Text == "0")
            {
                txtHeight.Text = "";
                txtHeight.Focus();
            }
        }

        /// <summary>
        /// Same normalisation as the height box, applied to the width.
        /// </summary>
        private void txtWidth_Leave(object sender, EventArgs e)
        {
            txtWidth.Text = Math.Abs(Math.Round(txtWidth.Text.ToDouble(), 2)).ToString();
            if (txtWidth.Text == "0")
            {
                txtWidth.Text = "";
                txtWidth.Focus();
            }
        }

        public void StartToolArrow()
        {
            RenderSurface.StartToolArrow();
            UpdateToolbarState();
        }

        public void StartToolDrawImage()
        {
            RenderSurface.StartTool(new esgToolDrawImage2());
        }


        public void StartToolPan()
        {
            RenderSurface.StartToolPan();
            UpdateToolbarState();
        }

        public void StartToolWindow()
        {
            RenderSurface.StartToolWindow();
            UpdateToolbarState();
        }

        /// <summary>
        /// The preview dialog takes this control's size and PrintDocument. An exception while it is
        /// shown is reported in a message box instead of propagating.
        /// </summary>
        public void ShowPrintPreview(Control Parent)
        {
            var preview = new MiraRa.Printing.PrintPreviewDialog();
            preview.Size = Size;
            preview.Document = PrintDocument;

            try
            {
                preview.ShowDialog(Parent);
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }

        public void SimplifySelectedPolylines()
        {
            RenderSurface.SimplifySelectedPolylines();
        }

        /// <summary>
        /// Reloads the tree before showing it. The popup keeps its width and takes the height of
        /// RenderSurface.
        /// </summary>
        private void cmdGeometryTree_Click(object sender, EventArgs e)
        {
            _popupGeometryTreeControl.LoadTree();
            _popupGeometryTree.ResizeContents(new Size(_popupGeometryTree.Width, RenderSurface.Height));
            _popupGeometryTree.ShowAbove(cmdLayersPopup);
        }

        private void panelGeometryBrowser_SizeChanged(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Called from the surface side. Writing the text fires txtLockDistance_TextChanged, which
        /// re-derives Checked from the text: "0" leaves the lock unchecked, and a positive
        /// constrainTo keeps it checked and unchecks the angle lock.
        /// </summary>
        private void surface_DistanceConstraintChanged(object sender, bool constrained, double constrainTo)
        {
            cmdLockDistance.Checked = constrained;
            txtLockDistance.Text = constrained ? constrainTo.ToString() : "0";
        }

        /// <summary>
        /// Mirrors the distance handler; writing "0" leads txtLockAngle_TextChanged to leave the
        /// angle lock unchecked.
        /// </summary>
        private void surface_AngleConstraintChanged(object sender, bool constrained, double constrainTo)
        {
            cmdLockAngle.Checked = constrained;
            txtLockAngle.Text = constrained ? constrainTo.ToString() : "0";
        }
        #endregion


        public void ZoomSelection()
        {
            RenderSurface.ZoomSelection();   
        }

        /// <summary>
        /// The align handlers pass true as the second argument to RaiseGeometriesChanged.
        /// </summary>
        private void cmdGeometriesAlignMiddle_Click(object sender, EventArgs e)
        {
            RenderSurface.AlignSelectedGeometries(AlignmentModes.Middle);
            RaiseGeometriesChanged("Align Middle", true);
            RefreshDrawing();

        }

        private void cmdGeometriesAlignLeft_Click(object sender, EventArgs e)
        {
            RenderSurface.AlignSelectedGeometries(AlignmentModes.Left);
            RaiseGeometriesChanged("Align Left", true);
            RefreshDrawing();

        }

        private void cmdGeometriesAlignRight_Click(object sender, EventArgs e)
        {
            RenderSurface.AlignSelectedGeometries(AlignmentModes.Right);
            RaiseGeometriesChanged("Align Right", true);
            RefreshDrawing();

        }

        private void cmdGeometriesAlignTop_Click(object sender, EventArgs e)
        {
            RenderSurface.AlignSelectedGeometries(AlignmentModes.Top);
            RaiseGeometriesChanged("Align Top", true);
            RefreshDrawing();

        }

        private void cmdGeometriesAlignCenter_Click(object sender, EventArgs e)
        {
            RenderSurface.AlignSelectedGeometries(AlignmentModes.Center);
            RaiseGeometriesChanged("Align Center", true);
            RefreshDrawing();

        }

        private void cmdGeometriesAlignBottom_Click(object sender, EventArgs e)
        {
            RenderSurface.AlignSelectedGeometries(AlignmentModes.Bottom);
            RaiseGeometriesChanged("Align Bottom", true);
            RefreshDrawing();

        }

        
        /// <summary>
        /// The screen point is the button's bottom-left corner: Location is relative to Parent, so
        /// Parent converts it. The menu opens above and to the right of that point. It is shown,
        /// hidden and shown again, and the last Show leaves it open.
        /// </summary>
        private void editGeometriesOrder_Click(object sender, EventArgs e)
        {
            System.Drawing.Point mnuLocation = editGeometriesOrder.Location;
            mnuLocation.Y += editGeometriesOrder.Height;
            mnuLocation = editGeometriesOrder.Parent.PointToScreen(mnuLocation);
            menuOrdering.Show(mnuLocation, ToolStripDropDownDirection.AboveRight);
            menuOrdering.Hide();

            menuOrdering.Show(mnuLocation, ToolStripDropDownDirection.AboveRight);
        }

        /// <summary>
        /// Positions and opens the transform menu with the same show, hide, show sequence as the
        /// ordering menu.
        /// </summary>
        private void editGeometriesTransform_Click(object sender, EventArgs e)
        {
            System.Drawing.Point mnuLocation = editGeometriesTransform.Location;
            mnuLocation.Y += editGeometriesTransform.Height;
            mnuLocation = editGeometriesTransform.Parent.PointToScreen(mnuLocation);
            menuTransform.Show(mnuLocation, ToolStripDropDownDirection.AboveRight);
            menuTransform.Hide();
            menuTransform.Show(mnuLocation, ToolStripDropDownDirection.AboveRight);
        }

        /// <summary>
        /// Positions and opens the align menu the same way as the ordering and transform menus.
        /// </summary>
        private void editGeometriesAlign_Click(object sender, EventArgs e)
        {
            System.Drawing.Point mnuLocation = editGeometriesAlign.Location;
            mnuLocation.Y += editGeometriesAlign.Height;
            mnuLocation = editGeometriesAlign.Parent.PointToScreen(mnuLocation);
            menuAlign.Show(mnuLocation, ToolStripDropDownDirection.AboveRight);

            menuAlign.Hide();
            menuAlign.Show(mnuLocation, ToolStripDropDownDirection.AboveRight);
        }
    }
}
