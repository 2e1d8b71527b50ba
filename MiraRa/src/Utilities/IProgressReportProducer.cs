using System;
using System.Threading;
using System.Threading.Tasks;
using MathUtils;

namespace MiraRa.Utilities
{
    /// <summary>
    /// What a long calculation sees of the task that runs it: the cancel token, progress reports and
    /// sub-calculations that take a share of the progress.
    /// </summary>
    public interface IProgressReportProducer
    {
        CancellationToken CancelToken { get; }

        void Report(Percent value);

        void ReportPercentChanged(Percent percent);

        ITaskWrapper MakeDummy();

        (ITaskWrapper wrapper, Task<U> task) UseSubCalculation<U>(ITaskWrapperFactory<U> calculation, Percent percentOfParent);

        ITaskWrapper UseSubCalculation(Action<ITaskWrapper> action, Percent percentOfParent);

        (ITaskWrapper wrapper, Task<U> task) UseSubCalculation<U>(Func<ITaskWrapper, U> calculation, Percent percentOfParent);

        (ITaskWrapper wrapper, Task<U> task) UseSubCalculation<U>(ITaskWrapper<U> calculation, Percent percentOfParent);
    }
}
