// Stand-in for Selnevel.ManagementConsole.Plugin.Common.Srvc.SrvcInvalidParametertException of the console (host):
// an argument that a service call cannot accept.
using System;
using System.Runtime.Serialization;

namespace Selnevel.ManagementConsole.Plugin.Common.Srvc
{
    [Serializable]
    public partial class SrvcInvalidParametertException : SrvcException
    {
        public SrvcInvalidParametertException(string message)
            : base(message)
        {
        }

        public SrvcInvalidParametertException(uint moduleID, uint extendedCode, string message)
            : base(moduleID, extendedCode, message)
        {
        }

        public SrvcInvalidParametertException(uint moduleID, uint extendedCode, string message, Exception inner)
            : base(moduleID, extendedCode, message, inner)
        {
        }

        protected SrvcInvalidParametertException(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
        }
    }
}
