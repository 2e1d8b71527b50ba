/*
 * Shows the focal-law file text for a beamset's rendered beams. The laws are built, saved in the
 * V5_2 format to a temporary file, and that file is read back into a read-only box. The
 * constructor leaves the box empty until Recalc runs. Any exception is shown as text in place of
 * the laws.
 */
using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;

using TelmeTra;
using ZennoRia.Modules.FocalLaw;
using ZennoRia.PA;

namespace ZennoRia.UTObjects.PhasedArray
{
	/// <summary>
	/// Debug view of a beamset's focal laws: the .law file the export would write for its
	/// rendered beams, recalculated on demand.
	/// </summary>
	public class frmLAWTest : Form
	{
		private readonly PABeamset _beamset;
		private TextBox txtLaws;
		private ToolStrip toolbar;

		public frmLAWTest(PABeamset beamset)
		{
			_beamset = beamset;
			txtLaws = new TextBox() { Multiline = true, ReadOnly = true, ScrollBars = ScrollBars.Both, WordWrap = false, Dock = DockStyle.Fill, Font = new Font(FontFamily.GenericMonospace, 9F) };
			toolbar = new ToolStrip() { Dock = DockStyle.Top };
			toolbar.Items.Add("Recalculate", null, (o, e) => Recalc());
			Controls.Add(txtLaws);
			Controls.Add(toolbar);
			Text = "Focal Laws - " + beamset.Label;
			ClientSize = new Size(600, 500);
			ShowInTaskbar = false;
		}

		public void Recalc()
		{
			// The temporary file already exists, so the delete in finally has a file to remove
			// whether or not saving succeeds.
			string tempFile = Path.GetTempFileName();
			try
			{
				// The options come from a new save dialog that is never shown, so its starting
				// settings apply.
				LawFile law = FocalLawHelper.MakeFocalLaws(_beamset, _beamset.RenderedBeams, new frmSaveFocalLaw.Options(new frmSaveFocalLaw()), LawFileVersion.V5_2);
				law.SaveLawFile(tempFile, LawFileVersion.V5_2, true);
				txtLaws.Text = File.ReadAllText(tempFile);
			}
			catch (Exception ex)
			{
				txtLaws.Text = ex.ToString();
			}
			finally
			{
				File.Delete(tempFile);
			}
		}
	}
}
