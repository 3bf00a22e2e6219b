// Stand-in for Selnevel.ManagementConsole.Plugin.Common.Srvc.SrvcTimer of the console (host): one-shot
// timers by id. SetTimer calls the callback once after the interval (milliseconds) on a pool thread and
// returns the timer's id (never 0); KillTimer stops a timer that has not fired yet and forgets it.
// A caller that wants a cycle sets the next timer from its callback, as the plug-in's callers do.
using System.Collections.Generic;
using System.Threading;

namespace Selnevel.ManagementConsole.Plugin.Common.Srvc
{
    public static partial class SrvcTimer
    {
        private static readonly object s_lock = new object();
        private static readonly Dictionary<int, Timer> s_timers = new Dictionary<int, Timer>();
        private static int s_lastId;

        public static int SetTimer(int i_interval, TimerCallback i_callback, object i_state)
        {
            lock (s_lock)
            {
                int id = ++s_lastId;
                if (id == 0)
                {
                    id = ++s_lastId;
                }
                Timer timer = new Timer(state =>
                {
                    lock (s_lock)
                    {
                        if (!s_timers.Remove(id))
                        {
                            return;
                        }
                    }
                    i_callback(state);
                }, i_state, Timeout.Infinite, Timeout.Infinite);
                s_timers[id] = timer;
                timer.Change(i_interval, Timeout.Infinite);
                return id;
            }
        }

        public static void KillTimer(int i_id)
        {
            Timer timer;
            lock (s_lock)
            {
                if (!s_timers.TryGetValue(i_id, out timer))
                {
                    return;
                }
                s_timers.Remove(i_id);
            }
            timer.Dispose();
        }
    }
}
