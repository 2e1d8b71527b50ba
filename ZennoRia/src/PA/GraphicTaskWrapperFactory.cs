/*
 * Builds on-screen progress graphics for background tasks made by a task wrapper factory. Each
 * graphic is a group with two children: a progress group (semi-transparent fill bar, percentage
 * text and outline) and a result group. On every new task, the task's state yields a rectangle,
 * computed on the task scheduler. Percent-complete events then resize the fill bar. A successful
 * finish hides the bar and puts the task's result graphic in the result group. `ProgressRectangle`
 * adds a start delay and runs all updates on the view's thread, and `GraphicTaskWrapperFactory2`
 * handles results that are functions of a parameter the caller can change later.
 */
using System;
using System.Diagnostics;
using System.Drawing;
using System.Threading;
using System.Threading.Tasks;
using MiraRa;
using MiraRa.Utilities;
using MathUtils;
using MathUtils.Geometry;
using MathUtils.Geometry.Primitives;

namespace ZennoRia.PA
{
    /// <summary>
    /// Pairs a task wrapper factory with a graphic that tracks that factory's tasks. Because
    /// `TResult` is itself an `esgGraphic`, the finished task's result is drawn directly.
    /// </summary>
    public class GraphicTaskWrapperFactory<TResult, TState>
        where TResult : esgGraphic
    {
        public esgGraphic Graphic { get; }
        public ITaskWrapperFactory<TResult, TState> TaskWrapper { get; }

        public GraphicTaskWrapperFactory(string name, Func<Func<ITaskWrapper, TResult>> getCalc, Func<TState> getState,
            Func<TState, TState, bool> statesEqual, Func<TState, Func<Rectangle2D>> getgetRect)
        {
            TaskWrapper = new TaskWrapperFactory<TResult, TState>(name, getCalc, getState, statesEqual);
            // The result lambda reads `Task.Result` only from the completion continuation, after
            // the task has neither faulted nor been cancelled, so the result is already there.
            Graphic = AddProgressGraphic(TaskWrapper, getgetRect, taskWrapper => (taskWrapper as ITaskWrapper<TResult>).Task.Result);
        }

        /// <summary>
        /// This overload uses `ProgressRectangle`, which adds the display delay and view-thread
        /// marshalling; the identity lambda works because the result already is a graphic.
        /// </summary>
        public GraphicTaskWrapperFactory(string name, Func<Func<ITaskWrapper, TState, TResult>> getCalc,
            Func<TState> getState, Func<TState, TState, bool> statesEqual, Func<TState, Func<Rectangle2D>> getgetRect)
        {
            TaskWrapper = new TaskWrapperFactory<TResult, TState>(name, getCalc, getState, statesEqual);
            ProgressRectangle<TResult, TState> pr = new ProgressRectangle<TResult, TState>(TaskWrapper, getgetRect, r => r);
            Graphic = pr.MainGroup;
        }

        /// <summary>
        /// Returns one group that is reused for every task the factory raises. Each `OnNewTask`
        /// resets the rectangle and subscribes fresh handlers, so the graphic always reflects the
        /// latest tasks.
        /// </summary>
        public static esgGraphic AddProgressGraphic(ITaskWrapperFactory calc, Func<TState, Func<Rectangle2D>> getgetRect, Func<ITaskWrapper, esgGraphic> getResultGraphic)
        {
            var progressGraphic = new esgGroup("");
            var progressGroup = new esgGroup("");
            var resultGroup = new esgGroup("");
            progressGraphic.Add(progressGroup);
            progressGraphic.Add(resultGroup);
            var progressOuter = new esgRectangle2();
            var progress = new esgRectangle2();
            var text = new esgText();
            // Children are added fill first, then text, then outline, which sets their order
            // within the group.
            progressGroup.Add(progress);
            progressGroup.Add(text);
            progressGroup.Add(progressOuter);
            text.Alignment = TextAlignmentEnum.MiddleCenter;
            text.Color = Color.LightGreen;
            progress.Color = Color.Transparent;
            // An alpha of 100 out of 255 keeps the fill see-through, so whatever lies under the
            // rectangle stays visible.
            progress.FillStyle = new SolidBrush(Color.FromArgb(100, Color.LightGreen));
            progressOuter.LineColor = Color.FromArgb(100, Color.LightGreen);
            progressOuter.LineWidth = 3f;
            calc.OnNewTask += (_, taskWrapper) =>
            {
                var tTaskWrapper = taskWrapper as ITaskWrapper<TResult, TState>;
                var getRect = getgetRect(tTaskWrapper.State);
                // Per-task flag shared by the percent handler and the completion continuation;
                // once set, late percent events can't bring the bar back over the result.
                bool complete = false;
                // The rectangle is computed on `MyScheduler` with the task's cancel token, so a
                // task cancelled before this runs skips the layout step.
                Task.Factory.StartNew(() => getRect(), taskWrapper.CancelToken, TaskCreationOptions.None, TaskWrapperStuff.MyScheduler).
                    ContinueWith(rt =>
                    {
                        if (rt.IsCanceled || !rt.IsCompleted) return;
                        var rect = rt.Result;

                        text.Point = rect.Center.ToEsgPoint();
                        progressOuter.CopyFrom(rect);
                        progress.CopyFrom(rect);
                        // Starts the fill at zero width; later updates scale it to `rect.Width *
                        // pct`, e.g. 200 wide at 25% gives a 50-wide fill.
                        progress.CopyFrom(rect.ScaleToWidth(Percent.Zero, 0));
                        // This handler changes the graphics and redraws on whatever thread raises
                        // the event; it isn't subscribed until the rectangle is known.
                        taskWrapper.WholeNumberPercentCompleteChanged += (o, pct) =>
                        {
                            if (complete) return;
                            progress.CopyFrom(rect.ScaleToWidth(Percent.Zero, rect.Width * pct.AsUnitInterval));
                            progressGroup.Hide2D = false;
                            resultGroup.Hide2D = true;
                            text.Text = pct.ToString("0");
                            Controller.View.CadSurface.RefreshDrawing();
                        };
                    });
                // Runs when the task itself ends. Cancelled or faulted tasks leave the graphics as
                // they are. `complete` is set before the view update is queued, so percent events
                // from then on are ignored.
                taskWrapper.GenericTask.ContinueWith(task =>
                {
                    if (task.IsCanceled || task.IsFaulted) return;
                    complete = true;

                    Controller.View.Invoke(new Action(() =>
                    {
                        progressGroup.Hide2D = true;
                        resultGroup.Hide2D = false;
                        // Clearing first drops the previous task's result, so only one result
                        // graphic is ever shown.
                        resultGroup.Clear();
                        resultGroup.Add(getResultGraphic(taskWrapper));
                        Controller.View.CadSurface.RefreshDrawing();
                    }));
                });
            };

            return progressGraphic;
        }
    }

    /// <summary>
    /// Creates a progress rectangle, whose properties are mutually exclusive such that there is no chance that both
    /// the result and the progress are displayed at the same time (potentially depending on timing). Moreover,
    /// the getResult function is not evaluated until the whole task is complete, allowing there to be less ad-hoc logic
    /// associated with deferring creation of graphics for a result.
    /// </summary>
    public class ProgressRectangle<TResult, TState>
    {
        /// <summary>
        /// A task's progress bar stays hidden until this many milliseconds after the task is
        /// announced, so quick tasks go straight to their result without a flash of progress.
        /// </summary>
        public const int Delay_ms = 400;

        /// <summary>
        /// `MainGroup` is the graphic handed to callers; `resultGroup` is also written directly by
        /// `GraphicTaskWrapperFactory2.Update`.
        /// </summary>
        public esgGroup MainGroup = new esgGroup("");
        public esgRectangle2 progressOuter = new esgRectangle2();
        public esgRectangle2 progress = new esgRectangle2();
        public esgText text = new esgText();
        public esgGroup progressGroup = new esgGroup("");
        public esgGroup resultGroup = new esgGroup("");

        public ProgressRectangle(ITaskWrapperFactory<TResult, TState> calc, Func<TState, Func<Rectangle2D>> getgetRect, Func<TResult, esgGraphic> getGraphic)
        {
            MainGroup.Add(progressGroup);
            MainGroup.Add(resultGroup);
            progressGroup.Add(progress);
            progressGroup.Add(text);
            progressGroup.Add(progressOuter);
            text.Alignment = TextAlignmentEnum.MiddleCenter;
            text.Color = Color.LightGreen;
            progress.Color = Color.Transparent;
            progress.FillStyle = new SolidBrush(Color.FromArgb(100, Color.LightGreen));
            progressOuter.LineColor = Color.FromArgb(100, Color.LightGreen);
            progressOuter.LineWidth = 3f;

            calc.OnNewTask += (a, taskWrapper) =>
            {
                // Hides both groups as soon as a new task appears, so the previous result isn't
                // shown while the new task runs.
                Controller.View.Invoke(new Action(() =>
                {
                    progressGroup.Hide2D = true;
                    resultGroup.Hide2D = true;
                }));

                var start = Stopwatch.StartNew();

                var tTaskWrapper = taskWrapper as ITaskWrapper<TResult, TState>;
                var getRect = getgetRect(tTaskWrapper.State);
                bool complete = false;
                Task.Factory.StartNew(() => getRect(), taskWrapper.CancelToken, TaskCreationOptions.None, TaskWrapperStuff.MyScheduler).
                    ContinueWith(rt =>
                    {
                        if (rt.IsCanceled || !rt.IsCompleted) return;
                        var rect = rt.Result;

                        text.Point = rect.Center.ToEsgPoint();
                        progressOuter.CopyFrom(rect);
                        progress.CopyFrom(rect);
                        progress.CopyFrom(rect.ScaleToWidth(Percent.Zero, 0));
                        // Set once the bar has been shown for this task; it lets a 100% update
                        // through only if earlier progress was already visible.
                        bool displayed = false;
                        Action<Percent> updatePercent = pct =>
                        {
                            if (complete) return;
                            // Example: a task that finishes within 400 ms never shows the bar. A
                            // task whose first update after 400 ms is already 100% is also
                            // skipped, so a full bar doesn't flash just before the result. If 90%
                            // shows at 450 ms, a later 100% is drawn.
                            if (start.ElapsedMilliseconds < Delay_ms || (pct.AsUnitInterval == 1 && !displayed))
                            {
                                return;
                            }
                            displayed = true;
                            Controller.View.Invoke((Action)(() =>
                            {
                                progress.CopyFrom(rect.ScaleToWidth(Percent.Zero, rect.Width * pct.AsUnitInterval));
                                progressGroup.Hide2D = false;
                                resultGroup.Hide2D = true;
                                text.Text = pct.ToString("0");
                                Controller.View.CadSurface.RefreshDrawing();
                            }));
                        };
                        // Shows an empty bar right away if the rectangle itself took 400 ms or
                        // more; otherwise this call is dropped by the delay check.
                        updatePercent(Percent.Zero);
                        taskWrapper.WholeNumberPercentCompleteChanged += (o, pct) => updatePercent(pct);
                    });
                taskWrapper.GenericTask.ContinueWith(task =>
                {
                    if (task.IsCanceled || task.IsFaulted) return;
                    complete = true;

                    Controller.View.Invoke(new Action(() =>
                    {
                        progressGroup.Hide2D = true;
                        resultGroup.Hide2D = false;
                        resultGroup.Clear();
                        // `getGraphic` runs only here, on the view thread, after a successful
                        // finish, so building the result graphic is put off until the result
                        // exists.
                        var resultGuy = getGraphic(tTaskWrapper.Task.Result);
                        resultGroup.Add(resultGuy);
                        Controller.View.CadSurface.RefreshDrawing();
                    }));
                });
            };
        }
    }

    /// <summary>
    /// The task's result is a function from `TParam` to a graphic. The graphic shown is that
    /// function applied to the most recent parameter, so a parameter change redraws without
    /// starting a new task.
    /// </summary>
    public class GraphicTaskWrapperFactory2<TResult, TState, TParam>
        where TResult : esgGraphic
    {
        /// <summary>
        /// Read by the result lambda when a task finishes, so the value stored by the latest
        /// `Update` is the one applied.
        /// </summary>
        private TParam startParam;

        public esgGroup Graphic { get; }
        public ITaskWrapperFactory<Func<TParam, TResult>, TState> Factory { get; }

        private object mylock = new object();
        /// <summary>
        /// Each `Update` takes the next id; only the continuation holding the newest id redraws.
        /// </summary>
        private int idCounter = 0;
        private ProgressRectangle<Func<TParam, TResult>, TState> progressRect;

        public GraphicTaskWrapperFactory2(string name, Func<Func<ITaskWrapper, TState, Func<TParam, TResult>>> getCalc, Func<TState> getState,
            Func<TState, TState, bool> statesEqual, Func<TState, Func<Rectangle2D>> getgetRect, TParam param)
        {
            startParam = param;
            Factory = new TaskWrapperFactory<Func<TParam, TResult>, TState>(name, getCalc, getState, statesEqual);
            // The lambda reads the `startParam` field when it runs, not the constructor argument,
            // so later `Update` calls take effect.
            ProgressRectangle<Func<TParam, TResult>, TState> pr = new ProgressRectangle<Func<TParam, TResult>, TState>(Factory, getgetRect, result => result(startParam));
            Graphic = pr.MainGroup;
            progressRect = pr;
        }

        /// <summary>
        /// Since the ProgressRectangle.getResult function is not evaluated until the whole task is complete, the
        /// graphic must be updated in order to reflect a updated value of the parameter that getResult evaluates the
        /// Func with.
        /// </summary>
        /// <param name="param">Parameter to use in evaluating Func in result</param>
        public void Update(TParam param)
        {
            // Stored so that tasks finishing later also apply this parameter through
            // `ProgressRectangle`.
            startParam = param;
            var myId = Interlocked.Increment(ref idCounter);
            var curr = Factory.CurrentTask;
            curr.Task.ContinueWith(task =>
            {
                // Example: `Update(a)` gets id 1 and `Update(b)` gets id 2; when the task
                // finishes, id 1 sees `idCounter` is 2 and returns, so only `b` is drawn.
                if (myId != idCounter) return;
                Controller.View.Invoke(new Action(() =>
                {
                    // Applies the captured `param` to the finished task's function on the view
                    // thread, then replaces the result group's contents.
                    var result = curr.Task.Result(param);
                    progressRect.resultGroup.Clear();
                    progressRect.resultGroup.Add(result);
                    Controller.View.CadSurface.RefreshDrawing();
                }));
            });
         }

        /// <summary>
        /// Static form of the progress graphic for function-valued results. It applies the
        /// `startParam` given here when each task completes, and raises percent updates without a
        /// display delay.
        /// </summary>
        public static esgGroup AddProgressGraphic<T0, T1, T2>(ITaskWrapperFactory<Func<T2, T0>> calc, Func<T1, Func<Rectangle2D>> getgetRect, Func<ITaskWrapper<Func<T2, T0>, T1>, esgGraphic> getResultGraphic, T2 startParam)
            where T0 : esgGraphic
        {
            var progressGraphic = new esgGroup("");
            var progressGroup = new esgGroup("");
            var resultGroup = new esgGroup("");
            progressGraphic.Add(progressGroup);
            progressGraphic.Add(resultGroup);
            var progressOuter = new esgRectangle2();
            var progress = new esgRectangle2();
            var text = new esgText();
            progressGroup.Add(progress);
            progressGroup.Add(text);
            progressGroup.Add(progressOuter);
            text.Alignment = TextAlignmentEnum.MiddleCenter;
            text.Color = Color.LightGreen;
            progress.Color = Color.Transparent;
            progress.FillStyle = new SolidBrush(Color.FromArgb(100, Color.LightGreen));
            progressOuter.LineColor = Color.FromArgb(100, Color.LightGreen);
            progressOuter.LineWidth = 3f;
            calc.OnNewTask += (_, taskWrapper) =>
            {
                var tTaskWrapper = taskWrapper as ITaskWrapper<Func<T2, T0>, T1>;
                var getRect = getgetRect(tTaskWrapper.State);
                bool complete = false;
                Task.Factory.StartNew(() => getRect(), taskWrapper.CancelToken, TaskCreationOptions.None, TaskWrapperStuff.MyScheduler).
                    ContinueWith(rt =>
                    {
                        if (rt.IsCanceled || !rt.IsCompleted) return;
                        var rect = rt.Result;

                        text.Point = rect.Center.ToEsgPoint();
                        progressOuter.CopyFrom(rect);
                        progress.CopyFrom(rect);
                        progress.CopyFrom(rect.ScaleToWidth(Percent.Zero, 0));
                        taskWrapper.WholeNumberPercentCompleteChanged += (o, pct) =>
                        {
                            if (complete) return;
                            progress.CopyFrom(rect.ScaleToWidth(Percent.Zero, rect.Width * pct.AsUnitInterval));
                            progressGroup.Hide2D = false;
                            resultGroup.Hide2D = true;
                            text.Text = pct.ToString("0");
                            Controller.View.CadSurface.RefreshDrawing();
                        };
                    });
                taskWrapper.GenericTask.ContinueWith(task =>
                {
                    if (task.IsCanceled || task.IsFaulted) return;
                    complete = true;

                    Controller.View.Invoke(new Action(() =>
                    {
                        progressGroup.Hide2D = true;
                        resultGroup.Hide2D = false;
                        resultGroup.Clear();
                        // Uses the `startParam` captured when this method was called, not the
                        // instance field, so `Update` doesn't affect graphics built here.
                        var result = (tTaskWrapper).Task.Result.Invoke(startParam);
                        resultGroup.Add(result);
                        Controller.View.CadSurface.RefreshDrawing();
                    }));
                });
            };

            return progressGraphic;
        }

        private esgGraphic Result1(Func<TParam, TResult> result)
        {
            return result(startParam);
        }
    }
}
