namespace ZennoRia
{
    partial class frmAddManualZone
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        private SYTAREX.UI.Plastic.Dock dockBottom;
        private SYTAREX.UI.Plastic.ToolButton cmdCancel;
        private SYTAREX.UI.Plastic.ToolButton cmdOK;
        private System.Windows.Forms.TextBox txtName;
        private System.Windows.Forms.Label lblName;
        private SYTAREX.UI.Graphite.SpinCombo valType;
        private SYTAREX.UI.Graphite.SpinCombo valSide;
        private SYTAREX.UI.Graphite.SpinSlider valX;
        private SYTAREX.UI.Graphite.SpinSlider valY;
        private SYTAREX.UI.Graphite.SpinSlider valLength;
        private SYTAREX.UI.Graphite.SpinSlider valAngle;
        private SYTAREX.UI.Popups.SuperTooltip toolTipProvider;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmAddManualZone));
            this.dockBottom = new SYTAREX.UI.Plastic.Dock();
            this.cmdCancel = new SYTAREX.UI.Plastic.ToolButton();
            this.cmdOK = new SYTAREX.UI.Plastic.ToolButton();
            this.txtName = new System.Windows.Forms.TextBox();
            this.lblName = new System.Windows.Forms.Label();
            this.valType = new SYTAREX.UI.Graphite.SpinCombo();
            this.valSide = new SYTAREX.UI.Graphite.SpinCombo();
            this.valX = new SYTAREX.UI.Graphite.SpinSlider();
            this.valY = new SYTAREX.UI.Graphite.SpinSlider();
            this.valLength = new SYTAREX.UI.Graphite.SpinSlider();
            this.valAngle = new SYTAREX.UI.Graphite.SpinSlider();
            this.toolTipProvider = new SYTAREX.UI.Popups.SuperTooltip(this.components);
            this.dockBottom.SuspendLayout();
            this.SuspendLayout();
            // 
            // dockBottom
            // 
            this.dockBottom.ColorFrom = System.Drawing.Color.White;
            this.dockBottom.ColorTo = System.Drawing.Color.LightGray;
            this.dockBottom.Controls.Add(this.cmdCancel);
            this.dockBottom.Controls.Add(this.cmdOK);
            this.dockBottom.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.dockBottom.Location = new System.Drawing.Point(0, 176);
            this.dockBottom.Name = "dockBottom";
            this.dockBottom.Plastic = false;
            this.dockBottom.ShowSeperator = false;
            this.dockBottom.Size = new System.Drawing.Size(338, 30);
            this.dockBottom.TabIndex = 5;
            this.toolTipProvider.SetToolTipImage(this.dockBottom, null);
            // 
            // cmdCancel
            // 
            this.cmdCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.cmdCancel.BackColor = System.Drawing.Color.Gainsboro;
            this.cmdCancel.BackgroundStyle = SYTAREX.UI.Plastic.ToolButton.ToolButtonBackground.Auto;
            this.cmdCancel.ButtonStyle = SYTAREX.UI.Plastic.ToolButton.ToolButtonStyle.NormalNoBorder;
            this.cmdCancel.ButtonType = SYTAREX.UI.Plastic.ToolButton.ToolButtonType.Normal;
            this.cmdCancel.Checked = false;
            this.cmdCancel.CustomDraw = null;
            this.cmdCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.cmdCancel.DropArrowBehaviour = SYTAREX.UI.Plastic.ToolButton.ToolButtonDropStyle.Normal;
            this.cmdCancel.DropDownControl = null;
            this.cmdCancel.DropDownMenu = null;
            this.cmdCancel.Font = new System.Drawing.Font("Tahoma", 8.25F);
            this.cmdCancel.Image = global::ZennoRia.Properties.Resources.FileExit;
            this.cmdCancel.Location = new System.Drawing.Point(270, 4);
            this.cmdCancel.Margin = new System.Windows.Forms.Padding(2);
            this.cmdCancel.MaximumSize = new System.Drawing.Size(200, 22);
            this.cmdCancel.MinimumSize = new System.Drawing.Size(61, 22);
            this.cmdCancel.Name = "cmdCancel";
            this.cmdCancel.ShowArrow = false;
            this.cmdCancel.ShowDisabledBackground = true;
            this.cmdCancel.Size = new System.Drawing.Size(61, 22);
            this.cmdCancel.TabIndex = 2;
            this.cmdCancel.Text = "$1001 Cancel";
            this.cmdCancel.TextAlignment = SYTAREX.UI.Plastic.ToolButton.TextAlignments.Left;
            this.toolTipProvider.SetToolTipImage(this.cmdCancel, null);
            this.cmdCancel.Click += new System.EventHandler(this.cmdCancel_Click);
            // 
            // cmdOK
            // 
            this.cmdOK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.cmdOK.BackColor = System.Drawing.Color.Gainsboro;
            this.cmdOK.BackgroundStyle = SYTAREX.UI.Plastic.ToolButton.ToolButtonBackground.Auto;
            this.cmdOK.ButtonStyle = SYTAREX.UI.Plastic.ToolButton.ToolButtonStyle.NormalNoBorder;
            this.cmdOK.ButtonType = SYTAREX.UI.Plastic.ToolButton.ToolButtonType.Normal;
            this.cmdOK.Checked = false;
            this.cmdOK.CustomDraw = null;
            this.cmdOK.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.cmdOK.DropArrowBehaviour = SYTAREX.UI.Plastic.ToolButton.ToolButtonDropStyle.Normal;
            this.cmdOK.DropDownControl = null;
            this.cmdOK.DropDownMenu = null;
            this.cmdOK.Font = new System.Drawing.Font("Tahoma", 8.25F);
            this.cmdOK.Image = global::ZennoRia.Properties.Resources.FileSave;
            this.cmdOK.Location = new System.Drawing.Point(6, 4);
            this.cmdOK.Margin = new System.Windows.Forms.Padding(2);
            this.cmdOK.MaximumSize = new System.Drawing.Size(200, 22);
            this.cmdOK.MinimumSize = new System.Drawing.Size(24, 22);
            this.cmdOK.Name = "cmdOK";
            this.cmdOK.ShowArrow = false;
            this.cmdOK.ShowDisabledBackground = true;
            this.cmdOK.Size = new System.Drawing.Size(46, 22);
            this.cmdOK.TabIndex = 0;
            this.cmdOK.Text = "$1000 OK";
            this.cmdOK.TextAlignment = SYTAREX.UI.Plastic.ToolButton.TextAlignments.Left;
            this.toolTipProvider.SetToolTipImage(this.cmdOK, null);
            this.cmdOK.Click += new System.EventHandler(this.cmdOK_Click);
            // 
            // txtName
            // 
            this.txtName.Location = new System.Drawing.Point(107, 12);
            this.txtName.Name = "txtName";
            this.txtName.Size = new System.Drawing.Size(188, 21);
            this.txtName.TabIndex = 7;
            this.txtName.Text = "New Manual Zone";
            this.toolTipProvider.SetToolTipImage(this.txtName, null);
            // 
            // lblName
            // 
            this.lblName.AutoSize = true;
            this.lblName.Location = new System.Drawing.Point(3, 15);
            this.lblName.Name = "lblName";
            this.lblName.Size = new System.Drawing.Size(67, 13);
            this.lblName.TabIndex = 8;
            this.lblName.Text = "$1534 Name";
            this.toolTipProvider.SetToolTipImage(this.lblName, null);
            // 
            // valType
            // 
            this.valType.DisplayMode = SYTAREX.UI.Graphite.SpinComboDisplayModes.ListOnly;
            this.valType.Location = new System.Drawing.Point(3, 39);
            this.valType.MaximumSize = new System.Drawing.Size(99100, 15);
            this.valType.MinimumSize = new System.Drawing.Size(100, 15);
            this.valType.Name = "valType";
            this.valType.Padding = new System.Windows.Forms.Padding(0, 0, 47, 0);
            this.valType.ShowUnits = true;
            this.valType.Size = new System.Drawing.Size(292, 15);
            this.valType.CaptionWidth = 186;
            this.valType.TabIndex = 9;
            this.valType.Text = "$1730 Zone Type";
            this.valType.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.toolTipProvider.SetToolTipImage(this.valType, null);
            this.valType.UnitWidth = 0;
            this.valType.Value = "";
            this.valType.ValueTag = "";
            this.valType.ValueTextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // valSide
            // 
            this.valSide.DisplayMode = SYTAREX.UI.Graphite.SpinComboDisplayModes.ListOnly;
            this.valSide.Location = new System.Drawing.Point(3, 60);
            this.valSide.MaximumSize = new System.Drawing.Size(99100, 15);
            this.valSide.MinimumSize = new System.Drawing.Size(100, 15);
            this.valSide.Name = "valSide";
            this.valSide.Padding = new System.Windows.Forms.Padding(0, 0, 47, 0);
            this.valSide.ShowUnits = true;
            this.valSide.Size = new System.Drawing.Size(292, 15);
            this.valSide.CaptionWidth = 186;
            this.valSide.TabIndex = 10;
            this.valSide.Text = "$1852 Side";
            this.valSide.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.toolTipProvider.SetToolTipImage(this.valSide, null);
            this.valSide.UnitWidth = 0;
            this.valSide.Value = "";
            this.valSide.ValueTag = "";
            this.valSide.ValueTextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // valX
            // 
            this.valX.CaptionAlignment = SYTAREX.UI.CaptionAlignments.Left;
            this.valX.CaptionWidth = 100;
            this.valX.DisplayMode = SYTAREX.UI.Graphite.SpinSlider.SpinSliderDisplayModes.UpDown;
            this.valX.FillVisible = true;
            this.valX.Format = "0.00";
            this.valX.Image = null;
            this.valX.HardMax = 10000000F;
            this.valX.HardMin = -10000000F;
            this.valX.HideDisabledText = false;
            this.valX.Increment = 1F;
            this.valX.Location = new System.Drawing.Point(3, 81);
            this.valX.Max = 50F;
            this.valX.MaximumSize = new System.Drawing.Size(99100, 15);
            this.valX.Min = -50F;
            this.valX.MinimumSize = new System.Drawing.Size(80, 15);
            this.valX.Name = "valX";
            this.valX.OverrideMax = true;
            this.valX.ScaleValue = 0F;
            this.valX.ShowDisabledValue = true;
            this.valX.Size = new System.Drawing.Size(337, 15);
            this.valX.TabIndex = 11;
            this.valX.Text = "$1445 X";
            this.valX.TicSpace = 0F;
            this.toolTipProvider.SetToolTipImage(this.valX, null);
            this.valX.UnitLabel = "mm";
            this.valX.UnitMode = SYTAREX.UI.UnitModes.SI;
            this.valX.UnitSystem = SYTAREX.Services.UnitsSystems.Metric;
            this.valX.UnitWidth = 45;
            this.valX.Value = 0F;
            this.valX.ValueCM = 0F;
            this.valX.ValueDM = 0F;
            this.valX.ValueFT = 0F;
            this.valX.ValueIN = 0F;
            this.valX.ValueM = 0F;
            this.valX.ValueMM = 0F;
            // 
            // valY
            // 
            this.valY.CaptionAlignment = SYTAREX.UI.CaptionAlignments.Left;
            this.valY.CaptionWidth = 100;
            this.valY.DisplayMode = SYTAREX.UI.Graphite.SpinSlider.SpinSliderDisplayModes.UpDown;
            this.valY.FillVisible = true;
            this.valY.Format = "0.00";
            this.valY.Image = null;
            this.valY.HardMax = 0F;
            this.valY.HardMin = -10000000F;
            this.valY.HideDisabledText = false;
            this.valY.Increment = 1F;
            this.valY.Location = new System.Drawing.Point(3, 102);
            this.valY.Max = 0F;
            this.valY.MaximumSize = new System.Drawing.Size(99100, 15);
            this.valY.Min = -50F;
            this.valY.MinimumSize = new System.Drawing.Size(80, 15);
            this.valY.Name = "valY";
            this.valY.OverrideMax = true;
            this.valY.ScaleValue = 0F;
            this.valY.ShowDisabledValue = true;
            this.valY.Size = new System.Drawing.Size(337, 15);
            this.valY.TabIndex = 12;
            this.valY.Text = "$2106 Y";
            this.valY.TicSpace = 0F;
            this.toolTipProvider.SetToolTipImage(this.valY, null);
            this.valY.UnitLabel = "mm";
            this.valY.UnitMode = SYTAREX.UI.UnitModes.SI;
            this.valY.UnitSystem = SYTAREX.Services.UnitsSystems.Metric;
            this.valY.UnitWidth = 45;
            this.valY.Value = 0F;
            this.valY.ValueCM = 0F;
            this.valY.ValueDM = 0F;
            this.valY.ValueFT = 0F;
            this.valY.ValueIN = 0F;
            this.valY.ValueM = 0F;
            this.valY.ValueMM = 0F;
            // 
            // valLength
            // 
            this.valLength.CaptionAlignment = SYTAREX.UI.CaptionAlignments.Left;
            this.valLength.CaptionWidth = 100;
            this.valLength.DisplayMode = SYTAREX.UI.Graphite.SpinSlider.SpinSliderDisplayModes.UpDown;
            this.valLength.FillVisible = true;
            this.valLength.Format = "0.00";
            this.valLength.Image = null;
            this.valLength.HardMax = 10000000F;
            this.valLength.HardMin = 0.1F;
            this.valLength.HideDisabledText = false;
            this.valLength.Increment = 1F;
            this.valLength.Location = new System.Drawing.Point(3, 144);
            this.valLength.Max = 20F;
            this.valLength.MaximumSize = new System.Drawing.Size(99100, 15);
            this.valLength.Min = 0.1F;
            this.valLength.MinimumSize = new System.Drawing.Size(80, 15);
            this.valLength.Name = "valLength";
            this.valLength.OverrideMax = true;
            this.valLength.ScaleValue = 0.1F;
            this.valLength.ShowDisabledValue = true;
            this.valLength.Size = new System.Drawing.Size(337, 15);
            this.valLength.TabIndex = 14;
            this.valLength.Text = "$1184 Length";
            this.valLength.TicSpace = 0F;
            this.toolTipProvider.SetToolTipImage(this.valLength, null);
            this.valLength.UnitLabel = "mm";
            this.valLength.UnitMode = SYTAREX.UI.UnitModes.SI;
            this.valLength.UnitSystem = SYTAREX.Services.UnitsSystems.Metric;
            this.valLength.UnitWidth = 45;
            this.valLength.Value = 0.1F;
            this.valLength.ValueCM = 0.01F;
            this.valLength.ValueDM = 0.001F;
            this.valLength.ValueFT = 0.000328084F;
            this.valLength.ValueIN = 0.00393701F;
            this.valLength.ValueM = 0.0001F;
            this.valLength.ValueMM = 0.1F;
            // 
            // valAngle
            // 
            this.valAngle.CaptionAlignment = SYTAREX.UI.CaptionAlignments.Left;
            this.valAngle.CaptionWidth = 100;
            this.valAngle.DisplayMode = SYTAREX.UI.Graphite.SpinSlider.SpinSliderDisplayModes.UpDown;
            this.valAngle.FillVisible = true;
            this.valAngle.Format = "0.00";
            this.valAngle.Image = null;
            this.valAngle.HardMax = 180F;
            this.valAngle.HardMin = -180F;
            this.valAngle.HideDisabledText = false;
            this.valAngle.Increment = 1F;
            this.valAngle.Location = new System.Drawing.Point(3, 123);
            this.valAngle.Max = 180F;
            this.valAngle.MaximumSize = new System.Drawing.Size(99100, 15);
            this.valAngle.Min = -180F;
            this.valAngle.MinimumSize = new System.Drawing.Size(80, 15);
            this.valAngle.Name = "valAngle";
            this.valAngle.OverrideMax = true;
            this.valAngle.ScaleValue = 0F;
            this.valAngle.ShowDisabledValue = true;
            this.valAngle.Size = new System.Drawing.Size(337, 15);
            this.valAngle.TabIndex = 15;
            this.valAngle.Text = "$1211 Angle";
            this.valAngle.TicSpace = 0F;
            this.toolTipProvider.SetToolTipImage(this.valAngle, null);
            this.valAngle.UnitLabel = "°";
            this.valAngle.UnitMode = SYTAREX.UI.UnitModes.Degrees;
            this.valAngle.UnitSystem = SYTAREX.Services.UnitsSystems.Metric;
            this.valAngle.UnitWidth = 45;
            this.valAngle.Value = 0F;
            this.valAngle.ValueCM = 0F;
            this.valAngle.ValueDM = 0F;
            this.valAngle.ValueFT = 0F;
            this.valAngle.ValueIN = 0F;
            this.valAngle.ValueM = 0F;
            this.valAngle.ValueMM = 0F;
            // 
            // toolTipProvider
            // 
            this.toolTipProvider.InitialDelay = 1000;
            this.toolTipProvider.ShowDelay = 10000;
            // 
            // frmAddManualZone
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.ClientSize = new System.Drawing.Size(338, 206);
            this.Controls.Add(this.valAngle);
            this.Controls.Add(this.valLength);
            this.Controls.Add(this.valY);
            this.Controls.Add(this.valX);
            this.Controls.Add(this.valSide);
            this.Controls.Add(this.valType);
            this.Controls.Add(this.lblName);
            this.Controls.Add(this.txtName);
            this.Controls.Add(this.dockBottom);
            this.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.Fixed3D;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmAddManualZone";
            this.Text = "$2122 Add Manual Zone";
            this.toolTipProvider.SetToolTipImage(this, null);
            this.Load += new System.EventHandler(this.frmAddManualTarget_Load);
            this.dockBottom.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion
    }
}
