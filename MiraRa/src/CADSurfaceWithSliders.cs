/*
 * Keeps a CADSurface's visible extents and two scale scroll bars in step, expressing each bar
 * position as a fraction of the layer extents mapped onto 0 to TICKS integer steps. When the
 * render surface reports new extents, RenderSurface_ExtentsChanged pulls any edge lying outside
 * the layer back inside and otherwise moves the bars to match. Moving a bar runs the matching
 * Changed handler, which turns ticks back into world coordinates and sets the extents. The
 * _handlingExtentsChanged flag decides whether that clamping runs. With ShowCanvasMap on, a small
 * overview of the layer with the current view outlined is drawn after each surface paint.
 */
using SYTAREX.UI.Graphite;
using System;
using System.Drawing;
using System.Windows.Forms;

namespace MiraRa
{
    public partial class CADSurfaceWithSliders : UserControl
    {
        /// <summary>
        /// Resolution of both bars: a fraction of the layer extents is stored as a whole number of
        /// ticks between 0 and this value.
        /// </summary>
        double TICKS = 10000;

        public bool ShowCanvasMap { get; set; }

        private Bitmap _canvasBitmap;

        private esgRectangle _canvasBitmapRegion;

        private esgRegion? _layerExtents;

        public CADSurfaceWithSliders()
        {
            // Overrides the designer ranges so both bars span the full 0 to TICKS range, showing
            // the whole layer at first.
            InitializeComponent();
            this.scaleScrollBarH1.Min = 0;
            this.scaleScrollBarH1.Start = 0;
            this.scaleScrollBarH1.Max = (int)TICKS;
            this.scaleScrollBarH1.End = (int)TICKS;

            this.scaleScrollBarV1.Start = 0;
            this.scaleScrollBarV1.Max = (int)TICKS;
            this.scaleScrollBarV1.Length = (int)TICKS;

            this.CADSurface.RenderSurface.IgnoreResize = true;
            this.CADSurface.RenderSurface.ExtentsChanged += this.RenderSurface_ExtentsChanged;

            this.CADSurface.RenderSurface.OnAfterPaint += this.RenderSurface__ONPAINT;
        }

        public void SetCanvasBitmap(Bitmap bmp, esgRectangle bmpRegion)
        {
            this._canvasBitmap = bmp;
            this._canvasBitmapRegion = bmpRegion;
        }

        private bool _handlingExtentsChanged = false;

        /// <summary>
        /// Setting the flag before the call makes RenderSurface_ExtentsChanged skip clamping, so
        /// the bars simply follow whatever extents are current, even ones outside the layer.
        /// </summary>
        public void AfterSetExentsHack()
        {
            this._handlingExtentsChanged = true;
            this.RenderSurface_ExtentsChanged(null, null);
            this._handlingExtentsChanged = false;
        }

        /// <summary>
        /// Overrides the layer extents used for bar mapping and redraws the bars against it.
        /// </summary>
        public void SetLayerExtents(esgRegion layerExtents)
        {
            this._layerExtents = layerExtents;
            this.RenderSurface_ExtentsChanged(null, null);
        }
        
        private esgRegion GetLayerExtents()
        {
            // Falls back to the render surface's own layer extents while no override has been set.
            return this._layerExtents ?? this.cadSurface1.RenderSurface.LayerExtents;
        }

        private void RenderSurface_ExtentsChanged(object sender, System.EventArgs e)
        {
            try
            {
                // Captured before the flag is raised, so a call made while it is already set skips
                // the clamping block below.
                var originalHandlingState = this._handlingExtentsChanged;
                this._handlingExtentsChanged = true;
                var layer = this.GetLayerExtents();
                var extents = this.CADSurface.RenderSurface.ExtentsMinusRulers;

                // Horizontal fractions across the layer: layer Left 0, Width 100 and view 25 to 75
                // give 0.25 and 0.75.
                var startPct = (extents.Left - layer.Left) / layer.Width;
                var endPct = (extents.Right - layer.Left) / layer.Width;
                // Vertical fractions are measured down from the top: layer Bottom 0, Height 100
                // and view Top 80, Bottom 20 give 0.2 and 0.8.
                var barStartPct = 1d - (extents.Top - layer.Bottom) / layer.Height;
                var barEndPct = 1d - (extents.Bottom - layer.Bottom) / layer.Height;
                
                if (!originalHandlingState)
                {
                    bool needChange = false;
                    if (startPct < 0)
                    {
                        needChange = true;
                        extents.Left = layer.Left;
                    }
                    if (endPct > 1)
                    {
                        needChange = true;
                        extents.Right = layer.Right;
                    }
                    if (barStartPct < 0)
                    {
                        needChange = true;
                        extents.Top = layer.Top;
                    }
                    if (barEndPct > 1)
                    {
                        needChange = true;
                        extents.Bottom = layer.Bottom;
                    }
                    if (needChange)
                    {
                        // Applies the clamped extents and returns without touching the bars; if
                        // this raises ExtentsChanged again while the flag is set, that nested call
                        // skips clamping and updates the bars.
                        this.CADSurface.RenderSurface.SetExentsMinusRulers(extents, true);
                        return;
                    }
                }

                // Rounds a fraction to ticks and keeps it within the bar range, so 0.25 becomes
                // 2500.
                Func<double, int> makeTick = (double pct) => {
                    var tickValue = (int)System.Math.Round(pct * TICKS);
                    return System.Math.Min(this.scaleScrollBarH1.Max, System.Math.Max(this.scaleScrollBarH1.Min, tickValue));
                };

                this.scaleScrollBarH1.Start = System.Math.Max(this.scaleScrollBarH1.Min, makeTick(startPct));
                this.scaleScrollBarH1.End = System.Math.Min(this.scaleScrollBarH1.Max, makeTick(endPct));


                Func<double, int> makeBarTick = (double pct) => {
                    var tickValue = (int)System.Math.Round(pct * TICKS);
                    return System.Math.Min(this.scaleScrollBarV1.Max, System.Math.Max(0, tickValue));
                };

                this.scaleScrollBarV1.Start = System.Math.Max(this.scaleScrollBarH1.Min, makeBarTick(barStartPct));
                // Length is the distance between the end and start ticks, so 2000 and 8000 give
                // 6000.
                this.scaleScrollBarV1.Length =  System.Math.Min(this.scaleScrollBarH1.Max, makeBarTick(barEndPct)) - this.scaleScrollBarV1.Start;

                this.Invalidate();
            } finally
            {
                this._handlingExtentsChanged = false;
            }
        }
        

        private void RenderSurface__ONPAINT(object sender, PaintEventArgs e)
        {
            if (!this.ShowCanvasMap) return;
            var pad = 24;
            var rect = new System.Drawing.Rectangle(pad, pad, this.Width / 5, this.Height / 5);

            var surfE = this.CADSurface.RenderSurface.ExtentsMinusRulers;

            var matrix = Matrix2.Identity();
            // With no region set, the layer extents are used and stored, so later paints reuse
            // them.
            if (this._canvasBitmapRegion == null) this._canvasBitmapRegion = (esgRectangle)this.GetLayerExtents();
            // Moves the region's bottom-left corner to the origin, then scales it to the map size
            // in pixels.
            matrix.Translate(-this._canvasBitmapRegion.Left, -this._canvasBitmapRegion.Bottom, System.Drawing.Drawing2D.MatrixOrder.Append);
            matrix.Scale(rect.Width / this._canvasBitmapRegion.Width, rect.Height / this._canvasBitmapRegion.Height, System.Drawing.Drawing2D.MatrixOrder.Append);

            var screenE = surfE.ToRectangle().CloneAndTransform(matrix);



            if (this._canvasBitmap == null)
            { 
                using (var b = new SolidBrush(Color.FromArgb(80, Color.Gray)))
                    e.Graphics.FillRectangle(b, rect);
            }
            else e.Graphics.DrawImage(this._canvasBitmap, rect);

            e.Graphics.DrawRectangle(Pens.Black, rect);

            // World y grows upward while screen y grows downward, so the top is flipped against
            // the map height.
            var screenExtentsRect = new System.Drawing.Rectangle(
                (rect.Left + (int)screenE.Left),
                (rect.Top + (int)(rect.Height - screenE.Top)),
                (int)screenE.Width,
                (int)screenE.Height
                );
            // Trims the view outline where it starts left of or above the map, keeping its right
            // and bottom edges in place.
            var xDelta = screenExtentsRect.Left - rect.Left;
            if (xDelta < 0)
            {
                screenExtentsRect.X -= xDelta;
                screenExtentsRect.Width += xDelta;

            }
            var yDelta = screenExtentsRect.Top - rect.Top;
            if (yDelta < 0)
            {
                screenExtentsRect.Y -= yDelta;
                screenExtentsRect.Height += yDelta;

            }

            e.Graphics.DrawRectangle(Pens.DarkRed, screenExtentsRect);
        }

        public CADSurface CADSurface { get { return this.cadSurface1; } }

        private void scaleScrollBarH1_Changed(object Sender)
        {
            var ext = this.GetLayerExtents();
            var startPct = scaleScrollBarH1.Start / TICKS;
            var endPct = scaleScrollBarH1.End / TICKS;
            // Starts from the current extents so the vertical range stays as it is.
            var newExtents = new esgRegion(this.cadSurface1.RenderSurface.ExtentsMinusRulers);
            // Ticks back to world x: 2500 of 10000 over a layer from 0 to 100 gives Left 25.
            newExtents.Left = (ext.Width * startPct) + ext.Left;
            newExtents.Right = (ext.Width * endPct) + ext.Left;
            this.cadSurface1.RenderSurface.SetExentsMinusRulers(newExtents, true);
            this.cadSurface1.RefreshDrawing();
        }

        private void scaleScrollBarV1_Changed(object Sender)
        {
            var ext = this.GetLayerExtents();
            // Bar start is the top, so Start 2000 gives 0.8, placing Top at 80 on a layer from 0
            // to 100.
            var barStartPct = 1d - scaleScrollBarV1.Start / TICKS;
            var barEndPct = 1d - scaleScrollBarV1.End / TICKS;
            var newExtents = new esgRegion(this.cadSurface1.RenderSurface.ExtentsMinusRulers);
            newExtents.Bottom = ext.Height * barEndPct + ext.Bottom;
            newExtents.Top = ext.Height * barStartPct + ext.Bottom;
            this.cadSurface1.RenderSurface.SetExentsMinusRulers(newExtents, true);
            this.cadSurface1.RefreshDrawing();
        }

        private void scaleScrollBarV1_Click(object sender, System.EventArgs e)
        {

        }

        private void scaleScrollBarV1_DoubleClick(object sender, System.EventArgs e)
        {
            // Double-click resets the bar to the full range and applies it, showing the whole
            // layer height.
            scaleScrollBarV1.Start = 0;
            scaleScrollBarV1.Length = scaleScrollBarV1.Max;
            this.scaleScrollBarV1_Changed(sender);
        }

        private void scaleScrollBarH1_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            // Double-click resets the bar to the full range and applies it, showing the whole
            // layer width.
            scaleScrollBarH1.Start = 0;
            scaleScrollBarH1.End = scaleScrollBarH1.Max;
            this.scaleScrollBarH1_Changed(sender);
        }
    }
}
