/*
 * Holds the optional search conditions for an application license lookup as entries in the
 * m_Filteres collection inherited from BaseFilter, keyed by boxed m_PropID values. Each getter
 * returns its entry when one exists and otherwise 0 or null, and each setter writes its entry, so
 * only conditions a caller has set are present.
 */
using System;
using System.Collections.Generic;
using Selnevel.ManagementConsole.Plugin.Common.Srvc;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.Common.Definition;

namespace Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DataAccess.Model.Filter
{
    /// <summary>
    /// アプリケーション情報検索条件
    /// </summary>
    [Serializable()]
    public class TargetAppLicenseFilter : BaseFilter
    {
        /// <summary>
        /// Keys for the m_Filteres entries, numbered 0 to 3 in declaration order; each property
        /// uses exactly one member, boxed to object, as its key.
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
            /// アプリケーションユニークIDリスト
            /// </summary>
            AppUniqueIDList,
            /// <summary>
            /// ライセンス暗号化タイプ
            /// </summary>
            LicEncryptType,
        }

        /// <summary>
        /// Hands ClassId.TargetAppLicenseFilter to BaseFilter, then calls SrvcTrace.TraceStart with
        /// this type and the info XML file name.
        /// </summary>
        public TargetAppLicenseFilter()
            : base(ClassId.TargetAppLicenseFilter)
        {
            SrvcTrace.TraceStart(typeof(TargetAppLicenseFilter), InfoXMLFilePath.INFOMATION_XML_FILE_NAME);
        }

        /// <summary>
        /// デバイスID(プロパティ)
        /// </summary>
        public long DeviceID
        {
            get
            {
                // Presence is checked first so an unset condition reads as 0; an explicit 0 from
                // the setter reads back the same, so this property alone cannot tell the two
                // apart.
                if (m_Filteres.ContainsKey((object)m_PropID.DeviceID))
                {
                    // The unboxing cast needs a boxed long, which the setter supplies because
                    // value is typed long.
                    return (long)m_Filteres[(object)m_PropID.DeviceID];
                }
                return 0;
            }
            set
            {
                // Writes the entry under this key; from then on ContainsKey finds it, even when
                // the value is 0.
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
                // Null here means no entry; a null passed to the setter also reads back as null,
                // but with the key present.
                return null;
            }
            set
            {
                m_Filteres[(object)m_PropID.DeviceSerialNo] = (object)value;
            }
        }

        /// <summary>
        /// アプリケーションユニークIDリスト(プロパティ)
        /// </summary>
        public List<long> AppUniqueIDList
        {
            get
            {
                if (m_Filteres.ContainsKey((object)m_PropID.AppUniqueIDList))
                {
                    // The cast returns the stored list itself, not a copy, so adding IDs to it
                    // changes the condition this filter holds.
                    return (List<long>)m_Filteres[(object)m_PropID.AppUniqueIDList];
                }
                return null;
            }
            set
            {
                m_Filteres[(object)m_PropID.AppUniqueIDList] = (object)value;
            }
        }

        /// <summary>
        /// ライセンス暗号化タイプ(プロパティ)
        /// </summary>
        public int LicEncryptType
        {
            get
            {
                if (m_Filteres.ContainsKey((object)m_PropID.LicEncryptType))
                {
                    return (int)m_Filteres[(object)m_PropID.LicEncryptType];
                }
                // An unset encryption type reads as 0, the same fallback DeviceID uses.
                return 0;
            }
            set
            {
                m_Filteres[(object)m_PropID.LicEncryptType] = (object)value;
            }
        }
    }
}
