/*
 * Moves a call onto the synchronization context that was current when the object was built, such
 * as a UI thread, and raises the output event there with the same arguments. Send blocks the
 * caller until the handlers finish. The generic versions differ only in how many values they carry
 * through the closure.
 */
using System;
using System.Threading;

namespace DALVIZO.AppDesigner.Core.Patterns
{
    public class Synchronizer
    {
        private readonly SynchronizationContext synchronizationContext;

        public Synchronizer()
        {
            // Without a current context, the base SynchronizationContext is used, and its Send
            // runs the delegate directly on the calling thread.
            synchronizationContext = SynchronizationContext.Current ?? new SynchronizationContext();
        }

        public void DefaultInputPin()
        {
            synchronizationContext.Send((state) => DefaultOutputPin(), null);
        }

        public event Action DefaultOutputPin;
    }
    
    public class Synchronizer<T>
    {
        private readonly SynchronizationContext synchronizationContext;

        public Synchronizer()
        {
            synchronizationContext = SynchronizationContext.Current ?? new SynchronizationContext();
        }

        public void DefaultInputPin(T t)
        {
            // The value travels in the closure, so the state argument is left null.
            synchronizationContext.Send((state) => DefaultOutputPin(t), null);
        }

        public event Action<T> DefaultOutputPin;
    }
    
    public class Synchronizer<S,T>
    {
        private readonly SynchronizationContext synchronizationContext;

        public Synchronizer()
        {
            synchronizationContext = SynchronizationContext.Current ?? new SynchronizationContext();
        }

        public void DefaultInputPin(S s, T t)
        {
            synchronizationContext.Send((state) => DefaultOutputPin(s, t), null);
        }

        public event Action<S,T> DefaultOutputPin;
    }
    
    public class Synchronizer<R,S,T>
    {
        private readonly SynchronizationContext synchronizationContext;

        public Synchronizer()
        {
            synchronizationContext = SynchronizationContext.Current ?? new SynchronizationContext();
        }

        public void DefaultInputPin(R r, S s, T t)
        {
            synchronizationContext.Send((state) => DefaultOutputPin(r, s, t), null);
        }

        public event Action<R,S,T> DefaultOutputPin;
    }
}
