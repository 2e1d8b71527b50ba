/*
 * Shows a fixed prefix followed by editable text, built from two text boxes. txtPrefix fills the
 * control and carries the border and the prefix, and txtEdit is placed over it just after the
 * prefix text. Changes to the prefix text, font, padding or border, and any resize or font change,
 * call UpdateLayout. Text and TextChanged cover only the edited part, while FullText joins both.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace SYTAREX.UI.Misc
{
    public class PrefixedTextBox : UserControl 
    {
        
        private int _padding;
        private System.ComponentModel.IContainer components;
        private TextBox txtPrefix;
        private TextBox txtEdit;

        /// <summary>
        /// This event is raised only for changes to the edited part, with this control as the
        /// sender.
        /// </summary>
        public event EventHandler TextChanged;

        public PrefixedTextBox()
        {
            InitializeComponent();
            BorderStyle = BorderStyle.None;
            UpdateLayout();
        }

        public string Prefix
        {
            get
            {
                return txtPrefix.Text;
            }
            set
            {
                txtPrefix.Text = value;
                UpdateLayout();
            }
        }

        /// <summary>
        /// The border belongs to txtPrefix, and when the prefix is empty UpdateLayout copies it to
        /// txtEdit.
        /// </summary>
        public new BorderStyle BorderStyle
        {
            get
            {
                return txtPrefix.BorderStyle;
            }
            set
            {
                txtPrefix.BorderStyle = value;
                UpdateLayout();
            }
        }

        public int PrefixPadding
        {
            get
            {
                return _padding;
            }
            set
            {
                _padding = value;
                UpdateLayout();
            }
        }

        public Font PrefixFont
        {
            get
            {
                return txtPrefix.Font;
            }
            set
            {
                txtPrefix.Font = value;
                UpdateLayout();
            }
        }

        public Color PrefixColor
        {
            get
            {
                return txtPrefix.ForeColor;
            }
            set
            {
                txtPrefix.ForeColor = value;
            }
        }

        [System.ComponentModel.Browsable(true)]
        [System.ComponentModel.DesignerSerializationVisibility(System.ComponentModel.DesignerSerializationVisibility.Visible)]
        [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Always)]
        [System.ComponentModel.Bindable(true)]
        public override string Text
        {
            get
            {
                return txtEdit.Text;
            }
            set
            {
                txtEdit.Text = value;
            }
        }

        public string FullText
        {
            get
            {
                return txtPrefix.Text + txtEdit.Text;
            }
        }

        /// <summary>
        /// With no prefix, txtEdit fills the control. Otherwise it sits borderless 2 pixels down,
        /// with Left at the measured prefix width plus padding minus 1: a prefix 40.6 wide with
        /// padding 3 gives Left 42, and a control 200 wide then gives Width 157. Height follows
        /// whichever box carries the border.
        /// </summary>
        private void UpdateLayout()
        {
            SuspendLayout();
            if (String.IsNullOrEmpty(txtPrefix.Text))
            {
                txtEdit.Dock = DockStyle.Fill;
                txtEdit.BorderStyle = txtPrefix.BorderStyle;
                txtPrefix.Visible = false;
                Height = txtEdit.Height;
            }
            else
            {
                txtEdit.Dock = DockStyle.None;
                txtEdit.Top = 2;
                txtEdit.BorderStyle = BorderStyle.None;
                txtPrefix.Visible = true;

                using (var g = Graphics.FromHwnd(txtPrefix.Handle))
                {
                    SizeF stringSize = g.MeasureString(txtPrefix.Text, txtPrefix.Font);
                    txtEdit.Left = ((int)stringSize.Width) + _padding - 1;
                    txtEdit.Width = Width - txtEdit.Left - 1;
                }
                Height = txtPrefix.Height;
            }
            if (DesignMode) txtEdit.BackColor = Color.LightYellow;
            else txtEdit.BackColor = Color.White;
            ResumeLayout();
        }

        protected override void OnResize(EventArgs e)
        {
            base.OnResize(e);
            UpdateLayout();
        }

        protected override void OnFontChanged(EventArgs e)
        {
            base.OnFontChanged(e);
            // The prefix takes the new font family and size but keeps its own style, so a bold
            // prefix stays bold.
            txtPrefix.Font = new Font(Font, txtPrefix.Font.Style);
            txtEdit.Font = Font;
            UpdateLayout();
        }

        private void txtPrefix_Enter(object sender, EventArgs e)
        {
            // Focus that lands on the prefix is passed on, so typing always goes into the edited
            // part.
            txtEdit.Focus();
        }

        private void txtEdit_TextChanged(object sender, EventArgs e)
        {
            TextChanged?.Invoke(this, e);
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
        /// txtEdit is added first, which puts it above txtPrefix in z-order so it draws over the
        /// prefix box.
        /// </summary>
        private void InitializeComponent()
        {
            this.txtPrefix = new System.Windows.Forms.TextBox();
            this.txtEdit = new System.Windows.Forms.TextBox();
            this.SuspendLayout();
            // 
            // txtPrefix
            // 
            this.txtPrefix.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.txtPrefix.Dock = System.Windows.Forms.DockStyle.Fill;
            this.txtPrefix.ForeColor = System.Drawing.Color.RoyalBlue;
            this.txtPrefix.Location = new System.Drawing.Point(0, 0);
            this.txtPrefix.Name = "txtPrefix";
            this.txtPrefix.Size = new System.Drawing.Size(492, 20);
            this.txtPrefix.TabIndex = 0;
            this.txtPrefix.Enter += new System.EventHandler(this.txtPrefix_Enter);
            // 
            // txtEdit
            // 
            this.txtEdit.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.txtEdit.Location = new System.Drawing.Point(150, 3);
            this.txtEdit.Name = "txtEdit";
            this.txtEdit.Size = new System.Drawing.Size(339, 13);
            this.txtEdit.TabIndex = 1;
            this.txtEdit.TextChanged += new System.EventHandler(this.txtEdit_TextChanged);
            // 
            // PrefixedTextBox
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.Controls.Add(this.txtEdit);
            this.Controls.Add(this.txtPrefix);
            this.Name = "PrefixedTextBox";
            this.Size = new System.Drawing.Size(492, 150);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion
    }
}
