// Stand-in for Selnevel.ManagementConsole.Plugin.Common.Srvc.SrvcModuleNotFoundException of the console (host):
// a module (assembly/type) loaded by name that cannot be found.
using System;
using System.Runtime.Serialization;

namespace Selnevel.ManagementConsole.Plugin.Common.Srvc
{
    [Serializable]
    public partial class SrvcModuleNotFoundException : SrvcException
    {
        public SrvcModuleNotFoundException(uint moduleID, uint extendedCode, string message, Exception inner)
            : base(moduleID, extendedCode, message, inner)
        {
        }

        protected SrvcModuleNotFoundException(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
        }
    }
}
