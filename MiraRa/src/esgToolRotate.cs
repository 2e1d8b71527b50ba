/*
 * Interactive rotate tool: three clicks give an anchor, a reference point and a new direction,
 * previewed by an angle graphic on the current layer. The third click removes the preview and
 * rotates every selected graphic about the anchor. The rotation amount is the counterclockwise
 * sweep from the reference ray to the new ray. It then raises a geometries-changed event.
 * intPoints counts the clicks and decides which handles follow the mouse and how EndDraw
 * finalizes.
 */
using System.Drawing;
using System.Windows.Forms;

using MathUtils;

namespace MiraRa
{
    internal class esgToolRotate : esgTool, ISelectSetTool
    {
        /// <summary>
        /// Clicks taken so far, from 0 to 3.
        /// </summary>
        private int intPoints;
        /// <summary>
        /// Preview angle; EndDraw reads Center as the pivot, and Start and End as the two rays.
        /// </summary>
        private esgAngle theDimension;

        public override Cursor ToolCursor()
        {
            return new Cursor(GetType(), "Cursors.curDrawAngle.cur");
        }

        public override void Init(string Command)
        {
            Surface.CLIPrompt("", "");
            Surface.AllowSnapSelected = true;

            base.Init(Command);

            intPoints = 0;

            _blnLeftMouseDown = false;

            theDimension = new esgAngle();
            // Default graphic properties are copied first, so the line, text scale and fill
            // overrides below win.
            theDimension.Copy(Surface.DefaultGraphicProperties);

            theDimension.LineStyle = new Pen(Color.Green);
            theDimension.TextScale = 0.75f;
            theDimension.FillStyle = new SolidBrush(Color.White);
            theDimension.InEdit = true;

            Surface.Layers.CurrentLayer.Add(theDimension);

            Surface.RaisePrompt("Select the rotation anchor point");
        }

        public override void Stop()
        {
            if (!_blnComplete)
            {
                Surface.Layers.CurrentLayer.Remove(theDimension);
                theDimension = null;
            }
        }

        public override void OnMouseMove(ToolEventArgs e)
        {
            if (intPoints == 1)
            {
                // After the anchor, both handles follow the cursor so the two rays move together.
                // After the reference click, only Handle3 moves, which fixes the reference ray in
                // place.
                theDimension.MoveHandleTo(Surface, e.Snap, (int)esgAngle.AngleHandles.Handle2);
                theDimension.MoveHandleTo(Surface, e.Snap, (int)esgAngle.AngleHandles.Handle3);
                Surface.ToolTipText(theDimension.Readout(Surface));
            }

            if (intPoints == 2)
            {
                theDimension.MoveHandleTo(Surface, e.Snap, (int)esgAngle.AngleHandles.Handle3);
                Surface.ToolTipText(theDimension.Readout(Surface));
            }
        }

        protected override void ProcessToolClick(ToolEventArgs e)
        {
            intPoints += 1;

            if (intPoints == 1)
            {
                theDimension.Start = e.Snap;
                theDimension.End = e.Snap;
                // All three points start at the anchor, so the preview begins collapsed there
                // until the mouse moves.
                theDimension.Center = e.Snap;

                Surface.RaisePrompt("Select the rotation reference point.");
                return;
            }

            // No point is stored here; the reference ray is whatever the last mouse move placed
            // Handle2 at.
            if (intPoints == 2)
            {
                Surface.RaisePrompt("Select the new angle.");
                return;
            }

            if (intPoints == 3)
            {
                EndDraw();
                return;
            }
        }

        public override void EndDraw()
        {
            if (intPoints == 0)
            {
                Stop();
                Finalize(true);
                return;
            }

            // An unfinished rotation (1 or 2 clicks) discards the preview without rotating
            // anything.
            if (intPoints < 3)
            {
                Stop();
                Finalize(false);
                return;
            }

            Surface.Layers.CurrentLayer.Remove(theDimension);

            double dblAngle_1 = esgMath.Angle(theDimension.Center, theDimension.Start);
            double dblAngle_2 = esgMath.Angle(theDimension.Center, theDimension.End);
            // Sweeping counterclockwise from the reference ray to the new ray, and rotating in
            // that same direction, turns the selection so the reference direction ends up along
            // the new one.
            double dblAngle = Angles.Sweep(dblAngle_1, dblAngle_2, ArcDirections.CounterClockwise);

            foreach (esgGraphic Graphic in Surface.Layers.Selection)
                Graphic.Rotate(theDimension.Center, dblAngle, ArcDirections.CounterClockwise);

            Finalize(false);

            Surface.RaiseGeometriesChanged("Rotate Geometries");
        }

        /// <summary>
        /// Returns the anchor while either later point is pending, and an empty point otherwise.
        /// </summary>
        public override esgPoint LastPoint()
        {
            if (intPoints == 1)
                return theDimension.Center;

            if (intPoints == 2)
                return theDimension.Center;

            return esgPoint.EmptyPoint;
        }
    }
}
