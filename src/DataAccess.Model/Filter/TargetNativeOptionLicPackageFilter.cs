/*
 * Holds the optional search conditions for a native option package license lookup as entries in
 * the m_Filteres collection inherited from BaseFilter, keyed by boxed m_PropID values. Getters
 * return the stored entry or, when none exists, 0 or null; setters write the entry, so only
 * conditions a caller has set are present.
 */
using System;
using System.Collections.Generic;
using Selnevel.ManagementConsole.Plugin.Common.Srvc;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.Common.Definition;

namespace Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DataAccess.Model.Filter
{
    /// <summary>
    /// ネイティブオプションパッケージ情報検索条件
    /// </summary>
    [Serializable()]
    public class TargetNativeOptionLicPackageFilter : BaseFilter
    {
        /// <summary>
        /// 内部定義プロパティID
        /// </summary>
        private enum m_PropID
        {
            /// <summary>
            /// デバイスID
            /// </summary>
            DeviceID = 0,
            /// <summary>
            /// デバイスシリアルNo
            /// </summary>
            DeviceSerialNo,
            /// <summary>
            /// オプションパッケージ名リスト；　パッケージ名の下位レベルのパッケージを含まない
            /// </summary>
            PackageNameList,
        }

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public TargetNativeOptionLicPackageFilter()
            : base(ClassId.TargetNativeOptionLicPackageFilter)
        {
            // Runs after the base constructor has received
            // ClassId.TargetNativeOptionLicPackageFilter.
            SrvcTrace.TraceStart(typeof(TargetNativeOptionLicPackageFilter), InfoXMLFilePath.INFOMATION_XML_FILE_NAME);
        }

        /// <summary>
        /// デバイスID(プロパティ)
        /// </summary>
        public long DeviceID
        {
            get
            {
                // Presence is checked first so an unset device reads as 0, the same as an explicit
                // 0.
                if (m_Filteres.ContainsKey((object)m_PropID.DeviceID))
                {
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
                    // The string cast accepts a stored null, so a key set to null reads back as
                    // null like a missing one.
                    return (string)m_Filteres[(object)m_PropID.DeviceSerialNo];
                }
                return null;
            }
            set
            {
                m_Filteres[(object)m_PropID.DeviceSerialNo] = (object)value;
            }
        }

        /// <summary>
        /// オプションパッケージ名リスト(プロパティ)
        /// </summary>
        public List<string> PackageNameList
        {
            get
            {
                if (m_Filteres.ContainsKey((object)m_PropID.PackageNameList))
                {
                    // The cast returns the stored list itself, not a copy, so adding names to it
                    // changes this filter's condition.
                    return (List<string>)m_Filteres[(object)m_PropID.PackageNameList];
                }
                return null;
            }
            set
            {
                // Writes the entry for this key; a later set overwrites the earlier list.
                m_Filteres[(object)m_PropID.PackageNameList] = (object)value;
            }
        }
    }
}
