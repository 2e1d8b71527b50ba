using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace SYTAREX.UI
{
    /// <summary>
    /// Stacks its children one after the other in FlowDirection without wrapping.
    /// </summary>
    public class StackLayoutPanel : FlowLayoutPanel
    {
        public StackLayoutPanel() : base()
        {
            WrapContents = false;
        }
    }

    /// <summary>
    /// A panel that leaves its children where they were placed; parameter panels give it its own
    /// row and do not lay out its content.
    /// </summary>
    public class NoLayoutPanel : Panel
    {
    }

    /// <summary>
    /// A panel that the user can resize by dragging its free edge (the edge opposite to its
    /// Dock side).
    /// </summary>
    public class SizeablePanel : Panel
    {
        private const int GRIP = 4;
        private bool _sizing;
        private Point _start;
        private Size _startSize;

        public SizeablePanel() : base()
        {
            SetStyle(ControlStyles.ResizeRedraw, true);
        }

        private bool OnGrip(Point p)
        {
            switch (Dock)
            {
                case DockStyle.Left: return p.X >= Width - GRIP;
                case DockStyle.Right: return p.X < GRIP;
                case DockStyle.Top: return p.Y >= Height - GRIP;
                case DockStyle.Bottom: return p.Y < GRIP;
            }
            return p.X >= Width - GRIP || p.Y >= Height - GRIP;
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);
            if (_sizing)
            {
                int dx = Cursor.Position.X - _start.X;
                int dy = Cursor.Position.Y - _start.Y;
                switch (Dock)
                {
                    case DockStyle.Left: Width = Math.Max(_startSize.Width + dx, GRIP * 2); break;
                    case DockStyle.Right: Width = Math.Max(_startSize.Width - dx, GRIP * 2); break;
                    case DockStyle.Top: Height = Math.Max(_startSize.Height + dy, GRIP * 2); break;
                    case DockStyle.Bottom: Height = Math.Max(_startSize.Height - dy, GRIP * 2); break;
                    default: Size = new Size(Math.Max(_startSize.Width + dx, GRIP * 2), Math.Max(_startSize.Height + dy, GRIP * 2)); break;
                }
                return;
            }
            bool grip = OnGrip(e.Location);
            Cursor = !grip ? Cursors.Default : (Dock == DockStyle.Top || Dock == DockStyle.Bottom) ? Cursors.HSplit : (Dock == DockStyle.Left || Dock == DockStyle.Right) ? Cursors.VSplit : Cursors.SizeNWSE;
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown(e);
            if (e.Button == MouseButtons.Left && OnGrip(e.Location))
            {
                _sizing = true;
                _start = Cursor.Position;
                _startSize = Size;
                Capture = true;
            }
        }

        protected override void OnMouseUp(MouseEventArgs e)
        {
            base.OnMouseUp(e);
            _sizing = false;
            Capture = false;
        }
    }

    /// <summary>
    /// Lays its children out in equal columns, each column stacking its controls from the top.
    /// A control goes in column 1 unless SetColumn names another.
    /// </summary>
    public class ColumnLayoutPanel : Panel
    {
        private readonly Dictionary<Control, int> _columns = new Dictionary<Control, int>();

        public ColumnLayoutPanel() : base()
        {
        }

        public void SetColumn(Control control, int column)
        {
            _columns[control] = Math.Max(column, 1);
            PerformLayout();
        }

        public int GetColumn(Control control)
        {
            int column;
            return _columns.TryGetValue(control, out column) ? column : 1;
        }

        protected override void OnControlRemoved(ControlEventArgs e)
        {
            base.OnControlRemoved(e);
            _columns.Remove(e.Control);
        }

        protected override void OnLayout(LayoutEventArgs levent)
        {
            base.OnLayout(levent);
            int count = 1;
            foreach (Control c in Controls)
            {
                count = Math.Max(count, GetColumn(c));
            }
            Rectangle area = DisplayRectangle;
            int width = area.Width / count;
            int[] tops = new int[count];
            // Controls keep their order in the Controls collection within their column.
            for (int i = 0; i < Controls.Count; i++)
            {
                Control c = Controls[i];
                if (!c.Visible)
                {
                    continue;
                }
                int column = GetColumn(c) - 1;
                c.SetBounds(area.X + column * width + c.Margin.Left, area.Y + tops[column] + c.Margin.Top, width - c.Margin.Horizontal, c.Height);
                tops[column] += c.Height + c.Margin.Vertical;
            }
        }
    }

    /// <summary>
    /// A Form that turns see-through while it is being moved, so what lies under it stays
    /// visible.
    /// </summary>
    public class TransparentMoveForm : Form
    {
        // Opacity while the form is dragged.
        private const double MoveOpacity = 0.6;

        private double _opacityBeforeMove = 1.0;
        private Point _locationAtMoveStart;
        private bool _moving;

        protected override void OnResizeBegin(EventArgs e)
        {
            base.OnResizeBegin(e);
            _moving = true;
            _locationAtMoveStart = Location;
            _opacityBeforeMove = Opacity;
        }

        protected override void OnMove(EventArgs e)
        {
            base.OnMove(e);
            // Resizing also runs between ResizeBegin and ResizeEnd; only a change of place
            // fades the form.
            if (_moving && Location != _locationAtMoveStart && Opacity != MoveOpacity)
            {
                Opacity = MoveOpacity;
            }
        }

        protected override void OnResizeEnd(EventArgs e)
        {
            base.OnResizeEnd(e);
            if (_moving)
            {
                _moving = false;
                Opacity = _opacityBeforeMove;
            }
        }
    }
}
