using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

using MiraRa._3D;
using ZennoRia.PA;

namespace ZennoRia.UTObjects.PhasedArray.Beamsets
{
	/// <summary>
	/// In the custom velocity mode, the beam paths (sound mode legs such as "L,S,S") the beamset
	/// hides, one path per line; the beamset draws every other path of its beam tree.
	/// </summary>
	public class CustomBeamSelector : UserControl
	{
		private PABeamset _beamset;
		private Label lblCaption;
		private TextBox txtHiddenPaths;

		public event EventHandler ViewChanged;

		public CustomBeamSelector()
		{
			lblCaption = new Label() { Text = "Hidden beam paths (one per line)", Dock = DockStyle.Top, Height = 18 };
			txtHiddenPaths = new TextBox() { Multiline = true, ScrollBars = ScrollBars.Vertical, Dock = DockStyle.Fill };
			txtHiddenPaths.Validated += (o, e) => ViewChanged?.Invoke(this, EventArgs.Empty);
			Controls.Add(txtHiddenPaths);
			Controls.Add(lblCaption);
			Size = new Size(200, 220);
		}

		public PABeamset Beamset
		{
			get { return _beamset; }
			set
			{
				_beamset = value;
				CopyModelToView();
			}
		}

		public void CopyModelToView()
		{
			if (_beamset == null) return;
			txtHiddenPaths.Lines = _beamset.TreeViewHideNodes.Select(p => p.ToPathString(",")).ToArray();
		}

		/// <summary>
		/// A line that is not a beam path is reported and the beamset keeps its paths.
		/// </summary>
		public void CopyViewToModel()
		{
			if (_beamset == null) return;
			var paths = new List<BeamPathDescriptor>();
			foreach (string line in txtHiddenPaths.Lines.Select(l => l.Trim()).Where(l => l != ""))
			{
				try
				{
					paths.Add(BeamPathDescriptor.FromPathString(line, ","));
				}
				catch (Exception ex)
				{
					MessageBox.Show(this, "\"" + line + "\" is not a beam path: " + ex.Message, "Custom Beams", MessageBoxButtons.OK, MessageBoxIcon.Warning);
					return;
				}
			}
			_beamset.TreeViewHideNodes = paths;
		}
	}
}
