/*
 * Hands a call off to a task so the caller returns at once, and raises the output event with the
 * same arguments from inside that task. The base class picks the task factory once per object from
 * the lock option: either a factory bound to a private LimitedConcurrencyLevelTaskScheduler
 * constructed with 1, or a default factory. The input pins do not wait on or keep the task they
 * start.
 */
using System;
using System.Threading.Tasks;

namespace DALVIZO.AppDesigner.Core.Patterns
{
    public enum TaskLockOptions
    {
        /// <summary>
        /// Tasks of one instance share that instance's scheduler, and separate instances each get
        /// their own.
        /// </summary>
        QueueSingleTask,
        /// <summary>
        /// Tasks go to a TaskFactory with no explicit scheduler, which uses TaskScheduler.Current
        /// when each task is started.
        /// </summary>
        UnlockedTask
    }
    
    public abstract class TaskAsynchronizerCommon
    {
        public TaskLockOptions TaskLockOption { get; private set; }
        /// <summary>
        /// Public, so other code can queue its own work on the same factory and, for
        /// QueueSingleTask, on the same scheduler.
        /// </summary>
        public TaskFactory CustomTaskFactory { get; private set; }

        /// <summary>
        /// Set only for QueueSingleTask and stays null for UnlockedTask.
        /// </summary>
        private readonly LimitedConcurrencyLevelTaskScheduler _LimitedTaskScheduler;

        protected TaskAsynchronizerCommon(TaskLockOptions taskOption)
        {
            TaskLockOption = taskOption;

            switch (TaskLockOption)
            {
                case TaskLockOptions.QueueSingleTask:
                    _LimitedTaskScheduler = new LimitedConcurrencyLevelTaskScheduler(1);
                    CustomTaskFactory = new TaskFactory(_LimitedTaskScheduler);
                    break;
                case TaskLockOptions.UnlockedTask:
                    CustomTaskFactory = new TaskFactory();
                    break;
                // Reached only for a value cast to the enum that names no member.
                default:
                    throw new ArgumentOutOfRangeException("taskOption",
                        string.Format("Task lock option '{0}' is not possible!", TaskLockOption));
            }

        }
    }
    
    public class TaskAsynchronizer : TaskAsynchronizerCommon
    {
        public TaskAsynchronizer(TaskLockOptions taskOption) : base(taskOption)
        { }

        public void DefaultInputPin()
        {
            // Both cases make the same call; which scheduler runs it was fixed in the constructor.
            switch (TaskLockOption)
            {
                case TaskLockOptions.QueueSingleTask:
                    // The returned task is dropped, so an exception from a handler stays inside
                    // that task and never reaches the caller.
                    CustomTaskFactory.StartNew(() => DefaultOutputPin());
                    break;
                case TaskLockOptions.UnlockedTask:
                    CustomTaskFactory.StartNew(() => DefaultOutputPin());
                    break;
                // Not reached for defined enum values, since the constructor has already rejected
                // any other value.
                default:
                    throw new ArgumentOutOfRangeException(string.Format("TaskAsynchronizer does not support task option '{0}'", TaskLockOption));
            }
        }

        public event Action DefaultOutputPin;
    }
    
    public class TaskAsynchronizer<T> : TaskAsynchronizerCommon
    {
        public TaskAsynchronizer(TaskLockOptions taskOption) : base(taskOption)
        { }

        public void DefaultInputPin(T value)
        {
            switch (TaskLockOption)
            {
                case TaskLockOptions.QueueSingleTask:
                    // The value is captured at call time and passed unchanged when the task
                    // eventually runs.
                    CustomTaskFactory.StartNew(() => DefaultOutputPin(value));
                    break;
                case TaskLockOptions.UnlockedTask:
                    CustomTaskFactory.StartNew(() => DefaultOutputPin(value));
                    break;
                default:
                    throw new ArgumentOutOfRangeException(string.Format("TaskAsynchronizer does not support task option '{0}'", TaskLockOption));
            }
        }

        public event Action<T> DefaultOutputPin;
    }
    
    public class TaskAsynchronizer<S,T> : TaskAsynchronizerCommon
    {
        public TaskAsynchronizer(TaskLockOptions taskOption) : base(taskOption)
        { }

        public void DefaultInputPin(S value1, T value2)
        {
            switch (TaskLockOption)
            {
                case TaskLockOptions.QueueSingleTask:
                    CustomTaskFactory.StartNew(() => DefaultOutputPin(value1, value2));
                    break;
                case TaskLockOptions.UnlockedTask:
                    CustomTaskFactory.StartNew(() => DefaultOutputPin(value1, value2));
                    break;
                default:
                    throw new ArgumentOutOfRangeException(string.Format("TaskAsynchronizer does not support task option '{0}'", TaskLockOption));
            }
        }

        public event Action<S,T> DefaultOutputPin;
    }
    
    public class TaskAsynchronizer<R,S,T> : TaskAsynchronizerCommon
    {
        public TaskAsynchronizer(TaskLockOptions taskOption) : base(taskOption)
        { }

        public void DefaultInputPin(R value1, S value2, T value3)
        {
            switch (TaskLockOption)
            {
                case TaskLockOptions.QueueSingleTask:
                    CustomTaskFactory.StartNew(() => DefaultOutputPin(value1, value2, value3));
                    break;
                case TaskLockOptions.UnlockedTask:
                    CustomTaskFactory.StartNew(() => DefaultOutputPin(value1, value2, value3));
                    break;
                default:
                    throw new ArgumentOutOfRangeException(string.Format("TaskAsynchronizer does not support task option '{0}'", TaskLockOption));
            }
        }

        public event Action<R, S,T> DefaultOutputPin;
    }
}
