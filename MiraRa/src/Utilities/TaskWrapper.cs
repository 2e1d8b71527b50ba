/*
 * Runs calculations as tasks that report progress as Percent values and folds sub-calculation
 * progress into a parent's figure. TaskWrapper owns one task and its progress state: each report
 * mixes the wrapper's own fraction, scaled by the share not handed to sub-calculations, with each
 * sub-calculation's weighted fraction, then raises events. OneTimeAutoRunTaskWrapperFactory builds
 * a single task, starts it at most once on the shared scheduler and forwards its progress.
 * TaskWrapperFactory rebuilds its task whenever the external state changes, cancelling the
 * previous run and discarding that run's result. CompletedTaskWrapper stands in for a result that
 * is already known.
 */
using System;
using System.Collections.Concurrent;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using SYTAREX;
using MathUtils;


namespace MiraRa.Utilities
{
    /// <summary>
    /// Task is already completed and PercentComplete is already at 100% on construction.
    /// </summary>
    public class CompletedTaskWrapper<TResult, TState> : ITaskWrapper<TResult, TState>
    {
        public TState State { get; }

        /// <summary>
        /// Runs the trivial task synchronously so that Task has already run to completion when the
        /// constructor returns, which is why Wait and WaitAndCheckNull can simply return true.
        /// </summary>
        public CompletedTaskWrapper(TResult result, TState state)
        {
            Task = new Task<TResult>(() =>
            {
                return result;
            });
            Task.RunSynchronously();
            State = state;
            // The token comes from a source that is not kept anywhere, so nothing can ever cancel
            // it.
            CancelToken = new CancellationTokenSource().Token;
        }

        TResult result;

        public Task<TResult> Task { get; }

        /// <summary>
        /// Reports started and one hundred percent at all times, and raises neither event, because
        /// nothing is left to run.
        /// </summary>
        public bool IsStarted => true;

        public Percent PercentComplete => Percent.OneHundred;

        public event EventHandler<Percent> PercentChanged;
        public event EventHandler<Percent> WholeNumberPercentCompleteChanged;

        public Task GenericTask => Task;

        public CancellationToken CancelToken { get; }

        public void EnsureStarted()
        {
            //nothing to do
        }

        /// <summary>
        /// A finished wrapper has no parent progress to share and no room for sub-calculations, so
        /// dummies and every UseSubCalculation overload below throw NotSupportedException.
        /// </summary>
        public ITaskWrapper MakeDummy()
        {
            throw new NotSupportedException();
        }

        public void Report(Percent value)
        {
            //nothing to do
        }

        public void ReportPercentChanged(Percent percent)
        {
            //nothing to do
        }

        public (ITaskWrapper wrapper, Task<U> task) UseSubCalculation<U>(ITaskWrapperFactory<U> calculation, Percent percentOfParent)
        {
            throw new NotSupportedException();
        }

        public ITaskWrapper UseSubCalculation(Action<ITaskWrapper> action, Percent percentOfParent)
        {
            throw new NotSupportedException();
        }

        public (ITaskWrapper wrapper, Task<U> task) UseSubCalculation<U>(Func<ITaskWrapper, U> calculation, Percent percentOfParent)
        {
            throw new NotSupportedException();
        }

        public (ITaskWrapper wrapper, Task<U> task) UseSubCalculation<U>(ITaskWrapper<U> calculation, Percent percentOfParent)
        {
            throw new NotSupportedException();
        }

        /// <summary>
        /// The task finished inside the constructor, so there is nothing to wait for.
        /// </summary>
        public bool Wait()
        {
            return true;
        }

        public bool WaitAndCheckNull()
        {
            return true;
        }
    }

    /// <summary>
    /// Wraps one Task&lt;TResult&gt; with progress reporting; the task may be handed in ready-made
    /// or built from a function that receives this wrapper as its reporter.
    /// </summary>
    public class TaskWrapper<TResult, TState> : ITaskWrapper<TResult, TState>
    {
        public Task<TResult> Task { get; }
        public Task GenericTask { get; }
        public CancellationToken CancelToken { get; }
        public Percent PercentComplete { get; private set; }
        public bool IsCompleted => GenericTask.IsCompleted;
        public event EventHandler<Percent> PercentChanged;
        public event EventHandler<Percent> WholeNumberPercentCompleteChanged;
        public TState State { get; }

        public bool IsStarted => Task.Status != TaskStatus.Created;

        /// <summary>
        /// Callback invoked on every report with the combined percent, with no filtering for
        /// increases.
        /// </summary>
        Action<Percent> _OnPctChanged;
        /// <summary>
        /// Adopts an existing task and token; the caller owns the task, starts it and disposes the
        /// token's source.
        /// </summary>
        public TaskWrapper(Action<Percent> onPctChanged, CancellationToken cancelToken, Task<TResult> task, TState state)
        {
            Task = task;
            State = state;
            GenericTask = task;
            CancelToken = cancelToken;
            _OnPctChanged = onPctChanged;
        }

        Percent _myPctComplete;
        /// <summary>
        /// Fraction of this wrapper's progress that its own reports still cover; starts at 1 and
        /// each registered sub-calculation subtracts its share.
        /// </summary>
        Percent _myPctRange = Percent.FromUnitInterval(1);

        /// <summary>
        /// Keyed by sub-calculation wrapper: the first dictionary holds each sub's latest reported
        /// progress, the second its weight within this parent.
        /// </summary>
        public ConcurrentDictionary<ITaskWrapper, Percent> _subCalculationsPctComplete = new ConcurrentDictionary<ITaskWrapper, Percent>();
        public ConcurrentDictionary<ITaskWrapper, Percent> _subCalculationsPctOfParent = new ConcurrentDictionary<ITaskWrapper, Percent>();

        /// <summary>
        /// Last values passed to ReportPercent, used to raise PercentChanged and
        /// WholeNumberPercentCompleteChanged only when the value rises.
        /// </summary>
        Percent? _lastPercent;
        int? _lastWholeNumberPercent;

        System.Threading.CancellationTokenSource tokenSourceToDispose;

        /// <summary>
        /// Creates the task without starting it; EnsureStarted or a parent's UseSubCalculation
        /// starts it.
        /// </summary>
        public TaskWrapper(Func<ITaskWrapper, TResult> func, TState state)
        {
            tokenSourceToDispose = new CancellationTokenSource();
            this.CancelToken = tokenSourceToDispose.Token;
            this.State = state;
            this._OnPctChanged = x => { };
            this.Task = new Task<TResult>(() =>
            {
                // Reports zero at start and one hundred after func returns, unless cancellation
                // was requested while func ran; then the task returns default(TResult) and the
                // figure is left wherever func put it.
                this.ReportPercentChanged(Percent.Zero);
                var rr = func.Invoke(this);
                if (this.CancelToken.IsCancellationRequested)
                {
                    return default(TResult);
                }
                this.ReportPercentChanged(Percent.OneHundred);
                return rr;
            }, this.CancelToken);
            this.GenericTask = this.Task;
            // The continuation runs however the task ends, so the source this constructor created
            // is disposed after completion, fault or cancellation.
            this.Task.ContinueWith(x =>
            {
                this.tokenSourceToDispose.Dispose();
            });
        }

        public void Report(Percent value) => this.ReportPercentChanged(value);

        public void ReportPercentChanged(Percent percent)
        {
            _myPctComplete = percent;
            ReportPercent();
        }

        void ReportPercent()
        {
            // Example: after one sub-calculation is registered with 0.3, the range is 0.7; with
            // own progress 0.5 and the sub at 0.6, the total is 0.5*0.7 + 0.3*0.6 = 0.35 + 0.18 =
            // 0.53.
            var pct = _myPctComplete * _myPctRange + Percent.FromUnitInterval(
                _subCalculationsPctComplete.Keys.Sum(k => (_subCalculationsPctOfParent[k] * _subCalculationsPctComplete[k]).AsUnitInterval));

            PercentComplete = pct;
            _OnPctChanged(pct);
            // Raised only on a strict rise; a repeated or lower value is stored but not raised, so
            // a later rise above that lower value is raised again.
            if (!_lastPercent.HasValue || pct.AsUnitInterval > _lastPercent.Value.AsUnitInterval)
            {
                PercentChanged?.Invoke(this, pct);
            }
            // The cast truncates, so 42.9 percent gives 42; the event fires only when the whole
            // number goes up.
            int curWhole = (int)pct.AsPercent;
            if (!_lastWholeNumberPercent.HasValue || curWhole > _lastWholeNumberPercent)
            {
                WholeNumberPercentCompleteChanged?.Invoke(this, Percent.FromPercent(curWhole));
            }
            _lastWholeNumberPercent = curWhole;
            _lastPercent = pct;
        }

        /// <summary>
        /// A sub that has already completed is not registered, so it leaves the range and the total
        /// unchanged.
        /// </summary>
        public (ITaskWrapper wrapper, Task<U> task) UseSubCalculation<U>(ITaskWrapper<U> taskWrapper, Percent percentOfParent)
        {
            if (!taskWrapper.GenericTask.IsCompleted)
            {
                // Taking the share out of this wrapper's range keeps the total within one hundred
                // percent as long as the shares of all subs sum to at most the starting range.
                _myPctRange = (_myPctRange - percentOfParent);
                _subCalculationsPctOfParent[taskWrapper] = percentOfParent;
                _subCalculationsPctComplete[taskWrapper] = Percent.Zero;
                // The sub's PercentChanged fires only on rises, so this parent recomputes its
                // total each time a sub's progress increases.
                taskWrapper.PercentChanged += (sender, percent) =>
                {
                    _subCalculationsPctComplete[taskWrapper] = percent;
                    ReportPercent();
                };
                taskWrapper.EnsureStarted();
            }
            // The 'as' cast yields null for the task when GenericTask is not a Task<U>.
            return (taskWrapper, taskWrapper.GenericTask as Task<U>);
        }

        /// <summary>
        /// Adapts an action to the function overload by returning a throwaway 0, and keeps only the
        /// wrapper.
        /// </summary>
        public ITaskWrapper UseSubCalculation(Action<ITaskWrapper> action, Percent percentOfParent)
        {
            return this.UseSubCalculation<int>(rep =>
            {
                action(rep);
                return 0;
            }, percentOfParent).wrapper;
        }

        public (ITaskWrapper wrapper, Task<U> task) UseSubCalculation<U>(Func<ITaskWrapper, U> func, Percent percentOfParent)
        {
            // Passing this wrapper's token to the one-time factory means cancelling the parent
            // also cancels the sub, and RunAsync starts it on the shared scheduler.
            var taskWrapper = new OneTimeAutoRunTaskWrapperFactory<U>(func, CancelToken).RunAsync();
            return UseSubCalculation(taskWrapper, percentOfParent);
        }

        public (ITaskWrapper wrapper, Task<U> task) UseSubCalculation<U>(ITaskWrapperFactory<U> calculation, Percent percentOfParent)
        {
            var taskWrapper = calculation.RunAsync();
            return UseSubCalculation(taskWrapper, percentOfParent);
        }

        public bool Wait()
        {
            // An AggregateException from a faulted task, and the cancel of the token while
            // waiting, are swallowed. The result tells only whether the task finished.
            try
            {
                (GenericTask as Task).Wait(CancelToken);
            }
            catch (AggregateException)
            {
            }
            catch (OperationCanceledException)
            {
            }
            return GenericTask.IsCompleted;
        }

        public bool WaitAndCheckNull()
        {
            try
            {
                (GenericTask as Task).Wait(CancelToken);
            }
            catch (AggregateException)
            {
            }
            catch (OperationCanceledException)
            {
            }
            // Reading Result is reached only after the task ran to completion, so it neither
            // blocks nor throws for a cancelled or faulted task.
            return (GenericTask.Status == TaskStatus.RanToCompletion && Task.Result != null);
        }

        /// <summary>
        /// The dummy shares this wrapper's token, task and sub-calculations but ignores Report, so
        /// code handed a dummy cannot overwrite the parent's own percent.
        /// </summary>
        public ITaskWrapper MakeDummy()
        {
            return new DUMMY<TResult, TState>() { parent = this };
        }

        class DUMMY<Q, S> : ITaskWrapper
        {
            public TaskWrapper<Q, S> parent;

            /// <summary>
            /// Every query and UseSubCalculation call is forwarded to the parent, so subs started
            /// through a dummy count toward the parent's progress.
            /// </summary>
            public System.Threading.CancellationToken CancelToken => ((IProgressReportProducer)parent).CancelToken;

            public Percent PercentComplete => ((ITaskWrapper)parent).PercentComplete;

            public Task GenericTask => ((ITaskWrapper)parent).GenericTask;
            public bool IsStarted => this.parent.IsStarted;
            public event EventHandler<Percent> PercentChanged;
            public event EventHandler<Percent> WholeNumberPercentCompleteChanged;
            public void EnsureStarted()
            {
                this.parent.EnsureStarted();
            }

            public ITaskWrapper MakeDummy()
            {
                return ((IProgressReportProducer)parent).MakeDummy();
            }

            public void Report(Percent value) { }
            public void ReportPercentChanged(Percent percent) { }
            public (ITaskWrapper wrapper, Task<U> task) UseSubCalculation<U>(ITaskWrapperFactory<U> calculation, Percent percentOfParent)
            {
                return ((IProgressReportProducer)parent).UseSubCalculation(calculation, percentOfParent);
            }


            public ITaskWrapper UseSubCalculation(Action<ITaskWrapper> action, Percent percentOfParent)
            {
                return ((IProgressReportProducer)parent).UseSubCalculation(action, percentOfParent);
            }

            public (ITaskWrapper wrapper, Task<U> task) UseSubCalculation<U>(Func<ITaskWrapper, U> calculation, Percent percentOfParent)
            {
                return ((IProgressReportProducer)parent).UseSubCalculation(calculation, percentOfParent);
            }

            public (ITaskWrapper wrapper, Task<U> task) UseSubCalculation<U>(ITaskWrapper<U> calculation, Percent percentOfParent)
            {
                return ((IProgressReportProducer)parent).UseSubCalculation(calculation, percentOfParent);
            }

            public bool Wait() => ((ITaskWrapper)parent).Wait();

            public bool WaitAndCheckNull() => ((ITaskWrapper)parent).WaitAndCheckNull();
        }

        /// <summary>
        /// Start throws if the task is already running, has finished or was cancelled before
        /// starting, for example when another thread starts it between the IsStarted check and
        /// Start; every exception here is swallowed.
        /// </summary>
        public void EnsureStarted()
        {
            try
            {
                if (!IsStarted) Task.Start();
            }
            catch
            {
            }
        }
    }

    /// <summary>
    /// Bundles one run: the calculation, the state it was built for, the run's token, the wrapper
    /// reporting on it and the task itself.
    /// </summary>
    public class TaskWrapperInstance<T, TState>
    {
        public Func<ITaskWrapper, TState, T> calc;
        public TState state;
        public CancellationToken cancelToken;
        public TaskWrapper<T, TState> report;
        public Task<T> task;
    }

    public class OneTimeAutoRunTaskWrapperFactory<T> :ITaskWrapperFactory<T>
    {
        TaskWrapperInstance<T, object> instance;

        public T Result;

        /// <summary>
        /// Adapts a function that takes only the wrapper by ignoring the second argument.
        /// </summary>
        public OneTimeAutoRunTaskWrapperFactory(Func<ITaskWrapper, T> func, CancellationToken token)
            : this((wrapper, dummy) => func(wrapper), token) { }

        object _lock = new object();

        public OneTimeAutoRunTaskWrapperFactory(Func<ITaskWrapper, object, T> func, CancellationToken token)
        {
            instance = new TaskWrapperInstance<T, object>
            {
                calc = func,
                state = new object(),
                cancelToken = token
            };

            // The task reads instance.report, which is assigned just below; that is sound only
            // because the task is not started until RunAsync.
            instance.task = new Task<T>(() =>
            {
                PercentCompleteChanged?.Invoke(this, Percent.Zero);
                try
                {
                    // The calculation always receives null as its state argument, not
                    // instance.state; a TaskCanceledException ends the task with default(T), and
                    // any other exception faults it.
                    Result = instance.calc(instance.report, null);
                }
                catch (TaskCanceledException)
                {
                    return default(T);
                }
                if (token.IsCancellationRequested)
                {
                    return default(T);
                }
                // IsCompleted and the final one hundred percent are set only when the run ended
                // without cancellation being requested.
                this.IsCompleted = true;
                PercentCompleteChanged?.Invoke(this, Percent.OneHundred);
                return Result;
            }, token);

            // Progress reported through the wrapper is raised on this factory as
            // PercentCompleteChanged, with the factory as sender.
            instance.report = new TaskWrapper<T, object>(percent => { PercentCompleteChanged?.Invoke(this, percent); },
                instance.cancelToken, instance.task, new object());
        }

        public bool IsCreated => true;

        public bool IsCompleted { get; private set; }

        public ITaskWrapper<T> CurrentTask => instance.report;

        public event EventHandler<Percent> PercentCompleteChanged;
        public event EventHandler<Percent> WholeNumberPercentCompleteChanged;

        public ITaskWrapper GenericRunAsync() => RunAsync();
        public void OnExternalStateChange(bool forceReset = false)
        {
            return;
        }

        public event EventHandler<ITaskWrapper> OnNewTask;

        /// <summary>
        /// The lock lets only one caller see the task in Created and start it; later calls, even
        /// after completion, return the same wrapper and never run the calculation again.
        /// </summary>
        public ITaskWrapper<T> RunAsync()
        {
            lock (_lock)
            {
                if (instance.task.Status == TaskStatus.Created)
                {
                    instance.task.Start(TaskWrapperStuff.MyScheduler);
                }
                return instance.report;
            }
        }
    }

    public static class TaskWrapperStuff
    {
        /// <summary>
        /// The scheduler has at least 12 threads: with 8 processors, Math.Max(7, 12) gives 12; with
        /// 16 processors, 15.
        /// </summary>
        public static readonly TaskScheduler MyScheduler = new System.Threading.Tasks.Schedulers.QueuedTaskScheduler(Math.Max(Environment.ProcessorCount - 1, 12), "", false, ThreadPriority.Lowest);
    }

    /// <summary>
    /// Constructs a report on a calculation which yields some result. Usage:
    /// <code>
    /// wrapper.OnExternalStateChange();
    /// wrapper.OnExternalStateChange(state);
    /// </code>
    /// <code>
    /// var task = wrapper.RunAsync();
    /// </code>
    /// </summary>
    public class TaskWrapperFactory<TResult, TState> : ITaskWrapperFactory<TResult, TState>
    {
        /// <summary>
        /// The three shorter constructors wrap the caller's delegate into the full form, where
        /// getCalc receives the state and yields a function taking both wrapper and state; this one
        /// ignores both states.
        /// </summary>
        public TaskWrapperFactory(string name, Func<Func<ITaskWrapper, TResult>> getCalc, Func<TState> getState, Func<TState, TState, bool> statesEqual)
            : this(name, () => (wrapper, dummyState) => getCalc()(wrapper), getState, statesEqual)
        { }

        /// <summary>
        /// The calculation is chosen without the state, but the state is still passed on each run.
        /// </summary>
        public TaskWrapperFactory(string name, Func<Func<ITaskWrapper, TState, TResult>> getCalc, Func<TState> getState, Func<TState, TState, bool> statesEqual)
            : this(name, (state) => getCalc(), getState, statesEqual)
        { }


        /// <summary>
        /// The calculation is chosen per state, but the state passed at run time is ignored.
        /// </summary>
        public TaskWrapperFactory(string name, Func<TState, Func<ITaskWrapper, TResult>> getCalc, Func<TState> getState, Func<TState, TState, bool> statesEqual)
            : this(name, (state) => (wrapper, dummyState) => getCalc(state)(wrapper), getState, statesEqual)
        { }

        /// <summary>
        /// Guards CalcInstance, cts, Result and the completion flags across Reset, RunAsync,
        /// CreateTask and the running task.
        /// </summary>
        public readonly object Lock = new object();

        public TaskWrapperFactory(string name, Func<TState, Func<ITaskWrapper,TState, TResult>> getCalc, Func<TState> getState, Func<TState, TState, bool> statesEqual)
        {
            this.Name = name;
            this.getCalc = getCalc;            
            this.getState = getState;
            this.statesEqual = statesEqual;
        }

        Func<TState, Func<ITaskWrapper, TState, TResult>> getCalc;
        Func<TState, TState, bool> statesEqual;
        Func<TState> getState;

        /// <summary>
        /// Source for the current instance's token; every Reset cancels and disposes it before
        /// replacing it.
        /// </summary>
        CancellationTokenSource cts;

        public string Name { get; private set; }

        public ITaskWrapper<TResult> CurrentTask => this.CalcInstance?.report;

        public void OnExternalStateChange(bool forceReset = false) { OnExternalStateChange(getState(), forceReset); }
        /// <summary>
        /// Rebuilds only when forced, when nothing was built yet, or when statesEqual(new, current)
        /// returns false; an equal state keeps the current run and its result.
        /// </summary>
        public void OnExternalStateChange(TState state, bool forceReset = false)
        {
            if (forceReset || CalcInstance == null || !(this.statesEqual(state, this.CalcInstance.state)))
            {
                Reset(state);
            }
        }

        public TResult Result { get; private set; }
        public bool IsCreated { get; private set; }
        public bool IsCompleted { get; private set; }
        public TaskWrapperInstance<TResult, TState> CalcInstance { get; private set; }

        void Reset(TState state)
        {
            lock (this.Lock)
            {
                cts?.Cancel();
                cts?.Dispose();
                cts = new CancellationTokenSource();
                var instance = new TaskWrapperInstance<TResult, TState>
                {
                    calc = this.getCalc(state),
                    state = state,
                    cancelToken = cts.Token
                };
                // Until this task is started, the token also stops it: a task created with a token
                // that is later cancelled never runs.
                instance.task = new Task<TResult>(() =>
                {
                    instance.report.ReportPercentChanged(Percent.Zero);
                    RaisePercentChanged(Percent.Zero);
                    var result = instance.calc(instance.report, instance.state);
                    if (instance.report.CancelToken.IsCancellationRequested)
                    {
                        return default(TResult);
                    }

                    instance.report.ReportPercentChanged(Percent.OneHundred);
                    // After a Reset, CalcInstance points at a newer instance, so this stale run
                    // returns default and leaves Result and IsCompleted alone.
                    lock (this.Lock)
                    {
                        if (this.CalcInstance != instance)
                        {
                            return default(TResult);
                        }
                        this.Result = result;
                        this.IsCompleted = true;
                    }
                    // Reported again after the flags are set, so handlers that check IsCompleted,
                    // as BindToWinforms does, see the finished state.
                    instance.report.ReportPercentChanged(Percent.OneHundred);

                    return result;
                }, instance.cancelToken, TaskCreationOptions.LongRunning);
                instance.report = new TaskWrapper<TResult, TState>(percent => { RaisePercentChanged(percent); }, instance.cancelToken, instance.task, state);
                this.CalcInstance = instance;

                // IsCreated is false until CreateTask or RunAsync, so bound UI shows its reset
                // state for a rebuilt calculation that has not been requested.
                this.IsCreated = false;
                this.IsCompleted = false;
                this.Result = default(TResult);
                // Clearing the last values lets the zero raised below pass the rise checks even if
                // the previous run had reached one hundred.
                _lastPercent = null;
                _lastWholeNumberPercent = null;
                this.OnNewTask?.Invoke(this, CalcInstance.report);
            }

            RaisePercentChanged(Percent.Zero);
        }
      
        public event EventHandler<Percent> PercentCompleteChanged;
        public event EventHandler<Percent> WholeNumberPercentCompleteChanged;
        public event EventHandler<Percent> UnorderedPercentCompleteChanged;
        public event EventHandler<ITaskWrapper> OnNewTask;

        public ITaskWrapper GenericRunAsync() => RunAsync();

        /// <summary>
        /// CreateTask builds an instance on first use; the lock makes checking for Created and
        /// starting happen together, so concurrent callers start one task.
        /// </summary>
        public ITaskWrapper<TResult> RunAsync()
        {
            lock (this.Lock)
            {
                this.CreateTask();
                if (this.CalcInstance.task.Status == TaskStatus.Created)
                {
                    this.CalcInstance.task.Start(TaskWrapperStuff.MyScheduler);
                }
            }
            return this.CalcInstance.report;
        }

        /// <summary>
        /// Returns the task wrapper without running
        /// </summary>
        /// <returns></returns>
        public ITaskWrapper<TResult> CreateTask()
        {
            lock (this.Lock)
            {
                // The instance is built lazily from getState(); an existing one is kept even if
                // the state has changed since.
                if (this.CalcInstance == null)
                    Reset(getState());
                IsCreated = true;
                if (IsCompleted)
                {
                    return CalcInstance.report;
                }
            }
            return this.CalcInstance.report;
        }

        /// <summary>
        /// Waits with the run's token, so a Reset during the wait cancels it with
        /// OperationCanceledException; a faulted run throws AggregateException. CalcInstance is
        /// read again afterwards, so after a Reset the returned task belongs to the new instance.
        /// </summary>
        public System.Threading.Tasks.Task<TResult> RunSync()
        {
            this.RunAsync();
            this.CalcInstance.task.Wait(this.CalcInstance.cancelToken);
            return this.CalcInstance.task;
        }

        Percent? _lastPercent;
        int? _lastWholeNumberPercent;

        /// <summary>
        /// UnorderedPercentCompleteChanged receives every value; PercentCompleteChanged skips only
        /// values below the last one, so a repeated value, such as the doubled one hundred, is
        /// raised again.
        /// </summary>
        void RaisePercentChanged(Percent pct)
        {
            UnorderedPercentCompleteChanged?.Invoke(this, pct);
            if (!_lastPercent.HasValue || pct.AsUnitInterval >= _lastPercent.Value.AsUnitInterval)
            {
                PercentCompleteChanged?.Invoke(this, pct);
            }
            int curWhole = (int)pct.AsPercent;
            if (!_lastWholeNumberPercent.HasValue || curWhole > _lastWholeNumberPercent)
            {
                WholeNumberPercentCompleteChanged?.Invoke(this, Percent.FromPercent(curWhole));
            }
            _lastWholeNumberPercent = curWhole;
            _lastPercent = pct;
        }

        /// <summary>
        /// Subscribes Winforms events to PercentCompleteChanged from a RedesignTask. Called only once, at the beginning, so do not use dynamic
        /// changes to change the methods / contexts, rather create a new Factory and replace it.
        /// </summary>


        public void BindToWinforms(System.Windows.Forms.Control context, Action<TResult> setValue, Action<Percent> setPercent, Action resetValue)
        {
            // Only PercentCompleteChanged is subscribed, and IsCreated, IsCompleted and Result are
            // read when the UI thread runs the callback, not when the event fires; not created
            // resets the view, completed shows Result, otherwise the percent.
            this.PercentCompleteChanged += (sender, e) =>
             {
                 context.TryBeginInvoke(() =>
                 {
                     if (!IsCreated)
                     {
                         resetValue();
                     }
                     else if (IsCompleted)
                     {
                         setValue(Result);
                     }
                     else
                     {
                         setPercent(e);
                     }
                 });
             };
        }
    }
}
