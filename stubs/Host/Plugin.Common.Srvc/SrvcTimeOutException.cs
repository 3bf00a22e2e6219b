// Stand-in for Selnevel.ManagementConsole.Plugin.Common.Srvc.SrvcTimeOutException of the console (host):
// an operation that did not finish in time.
using System;
using System.Runtime.Serialization;

namespace Selnevel.ManagementConsole.Plugin.Common.Srvc
{
    [Serializable]
    public partial class SrvcTimeOutException : SrvcException
    {
        public SrvcTimeOutException(uint moduleID, uint extendedCode, string message)
            : base(moduleID, extendedCode, message)
        {
        }

        public SrvcTimeOutException(uint moduleID, uint extendedCode, string message, Exception inner)
            : base(moduleID, extendedCode, message, inner)
        {
        }

        protected SrvcTimeOutException(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
        }
    }
}
