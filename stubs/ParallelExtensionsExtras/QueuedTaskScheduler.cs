// Stand-in for QueuedTaskScheduler of the ParallelExtensionsExtras sample library, written from its one
// use in MiraRa Utilities/TaskWrapper.cs: a TaskScheduler that runs queued tasks in order on a fixed set
// of its own threads, with the name, foreground flag and priority given.
using System.Collections.Concurrent;
using System.Collections.Generic;

namespace System.Threading.Tasks.Schedulers
{
    public sealed class QueuedTaskScheduler : TaskScheduler
    {
        readonly BlockingCollection<Task> queue = new BlockingCollection<Task>();
        readonly Thread[] threads;

        /// <summary>The scheduler that owns the current thread, if any.</summary>
        [ThreadStatic]
        static QueuedTaskScheduler currentScheduler;

        /// <param name="threadCount">Number of threads that run the tasks.</param>
        /// <param name="threadName">Name given to the threads; none when empty.</param>
        /// <param name="useForegroundThreads">True keeps the process alive while a thread runs.</param>
        /// <param name="threadPriority">Priority of the threads.</param>
        public QueuedTaskScheduler(int threadCount, string threadName, bool useForegroundThreads, ThreadPriority threadPriority)
        {
            if (threadCount < 1)
                throw new ArgumentOutOfRangeException(nameof(threadCount));
            threads = new Thread[threadCount];
            for (int i = 0; i < threadCount; i++)
            {
                threads[i] = new Thread(ThreadLoop)
                {
                    Priority = threadPriority,
                    IsBackground = !useForegroundThreads,
                };
                if (!string.IsNullOrEmpty(threadName))
                    threads[i].Name = threadName + " (" + i + ")";
                threads[i].Start();
            }
        }

        void ThreadLoop()
        {
            currentScheduler = this;
            foreach (var task in queue.GetConsumingEnumerable())
                TryExecuteTask(task);
        }

        public override int MaximumConcurrencyLevel => threads.Length;

        protected override void QueueTask(Task task)
        {
            queue.Add(task);
        }

        /// <summary>
        /// A task waited on from one of this scheduler's own threads runs there at once, so a task
        /// that waits for another queued task does not hold a thread the other one needs.
        /// </summary>
        protected override bool TryExecuteTaskInline(Task task, bool taskWasPreviouslyQueued)
        {
            return currentScheduler == this && TryExecuteTask(task);
        }

        protected override IEnumerable<Task> GetScheduledTasks() => queue.ToArray();
    }
}
