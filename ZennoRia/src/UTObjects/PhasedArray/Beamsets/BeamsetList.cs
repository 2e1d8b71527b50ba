using System;
using System.Drawing;
using System.Windows.Forms;
using ZennoRia.PA;

namespace ZennoRia.UTObjects.PhasedArray.Beamsets
{
    /// <summary>
    /// The beamsets of one PA probe as a list of items, stacked (Vertical) or side by side
    /// (Horizontal). Each item shows the beamset's colour, visibility button, glyph and label; a
    /// click on the visibility button toggles the beamset on the drawing, a click elsewhere opens
    /// its properties. Vertical items of the hilighted row also offer rename, remove and move
    /// up/down. An add item after the beamsets opens the panel's add-beamset gallery.
    /// </summary>
    public class BeamsetList : Control
    {
        public enum BeamsetListDisplayModes { Horizontal, Vertical }

        const int RowHeight = 22;
        const int Gap = 2;

        private PAProbe _probe;
        private BeamsetListDisplayModes _displayMode = BeamsetListDisplayModes.Vertical;
        private PABeamset _hilight;
        private TextBox _textBoxRename;
        private PABeamset _renaming;
        private Rectangle _addRegion;
        private static string AddCaption => SYTAREX.UI.Services.StaticLocalization.GetLocalizedString("Add Beamset");

        public BeamsetList()
        {
            SetStyle(ControlStyles.ResizeRedraw | ControlStyles.SupportsTransparentBackColor | ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer | ControlStyles.UserPaint, true);
            BackColor = Color.Transparent;
        }

        public PAProbe Probe
        {
            get { return _probe; }
            set
            {
                _probe = value;
                _hilight = null;
                DoLayout();
            }
        }

        public BeamsetListDisplayModes DisplayMode
        {
            get { return _displayMode; }
            set
            {
                _displayMode = value;
                DoLayout();
            }
        }

        /// <summary>Width the items take, valid after DoLayout.</summary>
        public int DisplayWidth { get; private set; }

        /// <summary>Height the items take, valid after DoLayout.</summary>
        public int DisplayHeight { get; private set; }

        /// <summary>
        /// Places every beamset's item region: rows of 22 px 2 px apart over the full width when
        /// Vertical, items as wide as their label side by side when Horizontal.
        /// </summary>
        public void DoLayout()
        {
            DisplayWidth = 0;
            DisplayHeight = 0;
            if (_probe != null)
            {
                using (Graphics g = CreateGraphics())
                {
                    int pos = 0;
                    foreach (PABeamset beamset in _probe.Beamsets)
                    {
                        if (_displayMode == BeamsetListDisplayModes.Vertical)
                        {
                            beamset.BeamsetListItemRegion = new Rectangle(0, pos, Width - 1, RowHeight);
                            pos += RowHeight + Gap;
                        }
                        else
                        {
                            int width = beamset.HorizontalWidth(g, this);
                            beamset.BeamsetListItemRegion = new Rectangle(pos, 0, width, Math.Min(RowHeight, Height - 1));
                            pos += width + Gap;
                        }
                    }
                    // The add item follows the beamsets, as a row (Vertical) or as wide as its caption (Horizontal).
                    if (_displayMode == BeamsetListDisplayModes.Vertical)
                        _addRegion = new Rectangle(0, pos, Width - 1, RowHeight);
                    else
                        _addRegion = new Rectangle(pos, 0, (int)g.MeasureString(AddCaption, Font).Width + 24, Math.Min(RowHeight, Height - 1));
                    pos += (_displayMode == BeamsetListDisplayModes.Vertical ? _addRegion.Height : _addRegion.Width) + Gap;
                    if (_displayMode == BeamsetListDisplayModes.Vertical)
                    {
                        DisplayWidth = Width;
                        DisplayHeight = pos;
                    }
                    else
                    {
                        DisplayWidth = pos;
                        DisplayHeight = RowHeight;
                    }
                }
            }
            Invalidate();
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            if (_probe == null) return;
            bool vertical = _displayMode == BeamsetListDisplayModes.Vertical;
            foreach (PABeamset beamset in _probe.Beamsets)
                beamset.PaintVertical(e.Graphics, this, beamset == _hilight, vertical && Enabled, Enabled);
            if (Enabled)
            {
                e.Graphics.DrawImage(ZennoRia.Properties.Resources.BeamSetAdd, _addRegion.X + 3, _addRegion.Y + _addRegion.Height / 2 - 8, 16, 16);
                TextRenderer.DrawText(e.Graphics, AddCaption, Font, new Rectangle(_addRegion.X + 22, _addRegion.Y, _addRegion.Width - 22, _addRegion.Height), ForeColor, TextFormatFlags.VerticalCenter | TextFormatFlags.Left);
            }
        }

        private PABeamset BeamsetAt(Point location)
        {
            if (_probe == null) return null;
            foreach (PABeamset beamset in _probe.Beamsets)
                if (beamset.BeamsetListItemRegion.Contains(location)) return beamset;
            return null;
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);
            PABeamset over = BeamsetAt(e.Location);
            if (over != _hilight)
            {
                _hilight = over;
                Invalidate();
            }
        }

        protected override void OnMouseLeave(EventArgs e)
        {
            base.OnMouseLeave(e);
            _hilight = null;
            Invalidate();
        }

        protected override void OnMouseClick(MouseEventArgs e)
        {
            base.OnMouseClick(e);
            PABeamset beamset = BeamsetAt(e.Location);
            if (beamset == null && e.Button == MouseButtons.Left && _probe != null && _addRegion.Contains(e.Location))
                ShowAddBeamset();
            if (beamset == null || e.Button != MouseButtons.Left) return;

            if (beamset.BeamsetListItemVisibleButtonRect.Contains(e.Location))
            {
                beamset.DisplayOnDrawing = !beamset.DisplayOnDrawing;
                beamset.UpdateProperties();
                Invalidate();
                Controller.RequestRender();
                Controller.UndoSnapshot("Beamset Visibility", null);
            }
            else if (_displayMode == BeamsetListDisplayModes.Vertical && beamset.BeamsetListItemRemoveButtonRect.Contains(e.Location))
                RemoveBeamset(beamset);
            else if (_displayMode == BeamsetListDisplayModes.Vertical && beamset.BeamsetListItemRenameButtonRect.Contains(e.Location))
                StartRename(beamset);
            else if (_displayMode == BeamsetListDisplayModes.Vertical && beamset.BeamsetListItemUpButtonRect.Contains(e.Location))
                MoveBeamset(beamset, -1);
            else if (_displayMode == BeamsetListDisplayModes.Vertical && beamset.BeamsetListItemDownButtonRect.Contains(e.Location))
                MoveBeamset(beamset, 1);
            else
                beamset.ShowProperties(PointToScreen(new Point(beamset.BeamsetListItemRegion.Left, beamset.BeamsetListItemRegion.Bottom)));
        }

        /// <summary>
        /// Opens the add-beamset gallery of the panel or popup that holds the list.
        /// </summary>
        private void ShowAddBeamset()
        {
            if (Parent is PAProbeEditSidePanel sidePanel) sidePanel.ShowAddBeamset();
            else if (Parent is PAProbeEditPanel panel) panel.ShowAddBeamset();
            else if (Parent is PAProbePropertiesPopup popup) popup.ShowAddBeamset();
        }

        private void RemoveBeamset(PABeamset beamset)
        {
            _probe.Beamsets.Remove(beamset);
            beamset.Delete();
            _hilight = null;
            DoLayout();
            Controller.RequestRender();
            Controller.UndoSnapshot("Remove Beamset", null);
        }

        /// <summary>
        /// Moves the beamset one place up (-1) or down (+1) in the probe's list; the first cannot
        /// move up nor the last down.
        /// </summary>
        private void MoveBeamset(PABeamset beamset, int step)
        {
            int index = _probe.Beamsets.IndexOf(beamset);
            int newIndex = index + step;
            if (newIndex < 0 || newIndex >= _probe.Beamsets.Count) return;
            _probe.Beamsets.RemoveAt(index);
            _probe.Beamsets.Insert(newIndex, beamset);
            DoLayout();
            Controller.RequestRender();
            Controller.UndoSnapshot("Move Beamset", null);
        }

        /// <summary>
        /// Edits the label in place over the item: Return keeps the new label, Escape or leaving
        /// the box drops it.
        /// </summary>
        private void StartRename(PABeamset beamset)
        {
            if (_textBoxRename == null)
            {
                _textBoxRename = new TextBox();
                _textBoxRename.BorderStyle = BorderStyle.None;
                _textBoxRename.Parent = this;
                _textBoxRename.LostFocus += (sender, e) => _textBoxRename.Visible = false;
                _textBoxRename.KeyDown += TextBoxRenameKeyDown;
            }
            _renaming = beamset;
            Rectangle rect = beamset.BeamsetListItemLabelRect;
            _textBoxRename.Bounds = new Rectangle(rect.X, rect.Y + 3, beamset.BeamsetListItemRenameButtonRect.X - rect.X - 2, rect.Height - 6);
            _textBoxRename.Text = beamset.Label;
            _textBoxRename.Visible = true;
            _textBoxRename.Focus();
        }

        private void TextBoxRenameKeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Return)
            {
                _renaming.Label = _textBoxRename.Text;
                _textBoxRename.Visible = false;
                _renaming.UpdateProperties();
                DoLayout();
                Controller.RequestRender();
                Controller.UndoSnapshot("Rename Beamset", null);
            }
            else if (e.KeyCode == Keys.Escape)
                _textBoxRename.Visible = false;
        }
    }
}
