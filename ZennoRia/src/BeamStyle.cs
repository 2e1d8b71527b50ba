/*
 * A bottom-docked strip for choosing how beams are rendered and for editing beam colors, with all
 * state held in the embedded ColorProps control. A drop-down button opens a context menu of render
 * styles. Picking a style writes it into ColorProps, refreshes the button's text and image, and
 * then raises Changed and takes an undo snapshot. Copy methods move the style and colors between
 * ColorProps and a PABeamset or UTProbe. Copying into ColorProps refreshes the button but does not
 * raise Changed, while color edits made inside ColorProps go through the same RaiseChanged path as
 * menu picks.
 */
using ZennoRia.PA;
using ZennoRia.UTObjects.Traditional;
using SYTAREX.UI.Services;
using System;
using System.Windows.Forms;

namespace ZennoRia
{
    [System.ComponentModel.DefaultEvent("Changed")]
	public class BeamStyle : SYTAREX.UI.Plastic.Dock
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        public BeamStyle()
		{
			//
			// Required for Windows Form Designer support
			//
			this.InitializeComponent();

			// InitializeComponent must run before localization, because localization walks the
			// components container and the child controls that it creates. Any localization
			// failure is swallowed, so the strip is still built with its raw "$nnnn" texts.
			this.Dock = System.Windows.Forms.DockStyle.Bottom;
            try
            {
                StaticLocalization.LocalizeComponents(components);
                StaticLocalization.LocalizeControls(this, null);
            }
            catch { }
		}
        /// <summary>
        /// The setter refreshes the button but raises neither Changed nor an undo snapshot, so
        /// programmatic style changes are not recorded as user edits.
        /// </summary>
        public BeamRenderStyle RenderStyle
        {
            get { return ColorParameters.BeamStyle; }
            set 
            {
                ColorParameters.BeamStyle = value;
                UpdateStyleButton();
            }
        }
        public bool AlwaysShowFill
        {
            get { return ColorParameters.AlwaysShowFill; }
            set { ColorParameters.AlwaysShowFill = value; }
        }
        /// <summary>
        /// Only style, line, shear and compress colors are copied here. Unlike the probe copies, no
        /// fill color is transferred for a beamset.
        /// </summary>
        public void CopyParametersToBeamset(PA.PABeamset BeamsetPA)
        {
            BeamsetPA.RenderStyle = this.ColorParameters.BeamStyle;
            BeamsetPA.BeamLineColor = this.ColorParameters.LineColor;
            BeamsetPA.ColorShear = this.ColorParameters.ShearColor;
            BeamsetPA.ColorCompress = this.ColorParameters.CompressColor;
        }
        /// <summary>
        /// Ends with UpdateStyleButton so the button matches the loaded style. The ColorProps
        /// setters may still raise their own Changed event, depending on how that control reacts to
        /// assignment.
        /// </summary>
        public void CopyBeamsetToParameters(PA.PABeamset BeamsetPA)
        {
            this.ColorParameters.BeamStyle = BeamsetPA.RenderStyle;
            this.ColorParameters.LineColor = BeamsetPA.BeamLineColor;
            this.ColorParameters.ShearColor = BeamsetPA.ColorShear;
            this.ColorParameters.CompressColor = BeamsetPA.ColorCompress;
            UpdateStyleButton();
        }
        public void CopyParametersToProbe(UTProbe Probe)
        {
            Probe.BeamStyle = this.ColorParameters.BeamStyle;
            Probe.BeamLineColor = this.ColorParameters.LineColor;
            Probe.BeamFillColor = this.ColorParameters.FillColor;
            Probe.ColorShear = this.ColorParameters.ShearColor;
            Probe.ColorCompress = this.ColorParameters.CompressColor;
        }
        public void CopyProbeToParameters(UTProbe Probe)
        {
            this.ColorParameters.BeamStyle = Probe.BeamStyle;
            this.ColorParameters.LineColor = Probe.BeamLineColor;
            this.ColorParameters.FillColor = Probe.BeamFillColor;
            this.ColorParameters.ShearColor = Probe.ColorShear;
            this.ColorParameters.CompressColor = Probe.ColorCompress;
            UpdateStyleButton();
        }
        private void cmdStyle_Click(object sender, System.EventArgs e)
        {
            // The menu is anchored at the button's bottom-left corner. That point is in the
            // parent's client coordinates, so it is converted to screen coordinates because Show
            // expects a screen point.
            System.Drawing.Point MenuLocation=this.cmdStyle.Parent.PointToScreen(new System.Drawing.Point( this.cmdStyle.Left, this.cmdStyle.Bottom));
            this.menuBeamStyle.Show(MenuLocation);
        }
        private void cmdBeamSolid_Click(object sender, System.EventArgs e)
        {
            this.ColorParameters.BeamStyle = BeamRenderStyle.SolidBeam;
            UpdateStyleButton();
            RaiseChanged();

        }

		private void cmdBeamGradient_Click(object sender, System.EventArgs e)
		{
            this.ColorParameters.BeamStyle = BeamRenderStyle.GradientBeam;
            UpdateStyleButton();
            RaiseChanged();
		}

		private void cmdBeamCoverage_Click(object sender, System.EventArgs e)
		{
            this.ColorParameters.BeamStyle = BeamRenderStyle.Coverage;
            UpdateStyleButton();
            RaiseChanged();
		}
        private void ColorParameters_Changed(object sender, EventArgs e)
        {
            RaiseChanged();
        }
        /// <summary>
        /// Every menu pick and every ColorProps change ends here, so each one produces both a
        /// Changed notification and an undo snapshot.
        /// </summary>
        private void RaiseChanged()
        {
            // The null check covers the case of no subscribers. The event args are passed as null,
            // so handlers must not read e.
            if (this.Changed != null)
                this.Changed(this, null);

            Controller.UndoSnapshot("Beam Style Change", null);
        }
        private void UpdateStyleButton()
        {
            // Any style not listed leaves the button's text and image unchanged. If the localized
            // lookup throws, the old text stays, but the image is still updated. ColorList reuses
            // the gradient image.
            switch (ColorParameters.BeamStyle)
            {
                case BeamRenderStyle.SolidBeam:
                    try { this.cmdStyle.Text = StaticLocalization.GetLocalizedString("$1126 Solid Beams"); } catch { }
					this.cmdStyle.Image = ZennoRia.Properties.Resources.beamRenderSolid;
                    break;
                case BeamRenderStyle.GradientBeam:
                    try { this.cmdStyle.Text = StaticLocalization.GetLocalizedString("$1127 Gradient Beams"); } catch { }
                    this.cmdStyle.Image = ZennoRia.Properties.Resources.beamRenderGradient;
                    break;
                case BeamRenderStyle.Coverage:
                    try { this.cmdStyle.Text = StaticLocalization.GetLocalizedString("$1128 Coverage"); } catch { }
                    this.cmdStyle.Image = ZennoRia.Properties.Resources.beamRenderCoverage;
                    break;
                case BeamRenderStyle.ColorList:
                    try { this.cmdStyle.Text = StaticLocalization.GetLocalizedString("$1174 Color List"); } catch { }
                    this.cmdStyle.Image = ZennoRia.Properties.Resources.beamRenderGradient;
                    break;
                case BeamRenderStyle.BySoundMode:
                    try { this.cmdStyle.Text = StaticLocalization.GetLocalizedString("$2272 By Sound Mode"); } catch { }
                    this.cmdStyle.Image = ZennoRia.Properties.Resources.VelocityBoth;
                    break;
            }
        }
        public event EventHandler Changed;
        private void cmdBeamColorList_Click(object sender, EventArgs e)
        {
            this.ColorParameters.BeamStyle = BeamRenderStyle.ColorList;
            UpdateStyleButton();
            RaiseChanged();
        }

        private void cmdBeamBySoundMode_Click(object sender, EventArgs e)
        {
            this.ColorParameters.BeamStyle = BeamRenderStyle.BySoundMode;
            UpdateStyleButton();
            RaiseChanged();
        }

		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// Child components are disposed only on explicit disposal, not when called from a
			// finalizer.
			if( disposing )
			{
				if (this.components != null) 
				{
					this.components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Component Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            this.components = new System.ComponentModel.Container();
            this.menuBeamStyle = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.cmdBeamSolid = new System.Windows.Forms.ToolStripMenuItem();
            this.cmdBeamGradient = new System.Windows.Forms.ToolStripMenuItem();
            this.cmdBeamCoverage = new System.Windows.Forms.ToolStripMenuItem();
            this.cmdBeamColorList = new System.Windows.Forms.ToolStripMenuItem();
            this.cmdBeamBySoundMode = new System.Windows.Forms.ToolStripMenuItem();
            this.cmdStyle = new SYTAREX.UI.Plastic.ToolButton();
            this.ColorParameters = new ZennoRia.ColorProps();
            this.menuBeamStyle.SuspendLayout();
            this.SuspendLayout();
            // 
            // menuBeamStyle
            // 
            this.menuBeamStyle.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.cmdBeamSolid,
            this.cmdBeamGradient,
            this.cmdBeamCoverage,
            this.cmdBeamColorList,
            this.cmdBeamBySoundMode});
            this.menuBeamStyle.Name = "menuBeamStyle";
            this.menuBeamStyle.Size = new System.Drawing.Size(191, 114);
            // 
            // cmdBeamSolid
            // 
            this.cmdBeamSolid.Image = global::ZennoRia.Properties.Resources.beamRenderSolid;
            this.cmdBeamSolid.Name = "cmdBeamSolid";
            this.cmdBeamSolid.Size = new System.Drawing.Size(190, 22);
            this.cmdBeamSolid.Text = "$1126 Solid Beams";
            this.cmdBeamSolid.Click += new System.EventHandler(this.cmdBeamSolid_Click);
            // 
            // cmdBeamGradient
            // 
            this.cmdBeamGradient.Image = global::ZennoRia.Properties.Resources.beamRenderGradient;
            this.cmdBeamGradient.Name = "cmdBeamGradient";
            this.cmdBeamGradient.Size = new System.Drawing.Size(190, 22);
            this.cmdBeamGradient.Text = "$1127 Gradient Beams";
            this.cmdBeamGradient.Visible = false;
            this.cmdBeamGradient.Click += new System.EventHandler(this.cmdBeamGradient_Click);
            // 
            // cmdBeamCoverage
            // 
            this.cmdBeamCoverage.Image = global::ZennoRia.Properties.Resources.beamRenderCoverage;
            this.cmdBeamCoverage.Name = "cmdBeamCoverage";
            this.cmdBeamCoverage.Size = new System.Drawing.Size(190, 22);
            this.cmdBeamCoverage.Text = "$1128 Coverage";
            this.cmdBeamCoverage.Visible = false;
            this.cmdBeamCoverage.Click += new System.EventHandler(this.cmdBeamCoverage_Click);
            // 
            // cmdBeamColorList
            // 
            this.cmdBeamColorList.Image = global::ZennoRia.Properties.Resources.beamLinear;
            this.cmdBeamColorList.Name = "cmdBeamColorList";
            this.cmdBeamColorList.Size = new System.Drawing.Size(190, 22);
            this.cmdBeamColorList.Text = "$1174 Color List";
            this.cmdBeamColorList.Click += new System.EventHandler(this.cmdBeamColorList_Click);
            // 
            // cmdBeamBySoundMode
            // 
            this.cmdBeamBySoundMode.Image = global::ZennoRia.Properties.Resources.VelocityBoth;
            this.cmdBeamBySoundMode.Name = "cmdBeamBySoundMode";
            this.cmdBeamBySoundMode.Size = new System.Drawing.Size(190, 22);
            this.cmdBeamBySoundMode.Text = "$2272 By Sound Mode";
            this.cmdBeamBySoundMode.Click += new System.EventHandler(this.cmdBeamBySoundMode_Click);
            // 
            // cmdStyle
            // 
            this.cmdStyle.BackColor = System.Drawing.Color.Transparent;
            this.cmdStyle.BackgroundStyle = SYTAREX.UI.Plastic.ToolButton.ToolButtonBackground.DockBackground;
            this.cmdStyle.ButtonStyle = SYTAREX.UI.Plastic.ToolButton.ToolButtonStyle.CheckedFramedButton;
            this.cmdStyle.ButtonType = SYTAREX.UI.Plastic.ToolButton.ToolButtonType.Normal;
            this.cmdStyle.Checked = false;
            this.cmdStyle.ContextMenuStrip = this.menuBeamStyle;
            this.cmdStyle.CustomDraw = null;
            this.cmdStyle.DialogResult = System.Windows.Forms.DialogResult.None;
            this.cmdStyle.DropArrowBehaviour = SYTAREX.UI.Plastic.ToolButton.ToolButtonDropStyle.SimpleDropArrow;
            this.cmdStyle.DropDownControl = null;
            this.cmdStyle.DropDownMenu = null;
            this.cmdStyle.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.cmdStyle.Image = global::ZennoRia.Properties.Resources.beamLinear;
            this.cmdStyle.Location = new System.Drawing.Point(2, 2);
            this.cmdStyle.Margin = new System.Windows.Forms.Padding(2);
            this.cmdStyle.MaximumSize = new System.Drawing.Size(200, 22);
            this.cmdStyle.MinimumSize = new System.Drawing.Size(102, 23);
            this.cmdStyle.Name = "cmdStyle";
            this.cmdStyle.ShowArrow = true;
            this.cmdStyle.ShowDisabledBackground = true;
            this.cmdStyle.Size = new System.Drawing.Size(118, 23);
            this.cmdStyle.TabIndex = 2;
            this.cmdStyle.Text = "$1126 Solid Beams";
            this.cmdStyle.TextAlignment = SYTAREX.UI.Plastic.ToolButton.TextAlignments.Left;
            this.cmdStyle.Click += new System.EventHandler(this.cmdStyle_Click);
            // 
            // ColorParameters
            // 
            this.ColorParameters.BackColor = System.Drawing.Color.Transparent;
            this.ColorParameters.BeamStyle = ZennoRia.BeamRenderStyle.SolidBeam;
            this.ColorParameters.BufferLevel = 0;
            this.ColorParameters.CompressColor = System.Drawing.Color.Navy;
            this.ColorParameters.FillColor = System.Drawing.Color.Blue;
            this.ColorParameters.LineColor = System.Drawing.Color.Navy;
            this.ColorParameters.LineToColor = System.Drawing.Color.Navy;
            this.ColorParameters.Location = new System.Drawing.Point(126, 5);
            this.ColorParameters.Name = "ColorParameters";
            this.ColorParameters.ShearColor = System.Drawing.Color.Navy;
            this.ColorParameters.ShowBufferLevel = false;
            this.ColorParameters.ShowCompressColor = false;
            this.ColorParameters.ShowFillColor = true;
            this.ColorParameters.ShowLineColor = true;
            this.ColorParameters.ShowLineToColor = true;
            this.ColorParameters.ShowShearColor = false;
            this.ColorParameters.ShowTextColor = false;
            this.ColorParameters.Size = new System.Drawing.Size(300, 16);
            this.ColorParameters.TabIndex = 5;
            this.ColorParameters.TextColor = System.Drawing.Color.Navy;
            this.ColorParameters.Changed += new System.EventHandler(this.ColorParameters_Changed);
            // 
            // BeamStyle
            // 
            this.Controls.Add(this.ColorParameters);
            this.Controls.Add(this.cmdStyle);
            this.Name = "BeamStyle";
            this.Size = new System.Drawing.Size(1242, 28);
            this.menuBeamStyle.ResumeLayout(false);
            this.ResumeLayout(false);

		}
		#endregion

        /// <summary>
        /// These fields are all created in InitializeComponent. ColorParameters is the single store
        /// for style and colors that the properties, copy methods and handlers read and write.
        /// </summary>
        private System.Windows.Forms.ContextMenuStrip menuBeamStyle;
        private System.Windows.Forms.ToolStripMenuItem cmdBeamSolid;
        private System.Windows.Forms.ToolStripMenuItem cmdBeamGradient;
        private System.Windows.Forms.ToolStripMenuItem cmdBeamCoverage;
        private SYTAREX.UI.Plastic.ToolButton cmdStyle;
        private ColorProps ColorParameters;
        private System.Windows.Forms.ToolStripMenuItem cmdBeamColorList;
        private System.Windows.Forms.ToolStripMenuItem cmdBeamBySoundMode;
	}
}
