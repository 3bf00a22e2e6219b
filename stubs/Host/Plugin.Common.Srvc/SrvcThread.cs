// Stand-in for Selnevel.ManagementConsole.Plugin.Common.Srvc.SrvcThread of the console (host):
// a named thread with a message queue. Post hands (id, parameters) to the thread's message procedure;
// ChangeContext runs a callback on the thread instead; Destroy ends the loop after the queued messages.
using System;
using System.Collections.Generic;
using System.Threading;

namespace Selnevel.ManagementConsole.Plugin.Common.Srvc
{
    public partial class SrvcThread : IDisposable
    {
        public delegate void SrvcThreadMessageProc(uint i_id, object[] i_objs);

        public delegate void SrvcThreadContextCb(object i_param);

        private readonly string m_name;
        private readonly SrvcThreadMessageProc m_proc;
        private readonly Queue<Action> m_queue = new Queue<Action>();
        private Thread m_thread;
        private bool m_end;

        public SrvcThread(string i_name, SrvcThreadMessageProc i_proc)
        {
            if (i_proc == null) throw new ArgumentNullException("i_proc");
            m_name = i_name;
            m_proc = i_proc;
        }

        public void Create()
        {
            lock (m_queue)
            {
                if (m_thread != null) return;
                m_end = false;
                m_thread = new Thread(Loop);
                m_thread.Name = m_name;
                m_thread.IsBackground = true;
                m_thread.Start();
            }
        }

        public void Post(uint i_id, object[] i_objs)
        {
            Enqueue(delegate { m_proc(i_id, i_objs); });
        }

        public static void ChangeContext(SrvcThread i_thread, SrvcThreadContextCb i_cb, object i_param)
        {
            if (i_thread == null) throw new SrvcBadValueException("The thread is null.");
            if (i_cb == null) throw new SrvcBadValueException("The callback is null.");
            i_thread.Enqueue(delegate { i_cb(i_param); });
        }

        /// <summary>Ends the loop once the messages already posted have run.</summary>
        public void Destroy()
        {
            Thread thread;
            lock (m_queue)
            {
                m_end = true;
                Monitor.PulseAll(m_queue);
                thread = m_thread;
                m_thread = null;
            }
            if (thread != null && thread != Thread.CurrentThread) thread.Join();
        }

        public void Dispose()
        {
            Destroy();
        }

        private void Enqueue(Action i_action)
        {
            lock (m_queue)
            {
                if (m_thread == null || m_end) throw new SrvcBadValueException("The thread " + m_name + " is not running.");
                m_queue.Enqueue(i_action);
                Monitor.PulseAll(m_queue);
            }
        }

        private void Loop()
        {
            while (true)
            {
                Action action;
                lock (m_queue)
                {
                    while (m_queue.Count == 0 && !m_end) Monitor.Wait(m_queue);
                    if (m_queue.Count == 0) return;
                    action = m_queue.Dequeue();
                }
                try
                {
                    action();
                }
                catch (Exception ex)
                {
                    SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Error, SrvcTrace.ErrorString(ex));
                }
            }
        }
    }
}
