/*
 * Fills two sliders from the current piece's velocities when constructed. On OK it writes the
 * values back and refreshes the piece editor. The sliders' Changed events are not handled, so
 * edits reach the piece only through OK.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Security.Permissions;
using System.Windows.Forms;

using SYTAREX.UI.Services;

using StaticLocalization = SYTAREX.UI.Services.StaticLocalization;
using SpinSlider = SYTAREX.UI.Graphite.SpinSlider;

namespace ZennoRia.Modules.HighTemp
{
    /// <summary>
    /// Warning dialog where only OK saves the slider values. Don't Show Again closes with Cancel
    /// and drops any edits.
    /// </summary>
    public class frmTemperatureVelocities : Form
    {
        private Label lblDescription;
        private SpinSlider valVelocityLong;
        private SpinSlider valVelocityShear;
        private SYTAREX.UI.Popups.SuperTooltip tooltip;
        private PictureBox pictureBox1;
        private SYTAREX.UI.Plastic.ToolButton cmdOK;
        private SYTAREX.UI.Plastic.ToolButton toolButton1;
        private IContainer components = null;


        /// <summary>
        /// Controller.Document.SubjectPiece must exist, and reading it after InitializeComponent
        /// replaces the designer's 3.2 defaults.
        /// </summary>
        public frmTemperatureVelocities()
        {
            InitializeComponent();
            StaticLocalization.LocalizeControls(this, tooltip);

            valVelocityLong.Value = Controller.Document.SubjectPiece.VelocityLong;
            valVelocityShear.Value = Controller.Document.SubjectPiece.VelocityShear;
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            Controller.Document.SubjectPiece.VelocityLong = valVelocityLong.Value;
            Controller.Document.SubjectPiece.VelocityShear = valVelocityShear.Value;
            // Refreshes the piece editor so it shows the new velocities before the dialog closes.
            Controller.PieceEditor.UpdateView();
            // The designer also gives cmdOK a Cancel result, so this OK is what marks that the
            // values were saved.
            DialogResult = DialogResult.OK;
        }

        /// <summary>
        /// toolButton1 already carries a Cancel result from the designer, so the caller must act on
        /// Cancel for any lasting effect of Don't Show Again.
        /// </summary>
        private void btnCancel_Click(object sender, EventArgs e)
        {
            DialogResult = DialogResult.Cancel;
        }

        /// <summary>
        /// Disposing components also frees the tooltip created with that container.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// AcceptButton is cmdOK, so pressing Enter runs btnOK_Click and saves. Both buttons share
        /// TabIndex 107.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new Container();
            this.lblDescription = new Label();
            this.valVelocityLong = new SpinSlider();
            this.valVelocityShear = new SpinSlider();
            this.tooltip = new SYTAREX.UI.Popups.SuperTooltip(this.components);
            this.pictureBox1 = new PictureBox();
            this.cmdOK = new SYTAREX.UI.Plastic.ToolButton();
            this.toolButton1 = new SYTAREX.UI.Plastic.ToolButton();
            ((ISupportInitialize)(this.pictureBox1)).BeginInit();
            this.SuspendLayout();
            // 
            // lblDescription
            // 
            this.lblDescription.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.lblDescription.Location = new Point(80, 9);
            this.lblDescription.Name = "lblDescription";
            this.lblDescription.Size = new Size(463, 47);
            this.lblDescription.TabIndex = 7;
            this.lblDescription.Text = "$2154 Accurate temperature correction relies on accurate temperature-specific piece velocities.  If you have not yet set temperature-accurate piece velocities, do so now:";
            this.tooltip.SetToolTipImage(this.lblDescription, null);
            // 
            // valVelocityLong
            // 
            this.valVelocityLong.AllowMouseScrollWheel = true;
            this.valVelocityLong.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.valVelocityLong.CaptionAlignment = SYTAREX.UI.CaptionAlignments.Left;
            this.valVelocityLong.CaptionWidth = 100;
            this.valVelocityLong.DisplayMode = SpinSlider.SpinSliderDisplayModes.Normal;
            this.valVelocityLong.FillVisible = true;
            this.valVelocityLong.Font = new Font("Tahoma", 8.25F, FontStyle.Regular, GraphicsUnit.Point, 0);
            this.valVelocityLong.Format = "0.000";
            this.valVelocityLong.Image = null;
            this.valVelocityLong.HardMax = 1E+07F;
            this.valVelocityLong.HardMin = 0F;
            this.valVelocityLong.HideDisabledText = false;
            this.valVelocityLong.Increment = 0.1F;
            this.valVelocityLong.Key = null;
            this.valVelocityLong.Location = new Point(83, 58);
            this.valVelocityLong.Margin = new Padding(3, 2, 3, 2);
            this.valVelocityLong.Max = 15F;
            this.valVelocityLong.MaximumSize = new Size(1167, 15);
            this.valVelocityLong.Min = 0F;
            this.valVelocityLong.MinimumSize = new Size(35, 15);
            this.valVelocityLong.Name = "valVelocityLong";
            this.valVelocityLong.OverrideMax = false;
            this.valVelocityLong.ScaleValue = 3.2F;
            this.valVelocityLong.ShowDisabledValue = true;
            this.valVelocityLong.Size = new Size(460, 15);
            this.valVelocityLong.TabIndex = 104;
            this.valVelocityLong.Text = "$1272 Compression";
            this.valVelocityLong.TicSpace = 0F;
            this.tooltip.SetToolTipImage(this.valVelocityLong, null);
            this.valVelocityLong.UnitLabel = "mm/µs";
            this.valVelocityLong.UnitMode = SYTAREX.UI.UnitModes.Custom;
            this.valVelocityLong.UnitSystem = SYTAREX.Services.UnitsSystems.Metric;
            this.valVelocityLong.UnitWidth = 40;
            this.valVelocityLong.Value = 3.2F;
            this.valVelocityLong.ValueCM = 0.32F;
            this.valVelocityLong.ValueDM = 0.032F;
            this.valVelocityLong.ValueFT = 0.01049869F;
            this.valVelocityLong.ValueIN = 0.1259843F;
            this.valVelocityLong.ValueM = 0.0032F;
            this.valVelocityLong.ValueMM = 3.2F;
            // 
            // valVelocityShear
            // 
            this.valVelocityShear.AllowMouseScrollWheel = true;
            this.valVelocityShear.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.valVelocityShear.CaptionAlignment = SYTAREX.UI.CaptionAlignments.Left;
            this.valVelocityShear.CaptionWidth = 100;
            this.valVelocityShear.DisplayMode = SpinSlider.SpinSliderDisplayModes.Normal;
            this.valVelocityShear.FillVisible = true;
            this.valVelocityShear.Font = new Font("Tahoma", 8.25F, FontStyle.Regular, GraphicsUnit.Point, 0);
            this.valVelocityShear.Format = "0.000";
            this.valVelocityShear.Image = null;
            this.valVelocityShear.HardMax = 1E+07F;
            this.valVelocityShear.HardMin = 0F;
            this.valVelocityShear.HideDisabledText = false;
            this.valVelocityShear.Increment = 0.1F;
            this.valVelocityShear.Key = null;
            this.valVelocityShear.Location = new Point(83, 80);
            this.valVelocityShear.Margin = new Padding(3, 2, 3, 2);
            this.valVelocityShear.Max = 15F;
            this.valVelocityShear.MaximumSize = new Size(1167, 15);
            this.valVelocityShear.Min = 0F;
            this.valVelocityShear.MinimumSize = new Size(35, 15);
            this.valVelocityShear.Name = "valVelocityShear";
            this.valVelocityShear.OverrideMax = false;
            this.valVelocityShear.ScaleValue = 3.2F;
            this.valVelocityShear.ShowDisabledValue = true;
            this.valVelocityShear.Size = new Size(460, 15);
            this.valVelocityShear.TabIndex = 105;
            this.valVelocityShear.Text = "$1273 Shear";
            this.valVelocityShear.TicSpace = 0F;
            this.tooltip.SetToolTipImage(this.valVelocityShear, null);
            this.valVelocityShear.UnitLabel = "mm/µs";
            this.valVelocityShear.UnitMode = SYTAREX.UI.UnitModes.Custom;
            this.valVelocityShear.UnitSystem = SYTAREX.Services.UnitsSystems.Metric;
            this.valVelocityShear.UnitWidth = 40;
            this.valVelocityShear.Value = 3.2F;
            this.valVelocityShear.ValueCM = 0.32F;
            this.valVelocityShear.ValueDM = 0.032F;
            this.valVelocityShear.ValueFT = 0.01049869F;
            this.valVelocityShear.ValueIN = 0.1259843F;
            this.valVelocityShear.ValueM = 0.0032F;
            this.valVelocityShear.ValueMM = 3.2F;
            // 
            // tooltip
            // 
            this.tooltip.InitialDelay = 1000;
            this.tooltip.ShowDelay = 10000;
            // 
            // pictureBox1
            // 
            this.pictureBox1.Image = ZennoRia.Properties.Resources.Warning;
            this.pictureBox1.Location = new Point(12, 9);
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.Size = new Size(65, 50);
            this.pictureBox1.TabIndex = 106;
            this.pictureBox1.TabStop = false;
            this.tooltip.SetToolTipImage(this.pictureBox1, null);
            // 
            // cmdOK
            // 
            this.cmdOK.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.cmdOK.BackColor = Color.Gainsboro;
            this.cmdOK.BackgroundStyle = SYTAREX.UI.Plastic.ToolButton.ToolButtonBackground.Normal;
            this.cmdOK.ButtonStyle = SYTAREX.UI.Plastic.ToolButton.ToolButtonStyle.Dialog;
            this.cmdOK.ButtonType = SYTAREX.UI.Plastic.ToolButton.ToolButtonType.Normal;
            this.cmdOK.Checked = false;
            this.cmdOK.CustomDraw = null;
            this.cmdOK.DialogResult = DialogResult.Cancel;
            this.cmdOK.DropArrowBehaviour = SYTAREX.UI.Plastic.ToolButton.ToolButtonDropStyle.Normal;
            this.cmdOK.DropDownControl = null;
            this.cmdOK.DropDownMenu = null;
            this.cmdOK.Font = new Font("Tahoma", 8.25F, FontStyle.Bold);
            this.cmdOK.Image = null;
            this.cmdOK.Location = new Point(456, 119);
            this.cmdOK.Margin = new Padding(2);
            this.cmdOK.MaximumSize = new Size(200, 22);
            this.cmdOK.MinimumSize = new Size(61, 22);
            this.cmdOK.Name = "cmdOK";
            this.cmdOK.ShowArrow = false;
            this.cmdOK.ShowDisabledBackground = true;
            this.cmdOK.Size = new Size(87, 22);
            this.cmdOK.TabIndex = 107;
            this.cmdOK.Text = "$1000 OK";
            this.cmdOK.TextAlignment = SYTAREX.UI.Plastic.ToolButton.TextAlignments.Center;
            this.tooltip.SetToolTipImage(this.cmdOK, null);
            this.cmdOK.Click += new EventHandler(this.btnOK_Click);
            // 
            // toolButton1
            // 
            this.toolButton1.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.toolButton1.BackColor = Color.Gainsboro;
            this.toolButton1.BackgroundStyle = SYTAREX.UI.Plastic.ToolButton.ToolButtonBackground.Normal;
            this.toolButton1.ButtonStyle = SYTAREX.UI.Plastic.ToolButton.ToolButtonStyle.Dialog;
            this.toolButton1.ButtonType = SYTAREX.UI.Plastic.ToolButton.ToolButtonType.Normal;
            this.toolButton1.Checked = false;
            this.toolButton1.CustomDraw = null;
            this.toolButton1.DialogResult = DialogResult.Cancel;
            this.toolButton1.DropArrowBehaviour = SYTAREX.UI.Plastic.ToolButton.ToolButtonDropStyle.Normal;
            this.toolButton1.DropDownControl = null;
            this.toolButton1.DropDownMenu = null;
            this.toolButton1.Font = new Font("Tahoma", 8.25F, FontStyle.Bold);
            this.toolButton1.Image = null;
            this.toolButton1.Location = new Point(83, 119);
            this.toolButton1.Margin = new Padding(2);
            this.toolButton1.MaximumSize = new Size(200, 22);
            this.toolButton1.MinimumSize = new Size(61, 22);
            this.toolButton1.Name = "toolButton1";
            this.toolButton1.ShowArrow = false;
            this.toolButton1.ShowDisabledBackground = true;
            this.toolButton1.Size = new Size(164, 22);
            this.toolButton1.TabIndex = 107;
            this.toolButton1.Text = "$2156 Don't Show Again";
            this.toolButton1.TextAlignment = SYTAREX.UI.Plastic.ToolButton.TextAlignments.Center;
            this.tooltip.SetToolTipImage(this.toolButton1, null);
            this.toolButton1.Click += new EventHandler(this.btnCancel_Click);
            // 
            // frmTemperatureVelocities
            // 
            this.AcceptButton = this.cmdOK;
            this.AutoScaleDimensions = new SizeF(7F, 13F);
            this.AutoScaleMode = AutoScaleMode.None;
            this.BackColor = Color.White;
            this.ClientSize = new Size(557, 154);
            this.ControlBox = false;
            this.Controls.Add(this.pictureBox1);
            this.Controls.Add(this.valVelocityLong);
            this.Controls.Add(this.valVelocityShear);
            this.Controls.Add(this.lblDescription);
            this.Controls.Add(this.toolButton1);
            this.Controls.Add(this.cmdOK);
            this.Font = new Font("Tahoma", 8.25F, FontStyle.Bold, GraphicsUnit.Point, 0);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.Name = "frmTemperatureVelocities";
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "$2155 Temperature-Specific Piece Velocities";
            this.tooltip.SetToolTipImage(this, null);
            ((ISupportInitialize)(this.pictureBox1)).EndInit();
            this.ResumeLayout(false);
        }
    }
}
