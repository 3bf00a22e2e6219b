using System;
using System.Collections.Generic;

using Selnevel.ManagementConsole.Plugin.Common.Srvc;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.Common;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DataAccess.Model;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.Common.Definition;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DataAccess.BLL.ApiCode;

namespace Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DataAccess.BLL
{
    /// <summary>
    /// The class LeaExistConfirm.
    /// </summary>
    public sealed class LeaExistConfirm
    {
        /// <summary>
        /// Constructor
        /// </summary>
        private LeaExistConfirm()
        {
        }

        /// <summary>
        /// Confirm whether the Lightweight Embedded Applications have been registered or exist on the PC.
        /// </summary>
        /// <returns>You can see the applications at registration or not.</returns>
        public static bool ExistStatus()
        {
            // Returns true as soon as one source shows embedded apps; the later and costlier
            // checks run only while exists is still false.
            SrvcTrace.WriteLine(SrvcTrace.TraceLevel.L4,
                                SrvcTrace.TraceInString());

            // False is the default, and it is also the result when any step throws, so an error
            // reads the same as "none found".
            bool exists = false;
            try
            {
                //confirm whether the Lightweight Embedded Applications have been registered or exist.

                //Get applications of Lightweight Embedded Applications  
                ApplicationLicense appLic = new ApplicationLicense();
				
				// The applications are looked up by a fixed application id; a null or empty list
				// counts as not registered.
				List<Model.Application> appList = appLic.EnumApplication(LEA_APPLICATIONID);
                if (appList != null && appList.Count > 0)
                {
					exists = true;
                }
                
                //Get Lightweight Embedded Applications devices

                if (false == exists)
                {
					// The device check runs only when no application is registered.
					Device dev = new Device();
                    exists = dev.CheckLEADevice();
                }

                //Get Lightweight Embedded Applications backup file

                if (false == exists)
                {
                    // The backup file check is the last resort and runs only when both earlier
                    // checks found nothing.
                    Backup bkup = new Backup();
                    exists = bkup.CheckLEABackupFile();
                }
            }
            catch (SrvcException e)
            {
                // Errors are traced and swallowed instead of rethrown, so callers of this method
                // never see an exception from these checks.
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.L1,
                                    SrvcTrace.ErrorString(e));
                exists = false;
            }
            catch (Exception e)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.L1,
                                    SrvcTrace.ErrorString(e));
                exists = false;
            }
            finally
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.L4,
                                    SrvcTrace.TraceOutString());
            }

            // The return comes after the finally block, so the exit trace is written on every
            // path.
            return exists;
        }

        #region member
        /// <summary>
        /// ERR_GENERAL
        /// </summary>
        private const string ERR_GENERAL = 
			"general error.";

		/// <summary>
		/// LEA_APPLICATIONID
		/// </summary>
		private const string LEA_APPLICATIONID = 
			"26e6f25a-012e-1000-81df-00e000c4ae6f";
        #endregion
    }
}
