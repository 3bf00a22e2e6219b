// Stand-in for Selnevel.ManagementConsole.Plugin.Common.Srvc.SrvcOutOfMemoryException of the console (host):
// memory exhaustion wrapped as a service exception.
using System;
using System.Runtime.Serialization;

namespace Selnevel.ManagementConsole.Plugin.Common.Srvc
{
    [Serializable]
    public partial class SrvcOutOfMemoryException : SrvcException
    {
        public SrvcOutOfMemoryException(string message, Exception inner)
            : base(message, inner)
        {
        }

        public SrvcOutOfMemoryException(uint moduleID, uint extendedCode, string message, Exception inner)
            : base(moduleID, extendedCode, message, inner)
        {
        }

        protected SrvcOutOfMemoryException(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
        }
    }
}
