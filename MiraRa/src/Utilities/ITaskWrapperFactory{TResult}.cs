/*
 * Narrows the non-generic task factory so started tasks expose typed results.
 */
namespace MiraRa.Utilities
{
    public interface ITaskWrapperFactory<TResult> : ITaskWrapperFactory
    {
        ITaskWrapper<TResult> RunAsync();

        ITaskWrapper<TResult> CurrentTask { get; }
    }
}
