// Stand-in for Selnevel.ManagementConsole.Plugin.Common.Srvc.SrvcSecurityException of the console (host):
// a security (access rights, authentication) failure.
using System;
using System.Runtime.Serialization;

namespace Selnevel.ManagementConsole.Plugin.Common.Srvc
{
    [Serializable]
    public partial class SrvcSecurityException : SrvcException
    {
        public SrvcSecurityException(uint moduleID, uint extendedCode, string message, Exception inner)
            : base(moduleID, extendedCode, message, inner)
        {
        }

        protected SrvcSecurityException(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
        }
    }
}
