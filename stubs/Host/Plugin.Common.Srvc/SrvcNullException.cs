// Stand-in for Selnevel.ManagementConsole.Plugin.Common.Srvc.SrvcNullException of the console (host):
// a required value that is null.
using System;
using System.Runtime.Serialization;

namespace Selnevel.ManagementConsole.Plugin.Common.Srvc
{
    [Serializable]
    public partial class SrvcNullException : SrvcException
    {
        public SrvcNullException()
        {
        }

        public SrvcNullException(string message)
            : base(message)
        {
        }

        public SrvcNullException(string message, Exception inner)
            : base(message, inner)
        {
        }

        public SrvcNullException(uint moduleID, uint extendedCode, string message)
            : base(moduleID, extendedCode, message)
        {
        }

        public SrvcNullException(uint moduleID, uint extendedCode, string message, Exception inner)
            : base(moduleID, extendedCode, message, inner)
        {
        }

        protected SrvcNullException(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
        }
    }
}
