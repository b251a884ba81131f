using System;
using System.Collections.Generic;
using System.Threading;
using DALVIZO.AppDesigner.Core.Datatypes;
using DALVIZO.AppDesigner.Core.Patterns;
using Xunit;

namespace DALVIZO.AppDesigner.Tests
{
    public class CoreTests
    {
        [Fact]
        public void TaskAsynchronizer_QueueSingleTask_RunsQueuedCallsOneAtATimeInOrder()
        {
            // QueueSingleTask queues the calls and runs them one at a time.
            var asynchronizer = new TaskAsynchronizer<int>(TaskLockOptions.QueueSingleTask);
            var order = new List<int>();
            // running counts the handlers active right now. maxRunning keeps the peak, so anything
            // above 1 means two calls overlapped.
            int running = 0, maxRunning = 0;
            var done = new CountdownEvent(20);
            asynchronizer.DefaultOutputPin += value =>
            {
                int now = Interlocked.Increment(ref running);
                maxRunning = Math.Max(maxRunning, now);
                // The sleep stretches each run, so an overlap of two calls would show in
                // maxRunning.
                Thread.Sleep(2);
                lock (order) order.Add(value);
                Interlocked.Decrement(ref running);
                done.Signal();
            };

            for (int index = 0; index < 20; index++)
                asynchronizer.DefaultInputPin(index);

            // False after 10 seconds fails the test instead of letting it hang when a call is
            // lost.
            Assert.True(done.Wait(TimeSpan.FromSeconds(10)));
            Assert.Equal(1, maxRunning);
            // 0 to 19 in order shows that queued calls keep the order they were sent in.
            Assert.Equal(Enumerable(20), order);
        }

        [Fact]
        public void TaskAsynchronizer_RefusesAnOptionThatIsNotDeclared()
        {
            // 7 is cast into the enum so that the constructor's own check of the declared values
            // is what throws.
            Assert.Throws<ArgumentOutOfRangeException>(() => new TaskAsynchronizer((TaskLockOptions)7));
        }

        [Fact]
        public void Synchronizer_SendsThroughTheConstructingThreadsContext_AndHandsExceptionsBack()
        {
            var context = new CountingContext();
            var previous = SynchronizationContext.Current;
            // Synchronizer takes the current context when it is built. The context is set only
            // around the constructor and restored in finally.
            SynchronizationContext.SetSynchronizationContext(context);
            Synchronizer<string> synchronizer;
            try { synchronizer = new Synchronizer<string>(); }
            finally { SynchronizationContext.SetSynchronizationContext(previous); }

            string received = null;
            synchronizer.DefaultOutputPin += value => received = value;
            synchronizer.DefaultInputPin("text");
            Assert.Equal("text", received);
            // One Send shows the call went through the captured context and was not invoked
            // directly.
            Assert.Equal(1, context.Sends);

            // Without a context the handler runs inline, and its exception reaches the caller.
            SynchronizationContext.SetSynchronizationContext(null);
            Synchronizer inline;
            try { inline = new Synchronizer(); }
            finally { SynchronizationContext.SetSynchronizationContext(previous); }
            inline.DefaultOutputPin += () => throw new InvalidOperationException("handler");
            Assert.Throws<InvalidOperationException>(() => inline.DefaultInputPin());
        }

        [Fact]
        public void Switch_DispatchesTheStoredValue_AndRefusesUnsetOrUnknownValues()
        {
            // Both instances use the key "CoreTestsSwitch" and so share one entry in the static
            // SwitchTableCache. Any other test using this key would share its state.
            var first = new TestSwitch("CoreTestsSwitch", "Valid", "Invalid");
            var second = new TestSwitch("CoreTestsSwitch", "Other");

            // The value is not set yet: no switch runs.
            Assert.Throws<ArgumentNullException>(() => first.DoSwitchInputPin(1));
            // The table keeps the first instance's values. "Other", given to the second
            // constructor, is refused.
            Assert.Throws<ArgumentOutOfRangeException>(() => first.SetSwitchValueInputPin("Other"));
            // A null value is refused as out of range, not as a null argument.
            Assert.Throws<ArgumentOutOfRangeException>(() => first.SetSwitchValueInputPin(null));

            string raised = null;
            first.SwitchValueOutputPin += value => raised = value;
            first.SetSwitchValueInputPin("Invalid");
            Assert.Equal("Invalid", raised);
            // The value is kept in the shared table, not in the instance.
            Assert.Equal("Invalid", SwitchTableCache.SwitchTables["CoreTestsSwitch"].CurrentValue);

            // The second instance shares the first one's table and values.
            second.DoSwitchInputPin(5);
            // DoSwitch gets the stored value and the sent number: "Invalid" and 5 give
            // "Invalid:5".
            Assert.Equal("Invalid:5", second.Result);
        }

        [Fact]
        public void ConvertToTrigger_DropsTheArgument_AndTerminatorEndsAFlow()
        {
            var converter = new ConvertToTrigger<string, int>();
            var terminator = new Terminator();
            int triggers = 0;
            converter.DefaultOutputPin += () => triggers++;
            converter.DefaultOutputPin += terminator.DefaultInputPin;

            // The string and the 3 are both dropped; only one trigger without arguments is raised.
            converter.DefaultInputPin("dropped", 3);
            Assert.Equal(1, triggers);

            // With no handler attached, the trigger throws.
            Assert.Throws<NullReferenceException>(() => new ConvertToTrigger<int>().DefaultInputPin(1));
        }

        /// <summary>
        /// Gives 0 to count-1; with 20 this is the order the inputs were sent in.
        /// </summary>
        private static List<int> Enumerable(int count)
        {
            var values = new List<int>();
            for (int index = 0; index < count; index++) values.Add(index);
            return values;
        }

        private class TestSwitch : Switch<int>
        {
            public string Result;

            public TestSwitch(string key, params string[] values) : base(key, values) { }

            protected override void DoSwitch(string switchValue, int sendValue1)
            {
                Result = switchValue + ":" + sendValue1;
            }
        }

        /// <summary>
        /// Counts Send calls and runs the callback inline, so the test stays on one thread.
        /// </summary>
        private class CountingContext : SynchronizationContext
        {
            public int Sends;

            public override void Send(SendOrPostCallback d, object state)
            {
                Sends++;
                d(state);
            }
        }
    }
}
