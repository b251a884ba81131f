using System;

namespace CodeSteps
{
    // Input pins are methods, output pins are events.

    public class Loader
    {
        public void Load() { Loaded(3); }

        public event Action<int> Loaded;
    }

    public class Validator
    {
        public void Check(int count)
        {
            State(count > 0 ? "Valid" : "Invalid");
            Checked(count);
        }

        public event Action<string> State;

        public event Action<int> Checked;
    }

    public class Printer
    {
        public void Print(int count) { Printed(); }

        public event Action Printed;
    }

    public class Logger
    {
        public void Configure(object value) { }

        public void Initialize(object value) { }

        public void Log(string text) { Logged(text); }

        public static event Action<string> Logged;
    }

    public static class Counter
    {
        public static void Reset(int count) { }

        public static int Next(int count) { return count + 1; }
    }
}
