// Stand-in for Selnevel.ManagementConsole.Framework.Task.ExecutedTask.Model.ExecutedTaskStatus of the console (host):
// the state of a task run. Each state has the one-letter code (ToChar) that the console stores and traces;
// two states are equal when their codes are.
using System;

namespace Selnevel.ManagementConsole.Framework.Task.ExecutedTask.Model
{
    [Serializable]
    public sealed partial class ExecutedTaskStatus
    {
        public static readonly ExecutedTaskStatus Waiting = new ExecutedTaskStatus('W');
        public static readonly ExecutedTaskStatus Executing = new ExecutedTaskStatus('X');
        public static readonly ExecutedTaskStatus Success = new ExecutedTaskStatus('S');
        public static readonly ExecutedTaskStatus Error = new ExecutedTaskStatus('E');
        public static readonly ExecutedTaskStatus Skipped = new ExecutedTaskStatus('K');
        public static readonly ExecutedTaskStatus Terminating = new ExecutedTaskStatus('G');
        public static readonly ExecutedTaskStatus Terminated = new ExecutedTaskStatus('T');

        private readonly char m_code;

        private ExecutedTaskStatus(char i_code)
        {
            m_code = i_code;
        }

        /// <summary>The state with this code.</summary>
        public static ExecutedTaskStatus FromChar(char i_code)
        {
            foreach (ExecutedTaskStatus status in new[] { Waiting, Executing, Success, Error, Skipped, Terminating, Terminated })
            {
                if (status.m_code == i_code) return status;
            }
            throw new ArgumentOutOfRangeException("i_code", i_code, "unknown task status.");
        }

        public char ToChar()
        {
            return m_code;
        }

        public override string ToString()
        {
            return m_code.ToString();
        }

        public override bool Equals(object obj)
        {
            ExecutedTaskStatus other = obj as ExecutedTaskStatus;
            return !ReferenceEquals(other, null) && other.m_code == m_code;
        }

        public override int GetHashCode()
        {
            return m_code.GetHashCode();
        }

        public static bool operator ==(ExecutedTaskStatus a, ExecutedTaskStatus b)
        {
            return ReferenceEquals(a, null) ? ReferenceEquals(b, null) : a.Equals(b);
        }

        public static bool operator !=(ExecutedTaskStatus a, ExecutedTaskStatus b)
        {
            return !(a == b);
        }
    }
}
