/*
 * Drives the process-wide CommandQueue.Instance with Blocking commands that stay running until the
 * test releases them, so the test decides how many commands occupy running slots. Commands record
 * their start in a list that is shared within each test, guarded by its lock and Monitor pulses.
 * WaitStarted waits for a start count, and Snapshot copies the list after a pause. Because the
 * queue is a singleton, every test releases all its commands in finally so that no slot stays busy
 * for the next test.
 */
using System.Collections.Generic;
using System.Threading;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.WorkerProcess.CommandQueue;
using Xunit;

namespace Valrotro.Dam.Tests.Worker
{
    /// <summary>Order, priority and caps of the worker's command queue (071): the device commands run through it.</summary>
    public class CommandQueueTests
    {
        /// <summary>A command that records when it starts and then waits until it is released.</summary>
        private sealed class Blocking : ICommand
        {
            /// <summary>
            /// This event is created unset, so Execute blocks on it until Release sets it.
            /// </summary>
            private readonly ManualResetEvent m_release = new ManualResetEvent(false);
            private readonly List<string> m_started;
            private readonly string m_name;

            public Blocking(string i_name, int i_priority, bool i_sessionLimit, List<string> i_started)
            {
                m_name = i_name;
                Priority = i_priority;
                SessionLimit = i_sessionLimit;
                m_started = i_started;
            }

            public int Priority { get; private set; }

            public bool SessionLimit { get; private set; }

            public void Execute()
            {
                // PulseAll under the same lock wakes any WaitStarted that is waiting for the count
                // to grow.
                lock (m_started)
                {
                    m_started.Add(m_name);
                    Monitor.PulseAll(m_started);
                }
                m_release.WaitOne();
            }

            /// <summary>
            /// Unblocks Execute and then removes the command from the queue, which the tests rely
            /// on to free a running slot before the next ExecuteQueue.
            /// </summary>
            public void Release()
            {
                m_release.Set();
                CommandQueue.Instance.Dequeue(this);
            }
        }

        static CommandQueueTests()
        {
            // The blocking commands hold pool threads; let the pool start them without delay.
            int worker, io;
            ThreadPool.GetMinThreads(out worker, out io);
            ThreadPool.SetMinThreads(System.Math.Max(worker, 32), io);
        }

        private static void WaitStarted(List<string> i_started, int i_count)
        {
            lock (i_started)
            {
                while (i_started.Count < i_count)
                {
                    // Monitor.Wait gives up the lock while waiting. A wait of 10 s with no pulse
                    // fails the test.
                    Assert.True(Monitor.Wait(i_started, 10000), "commands did not start");
                }
            }
        }

        private static List<string> Snapshot(List<string> i_started)
        {
            // The pause lets commands that should not start have time to show up, so a count that
            // has not changed means nothing started.
            Thread.Sleep(300);
            lock (i_started) { return new List<string>(i_started); }
        }

        [Fact]
        public void FullQueue_StartsOnlyExtraAndHighestPastTheCap_ThenHigherPriorityFirst()
        {
            List<string> started = new List<string>();
            List<Blocking> all = new List<Blocking>();
            CommandQueue queue = CommandQueue.Instance;
            try
            {
                // Ten normal commands fill the default cap of ten running commands.
                for (int i = 0; i < 10; i++)
                {
                    Blocking filler = new Blocking("fill" + i, (int)CommandPriority.Normal, false, started);
                    all.Add(filler);
                    queue.Enqueue(filler);
                }
                queue.ExecuteQueue();
                WaitStarted(started, 10);

                // These four are queued after the ten fillers, in rising priority order. Their
                // start order therefore comes from priority, not from queue order.
                Blocking normal = new Blocking("normal", (int)CommandPriority.Low, false, started);
                Blocking slightly = new Blocking("slightly", (int)CommandPriority.SlightlyHigh, false, started);
                Blocking highest = new Blocking("highest", (int)CommandPriority.Highest, false, started);
                Blocking extra = new Blocking("extra", (int)CommandPriority.Extra, false, started);
                all.AddRange(new[] { normal, slightly, highest, extra });
                foreach (Blocking b in new[] { normal, slightly, highest, extra }) queue.Enqueue(b);

                // At the cap only a 500 or 400 command starts, one per call, extra first.
                queue.ExecuteQueue();
                WaitStarted(started, 11);
                Assert.Equal("extra", Snapshot(started)[10]);

                // Past the cap (11 running) nothing starts any more.
                queue.ExecuteQueue();
                Assert.Equal(11, Snapshot(started).Count);

                // One free slot at a time: the pending commands start by priority, highest first.
                all[0].Release();
                all[1].Release();
                queue.ExecuteQueue();
                WaitStarted(started, 12);
                all[2].Release();
                queue.ExecuteQueue();
                WaitStarted(started, 13);
                all[3].Release();
                queue.ExecuteQueue();
                WaitStarted(started, 14);
                Assert.Equal(new[] { "highest", "slightly", "normal" }, Snapshot(started).GetRange(11, 3).ToArray());
            }
            finally
            {
                // This runs even on failure and also releases commands that were already released,
                // so no thread stays blocked.
                foreach (Blocking b in all) b.Release();
            }
        }

        [Fact]
        public void SessionLimitedCommands_RunOneAtATime_OthersPassThem()
        {
            List<string> started = new List<string>();
            CommandQueue queue = CommandQueue.Instance;
            // Two session-limited commands and one free one, all at priority 0, so only the
            // session limit decides which start.
            Blocking first = new Blocking("session1", 0, true, started);
            Blocking second = new Blocking("session2", 0, true, started);
            Blocking free = new Blocking("free", 0, false, started);
            try
            {
                queue.Enqueue(first);
                queue.Enqueue(second);
                queue.Enqueue(free);
                queue.ExecuteQueue();
                // Only two start: session1, and free, which passes session2 even though it was
                // queued after it. Releasing session1 is what lets session2 start.
                WaitStarted(started, 2);
                List<string> first2 = Snapshot(started);
                first2.Sort();
                Assert.Equal(new[] { "free", "session1" }, first2.ToArray());

                first.Release();
                queue.ExecuteQueue();
                WaitStarted(started, 3);
                Assert.Equal("session2", Snapshot(started)[2]);
            }
            finally
            {
                first.Release();
                second.Release();
                free.Release();
            }
        }
    }
}
