// Stand-in for Selnevel.ManagementConsole.Plugin.Common.Srvc.SrvcDataBaseException of the console (host):
// a database (SQL) failure, raised by the data-access layers.
using System;
using System.Runtime.Serialization;

namespace Selnevel.ManagementConsole.Plugin.Common.Srvc
{
    [Serializable]
    public partial class SrvcDataBaseException : SrvcException
    {
        public SrvcDataBaseException(string message)
            : base(message)
        {
        }

        public SrvcDataBaseException(string message, Exception inner)
            : base(message, inner)
        {
        }

        public SrvcDataBaseException(uint moduleID, uint extendedCode, string message)
            : base(moduleID, extendedCode, message)
        {
        }

        public SrvcDataBaseException(uint moduleID, uint extendedCode, string message, Exception inner)
            : base(moduleID, extendedCode, message, inner)
        {
        }

        protected SrvcDataBaseException(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
        }
    }
}
