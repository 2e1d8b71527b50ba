using System;
using MathUtils;

namespace MiraRa.Utilities
{
    /// <summary>
    /// Untyped view of a factory that (re)starts a calculation when its outside state changes.
    /// </summary>
    public interface ITaskWrapperFactory
    {
        bool IsCreated { get; }

        bool IsCompleted { get; }

        event EventHandler<Percent> PercentCompleteChanged;

        event EventHandler<Percent> WholeNumberPercentCompleteChanged;

        /// <summary>
        /// Raised with the wrapper of each task the factory starts.
        /// </summary>
        event EventHandler<ITaskWrapper> OnNewTask;

        void OnExternalStateChange(bool forceReset = false);

        ITaskWrapper GenericRunAsync();
    }

    /// <summary>
    /// Factory whose calculation depends on a state value; a new state restarts it.
    /// </summary>
    public interface ITaskWrapperFactory<TResult, TState> : ITaskWrapperFactory<TResult>
    {
        void OnExternalStateChange(TState state, bool forceReset = false);
    }
}
