using System;
using System.Threading.Tasks;
using MathUtils;

namespace MiraRa.Utilities
{
    /// <summary>
    /// Untyped view of a wrapped task: its progress, its task and the waits on it. ITaskWrapper&lt;TResult&gt;
    /// adds the typed task.
    /// </summary>
    public interface ITaskWrapper : IProgressReportProducer
    {
        Percent PercentComplete { get; }

        Task GenericTask { get; }

        bool IsStarted { get; }

        event EventHandler<Percent> PercentChanged;

        event EventHandler<Percent> WholeNumberPercentCompleteChanged;

        void EnsureStarted();

        /// <summary>
        /// Waits for the task; false when it was cancelled.
        /// </summary>
        bool Wait();

        /// <summary>
        /// Waits for the task; true only when it completed with a result that is not null.
        /// </summary>
        bool WaitAndCheckNull();
    }
}
