using System.ComponentModel;

namespace ZennoRia.Modules.Visualizations
{
	/// <summary>
	/// A background worker that counts finished operations against the total set up front and
	/// reports progress as a percentage each time it changes; it can be cancelled.
	/// </summary>
	public class BackgroundWorkerHelper : BackgroundWorker
	{
		private int _total;
		private int _completed;
		private int _lastPercentage = -1;

		public BackgroundWorkerHelper()
		{
			WorkerReportsProgress = true;
			WorkerSupportsCancellation = true;
		}

		public void Setup(int totalOperations)
		{
			_total = totalOperations;
			_completed = 0;
			_lastPercentage = -1;
		}

		public void CompletedOperation()
		{
			int completed = System.Threading.Interlocked.Increment(ref _completed);
			int percentage = _total > 0 ? (int)(100L * completed / _total) : 100;
			if (percentage > 100) percentage = 100;
			if (percentage != _lastPercentage)
			{
				_lastPercentage = percentage;
				ReportProgress(percentage);
			}
		}
	}
}
