/*
 * Finds out whether the running Windows is a workstation or a server edition by calling
 * GetVersionExA through P/Invoke and reading the product type from the filled OSVERSIONINFOEX
 * buffer. The buffer's size field is set before the call, and a smaller size is tried again if the
 * extended call fails. Failures other than SrvcException are traced and rethrown as
 * SrvcGeneralException.
 */
using System;
using System.Runtime.InteropServices;

using Selnevel.ManagementConsole.Plugin.Common.Srvc;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.Common;

using Definition = Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.Common.Definition;
namespace Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.WorkerProcess.CommandQueue
{
    public sealed class Utility
    {
        #region Const and Enum defines

        /// <summary>
        /// Unknown is the default result whenever the product type is neither workstation nor
        /// server, for example a domain controller (2).
        /// </summary>
        public enum OSType
        {
            Unknown = 0,
            WorkStation = 1,
            Server = 2
        }
        #endregion // Const and Enum defines

        #region Definitions for Windows APIs
        /// <summary>
		/// Version information
		/// </summary>
		[StructLayout(LayoutKind.Sequential, CharSet=CharSet.Ansi)]
		internal struct OSVERSIONINFOEX 
		{
			// The OSVersionInfoSize field must be set to Marshal.SizeOf(THIS)
			public int dwOSVersionInfoSize;
			public int dwMajorVersion;
			public int dwMinorVersion;
			public int dwBuildNumber;
			public int dwPlatformId;

			/// <summary>
			/// With an Ansi charset, ByValTStr and SizeConst 128 marshal this field as 128 inline
			/// bytes, matching the layout the A entry point fills.
			/// </summary>
			[MarshalAs(UnmanagedType.ByValTStr, SizeConst=128)]
			public string szCSDVersion;
			public short wServicePackMajor;
			public short wServicePackMinor;
			public short wSuiteMask;
			public byte wProductType;
			public byte wReserved;
		}

		// defines for dwPlatformId
        internal const byte VER_PLATFORM_WIN32s = 0;
		internal const byte VER_PLATFORM_WIN32_WINDOWS= 1;
		internal const byte VER_PLATFORM_WIN32_NT= 2;

		// defines for wSuiteMask
		internal const short VER_SUITE_PERSONAL= 0x00000200;
		internal const short VER_SUITE_DATACENTER= 0x00000080;
		internal const short VER_SUITE_ENTERPRISE= 0x00000002;
		internal const short VER_SUITE_BLADE     = 0x00000400;

		// define for wProductType
		internal const byte VER_NT_WORKSTATION= 1;
		internal const byte VER_NT_DOMAIN_CONTROLLER= 2;
		internal const byte VER_NT_SERVER= 3;

		// function to get OS version
		[DllImport("kernel32.dll", EntryPoint="GetVersionExA", SetLastError=true)]
		internal static extern int GetVersionEx(ref OSVERSIONINFOEX o);

        // structure size of OSVersionInfoEx
		internal const short OSVERSIONINFOEX_SIZE = 156;

		// structure size of OSVersionInfo
		internal const short OSVERSIONINFO_SIZE = 148;
        #endregion // Definitions for Windows APIs

		/// <summary>
		/// Only the static members are usable.
		/// </summary>
		private Utility()
		{
        }

        /// <summary>
        /// Gets the OS type
        /// </summary>
        /// <returns>
        /// One of the following OSType values
        /// OSType.Unknown or OSType.Server or OSType.WorkStation
        /// </returns>
        /// <exception cref="SrvcException" />
        /// <example>
        /// <code>
        /// <![CDATA[
        /// switch (Utility.GetOSType())
        ///   {
        ///     case Utility.OSType.Unknown:
        ///        break;
        ///     case Utility.OSType.WorkStation:
        ///        //do something for DeskTop OS
        ///        break;
        ///     case Utility.OSType.Server:
        ///        //do something for Windows Server
        ///        break;
        ///   }
        /// ]]>
        /// </code>
        /// </example>
		static public OSType GetOSType()
		{
            OSType osType = OSType.Unknown;

            try
            {
                // Paired with the trace-out call in the finally block, so every exit path,
                // including throws, is traced.
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Api,
                    SrvcTrace.TraceInString());

                OSVERSIONINFOEX osvi = new OSVERSIONINFOEX();
                // 156 is the extended layout: five ints (20 bytes), 128 chars, three shorts (6)
                // and two bytes (2). The API reads this field to decide which layout to fill.
                osvi.dwOSVersionInfoSize = OSVERSIONINFOEX_SIZE;

                if (GetVersionEx(ref osvi) == 0)
                {
                    // 148 is the basic layout (20 + 128 bytes), which fills nothing after
                    // szCSDVersion. The retry's return value is not examined, so wProductType
                    // stays 0 and the result falls to Unknown.
                    osvi.dwOSVersionInfoSize = OSVERSIONINFO_SIZE;
                    GetVersionEx(ref osvi); 
                }

                // Only the product type decides the result; the platform id and suite mask are not
                // consulted.
                switch(osvi.wProductType)
                {
                    case VER_NT_WORKSTATION:
                        osType = OSType.WorkStation;
                        break;

                    case VER_NT_SERVER:
                        osType = OSType.Server;
                        break;
                }
            }
            catch (SrvcException)
            {
                // SrvcException passes through unchanged, so it is not wrapped a second time by
                // the handler below.
                throw;
            }
            catch (Exception ex)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Error,
                    SrvcTrace.ErrorString(ex));

                // Any other failure is wrapped with the CommandQueue module id and the GetOSType
                // API code, and the original exception is kept as the inner exception.
                throw new SrvcGeneralException(Definition.ModuleErrId.CommandQueue,
                    ApiCode.Utility.GetOSType, ex.Message, ex);
            }

            finally
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.Api,
                    SrvcTrace.TraceOutString());
            }

            return osType;
		}
	}
}
