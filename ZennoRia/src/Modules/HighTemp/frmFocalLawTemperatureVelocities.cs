/*
 * Loads the current piece's compression and shear velocities into two sliders and writes them back
 * to Controller.Document.SubjectPiece in each button's Click handler, before the form closes. The
 * caller learns the temperature mode only from the DialogResult, because the form keeps no other
 * record of which button was pressed.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Security.Permissions;
using System.Text;
using System.Windows.Forms;

using SYTAREX.UI.Services;

using StaticLocalization = SYTAREX.UI.Services.StaticLocalization;
using SpinSlider = SYTAREX.UI.Graphite.SpinSlider;

namespace ZennoRia.Modules.HighTemp
{
    /// <summary>
    /// Warns about temperature-specific velocities. Both buttons save the slider values to the
    /// current piece. Only the DialogResult carries the mode choice: OK for high temperature,
    /// Cancel for normal.
    /// </summary>
    public class frmFocalLawTemperatureVelocities : Form
    {
        private Label lblDescription;
		private SpinSlider valVelocityLong;
		private SpinSlider valVelocityShear;
		private SYTAREX.UI.Popups.SuperTooltip tooltip;
        private PictureBox pictureBox1;
        private Button btnNormalTemperatures;
        private Button btnHighTemp;
        private IContainer components = null;


        public frmFocalLawTemperatureVelocities()
        {
            InitializeComponent();
            StaticLocalization.LocalizeControls(this, tooltip);

			// Runs after InitializeComponent so the piece's velocities replace the designer's 3.2
			// defaults. A current document and piece must exist by this point.
			valVelocityLong.Value = Controller.Document.SubjectPiece.VelocityLong;
			valVelocityShear.Value = Controller.Document.SubjectPiece.VelocityShear;
        }

        /// <summary>
        /// Saving happens here as well, so choosing normal temperature still keeps any slider
        /// edits; the Cancel set below matches the designer's result for this button.
        /// </summary>
        private void btnNormalTemperatures_Click(object sender, EventArgs e)
        {
            Controller.Document.SubjectPiece.VelocityLong = valVelocityLong.Value;
            Controller.Document.SubjectPiece.VelocityShear = valVelocityShear.Value;

            this.DialogResult = DialogResult.Cancel;
        }

        private void btnHighTemp_Click(object sender, EventArgs e)
        {
            Controller.Document.SubjectPiece.VelocityLong = valVelocityLong.Value;
            Controller.Document.SubjectPiece.VelocityShear = valVelocityShear.Value;

            // btnHighTemp has no designer DialogResult, so this assignment is what closes the
            // modal form.
            this.DialogResult = DialogResult.OK;
        }

        /// <summary>
        /// Wired to Changed by the designer but empty, so dragging a slider changes nothing until a
        /// button is clicked.
        /// </summary>
        private void valVelocityLong_Changed(object sender, EventArgs e)
        {

        }

        private void pictureBox1_Click(object sender, EventArgs e)
        {

        }

        private void valVelocityShear_Changed(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// components owns the tooltip, so disposing the form also releases it.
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
        /// Both sliders start at 3.2 mm/µs, with each per-unit value scaled to match, for example
        /// 0.32 cm and 0.0032 m. ControlBox is false and no CancelButton is set, so the two buttons
        /// are the on-screen ways to close.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new Container();
            ComponentResourceManager resources = new ComponentResourceManager(typeof(frmFocalLawTemperatureVelocities));
            this.lblDescription = new Label();
            this.valVelocityLong = new SpinSlider();
            this.valVelocityShear = new SpinSlider();
            this.tooltip = new SYTAREX.UI.Popups.SuperTooltip(this.components);
            this.pictureBox1 = new PictureBox();
            this.btnNormalTemperatures = new Button();
            this.btnHighTemp = new Button();
            ((ISupportInitialize)(this.pictureBox1)).BeginInit();
            this.SuspendLayout();
            // 
            // lblDescription
            // 
            this.lblDescription.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.lblDescription.Location = new Point(80, 9);
            this.lblDescription.Name = "lblDescription";
            this.lblDescription.Size = new Size(488, 59);
            this.lblDescription.TabIndex = 7;
            this.lblDescription.Text = resources.GetString("lblDescription.Text");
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
            this.valVelocityLong.Location = new Point(83, 70);
            this.valVelocityLong.Margin = new Padding(3, 2, 3, 2);
            this.valVelocityLong.Max = 15F;
            this.valVelocityLong.MaximumSize = new Size(1167, 15);
            this.valVelocityLong.Min = 0F;
            this.valVelocityLong.MinimumSize = new Size(35, 15);
            this.valVelocityLong.Name = "valVelocityLong";
            this.valVelocityLong.OverrideMax = false;
            this.valVelocityLong.ScaleValue = 3.2F;
            this.valVelocityLong.ShowDisabledValue = true;
            this.valVelocityLong.Size = new Size(485, 15);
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
            this.valVelocityLong.Changed += new EventHandler(this.valVelocityLong_Changed);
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
            this.valVelocityShear.Location = new Point(83, 92);
            this.valVelocityShear.Margin = new Padding(3, 2, 3, 2);
            this.valVelocityShear.Max = 15F;
            this.valVelocityShear.MaximumSize = new Size(1167, 15);
            this.valVelocityShear.Min = 0F;
            this.valVelocityShear.MinimumSize = new Size(35, 15);
            this.valVelocityShear.Name = "valVelocityShear";
            this.valVelocityShear.OverrideMax = false;
            this.valVelocityShear.ScaleValue = 3.2F;
            this.valVelocityShear.ShowDisabledValue = true;
            this.valVelocityShear.Size = new Size(485, 15);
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
            this.valVelocityShear.Changed += new EventHandler(this.valVelocityShear_Changed);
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
            this.pictureBox1.Click += new EventHandler(this.pictureBox1_Click);
            // 
            // btnNormalTemperatures
            // 
            this.btnNormalTemperatures.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            this.btnNormalTemperatures.DialogResult = DialogResult.Cancel;
            this.btnNormalTemperatures.Location = new Point(83, 133);
            this.btnNormalTemperatures.Name = "btnNormalTemperatures";
            this.btnNormalTemperatures.Size = new Size(164, 23);
            this.btnNormalTemperatures.TabIndex = 107;
            this.btnNormalTemperatures.Text = "$2162 Normal Temperature";
            this.tooltip.SetToolTipImage(this.btnNormalTemperatures, null);
            this.btnNormalTemperatures.UseVisualStyleBackColor = true;
            this.btnNormalTemperatures.Click += new EventHandler(this.btnNormalTemperatures_Click);
            // 
            // btnHighTemp
            // 
            this.btnHighTemp.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.btnHighTemp.Location = new Point(420, 133);
            this.btnHighTemp.Name = "btnHighTemp";
            this.btnHighTemp.Size = new Size(150, 23);
            this.btnHighTemp.TabIndex = 108;
            this.btnHighTemp.Text = "$2161 High Temperature";
            this.tooltip.SetToolTipImage(this.btnHighTemp, null);
            this.btnHighTemp.UseVisualStyleBackColor = true;
            this.btnHighTemp.Click += new EventHandler(this.btnHighTemp_Click);
            // 
            // frmFocalLawTemperatureVelocities
            // 
            this.AutoScaleDimensions = new SizeF(7F, 13F);
            this.AutoScaleMode = AutoScaleMode.None;
            this.BackColor = Color.White;
            this.ClientSize = new Size(582, 168);
            this.ControlBox = false;
            this.Controls.Add(this.btnHighTemp);
            this.Controls.Add(this.btnNormalTemperatures);
            this.Controls.Add(this.pictureBox1);
            this.Controls.Add(this.valVelocityLong);
            this.Controls.Add(this.valVelocityShear);
            this.Controls.Add(this.lblDescription);
            this.Font = new Font("Tahoma", 8.25F, FontStyle.Bold, GraphicsUnit.Point, 0);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.Name = "frmFocalLawTemperatureVelocities";
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "$2155 Temperature-Specific Piece Velocities";
            this.tooltip.SetToolTipImage(this, null);
            ((ISupportInitialize)(this.pictureBox1)).EndInit();
            this.ResumeLayout(false);
        }
    }
}
