/*
 * Holds a set of string and numeric settings as plain get/set properties over private fields, with
 * no validation, defaults or logic of its own.
 */
namespace Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.WorkerProcess.Communication
{
    /// <summary>
    /// Until a setter runs, each string setting is null and each numeric one is zero, so readers
    /// must handle unset values.
    /// </summary>
    public class CommunicationInfo
    {
        private string m_workerProcessPath;
        private string m_workerProcessParam;
        private string m_proxyURI;
        private uint m_proxyRemotingType;
        /// <summary>
        /// The uint fields cannot hold negative values, while the int fields accept any value,
        /// including negatives.
        /// </summary>
        private uint m_uRetryCount;
        private int mIntervalTime;
        private uint m_ExecRetryCount;
        private int m_execTaskSerialMax;
        private int m_requestQueueTimerInterval;

        public string WorkerProcessPath{
            get { return m_workerProcessPath; }
            set { m_workerProcessPath = value; }
        }

        public string WorkerProcessParam{
            get { return m_workerProcessParam; }
            set { m_workerProcessParam = value; }
        }

        public string ProxyURI{
            get { return m_proxyURI; }
            set { m_proxyURI = value; }
        }

        public uint ProxyRemotingType{
            get { return m_proxyRemotingType; }
            set { m_proxyRemotingType = value; }
        }

        public uint RetryCount{
            get { return m_uRetryCount; }
            set { m_uRetryCount = value; }
        }

        public int IntervalTime{
            get { return mIntervalTime; }
            set { mIntervalTime = value; }
        }

        public uint ExecRetryCount{
            get { return m_ExecRetryCount; }
            set { m_ExecRetryCount = value; }
        }

        public int ExecTaskSerialMax
        {
            get { return m_execTaskSerialMax; }
            set { m_execTaskSerialMax = value; }
        }

        /// <summary>
        /// Each setter stores its value as given and a later write replaces it, so any range
        /// checking falls to the code that reads these settings.
        /// </summary>
        public int RequestQueueTimerInterval
        {
            get { return m_requestQueueTimerInterval; }
            set { m_requestQueueTimerInterval = value; }
        }
    }
}
