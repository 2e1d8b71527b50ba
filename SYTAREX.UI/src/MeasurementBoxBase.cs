/*
 * Implements a WinForms measurement field that shows a read-only label and swaps it for a text box
 * while the user edits. Focus or a click enters edit mode; leaving the control or pressing Return
 * goes back to the label, and UpdateDisplayImpl supplies the label text. While editing, each text
 * change that differs from the last reported text raises an internal event. A throttled Rx
 * subscription, built on Load, turns that event into ValueChanged on the UI context. A strip in
 * the right padding paints the unit caption and opens a menu of units that subclasses fill through
 * AddUnitToUnitMenu and handle in SetUnit.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Linq;
using System.Reactive;
using System.Reactive.Linq;
using System.Threading;
using System.Windows.Forms;
using SYTAREX.UI;
using SYTAREX.UI.Plastic;

namespace SYTAREX.UI
{
    public class MeasurementBoxBase : UserControl
    {
        private TextBox measurementTextBox;
        public HitTestTransparentLabel DisplayLabel;
        protected PlasticContextMenuStrip menuUnit;
        /// <summary>
        /// The throttled subscription built in ConfigureObserver; it is disposed with the control.
        /// </summary>
        private IDisposable inputStream;
        public event EventHandler ValueChanged;
        /// <summary>
        /// Raw per-edit signal. Only the Rx pipeline subscribes to it, and that pipeline forwards
        /// it to ValueChanged after the delay.
        /// </summary>
        private event EventHandler ValueChangedInternal;
        public event EventHandler<int> UnitChanged;


        /// <summary>
        /// Keys besides the digits that may produce characters: the period, the keypad decimal,
        /// Backspace and the minus keys.
        /// </summary>
        private List<Keys> allowedKeys;
        /// <summary>
        /// Set in KeyDown and read in KeyPress, which follows it for the same key. It decides
        /// whether the typed character is kept.
        /// </summary>
        private bool numberRelatedKeyPressed;
        /// <summary>
        /// The last text reported through OnValueChanged. Starting empty means the first non-empty
        /// edit always raises.
        /// </summary>
        private string oldText = string.Empty;
        private Color originalColor;

        public bool RaiseValueChangedOnTextChanged { get; set; } = true;
        /// <summary>
        /// Quiet period in milliseconds before ValueChanged fires. It is read only when Load builds
        /// the pipeline, so later changes have no effect.
        /// </summary>
        public ushort ValueChangedEventDelay { get; set; } = 500;

        public MeasurementBoxBase()
        {
            InitializeComponent();
            this.InputTextBox.KeyPress += this.InputTextBoxKeyPress;
            this.InputTextBox.KeyDown += this.InputTextBoxKeyDown;
            this.InputTextBox.PreviewKeyDown += InputTextBoxPreviewKeyDown;
            this.InputTextBox.TextChanged += this.InputTextBoxTextChanged;
            this.Load += this.MeasurementBoxBaseLoad;
            this.DisplayLabel.Click += this.DisplayLabelClick;

            allowedKeys = new List<Keys>();
            allowedKeys.Add(Keys.OemPeriod);
            allowedKeys.Add(Keys.Decimal);
            allowedKeys.Add(Keys.Back);
            allowedKeys.Add(Keys.OemMinus);
            allowedKeys.Add(Keys.Subtract);
            Enter += MeasurementBoxBaseEnter;
            Leave += MeasurementBoxBaseLeave;
            InitUnitMenu();
        }

        private void MeasurementBoxBaseLoad(object sender, EventArgs e)
        {
            // Building the pipeline on Load captures the UI SynchronizationContext. Edits before
            // Load raise nothing.
            ConfigureObserver();
        }

        private void MeasurementBoxBaseLeave(object sender, EventArgs e)
        {
            this.ExitEditMode();
        }

        private void MeasurementBoxBaseEnter(object sender, EventArgs e)
        {
            this.EnterEditMode();
        }

        private void ConfigureObserver()
        {
            this.inputStream =
                 Observable
                     .FromEventPattern(AddValueChangedInternalHandler, RemoveValueChangedInternalHandler)
                     .Throttle(TimeSpan.FromMilliseconds(this.ValueChangedEventDelay))
                     .ObserveOn(SynchronizationContext.Current) //this will be the UI context
                     .Subscribe((somethingHappened) =>
                     {
                         this.ValueChanged?.Invoke((somethingHappened).Sender, (EventArgs)somethingHappened.EventArgs);
                     });
        }

        private void AddValueChangedInternalHandler(EventHandler handler)
        {
            this.ValueChangedInternal += handler;
        }

        private void RemoveValueChangedInternalHandler(EventHandler handler)
        {
            this.ValueChangedInternal -= handler;
        }

        /// <summary>
        /// Reset after every text change, so a subclass flag set before changing the text covers
        /// only that one change.
        /// </summary>
        protected bool TriggeredByUnitChange { get; set; }

        protected bool IsEditing { get; set; }

        public TextBox InputTextBox => this.measurementTextBox;

        public bool ReadOnly
        {
            get { return this.measurementTextBox.ReadOnly; }
            set
            {
                this.measurementTextBox.ReadOnly = value;
                if (value == true)
                {
                    this.DisplayLabel.BackColor = StandardColors.ComboFillDisabled;
                    this.measurementTextBox.BackColor = StandardColors.ComboFillDisabled;
                }
                else
                {
                    this.DisplayLabel.BackColor = Color.White;
                    this.measurementTextBox.BackColor = Color.White;
                }
            }
        }

        private void InputTextBoxTextChanged(object sender, EventArgs e)
        {
            // Text changes outside edit mode, such as programmatic sets, do not report a value.
            if (this.IsEditing)
                this.UpdateValue();
            this.TriggeredByUnitChange = false;
        }

        private void InputTextBoxPreviewKeyDown(object sender, PreviewKeyDownEventArgs e)
        {
            if (e.KeyCode == Keys.Return || e.KeyCode == Keys.Return)
                e.IsInputKey = true;
        }

        private void InputTextBoxKeyDown(object sender, KeyEventArgs e)
        {
            var inputTextBox = sender as TextBox;

            string oldText = inputTextBox.Text;
            this.numberRelatedKeyPressed = false;

            IsNumberRelatedKeyPressed(e, oldText);

            if (e.KeyCode == Keys.Return || e.KeyCode == Keys.Return)
            {
                // Commits the edit before leaving edit mode, because ExitEditMode clears IsEditing
                // and later text changes would not report.
                this.UpdateValue();
                this.ExitEditMode();
            }
        }

        private void IsNumberRelatedKeyPressed(KeyEventArgs e, string currentText)
        {
            this.numberRelatedKeyPressed = false;

            if ((e.KeyCode >= Keys.D0 && e.KeyCode <= Keys.D9) || (e.KeyCode >= Keys.NumPad0 && e.KeyCode <= Keys.NumPad9)) //0-9 number keys
                this.numberRelatedKeyPressed = true;

            this.numberRelatedKeyPressed = this.numberRelatedKeyPressed ? this.numberRelatedKeyPressed : allowedKeys.Contains(e.KeyCode);

            // Shift cancels any key, including digits, so shifted symbols and Shift with the
            // keypad cannot insert characters.
            if (ModifierKeys == Keys.Shift) //disallow using the shift key for entering digits on the number pad.
                this.numberRelatedKeyPressed = false;

            // Copy, paste, select-all and cut with Ctrl alone stay allowed even though they are
            // not number keys.
            if ((e.KeyCode == Keys.C && e.Modifiers == Keys.Control)
                || (e.KeyCode == Keys.V && e.Modifiers == Keys.Control)
                || (e.KeyCode == Keys.A && e.Modifiers == Keys.Control)
                || (e.KeyCode == Keys.X && e.Modifiers == Keys.Control))
                this.numberRelatedKeyPressed = true;

            //removing the disambiguity of the decimal separator. taking the hit on disallowing composing number using the shift key.
            bool textContainsSeparator = (currentText.Contains("."));
            bool textContainsNegative = (currentText.StartsWith("-"));
            // Blocks a second decimal point, and a minus key once the text already starts with
            // '-'. For example, with "1.5" a further period is rejected.
            if ((e.KeyCode == Keys.OemPeriod & textContainsSeparator)
                ||
                (e.KeyCode == Keys.Decimal & textContainsSeparator)
                ||
                (e.KeyCode == Keys.Subtract & textContainsNegative)
                ||
                (e.KeyCode == Keys.OemMinus & textContainsNegative))
                this.numberRelatedKeyPressed = false;

            // The subclass hook is consulted only when the base rules have rejected the key, so it
            // can widen the accepted keys but never narrow them.
            this.numberRelatedKeyPressed = this.numberRelatedKeyPressed ? this.numberRelatedKeyPressed : IsNumberRelatedKeyPressedImpl(e, currentText);
        }

        protected virtual bool IsNumberRelatedKeyPressedImpl(KeyEventArgs e, String currentText)
        {
            return false;
        }

        private void InputTextBoxKeyPress(object sender, KeyPressEventArgs e)
        {
            if (this.numberRelatedKeyPressed == false)
                e.Handled = true;
        }

        private void DisplayLabelClick(object sender, EventArgs e)
        {
            this.EnterEditMode();
        }

        public void EnterEditMode()
        {
            if (this.ReadOnly == false && this.IsEditing == false && this.Enabled)
            {
                this.DisplayLabel.Visible = false;
                // IsEditing is set before Focus, so the Enter handler that Focus may trigger finds
                // edit mode already active and returns.
                this.IsEditing = true;
                this.InputTextBox.Focus();
                // Runs while IsEditing is true, so a text change made by SetEditorValue goes
                // through UpdateValue. This also records it as oldText.
                this.SetEditorValue();
                InputTextBox.SelectionStart = 0;
                // Selects the whole text so the first keystroke replaces it.
                InputTextBox.SelectionLength = InputTextBox.Text.Length;
            }
        }

        public void ExitEditMode()
        {
            // Cleared first so that text changes during UpdateDisplay do not report values.
            this.IsEditing = false;
            this.UpdateDisplay();
            this.DisplayLabel.Visible = true;
        }

        [System.Diagnostics.DebuggerNonUserCode]
        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            var backBrush = new SolidBrush(this.BackColor);
            e.Graphics.FillRectangle(backBrush, this.ClientRectangle);
            var regionUnit = this.GetRegionUnitRectangle();
            e.Graphics.SmoothingMode = SmoothingMode.AntiAlias;
            using (var fmt = new StringFormat())
            {
                fmt.LineAlignment = StringAlignment.Far;
                // Far line alignment draws the caption at the bottom of the unit strip.
                e.Graphics.DrawString(this.GetUnitCaption(), this.Font, Brushes.Black, regionUnit, fmt);
            }
        }

        protected virtual string GetUnitCaption()
        {
            return string.Empty;
        }

        protected virtual void InitUnitMenu()
        { }

        private RectangleF GetRegionUnitRectangle()
        {
            // The strip starts at the text box's right edge and is as wide as the right padding.
            // With the designer sizes this is x 111, width 30, which Inflate(-1, -1) shrinks to
            // 112 and 28.
            var retVal = new RectangleF(this.measurementTextBox.Right, 0, this.Padding.Right, this.measurementTextBox.Height);
            retVal.Inflate(-1, -1);
            return retVal;
        }

        protected override void OnMouseUp(MouseEventArgs e)
        {
            base.OnMouseUp(e);
            if (this.GetRegionUnitRectangle().Contains(e.Location) && this.Enabled)
            {
                // Clicks inside the unit strip, which the docked children leave uncovered, open
                // the unit menu at the cursor.
                this.menuUnit.Show(Cursor.Position);
            }
        }

        protected void AddUnitToUnitMenu(int tag, string shortUnitString, string caption)
        {
            // Draws a 32×16 icon with the short unit text centred in a rounded box for the menu
            // item.
            Bitmap bmp = new Bitmap(32, 16);
            using (Graphics g = Graphics.FromImage(bmp))
            {
                var r = bmp.GetRectBounds();
                r.Width -= 1;
                g.SmoothingMode = SmoothingMode.AntiAlias;
                g.DrawBox(r, Color.AliceBlue, Color.LightSteelBlue, 3, 1.5f);
                using (StringFormat fmt = new StringFormat())
                {
                    fmt.LineAlignment = StringAlignment.Center;
                    fmt.Alignment = StringAlignment.Center;
                    g.DrawString(shortUnitString, this.Font, Brushes.Black, r, fmt);
                }
            }
            var itemUnit = new System.Windows.Forms.ToolStripMenuItem(caption, bmp, UnitItemSelected);
            // The integer tag is what UnitItemSelected unboxes and passes to SetUnit and
            // UnitChanged.
            itemUnit.Tag = tag;
            this.menuUnit.Items.Add(itemUnit);
        }

        private void UnitItemSelected(object sender, EventArgs e)
        {
            var tag = (int)(sender as ToolStripMenuItem).Tag;
            // The unit is applied before listeners hear of the change, so UnitChanged handlers see
            // the new unit.
            this.SetUnit(tag);
            this.OnUnitChanged(tag);
        }

        protected void OnUnitChanged(int newUnit)
        {
            var handler = UnitChanged;
            handler?.Invoke(this, newUnit);
        }

        protected virtual void SetUnit(int tag)
        {
        }

        protected void UpdateDisplay()
        {
            string textToSet = this.UpdateDisplayImpl();
            this.DisplayLabel.Text = textToSet;
            // Repaints so that OnPaint redraws the unit caption, which may have changed with the
            // unit.
            this.Invalidate();
        }

        protected virtual string UpdateDisplayImpl()
        {
            return this.InputTextBox.Text;
        }

        protected string FormatDisplayMeasurement(decimal distanceValue)
        {
            return this.FormatDisplayMeasurement(distanceValue, string.Empty);
        }

        protected virtual string FormatDisplayMeasurement(decimal distanceValue, string formatString)
        {
            string retVal = string.Empty;
            if (string.IsNullOrWhiteSpace(formatString))
                retVal = distanceValue.ToString("0.###");
            else
                retVal = distanceValue.ToString(formatString);

            return retVal;
        }

        public virtual void UpdateValue()
        {
            // The ordinal comparison skips reporting when the text equals the last reported text.
            // This blocks duplicate raises from repeated Return presses or an unchanged editor
            // value.
            if (string.CompareOrdinal(this.oldText, this.measurementTextBox.Text) != 0)
            {
                this.oldText = this.measurementTextBox.Text;
                this.OnValueChanged();
            }
        }

        protected virtual void OnValueChanged()
        {
            this.ValueChangedInternal?.Invoke(this, EventArgs.Empty);
        }

        protected virtual void SetEditorValue()
        {
        }

        protected override void OnEnabledChanged(EventArgs e)
        {
            if (Enabled)
            {
                base.OnEnabledChanged(e);
                DisplayLabel.BackColor = originalColor;
            }
            else
            {
                base.OnEnabledChanged(e);
                // Saves the label colour before greying it, so enabling again restores it.
                originalColor = DisplayLabel.BackColor;
                DisplayLabel.BackColor = StandardColors.ComboFillDisabled;
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                // Disposing the subscription stops a pending throttle from raising ValueChanged
                // after the control is gone.
                inputStream?.Dispose();
                components?.Dispose();
            }

            base.Dispose(disposing);
        }

        #region Designer

        private System.ComponentModel.IContainer components;
        /// <summary>
        /// Both children fill the padded area with the label added first, so it covers the text
        /// box. The 30-pixel right padding leaves room for the unit strip.
        /// </summary>
        private void InitializeComponent()
        {
            this.measurementTextBox = new System.Windows.Forms.TextBox();
            this.DisplayLabel = new SYTAREX.UI.HitTestTransparentLabel();
            this.SuspendLayout();
            // 
            // measurementTextBox
            // 
            this.measurementTextBox.Dock = System.Windows.Forms.DockStyle.Fill;
            this.measurementTextBox.Location = new System.Drawing.Point(3, 3);
            this.measurementTextBox.Name = "measurementTextBox";
            this.measurementTextBox.Size = new System.Drawing.Size(108, 20);
            this.measurementTextBox.TabIndex = 0;
            // 
            // DisplayLabel
            // 
            this.DisplayLabel.BackColor = System.Drawing.SystemColors.Window;
            this.DisplayLabel.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.DisplayLabel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.DisplayLabel.Location = new System.Drawing.Point(3, 3);
            this.DisplayLabel.Name = "DisplayLabel";
            this.DisplayLabel.Size = new System.Drawing.Size(108, 21);
            this.DisplayLabel.TabIndex = 1;
            this.DisplayLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // MeasurementBoxBase
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.Controls.Add(this.DisplayLabel);
            this.Controls.Add(this.measurementTextBox);
            this.Name = "MeasurementBoxBase";
            this.Padding = new System.Windows.Forms.Padding(3, 3, 30, 3);
            this.Size = new System.Drawing.Size(141, 27);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion
    }
}
