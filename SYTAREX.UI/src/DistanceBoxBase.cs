using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using SYTAREX.UI.Plastic;

namespace SYTAREX.UI
{
    /// <summary>
    /// Base for unit-aware numeric entry boxes: a docked text box fills the control, and the right
    /// padding strip (30 px by default) is left free for a painted unit caption that opens the unit
    /// menu when clicked.
    /// </summary>
    public class DistanceBoxBase : UserControl
    {
        #region Events

        /// <summary>
        /// Happens when the <see cref="Length"/> value changes.
        /// </summary>
        public event EventHandler ValueChanged;

        /// <summary>
        /// Happens when the <see cref="LengthUnit"/> value changes.
        /// </summary>
        public event EventHandler<int> UnitChanged;

        #endregion
        #region Fields

        /// <summary>
        /// Non-digit keys that may still produce a character; digit keys on both rows are accepted
        /// separately, so they are not listed here.
        /// </summary>
        private List<Keys> allowedKeys;
        /// <summary>
        /// Text at the moment focus entered, or after the last commit; leaving focus commits only
        /// when the text differs from this, ignoring case.
        /// </summary>
        private string oldText = string.Empty;

        #endregion

        #region Constructor

        /// <summary>
        /// Initializes a new instance of the <see cref="DistanceBoxBase"/> class.
        /// </summary>
        public DistanceBoxBase()
        {
            // The text box must exist before the handlers below are attached to it.
            this.InitializeComponent();
            this.InputTextBox.KeyPress += new KeyPressEventHandler(this.InputTextBoxKeyPress);
            this.InputTextBox.KeyDown += new KeyEventHandler(this.InputTextBoxKeyDown);
            this.InputTextBox.PreviewKeyDown += new PreviewKeyDownEventHandler(this.InputTextBoxPreviewKeyDown);
            this.Enter += new EventHandler(this.DistanceBoxEnter);
            this.Leave += new EventHandler(this.DistanceBoxLeave);
            this.allowedKeys = new List<Keys>();
            this.allowedKeys.Add(Keys.OemPeriod);
            this.allowedKeys.Add(Keys.Decimal);
            this.allowedKeys.Add(Keys.Back);
            this.allowedKeys.Add(Keys.OemMinus);
            this.allowedKeys.Add(Keys.Subtract);

            // Virtual call from the constructor: an override runs before the derived class's
            // constructor body, so it must not rely on fields that body sets.
            this.InitUnitMenu();
        }

        #endregion

        #region Properties

        /// <summary>
        /// Gets the input text box, which is normally the editable distance box.
        /// </summary>
        public TextBox InputTextBox
        {
            get { return this.distanceTextBox; }
        }

        /// <summary>
        /// Gets or sets a value which indicates whether this <see cref="DistanceBoxBase"/> is readonly.
        /// </summary>
        public bool ReadOnly
        {
            get { return this.distanceTextBox.ReadOnly; }
            set { this.distanceTextBox.ReadOnly = value; }
        }

        #endregion
        #region Private Methods

        private void InputTextBoxPreviewKeyDown(object sender, PreviewKeyDownEventArgs e)
        {
            // Marks Enter as an input key, so the text box gets KeyDown for it and commits the
            // value, rather than the form treating it as a dialog key.
            if (e.KeyCode == Keys.Enter || e.KeyCode == Keys.Return)
            {
                e.IsInputKey = true;
            }
        }

        private void InputTextBoxKeyDown(object sender, KeyEventArgs e)
        {
            string currentText = (sender as TextBox).Text;
            // Reset on every KeyDown, so the KeyPress that follows reflects only this key;
            // KeyPress itself gets no key code to check.
            this.nonNumberEntered = false;

            // Checks the pressed key against the allowed keys.
            this.SetNumberRelatedKeyPressed(e, currentText);

            if (e.KeyCode == Keys.Enter || e.KeyCode == Keys.Return)
            {
                // The value is parsed before the display is rebuilt, because UpdateDisplayImpl
                // formats from the parsed value.
                this.UpdateValue();
                this.UpdateDisplay();
            }
        }

        /// <summary>
        /// Set in KeyDown and read in the KeyPress that follows, which suppresses the character
        /// when it is true.
        /// </summary>
        private bool nonNumberEntered = false;

        /// <summary>
        /// Decides whether the key about to produce a character should be dropped: non-listed keys,
        /// any key with Shift alone held, a second dot, or a minus when the text already starts
        /// with one.
        /// </summary>
        private void SetNumberRelatedKeyPressed(KeyEventArgs e, string currentText)
        {

            // Allows the number keys in the top of keyboard.
            if ((e.KeyCode >= Keys.D0 && e.KeyCode <= Keys.D9))
            {
            }

            // Allows the number keys in keypad.
            else if (e.KeyCode >= Keys.NumPad0 && e.KeyCode <= Keys.NumPad9)
            {
            }

            // Checks if the pressed key is allowed.
            else
            {
                // Keys outside the list, such as letters, block the character; navigation keys
                // give no KeyPress character, so they still work.
                this.nonNumberEntered = !allowedKeys.Contains(e.KeyCode);
            }

            // Exact comparison: Shift with Ctrl or Alt also held does not take this branch.
            if (Control.ModifierKeys == Keys.Shift)
            {
                this.nonNumberEntered = true;
            }

            // Checks the whole text, not the selection, so typing a dot over a selected dot is
            // blocked as well.
            bool hasDot = currentText.Contains(".");
            // Only a leading minus counts; a minus elsewhere does not block another one.
            bool hasSubtraction = currentText.StartsWith("-");

            if ((e.KeyCode == Keys.OemPeriod && hasDot)
                || (e.KeyCode == Keys.Decimal && hasDot)
                || (e.KeyCode == Keys.Subtract && hasSubtraction)
                || (e.KeyCode == Keys.OemMinus && hasSubtraction))
            {
                this.nonNumberEntered = true;
            }
        }

        private void InputTextBoxKeyPress(object sender, KeyPressEventArgs e)
        {
            if (this.nonNumberEntered)
            {
                e.Handled = true;
            }
        }

        private void DistanceBoxLeave(object sender, EventArgs e)
        {
            // Case-insensitive, so changing only the case of "NA" or a unit suffix does not
            // trigger a commit.
            if (string.Compare(this.oldText, this.distanceTextBox.Text, true) != 0)
            {
                this.UpdateValue();
                this.UpdateDisplay();
            }
        }

        private void DistanceBoxEnter(object sender, EventArgs e)
        {
            this.oldText = this.distanceTextBox.Text;
        }

        #endregion
        #region Unit Menu and Display

        /// <summary>
        /// On paint a special unit value.
        /// </summary>
        /// <param name="e"></param>
        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);

            // Clears the whole client area, including the unit strip, so the previous caption does
            // not stay visible after a unit change.
            e.Graphics.FillRectangle(new SolidBrush(this.BackColor), this.ClientRectangle);

            // variables
            RectangleF rectUnit = this.GetRegionUnitRectangle();

            // draw the right description
            e.Graphics.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.AntiAlias;
            using (StringFormat sf = new StringFormat())
            {
                sf.LineAlignment = StringAlignment.Far;
                // Bottom-aligned so the caption sits on the text box's baseline.
                e.Graphics.DrawString(this.GetUnitCaption(), this.Font, Brushes.Black, rectUnit, sf);
            }
        }

        /// <summary>
        /// Gets the caption of the unit,
        /// defaults to empty string
        /// </summary>
        /// <returns></returns>
        protected virtual string GetUnitCaption()
        {
            return string.Empty;
        }

        /// <summary>
        /// Init the unit menu, this must be overriden 
        /// and pupulated with the needed units.
        /// </summary>
        protected virtual void InitUnitMenu()
        {
        }

        /// <summary>
        /// Returns the unit region rectangle;
        /// This is the rectangle that when clicked we should show the unit menu.
        /// </summary>
        /// <returns></returns>
        private RectangleF GetRegionUnitRectangle()
        {
            RectangleF rectUnit;
            // Strip to the right of the text box, as wide as the right padding; with padding 30,
            // the caption gets 30 px minus the 1 px inset on each side.
            rectUnit = new RectangleF(this.distanceTextBox.Right, 0, this.Padding.Right, this.distanceTextBox.Height);
            rectUnit.Inflate(-1, -1);
            return rectUnit;
        }

        /// <summary>
        /// Overridden to show the unit menu.
        /// </summary>
        /// <param name="e"></param>
        protected override void OnMouseUp(MouseEventArgs e)
        {
            base.OnMouseUp(e);

            // Only clicks inside the caption strip open the menu; clicks on the text box go to the
            // text box and never reach this handler.
            if (this.GetRegionUnitRectangle().Contains(e.Location))
            {
                // Shown at the screen cursor position, because e.Location is in client
                // coordinates.
                this.menuUnit.Show(Cursor.Position);
            }
        }

        /// <summary>
        /// Helper function, Adds an item to the Unit Menu.
        /// </summary>
        /// <param name="tag">Unit Identifier</param>
        /// <param name="shortUnitString">short caption that will be shown in the menu image (i.e m, s, Rad, °, IN)</param>
        /// <param name="caption"></param>
        protected void AddUnitToUnitMenu(int tag, string shortUnitString, string caption)
        {
            // cerate the bitmap image other;
            Bitmap bitmap = new Bitmap(32, 16);
            // The bitmap is handed to the menu item, so only the Graphics is disposed here.
            using (Graphics g = Graphics.FromImage(bitmap))
            {
                Rectangle r = GraphicsExtenders.GetRectBounds(bitmap);
                // One pixel narrower so the right edge of the box border stays inside the 32 px
                // bitmap.
                r.Width -= 1;
                g.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.AntiAlias;
                GraphicsExtenders.DrawBox(g, r, Color.AliceBlue, Color.LightSteelBlue, 3, 1.5f);
                using (StringFormat sf = new StringFormat())
                {
                    sf.LineAlignment = StringAlignment.Center;
                    sf.Alignment = StringAlignment.Center;
                    g.DrawString(shortUnitString, this.Font, Brushes.Black, r, sf);
                }
            }

            // add the menu item
            ToolStripMenuItem menuItem = new ToolStripMenuItem(caption, bitmap, this.UnitItemSelected);
            menuItem.Tag = tag;
            this.menuUnit.Items.Add(menuItem);
        }

        /// <summary>
        /// Handles the unit item selection.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void UnitItemSelected(object sender, EventArgs e)
        {
            // The tag is unboxed as int; an item added with any other Tag type would throw here.
            int tag = (int)(sender as ToolStripMenuItem).Tag;
            // The unit is applied before UnitChanged is raised, so listeners see the new unit
            // already set.
            this.SetUnit(tag);
            this.OnUnitChanged(tag);
        }

        #region Conversions & Display fixing Methods

        /// <summary>
        /// Raises the <see cref="UnitChanged"/> event.
        /// </summary>
        /// <param name="newUnit"></param>
        protected void OnUnitChanged(int newUnit)
        {
            EventHandler<int> handler = this.UnitChanged;
            if (handler != null)
            {
                handler(this, newUnit);
            }
        }

        /// <summary>
        /// Sets the new unit depending of the unit selection.
        /// </summary>
        /// <param name="tag"></param>
        protected virtual void SetUnit(int tag)
        {
        }

        /// <summary>
        /// Updates the <see cref="InputTextBox.Text"/> and does some corrections.
        /// </summary>
        protected void UpdateDisplay()
        {
            // The derived class supplies the text; the base only writes it and positions the
            // caret.
            string tempString = this.UpdateDisplayImpl();

            this.InputTextBox.Text = tempString;

            // work around to set the caret position to end of line
            if (string.Compare(this.InputTextBox.Text, "NA", true) == 0)
            {
                this.InputTextBox.SelectionStart = 0;
                this.InputTextBox.SelectionLength = InputTextBox.Text.Length;
            }
            else
            {
                // set the selection of the text box to the end of the text
                this.InputTextBox.SelectionStart = this.InputTextBox.Text.Length;
            }
            // repaint
            this.Invalidate();
        }

        /// <summary>
        /// Should Implement the updating of <see cref="InputTextBox.Text"/>.
        /// </summary>
        protected virtual string UpdateDisplayImpl()
        {
            return this.InputTextBox.Text;
        }

        /// <summary>
        /// Formats the given display distance acording to the default Format string.
        /// If <see cref="formatString"/> is
        /// "0.000" : Zero denotes a mandatory digit place and 3 decimal places.
        /// "#.###" : Displays all digits, but trunks trailing non significant zeros and decimal places in excess of
        /// those defined to a maximum of 3 decimal places.
        /// "#.###`\"" : This displays the value with a single quote on the end, '\"' is an escaped qoute character.
        /// "#.#MM" : This displays the value with a "MM" suffix
        /// </summary>
        /// <param name="distanceValue">The value of an item</param>
        /// <returns>The value as a string</returns>
        protected string FormatDisplayDistance(decimal distanceValue)
        {
            return this.FormatDisplayDistance(distanceValue, string.Empty);
        }

        /// <summary>
        /// Formats the given display distance acording to the suppied format string.
        /// If <see cref="formatString"/> is <see cref="string.EmptyString"/>, is null, or contains only spaces; "0.000" will be used instead.
        /// "0.000" : Zero denotes a mandatory digit place and 3 decimal places.
        /// "#.###" : Displays all digits, but trunks trailing non significant zeros and decimal places in excess of
        /// those defined to a maximum of 3 decimal places.
        /// "#.###`\"" : This displays the value with a single quote on the end, '\"' is an escaped qoute character.
        /// "#.#MM" : This displays the value with a "MM" suffix
        /// </summary>
        /// <param name="distanceValue">The value of an item</param>
        /// <param name="formatString">Values of the item</param>
        /// <returns>The value as a string</returns>
        protected string FormatDisplayDistance(decimal distanceValue, string formatString)
        {
            string formattedString = string.Empty;

            // The default "0.###" shows at most three decimals and drops trailing zeros, e.g.
            // 1.50000 becomes "1.5" and 2.0004 becomes "2".
            if (string.IsNullOrWhiteSpace(formatString))
            {
                //Use a default format string that will present 0.000 as 0 and 1.00000 as 1
                formattedString = string.Format("{0:0.###}", distanceValue);
            }
            else
            {
                // formatString may be a composite format such as "{0:0.00}" or a bare numeric
                // pattern such as "0.000"; a bare pattern is applied to the value directly.
                formattedString = formatString.Contains("{")
                    ? string.Format(formatString, distanceValue)
                    : distanceValue.ToString(formatString);
            }

            return formattedString;
        }

        /// <summary>
        /// Updates the value of the <see cref="Length"/>.
        /// </summary>
        protected virtual void UpdateValue()
        {
            // Derived overrides should call this so the Leave check compares against the committed
            // text.
            this.oldText = this.distanceTextBox.Text;
        }

        /// <summary>
        /// Raises the <see cref="ValueChanged"/> event.
        /// </summary>
        protected void OnValueChanged()
        {
            EventHandler handler = this.ValueChanged;
            if (handler != null)
            {
                handler(this, EventArgs.Empty);
            }
        }

        #endregion

        #region Cleaning Up Methods

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // Disposes designer components only; the unit menu bitmaps are not disposed here.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #endregion
        #region Component Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.distanceTextBox = new TextBox();
            this.SuspendLayout();
            //
            // distanceTextBox
            //
            this.distanceTextBox.Dock = System.Windows.Forms.DockStyle.Fill;
            this.distanceTextBox.Location = new System.Drawing.Point(3, 3);
            this.distanceTextBox.Name = "distanceTextBox";
            this.distanceTextBox.Size = new System.Drawing.Size(108, 20);
            this.distanceTextBox.TabIndex = 0;
            //
            // DistanceBox
            //
            this.AutoScaleDimensions = new System.Drawing.SizeF(6f, 13f);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.distanceTextBox);
            this.Name = "DistanceBox";
            this.Padding = new System.Windows.Forms.Padding(3, 3, 30, 3);
            this.Size = new System.Drawing.Size(141, 27);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        TextBox distanceTextBox;

        /// <summary>
        /// The unit menu.
        /// </summary>
        protected PlasticContextMenuStrip menuUnit;
        private System.ComponentModel.IContainer components;

        #endregion
        #endregion
    }
}
