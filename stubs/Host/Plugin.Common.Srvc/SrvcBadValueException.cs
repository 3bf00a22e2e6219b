// Stand-in for Selnevel.ManagementConsole.Plugin.Common.Srvc.SrvcBadValueException of the console (host):
// a value read or computed that is out of its allowed range.
using System;
using System.Runtime.Serialization;

namespace Selnevel.ManagementConsole.Plugin.Common.Srvc
{
    [Serializable]
    public partial class SrvcBadValueException : SrvcException
    {
        public SrvcBadValueException(string message)
            : base(message)
        {
        }

        public SrvcBadValueException(string message, Exception inner)
            : base(message, inner)
        {
        }

        public SrvcBadValueException(uint moduleID, uint extendedCode, string message)
            : base(moduleID, extendedCode, message)
        {
        }

        public SrvcBadValueException(uint moduleID, uint extendedCode, string message, Exception inner)
            : base(moduleID, extendedCode, message, inner)
        {
        }

        protected SrvcBadValueException(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
        }
    }
}
