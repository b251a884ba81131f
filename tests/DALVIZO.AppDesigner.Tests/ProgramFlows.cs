using System;
using System.Threading;
using Xunit;

namespace DALVIZO.AppDesigner.Tests
{
    /// <summary>
    /// Runs one of the program's own flows as its parent flow runs it: BuildInstances, BuildFlows,
    /// TriggerIn, then waits for TriggerOut, which may come on a thread of the flow's own.
    /// </summary>
    internal static class ProgramFlows
    {
        internal static T Run<T>(T flow)
        {
            dynamic program = flow;
            var done = new ManualResetEventSlim();
            program.BuildInstances(null);
            program.BuildFlows();
            program.TriggerOut += new Action(done.Set);
            program.TriggerIn();
            Assert.True(done.Wait(TimeSpan.FromSeconds(30)));
            return flow;
        }
    }
}
