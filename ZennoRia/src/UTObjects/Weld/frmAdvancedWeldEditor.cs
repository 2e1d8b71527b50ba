using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using SYTAREX.UI.Services;
using ZennoRia.UTObjects.Weld;

namespace ZennoRia
{
	/// <summary>
	/// The weld editor: the subject piece's advanced weld bevel as a stack of region editors
	/// (WeldBevelRegionList), with the standard bevels to start from. Long-lived: Controller makes
	/// it once and shows or hides it.
	/// </summary>
	public class frmAdvancedWeldEditor : Form
	{
		private IContainer components = null;
		private ToolStrip toolBar;
		private ToolStripDropDownButton cmdBevelType;
		private WeldBevelRegionList regionList;

		/// <summary>
		/// Raised after the weld was rebuilt, which regenerates its automatic zones; the zonal
		/// beamsets list the zones.
		/// </summary>
		public event EventHandler ZonesChanged;

		public frmAdvancedWeldEditor()
		{
			InitializeComponent();
			StaticLocalization.LocalizeControls(this, null);
			StaticLocalization.LocalizeComponents(components);
		}

		private void InitializeComponent()
		{
			components = new Container();
			toolBar = new ToolStrip();
			cmdBevelType = new ToolStripDropDownButton();
			regionList = new WeldBevelRegionList();
			SuspendLayout();

			cmdBevelType.Text = "Bevel Type";
			AddBevelType("V-Type", esgAdvancedWeldBevel.VTypeStandard);
			AddBevelType("V-Type Complex", esgAdvancedWeldBevel.VTypeComplex);
			AddBevelType("J-Type", esgAdvancedWeldBevel.JTypeStandard);
			AddBevelType("J-Type Complex", esgAdvancedWeldBevel.JTypeComplex);
			AddBevelType("Double J-Type", esgAdvancedWeldBevel.DoubleJTypeStandard);
			AddBevelType("CRC", esgAdvancedWeldBevel.CrcTypeStandard);
			AddBevelType("CRC Complex", esgAdvancedWeldBevel.CrcTypeComplex);
			AddBevelType("Hour Glass 1", esgAdvancedWeldBevel.HourGlass1);
			AddBevelType("Hour Glass 2", esgAdvancedWeldBevel.HourGlass2);
			AddBevelType("Flair 1", esgAdvancedWeldBevel.Flair1);
			AddBevelType("Flair 2", esgAdvancedWeldBevel.Flair2);
			AddBevelType("K-Type", esgAdvancedWeldBevel.KType1);
			AddBevelType("Offset", esgAdvancedWeldBevel.OffsetType1);
			toolBar.Items.Add(cmdBevelType);
			toolBar.Dock = DockStyle.Top;

			regionList.Dock = DockStyle.Fill;
			regionList.AutoScroll = true;
			regionList.ParameterChanged += regionList_ParameterChanged;

			Text = "Weld";
			ClientSize = new Size(370, 520);
			FormBorderStyle = FormBorderStyle.SizableToolWindow;
			ShowInTaskbar = false;
			StartPosition = FormStartPosition.Manual;
			Controls.Add(regionList);
			Controls.Add(toolBar);
			FormClosing += frmAdvancedWeldEditor_FormClosing;
			ResumeLayout(false);
			PerformLayout();
		}

		private void AddBevelType(string caption, Func<esgAdvancedWeldBevel> create)
		{
			cmdBevelType.DropDownItems.Add(caption, null, (o, e) => SetBevel(create()));
		}

		/// <summary>
		/// Replaces the piece's weld with a standard bevel, scaled to the wall like a new piece's.
		/// </summary>
		private void SetBevel(esgAdvancedWeldBevel weld)
		{
			SubjectPiece piece = Controller.Document.SubjectPiece;
			piece.WeldGeometry = weld;
			weld.BuildWeldBevel(piece, true);
			piece.ScaleWeld();
			UpdateView();
			WeldChanged("Weld Bevel Type");
		}

		private void regionList_ParameterChanged(object sender)
		{
			SubjectPiece piece = Controller.Document.SubjectPiece;
			if (!piece.HasAdvancedWeld)
				return;
			regionList.UpdateWeld(piece.AdvancedWeldBevel);
			piece.AdvancedWeldBevel.BuildWeldBevel(piece, false);
			WeldChanged("Edits to Weld");
		}

		private void WeldChanged(string caption)
		{
			Controller.Document.Changed = true;
			Controller.BroadcastWeldParameterChanged();
			Controller.BroadcastUpdateCalculatedProperties();
			Controller.RequestRender();
			ZonesChanged?.Invoke(this, EventArgs.Empty);
			Controller.UndoSnapshot(caption);
		}

		/// <summary>
		/// Shows the document's weld (after an open, undo or piece change).
		/// </summary>
		public void UpdateView()
		{
			SubjectPiece piece = Controller.Document.SubjectPiece;
			regionList.Enabled = piece.HasAdvancedWeld;
			if (piece.HasAdvancedWeld)
			{
				regionList.SetWeld(piece.AdvancedWeldBevel);
				regionList.MaxParamHeightValue = piece.Thickness;
			}
			else
				regionList.ClearRegions();
		}

		public void UpdateReadoutUnits()
		{
			UpdateReadoutUnits(this);
		}

		private void UpdateReadoutUnits(Control Parent)
		{
			foreach (Control c in Parent.Controls)
			{
				UpdateReadoutUnits(c);
				if (c is SYTAREX.UI.Graphite.SpinSlider slider)
				{
					slider.UpdateUnitState();
					slider.Invalidate();
				}
			}
		}

		private void frmAdvancedWeldEditor_FormClosing(object sender, FormClosingEventArgs e)
		{
			// Closing only hides the editor; Controller keeps this one instance.
			if (e.CloseReason == CloseReason.UserClosing)
			{
				Hide();
				e.Cancel = true;
				Owner?.Focus();
			}
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
				components.Dispose();
			base.Dispose(disposing);
		}
	}
}
