/*
 * Layers typed results onto the non-generic task wrapper, with a second interface that also
 * carries a state value.
 */
using System.Threading.Tasks;
using MathUtils;

namespace MiraRa.Utilities
{
    public interface ITaskWrapper<TResult> : ITaskWrapper
    {
        Task<TResult> Task { get; }
    }

    public interface ITaskWrapper<TResult, TState> : ITaskWrapper<TResult>
    {
        TState State { get; }
    }
}
