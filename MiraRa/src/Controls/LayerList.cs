/*
 * A custom-painted layer list: one 22-pixel row per layer is drawn below an optional toolbar, and
 * mouse-ups on a row toggle visibility, toggle the lock or make that layer current, depending on
 * the x position. OnPaint, GetLayer and GetLayerBounds each rebuild the same row geometry (start
 * at toolbar height minus one, step ITEM_HEIGHT), so a layout change must go into all three.
 * Toolbar commands edit the shared esgLayers collection, then refresh button states, repaint, and
 * often push the current layer's lock state to the CADSurface and redraw it. Renaming uses one
 * hidden TextBox, with _layerRename and _renameOpenedByDoubleClick carrying its state across
 * mouse, key and focus events.
 */
namespace MiraRa.Controls;

using SYTAREX.UI.Popups;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

/// <summary>
/// LayerList
/// A user control that displays a list of layers, and provides controls to add, re-order, rename and
/// move geometries between layers.
/// </summary>
public partial class LayerList : UserControl {
    /// <summary>
    /// Row height in pixels, used alike by painting, hit testing, rename placement and BestHeight.
    /// </summary>
    private readonly int ITEM_HEIGHT = 22;
    private bool _blnShowToolbar = true;
    private bool _blnShowActiveLayer = true;
    private bool _blnShowLockState = true;
    private bool _blnUpdateLayers = true;
    /// <summary>
    /// Layer under the last mouse-up; OnDoubleClick reads it, because WinForms raises DoubleClick
    /// after the first click's MouseUp and before the second's.
    /// </summary>
    private esgLayer _mouseLayer;
    private Point _mouseLocation;
    private esgLayers _Layers;
    private Views.LayerStates _LayerStates;
    private esgLayer _layerRename;
    /// <summary>
    /// Set when a double-click actually showed the rename box, so the MouseUp that follows the
    /// double-click does not revert it straight away.
    /// </summary>
    private bool _renameOpenedByDoubleClick;
    private bool _isPinned;
    private CADSurface _CADSurface;

    /// <summary>
    /// ResizeRedraw repaints the whole list on resize, which the full-width rows need.
    /// </summary>
    public LayerList() {
        SetStyle(ControlStyles.ResizeRedraw | ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer, true);
        InitializeComponent();
    }

    public LayerList(CADSurface surface) {
        InitializeComponent();
        _CADSurface = surface;
    }

    public CADSurface CADSurface {
        get { return _CADSurface; }
        set { _CADSurface = value; }
    }

    /// <summary>
    /// Setting null disables the toolbar and makes OnPaint draw only the white background.
    /// </summary>
    public esgLayers Layers {
        get { return _Layers; }
        set {
            _Layers = value;
            UpdateToolbarState();
            Invalidate();
        }
    }

    /// <summary>
    /// When set, the eye icon and eye clicks use per-ID state from this object instead of each
    /// layer's own Visible flag.
    /// </summary>
    public Views.LayerStates LayerStates {
        get { return _LayerStates; }
        set {
            _LayerStates = value;
            Invalidate();
        }
    }

    public bool ShowToolbar {
        get => _blnShowToolbar;
        set {
            _blnShowToolbar = value;
            UpdateToolbarState();
        }
    }

    public bool ShowActiveLayer {
        get => _blnShowActiveLayer;
        set => _blnShowActiveLayer = value;
    }

    public bool IsPinned {
        get {
            return _isPinned;
        }
        set {
            _isPinned = value;
            UpdateToolbarState();
        }
    }

    public bool ShowLockState {
        get => _blnShowLockState;
        set => _blnShowLockState = value;
    }

    /// <summary>
    /// When false, an eye click changes only LayerStates; the layer's Visible flag and
    /// LayerVisibilityChanged are left alone.
    /// </summary>
    public bool UpdateLayers {
        get => _blnUpdateLayers;
        set => _blnUpdateLayers = value;
    }

    public event EventHandler LayerVisibilityChanged;
    public event EventHandler LayerVisibilityDeleted;
    public event EventHandler LayerAdded;
    public event EventHandler LayerDeleted;
    public event EventHandler ClosePressed;
    public event MouseEventHandler ToolbarMouseDown;
    public event MouseEventHandler ToolbarMouseUp;
    public event MouseEventHandler ToolbarMouseMove;

    /// <summary>
    /// Delete and Clone need at least two layers, Up is off for the first layer and Down for the
    /// last, and Move needs selected graphics; with three layers and the first current, Up is
    /// disabled and Down enabled.
    /// </summary>
    private void UpdateToolbarState() {

        if (!_blnShowToolbar) {
            toolbar.Visible = false;
            return;
        }
        
        toolbar.Visible = true;
        if (_Layers == null) {
            toolbar.Enabled = false;
            return;
        }
        else {
            toolbar.Enabled = true;
        }

        cmdDelete.Enabled = _Layers.Count > 1;
        cmdLayerUp.Enabled = _Layers.CurrentLayer != _Layers.FirstLayer;
        cmdLayerDown.Enabled = _Layers.CurrentLayer != _Layers.LastLayer;
        cmdCloneLayer.Enabled = _Layers.Count > 1;
        if (_isPinned)
            this.cmdPin.Image = Properties.Resources.Pin;
        else
            this.cmdPin.Image = Properties.Resources.PinSmall;

        cmdMoveGeometries.Enabled = _Layers.CountSelected > 0;
    }

    protected override void OnPaint(PaintEventArgs e) {
        e.Graphics.FillRectangle(Brushes.White, ClientRectangle);

        // Rows start at toolbar height minus one, so the first row's top border overlaps the
        // toolbar's bottom edge; with a 30-pixel toolbar the rows start at 29, 51, 73.
        int y = 0;
        if (_blnShowToolbar) {
            y += toolbar.Height - 1;
        }

        if (_Layers == null) {
            return;
        }

        foreach (esgLayer Layer in _Layers) {
            var itemRectangle = new Rectangle(0, y, Width, ITEM_HEIGHT);
            // Widening by one pixel on each side pushes the side border lines just outside the
            // client area, so only the top and bottom separators show.
            itemRectangle.X -= 1;
            itemRectangle.Width += 2;

            if (Layer == Layers.CurrentLayer && _blnShowActiveLayer) {
                e.Graphics.FillRectangle(Brushes.Orange, itemRectangle);
            }
            else {
                e.Graphics.FillRectangle(Brushes.WhiteSmoke, itemRectangle);
            }

            e.Graphics.DrawRectangle(Pens.Gray, itemRectangle);

            if (_LayerStates!=null) {
                if (_LayerStates.GetLayerVisible(Layer.ID))
                    e.Graphics.DrawImage(Properties.Resources.VisibilityVisible, 4, itemRectangle.Top + 4);
                else
                    e.Graphics.DrawImage(Properties.Resources.VisibilityHidden, 4, itemRectangle.Top + 4);

            }
            else {
                if (Layer.Visible)
                    e.Graphics.DrawImage(Properties.Resources.VisibilityVisible, 4, itemRectangle.Top + 4);
                else
                    e.Graphics.DrawImage(Properties.Resources.VisibilityHidden, 4, itemRectangle.Top + 4);
            }    

            // Text starts at x 24 when the lock column is hidden and at 42 when the lock icon is
            // drawn at x 24.
            int offset = 24;
            if (_blnShowLockState) {
                offset += 18;

                if (Layer.Locked)
                    e.Graphics.DrawImage(Properties.Resources.EditDisabled, 24, itemRectangle.Top + 4);
                else
                    e.Graphics.DrawImage(Properties.Resources.EditEnabled, 24, itemRectangle.Top + 4);
            }

            e.Graphics.DrawString(Layer.Name, Font, Brushes.Black, offset, itemRectangle.Top + 4);
            y += ITEM_HEIGHT;
        }
    }

    private void cmdAdd_Click(object sender, EventArgs e) {
        var layer = new esgLayer("");
        // The default name comes from the count, so three layers give "Layer 4"; the new layer
        // then becomes current and its rename box opens at once.
        layer.Name = String.Format("Layer {0}", _Layers.Count + 1);

        _Layers.Add(layer);
        _Layers.CurrentLayer = layer;

        RequestHeightResize();
        Invalidate();

        RenameLayer(layer);
        UpdateToolbarState();

        _CADSurface.LayerLocked = false;
        _CADSurface.UpdateToolbarState(false);

        LayerAdded?.Invoke(this, null);
    }

    /// <summary>
    /// The layer collection's own LayerStates saves only when no external LayerStates is attached.
    /// </summary>
    private void RaiseLayerVisibilityChanged() {
        LayerVisibilityChanged?.Invoke(this, null);

        if (_LayerStates==null)
            _Layers.LayerStates.SaveLayerStates(_Layers);
    }

    protected override void OnMouseUp(MouseEventArgs e) {
        base.OnMouseUp(e);

        // Any open rename is reverted first, unless it was just opened by a double-click. The
        // FinishRename below then writes back the restored name, so it only hides the box and
        // clears the pending layer.
        if (!_renameOpenedByDoubleClick)
            CancelRename();
        _renameOpenedByDoubleClick = false;

        _mouseLayer = GetLayer(e.Location);
        _mouseLocation = e.Location;

        if (_mouseLayer != null) {

            // Hit zones match the icons drawn at x 4 and x 24: x 4 to 20 is the eye, 24 to 40 the
            // lock; with the lock column hidden, clicks right of the eye change nothing.
            if (_mouseLocation.X > 3 && _mouseLocation.X < 21) {
                // Toggle layer visible state
                if (this._LayerStates!=null)
                    _LayerStates.ToggleLayerVisible(_mouseLayer.ID);
                // With both LayerStates set and UpdateLayers true, the external state and the
                // layer's flag are toggled.
                if (_blnUpdateLayers) {
                    _mouseLayer.Visible = !_mouseLayer.Visible;
                    RaiseLayerVisibilityChanged();
                }
            }
            else if (_mouseLocation.X > 23 && _mouseLocation.X < 41 && _blnShowLockState) {
                _mouseLayer.Locked = !_mouseLayer.Locked;
                // The surface's lock state follows only the current layer, so locking another row
                // leaves the surface alone.
                if (_mouseLayer.ID == _Layers.CurrentLayer.ID) {
                    _CADSurface.LayerLocked = _mouseLayer.Locked;
                    _CADSurface.UpdateToolbarState(false);
                }
            }
            else if (_blnShowLockState) {
                // Set the current layer
                _Layers.CurrentLayer = _mouseLayer;
                UpdateToolbarState();
                _CADSurface.LayerLocked = _Layers.CurrentLayer.Locked;
                _CADSurface.UpdateToolbarState(false);
            }

            Invalidate();
        }
        else {
            FinishRename();
        }
    }

    protected override void OnDoubleClick(EventArgs e) {
        base.OnDoubleClick(e);

        RenameLayer(_mouseLayer);
        // RenameLayer returns early for a null layer or one not in the list, so the flag is true
        // only if the box is really showing.
        _renameOpenedByDoubleClick = txtRename.Visible;
    }

    private void RenameLayer(esgLayer Layer) {
        if (Layer == null) {
            return;
        }

        Rectangle layerRect = GetLayerBounds(Layer);
        if (layerRect == Rectangle.Empty) {
            return;
        }

        _layerRename = Layer;
        // Places the box over the row past the icons and stretches it to two pixels from the right
        // edge; with Width 324 and row X -1 it gets Left 42 and Width 280.
        txtRename.Left = layerRect.X + 43;
        txtRename.Top = layerRect.Y + 1;
        txtRename.Width = Width - txtRename.Left - 2;
        txtRename.Visible = true;
        txtRename.Text = _layerRename.Name;
        txtRename.SelectAll();
        txtRename.Focus();
    }

    /// <summary>
    /// Returns the first row whose rectangle holds the point, or null over the area below the last
    /// row.
    /// </summary>
    private esgLayer GetLayer(Point location) {
        if (_Layers == null) {
            return null;
        }

        int y = 0;
        if (_blnShowToolbar) {
            y = toolbar.Height - 1;
        }

        foreach (esgLayer layer in _Layers) {
            var itemRectangle = new Rectangle(0, y, Width, ITEM_HEIGHT);
            itemRectangle.X -= 1;
            itemRectangle.Width += 2;

            if (itemRectangle.Contains(location)) {
                return layer;
            }
            y += ITEM_HEIGHT;
        }
        return null;
    }

    /// <summary>
    /// Returns Rectangle.Empty when there is no collection or the layer is not in it; RenameLayer
    /// uses that to skip.
    /// </summary>
    private Rectangle GetLayerBounds(esgLayer Layer) {
        if (_Layers == null) {
            return Rectangle.Empty;
        }

        int y = 0;
        if (_blnShowToolbar) {
            y = toolbar.Height - 1;
        }

        foreach (esgLayer layer in _Layers) {
            if (layer == Layer) {
                var itemRectangle = new Rectangle(0, y, Width, ITEM_HEIGHT);
                itemRectangle.X -= 1;
                itemRectangle.Width += 2;
                return itemRectangle;
            }
            y += ITEM_HEIGHT;
        }
        return Rectangle.Empty;
    }

    /// <summary>
    /// Writes the text unchecked, empty allowed; toolbar commands call this first so a pending edit
    /// lands before the collection changes.
    /// </summary>
    private void FinishRename() {
        if (_layerRename != null) {
            _layerRename.Name = txtRename.Text;
            _layerRename = null;
        }
        txtRename.Visible = false;
        Invalidate();
    }

    /// <summary>
    /// Restores the text but keeps _layerRename, so a later FinishRename writes back the unchanged
    /// name and clears it; does nothing while the box is hidden.
    /// </summary>
    private void CancelRename() {
        if (!txtRename.Visible) {
            return;
        }
        if (_layerRename != null) {
            txtRename.Text = _layerRename.Name;
        }
        txtRename.Visible = false;
        Invalidate();
    }

    private void txtRename_KeyDown(object sender, KeyEventArgs e) {
        if (e.KeyCode == Keys.Return) {
            FinishRename();
        }
        else if (e.KeyCode == Keys.Escape) {
            CancelRename();
        }
    }

    /// <summary>
    /// Escape is also caught here; when KeyDown then sees Escape, the box is already hidden and
    /// CancelRename returns at once.
    /// </summary>
    private void txtRename_PreviewKeyDown(object sender, PreviewKeyDownEventArgs e) {
        if (e.KeyCode == Keys.Escape) {
            CancelRename();
        }
    }

    /// <summary>
    /// Commits the edit; the result on focus loss depends on whether Leave, which reverts, has run
    /// first.
    /// </summary>
    private void txtRename_LostFocus(object sender, EventArgs e) {
        FinishRename();
    }

    private void cmdClose_Click(object sender, System.EventArgs e) {
        ClosePressed?.Invoke(this, e);
    }

    private void cmdMoveGeometries_Click(object sender, EventArgs e) {
        FinishRename();

        if (_Layers.CurrentLayer == null) {
            return;
        }

        // Selected graphics are gathered first so no layer is modified while it is being
        // enumerated; selected graphics already on the current layer stay put.
        var toMove = new List<esgGraphic>();

        foreach (esgLayer layer in _Layers) {
            if (layer != _Layers.CurrentLayer) {

                foreach (esgGraphic graphic in layer) {
                    if (graphic.Selected) {
                        toMove.Add(graphic);
                    }
                }
            }
        }

        // Each graphic is removed from the first non-current layer holding it, then all are
        // appended to the current layer in collection order.
        foreach (esgGraphic graphic in toMove) {
            foreach (esgLayer layer in _Layers) {
                if (layer != _Layers.CurrentLayer && layer.Contains(graphic)) {
                    layer.Remove(graphic);
                    break;
                }
            }
        }

        foreach (esgGraphic graphic in toMove) {
            _Layers.CurrentLayer.Add(graphic);
        }

        RefreshDrawing();
    }

    private void cmdLayerUp_Click(object sender, EventArgs e) {
        FinishRename();

        esgLayer currentLayer = _Layers.CurrentLayer;
        // Moves the current layer one place up by removal and reinsertion, e.g. index 2 to 1;
        // UpdateToolbarState disables Up on the first layer, which keeps position - 1 at zero or
        // above.
        int position = _Layers.IndexOf(currentLayer);
        _Layers.Remove(currentLayer);
        _Layers.Insert(position - 1, currentLayer);

        Invalidate();
        UpdateToolbarState();
        LayerVisibilityChanged?.Invoke(this, null);
        RefreshDrawing();
    }

    private void cmdLayerDown_Click(object sender, EventArgs e) {
        FinishRename();

        esgLayer currentLayer = _Layers.CurrentLayer;
        int position = _Layers.IndexOf(currentLayer);
        _Layers.Remove(currentLayer);
        _Layers.Insert(position + 1, currentLayer);

        Invalidate();
        UpdateToolbarState();
        LayerVisibilityChanged?.Invoke(this, null);
        RefreshDrawing();
    }

    private void cmdDelete_Click(object sender, EventArgs e) {
        FinishRename();

        // Only a layer holding graphics asks for confirmation; an empty one is removed at once.
        if (_Layers.CurrentLayer.Count > 0) {

            if (MessageBox.Show
                (
                    "Are you sure you want to delete this layer?\n"
                        + _Layers.CurrentLayer.Count + " graphics in the layer will be also deleted.",
                    "Delete Layer",
                    MessageBoxButtons.OKCancel,
                    MessageBoxIcon.Exclamation
                )
                != DialogResult.OK
               ) {
                return;
            }
        }

        int index = _Layers.IndexOf(_Layers.CurrentLayer);
        _Layers.Remove(_Layers.CurrentLayer);
        // When the removed layer was last, the index steps back; with three layers and index 2 it
        // becomes 1. Delete is enabled only for two or more layers, so a neighbour always remains.
        if (index > _Layers.Count - 1) {
            index--;
        }
        _Layers.CurrentLayer = _Layers[index];

        RequestHeightResize();
        Invalidate();
        UpdateToolbarState();

        _CADSurface.LayerLocked = _Layers.CurrentLayer.Locked;
        _CADSurface.UpdateToolbarState(false);

        LayerVisibilityDeleted?.Invoke(this, null);
        RefreshDrawing();

        LayerDeleted?.Invoke(this, null);
    }

    private void LayerList_Load(object sender, System.EventArgs e) {
        // Localization failures are swallowed so the control still loads with its designer texts.
        try {
            CADLocalization.LocalizeControls(this);
            CADLocalization.LocalizeComponents(components);
        } catch (Exception) {
        }
    }

    private void cmdRename_Click(object sender, EventArgs e) {
        RenameLayer(_Layers.CurrentLayer);
    }

    private void RefreshDrawing() {
        _CADSurface.RefreshDrawing();
    }

    private void cmdCloneLayer_Click(object sender, EventArgs e) {
        esgLayer layer = _Layers.CurrentLayer;
        if (layer == null)
            return;
             
        // The copy is appended at the end under the source name with "New " in front, receives
        // cloned graphics and becomes current.
        esgLayer newLayer = new esgLayer("New " + layer.Name);
        _Layers.Add(newLayer);
        layer.CloneGraphicsToLayer(newLayer);
        _Layers.CurrentLayer = newLayer;

        RequestHeightResize();
        Invalidate();
        UpdateToolbarState();
    }

    private void toolbar_MouseDown(object sender, MouseEventArgs e) {
        ToolbarMouseDown?.Invoke(sender, e);
    }

    private void toolbar_MouseMove(object sender, MouseEventArgs e) {
        ToolbarMouseMove?.Invoke(sender, e);
    }

    private void toolbar_MouseUp(object sender, MouseEventArgs e) {
        ToolbarMouseUp?.Invoke(sender, e);
    }

    private void cmdPin_Click(object sender, EventArgs e) {
        // Same effect as the IsPinned setter: UpdateToolbarState swaps the pin image.
        _isPinned = !_isPinned;
        UpdateToolbarState();
    }

    public int BestHeight() {
        // Toolbar height plus one row per layer; a 30-pixel toolbar and four layers give 118.
        return toolbar.Height + (_Layers.Count * ITEM_HEIGHT);
    }

    private void RequestHeightResize() {
        // Resizing happens only when the control sits directly inside a frmLayers window.
        if (this.Parent as frmLayers is frmLayers frm)
            frm.AutoSizeHeight();
    }

    private void txtRename_Leave(object sender, EventArgs e) {
        // Reverts the text; if this runs before LostFocus, the following FinishRename writes back
        // the layer's unchanged name.
        CancelRename();
    }
}
