// Stand-in for Selnevel.ManagementConsole.Plugin.Common.Srvc.SrvcObjectDisposedException of the console (host):
// a call reached an object (module) that is already disposed (module id, API code, module name).
using System;
using System.Runtime.Serialization;

namespace Selnevel.ManagementConsole.Plugin.Common.Srvc
{
    [Serializable]
    public partial class SrvcObjectDisposedException : SrvcException
    {
        public SrvcObjectDisposedException(uint moduleID, uint extendedCode, string message)
            : base(moduleID, extendedCode, message)
        {
        }

        public SrvcObjectDisposedException(uint moduleID, uint extendedCode, string message, Exception inner)
            : base(moduleID, extendedCode, message, inner)
        {
        }

        protected SrvcObjectDisposedException(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
        }
    }
}
