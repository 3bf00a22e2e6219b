/*
 * Carries the device-list narrowing conditions that DeviceFilter keeps under its FilterInfo key.
 * Unlike the other BaseFilter subclasses it holds every value in its own private field rather than
 * in the inherited m_Filteres table, which this class never writes, and it passes
 * ClassId.DeviceFilter up, so it shares that ID with DeviceFilter. Most conditions come as a pair
 * of a Chk flag and a value, which the class stores and returns independently without linking
 * them. A new instance has every flag false, every string and nullable null, and the IDs zero.
 */
using System;

using Selnevel.ManagementConsole.Plugin.Common.Srvc;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.Common.Definition;

namespace Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DataAccess.Model.Filter
{
    /// <summary>
    ///  [Class   ] [selectFilter] 
    ///  [Access  ] [PUBLIC]
    ///  [Overview] DataAccessModelのフィルター
    ///  [Explain ] DeviceDA内でやり取りするClasの分割
    /// </summary>
    [Serializable]
    public class selectFilter : BaseFilter 
    {
        #region "private fields"

        /// <summary>
        /// Plain long with no unset marker, so zero is both the starting value and a value a caller
        /// can store. Because the class is Serializable and DeviceFilter holds an instance in its
        /// table, these fields travel with a serialized DeviceFilter.
        /// </summary>
        private long _UserID;
        private long _FilterID;
        private string _FilterName;

        /// <summary>
        /// Each Chk field sits before the value field it pairs with; the pairing exists by name
        /// only, so setting DeviceName leaves ChkDeviceName false until it is set as well.
        /// </summary>
        private bool _ChkDeviceName;
        private string _DeviceName;
        private bool _ChkProductName;
        private string _ProductName;
        private bool _ChkLocation;
        private string _Location;
        private bool _ChkIpAddress;
        private string _IPAddress;
        private bool _ChkIpv6Address;
        private string _IPv6Address;
        private bool _ChkMacAddress;
        private string _MACAddress;
        private bool _ChkDomainName;
        private string _DomainName;
        private bool _ChkHostName;
        private string _HostName;
        private bool _ChkDeviceStatus;
        /// <summary>
        /// Status, type, color and paper size are nullable, so null, their starting value, stays
        /// distinct from a stored zero.
        /// </summary>
        private uint? _DeviceStatus;
        private bool _ChkDeviceType;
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
        /// From here the flags have no paired value field; the flag alone is the condition.
        /// </summary>
        private bool _ChkFax;
        private bool _ChkSend;

        private bool _ChkPaperDeck;
        private bool _ChkEnvelope;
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

        private bool _ChkSNMPv3;

        /// <summary>
        /// The wireless authentication condition keeps the flag-and-value pattern; with no
        /// initializer, the value field starts at the enum's zero value.
        /// </summary>
        private bool _ChkWlsAuthType;
        private WlsAuthType _TargetWlsAuthType;

        #endregion "private fields"

        #region ***Constructor

        /// <summary>
        /// [Constructor] [selectFilter] 
        /// [Access     ] [PUBLIC]
        /// [Overview   ] コンストラクタ
        /// [Explain    ] コンストラクタ
        /// [Argument   ] [なし]: なし
        /// </summary>
        public selectFilter()
            : base(ClassId.DeviceFilter)
        {

        }

        #endregion ***Constructor

        #region "public properties"

        /// <summary>
        /// The properties below read and write their backing fields directly with no checks, so any
        /// value, including null or an empty string, is accepted and returned exactly as stored.
        /// </summary>
        public long UserID
        {
            get { return _UserID; }
            set { _UserID = value; }
        }

        /// <summary>
        /// FilterID and FilterName sit beside UserID as independent values; nothing in this class
        /// ties one to another.
        /// </summary>
        public long FilterID
        {
            get { return _FilterID; }
            set { _FilterID = value; }
        }

        public string FilterName
        {
            get { return _FilterName; }
            set { _FilterName = value; }
        }

        public bool ChkDeviceName
        {
            get { return _ChkDeviceName; }
            set { _ChkDeviceName = value; }
        }

        public string DeviceName
        {
            get { return _DeviceName; }
            set { _DeviceName = value; }
        }

        public bool ChkProductName
        {
            get { return _ChkProductName; }
            set { _ChkProductName = value; }
        }

        public string ProductName
        {
            get { return _ProductName; }
            set { _ProductName = value; }
        }

        public bool ChkLocation
        {
            get { return _ChkLocation; }
            set { _ChkLocation = value; }
        }

        public string Location
        {
            get { return _Location; }
            set { _Location = value; }
        }

        public bool ChkIpAddress
        {
            get { return _ChkIpAddress; }
            set { _ChkIpAddress = value; }
        }

        /// <summary>
        /// The IPv4 address, like the IPv6 and MAC addresses, is held as a plain string with no
        /// format check in this class.
        /// </summary>
        public string IPAddress
        {
            get { return _IPAddress; }
            set { _IPAddress = value; }
        }

        public bool ChkIpv6Address
        {
            get { return _ChkIpv6Address; }
            set { _ChkIpv6Address = value; }
        }

        public string IPv6Address
        {
            get { return _IPv6Address; }
            set { _IPv6Address = value; }
        }

        public bool ChkMacAddress
        {
            get { return _ChkMacAddress; }
            set { _ChkMacAddress = value; }
        }

        public string MACAddress
        {
            get { return _MACAddress; }
            set { _MACAddress = value; }
        }
        public bool ChkDomainName
        {
            get { return _ChkDomainName; }
            set { _ChkDomainName = value; }
        }

        public string DomainName
        {
            get { return _DomainName; }
            set { _DomainName = value; }
        }
        public bool ChkHostName
        {
            get { return _ChkHostName; }
            set { _ChkHostName = value; }
        }

        public string HostName
        {
            get { return _HostName; }
            set { _HostName = value; }
        }

        public bool ChkDeviceStatus
        {
            get { return _ChkDeviceStatus; }
            set { _ChkDeviceStatus = value; }
        }

        /// <summary>
        /// Unsigned and nullable; a null read means no status was stored.
        /// </summary>
        public uint? DeviceStatus
        {
            get { return _DeviceStatus; }
            set { _DeviceStatus = value; }
        }

        public bool ChkDeviceType
        {
            get { return _ChkDeviceType; }
            set { _ChkDeviceType = value; }
        }

        /// <summary>
        /// Device type is a nullable int rather than an enum, so any integer is accepted.
        /// </summary>
        public int? DeviceType
        {
            get { return _DeviceType; }
            set { _DeviceType = value; }
        }

        public bool ChkColor
        {
            get { return _ChkColor; }
            set { _ChkColor = value; }
        }

        public int? Color
        {
            get { return _Color; }
            set { _Color = value; }
        }

        public bool ChkMaxPaperSize
        {
            get { return _ChkMaxPaperSize; }
            set { _ChkMaxPaperSize = value; }
        }

        /// <summary>
        /// Nullable like Color, so leaving MaxPaperSize unset returns null rather than zero.
        /// </summary>
        public int? MaxPaperSize
        {
            get { return _MaxPaperSize; }
            set { _MaxPaperSize = value; }
        }

        public bool ChkNicName
        {
            get { return _ChkNicName; }
            set { _ChkNicName = value; }
        }

        public string NicName
        {
            get { return _NicName; }
            set { _NicName = value; }
        }

        public bool ChkComment
        {
            get { return _ChkComment; }
            set { _ChkComment = value; }
        }

        public string Comment
        {
            get { return _Comment; }
            set { _Comment = value; }
        }

        /// <summary>
        /// The flag-only properties from here return false until set, since a bool field starts at
        /// false.
        /// </summary>
        public bool ChkFax
        {
            get { return _ChkFax; }
            set { _ChkFax = value; }
        }

        public bool ChkSend
        {
            get { return _ChkSend; }
            set { _ChkSend = value; }
        }

        public bool ChkPaperDeck
        {
            get { return _ChkPaperDeck; }
            set { _ChkPaperDeck = value; }
        }

        public bool ChkEnvelope
        {
            get { return _ChkEnvelope; }
            set { _ChkEnvelope = value; }
        }

        public bool Chk2side
        {
            get { return _Chk2side; }
            set { _Chk2side = value; }
        }

        public bool ChkFeeder
        {
            get { return _ChkFeeder; }
            set { _ChkFeeder = value; }
        }

        public bool ChkScan
        {
            get { return _ChkScan; }
            set { _ChkScan = value; }
        }

        public bool ChkStaple
        {
            get { return _ChkStaple; }
            set { _ChkStaple = value; }
        }

        public bool ChkSort
        {
            get { return _ChkSort; }
            set { _ChkSort = value; }
        }

        public bool ChkSaddle
        {
            get { return _ChkSaddle; }
            set { _ChkSaddle = value; }
        }

        public bool ChkZFolder
        {
            get { return _ChkZFolder; }
            set { _ChkZFolder = value; }
        }

        public bool ChkHolePunch
        {
            get { return _ChkHolePunch; }
            set { _ChkHolePunch = value; }
        }

        public bool ChkInserter
        {
            get { return _ChkInserter; }
            set { _ChkInserter = value; }
        }

        public bool ChkTrimmer
        {
            get { return _ChkTrimmer; }
            set { _ChkTrimmer = value; }
        }

        /// <summary>
        /// SNMPv3 is a flag-only condition like the feature flags above it.
        /// </summary>
        public bool ChkSNMPv3
        {
            get { return _ChkSNMPv3; }
            set { _ChkSNMPv3 = value; }
        }

        /// <summary>
        /// ChkWlsAuthType and WlsAuthType are set separately; the stored value is kept even while
        /// the flag is false.
        /// </summary>
        public bool ChkWlsAuthType
        {
            get { return _ChkWlsAuthType; }
            set { _ChkWlsAuthType = value; }
        }

        /// <summary>
        /// The property shares its type's name, so inside this class WlsAuthType resolves to the
        /// property or the type by context; its value lives in _TargetWlsAuthType.
        /// </summary>
        public WlsAuthType WlsAuthType
        {
            get { return _TargetWlsAuthType; }
            set { _TargetWlsAuthType = value; }
        }
        #endregion "public properties"
    }
    
}
