/*
 * Holds counter values for a license as a BaseInfo record tagged ClassId.LicenseCounter. Every
 * value is a string: twelve numbered free registers, ten printed impression maximums (overall,
 * then black-and-white, color and uni-color with small and large variants), three scanned
 * impression maximums, and four numbered color and four black-and-white scan maximums. The
 * constructor makes a trace call and then sets all 33 fields to null. No property parses, checks
 * or converts anything, so each value is kept exactly as the text it was given.
 */
using System;
using Selnevel.ManagementConsole.Plugin.Common.Srvc;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.Common.Definition;

namespace Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DataAccess.Model
{
    /// <summary>
    /// ライセンスカウンタークラス
    /// </summary>
    [Serializable]
    public class LicenseCounter : BaseInfo
    {
        /// <summary>
        /// Free registers 1 to 12 are independent strings with no relation between them; each is
        /// null until set.
        /// </summary>
        private string m_FreeRegister1;
        private string m_FreeRegister2;
        private string m_FreeRegister3;
        private string m_FreeRegister4;
        private string m_FreeRegister5;
        private string m_FreeRegister6;
        private string m_FreeRegister7;
        private string m_FreeRegister8;
        private string m_FreeRegister9;
        private string m_FreeRegister10;
        private string m_FreeRegister11;
        private string m_FreeRegister12;
        /// <summary>
        /// Overall printed maximum; the BW, color and uni-color figures below are separate fields,
        /// and nothing here sums them or checks them against this one.
        /// </summary>
        private string m_MaximumPrintedImpressions;
        /// <summary>
        /// Black-and-white printed maximum, followed by its small and large variants; the three are
        /// stored independently.
        /// </summary>
        private string m_MaximumPrintedImpressions_BW;
        private string m_MaximumPrintedImpressions_BW_Small;
        private string m_MaximumPrintedImpressions_BW_Large;
        /// <summary>
        /// Color printed maximum with small and large variants, again three unrelated strings.
        /// </summary>
        private string m_MaximumPrintedImpressions_Color;
        private string m_MaximumPrintedImpressions_Color_Small;
        private string m_MaximumPrintedImpressions_Color_Large;
        /// <summary>
        /// The uni-color group mirrors the BW and color groups: one overall value, then small and
        /// large.
        /// </summary>
        private string m_MaximumPrintedImpressions_UniColor;
        private string m_MaximumPrintedImpressions_UniColor_Small;
        private string m_MaximumPrintedImpressions_UniColor_Large;
        /// <summary>
        /// Scanned maximums: an overall value, then BW and color; as with printing, no total is
        /// derived from the parts.
        /// </summary>
        private string m_MaximumScannedImpressions;
        private string m_MaximumScannedImpressions_BW;
        private string m_MaximumScannedImpressions_Color;
        /// <summary>
        /// Color scan maximums numbered 1 to 4; the number is only part of the name, with no array
        /// or index behind it.
        /// </summary>
        private string m_MaximumColorScan1;
        private string m_MaximumColorScan2;
        private string m_MaximumColorScan3;
        private string m_MaximumColorScan4;
        /// <summary>
        /// BW scan maximums 1 to 4, stored the same way as the color ones.
        /// </summary>
        private string m_MaximumBWScan1;
        private string m_MaximumBWScan2;
        private string m_MaximumBWScan3;
        private string m_MaximumBWScan4;

        /// <summary>
        /// 初期化
        /// </summary>
        public LicenseCounter() : base(ClassId.LicenseCounter)
        {
            // The trace call runs before any field is set, with the same file-name constant the
            // other model classes pass.
            SrvcTrace.TraceStart(typeof(LicenseCounter), InfoXMLFilePath.INFOMATION_XML_FILE_NAME);
            // Setting a string field to null matches the language default, so after the
            // constructor every counter value is null.
            m_FreeRegister1 = null;
            m_FreeRegister2 = null;
            m_FreeRegister3 = null;
            m_FreeRegister4 = null;
            m_FreeRegister5 = null;
            m_FreeRegister6 = null;
            m_FreeRegister7 = null;
            m_FreeRegister8 = null;
            m_FreeRegister9 = null;
            m_FreeRegister10 = null;
            m_FreeRegister11 = null;
            m_FreeRegister12 = null;
            // Printed maximums also start null, which is different from "0": null means no value
            // was stored.
            m_MaximumPrintedImpressions = null;
            m_MaximumPrintedImpressions_BW = null;
            m_MaximumPrintedImpressions_BW_Small = null;
            m_MaximumPrintedImpressions_BW_Large = null;
            m_MaximumPrintedImpressions_Color = null;
            m_MaximumPrintedImpressions_Color_Small = null;
            m_MaximumPrintedImpressions_Color_Large = null;
            m_MaximumPrintedImpressions_UniColor = null;
            m_MaximumPrintedImpressions_UniColor_Small = null;
            m_MaximumPrintedImpressions_UniColor_Large = null;
            m_MaximumScannedImpressions = null;
            m_MaximumScannedImpressions_BW = null;
            m_MaximumScannedImpressions_Color = null;
            // Numbered scan maximums start null; none is derived from the others at construction.
            m_MaximumColorScan1 = null;
            m_MaximumColorScan2 = null;
            m_MaximumColorScan3 = null;
            m_MaximumColorScan4 = null;
            m_MaximumBWScan1 = null;
            m_MaximumBWScan2 = null;
            m_MaximumBWScan3 = null;
            m_MaximumBWScan4 = null;
        }

        /// <summary>
        /// フリーレジスト1
        /// </summary>
        public string FreeRegister1
        {
            get
            {
                // Returns exactly what was stored: null before any assignment, and "" if an empty
                // string was set.
                return m_FreeRegister1;
            }
            set
            {
                // Any string is accepted, so "1000", "01000" and "abc" are each kept as they are;
                // comparing or parsing is left to the caller.
                m_FreeRegister1 = value;
            }
        }

        /// <summary>
        /// フリーレジスト2
        /// </summary>
        public string FreeRegister2
        {
            get
            {
                // Free register getters return only their own field; nothing here reads the
                // registers by number.
                return m_FreeRegister2;
            }
            set
            {
                // Each free register setter overwrites only its own field; FreeRegister2 never
                // touches FreeRegister1 or FreeRegister3.
                m_FreeRegister2 = value;
            }
        }

        /// <summary>
        /// フリーレジスト3
        /// </summary>
        public string FreeRegister3
        {
            get
            {
                return m_FreeRegister3;
            }
            set
            {
                m_FreeRegister3 = value;
            }
        }

        /// <summary>
        /// フリーレジスト4
        /// </summary>
        public string FreeRegister4
        {
            get
            {
                return m_FreeRegister4;
            }
            set
            {
                m_FreeRegister4 = value;
            }
        }

        /// <summary>
        /// フリーレジスト5
        /// </summary>
        public string FreeRegister5
        {
            get
            {
                return m_FreeRegister5;
            }
            set
            {
                m_FreeRegister5 = value;
            }
        }

        /// <summary>
        /// フリーレジスト6
        /// </summary>
        public string FreeRegister6
        {
            get
            {
                return m_FreeRegister6;
            }
            set
            {
                m_FreeRegister6 = value;
            }
        }

        /// <summary>
        /// フリーレジスト7
        /// </summary>
        public string FreeRegister7
        {
            get
            {
                return m_FreeRegister7;
            }
            set
            {
                m_FreeRegister7 = value;
            }
        }

        /// <summary>
        /// フリーレジスト8
        /// </summary>
        public string FreeRegister8
        {
            get
            {
                return m_FreeRegister8;
            }
            set
            {
                m_FreeRegister8 = value;
            }
        }

        /// <summary>
        /// フリーレジスト9
        /// </summary>
        public string FreeRegister9
        {
            get
            {
                return m_FreeRegister9;
            }
            set
            {
                m_FreeRegister9 = value;
            }
        }

        /// <summary>
        /// フリーレジスト10
        /// </summary>
        public string FreeRegister10
        {
            get
            {
                return m_FreeRegister10;
            }
            set
            {
                m_FreeRegister10 = value;
            }
        }

        /// <summary>
        /// フリーレジスト11
        /// </summary>
        public string FreeRegister11
        {
            get
            {
                return m_FreeRegister11;
            }
            set
            {
                m_FreeRegister11 = value;
            }
        }

        /// <summary>
        /// フリーレジスト12
        /// </summary>
        public string FreeRegister12
        {
            get
            {
                return m_FreeRegister12;
            }
            set
            {
                // FreeRegister12 is the last numbered register; there is no thirteenth field and
                // no collection of them.
                m_FreeRegister12 = value;
            }
        }

        /// <summary>
        /// MaximumPrintedImpressions
        /// </summary>
        public string MaximumPrintedImpressions
        {
            get
            {
                // The getter does no parsing, so a stored value like "500" comes back as the
                // string "500", not a number.
                return m_MaximumPrintedImpressions;
            }
            set
            {
                // Setting the overall value does not change any of the split maximums below it.
                m_MaximumPrintedImpressions = value;
            }
        }

        /// <summary>
        /// MaximumPrintedImpressions_BW
        /// </summary>
        public string MaximumPrintedImpressions_BW
        {
            get
            {
                return m_MaximumPrintedImpressions_BW;
            }
            set
            {
                // Setting the BW figure leaves both BW_Small and BW_Large as they were.
                m_MaximumPrintedImpressions_BW = value;
            }
        }

        /// <summary>
        /// MaximumPrintedImpressions_BW_Small
        /// </summary>
        public string MaximumPrintedImpressions_BW_Small
        {
            get
            {
                // Small variant getter; returns null when only the overall BW value was set.
                return m_MaximumPrintedImpressions_BW_Small;
            }
            set
            {
                m_MaximumPrintedImpressions_BW_Small = value;
            }
        }

        /// <summary>
        /// MaximumPrintedImpressions_BW_Large
        /// </summary>
        public string MaximumPrintedImpressions_BW_Large
        {
            get
            {
                return m_MaximumPrintedImpressions_BW_Large;
            }
            set
            {
                // The large variant setter accepts a value even if the small and overall ones are
                // null.
                m_MaximumPrintedImpressions_BW_Large = value;
            }
        }

        /// <summary>
        /// MaximumPrintedImpressions_Color
        /// </summary>
        public string MaximumPrintedImpressions_Color
        {
            get
            {
                return m_MaximumPrintedImpressions_Color;
            }
            set
            {
                // The color setter stores the text as given, with no check against the small or
                // large color values.
                m_MaximumPrintedImpressions_Color = value;
            }
        }

        /// <summary>
        /// MaximumPrintedImpressions_Color_Small
        /// </summary>
        public string MaximumPrintedImpressions_Color_Small
        {
            get
            {
                // Color small getter, separate from color large, with no ordering rule between
                // them.
                return m_MaximumPrintedImpressions_Color_Small;
            }
            set
            {
                m_MaximumPrintedImpressions_Color_Small = value;
            }
        }

        /// <summary>
        /// MaximumPrintedImpressions_Color_Large
        /// </summary>
        public string MaximumPrintedImpressions_Color_Large
        {
            get
            {
                return m_MaximumPrintedImpressions_Color_Large;
            }
            set
            {
                m_MaximumPrintedImpressions_Color_Large = value;
            }
        }

        /// <summary>
        /// MaximumPrintedImpressions_UniColor
        /// </summary>
        public string MaximumPrintedImpressions_UniColor
        {
            get
            {
                return m_MaximumPrintedImpressions_UniColor;
            }
            set
            {
                // Uni-color values stay null unless set, independent of the color fields.
                m_MaximumPrintedImpressions_UniColor = value;
            }
        }

        /// <summary>
        /// MaximumPrintedImpressions_UniColor_Small
        /// </summary>
        public string MaximumPrintedImpressions_UniColor_Small
        {
            get
            {
                // Uni-color small getter; null if never set, even when the overall uni-color value
                // has one.
                return m_MaximumPrintedImpressions_UniColor_Small;
            }
            set
            {
                m_MaximumPrintedImpressions_UniColor_Small = value;
            }
        }

        /// <summary>
        /// MaximumPrintedImpressions_UniColor_Large
        /// </summary>
        public string MaximumPrintedImpressions_UniColor_Large
        {
            get
            {
                return m_MaximumPrintedImpressions_UniColor_Large;
            }
            set
            {
                // Last of the printed maximums; the printed group has ten fields in all.
                m_MaximumPrintedImpressions_UniColor_Large = value;
            }
        }

        /// <summary>
        /// MaximumScannedImpressions
        /// </summary>
        public string MaximumScannedImpressions
        {
            get
            {
                return m_MaximumScannedImpressions;
            }
            set
            {
                // The scanned overall setter changes only this field; the BW and color scanned
                // values are not recalculated.
                m_MaximumScannedImpressions = value;
            }
        }

        /// <summary>
        /// MaximumScannedImpressions_BW
        /// </summary>
        public string MaximumScannedImpressions_BW
        {
            get
            {
                return m_MaximumScannedImpressions_BW;
            }
            set
            {
                m_MaximumScannedImpressions_BW = value;
            }
        }

        /// <summary>
        /// MaximumScannedImpressions_Color
        /// </summary>
        public string MaximumScannedImpressions_Color
        {
            get
            {
                // Returns the color scanned value as stored; null if never set.
                return m_MaximumScannedImpressions_Color;
            }
            set
            {
                m_MaximumScannedImpressions_Color = value;
            }
        }

        /// <summary>
        /// MaximumColorScan1
        /// </summary>
        public string MaximumColorScan1
        {
            get
            {
                return m_MaximumColorScan1;
            }
            set
            {
                // Color scan 1 setter; scans 1 to 4 each have their own field, so setting one
                // leaves the other three unchanged.
                m_MaximumColorScan1 = value;
            }
        }

        /// <summary>
        /// MaximumColorScan2
        /// </summary>
        public string MaximumColorScan2
        {
            get
            {
                return m_MaximumColorScan2;
            }
            set
            {
                m_MaximumColorScan2 = value;
            }
        }

        /// <summary>
        /// MaximumColorScan3
        /// </summary>
        public string MaximumColorScan3
        {
            get
            {
                // Color scan 3 getter; returns null on a new counter.
                return m_MaximumColorScan3;
            }
            set
            {
                m_MaximumColorScan3 = value;
            }
        }

        /// <summary>
        /// MaximumColorScan4
        /// </summary>
        public string MaximumColorScan4
        {
            get
            {
                return m_MaximumColorScan4;
            }
            set
            {
                m_MaximumColorScan4 = value;
            }
        }

        /// <summary>
        /// MaximumBWScan1
        /// </summary>
        public string MaximumBWScan1
        {
            get
            {
                return m_MaximumBWScan1;
            }
            set
            {
                // BW scan setters work like the color ones: one field each, any string accepted.
                m_MaximumBWScan1 = value;
            }
        }

        /// <summary>
        /// MaximumBWScan2
        /// </summary>
        public string MaximumBWScan2
        {
            get
            {
                return m_MaximumBWScan2;
            }
            set
            {
                m_MaximumBWScan2 = value;
            }
        }

        /// <summary>
        /// MaximumBWScan3
        /// </summary>
        public string MaximumBWScan3
        {
            get
            {
                return m_MaximumBWScan3;
            }
            set
            {
                // BW scan 3 setter; overwrites only this field.
                m_MaximumBWScan3 = value;
            }
        }

        /// <summary>
        /// MaximumBWScan4
        /// </summary>
        public string MaximumBWScan4
        {
            get
            {
                return m_MaximumBWScan4;
            }
            set
            {
                // Last setter of the class; after construction a value stays null until its own
                // setter is called.
                m_MaximumBWScan4 = value;
            }
        }
    }
}
