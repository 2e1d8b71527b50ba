/*
 * Provides a picker control that paints its current value and, when clicked, opens a popup that
 * lists its string items under a filter box. The picker owns the item list and the value. The
 * popup content reads the picker's Items each time it rebuilds and calls back into the picker when
 * a node is clicked. The popup and its content are created on the first open and then reused, so
 * the filter text and popup size carry over from one open to the next. Changed is raised when a
 * selection is applied through SelectItem or DropDownOnViewSelected, never by the Value setter.
 */
using SYTAREX.Services;
using SYTAREX.UI.Graphite;
using SYTAREX.UI.Plastic;
using SYTAREX.UI.Popups;
using SYTAREX.UI.Properties;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace SYTAREX.UI
{
    /// <summary>
    /// A single-line picker that shows Value and opens a filterable popup list of Items when
    /// clicked.
    /// </summary>
    public class DropDownList : Control
    {
        /// <summary>
        /// The popup content and its host both stay null until the first ShowDropDown, and InitList
        /// creates them together.
        /// </summary>
        private DropDownListDropDown _dropdownList;
        private Popup _popup;
        private bool _dropDownInitialized;
        /// <summary>
        /// The mouse-down and mouse-over flags only feed the paint style, and every handler that
        /// changes them also requests a repaint.
        /// </summary>
        private bool _isMouseDown;
        private bool _isMouseOver;
        private bool _isReadOnly;
        /// <summary>
        /// Starts empty and is replaced through Value, SelectItem or DropDownOnViewSelected.
        /// </summary>
        protected string _value = "";
        private Image _image;

        public event SimpleEventHandler Changed;

        public event SimpleEventHandler BeforeDropDown;

        public DropDownList()
        {
            // UserPaint with double buffering draws everything in OnPaint without flicker, and
            // ResizeRedraw repaints the whole control on each resize.
            this.SetStyle(ControlStyles.ResizeRedraw |
                ControlStyles.UserPaint |
                ControlStyles.AllPaintingInWmPaint |
                ControlStyles.DoubleBuffer, true);

            // Height is fixed at 22 through equal minimum and maximum heights, while width can
            // range from 100 to 2000.
            MinimumSize = new Size(100, 22);
            MaximumSize = new Size(2000, 22);
            Height = 22;
        }

        internal List<string> _items = new List<string>();

        /// <summary>
        /// Returns the live list, so callers add and remove entries directly, and the popup shows
        /// those changes the next time it rebuilds.
        /// </summary>
        public List<string> Items
        {
            get { return _items; }
        }

        public string Value
        {
            get { return _value; }
            // Setting Value from code does not raise Changed. Only a selection in the popup does.
            set
            {
                _value = value;
                Invalidate();
            }
        }


        public Image Image
        {
            get { return _image; }
            set
            {
                _image = value;
                Invalidate();
            }
        }

        /// <summary>
        /// Read-only blocks opening in OnClick, draws the text in grey and passes false as the
        /// enabled flag to DrawPicker, but it leaves Enabled itself unchanged.
        /// </summary>
        public bool ReadOnly
        {
            get { return _isReadOnly; }
            set
            {
                _isReadOnly = value;
                Invalidate();
            }
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            Graphics g = e.Graphics;
            // The text argument is empty here because the value is drawn separately below, where
            // it can be trimmed with an ellipsis and coloured by ReadOnly.
            ControlRenderHelper.DrawPicker(g,
                ClientRectangle,
                ControlRenderHelper.StyleFromFlags(_isMouseOver, Enabled, _isMouseDown, false, _isReadOnly),
                _image, "", Font, !_isReadOnly && this.Enabled, StringAlignment.Near);

            Rectangle rText = ClientRectangle;
            // Removes 2 px from each side, so a 100 px wide control leaves 96 px, and 84 px once
            // the arrow area is taken off.
            rText.Inflate(-2, 0);
            rText.Height--;
            // Keeps the text out of the 12 px on the right, which DrawPicker uses for the drop
            // arrow.
            rText.Width -= 12;
            if (_image != null)
            {
                // Moves the text start past the image plus a 3 px gap.
                rText = rText.NudgeLeftSide(_image.Width + 3);
            }

            using (StringFormat sf = new StringFormat())
            {
                sf.LineAlignment = StringAlignment.Center;
                sf.Trimming = StringTrimming.EllipsisCharacter;
                sf.FormatFlags = StringFormatFlags.NoWrap;
                if (_isReadOnly)
                {
                    g.DrawString(_value, this.Font, Brushes.DimGray, rText, sf);
                }
                else
                {
                    g.DrawString(_value, this.Font, Brushes.Black, rText, sf);
                }
            }

            // Runs after the standard drawing, so subclasses paint on top of it.
            this.DoOwnerDraw(e);
        }

        /// <summary>
        /// Empty hook for subclasses, called at the end of every paint with the same Graphics.
        /// </summary>
        public virtual void DoOwnerDraw(PaintEventArgs e)
        {
        }

        /// <summary>
        /// The popup is built on first open. BeforeDropDown fires before RefreshList so handlers
        /// can fill Items in time.
        /// </summary>
        private void ShowDropDown()
        {
            if (_dropdownList == null) InitList();

            if (BeforeDropDown != null) BeforeDropDown(this);
            _dropdownList.RefreshList();
            _popup.ShowSmartPlacement(this);
            // Focus goes to the filter box so typing filters the list straight away.
            _dropdownList.FocusFilter();
        }

        /// <summary>
        /// Only empties Items. The popup keeps its current nodes until the next open or filter
        /// change rebuilds them.
        /// </summary>
        public void ClearList()
        {
            _items.Clear();
        }

        private void InitList()
        {
            _dropdownList = new DropDownListDropDown(this);
            // Size is fixed when the popup is first created, so later width changes are not
            // reflected. Height is half the screen working area minus this control: a 1040 px area
            // gives 520 - 22 = 498.
            int iWidth = Width;
            int iScreenHeight = sytarexScreen.GetControlScreen(this).WorkingArea.Height;

            int iHeight = iScreenHeight / 2 - this.Height;

            _dropdownList.Size = new Size(iWidth, iHeight);

            _popup = new Popup(_dropdownList);
            _popup.ResizeContents();
        }

        protected override void OnClick(System.EventArgs e)
        {
            base.OnClick(e);
            // A read-only picker never opens its popup.
            if (_isReadOnly == false) ShowDropDown();
        }

        protected override void OnMouseEnter(System.EventArgs e)
        {
            base.OnMouseEnter(e);
            _isMouseOver = true;
            Invalidate();
        }

        protected override void OnMouseLeave(System.EventArgs e)
        {
            base.OnMouseLeave(e);
            _isMouseOver = false;
            Invalidate();
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown(e);

            // Pressing hands focus to the parent, so this control does not take keyboard focus
            // from a click.
            if (Parent != null) Parent.Focus();

            _isMouseDown = true;
            Invalidate();
        }

        protected override void OnMouseUp(MouseEventArgs e)
        {
            base.OnMouseUp(e);
            _isMouseDown = false;
            Invalidate();
        }

        /// <summary>
        /// Applies the value the same way SelectItem does, including raising Changed, which the
        /// Value setter does not do.
        /// </summary>
        internal void DropDownOnViewSelected(string viewName)
        {
            _value = viewName;
            this.Invalidate();
            if (Changed != null) Changed(this);
        }

        internal void RaiseChanged()
        {
        }

        /// <summary>
        /// Receives the clicked node's text, which RefreshList copied from an Items entry.
        /// </summary>
        internal void SelectItem(string item)
        {
            _value = item;
            Invalidate();
            if (Changed != null) Changed(this);
        }
    }

    /// <summary>
    /// Popup content for DropDownList: a filter box over a list built from the parent's Items.
    /// </summary>
    class DropDownListDropDown : PopupContentUserControl
    {
        private string _currentItem;

        /// <summary>
        /// Back-reference used to read Items when rebuilding and to pass the clicked selection
        /// back.
        /// </summary>
        private DropDownList _parent;


        private System.ComponentModel.IContainer components;

        private Panel panel1;
        private ToolButton btnFilterRows;
        private TextBox txtFilterRows;
        private GraphiteTree list;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DropDownListDropDown));
            this.panel1 = new System.Windows.Forms.Panel();
            this.btnFilterRows = new SYTAREX.UI.Plastic.ToolButton();
            this.txtFilterRows = new System.Windows.Forms.TextBox();
            this.list = new SYTAREX.UI.Graphite.GraphiteTree();
            this.panel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.btnFilterRows);
            this.panel1.Controls.Add(this.txtFilterRows);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel1.Location = new System.Drawing.Point(3, 3);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(283, 24);
            this.panel1.TabIndex = 6;
            // 
            // btnFilterRows
            // 
            this.btnFilterRows.BackgroundStyle = SYTAREX.UI.Plastic.ToolButton.ToolButtonBackground.Normal;
            this.btnFilterRows.ButtonStyle = SYTAREX.UI.Plastic.ToolButton.ToolButtonStyle.RowFull;
            this.btnFilterRows.ButtonType = SYTAREX.UI.Plastic.ToolButton.ToolButtonType.Normal;
            this.btnFilterRows.Checked = false;
            this.btnFilterRows.CustomDraw = null;
            this.btnFilterRows.DialogResult = System.Windows.Forms.DialogResult.None;
            this.btnFilterRows.Dock = System.Windows.Forms.DockStyle.Right;
            this.btnFilterRows.DropArrowBehaviour = SYTAREX.UI.Plastic.ToolButton.ToolButtonDropStyle.Always;
            this.btnFilterRows.DropDownControl = null;
            this.btnFilterRows.DropDownMenu = null;
            this.btnFilterRows.Font = new System.Drawing.Font("Tahoma", 8.25F);
            this.btnFilterRows.Image = global::SYTAREX.UI.Properties.Resources.FilterClear;
            this.btnFilterRows.Location = new System.Drawing.Point(259, 0);
            this.btnFilterRows.Margin = new System.Windows.Forms.Padding(2);
            this.btnFilterRows.MaximumSize = new System.Drawing.Size(200, 22);
            this.btnFilterRows.MinimumSize = new System.Drawing.Size(24, 22);
            this.btnFilterRows.Name = "btnFilterRows";
            this.btnFilterRows.ShowArrow = false;
            this.btnFilterRows.ShowDisabledBackground = true;
            this.btnFilterRows.Size = new System.Drawing.Size(24, 22);
            this.btnFilterRows.TabIndex = 1;
            this.btnFilterRows.TextAlignment = SYTAREX.UI.Plastic.ToolButton.TextAlignments.Left;
            this.btnFilterRows.Click += new System.EventHandler(this.btnFilterRows_Click);
            // 
            // txtFilterRows
            // 
            this.txtFilterRows.Dock = System.Windows.Forms.DockStyle.Fill;
            this.txtFilterRows.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Bold);
            this.txtFilterRows.Location = new System.Drawing.Point(0, 0);
            this.txtFilterRows.Margin = new System.Windows.Forms.Padding(0);
            this.txtFilterRows.Name = "txtFilterRows";
            this.txtFilterRows.Size = new System.Drawing.Size(283, 22);
            this.txtFilterRows.TabIndex = 0;
            this.txtFilterRows.TextChanged += new System.EventHandler(this.txtFilterRows_TextChanged);
            // 
            // list
            // 
            this.list.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.list.Dock = System.Windows.Forms.DockStyle.Fill;
            this.list.DrawMode = System.Windows.Forms.TreeViewDrawMode.OwnerDrawAll;
            this.list.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Bold);
            this.list.FullRowSelect = true;
            this.list.GlyphChecked = ((System.Drawing.Bitmap)(resources.GetObject("list.GlyphChecked")));
            this.list.GlyphUnChecked = ((System.Drawing.Bitmap)(resources.GetObject("list.GlyphUnChecked")));
            this.list.HilightBackground = System.Drawing.Color.RoyalBlue;
            this.list.HilightText = System.Drawing.Color.White;
            this.list.HotTracking = true;
            this.list.ImageIndex = 0;
            this.list.Location = new System.Drawing.Point(3, 27);
            this.list.Name = "list";
            this.list.SelectedImageIndex = 0;
            this.list.Selecting = false;
            this.list.ShowLines = false;
            this.list.ShowPlusMinus = false;
            this.list.ShowRootLines = false;
            this.list.Size = new System.Drawing.Size(283, 449);
            this.list.TabIndex = 7;
            this.list.NodeMouseClick += new System.Windows.Forms.TreeNodeMouseClickEventHandler(this.lstViews_NodeMouseClick);
            // 
            // DropDownListDropDown
            // 
            this.BackColor = System.Drawing.Color.White;
            this.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.Controls.Add(this.list);
            this.Controls.Add(this.panel1);
            this.Name = "DropDownListDropDown";
            this.Padding = new System.Windows.Forms.Padding(3);
            this.Size = new System.Drawing.Size(289, 479);
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.ResumeLayout(false);

        }

        internal DropDownListDropDown(DropDownList parent)
        {
            _parent = parent;
            InitializeComponent();
            // Cleared so nodes draw without icons.
            list.ImageList = null;
        }

        /// <summary>
        /// Selects the first node whose text matches, ignoring case. With no match, the current
        /// selection is left unchanged.
        /// </summary>
        public void SelectItem(string item)
        {
            // Checks only top-level nodes, which are the only nodes RefreshList creates.
            foreach (TreeNode r in list.Nodes)
            {
                if (string.Compare(r.Text, item, true) == 0)
                {
                    list.SelectedNode = r;
                    return;
                }
            }
        }

        /// <summary>
        /// Rebuilds all nodes from the parent's Items on every call. A node is kept when the filter
        /// is empty or its text contains the filter, ignoring case.
        /// </summary>
        internal void RefreshList()
        {
            list.SuspendLayout();
            // The selection is cleared first, so a filter that hides the previously selected entry
            // leaves nothing selected.
            list.Clear();
            list.SelectedNode = null;
            foreach (string c in _parent.Items)
            {
                // With the filter "ab", "Table" is kept and "Bar" is dropped, since the match is a
                // substring match that ignores case.
                if (string.IsNullOrEmpty(txtFilterRows.Text) || c.Contains(txtFilterRows.Text, true))
                {
                    TreeNode item = list.Nodes.Add(c);
                    item.ImageKey = "";

                    // Reselects the node that matches _currentItem, ignoring case, so the
                    // highlight survives filtering.
                    if (string.Compare(item.Text, _currentItem, true) == 0)
                    {
                        list.SelectedNode = item;
                    }
                }
            }
            list.ResumeLayout();
        }

        private void txtFilterRows_TextChanged(object sender, EventArgs e)
        {
            // Every keystroke rebuilds the whole node list from the parent's Items.
            RefreshList();
        }

        private void lstViews_NodeMouseClick(object sender, TreeNodeMouseClickEventArgs e)
        {
            // The value is applied and Changed is raised before the popup closes.
            _parent.SelectItem(e.Node.Text);
            // Closing comes after the selection is applied, so Changed handlers run while the
            // popup is still open.
            ClosePopup();
        }

        private void btnFilterRows_Click(object sender, EventArgs e)
        {
            // Clearing the text fires TextChanged, which refreshes the list without a filter.
            txtFilterRows.Text = "";
        }

        public void FocusFilter()
        {
            // The filter text is not cleared between opens, so the filter from a previous open
            // still applies when the box gets focus.
            txtFilterRows.Focus();
        }
    }
}
