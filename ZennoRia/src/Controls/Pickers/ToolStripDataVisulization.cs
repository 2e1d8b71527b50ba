using System;
using System.Windows.Forms;

using MathUtils;
using SYTAREX.UI.Popups;
using ZennoRia.Modules.AScan;

namespace ZennoRia
{
	/// <summary>
	/// The beamset form's button for NDT data shown on the drawing (imported or simulated scan):
	/// its drop-down (DropDownDataVisualization) shows the file, the gain, threshold and folding,
	/// and the open/remove/refresh/A-scan commands, which this item passes on as events.
	/// </summary>
	public class ToolStripDataVisulization : ToolStripDropDownButton
	{
		private readonly DropDownDataVisualization _content;

		public event SimpleEventHandler BoundPropertyChanged;
		public event SimpleEventHandler OpenDataFile;
		public event SimpleEventHandler RemoveDataSet;
		public event SimpleEventHandler RefreshDataSet;
		public event SimpleEventHandler ShowAScan;

		public ToolStripDataVisulization()
		{
			_content = new DropDownDataVisualization(this);
			DropDown = new Popup(_content);
			DropDownOpening += (o, e) => _content.UpdateUIState();
			Image = Properties.Resources.DataSetFile;
		}

		public string DataFileName { get; set; } = "";
		public bool FoldDataSet { get; set; } = true;
		public float Gain { get; set; }
		public float Threshold { get; set; }
		public bool IsSimulated { get; set; }
		public bool ShowDataSet { get; set; } = true;
		public bool Checked { get; set; }
		public bool ShowButtonAlways { get; set; }

		/// <summary>
		/// Shows a beamset's NDT data settings.
		/// </summary>
		public void SetDataVisulizationUIParams(NDTDataValues values)
		{
			DataFileName = values.Filename ?? "";
			FoldDataSet = values.DoFold;
			Gain = values.UIGain;
			Threshold = (float)values.AlphaThreshold.AsPercent;
			IsSimulated = values.IsSimulated;
			ShowDataSet = Checked = values.ShowOnCAD;
			Image = IsSimulated ? Properties.Resources.DataSetSim : Properties.Resources.DataSetFile;
			_content.UpdateUIState();
		}

		/// <summary>
		/// The beamset's NDT data settings with the values shown here.
		/// </summary>
		public NDTDataValues CopyDataVisulizationUIParams(NDTDataValues values)
		{
			return values.With(UIGain: Gain, DoFold: FoldDataSet, AlphaThreshold: new Percent(Threshold / 100d), ShowOnCAD: ShowDataSet);
		}

		internal void RaiseBoundPropertyChanged() { BoundPropertyChanged?.Invoke(this); }
		internal void RaiseOpenDataFile() { OpenDataFile?.Invoke(this); }
		internal void RaiseRemoveDataSet() { RemoveDataSet?.Invoke(this); }
		internal void RaiseRefreshDataSet() { RefreshDataSet?.Invoke(this); }
		internal void RaiseShowAScan() { ShowAScan?.Invoke(this); }
	}
}
