/*
 * Shows a phased-array probe as a fixed 255x48 panel whose popover lists the probe's beamsets.
 * LoadContents builds the properties popup and picks the glyph from the wedge mode. Before the
 * popover opens, the beamset list is laid out again and the popup is sized to fit it.
 */
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using SYTAREX.UI.Popups;

namespace ZennoRia.UTObjects.PhasedArray
{
	/// <summary>A compact visual display of probe status</summary>
	/// <remarks>
	/// This is separated from the UTObject class to support splitview readouts
	/// </remarks>
	public class PAProbeReadoutPanel : ZennoRia.UTObjects.Base.ProbeReadoutPanel
	{
		private IContainer components = null;

		public PAProbeReadoutPanel()
		{
			SetStyle(ControlStyles.ResizeRedraw | ControlStyles.SupportsTransparentBackColor | ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer, true);
			InitializeComponent();
			this.Glyph = ZennoRia.Properties.Resources.ProbeTypePA;
		}

		/// <summary>Setup the popover window</summary>
		protected override void LoadContents()
		{
			PAProbePropertiesPopup popover = new PAProbePropertiesPopup();

			// A dual-mode wedge gets its own glyph and a light blue background.
			if (Probe.DualModeWedge)
			{
				this.Glyph = ZennoRia.Properties.Resources.ProbeTypeDA;
				this.BackColor = Color.LightBlue;
			}
			else
			{
				this.Glyph = ZennoRia.Properties.Resources.ProbeTypePA;
			}

			popover.Probe = Probe;
			popover.lstBeamsets.DoLayout();
			this.Content = popover;	
		}

		public override void UpdateReadouts()
		{
			base.UpdateReadouts();
			UpdateToolbar();
		}

		protected override void OnBeforePopoverOpen()
		{
			base.OnBeforePopoverOpen();
			if (this.Content != null)
			{
				var beamsets = (this.Content as PAProbePropertiesPopup).lstBeamsets;
				// The first layout measures DisplayHeight; the list is then resized to that height
				// and laid out again.
				beamsets.DoLayout();
				beamsets.Height = beamsets.DisplayHeight;
				beamsets.DoLayout();

				// With the list at Top 40 showing 200 pixels, the popup height is 40 + 200 + 36 =
				// 276.
				int requiredHeight = beamsets.DisplayHeight + beamsets.Top + 36;

				this.Content.SetHeight(requiredHeight);
			}
		}

		public PA.PAProbe Probe
		{
			get
			{
				return (PA.PAProbe)_probe;
			}
		}

		#region Component Designer generated code
		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			this.SuspendLayout();
			// 
			// PAProbeReadoutPanel
			// 
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
			this.BackColor = System.Drawing.Color.FromArgb(206, 211, 247);
			this.MaximumSize = new System.Drawing.Size(255, 48);
			this.MinimumSize = new System.Drawing.Size(255, 48);
			this.Name = "PAProbeReadoutPanel";
			this.Size = new System.Drawing.Size(255, 48);
			this.ResumeLayout(false);
		}
		#endregion
	}
}
