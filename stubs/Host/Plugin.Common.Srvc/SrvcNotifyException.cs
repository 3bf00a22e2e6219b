// Stand-in for Selnevel.ManagementConsole.Plugin.Common.Srvc.SrvcNotifyException of the console (host):
// a failure while notifying another component.
using System;
using System.Runtime.Serialization;

namespace Selnevel.ManagementConsole.Plugin.Common.Srvc
{
    [Serializable]
    public partial class SrvcNotifyException : SrvcException
    {
        public SrvcNotifyException()
        {
        }

        public SrvcNotifyException(string message)
            : base(message)
        {
        }

        public SrvcNotifyException(string message, Exception inner)
            : base(message, inner)
        {
        }

        public SrvcNotifyException(uint moduleID, uint extendedCode, string message)
            : base(moduleID, extendedCode, message)
        {
        }

        public SrvcNotifyException(uint moduleID, uint extendedCode, string message, Exception inner)
            : base(moduleID, extendedCode, message, inner)
        {
        }

        protected SrvcNotifyException(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
        }
    }
}
