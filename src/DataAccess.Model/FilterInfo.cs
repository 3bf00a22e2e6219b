/*
 * Holds one saved device filter as a serializable bag of values: an owner user ID, a filter ID and
 * name, then a series of criteria. Criteria from device name through comment each come as a bool
 * Chk flag plus a value, either a string or a nullable number. The flags from fax through SNMPv3
 * stand alone, with no value field. The empty constructor assigns nothing, so a new instance has
 * every flag false, every string and nullable number null, and both IDs zero. Each property only
 * stores or returns its field, so no check links a flag to its value.
 */
using System;

namespace Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DataAccess.Model
{
    /// <summary>
    /// フィルタ情報クラス
    /// </summary>
    [Serializable]
    public class FilterInfo
    {
        //ユーザーID
        private long _UserID;
        //フィルタ登録情報
        private long _FilterID;

        /// <summary>
        /// Filter name as given; nothing here rejects null, empty or duplicate names.
        /// </summary>
        private string _FilterName;

        //フィルタ情報
        private bool _ChkDeviceName;

        /// <summary>
        /// Each criterion from device name through comment is a Chk flag followed by its value in
        /// separate fields, so a value can stay set while its flag is false, and a flag can be true
        /// with a null value.
        /// </summary>
        private string _DeviceName;

        private bool _ChkProductName;

        private string _ProductName;

        private bool _ChkLocation;

        private string _Location;

        private bool _ChkIpAddress;

        /// <summary>
        /// Address criteria are plain strings with no format check, so text that is not an address
        /// is kept exactly as given.
        /// </summary>
        private string _IPAddress;

        private bool _ChkMacAddress;

        private string _MACAddress;

        private bool _ChkDomainName;

        private string _DomainName;

        private bool _ChkHostName;

        private string _HostName;

        private bool _ChkDeviceStatus;

        /// <summary>
        /// Status is a nullable uint: null means no status value, which is different from 0, and
        /// negative numbers can't be stored at all.
        /// </summary>
        private uint? _DeviceStatus;

        private bool _ChkDeviceType;

        /// <summary>
        /// Type, color and max paper size are nullable ints; null means no value, so an unset
        /// criterion stays distinguishable from one set to 0.
        /// </summary>
        private int? _DeviceType;

        private bool _ChkColor;

        private int? _Color;

        private bool _ChkMaxPaperSize;

        private int? _MaxPaperSize;

        private bool _ChkNicName;

        private string _NicName;

        private bool _ChkComment;

        private string _Comment;

        /// <summary>
        /// From fax through SNMPv3 each criterion is a lone bool with no value field, and all of
        /// them start false.
        /// </summary>
        private bool _ChkFax;

        private bool _ChkSend;

        private bool _ChkPaperDeck;

        private bool _ChkEnvelope;

        /// <summary>
        /// The Chk prefix also keeps this name legal, as a C# identifier can't start with the digit
        /// 2.
        /// </summary>
        private bool _Chk2side;

        private bool _ChkFeeder;

        private bool _ChkScan;

        private bool _ChkStaple;

        private bool _ChkSort;

        private bool _ChkSaddle;

        private bool _ChkZFolder;

        private bool _ChkHolePunch;

        private bool _ChkInserter;

        private bool _ChkTrimmer;

        /// <summary>
        /// Last of the standalone flags; like the rest, it starts false because the constructor
        /// assigns nothing.
        /// </summary>
        private bool _ChkSNMPv3;

        /// <summary>
        /// 初期化
        /// </summary>
        public FilterInfo()
        {
        }

        //ユーザーID
        public long UserID
        {
            // UserID is a plain long with no range check; a new filter holds 0 until a caller sets
            // it.
            get { return _UserID; }
            set { _UserID = value; }
        }
        /// <summary>
        /// フィルタID
        /// </summary>
        public long FilterID
        {
            // FilterID is stored as given, so 0, negative or repeated IDs are all accepted here.
            get { return _FilterID; }
            set { _FilterID = value; }
        }


        /// <summary>
        /// フィルタ名
        /// </summary>
        public string FilterName
        {
            get { return _FilterName; }
            set { _FilterName = value; }
        }


        /// <summary>
        /// 有効無効の判定DeviceNameのチェック
        /// </summary>
        public bool ChkDeviceName
        {
            // Getter and setter only copy the field; changing ChkDeviceName never clears or fills
            // DeviceName.
            get { return _ChkDeviceName; }
            set { _ChkDeviceName = value; }
        }

        /// <summary>
        /// DeviceName
        /// </summary>
        public string DeviceName
        {
            get { return _DeviceName; }
            // The setter keeps null and empty strings apart: "" stays "" and null stays null.
            set { _DeviceName = value; }
        }

        /// <summary>
        /// 有効無効の判定ProductNameチェック
        /// </summary>
        public bool ChkProductName
        {
            // ChkProductName only flips its flag; ProductName keeps whatever was stored.
            get { return _ChkProductName; }
            set { _ChkProductName = value; }
        }

        /// <summary>
        /// ProductName
        /// </summary>
        public string ProductName
        {
            get { return _ProductName; }
            set { _ProductName = value; }
        }

        /// <summary>
        /// 有効無効の判定Locationチェック
        /// </summary>
        public bool ChkLocation
        {
            get { return _ChkLocation; }
            set { _ChkLocation = value; }
        }

        /// <summary>
        /// Location
        /// </summary>
        public string Location
        {
            get { return _Location; }
            set { _Location = value; }
        }


        /// <summary>
        /// 有効無効の判定IPAddressチェック
        /// </summary>
        public bool ChkIpAddress
        {
            // The flag property is spelled ChkIpAddress while its value is IPAddress, so the two
            // names differ in case; the same holds for ChkMacAddress and MACAddress.
            get { return _ChkIpAddress; }
            set { _ChkIpAddress = value; }
        }

        /// <summary>
        /// IPAddress
        /// </summary>
        public string IPAddress
        {
            get { return _IPAddress; }
            set { _IPAddress = value; }
        }

        /// <summary>
        /// 有効無効の判定MACAddressチェック
        /// </summary>
        public bool ChkMacAddress
        {
            get { return _ChkMacAddress; }
            set { _ChkMacAddress = value; }
        }

        /// <summary>
        /// MACAddress
        /// </summary>
        public string MACAddress
        {
            get { return _MACAddress; }
            set { _MACAddress = value; }
        }

        /// <summary>
        /// 有効無効の判定DomainNameチェック
        /// </summary>
        public bool ChkDomainName
        {
            get { return _ChkDomainName; }
            set { _ChkDomainName = value; }
        }

        /// <summary>
        /// DomainName
        /// </summary>
        public string DomainName
        {
            get { return _DomainName; }
            set { _DomainName = value; }
        }

        /// <summary>
        /// 有効無効の判定HostName
        /// </summary>
        public bool ChkHostName
        {
            get { return _ChkHostName; }
            set { _ChkHostName = value; }
        }

        /// <summary>
        /// HostName
        /// </summary>
        public string HostName
        {
            get { return _HostName; }
            set { _HostName = value; }
        }

        /// <summary>
        /// 有効無効の判定DeviceStatusチェック
        /// </summary>
        public bool ChkDeviceStatus
        {
            // ChkDeviceStatus can be true while DeviceStatus is null; nothing here stops that
            // combination.
            get { return _ChkDeviceStatus; }
            set { _ChkDeviceStatus = value; }
        }

        /// <summary>
        /// DeviceStatus
        /// </summary>
        public uint? DeviceStatus
        {
            // Returns the nullable value as stored; test HasValue or compare with null before
            // reading Value, which throws when there is no value.
            get { return _DeviceStatus; }
            set { _DeviceStatus = value; }
        }


        /// <summary>
        /// 有効無効の判定DeviceTypeチェック
        /// </summary>
        public bool ChkDeviceType
        {
            get { return _ChkDeviceType; }
            set { _ChkDeviceType = value; }
        }

        /// <summary>
        /// DeviceType
        /// </summary>
        public int? DeviceType
        {
            // Same nullable rule as DeviceStatus: null comes back as null, not 0.
            get { return _DeviceType; }
            set { _DeviceType = value; }
        }
        /// <summary>
        /// 有効無効の判定Colorチェック
        /// </summary>
        public bool ChkColor
        {
            get { return _ChkColor; }
            set { _ChkColor = value; }
        }

        /// <summary>
        /// Color
        /// </summary>
        public int? Color
        {
            get { return _Color; }
            set { _Color = value; }
        }

        /// <summary>
        /// 有効無効の判定MaxPaperSizeチェック
        /// </summary>
        public bool ChkMaxPaperSize
        {
            get { return _ChkMaxPaperSize; }
            set { _ChkMaxPaperSize = value; }
        }

        /// <summary>
        /// MaxPaperSize
        /// </summary>
        public int? MaxPaperSize
        {
            get { return _MaxPaperSize; }
            set { _MaxPaperSize = value; }
        }

        /// <summary>
        /// 有効無効の判定NicName
        /// </summary>
        public bool ChkNicName
        {
            get { return _ChkNicName; }
            set { _ChkNicName = value; }
        }

        /// <summary>
        /// NicName
        /// </summary>
        public string NicName
        {
            // NicName and Comment are free strings, stored without length or content checks.
            get { return _NicName; }
            set { _NicName = value; }
        }


        /// <summary>
        /// 有効無効の判定Comment
        /// </summary>
        public bool ChkComment
        {
            get { return _ChkComment; }
            set { _ChkComment = value; }
        }

        /// <summary>
        /// Comment
        /// </summary>
        public string Comment
        {
            get { return _Comment; }
            set { _Comment = value; }
        }

        /// <summary>
        /// 有効無効の判定Faxチェック
        /// </summary>
        public bool ChkFax
        {
            // ChkFax and the flags after it are read and written as lone bools; they have no value
            // property to pair with.
            get { return _ChkFax; }
            set { _ChkFax = value; }
        }

        /// <summary>
        /// 有効無効の判定Sendチェック
        /// </summary>
        public bool ChkSend
        {
            get { return _ChkSend; }
            set { _ChkSend = value; }
        }

        /// <summary>
        /// 有効無効の判定Paperデッキチェック
        /// </summary>
        public bool ChkPaperDeck
        {
            get { return _ChkPaperDeck; }
            set { _ChkPaperDeck = value; }
        }

        /// <summary>
        /// 有効無効の判定Envelopeチェック
        /// </summary>
        public bool ChkEnvelope
        {
            get { return _ChkEnvelope; }
            set { _ChkEnvelope = value; }
        }

        /// <summary>
        /// 有効無効の判定2sideチェック
        /// </summary>
        public bool Chk2side
        {
            get { return _Chk2side; }
            set { _Chk2side = value; }
        }

        /// <summary>
        /// 有効無効の判定Feeder
        /// </summary>
        public bool ChkFeeder
        {
            get { return _ChkFeeder; }
            set { _ChkFeeder = value; }
        }

        /// <summary>
        /// 有効無効の判定Scanチェック
        /// </summary>
        public bool ChkScan
        {
            get { return _ChkScan; }
            set { _ChkScan = value; }
        }

        /// <summary>
        /// 有効無効の判定Stapleチェック
        /// </summary>
        public bool ChkStaple
        {
            get { return _ChkStaple; }
            set { _ChkStaple = value; }
        }

        /// <summary>
        /// 有効無効の判定Sortチェック
        /// </summary>
        public bool ChkSort
        {
            get { return _ChkSort; }
            set { _ChkSort = value; }
        }

        /// <summary>
        /// 有効無効の判定Saddleチェック
        /// </summary>
        public bool ChkSaddle
        {
            get { return _ChkSaddle; }
            set { _ChkSaddle = value; }
        }

        /// <summary>
        /// 有効無効の判定ZFolder
        /// </summary>
        public bool ChkZFolder
        {
            get { return _ChkZFolder; }
            set { _ChkZFolder = value; }
        }

        /// <summary>
        /// 有効無効の判定HolePunchの選択
        /// </summary>
        public bool ChkHolePunch
        {
            get { return _ChkHolePunch; }
            set { _ChkHolePunch = value; }
        }

        /// <summary>
        /// 有効無効の判定Inserterの選択
        /// </summary>
        public bool ChkInserter
        {
            get { return _ChkInserter; }
            set { _ChkInserter = value; }
        }

        /// <summary>
        /// 有効無効の判定Trimmerの選択
        /// </summary>
        public bool ChkTrimmer
        {
            get { return _ChkTrimmer; }
            set { _ChkTrimmer = value; }
        }

        /// <summary>
        /// 有効無効の判定SNMPv3
        /// </summary>
        public bool ChkSNMPv3
        {
            get { return _ChkSNMPv3; }
            // Setter of the last flag; nothing resets the flags as a group, so each has to be set
            // on its own.
            set { _ChkSNMPv3 = value; }
        }

    }
}
