// Stand-in for Selnevel.ManagementConsole.Plugin.Common.Srvc.SrvcGeneralException of the console (host):
// any failure without a more specific kind (module id, API code, message, cause).
using System;
using System.Runtime.Serialization;

namespace Selnevel.ManagementConsole.Plugin.Common.Srvc
{
    [Serializable]
    public partial class SrvcGeneralException : SrvcException
    {
        public SrvcGeneralException()
        {
        }

        public SrvcGeneralException(string message)
            : base(message)
        {
        }

        public SrvcGeneralException(string message, Exception inner)
            : base(message, inner)
        {
        }

        public SrvcGeneralException(uint moduleID, uint extendedCode, string message)
            : base(moduleID, extendedCode, message)
        {
        }

        public SrvcGeneralException(uint moduleID, uint extendedCode, string message, Exception inner)
            : base(moduleID, extendedCode, message, inner)
        {
        }

        protected SrvcGeneralException(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
        }
    }
}
