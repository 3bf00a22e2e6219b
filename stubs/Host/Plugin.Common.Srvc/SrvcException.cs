// Stand-in for Selnevel.ManagementConsole.Plugin.Common.Srvc.SrvcException of the console (host):
// the base of every service exception. It carries the message, the inner exception and the detail
// code (module id | extended/API code | category) that callers read back and that survives serialisation.
using System;
using System.Runtime.Serialization;

namespace Selnevel.ManagementConsole.Plugin.Common.Srvc
{
    [Serializable]
    public partial class SrvcException : Exception, ISerializable
    {
        private uint m_detailCode;

        public SrvcException()
        {
        }

        public SrvcException(string message)
            : base(message)
        {
        }

        public SrvcException(string message, Exception inner)
            : base(message, inner)
        {
        }

        public SrvcException(uint moduleID, uint extendedCode, string message)
            : base(message)
        {
            m_detailCode = moduleID | extendedCode;
        }

        public SrvcException(uint moduleID, uint extendedCode, string message, Exception inner)
            : base(message, inner)
        {
            m_detailCode = moduleID | extendedCode;
        }

        protected SrvcException(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
            m_detailCode = info.GetUInt32("DetailCode");
        }

        /// <summary>Detail code: module id | extended code | category.</summary>
        public uint DetailCode
        {
            get { return m_detailCode; }
            set { m_detailCode = value; }
        }

        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            base.GetObjectData(info, context);
            info.AddValue("DetailCode", m_detailCode);
        }
    }
}
