using System;
using System.Threading;
using Xunit;

namespace DALVIZO.AppDesigner.Tests
{
    /// <summary>
    /// Builds and runs the program's own flows as their parent flows do.
    /// </summary>
    internal static class ProgramFlows
    {
        internal static T Build<T>(T flow)
        {
            dynamic program = flow;
            program.BuildInstances(null);
            program.BuildFlows();
            return flow;
        }

        /// <summary>
        /// TriggerIn, then waits for TriggerOut, which may come on a thread of the flow's own.
        /// </summary>
        internal static T Run<T>(T flow)
        {
            dynamic program = Build(flow);
            var done = new ManualResetEventSlim();
            program.TriggerOut += new Action(done.Set);
            program.TriggerIn();
            Assert.True(done.Wait(TimeSpan.FromSeconds(30)));
            return flow;
        }
    }
}
