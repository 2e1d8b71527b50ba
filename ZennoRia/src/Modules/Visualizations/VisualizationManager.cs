using System.ComponentModel;

namespace ZennoRia.Modules.Visualizations
{
	/// <summary>
	/// Holds the one visualization (pressure map or wave animation) that is drawn at a time and
	/// passes its progress to the view's progress bar. A visualization that is no longer current
	/// is dropped by the beamset or probe that made it.
	/// </summary>
	public class VisualizationManager
	{
		private object _current;

		public event ProgressChangedEventHandler ProgressChanged;

		/// <summary>
		/// Makes the visualization the current one, replacing any other, which is closed.
		/// </summary>
		public void SetCurrent(object visualization)
		{
			if (!ReferenceEquals(_current, visualization)) (_current as BeamPathVisualizationBase)?.Close();
			_current = visualization;
		}

		/// <summary>
		/// Drops the visualization if it is the current one.
		/// </summary>
		public void Remove(object visualization)
		{
			if (ReferenceEquals(_current, visualization))
				_current = null;
		}

		public bool IsCurrent(object visualization)
		{
			return visualization != null && ReferenceEquals(_current, visualization);
		}

		public void ReportProgress(object sender, int percentage)
		{
			ProgressChanged?.Invoke(sender, new ProgressChangedEventArgs(percentage, null));
		}
	}
}
