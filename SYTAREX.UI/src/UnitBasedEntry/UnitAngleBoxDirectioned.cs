/*
 * Angle entry box that shows the sign of its angle as an image on a button beside the text, not as
 * a minus sign in the text. It builds on the inherited angle box fields and hooks. The display
 * step strips any minus sign and picks the image that matches the sign. The value step keeps the
 * previous sign unless the typed text contains a minus. Clicking the button flips the sign, swaps
 * the image and raises the value-changed notification. Setting either image resizes the button.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using SYTAREX.UI.Plastic;

namespace SYTAREX.UI.UnitBasedEntry
{
    /// <summary>
    /// Summary description for UnitAngleBoxDirectioned.
    /// </summary>
    public class UnitAngleBoxDirectioned : UnitAngleBox
    {
        #region Constructor

        public UnitAngleBoxDirectioned()
        {
            this.InitializeComponent();
        }

        #endregion
        #region Designer

        private void InitializeComponent()
        {
            this.cmdNegative = new ToolButton();
            this.SuspendLayout();
            //
            // txtValue
            //
            this.txtValue.Location = new System.Drawing.Point(20, 0);
            this.txtValue.Margin = new System.Windows.Forms.Padding(3);
            this.txtValue.Size = new System.Drawing.Size(156, 20);
            //
            // cmdNegative
            //
            this.cmdNegative.BackgroundStyle = ToolButton.ToolButtonBackground.Invisible;
            this.cmdNegative.ButtonStyle = ToolButton.ToolButtonStyle.RowFull;
            this.cmdNegative.ButtonType = ToolButton.ToolButtonType.Normal;
            this.cmdNegative.Checked = false;
            this.cmdNegative.CustomDraw = null;
            this.cmdNegative.DialogResult = System.Windows.Forms.DialogResult.None;
            this.cmdNegative.Dock = System.Windows.Forms.DockStyle.Left;
            this.cmdNegative.DropArrowBehaviour = ToolButton.ToolButtonDropStyle.Always;
            this.cmdNegative.DropDownControl = null;
            this.cmdNegative.DropDownMenu = null;
            this.cmdNegative.Font = new System.Drawing.Font("Tahoma", 8.25F);
            this.cmdNegative.Image = SYTAREX.UI.Properties.Resources.CircularGauge;
            this.cmdNegative.Location = new System.Drawing.Point(0, 0);
            this.cmdNegative.Margin = new System.Windows.Forms.Padding(1);
            this.cmdNegative.MaximumSize = new System.Drawing.Size(150, 21);
            this.cmdNegative.MinimumSize = new System.Drawing.Size(18, 18);
            this.cmdNegative.Name = "cmdNegative";
            this.cmdNegative.ShowArrow = false;
            this.cmdNegative.ShowDisabledBackground = true;
            this.cmdNegative.Size = new System.Drawing.Size(20, 20);
            this.cmdNegative.TabIndex = 1;
            this.cmdNegative.TextAlignment = ToolButton.TextAlignments.Center;
            this.cmdNegative.Click += new System.EventHandler(this.cmdNegative_Click);
            //
            // UnitAngleBoxDirectioned
            //
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.Controls.Add(this.cmdNegative);
            this.Margin = new System.Windows.Forms.Padding(3);
            this.Name = "UnitAngleBoxDirectioned";
            this.Size = new System.Drawing.Size(206, 20);
            this.Controls.SetChildIndex(this.cmdNegative, 0);
            this.Controls.SetChildIndex(this.txtValue, 0);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        ToolButton cmdNegative;

        #endregion

        public System.Drawing.Bitmap ImagePositive
        {
            get { return _imgPositave; }
            set
            {
                _imgPositave = value;
                UpdateButtonSize();
            }
        }

        public System.Drawing.Bitmap ImageNegative
        {
            get { return _imgNegative; }
            set
            {
                _imgNegative = value;
                UpdateButtonSize();
            }
        }

        /// <summary>
        /// The button is as wide as the wider image, or the one set, or 0 if neither, plus 4 px of
        /// border. For example, images 16 and 20 px wide give a 24 px button.
        /// </summary>
        private void UpdateButtonSize()
        {
            int w = 0;

            // Set Width
            if (_imgPositave != null)
            {
                if (_imgNegative != null)
                {
                    if (_imgNegative.Width > _imgPositave.Width)
                        w = _imgNegative.Width;
                    else
                        w = _imgPositave.Width;
                }
                else
                    w = _imgPositave.Width;
            }
            else
            {
                if (_imgNegative != null)
                    w = _imgNegative.Width;
            }

            // Add Border
            this.cmdNegative.Width = w + 4;

            // do the negative stuff
            UpdateButtonState();
        }

        private void UpdateButtonState()
        {
            // Skips the image update when the button has not been created yet.
            if (cmdNegative != null)
            {
                if (theAngle.Degrees < 0.0m)
                    cmdNegative.Image = this._imgNegative;
                else
                    cmdNegative.Image = this._imgPositave;
            }
        }

        /// <summary>
        /// The shown text never has a minus, so the sign comes from the current angle unless the
        /// user typed one. For example, an angle of -30 with typed text "45" becomes -45.
        /// </summary>
        protected override void UpdateValue()
        {
            bool negative = (this.theAngle.Degrees < 0);

            if (this.Text.Contains("-"))
                negative = true;

            Angle tempAngle = theAngle;
            // Only the degrees are copied on a successful parse. If parsing fails, the old
            // magnitude stays and the sign is still applied.
            if (tempAngle.TryParse(this.Text))
                theAngle.Degrees = tempAngle.Degrees;

            if (negative)
                this.theAngle.MakeNegative();
            else
                this.theAngle.MakePositive();
        }

        protected override void UpdateDisplayValue()
        {
            if (this.theAngle.IsNaN)
            {
                this.Text = "NA";
            }
            else
            {
                // The minus is removed because the button image shows the sign.
                this.Text = this.theAngle.SmartFormat(false).Replace("-", "");
            }

            this.oldValue = this.Text;
            this.txtValue.SelectionStart = this.txtValue.Text.Length;

            UpdateButtonState();

            this.Invalidate();
        }

        private void cmdNegative_Click(object sender, System.EventArgs e)
        {
            // The text is left alone here because it never shows the sign.
            this.theAngle = (Angle)((decimal)this.theAngle * -1);
            UpdateButtonState();
            this.RaiseValueChanged();
        }

        /// <summary>
        /// Both images start as the same resource, so positive and negative look alike until either
        /// is set.
        /// </summary>
        Bitmap _imgPositave = Properties.Resources.CircularGauge;
        Bitmap _imgNegative = Properties.Resources.CircularGauge;
    }
}
