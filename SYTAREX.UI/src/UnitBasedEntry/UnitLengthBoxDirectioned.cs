/*
 * A distance entry box that shows the sign through a button on its left instead of a minus sign in
 * the text. The base box asks UpdateDisplayImpl for the text, which refreshes the button image
 * from the sign of theDistance and strips every '-' from the text. Clicking the button negates the
 * distance, refreshes the image and text, and raises the value-changed notification. Setting
 * either image resizes the button to fit the wider of the two.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Design;
using System.Drawing.Drawing2D;

namespace SYTAREX.UI.UnitBasedEntry
{
    /// <summary>
    /// Control for accepting distance entry where positive and negative values can be given. 
    /// Good for relative coordinates.
    /// </summary>
    public class UnitLengthBoxDirectioned : UnitLengthBox
    {
        /// <summary>
        /// Docked left and 20 pixels wide, which is why the input text box is moved to x=20.
        /// </summary>
        private Plastic.ToolButton cmdNegative;

        private Bitmap _imgPositave = Properties.Resources.ArrowClockwise;
        private Bitmap _imgNegative = Properties.Resources.ArrowCounterClickwise;

        /// <summary>
        /// Constructor
        /// </summary>
        public UnitLengthBoxDirectioned()
        {            
            // Runs after the base constructor, so it only repositions the base's InputTextBox and
            // adds the sign button.
            InitializeComponent();
        }

        private void InitializeComponent()
        {                    
            this.cmdNegative = new Plastic.ToolButton();
            this.SuspendLayout();            
            // 
            // important
            // 
            this.InputTextBox.Location = new System.Drawing.Point(20, 0);
            this.InputTextBox.Margin = new System.Windows.Forms.Padding(3);
            this.InputTextBox.Size = new System.Drawing.Size(156, 20);
            // 
            // cmdNegative
            // 
            this.cmdNegative.BackgroundStyle = SYTAREX.UI.Plastic.ToolButton.ToolButtonBackground.Invisible;
            this.cmdNegative.ButtonStyle = SYTAREX.UI.Plastic.ToolButton.ToolButtonStyle.RowFull;
            this.cmdNegative.ButtonType = SYTAREX.UI.Plastic.ToolButton.ToolButtonType.Normal;
            this.cmdNegative.Checked = false;
            this.cmdNegative.CustomDraw = null;
            this.cmdNegative.DialogResult = System.Windows.Forms.DialogResult.None;
            this.cmdNegative.Dock = System.Windows.Forms.DockStyle.Left;
            this.cmdNegative.DropArrowBehaviour = SYTAREX.UI.Plastic.ToolButton.ToolButtonDropStyle.Always;
            this.cmdNegative.DropDownControl = null;
            this.cmdNegative.DropDownMenu = null;
            this.cmdNegative.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.cmdNegative.Image = SYTAREX.UI.Properties.Resources.ArrowClockwise;
            this.cmdNegative.Location = new System.Drawing.Point(0, 0);
            this.cmdNegative.Margin = new System.Windows.Forms.Padding(1);
            this.cmdNegative.MaximumSize = new System.Drawing.Size(150, 21);
            this.cmdNegative.MinimumSize = new System.Drawing.Size(18, 18);
            this.cmdNegative.Name = "cmdNegative";
            this.cmdNegative.ShowArrow = false;
            this.cmdNegative.ShowDisabledBackground = true;
            this.cmdNegative.Size = new System.Drawing.Size(20, 20);
            this.cmdNegative.TabIndex = 1;
            this.cmdNegative.TextAlignment = SYTAREX.UI.Plastic.ToolButton.TextAlignments.Center;
            this.cmdNegative.Click += new System.EventHandler(this.cmdNegative_Click);
            // 
            // UnitLengthBoxDirectioned
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);            
            this.Controls.Add(this.cmdNegative);            
            this.Margin = new System.Windows.Forms.Padding(3);
            this.Name = "UnitLengthBoxDirectioned";            
            this.Size = new System.Drawing.Size(206, 20);
            this.Controls.SetChildIndex(this.cmdNegative, 0);
            this.Controls.SetChildIndex(this.InputTextBox, 0);            
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        /// <summary>
        /// Icon to be displayed in button when distance was input as positive.
        /// </summary>
        [Category(UnitBasedEntryCategory), Description(UnitBasedEntryDistanceImagePositive)]
        public Bitmap ImagePositive
        {
            get { return _imgPositave; }
            set
            {
                _imgPositave = value;
                // Resizing also reapplies the image for the current sign.
                UpdateButtonSize();
            }
        }

        /// <summary>
        /// Icon to be displayed in button when distance was input as negative.
        /// </summary>
        [Category(UnitBasedEntryCategory), Description(UnitBasedEntryDistanceImageNegative)]
        public Bitmap ImageNegative
        {
            get { return _imgNegative; }
            set
            {
                _imgNegative = value;
                UpdateButtonSize();
            }
        }

        /// <summary>
        /// Width is the widest non-null image plus 4, so images 16 and 20 wide give 24, and two
        /// nulls give 4.
        /// </summary>
        private void UpdateButtonSize()
        {
            int maxWidth = 0;

            if (_imgPositave != null)
            {
                if (_imgNegative != null)
                {
                    if (_imgNegative.Width > _imgPositave.Width)
                    {
                        maxWidth = _imgNegative.Width;
                    }
                    else
                    {
                        maxWidth = _imgPositave.Width;
                    }
                }
                else
                {
                    maxWidth = _imgPositave.Width;
                }
            }
            else
            {
                if (_imgNegative != null)
                {
                    maxWidth = _imgNegative.Width;
                }
            }

            cmdNegative.Width = maxWidth + 4;
            UpdateButtonState();
        }

        // updates the caption to represent negative or positive dist.
        private void UpdateButtonState()
        {
            if (cmdNegative != null)
            {
                // Zero counts as positive and shows the positive image.
                if (theDistance < (Distance)0.0m)
                {
                    cmdNegative.Image =_imgNegative;
                }
                else
                {
                    cmdNegative.Image = _imgPositave;
                }
            }                        
        }

        /// <summary>
        /// UnitLengthBox calls this function to ask child what the text representation
        /// of the value should be.
        /// </summary>
        protected override string UpdateDisplayImpl()
        {
            UpdateButtonState();
            // Removes every '-', so a value of -12.5 appears as 12.5 and the sign is visible only
            // on the button.
            return GetDisplayText().Replace("-", "");
        }

        /// <summary>
        /// Toggle between negative and postive distances.
        /// </summary>
        private void cmdNegative_Click(object sender, EventArgs e)
        {
            // Negating zero leaves zero, so the button keeps its positive image.
            theDistance = -theDistance;

            UpdateButtonState();
            UpdateDisplay();
            // Raised last, so listeners see the updated image and text.
            OnValueChanged();            
        }                

    }
}
