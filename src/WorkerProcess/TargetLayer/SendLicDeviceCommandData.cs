/*
 * Carries the settings for a license-sending device command: application and license IDs, a
 * package name, and flags for package, native and start-after-install. Each is a plain get/set
 * over a field.
 */
namespace Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.TargetLayer
{
    public class SendLicDeviceCommandData : DeviceCommandDataBase
    {
        /// <summary>
        /// Starts at 0 until ApplicationID is assigned.
        /// </summary>
        private long mApplicationId = default(long);

        /// <summary>
        /// Like the other two flags, this starts false, so an unset instance reads as a plain,
        /// non-native install that is not started afterwards.
        /// </summary>
        private bool mIsPackage = false;

        private long mLicenseId = default(long);

        private bool mStartOnInstall = false;

        private bool mIsNative = false;

        /// <summary>
        /// アプリケーションIDを取得または設定
        /// </summary>
        public long ApplicationID
        {
            get
            {
                return mApplicationId;
            }
            set
            {
                mApplicationId = value;
            }
        }

        /// <summary>
        /// パッケージを取得または設定
        /// </summary>
        public bool IsPackage
        {
            get
            {
                return mIsPackage;
            }
            set
            {
                mIsPackage = value;
            }
        }

        /// <summary>
        /// ライセンスIDを取得または設定
        /// </summary>
        public long LicenseID
        {
            get
            {
                return mLicenseId;
            }
            set
            {
                mLicenseId = value;
            }
        }

        /// <summary>
        /// インストール後、開始を取得または設定
        /// </summary>
        public bool StartOnInstall
        {
            get
            {
                return mStartOnInstall;
            }
            set
            {
                mStartOnInstall = value;
            }
        }

        /// <summary>
        /// ネイティブを取得または設定
        /// </summary>
        public bool IsNative
        {
            get
            {
                return mIsNative;
            }
            set
            {
                mIsNative = value;
            }
        }

        /// <summary>
        /// パッケージ名を取得または設定
        /// </summary>
        private string mPackageName = string.Empty;
        /// <summary>
        /// Starts as an empty string rather than null. The setter stores whatever it is given, null
        /// included.
        /// </summary>
        public string PackageName
        {
            get
            {
                return mPackageName;
            }
            set
            {
                mPackageName = value;
            }
        }
    }
}
