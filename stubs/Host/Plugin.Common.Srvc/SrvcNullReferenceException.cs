// Stand-in for Selnevel.ManagementConsole.Plugin.Common.Srvc.SrvcNullReferenceException of the console (host):
// a required object that is null.
using System;
using System.Runtime.Serialization;

namespace Selnevel.ManagementConsole.Plugin.Common.Srvc
{
    [Serializable]
    public partial class SrvcNullReferenceException : SrvcException
    {
        public SrvcNullReferenceException()
        {
        }

        public SrvcNullReferenceException(uint moduleID, uint extendedCode, string message)
            : base(moduleID, extendedCode, message)
        {
        }

        public SrvcNullReferenceException(uint moduleID, uint extendedCode, string message, Exception inner)
            : base(moduleID, extendedCode, message, inner)
        {
        }

        protected SrvcNullReferenceException(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
        }
    }
}
