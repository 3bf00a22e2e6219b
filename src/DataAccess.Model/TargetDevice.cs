/*
 * Identifies one target device by device ID, parent group ID and CMCID, on top of BaseInfo, to
 * whose constructor it passes ClassId.Task. It has no trace call and no explicit field setup, so
 * all three IDs start at 0.
 */
using System;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DataAccess.Model.Type;

namespace Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DataAccess.Model
{
    /// <summary>
    /// ターゲット機器クラス
    /// </summary>
    [Serializable]
    public class TargetDevice : BaseInfo
    {

        /// <summary>
        /// 機器ID
        /// </summary>
        private long m_DeviceId;
        /// <summary>
        /// 親グループID
        /// </summary>
        private int m_ParentGroupId;
        /// <summary>
        /// CMCID
        /// </summary>
        private long m_CmcId;

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public TargetDevice()
            : base(ClassId.Task)
        {
        }

        /// <summary>
        /// 機器ID
        /// </summary>
        public long DeviceId
        {
            get { return m_DeviceId; }
            set { m_DeviceId = value; }
        }

        /// <summary>
        /// 親グループID
        /// </summary>
        public int ParentGroupId
        {
            // ParentGroupId is an int while DeviceId and CmcId are long, so this value is limited
            // to the int range.
            get { return m_ParentGroupId; }
            set { m_ParentGroupId = value; }
        }

        /// <summary>
        /// CMCID
        /// </summary>
        public long CmcId
        {
            get { return m_CmcId; }
            set { m_CmcId = value; }
        }
    }
}
