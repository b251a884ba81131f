/*
 * Provides input pins for zero to three values that accept and discard them, giving a chain of
 * pins a place to end with no output.
 */
namespace DALVIZO.AppDesigner.Core.Patterns
{
    public class Terminator
    {
        public void DefaultInputPin()
        { }
    }
    
    public class Terminator<T>
    {
        public void DefaultInputPin(T value)
        { }
    }
    
    public class Terminator<S,T>
    {
        public void DefaultInputPin(S value1, T value2)
        { }
    }
    
    public class Terminator<R,S,T>
    {
        public void DefaultInputPin(R value1, S value2, T value3)
        { }
    }
}
