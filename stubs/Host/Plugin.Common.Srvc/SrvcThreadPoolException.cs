// Stand-in for Selnevel.ManagementConsole.Plugin.Common.Srvc.SrvcThreadPoolException of the console (host):
// work could not be handed to the thread pool; Tempobject carries the item that was not queued.
using System;
using System.Runtime.Serialization;

namespace Selnevel.ManagementConsole.Plugin.Common.Srvc
{
    [Serializable]
    public partial class SrvcThreadPoolException : SrvcException
    {
        [NonSerialized]
        private object m_tempobject;

        public SrvcThreadPoolException(uint moduleID, uint extendedCode, string message, object i_tempobject)
            : base(moduleID, extendedCode, message)
        {
            m_tempobject = i_tempobject;
        }

        protected SrvcThreadPoolException(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
        }

        public object Tempobject
        {
            get { return m_tempobject; }
        }
    }
}
