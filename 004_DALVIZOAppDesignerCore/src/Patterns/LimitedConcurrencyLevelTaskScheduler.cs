using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;

namespace DALVIZO.AppDesigner.Core.Patterns
{
    /// <summary>
    /// Runs at most maxDegreeOfParallelism tasks at once on the thread pool, taking queued tasks
    /// in the order they were queued. With 1 the tasks run one after another.
    /// </summary>
    public class LimitedConcurrencyLevelTaskScheduler : TaskScheduler
    {
        [ThreadStatic]
        private static bool _CurrentThreadIsProcessingItems;

        private readonly LinkedList<Task> _Tasks = new LinkedList<Task>();

        private readonly int _MaxDegreeOfParallelism;

        private int _DelegatesQueuedOrRunning = 0;

        public LimitedConcurrencyLevelTaskScheduler(int maxDegreeOfParallelism)
        {
            if (maxDegreeOfParallelism < 1)
                throw new ArgumentOutOfRangeException("maxDegreeOfParallelism");

            _MaxDegreeOfParallelism = maxDegreeOfParallelism;
        }

        public sealed override int MaximumConcurrencyLevel
        {
            get { return _MaxDegreeOfParallelism; }
        }

        protected sealed override void QueueTask(Task task)
        {
            lock (_Tasks)
            {
                _Tasks.AddLast(task);

                if (_DelegatesQueuedOrRunning < _MaxDegreeOfParallelism)
                {
                    ++_DelegatesQueuedOrRunning;
                    ThreadPool.UnsafeQueueUserWorkItem(_ => ProcessQueuedTasks(), null);
                }
            }
        }

        /// <summary>
        /// Each worker takes the first queued task until the queue is empty, then gives its slot back.
        /// </summary>
        private void ProcessQueuedTasks()
        {
            _CurrentThreadIsProcessingItems = true;
            try
            {
                while (true)
                {
                    Task item;
                    lock (_Tasks)
                    {
                        if (_Tasks.Count == 0)
                        {
                            --_DelegatesQueuedOrRunning;
                            break;
                        }

                        item = _Tasks.First.Value;
                        _Tasks.RemoveFirst();
                    }

                    TryExecuteTask(item);
                }
            }
            finally
            {
                _CurrentThreadIsProcessingItems = false;
            }
        }

        /// <summary>
        /// A task runs inline only on a worker of this scheduler, and only when it is not queued
        /// ahead of others, so the order of the queue holds.
        /// </summary>
        protected sealed override bool TryExecuteTaskInline(Task task, bool taskWasPreviouslyQueued)
        {
            if (!_CurrentThreadIsProcessingItems)
                return false;

            if (taskWasPreviouslyQueued && !TryDequeue(task))
                return false;

            return TryExecuteTask(task);
        }

        protected sealed override bool TryDequeue(Task task)
        {
            lock (_Tasks)
            {
                return _Tasks.Remove(task);
            }
        }

        protected sealed override IEnumerable<Task> GetScheduledTasks()
        {
            lock (_Tasks)
            {
                return new List<Task>(_Tasks);
            }
        }
    }
}
