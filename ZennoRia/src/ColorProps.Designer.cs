namespace ZennoRia
{
    partial class ColorProps
    {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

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
            try
            {
                base.Dispose(disposing);
            }
            catch { }
        }

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.ColorFill = new SYTAREX.UI.Style.StyleColor();
            this.ColorLine = new SYTAREX.UI.Style.StyleColor();
            this.imgFillColor = new System.Windows.Forms.PictureBox();
            this.imgLineColor = new System.Windows.Forms.PictureBox();
            this.toolTipProvider = new SYTAREX.UI.Popups.SuperTooltip(this.components);
            this.imgLineToColor = new System.Windows.Forms.PictureBox();
            this.ColorToLine = new SYTAREX.UI.Style.StyleColor();
            this.imgBufferLevel = new System.Windows.Forms.PictureBox();
            this.LevelBuffer = new SYTAREX.UI.Graphite.Slider();
            this.imgTextColor = new System.Windows.Forms.PictureBox();
            this.ColorText = new SYTAREX.UI.Style.StyleColor();
            this.imgLineShear = new System.Windows.Forms.PictureBox();
            this.colorShear = new SYTAREX.UI.Style.StyleColor();
            this.imgLineCompress = new System.Windows.Forms.PictureBox();
            this.colorCompress = new SYTAREX.UI.Style.StyleColor();
            ((System.ComponentModel.ISupportInitialize)(this.imgFillColor)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.imgLineColor)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.imgLineToColor)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.imgBufferLevel)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.imgTextColor)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.imgLineShear)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.imgLineCompress)).BeginInit();
            this.SuspendLayout();
            // 
            // ColorFill
            // 
            this.ColorFill.Color = System.Drawing.Color.Blue;
            this.ColorFill.Glyph = null;
            this.ColorFill.Location = new System.Drawing.Point(163, 1);
            this.ColorFill.MaximumSize = new System.Drawing.Size(136, 15);
            this.ColorFill.MinimumSize = new System.Drawing.Size(24, 15);
            this.ColorFill.Name = "ColorFill";
            this.ColorFill.PreviewStyle = SYTAREX.UI.Style.StyleColor.ColorPreviewStyles.Default;
            this.ColorFill.ShowAlpha = true;
            this.ColorFill.ShowNone = false;
            this.ColorFill.Size = new System.Drawing.Size(50, 15);
            this.ColorFill.TabIndex = 106;
            this.toolTipProvider.SetToolTip(this.ColorFill, "$1017 Fill color");
            this.toolTipProvider.SetToolTipImage(this.ColorFill, null);
            this.ColorFill.Changed += new System.EventHandler(this.PropChanged);
            // 
            // ColorLine
            // 
            this.ColorLine.Color = System.Drawing.Color.Navy;
            this.ColorLine.Glyph = null;
            this.ColorLine.Location = new System.Drawing.Point(17, 1);
            this.ColorLine.MaximumSize = new System.Drawing.Size(117, 15);
            this.ColorLine.MinimumSize = new System.Drawing.Size(21, 15);
            this.ColorLine.Name = "ColorLine";
            this.ColorLine.PreviewStyle = SYTAREX.UI.Style.StyleColor.ColorPreviewStyles.Default;
            this.ColorLine.ShowAlpha = false;
            this.ColorLine.ShowNone = false;
            this.ColorLine.Size = new System.Drawing.Size(50, 15);
            this.ColorLine.TabIndex = 105;
            this.toolTipProvider.SetToolTip(this.ColorLine, "$1015 Line Color");
            this.toolTipProvider.SetToolTipImage(this.ColorLine, null);
            this.ColorLine.Changed += new System.EventHandler(this.ColorLine_Changed);
            // 
            // imgFillColor
            // 
            this.imgFillColor.Image = global::ZennoRia.Properties.Resources.DrawFillColor;
            this.imgFillColor.Location = new System.Drawing.Point(146, 0);
            this.imgFillColor.Name = "imgFillColor";
            this.imgFillColor.Size = new System.Drawing.Size(16, 16);
            this.imgFillColor.TabIndex = 108;
            this.imgFillColor.TabStop = false;
            this.toolTipProvider.SetToolTip(this.imgFillColor, "$1017 Fill color");
            this.toolTipProvider.SetToolTipImage(this.imgFillColor, null);
            // 
            // imgLineColor
            // 
            this.imgLineColor.Image = global::ZennoRia.Properties.Resources.DrawLineColor;
            this.imgLineColor.Location = new System.Drawing.Point(0, 0);
            this.imgLineColor.Name = "imgLineColor";
            this.imgLineColor.Size = new System.Drawing.Size(16, 16);
            this.imgLineColor.TabIndex = 109;
            this.imgLineColor.TabStop = false;
            this.toolTipProvider.SetToolTip(this.imgLineColor, "$1015 Line Color");
            this.toolTipProvider.SetToolTipImage(this.imgLineColor, null);
            // 
            // toolTipProvider
            // 
            this.toolTipProvider.InitialDelay = 1000;
            this.toolTipProvider.ShowDelay = 10000;
            // 
            // imgLineToColor
            // 
            this.imgLineToColor.Image = global::ZennoRia.Properties.Resources.To;
            this.imgLineToColor.Location = new System.Drawing.Point(63, 0);
            this.imgLineToColor.Name = "imgLineToColor";
            this.imgLineToColor.Size = new System.Drawing.Size(10, 16);
            this.imgLineToColor.TabIndex = 112;
            this.imgLineToColor.TabStop = false;
            this.toolTipProvider.SetToolTip(this.imgLineToColor, "$1015 Line Color");
            this.toolTipProvider.SetToolTipImage(this.imgLineToColor, null);
            // 
            // ColorToLine
            // 
            this.ColorToLine.Color = System.Drawing.Color.Navy;
            this.ColorToLine.Glyph = null;
            this.ColorToLine.Location = new System.Drawing.Point(80, 1);
            this.ColorToLine.MaximumSize = new System.Drawing.Size(117, 15);
            this.ColorToLine.MinimumSize = new System.Drawing.Size(21, 15);
            this.ColorToLine.Name = "ColorToLine";
            this.ColorToLine.PreviewStyle = SYTAREX.UI.Style.StyleColor.ColorPreviewStyles.Default;
            this.ColorToLine.ShowAlpha = false;
            this.ColorToLine.ShowNone = false;
            this.ColorToLine.Size = new System.Drawing.Size(50, 15);
            this.ColorToLine.TabIndex = 111;
            this.toolTipProvider.SetToolTip(this.ColorToLine, "$1016 Line to color");
            this.toolTipProvider.SetToolTipImage(this.ColorToLine, null);
            this.ColorToLine.Changed += new System.EventHandler(this.PropChanged);
            // 
            // imgBufferLevel
            // 
            this.imgBufferLevel.Image = global::ZennoRia.Properties.Resources.DrawBufferLevel;
            this.imgBufferLevel.Location = new System.Drawing.Point(272, 0);
            this.imgBufferLevel.Name = "imgBufferLevel";
            this.imgBufferLevel.Size = new System.Drawing.Size(16, 16);
            this.imgBufferLevel.TabIndex = 114;
            this.imgBufferLevel.TabStop = false;
            this.toolTipProvider.SetToolTip(this.imgBufferLevel, "$1019 Beam buffer visibility");
            this.toolTipProvider.SetToolTipImage(this.imgBufferLevel, null);
            // 
            // LevelBuffer
            // 
            this.LevelBuffer.BackColor = System.Drawing.Color.Transparent;
            this.LevelBuffer.FillVisible = false;
            this.LevelBuffer.Location = new System.Drawing.Point(288, 2);
            this.LevelBuffer.Max = 100F;
            this.LevelBuffer.MaximumSize = new System.Drawing.Size(10000, 12);
            this.LevelBuffer.Min = 0F;
            this.LevelBuffer.MinimumSize = new System.Drawing.Size(20, 12);
            this.LevelBuffer.Name = "LevelBuffer";
            this.LevelBuffer.Size = new System.Drawing.Size(50, 12);
            this.LevelBuffer.TabIndex = 113;
            this.toolTipProvider.SetToolTip(this.LevelBuffer, "$1019 Beam buffer visibility");
            this.toolTipProvider.SetToolTipImage(this.LevelBuffer, null);
            this.LevelBuffer.Value = 0F;
            this.LevelBuffer.Change += new System.EventHandler(this.PropChanged);
            // 
            // imgTextColor
            // 
            this.imgTextColor.Image = global::ZennoRia.Properties.Resources.DrawTextColor;
            this.imgTextColor.Location = new System.Drawing.Point(344, 1);
            this.imgTextColor.Name = "imgTextColor";
            this.imgTextColor.Size = new System.Drawing.Size(16, 16);
            this.imgTextColor.TabIndex = 116;
            this.imgTextColor.TabStop = false;
            this.toolTipProvider.SetToolTip(this.imgTextColor, "$1020 Text color");
            this.toolTipProvider.SetToolTipImage(this.imgTextColor, null);
            this.imgTextColor.Visible = false;
            // 
            // ColorText
            // 
            this.ColorText.Color = System.Drawing.Color.Navy;
            this.ColorText.Glyph = null;
            this.ColorText.Location = new System.Drawing.Point(361, 2);
            this.ColorText.MaximumSize = new System.Drawing.Size(117, 15);
            this.ColorText.MinimumSize = new System.Drawing.Size(21, 15);
            this.ColorText.Name = "ColorText";
            this.ColorText.PreviewStyle = SYTAREX.UI.Style.StyleColor.ColorPreviewStyles.Default;
            this.ColorText.ShowAlpha = false;
            this.ColorText.ShowNone = false;
            this.ColorText.Size = new System.Drawing.Size(50, 15);
            this.ColorText.TabIndex = 115;
            this.toolTipProvider.SetToolTip(this.ColorText, "$1020 Text color");
            this.toolTipProvider.SetToolTipImage(this.ColorText, null);
            this.ColorText.Visible = false;
            this.ColorText.CausesValidationChanged += new System.EventHandler(this.PropChanged);
            // 
            // imgLineShear
            // 
            this.imgLineShear.Image = global::ZennoRia.Properties.Resources.VelocityShear;
            this.imgLineShear.Location = new System.Drawing.Point(424, 0);
            this.imgLineShear.Name = "imgLineShear";
            this.imgLineShear.Size = new System.Drawing.Size(16, 16);
            this.imgLineShear.TabIndex = 118;
            this.imgLineShear.TabStop = false;
            this.toolTipProvider.SetToolTip(this.imgLineShear, "$1015 Line Color");
            this.toolTipProvider.SetToolTipImage(this.imgLineShear, null);
            // 
            // colorShear
            // 
            this.colorShear.Color = System.Drawing.Color.Navy;
            this.colorShear.Glyph = null;
            this.colorShear.Location = new System.Drawing.Point(441, 1);
            this.colorShear.MaximumSize = new System.Drawing.Size(117, 15);
            this.colorShear.MinimumSize = new System.Drawing.Size(21, 15);
            this.colorShear.Name = "colorShear";
            this.colorShear.PreviewStyle = SYTAREX.UI.Style.StyleColor.ColorPreviewStyles.Default;
            this.colorShear.ShowAlpha = false;
            this.colorShear.ShowNone = false;
            this.colorShear.Size = new System.Drawing.Size(50, 15);
            this.colorShear.TabIndex = 117;
            this.toolTipProvider.SetToolTip(this.colorShear, "$1015 Line Color");
            this.toolTipProvider.SetToolTipImage(this.colorShear, null);
            this.colorShear.Changed += new System.EventHandler(this.PropChanged);
            // 
            // imgLineCompress
            // 
            this.imgLineCompress.Image = global::ZennoRia.Properties.Resources.VelocityCompression;
            this.imgLineCompress.Location = new System.Drawing.Point(501, 0);
            this.imgLineCompress.Name = "imgLineCompress";
            this.imgLineCompress.Size = new System.Drawing.Size(16, 16);
            this.imgLineCompress.TabIndex = 120;
            this.imgLineCompress.TabStop = false;
            this.toolTipProvider.SetToolTip(this.imgLineCompress, "$1015 Line Color");
            this.toolTipProvider.SetToolTipImage(this.imgLineCompress, null);
            // 
            // colorCompress
            // 
            this.colorCompress.Color = System.Drawing.Color.Navy;
            this.colorCompress.Glyph = null;
            this.colorCompress.Location = new System.Drawing.Point(518, 1);
            this.colorCompress.MaximumSize = new System.Drawing.Size(117, 15);
            this.colorCompress.MinimumSize = new System.Drawing.Size(21, 15);
            this.colorCompress.Name = "colorCompress";
            this.colorCompress.PreviewStyle = SYTAREX.UI.Style.StyleColor.ColorPreviewStyles.Default;
            this.colorCompress.ShowAlpha = false;
            this.colorCompress.ShowNone = false;
            this.colorCompress.Size = new System.Drawing.Size(50, 15);
            this.colorCompress.TabIndex = 119;
            this.toolTipProvider.SetToolTip(this.colorCompress, "$1015 Line Color");
            this.toolTipProvider.SetToolTipImage(this.colorCompress, null);
            this.colorCompress.Changed += new System.EventHandler(this.PropChanged);
            // 
            // ColorProps
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.Controls.Add(this.imgLineCompress);
            this.Controls.Add(this.colorCompress);
            this.Controls.Add(this.imgLineShear);
            this.Controls.Add(this.colorShear);
            this.Controls.Add(this.imgTextColor);
            this.Controls.Add(this.ColorText);
            this.Controls.Add(this.imgBufferLevel);
            this.Controls.Add(this.LevelBuffer);
            this.Controls.Add(this.imgLineToColor);
            this.Controls.Add(this.ColorToLine);
            this.Controls.Add(this.imgLineColor);
            this.Controls.Add(this.imgFillColor);
            this.Controls.Add(this.ColorFill);
            this.Controls.Add(this.ColorLine);
            this.Name = "ColorProps";
            this.Size = new System.Drawing.Size(752, 18);
            this.toolTipProvider.SetToolTipImage(this, null);
            this.Load += new System.EventHandler(this.ColorProps_Load);
            ((System.ComponentModel.ISupportInitialize)(this.imgFillColor)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.imgLineColor)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.imgLineToColor)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.imgBufferLevel)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.imgTextColor)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.imgLineShear)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.imgLineCompress)).EndInit();
            this.ResumeLayout(false);
        }

        #endregion

        private SYTAREX.UI.Style.StyleColor ColorFill;
        private SYTAREX.UI.Style.StyleColor ColorLine;
        private System.Windows.Forms.PictureBox imgFillColor;
        private System.Windows.Forms.PictureBox imgLineColor;
        private SYTAREX.UI.Popups.SuperTooltip toolTipProvider;
        private System.Windows.Forms.PictureBox imgLineToColor;
        private SYTAREX.UI.Style.StyleColor ColorToLine;
        private System.Windows.Forms.PictureBox imgBufferLevel;
        private SYTAREX.UI.Graphite.Slider LevelBuffer;
        private System.Windows.Forms.PictureBox imgTextColor;
        private SYTAREX.UI.Style.StyleColor ColorText;
        private System.Windows.Forms.PictureBox imgLineShear;
        private SYTAREX.UI.Style.StyleColor colorShear;
        private System.Windows.Forms.PictureBox imgLineCompress;
        private SYTAREX.UI.Style.StyleColor colorCompress;
    }
}
