/*
 * Turns a call carrying one, two or three typed values into a bare trigger: each input pin drops
 * its arguments and raises a parameterless output event.
 */
using System;

namespace DALVIZO.AppDesigner.Core.Patterns
{
    public class ConvertToTrigger<T>
    {
        public void DefaultInputPin(T arg)
        {
            DefaultOutputPin();
        }

        public event Action DefaultOutputPin;
    }
    
    public class ConvertToTrigger<S,T>
    {
        public void DefaultInputPin(S arg1, T arg2)
        {
            DefaultOutputPin();
        }

        public event Action DefaultOutputPin;
    }

    public class ConvertToTrigger<R,S,T>
    {
        public void DefaultInputPin(R arg1, S arg2, T arg3)
        {
            DefaultOutputPin();
        }

        public event Action DefaultOutputPin;
    }
}
