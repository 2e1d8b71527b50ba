/*
 * Displays a nullable decimal as formatted text and turns into an inline text box on a click for
 * editing. Setting Value, ReadOutFormat or Alignment only repaints; Changed is raised only when an
 * edit is committed. Enter or losing focus commits through SaveValueEdits, and Escape discards the
 * edit. The _inEdit flag stops a later Leave from committing a second time.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Drawing2D;

namespace SYTAREX.UI.Misc
{
    public class NumericReadout : UserControl
    {

        private decimal? _value = 0;
        private string _format = "0.0";
        private HorizontalAlignment _alignment = HorizontalAlignment.Right;
        private TextBox _editBox;
        private bool _inEdit;
        private System.ComponentModel.IContainer components;

        public event SimpleEventHandler Changed;

        public NumericReadout()
        {
            InitializeComponent();
            Cursor = Cursors.IBeam;
        }

        public decimal? Value
        {
            get
            {
                return _value;
            }
            set
            {
                _value = value;
                Invalidate(); 
            }
        }

        public string ReadOutFormat
        {
            get
            {
                return _format;
            }
            set
            {
                _format = value;
                Invalidate();
            }
        }

        public HorizontalAlignment Alignment
        {
            get
            {
                return _alignment;
            }
            set
            {
                _alignment = value;
                Invalidate();
            }
        }

        protected override void OnLayout(LayoutEventArgs e)
        {
            // The control is re-measured on every layout, so a font change updates the locked
            // height.
            UpdatePreferedSize();
            base.OnLayout(e);
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            var g = e.Graphics;
            g.SmoothingMode = SmoothingMode.AntiAlias;

            using (var format = new StringFormat())
            {
                if (_alignment == HorizontalAlignment.Left) format.Alignment = StringAlignment.Near;
                else if (_alignment == HorizontalAlignment.Center) format.Alignment = StringAlignment.Center;
                else format.Alignment = StringAlignment.Far;
                format.LineAlignment = StringAlignment.Center;
                string s = String.Empty;
                // A double copy of the value is formatted, so with the default "0.0" a value of
                // 3.14159 shows "3.1"; a null value draws nothing.
                if (_value.HasValue) s = ((double)_value.Value).ToString(_format);
                g.DrawString(s, Font, Brushes.Black, ClientRectangle, format);
            }
        }

        // The point is to make the text fit snugly inside the control.
        private void UpdatePreferedSize()
        {
            // Setting equal minimum and maximum heights locks the height to the text: a measured
            // 14.5 gives 14 + 7 = 21 pixels. The width stays free between 50 and 2000.
            using (var g = Graphics.FromHwnd(this.Handle))
            {
                var size = g.MeasureString("Mj01234567890.", Font);
                int height = (int)size.Height + 7;
                MinimumSize = new Size(50, height);
                MaximumSize = new Size(2000, height);
            }
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown(e);
            ActivateEditor();
        }

        private void ActivateEditor()
        {
            if (_editBox == null)
            {
                _editBox = new TextBox();
                _editBox.Dock = DockStyle.Fill;
                _editBox.BorderStyle = BorderStyle.FixedSingle;
                _editBox.Leave += _editBox_Leave;
                _editBox.KeyPress += _editBox_KeyPress;
                Controls.Add(_editBox);
            }
            _editBox.TextAlign = _alignment;
            // The editor shows the raw value rather than the display format, so 3.14159 is edited
            // in full; a null value gives an empty box.
            _editBox.Text = _value.ToString();
            _editBox.Visible = true;
            _inEdit = true;
            _editBox.SelectAll();
            _editBox.Focus();
        }

        private void _editBox_KeyPress(object sender, KeyPressEventArgs e)
        {
            // Enter commits and then hides the editor. Escape only hides it, and EndEdit clears
            // _inEdit so that a later Leave finds nothing to save.
            if (e.KeyChar == '\r')
            {
                e.Handled = true;
                SaveValueEdits();
                EndEdit();
                _inEdit = false;
            }
            else if (e.KeyChar == 27)
            {
                EndEdit();
                e.Handled = true;
            }
        }

        private void _editBox_Leave(object sender, EventArgs e)
        {
            SaveValueEdits();
            EndEdit();
        }

        private void SaveValueEdits()
        {
            // Parsing uses the current culture. Unparsable or empty text sets the value to null
            // and always raises Changed, even if it was already null; a parsed value raises
            // Changed only when it differs.
            if (_inEdit)
            {
                decimal result;
                bool parsed = Decimal.TryParse(_editBox.Text, out result);
                if (parsed)
                {
                    if (_value != result)
                    {
                        _value = result;
                        Changed?.Invoke(this);
                        Invalidate();
                    }
                }
                else
                {
                    _value = null;
                    Changed?.Invoke(this);
                    Invalidate();
                }
            }
        }

        private void EndEdit()
        {
            _inEdit = false;
            _editBox.Visible = false;
        }

        #region InitializeComponent

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// The 110 by 22 maximum set here is replaced by UpdatePreferedSize at the first layout.
        /// </summary>
        private void InitializeComponent()
        {
            this.SuspendLayout();
            // 
            // NumericReadout
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 14F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.MaximumSize = new System.Drawing.Size(110, 22);
            this.Name = "NumericReadout";
            this.Size = new System.Drawing.Size(110, 22);
            this.ResumeLayout(false);

        }

        #endregion

    }
}
