/*
 * Holds the optional search conditions for a native option license lookup as entries in the
 * m_Filteres collection inherited from BaseFilter, keyed by boxed m_PropID values. Getters return
 * the stored entry or, when none exists, 0 or null; setters write the entry, so only conditions a
 * caller has set are present.
 */
using System;
using System.Collections.Generic;
using Selnevel.ManagementConsole.Plugin.Common.Srvc;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.Common.Definition;

namespace Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DataAccess.Model.Filter
{
    /// <summary>
    /// ネイティブオプション情報検索条件
    /// </summary>
    [Serializable()]
    public class TargetNativeOptionLicFilter : BaseFilter
    {
        /// <summary>
        /// 内部定義プロパティID
        /// </summary>
        private enum m_PropID
        {
            /// <summary>
            /// デバイスID
            /// </summary>
            DeviceID     = 0,
            /// <summary>
            /// デバイスシリアルNo
            /// </summary>
            DeviceSerialNo,
            /// <summary>
            /// ネイティブオプショナルアプリケーションユニークIDリスト
            /// </summary>
            NativeAppUniqueIDList,
        }

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public TargetNativeOptionLicFilter()
            : base(ClassId.TargetNativeOptionLicFilter)
        {
            // Runs after the base constructor has received ClassId.TargetNativeOptionLicFilter.
            SrvcTrace.TraceStart(typeof(TargetNativeOptionLicFilter), InfoXMLFilePath.INFOMATION_XML_FILE_NAME);
        }

        /// <summary>
        /// デバイスID(プロパティ)
        /// </summary>
        public long DeviceID
        {
            get
            {
                // Presence is checked first so an unset device reads as 0, which is
                // indistinguishable here from an explicit 0.
                if (m_Filteres.ContainsKey((object)m_PropID.DeviceID))
                {
                    // Unboxing needs a boxed long, which the long-typed setter guarantees.
                    return (long)m_Filteres[(object)m_PropID.DeviceID];
                }
                return 0;
            }
            set
            {
                m_Filteres[(object)m_PropID.DeviceID] = (object)value;
            }
        }

        /// <summary>
        /// デバイスシリアルNo(プロパティ)
        /// </summary>
        public string DeviceSerialNo
        {
            get
            {
                if (m_Filteres.ContainsKey((object)m_PropID.DeviceSerialNo))
                {
                    return (string)m_Filteres[(object)m_PropID.DeviceSerialNo];
                }
                // Null means no entry; storing null through the setter also reads back as null,
                // though the key then exists.
                return null;
            }
            set
            {
                m_Filteres[(object)m_PropID.DeviceSerialNo] = (object)value;
            }
        }

        /// <summary>
        /// ネイティブオプショナルアプリケーションユニークIDリスト(プロパティ)
        /// </summary>
        public List<long> NativeAppUniqueIDList
        {
            get
            {
                if (m_Filteres.ContainsKey((object)m_PropID.NativeAppUniqueIDList))
                {
                    // The cast returns the stored list itself, not a copy, so changes to it change
                    // this filter's condition.
                    return (List<long>)m_Filteres[(object)m_PropID.NativeAppUniqueIDList];
                }
                return null;
            }
            set
            {
                // Writes the entry for this key; a later set overwrites the earlier list.
                m_Filteres[(object)m_PropID.NativeAppUniqueIDList] = (object)value;
            }
        }
    }
}
