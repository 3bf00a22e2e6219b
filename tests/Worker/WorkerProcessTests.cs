using System;
using System.Diagnostics;
using System.IO;
using Xunit;

namespace Valrotro.Dam.Tests.Worker
{
    /// <summary>ValrotroDam.exe (080) as the README starts it: one instance, Stub on remoting, temp folder cleared, shut down through the Stub.</summary>
    public class WorkerProcessTests
    {
        [Fact]
        public void Worker_ClearsTempFolder_RunsOnce_AndStopsThroughStub()
        {
            string tmp = Path.Combine(Path.GetTempPath(), "dam-worker-" + Guid.NewGuid().ToString("N"));
            string left = Path.Combine(tmp, Worker.TEMP_FOLDER, "left-over.tmp");
            Directory.CreateDirectory(Path.GetDirectoryName(left));
            File.WriteAllText(left, "from an earlier run");

            Assert.True(Worker.WaitFree(60), "another worker holds the remoting port");
            Process first = null;
            Process second = null;
            try
            {
                first = Worker.Start(tmp);
                Assert.True(Worker.WaitListening(60), "the worker did not register its Stub");
                // The temp folder is cleared right after the Stub is registered.
                for (int i = 0; i < 100 && Directory.Exists(Path.GetDirectoryName(left)); i++) System.Threading.Thread.Sleep(100);
                Assert.False(Directory.Exists(Path.GetDirectoryName(left)), "the temp folder was not cleared");

                // A second start finds the Stub's endpoint taken and exits; the first keeps running.
                second = Worker.Start(tmp);
                Assert.True(second.WaitForExit(60000), "a second worker kept running");
                Assert.False(first.HasExited);

                // The worker may end before its answer is sent, which the caller sees as a broken connection (as 072 does).
                try { Worker.WithStub(stub => stub.Shutdown(false)); } catch (System.Net.WebException) { }
                Assert.True(first.WaitForExit(30000), "the worker did not stop after Shutdown");
            }
            finally
            {
                Worker.Stop(second);
                Worker.Stop(first);
                Directory.Delete(tmp, true);
            }
        }
    }
}
