// Stand-in for Selnevel.ManagementConsole.Plugin.Common.SrvcData.AttrDataList of the console (host):
// a device's list of attributes, looked up by attribute id.
using System;
using System.Collections.Generic;

namespace Selnevel.ManagementConsole.Plugin.Common.SrvcData
{
    [Serializable]
    public partial class AttrDataList
    {
        private List<AttrData> m_attrList = new List<AttrData>();

        /// <summary>The attributes (the reference is shared when assigned).</summary>
        public List<AttrData> AttrList
        {
            get { return m_attrList; }
            set { m_attrList = value; }
        }

        /// <summary>The attribute with the id, or null when the device has none.</summary>
        public AttrData GetAttrData(uint i_attrId)
        {
            if (m_attrList == null)
            {
                return null;
            }
            return m_attrList.Find(a => a != null && a.AttrId == i_attrId);
        }
    }
}
