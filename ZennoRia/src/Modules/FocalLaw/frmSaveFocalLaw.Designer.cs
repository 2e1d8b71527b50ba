namespace ZennoRia.Modules.FocalLaw {
    partial class frmSaveFocalLaw {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing) {
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent() {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmSaveFocalLaw));
            this.chkOverideDisplayAngle = new System.Windows.Forms.CheckBox();
            this.btnCancel = new SYTAREX.UI.Plastic.ToolButton();
            this.btnSave = new SYTAREX.UI.Plastic.ToolButton();
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            this.valVelocityLong = new SYTAREX.UI.Graphite.SpinSlider();
            this.valVelocityShear = new SYTAREX.UI.Graphite.SpinSlider();
            this.lblDescription = new System.Windows.Forms.Label();
            this.panelHighTemp = new System.Windows.Forms.Panel();
            this.groupBoxHighTemp = new System.Windows.Forms.GroupBox();
            this.rdoNormalTemp = new System.Windows.Forms.RadioButton();
            this.rdoHighTemp = new System.Windows.Forms.RadioButton();
            this.lblHighTemp3DWarning = new System.Windows.Forms.Label();
            this.lblSectorialDeviationWarning = new System.Windows.Forms.Label();
            this.panelButtons = new System.Windows.Forms.Panel();
            this.superTooltip1 = new SYTAREX.UI.Popups.SuperTooltip(this.components);
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
            this.panelHighTemp.SuspendLayout();
            this.groupBoxHighTemp.SuspendLayout();
            this.panelButtons.SuspendLayout();
            this.SuspendLayout();
            // 
            // chkOverideDisplayAngle
            // 
            this.chkOverideDisplayAngle.AutoSize = true;
            this.chkOverideDisplayAngle.Dock = System.Windows.Forms.DockStyle.Top;
            this.chkOverideDisplayAngle.Location = new System.Drawing.Point(0, 250);
            this.chkOverideDisplayAngle.Margin = new System.Windows.Forms.Padding(6);
            this.chkOverideDisplayAngle.Name = "chkOverideDisplayAngle";
            this.chkOverideDisplayAngle.Padding = new System.Windows.Forms.Padding(6);
            this.chkOverideDisplayAngle.Size = new System.Drawing.Size(588, 30);
            this.chkOverideDisplayAngle.TabIndex = 0;
            this.chkOverideDisplayAngle.Text = "$2177 Override display angle";
            this.superTooltip1.SetToolTip(this.chkOverideDisplayAngle, resources.GetString("chkOverideDisplayAngle.ToolTip"));
            this.superTooltip1.SetToolTipImage(this.chkOverideDisplayAngle, ((System.Drawing.Bitmap)(null)));
            this.chkOverideDisplayAngle.UseVisualStyleBackColor = true;
            // 
            // btnCancel
            // 
            this.btnCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnCancel.BackgroundStyle = SYTAREX.UI.Plastic.ToolButton.ToolButtonBackground.Normal;
            this.btnCancel.ButtonStyle = SYTAREX.UI.Plastic.ToolButton.ToolButtonStyle.Dialog;
            this.btnCancel.ButtonType = SYTAREX.UI.Plastic.ToolButton.ToolButtonType.Normal;
            this.btnCancel.Checked = false;
            this.btnCancel.CustomDraw = null;
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.None;
            this.btnCancel.DropArrowBehaviour = SYTAREX.UI.Plastic.ToolButton.ToolButtonDropStyle.None;
            this.btnCancel.DropDownControl = null;
            this.btnCancel.DropDownMenu = null;
            this.btnCancel.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold);
            this.btnCancel.Image = null;
            this.btnCancel.Location = new System.Drawing.Point(502, 0);
            this.btnCancel.Margin = new System.Windows.Forms.Padding(2);
            this.btnCancel.MaximumSize = new System.Drawing.Size(200, 22);
            this.btnCancel.MinimumSize = new System.Drawing.Size(24, 22);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.ShowArrow = false;
            this.btnCancel.ShowDisabledBackground = true;
            this.btnCancel.Size = new System.Drawing.Size(75, 22);
            this.btnCancel.TabIndex = 1;
            this.btnCancel.Text = "$1001 Cancel";
            this.btnCancel.TextAlignment = SYTAREX.UI.Plastic.ToolButton.TextAlignments.Center;
            this.superTooltip1.SetToolTipImage(this.btnCancel, ((System.Drawing.Bitmap)(null)));
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // btnSave
            // 
            this.btnSave.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnSave.BackgroundStyle = SYTAREX.UI.Plastic.ToolButton.ToolButtonBackground.Normal;
            this.btnSave.ButtonStyle = SYTAREX.UI.Plastic.ToolButton.ToolButtonStyle.Dialog;
            this.btnSave.ButtonType = SYTAREX.UI.Plastic.ToolButton.ToolButtonType.Normal;
            this.btnSave.Checked = false;
            this.btnSave.CustomDraw = null;
            this.btnSave.DialogResult = System.Windows.Forms.DialogResult.None;
            this.btnSave.DropArrowBehaviour = SYTAREX.UI.Plastic.ToolButton.ToolButtonDropStyle.None;
            this.btnSave.DropDownControl = null;
            this.btnSave.DropDownMenu = null;
            this.btnSave.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold);
            this.btnSave.Image = null;
            this.btnSave.Location = new System.Drawing.Point(419, 0);
            this.btnSave.Margin = new System.Windows.Forms.Padding(2);
            this.btnSave.MaximumSize = new System.Drawing.Size(200, 22);
            this.btnSave.MinimumSize = new System.Drawing.Size(24, 22);
            this.btnSave.Name = "btnSave";
            this.btnSave.ShowArrow = false;
            this.btnSave.ShowDisabledBackground = true;
            this.btnSave.Size = new System.Drawing.Size(75, 22);
            this.btnSave.TabIndex = 2;
            this.btnSave.Text = "$1000 Ok";
            this.btnSave.TextAlignment = SYTAREX.UI.Plastic.ToolButton.TextAlignments.Center;
            this.superTooltip1.SetToolTipImage(this.btnSave, ((System.Drawing.Bitmap)(null)));
            this.btnSave.Click += new System.EventHandler(this.btnSave_Click);
            // 
            // pictureBox1
            // 
            this.pictureBox1.Image = global::ZennoRia.Properties.Resources.Warning;
            this.pictureBox1.Location = new System.Drawing.Point(9, 11);
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.Size = new System.Drawing.Size(65, 50);
            this.pictureBox1.TabIndex = 112;
            this.pictureBox1.TabStop = false;
            this.superTooltip1.SetToolTipImage(this.pictureBox1, ((System.Drawing.Bitmap)(null)));
            // 
            // valVelocityLong
            // 
            this.valVelocityLong.AllowMouseScrollWheel = true;
            this.valVelocityLong.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.valVelocityLong.CaptionAlignment = SYTAREX.UI.CaptionAlignments.Left;
            this.valVelocityLong.CaptionWidth = 100;
            this.valVelocityLong.DisplayMode = SYTAREX.UI.Graphite.SpinSlider.SpinSliderDisplayModes.Normal;
            this.valVelocityLong.FillVisible = true;
            this.valVelocityLong.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.valVelocityLong.Format = "0.000";
            this.valVelocityLong.Image = null;
            this.valVelocityLong.HardMax = 1E+07F;
            this.valVelocityLong.HardMin = 0F;
            this.valVelocityLong.HideDisabledText = false;
            this.valVelocityLong.Increment = 0.1F;
            this.valVelocityLong.Key = null;
            this.valVelocityLong.Location = new System.Drawing.Point(83, 72);
            this.valVelocityLong.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.valVelocityLong.Max = 15F;
            this.valVelocityLong.MaximumSize = new System.Drawing.Size(1167, 15);
            this.valVelocityLong.Min = 0F;
            this.valVelocityLong.MinimumSize = new System.Drawing.Size(35, 15);
            this.valVelocityLong.Name = "valVelocityLong";
            this.valVelocityLong.OverrideMax = false;
            this.valVelocityLong.ScaleValue = 3.2F;
            this.valVelocityLong.ShowDisabledValue = true;
            this.valVelocityLong.Size = new System.Drawing.Size(475, 15);
            this.valVelocityLong.TabIndex = 110;
            this.valVelocityLong.Text = "$1272 Compression";
            this.valVelocityLong.TicSpace = 0F;
            this.superTooltip1.SetToolTipImage(this.valVelocityLong, ((System.Drawing.Bitmap)(null)));
            this.valVelocityLong.UnitLabel = "mm/µs";
            this.valVelocityLong.UnitMode = SYTAREX.UI.UnitModes.Velocity;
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
            this.valVelocityShear.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.valVelocityShear.CaptionAlignment = SYTAREX.UI.CaptionAlignments.Left;
            this.valVelocityShear.CaptionWidth = 100;
            this.valVelocityShear.DisplayMode = SYTAREX.UI.Graphite.SpinSlider.SpinSliderDisplayModes.Normal;
            this.valVelocityShear.FillVisible = true;
            this.valVelocityShear.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.valVelocityShear.Format = "0.000";
            this.valVelocityShear.Image = null;
            this.valVelocityShear.HardMax = 1E+07F;
            this.valVelocityShear.HardMin = 0F;
            this.valVelocityShear.HideDisabledText = false;
            this.valVelocityShear.Increment = 0.1F;
            this.valVelocityShear.Key = null;
            this.valVelocityShear.Location = new System.Drawing.Point(83, 94);
            this.valVelocityShear.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.valVelocityShear.Max = 15F;
            this.valVelocityShear.MaximumSize = new System.Drawing.Size(1167, 15);
            this.valVelocityShear.Min = 0F;
            this.valVelocityShear.MinimumSize = new System.Drawing.Size(35, 15);
            this.valVelocityShear.Name = "valVelocityShear";
            this.valVelocityShear.OverrideMax = false;
            this.valVelocityShear.ScaleValue = 3.2F;
            this.valVelocityShear.ShowDisabledValue = true;
            this.valVelocityShear.Size = new System.Drawing.Size(475, 15);
            this.valVelocityShear.TabIndex = 111;
            this.valVelocityShear.Text = "$1273 Shear";
            this.valVelocityShear.TicSpace = 0F;
            this.superTooltip1.SetToolTipImage(this.valVelocityShear, ((System.Drawing.Bitmap)(null)));
            this.valVelocityShear.UnitLabel = "mm/µs";
            this.valVelocityShear.UnitMode = SYTAREX.UI.UnitModes.Velocity;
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
            // lblDescription
            // 
            this.lblDescription.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.lblDescription.Location = new System.Drawing.Point(80, 11);
            this.lblDescription.Name = "lblDescription";
            this.lblDescription.Size = new System.Drawing.Size(478, 59);
            this.lblDescription.TabIndex = 109;
            this.lblDescription.Text = resources.GetString("lblDescription.Text");
            this.superTooltip1.SetToolTipImage(this.lblDescription, ((System.Drawing.Bitmap)(null)));
            // 
            // panelHighTemp
            // 
            this.panelHighTemp.Controls.Add(this.groupBoxHighTemp);
            this.panelHighTemp.Controls.Add(this.lblDescription);
            this.panelHighTemp.Controls.Add(this.valVelocityShear);
            this.panelHighTemp.Controls.Add(this.valVelocityLong);
            this.panelHighTemp.Controls.Add(this.pictureBox1);
            this.panelHighTemp.Dock = System.Windows.Forms.DockStyle.Top;
            this.panelHighTemp.Location = new System.Drawing.Point(0, 0);
            this.panelHighTemp.Name = "panelHighTemp";
            this.panelHighTemp.Size = new System.Drawing.Size(588, 162);
            this.panelHighTemp.TabIndex = 115;
            this.superTooltip1.SetToolTipImage(this.panelHighTemp, ((System.Drawing.Bitmap)(null)));
            // 
            // groupBoxHighTemp
            // 
            this.groupBoxHighTemp.Controls.Add(this.rdoNormalTemp);
            this.groupBoxHighTemp.Controls.Add(this.rdoHighTemp);
            this.groupBoxHighTemp.Location = new System.Drawing.Point(83, 114);
            this.groupBoxHighTemp.Name = "groupBoxHighTemp";
            this.groupBoxHighTemp.Size = new System.Drawing.Size(485, 34);
            this.groupBoxHighTemp.TabIndex = 117;
            this.groupBoxHighTemp.TabStop = false;
            this.superTooltip1.SetToolTipImage(this.groupBoxHighTemp, ((System.Drawing.Bitmap)(null)));
            // 
            // rdoNormalTemp
            // 
            this.rdoNormalTemp.AutoSize = true;
            this.rdoNormalTemp.Location = new System.Drawing.Point(6, 9);
            this.rdoNormalTemp.Name = "rdoNormalTemp";
            this.rdoNormalTemp.Size = new System.Drawing.Size(177, 18);
            this.rdoNormalTemp.TabIndex = 115;
            this.rdoNormalTemp.TabStop = true;
            this.rdoNormalTemp.Text = "$2162 Normal Temperature";
            this.superTooltip1.SetToolTipImage(this.rdoNormalTemp, ((System.Drawing.Bitmap)(null)));
            this.rdoNormalTemp.UseVisualStyleBackColor = true;
            // 
            // rdoHighTemp
            // 
            this.rdoHighTemp.AutoSize = true;
            this.rdoHighTemp.Location = new System.Drawing.Point(336, 9);
            this.rdoHighTemp.Name = "rdoHighTemp";
            this.rdoHighTemp.Size = new System.Drawing.Size(164, 18);
            this.rdoHighTemp.TabIndex = 116;
            this.rdoHighTemp.TabStop = true;
            this.rdoHighTemp.Text = "$2161 High Temperature";
            this.superTooltip1.SetToolTipImage(this.rdoHighTemp, ((System.Drawing.Bitmap)(null)));
            this.rdoHighTemp.UseVisualStyleBackColor = true;
            // 
            // lblHighTemp3DWarning
            // 
            this.lblHighTemp3DWarning.Dock = System.Windows.Forms.DockStyle.Top;
            this.lblHighTemp3DWarning.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblHighTemp3DWarning.Location = new System.Drawing.Point(0, 208);
            this.lblHighTemp3DWarning.Margin = new System.Windows.Forms.Padding(6);
            this.lblHighTemp3DWarning.Name = "lblHighTemp3DWarning";
            this.lblHighTemp3DWarning.Padding = new System.Windows.Forms.Padding(6);
            this.lblHighTemp3DWarning.Size = new System.Drawing.Size(588, 42);
            this.lblHighTemp3DWarning.TabIndex = 118;
            this.lblHighTemp3DWarning.Text = "$2276 Warning: High temperature rendering is enabled, but cannot be correctly rendered with the current probe configuration. High temp focal laws will not be saved.";
            this.superTooltip1.SetToolTipImage(this.lblHighTemp3DWarning, ((System.Drawing.Bitmap)(null)));
            // 
            // lblSectorialDeviationWarning
            // 
            this.lblSectorialDeviationWarning.Dock = System.Windows.Forms.DockStyle.Top;
            this.lblSectorialDeviationWarning.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblSectorialDeviationWarning.Location = new System.Drawing.Point(0, 162);
            this.lblSectorialDeviationWarning.Margin = new System.Windows.Forms.Padding(6);
            this.lblSectorialDeviationWarning.Name = "lblSectorialDeviationWarning";
            this.lblSectorialDeviationWarning.Padding = new System.Windows.Forms.Padding(6);
            this.lblSectorialDeviationWarning.Size = new System.Drawing.Size(588, 46);
            this.lblSectorialDeviationWarning.TabIndex = 119;
            this.lblSectorialDeviationWarning.Text = "$2298 Warning: Sectorial scans may not load correctly in some instruments if the beam deviation is not a multiple of 0.5";
            this.superTooltip1.SetToolTipImage(this.lblSectorialDeviationWarning, ((System.Drawing.Bitmap)(null)));
            // 
            // panelButtons
            // 
            this.panelButtons.Controls.Add(this.btnCancel);
            this.panelButtons.Controls.Add(this.btnSave);
            this.panelButtons.Dock = System.Windows.Forms.DockStyle.Top;
            this.panelButtons.Location = new System.Drawing.Point(0, 280);
            this.panelButtons.Name = "panelButtons";
            this.panelButtons.Size = new System.Drawing.Size(588, 30);
            this.panelButtons.TabIndex = 117;
            this.superTooltip1.SetToolTipImage(this.panelButtons, ((System.Drawing.Bitmap)(null)));
            // 
            // superTooltip1
            // 
            this.superTooltip1.InitialDelay = 1000;
            this.superTooltip1.ShowDelay = 10000;
            // 
            // frmSaveFocalLaw
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.ClientSize = new System.Drawing.Size(588, 341);
            this.ControlBox = false;
            this.Controls.Add(this.panelButtons);
            this.Controls.Add(this.chkOverideDisplayAngle);
            this.Controls.Add(this.lblHighTemp3DWarning);
            this.Controls.Add(this.lblSectorialDeviationWarning);
            this.Controls.Add(this.panelHighTemp);
            this.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmSaveFocalLaw";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "$2176 Focal Law Options";
            this.superTooltip1.SetToolTipImage(this, ((System.Drawing.Bitmap)(null)));
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            this.panelHighTemp.ResumeLayout(false);
            this.groupBoxHighTemp.ResumeLayout(false);
            this.groupBoxHighTemp.PerformLayout();
            this.panelButtons.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.CheckBox chkOverideDisplayAngle;
        private SYTAREX.UI.Plastic.ToolButton btnCancel;
        private SYTAREX.UI.Plastic.ToolButton btnSave;
        private System.Windows.Forms.PictureBox pictureBox1;
        private SYTAREX.UI.Graphite.SpinSlider valVelocityLong;
        private SYTAREX.UI.Graphite.SpinSlider valVelocityShear;
        private System.Windows.Forms.Label lblDescription;
        private System.Windows.Forms.Panel panelHighTemp;
        private System.Windows.Forms.GroupBox groupBoxHighTemp;
        private System.Windows.Forms.RadioButton rdoNormalTemp;
        private System.Windows.Forms.RadioButton rdoHighTemp;
        private System.Windows.Forms.Panel panelButtons;
        private SYTAREX.UI.Popups.SuperTooltip superTooltip1;
        private System.Windows.Forms.Label lblHighTemp3DWarning;
        private System.Windows.Forms.Label lblSectorialDeviationWarning;
    }
}
