/*
 * Renders and edits a single criteria row of a filter builder: a field picker, an operator picker,
 * one or two value editors and an optional units picker, all hit-tested and painted by hand except
 * the editors. Choosing a field or operator goes through UpdateOperatorState, which reads the
 * operator element in the owner's operators XML and rebuilds the editors, units and second-value
 * label before calling DoLayout. Typing restarts a timer whose tick validates the editors and
 * notifies the owning FilterBuilder. Where turns the current state into a criteria string, and
 * XmlLoad/XmlSave persist the row as attributes.
 */
using SYTAREX.Services;
using SYTAREX.UI.Plastic;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using System.Xml;

namespace SYTAREX.UI.Graphite
{
    /// <summary>
    /// Criteria row control; most state lives in the private fields below and is reset by
    /// UpdateOperatorState whenever the operator changes.
    /// </summary>
    public class FilterBuilderItem : UserControl
    {
        /// <summary>
        /// Null means the row is the empty placeholder row that only offers "Select field" instead
        /// of a real criterion.
        /// </summary>
        internal FilterBuilderField _field;
        internal FilterBuilder _filterBuilder;
        /// <summary>
        /// Hit-test and paint areas; _rectField and _rectOperator are fixed in the constructor,
        /// while the others are recomputed by DoLayout on every resize or operator change.
        /// </summary>
        private Rectangle _rectField;
        private Rectangle _rectOperator;
        private Rectangle _rectRemove;
        private Rectangle _rectValue1;
        private Rectangle _rectValue2;
        private Rectangle _rectUnits;
        /// <summary>
        /// Last mouse-down and mouse-move positions, used by painting to pick pressed and hover
        /// colours; Point.Empty means no such state.
        /// </summary>
        private Point _ptMouseDown;
        private Point _ptMouseMove;
        private PlasticContextMenuStrip _popupMenu = new PlasticContextMenuStrip();
        /// <summary>
        /// The operator element currently in effect; its attributes (Criteria, Units, Modifier,
        /// ValueList and so on) drive validation and Where.
        /// </summary>
        private XmlElement _nodeOperator;
        private TextBox _txtValue2;
        /// <summary>
        /// Area for the text drawn between the first and second value editors; its width is set
        /// from the measured Text2Label string.
        /// </summary>
        private Rectangle _rectValue2Label = Rectangle.Empty;
        private string _strText2Label = "";
        private TextBox _txtValue1;
        private ComboBox _cboValue1;
        /// <summary>
        /// Alias for whichever of _txtValue1 or _cboValue1 is currently shown, so callers read and
        /// write the first value without knowing which editor is in use.
        /// </summary>
        private Control _value1;
        private string _strOperatorName = "";
        /// <summary>
        /// Units offered by the current operator, parsed from its comma-separated Units attribute;
        /// _strUnit holds the selected one.
        /// </summary>
        private string[] _astrUnits = new string[0];
        private string _strUnit = "";
        /// <summary>
        /// When "-" TextValue subtracts the entered amount from the current date instead of adding
        /// it.
        /// </summary>
        private string _strModifier = "";
        /// <summary>
        /// Debounce timer restarted on every value change; OnChanged only runs after typing pauses
        /// for one interval (the Windows Forms default, since none is set).
        /// </summary>
        private Timer _timerTypeChange;

        /// <summary>
        /// Layout sizes in pixels; the row height of 24 leaves room for a 19-pixel combo plus
        /// borders.
        /// </summary>
        public const int WIDTH_FIELD = 170;
        private const int WIDTH_OPERATOR = 120;
        private const int WIDTH_UNIT = 70;
        public const int COMBO_HEIGHT = 19;
        private const int PAD = 5;

        /// <summary>
        /// Lays out the fixed rectangles, creates the debounce timer and, when a field is supplied,
        /// applies that field's first operator so the row starts with editors in place.
        /// </summary>
        public FilterBuilderItem(FilterBuilder FilterBuilder, FilterBuilderField Field = null)
        {
            // Double-buffered, owner-drawn painting avoids flicker because the row repaints on
            // every mouse move.
            SetStyle(
                ControlStyles.ResizeRedraw |
                ControlStyles.Selectable |
                ControlStyles.AllPaintingInWmPaint |
                ControlStyles.OptimizedDoubleBuffer, true);

            SuspendLayout();
            AutoScaleMode = AutoScaleMode.None;
            MaximumSize = new Size(20000, 24);
            MinimumSize = new Size(200, 24);
            Margin = new Padding(0);
            Dock = DockStyle.Top;
            Font = new Font("Tahoma", 8, FontStyle.Bold);

            _filterBuilder = FilterBuilder;
            _field = Field;
            _popupMenu.ShowImageMargin = false;

            // Field combo sits at (3,2) 170x19, so the operator combo starts at X 178 and ends at
            // 298.
            _rectField = new Rectangle(3, 2, WIDTH_FIELD, COMBO_HEIGHT);
            _rectOperator = new Rectangle(
                _rectField.Right + PAD,
                _rectField.Top,
                WIDTH_OPERATOR,
                COMBO_HEIGHT);

            // The label and units areas start as copies of the operator box; DoLayout later moves
            // both to the right of the first value editor.
            _rectValue2Label = new Rectangle(_rectOperator.Location, _rectOperator.Size);
            _rectUnits = new Rectangle(_rectOperator.X, _rectOperator.Y, WIDTH_UNIT, COMBO_HEIGHT);

            this.DoLayout();

            _timerTypeChange = new Timer();
            _timerTypeChange.Tick += timerTypeChange_Tick;

            // Must run after the timer is created, because applying an operator can change editor
            // text and fire ValueChanged.
            if (_field != null)
                SetDefaultOperator();

            ResumeLayout();
        }

        /// <summary>
        /// Disposes the child editors and popup menu; _value1 is only an alias and so is just
        /// cleared.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            try
            {
                _value1 = null;

                if (_cboValue1 != null)
                {
                    _cboValue1.Dispose();
                    _cboValue1 = null;
                }

                if (_txtValue1 != null)
                {
                    _txtValue1.Dispose();
                    _txtValue1 = null;
                }


                if (_txtValue2 != null)
                {
                    _txtValue2.Dispose();
                    _txtValue2 = null;
                }

                if (_popupMenu != null)
                {
                    _popupMenu.Dispose();
                    _popupMenu = null;
                }
            }
            catch { }

            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            SuspendLayout();
            AutoScaleMode = AutoScaleMode.None;
            Font = new Font("Tahoma", 9F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            Margin = new Padding(0);
            MaximumSize = new Size(20000, 24);
            MinimumSize = new Size(200, 24);
            Name = "FilterBuilderItem";
            Size = new Size(528, 24);
            ResumeLayout(false);
        }

        public FilterBuilderField Field { get { return _field; } }

        /// <summary>
        /// Returns an empty string for the placeholder row; the setter looks the name up in the
        /// owner's field collection and clears the operator so a new one must be set next.
        /// </summary>
        public string FieldName
        {
            get
            {
                if (_field != null)
                    return _field.Name;
                else
                    return "";
            }
            set
            {
                _filterBuilder._colFields.TryGetValue(value, out _field);
                ResetOperator();
                Invalidate();
            }
        }

        /// <summary>
        /// Accepts either an operator's Name or its ShortName, searching the operators listed under
        /// the Type element for the current field's type; any failed lookup clears the operator
        /// instead of throwing.
        /// </summary>
        public string Operator
        {
            get { return _strOperatorName; }
            set
            {
                if (_field == null)
                {
                    ResetOperator(); return;
                }

                XmlElement nodeType = (XmlElement)_filterBuilder._docOperators.SelectSingleNode("//Type[@Name='" + _field.Type.ToString() + "']");

                if (nodeType == null)
                {
                    ResetOperator(); return;
                }


                XmlElement nodeOp = (XmlElement)nodeType.SelectSingleNode("Operator[@Name='" + value + "']");
                
                
                if (nodeOp == null)
                {
                    nodeOp = (XmlElement)nodeType.SelectSingleNode("Operator[@ShortName='" + value + "']");
                }

                if (nodeOp == null)
                {
                    ResetOperator(); return;
                }

                UpdateOperatorState(nodeOp);
            }
        }


        /// <summary>
        /// Reading returns the first editor's text; writing puts the same text into both the first
        /// and the second editor.
        /// </summary>
        public string Value
        {
            get
            {
                if (_value1 != null)
                    return _value1.Text;
                else
                    return "";
            }
            set
            {
                if (_value1 != null)
                    _value1.Text = value;

                if (_txtValue2 != null)
                    _txtValue2.Text = value;
            }
        }

        /// <summary>
        /// Blanks the combo and the second editor; a visible text box for the first value is left
        /// untouched here.
        /// </summary>
        private void ClearCriteria()
        {
            if (_cboValue1 != null)
                _cboValue1.Text = "";

            if (_txtValue2 != null)
                _txtValue2.Text = "";
        }

        /// <summary>
        /// Draws the row background and then either the placeholder hint or the remove button,
        /// field and operator combos, units combo and second-value label; the child editors paint
        /// themselves.
        /// </summary>
        protected override void OnPaint(PaintEventArgs e)
        {
            try
            {
                e.Graphics.FillRectangle(Brushes.WhiteSmoke, ClientRectangle);
                e.Graphics.DrawLine(new Pen(Color.FromArgb(248, 248, 248)), 0, 0, Width, 0);
                e.Graphics.DrawLine(new Pen(Color.FromArgb(168, 168, 168)), 0, Height - 1, Width, Height - 1);
                e.Graphics.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.AntiAlias;

                // Placeholder row: an empty field combo followed by a hint and a Marlett-font
                // glyph.
                if (_field == null)
                {
                    PaintCombo(e.Graphics, _rectField, "");
                    e.Graphics.DrawString("Select field to add criteria", Font, Brushes.DimGray, _rectField.Right + 12, PAD);
                    e.Graphics.DrawString("3", new Font("Marlett", 10), Brushes.DimGray, _rectField.Right + 2, PAD);
                }
                else
                {
                    // The remove button uses the same pressed/hover/normal colour rules as
                    // PaintCombo, with a fully rounded radius of half its height.
                    if (_rectRemove.Contains(_ptMouseDown))
                        e.Graphics.DrawBox(_rectRemove, StandardColors.ComboFillPressed, StandardColors.ComboBorderMouseOver, _rectRemove.Height / 2);
                    else if (_rectRemove.Contains(_ptMouseMove))
                        e.Graphics.DrawBox(_rectRemove, StandardColors.ComboFillMouseOver, StandardColors.ComboBorderMouseOver, _rectRemove.Height / 2);
                    else
                        e.Graphics.DrawBox(_rectRemove, StandardColors.ComboFillNormal, StandardColors.ComboBorderNormal, _rectRemove.Height / 2);

                    // A 9x3 bar drawn inside the remove button.
                    e.Graphics.FillRectangle(Brushes.DarkSlateGray, _rectRemove.X + 4, _rectRemove.Y + 7, 9, 3);
                    PaintCombo(e.Graphics, _rectField, Field.Caption);
                    PaintCombo(e.Graphics, _rectOperator, _strOperatorName);
                    

                    // Units combo and label are drawn only when the operator supplied them,
                    // matching the conditions used by DoLayout and OnMouseUp.
                    if (_strUnit.Length > 0)
                        PaintCombo(e.Graphics, _rectUnits, _strUnit);

                    if (_strText2Label.Length > 0)
                        e.Graphics.DrawString(_strText2Label, Font, Brushes.Black,
                            _rectValue2Label.Left, _rectValue2Label.Top + 1);
                }


            }
            catch { }
        }

        /// <summary>
        /// Draws a fake combo box: pressed if the last mouse-down lies inside rect, hover if the
        /// last mouse-move does, otherwise normal with a black border, then an up/down arrow and
        /// the text.
        /// </summary>
        private void PaintCombo(Graphics g, Rectangle rect, string Text)
        {
            if (rect.Contains(_ptMouseDown))
                g.DrawBox(rect, StandardColors.ComboFillPressed, StandardColors.ComboBorderMouseOver, 3);
            else if (rect.Contains(_ptMouseMove))
                g.DrawBox(rect, StandardColors.ComboFillMouseOver, StandardColors.ComboBorderMouseOver, 3);
            else
                g.DrawBox(rect, StandardColors.ComboFillNormal, Color.Black, 3);

            g.DrawImage(UI.Properties.Resources.ArrowUpDown, rect.Right - 10, rect.Top + 6);
            g.DrawString(Text, Font, Brushes.Black, rect.Left + PAD, rect.Top + 2);
        }

        /// <summary>
        /// Recomputes the variable rectangles from the current width and moves the editors to
        /// match; call it after any change to Width, _strUnit or _strText2Label.
        /// </summary>
        private void DoLayout()
        {
            // The remove button is pinned 22 pixels from the right edge.
            _rectRemove = new Rectangle(this.Width - 22, 3, 17, 17);

            // Width 600 example: with no label or unit the first editor runs from X 303 for
            // 600-298-31 = 271 pixels, ending at 574 just before the remove button at 578.
            if ((_strText2Label.Length == 0) && (_strUnit.Length == 0))
            {
                _rectValue1 = new Rectangle(
                _rectOperator.Right + PAD,
                PAD - 4,
                this.Width - _rectOperator.Right - 31,
                COMBO_HEIGHT + 1);
            }
            else
            {
                // With a label or unit present the first editor takes a third of the space right
                // of the operator, e.g. (600-298)/3 = 100 pixels, leaving room for the label or
                // units and the second editor.
                _rectValue1 = new Rectangle(
                _rectOperator.Right + PAD,
                PAD - 4,
                (this.Width - _rectOperator.Right) / 3,
                COMBO_HEIGHT + 1);
            }

            _rectValue2Label.X = _rectValue1.Right + PAD;

            // Units combo and second-value label share the same X position, right after the first
            // editor.
            _rectUnits.X = _rectValue2Label.X;

            // The second editor mirrors the first editor's size and sits after the label's
            // measured width plus padding.
            _rectValue2 = new Rectangle(
                _rectValue2Label.Right + PAD,
                _rectValue1.Top,
                _rectValue1.Width,
                _rectValue1.Height);


            // Only the size of the first editor is updated; its location was set when it was
            // created.
            if (_value1 != null)
                _value1.Size = _rectValue1.Size;

            if (_txtValue2 != null)
            {
                _txtValue2.Location = _rectValue2.Location;
                _txtValue2.Size = _rectValue2.Size;
            }
        }

        protected override void OnResize(EventArgs e)
        {
            DoLayout();
            Invalidate();
        }

        protected override void OnMouseLeave(EventArgs e)
        {
            base.OnMouseLeave(e);
            _ptMouseMove = Point.Empty; Invalidate();
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);
            _ptMouseMove = e.Location; Invalidate();
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown(e);
            _ptMouseDown = e.Location; Invalidate();
        }

        /// <summary>
        /// Clears the pressed state, then runs whichever area was released over; the remove button
        /// detaches the row from the builder and disposes it.
        /// </summary>
        protected override void OnMouseUp(MouseEventArgs e)
        {
            _ptMouseDown = Point.Empty;
            if (_rectRemove.Contains(e.Location))
            {
                _filterBuilder.RemoveCriteria(this);
                // Clearing _filterBuilder first makes OnChanged and ValueKeyUp skip the owner if
                // they run afterwards.
                _filterBuilder = null; Dispose();
            }
            else if (_rectField.Contains(e.Location))
            {
                ShowAddFieldMenu();
            }
            else if (_rectOperator.Contains(e.Location) && _field != null)
            {
                ShowSelectOperatorMenu();
            }
            else if (_strUnit.Length > 0 && _rectUnits.Contains(e.Location))
            {
                ShowSelectUnitsMenu();
            }

            Invalidate();
        }

        /// <summary>
        /// Lists the fields the builder still offers, sorted case-insensitively by caption; with no
        /// fields no menu is shown.
        /// </summary>
        private void ShowAddFieldMenu()
        {
            _popupMenu.Items.Clear();

            List<FilterBuilderField> list = _filterBuilder.GetAvailableFields();
            list.Sort((x, y) => string.Compare(x.Caption.ToLower(), y.Caption.ToLower()));

            if (list.Count > 0)
            {
                foreach (FilterBuilderField field in list)
                {
                    ToolStripMenuItem mnu = new ToolStripMenuItem(field.Caption, null, FieldMenuItemClicked);
                    mnu.Tag = field;
                    _popupMenu.Items.Add(mnu);
                }

                _popupMenu.Show(this, _rectField.Location);
            }
        }

        /// <summary>
        /// On the placeholder row a chosen field asks the builder to add a new criterion; on a real
        /// row it replaces this row's field and applies that field type's first operator.
        /// </summary>
        private void FieldMenuItemClicked(object sender, EventArgs e)
        {
            ToolStripMenuItem mnu = sender as ToolStripMenuItem;

            FilterBuilderField field = (FilterBuilderField)mnu.Tag;

            if (_field == null)
            {
                _filterBuilder.AddCriteria(field);
            }
            else
            {
                _field = field;
                SetDefaultOperator();
                Invalidate();
            }
        }

        /// <summary>
        /// Offers every unit parsed from the operator's Units attribute; choosing one only changes
        /// _strUnit, which TextValue reads.
        /// </summary>
        private void ShowSelectUnitsMenu()
        {
            _popupMenu.Items.Clear();

            ToolStripMenuItem mnu;

            foreach (var item in _astrUnits)
            {
                mnu = new ToolStripMenuItem(item, null, UnitMenuItemClicked);
                _popupMenu.Items.Add(mnu);
            }

            _popupMenu.Show(this, _rectUnits.Location);
        }

        private void UnitMenuItemClicked(object sender, EventArgs e)
        {
            ToolStripMenuItem mnu = sender as ToolStripMenuItem;
            _strUnit = mnu.Text; Invalidate();
            // Unit changes notify the owner at once, without the typing debounce.
            OnChanged();
        }

        /// <summary>
        /// Passes focus to the combo editor when one exists.
        /// </summary>
        protected override void OnGotFocus(EventArgs e)
        {
            base.OnGotFocus(e);
            if (_cboValue1 != null)
                _cboValue1.Focus();
        }

        /// <summary>
        /// Finds the Type element in the operators document whose Name matches the field's type
        /// name.
        /// </summary>
        internal XmlElement GetTypeNode()
        {
            return (XmlElement)_filterBuilder._docOperators.SelectSingleNode("//Type[@Name='" + _field.Type.ToString() + "']");
        }

        /// <summary>
        /// Uses the first child of the matching Type element as the default operator, then clears
        /// previous values; if the type is not listed the current operator stays as it was.
        /// </summary>
        private void SetDefaultOperator()
        {
            XmlElement nodeType = (XmlElement)_filterBuilder._docOperators.SelectSingleNode("//Type[@Name='" + _field.Type.ToString() + "']");

            if (nodeType == null)
                return;
            
            UpdateOperatorState((XmlElement)nodeType.FirstChild);
            ClearCriteria();

            if (_value1 != null)
                _value1.Focus();
        }

        /// <summary>
        /// Builds one menu item per Operator child of the field type's element, tagging each with
        /// its element so the click handler can apply it directly.
        /// </summary>
        private void ShowSelectOperatorMenu()
        {
            _popupMenu.Items.Clear();

            ToolStripMenuItem mnu;

            XmlElement nodeType = (XmlElement)_filterBuilder._docOperators.SelectSingleNode("//Type[@Name='" + _field.Type.ToString() + "']");

            if (nodeType == null)
                return;

            foreach (XmlElement nodeOp in nodeType.SelectNodes("Operator"))
            {
                mnu = new ToolStripMenuItem(nodeOp.GetAttribute("Name"), null, OperatorMenuItemClicked);
                mnu.Tag = nodeOp;
                _popupMenu.Items.Add(mnu);
            }

            _popupMenu.Show(this, _rectOperator.Location);
        }

        private void OperatorMenuItemClicked(object sender, EventArgs e)
        {
            ToolStripMenuItem mnu = sender as ToolStripMenuItem;
            UpdateOperatorState((XmlElement)mnu.Tag);
            Invalidate();
            OnChanged();
        }

        /// <summary>
        /// Leaves the row with no operator, so Where returns an empty string until a valid operator
        /// is set.
        /// </summary>
        private void ResetOperator()
        {
            _strOperatorName = "";
            _nodeOperator = null;

            if (_cboValue1 != null)
                _cboValue1.Visible = false;
        }

        /// <summary>
        /// Applies an operator element: shows or hides the first editor, chooses combo or text box,
        /// reads units, modifier and second-value label, then re-lays out the row.
        /// </summary>
        private void UpdateOperatorState(XmlElement node)
        {
            _nodeOperator = node;
            _strOperatorName = node.GetAttribute("Name");

            // HideText marks operators that take no typed value; both first-value editors are
            // hidden.
            if (SafeDataCaster.ToBool(node.GetAttribute("HideText"),false))
            {
                if (_cboValue1 != null)
                    _cboValue1.Visible = false;

                if (_txtValue1 != null)
                    _txtValue1.Visible = false;
            }
            else
            {
                Value1Clear();

                // A field with list items gets a combo filled with them; otherwise a plain text
                // box is shown.
                if (Field.ListItems.Count > 0)
                {
                    Value1ComboShow();
                    _cboValue1.Items.AddRange(_field.ListItems.ToArray());
                    _cboValue1.DropDownStyle = ComboBoxStyle.DropDown;
                }
                else
                    Value1TextShow();

                // A Style attribute on the operator overrides the combo's drop-down style; with no
                // Style the default chosen above stays.
                switch (SafeDataCaster.ToString(node.GetAttribute("Style"), ""))
                {
                    case "Simple":
                        _cboValue1.DropDownStyle = ComboBoxStyle.Simple;
                        break;
                    case "DropDown":
                        _cboValue1.DropDownStyle = ComboBoxStyle.DropDown;
                        break;
                    case "DropDownList":
                        _cboValue1.DropDownStyle = ComboBoxStyle.DropDownList;
                        break;
                }
            }


            // Units is a comma list such as "Days,Weeks"; the first entry, here "Days", becomes
            // the selected unit.
            _strUnit = node.GetAttribute("Units");

            if (_strUnit.Length > 0)
            {
                _astrUnits = _strUnit.Split(',');
                _strUnit = _astrUnits[0];
            }

            _strModifier = node.GetAttribute("Modifier");

            _strText2Label = node.GetAttribute("Text2Label");

            // The label is measured with the row font so DoLayout can place the second editor
            // right after it; an empty label hides the second editor.
            if (_strText2Label.Length > 0)
            { 
                using (Graphics g = Graphics.FromHwnd(Handle))
                {
                    SizeF size = g.MeasureString(_strText2Label, Font);
                    _rectValue2Label.Width = (int)size.Width;

                    Value2TextShow();
                }
            }
            else
            {
                Value2TextHide();
            }

            DoLayout();

            if (_cboValue1 != null)
                _cboValue1.Focus();
        }

        /// <summary>
        /// Empties the combo's list and the current first editor's text before the editors are
        /// reconfigured.
        /// </summary>
        private void Value1Clear()
        {
            if (_cboValue1 != null)
                _cboValue1.Items.Clear();

            if (_value1 != null)       
                _value1.Text = "";
        }

        protected override void OnEnter(EventArgs e)
        {
            if (_cboValue1 != null)
                _cboValue1.Focus();
        }

        /// <summary>
        /// Creates the combo on first use and reuses it afterwards; showing it hides the text box
        /// and points _value1 at the combo.
        /// </summary>
        private void Value1ComboShow()
        {
            if (_cboValue1 == null)
            {
                _cboValue1 = new ComboBox();
                _cboValue1.Size = _rectValue1.Size;
                _cboValue1.Location = _rectValue1.Location;
                _cboValue1.Font = new Font("Tahoma", 8, FontStyle.Bold);
                _cboValue1.TextChanged += new EventHandler(ValueChanged);
                _cboValue1.KeyUp += ValueKeyUp;
                _cboValue1.KeyPress += ValueKeyPress;
                this.Controls.Add(_cboValue1);
            }
            
            _cboValue1.Visible = true;

            if (_txtValue1 != null)
                _txtValue1.Visible = false;

            _value1 = _cboValue1;
        }

        /// <summary>
        /// Marks the Enter character as handled in every editor; ValueKeyUp turns Enter into the
        /// builder's enter-pressed event.
        /// </summary>
        private void ValueKeyPress(object sender, KeyPressEventArgs e)
        {
            if (e.KeyChar == (char)13)
            {
                e.Handled = true;
            }
        }

        /// <summary>
        /// Text box counterpart of Value1ComboShow: created once, shown, combo hidden, _value1
        /// repointed.
        /// </summary>
        private void Value1TextShow()
        {
            if (_txtValue1 == null)
            {
                _txtValue1 = new TextBox();
                _txtValue1.Size = _rectValue1.Size;
                _txtValue1.Location = _rectValue1.Location;
                _txtValue1.Font = new Font("Tahoma", 8, FontStyle.Bold);
                _txtValue1.TextChanged += new EventHandler(ValueChanged);
                _txtValue1.KeyUp += ValueKeyUp;
                _txtValue1.KeyPress += ValueKeyPress;
                this.Controls.Add(_txtValue1);
            }

            _txtValue1.Visible = true;

            if (_cboValue1 != null)
                _cboValue1.Visible = false;

            _value1 = _txtValue1;
        }

        /// <summary>
        /// Second editor is created lazily at the current _rectValue2 and only shown while the
        /// operator has a Text2Label.
        /// </summary>
        private void Value2TextShow()
        {
            if (_txtValue2 == null)
            {
                _txtValue2 = new TextBox();
                _txtValue2.Size = _rectValue2.Size;
                _txtValue2.Location = _rectValue2.Location;
                _txtValue2.Font = new Font("Tahoma", 8, FontStyle.Bold);
                _txtValue2.TextChanged += new EventHandler(ValueChanged);
                _txtValue2.KeyUp += ValueKeyUp;
                _txtValue2.KeyPress += ValueKeyPress;
                this.Controls.Add(_txtValue2);
            }

            _txtValue2.Visible = true;
        }

        private void Value2TextHide()
        {
            if (_txtValue2 != null)
                _txtValue2.Visible = false;
        }


        /// <summary>
        /// Disabling then enabling restarts the timer, so a burst of keystrokes produces one change
        /// notification.
        /// </summary>
        private void ValueChanged(object sender, EventArgs e)
        {
            _timerTypeChange.Enabled = false;
            _timerTypeChange.Enabled = true;

        }

        private void ValueKeyUp(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Enter)
            {
                e.Handled = true;
                if (_filterBuilder!= null)
                    _filterBuilder.RaiseEnterPressed();
            }
        }

        /// <summary>
        /// One-shot: the timer is stopped before notifying so it fires once per pause in typing.
        /// </summary>
        private void timerTypeChange_Tick(object sender, EventArgs e)
        {
            _timerTypeChange.Enabled = false;
            OnChanged();
        }

        /// <summary>
        /// Runs validation for its colour side effect and then tells the owner this row changed,
        /// whether or not validation passed.
        /// </summary>
        private void OnChanged()
        {
            Validate();

            if (_filterBuilder != null)
                _filterBuilder.FilterItemChanged(this);
        }

        /// <summary>
        /// Checks each visible editor; because of the short-circuit, once the first editor fails
        /// the second is not checked and keeps its previous colour.
        /// </summary>
        private bool Validate()
        {
            bool pass = true;

            if (_value1 != null && _value1.Visible)
                pass = pass && ValidateControl(_value1);

            if (_txtValue2 != null && _txtValue2.Visible)
                pass = pass && ValidateControl(_txtValue2);

            return pass;
        }

        /// <summary>
        /// Uses the operator's ValitionType attribute, or the field's type name when that is empty,
        /// to pick Date or Number parsing; other types only need non-empty text.
        /// </summary>
        private bool ValidateControl(Control ctl)
        {
            string valState = _nodeOperator.GetAttribute("ValitionType");

            if (valState.Length == 0)
                valState = _field.Type.ToString();

            if (valState == "Date")
            {
                // Empty text is treated as incomplete rather than invalid: white background but
                // still a failing result.
                if(ctl.Text.Length == 0)
                {
                    ctl.BackColor = Color.White;
                    return false;
                }

                DateTime date;

                // Text that does not parse is marked with a MistyRose background.
                if (!DateTime.TryParse(ctl.Text, out date))
                {
                    ctl.BackColor = Color.MistyRose;
                    return false;
                }
            }

            if (valState == "Number")
            {
                if (ctl.Text.Length == 0)
                {
                    ctl.BackColor = Color.White;
                    return false;
                }

                double num;

                if (!double.TryParse(ctl.Text, out num))
                {
                    ctl.BackColor = Color.MistyRose;
                    return false;
                }
            }

            ctl.BackColor = Color.White;
            return (ctl.Text.Length) > 0;
        }

        /// <summary>
        /// Returns an empty string when no operator is set or validation fails, so incomplete rows
        /// contribute nothing to the filter.
        /// </summary>
        public string Where
        {
            get
            {
                if (_nodeOperator == null || !Validate())
                    return "";



                // List operators split the first value on ';' and build one criterion per
                // non-blank piece, joined by the ListOp attribute.
                if (_nodeOperator.GetAttribute("ValueList") == "1")
                {
                    StringBuilder sb = new StringBuilder("");

                    string tempCriteria;
                    string listOp = _nodeOperator.GetAttribute("ListOp");

                    string splitOnVal = _nodeOperator.GetAttribute("SplitValueOn");

                    foreach (string val in TextValue(_value1).Split(';'))
                    {
                        if (val.Trim().Length > 0)
                        {

                            // The separator is only added once the builder holds more than two
                            // characters, so the first piece gets no leading ListOp.
                            if (sb.Length > 2)
                                sb.Append(string.Format(" {0} ", listOp));

                            tempCriteria = _nodeOperator.GetAttribute("Criteria");
                            // {NOW} in the criteria template becomes today's date as yyyyMMdd.
                            tempCriteria = tempCriteria.Replace("{NOW}", DateTime.Today.ToString("yyyyMMdd"));

 
                            Where where = new Where();
                            // A piece wrapped in double quotes has its quotes removed and goes in
                            // as one value, untrimmed, even when SplitValueOn is set.
                            if (val.StartsWith("\"") && val.EndsWith("\""))
                            {
                                where.Add(tempCriteria, _field.WhereName, val.Replace("\"", string.Empty));
                            }
                            else
                            {

                                if (string.IsNullOrEmpty(splitOnVal))
                                {
                                    where.Add(tempCriteria, _field.WhereName, val.Trim());
                                }
                                else
                                {
                                    // With SplitValueOn set, an unquoted piece is split on spaces
                                    // and each word is added to the same Where.
                                    string[] valSpac = val.Split(new[] { " " }, StringSplitOptions.RemoveEmptyEntries);
                                    foreach (var itemSp in valSpac)
                                    {
                                        where.Add(tempCriteria, _field.WhereName, itemSp);
                                    }
                                }
                            }
                            
                            sb.AppendFormat("{0}", where);
       
 
                        }
                    }

                    return sb.ToString();
                }
                else
                {
                    // Single-value operators fill the Criteria template with {0} the field's
                    // WhereName, {1} the first value and {2} the second; e.g. "{0} = '{1}'" with
                    // WhereName Code and value it's gives Code = 'it''s'.
                    return string.Format(
                    _nodeOperator.GetAttribute("Criteria").Replace("{NOW}", DateTime.Today.ToString("yyyyMMdd")),
                    _field.WhereName,
                    TextValue(_value1),
                    TextValue(_txtValue2));

                       
                }


            }
        }

        /// <summary>
        /// Converts an editor's text for use in Where: date fields become yyyyMMdd strings, others
        /// get single quotes doubled.
        /// </summary>
        private string TextValue(Control ctl)
        {
            int modufy = 1;

            if (_strModifier == "-")
                modufy = -1;
            
            if (ctl == null)
                return "";

            if (_field.Type == FieldTypes.DateInt || _field.Type == FieldTypes.DateType)
            {
                int parsedInt;
                DateTime date;

                // With a unit selected and whole-number text, the value is an offset from now;
                // e.g. Units "Days", text "3" and Modifier "-" give the date three days ago.
                if (_strUnit.Length > 0 && int.TryParse(ctl.Text, out parsedInt))
                {
                    if (_strUnit == "Days")
                    {
                        date = DateTime.Now;
                        date = date.AddDays(parsedInt * modufy);
                        return date.ToString("yyyyMMdd");
                    }
                    else if (_strUnit == "Months")
                    {
                        date = DateTime.Now;
                        date = date.AddMonths(parsedInt * modufy);
                        return date.ToString("yyyyMMdd");
                    }
                    else if (_strUnit == "Weeks")
                    {
                        date = DateTime.Now;
                        // Weeks are added as seven days each.
                        date = date.AddDays(parsedInt * 7 * modufy);
                        return date.ToString("yyyyMMdd");
                    }
                    else if (_strUnit == "Years")
                    {
                        date = DateTime.Now;
                        date = date.AddYears(parsedInt * modufy);
                        return date.ToString("yyyyMMdd");
                    }
                }

                // Otherwise the text must parse as a date; anything unparseable yields an empty
                // string instead of an exception.
                try
                {
                    date = DateTime.Parse(ctl.Text);
                    return date.ToString("yyyyMMdd");
                }
                catch
                {
                    return "";
                }
            }
            else
                return ctl.Text.Replace("\'", "\'\'");
        }

        /// <summary>
        /// Field must be set before Operator, and Operator before the values, because the editors
        /// that receive Value1 and Value2 are created while the operator is applied.
        /// </summary>
        public void XmlLoad(XmlElement node)
        {
            FieldName = node.GetAttribute("FieldName");
            Operator = node.GetAttribute("Operator");

            if (_value1 != null)
                _value1.Text = node.GetAttribute("Value1");

            if (_txtValue2 != null)
                _txtValue2.Text = node.GetAttribute("Value2");
        }

        /// <summary>
        /// Writes the same attributes XmlLoad reads; Value1 and Value2 are written only when their
        /// editors exist.
        /// </summary>
        public void XmlSave(XmlElement node)
        {
            node.SetAttribute("FieldName", _field.Name);
            node.SetAttribute("Operator", _strOperatorName);

            if (_value1 != null)
                node.SetAttribute("Value1", _value1.Text);

            if (_txtValue2 != null)
                node.SetAttribute("Value2", _txtValue2.Text);
        }
    }
}
