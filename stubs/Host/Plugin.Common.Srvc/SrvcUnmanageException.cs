// Stand-in for Selnevel.ManagementConsole.Plugin.Common.Srvc.SrvcUnmanageException of the console (host):
// a failure reported by unmanaged (native) code.
using System;
using System.Runtime.Serialization;

namespace Selnevel.ManagementConsole.Plugin.Common.Srvc
{
    [Serializable]
    public partial class SrvcUnmanageException : SrvcException
    {
        public SrvcUnmanageException(uint moduleID, uint extendedCode, string message)
            : base(moduleID, extendedCode, message)
        {
        }

        protected SrvcUnmanageException(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
        }
    }
}
