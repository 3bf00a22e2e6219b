// Stand-in for Selnevel.ManagementConsole.Plugin.Common.SrvcData.AttrData of the console (host):
// one device attribute (attribute id and its value).
using System;

namespace Selnevel.ManagementConsole.Plugin.Common.SrvcData
{
    [Serializable]
    public partial class AttrData
    {
        /// <summary>Attribute id (see Srvc.Constraint AttributeId).</summary>
        public uint AttrId { get; set; }

        /// <summary>Attribute value.</summary>
        public object ValData { get; set; }
    }
}
