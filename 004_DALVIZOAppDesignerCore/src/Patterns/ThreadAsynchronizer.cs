/*
 * Starts a new thread for every input call and raises the output event on it with the call's
 * arguments, so handlers run off the caller's thread. The shared base keeps the most recent thread
 * and one lock object per instance. The lock option decides whether that thread is aborted first,
 * whether handler runs are serialized by the lock, or neither. The thread option decides whether
 * the new thread is a background one. The generic versions change only how many values are
 * captured into the thread's closure.
 */
using System;
using System.Threading;

namespace DALVIZO.AppDesigner.Core.Patterns
{
    public enum ThreadOptions
    {
        /// <summary>
        /// Background threads do not keep the process running once all foreground threads end.
        /// </summary>
        IsBackgroundThread,
        /// <summary>
        /// Leaves the thread in its default foreground state, so it keeps the process alive until
        /// it finishes.
        /// </summary>
        IsIndependantThread
    }
    
    public enum ThreadLockOptions
    {
        /// <summary>
        /// Aborts the last started thread before starting the next one; the handlers themselves are
        /// not locked.
        /// </summary>
        CancelPreviousThread,
        /// <summary>
        /// Every call gets its own thread, but handlers run one at a time under the instance's
        /// lock, in no fixed order.
        /// </summary>
        LockedThread,
        /// <summary>
        /// Handlers of separate calls may run at the same time.
        /// </summary>
        UnlockedThread
    }
    
    public abstract class ThreadAsynchronizerCommon
    {
        /// <summary>
        /// One lock per instance, so LockedThread serializes the handlers of this object only.
        /// </summary>
        protected object LockObject { get; private set; }

        /// <summary>
        /// Holds only the latest thread; earlier ones are no longer referenced here and cannot be
        /// aborted later.
        /// </summary>
        protected Thread ThreadInstance { get; set; }

        protected ThreadOptions ThreadOption { get; private set; }
        protected ThreadLockOptions ThreadLockOption { get; private set; }
        
        protected ThreadAsynchronizerCommon(ThreadOptions threadOption, ThreadLockOptions lockOption)
        {
            LockObject = new object();
            ThreadInstance = null;

            ThreadOption = threadOption;
            ThreadLockOption = lockOption;
        }

        protected void TryCancelPreviousThread()
        {
            // Does nothing on the first call, when no thread has been started yet, and does
            // nothing for the other two lock options.
            if (ThreadInstance != null && ThreadLockOption == ThreadLockOptions.CancelPreviousThread)
            {
                try
                {
                    ThreadInstance.Abort();
                }
                catch (ThreadAbortException)
                {
                    // ignored
                }
            }
        }
    }
    
    public class ThreadAsynchronizer : ThreadAsynchronizerCommon
    {
        public ThreadAsynchronizer(ThreadOptions threadOption, ThreadLockOptions lockOption) :base(threadOption, lockOption)
        { }

        public void DefaultInputPin()
        {
            TryCancelPreviousThread();

            // The stored thread is replaced only after the abort, so the next call targets this
            // thread.
            ThreadInstance = new Thread(Process);

            if (ThreadOption == ThreadOptions.IsBackgroundThread)
                ThreadInstance.IsBackground = true;

            ThreadInstance.Start();
        }

        private void Process()
        {
            // The option is checked again on the worker thread, and the lock is taken only here,
            // so starting a thread never waits on the lock.
            if (ThreadLockOption == ThreadLockOptions.UnlockedThread ||
                ThreadLockOption == ThreadLockOptions.CancelPreviousThread)
                DefaultOutputPin();
            else if (ThreadLockOption == ThreadLockOptions.LockedThread)
            {
                lock (LockObject)
                {
                    DefaultOutputPin();
                }
            }
        }

        public event Action DefaultOutputPin;
    }
    
    public class ThreadAsynchronizer<T> : ThreadAsynchronizerCommon
    {
        public ThreadAsynchronizer(ThreadOptions threadOption, ThreadLockOptions lockOption) : base(threadOption,
            lockOption)
        { }

        public void DefaultInputPin(T input)
        {
            TryCancelPreviousThread();

            // The argument is captured in the closure that becomes the thread's start method.
            ThreadInstance = new Thread(() => Process(input));

            if (ThreadOption == ThreadOptions.IsBackgroundThread)
                ThreadInstance.IsBackground = true;

            ThreadInstance.Start();
        }

        private void Process(T input)
        {
            if (ThreadLockOption == ThreadLockOptions.UnlockedThread ||
                ThreadLockOption == ThreadLockOptions.CancelPreviousThread)
                DefaultOutputPin(input);
            else if (ThreadLockOption == ThreadLockOptions.LockedThread)
            {
                lock (LockObject)
                {
                    DefaultOutputPin(input);
                }
            }
        }

        public event Action<T> DefaultOutputPin;
    }
    
    public class ThreadAsynchronizer<S,T> : ThreadAsynchronizerCommon
    {
        public ThreadAsynchronizer(ThreadOptions threadOption, ThreadLockOptions lockOption) : base(threadOption,
            lockOption)
        { }

        public void DefaultInputPin(S part1, T part2)
        {
            TryCancelPreviousThread();

            ThreadInstance = new Thread(() => Process(part1, part2));

            if (ThreadOption == ThreadOptions.IsBackgroundThread)
                ThreadInstance.IsBackground = true;

            ThreadInstance.Start();
        }

        private void Process(S part1, T part2)
        {
            if (ThreadLockOption == ThreadLockOptions.UnlockedThread ||
                ThreadLockOption == ThreadLockOptions.CancelPreviousThread)
                DefaultOutputPin(part1, part2);
            else if (ThreadLockOption == ThreadLockOptions.LockedThread)
            {
                lock (LockObject)
                {
                    DefaultOutputPin(part1, part2);
                }
            }
        }

        public event Action<S, T> DefaultOutputPin;
    }
    
    public class ThreadAsynchronizer<R,S,T> : ThreadAsynchronizerCommon
    {
        public ThreadAsynchronizer(ThreadOptions threadOption, ThreadLockOptions lockOption) : base(threadOption,
            lockOption)
        { }

        public void DefaultInputPin(R part1, S part2, T part3)
        {
            TryCancelPreviousThread();

            ThreadInstance = new Thread(() => Process(part1, part2, part3));

            if (ThreadOption == ThreadOptions.IsBackgroundThread)
                ThreadInstance.IsBackground = true;

            ThreadInstance.Start();
        }

        private void Process(R part1, S part2, T part3)
        {
            if (ThreadLockOption == ThreadLockOptions.UnlockedThread ||
                ThreadLockOption == ThreadLockOptions.CancelPreviousThread)
                DefaultOutputPin(part1, part2, part3);
            else if (ThreadLockOption == ThreadLockOptions.LockedThread)
            {
                lock (LockObject)
                {
                    DefaultOutputPin(part1, part2, part3);
                }
            }
        }

        public event Action<R,S,T> DefaultOutputPin;
    }
}
