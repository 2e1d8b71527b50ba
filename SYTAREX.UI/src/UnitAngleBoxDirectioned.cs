/*
 * Adds a left-docked button to the angle box that flips the sign of the inherited theAngle and
 * whose image shows whether that angle is negative. Setting ImagePositive or ImageNegative resizes
 * the button to fit the wider image, then refreshes its image. UpdateDisplayImpl also refreshes
 * the image, so the picture follows the value each time the label is rebuilt. Clicking the button
 * enters edit mode, negates the angle and starts a throttled ValueChanged.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using SYTAREX.Services;
using SYTAREX.UI;
using SYTAREX.UI.Plastic;

namespace SYTAREX.UI
{
    /// <summary>
    /// measurement box specialized for angles measurements (an angle box with clock-wise and counter-clock-wise buttons).
    /// </summary>
    public class UnitAngleBoxDirectioned : UnitAngleBox
    {
        /// <summary>
        /// Angle box with a button on the left that flips the sign of the angle and shows an image
        /// for each direction.
        /// </summary>
        public UnitAngleBoxDirectioned()
        {
            // The base constructor runs before this call, so the inherited text box and label are
            // already in Controls when the button is added.
            this.InitializeComponent();
        }

        private ToolButton cmdNegative;
        /// <summary>
        /// Both images start as the same resource until ImagePositive or ImageNegative is set.
        /// </summary>
        Bitmap _imgPositave = SYTAREX.UI.Properties.Resources.CircularGauge;
        Bitmap _imgNegative = SYTAREX.UI.Properties.Resources.CircularGauge;

        /// <summary>
        /// Sending the button to the back of the z-order makes it dock first, so it takes the left
        /// edge and the Fill-docked text box and label fill the remaining space.
        /// </summary>
        private void InitializeComponent()
        {
            this.cmdNegative = new ToolButton();
            this.SuspendLayout();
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
            this.cmdNegative.Image = global::SYTAREX.UI.Properties.Resources.CircularGauge;
            this.cmdNegative.Location = new System.Drawing.Point(3, 3);
            this.cmdNegative.Margin = new System.Windows.Forms.Padding(1);
            this.cmdNegative.MaximumSize = new System.Drawing.Size(150, 21);
            this.cmdNegative.MinimumSize = new System.Drawing.Size(18, 18);
            this.cmdNegative.Name = "cmdNegative";
            this.cmdNegative.ShowArrow = false;
            this.cmdNegative.ShowDisabledBackground = true;
            this.cmdNegative.Size = new System.Drawing.Size(20, 21);
            this.cmdNegative.TabIndex = 1;
            this.cmdNegative.TabStop = false;
            this.cmdNegative.TextAlignment = ToolButton.TextAlignments.Center;
            this.cmdNegative.Click += new System.EventHandler(this.cmdNegative_Click);
            // 
            // UnitAngleBoxDirectioned
            // 
            this.Controls.Add(this.cmdNegative);
            this.Name = "UnitAngleBoxDirectioned";
            this.Size = new System.Drawing.Size(303, 44);
            this.Controls.SetChildIndex(this.cmdNegative, 0);
            this.cmdNegative.SendToBack();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        public Bitmap ImagePositive
        {
            set
            {
                _imgPositave = value;
                // A null image is accepted here, and UpdateButtonSize then leaves it out of the
                // width.
                this.UpdateButtonSize();
            }
            get
            {
                return _imgPositave;
            }
        }

        public Bitmap ImageNegative
        {
            set
            {
                _imgNegative = value;
                this.UpdateButtonSize();
            }
            get
            {
                return _imgNegative;
            }
        }

        /// <summary>
        /// The button is as wide as the wider image plus 4 px: images 16 and 20 px wide give 24,
        /// and no images give 4.
        /// </summary>
        private void UpdateButtonSize()
        {
            int maxSize = 0;
            if (this._imgPositave != null)
            {
                if (this._imgNegative != null)
                {
                    if (this._imgNegative.Width > this._imgPositave.Width)
                    {
                        maxSize = this._imgNegative.Width;
                    }
                    else
                    {
                        maxSize = this._imgPositave.Width;
                    }
                }
                else
                {
                    maxSize = this._imgPositave.Width;
                }
            }
            else if (this._imgNegative != null)
            {
                maxSize = this._imgNegative.Width;
            }

            this.cmdNegative.Width = maxSize + 4;
            this.UpdateButtonState();
        }

        private void UpdateButtonState()
        {
            if (this.cmdNegative != null)
            {
                // Zero counts as positive, so an angle of 0 shows ImagePositive.
                if (this.theAngle < 0)
                {
                    this.cmdNegative.Image = this._imgNegative;
                }
                else
                {
                    this.cmdNegative.Image = this._imgPositave;
                }
            }
        }

        protected override string UpdateDisplayImpl()
        {
            string display = base.UpdateDisplayImpl();
            this.UpdateButtonState();
            return display;
        }

        private void cmdNegative_Click(object sender, EventArgs e)
        {
            // Raising Enter first puts the box into edit mode through the base Enter handler
            // before the value changes.
            this.OnEnter(e);
            // Multiplying by -1.0m keeps the value a decimal, and a zero angle stays zero, so its
            // image does not change.
            this.theAngle = this.theAngle * -1.0m;
            this.UpdateButtonState();
            // Listeners receive ValueChanged only after the throttle delay.
            this.OnValueChanged();
        }
        
    }
}
