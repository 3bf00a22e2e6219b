/*
 * Forwards backup operations to a data-access object from a factory after checking their
 * arguments, and reads and writes an auto-delete flag in the shared system configuration. A
 * data-access object is fetched from the factory each time an instance is created, and
 * construction fails if none is returned. Each public method writes a detailed trace on entry and
 * exit and wraps failures in a general exception tagged with its own API code. The data-access
 * wrappers rethrow service exceptions unchanged, and those that take an ID, name or backup reject
 * bad input before any data access. A static lock shared by all instances serializes fetching,
 * adding, removing and setting a retrieved backup, and SetRetrievedBackup reads the auto-delete
 * flag first and passes it to the data layer.
 */
using System;
using System.Collections.Generic;

namespace Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DataAccess.BLL {

	/// <summary>
	/// backup class
	/// </summary>
	public class Backup {

		#region | Members |

		/// <summary> parameter error</summary>
		private const string MSG_PARAM_ERR	= "Parameter is null or zero";
		/// <summary> general error</summary>
		private const string ERR_GENERAL= "general error.";
		/// <summary> no data in db</summary>
		private const string ERR_NODATA	= "no data in db";
		#region IBackup Members
		/// <summary>
		/// The field initializer runs before the constructor body, so the data-access object
		/// already exists when the constructor checks it for null. No other method checks it again
		/// before using it.
		/// </summary>
		private Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DataAccess.IDAL.IBackup m_dal = Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DataAccess.DALFactory.DataAccess.CreateBackup();
		#endregion
		#endregion

		#region | Constructor |
		/// <summary>
		/// Constructor
		/// </summary>
		public Backup() {
			// Trace setup for this type runs before the null check, so it still happens when
			// construction then fails.
			Selnevel.ManagementConsole.Plugin.Common.Srvc.SrvcTrace.TraceStart(typeof(Backup), Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.Common.Definition.InfoXMLFilePath.INFOMATION_XML_FILE_NAME);
			// A null data-access object makes the constructor throw a null-reference service
			// exception, so no caller can get an instance whose data-access field is null.
			if (m_dal == null) {
				throw new Selnevel.ManagementConsole.Plugin.Common.Srvc.SrvcNullReferenceException(Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.Common.Definition.ModuleErrId.BLL, ApiCode.Backup.Constructer, "m_dal is null.");
			}
		}
		#endregion

		#region | Method |

		#region | SetAutoDeleteStatus |
		/// <summary>
		/// SetAutoDeleteStatus
		/// </summary>
		/// <param name="i_AutoDel">auto delete status</param>
		/// <remarks></remarks>
		public void SetAutoDeleteStatus(Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.Common.Definition.AUTO_DELETE_STATUS i_AutoDel) {
			// This method has no separate catch for service exceptions, unlike the data-access
			// wrappers below. Any failure while writing the configuration, whatever its type, is
			// logged and rethrown as a general exception with this method's API code.
			Selnevel.ManagementConsole.Plugin.Common.Srvc.SrvcTrace.WriteLine(Selnevel.ManagementConsole.Plugin.Common.Srvc.SrvcTrace.TraceLevel.DETAILED, Selnevel.ManagementConsole.Plugin.Common.Srvc.SrvcTrace.TraceInString());
			try {
				// The status is saved as the decimal string of its integer value.
				// GetAutoDeleteStatus compares this exact text, so changing the format here would
				// make a saved AutoDeleteOn read back as AutoDeleteOff.
				Selnevel.ManagementConsole.Framework.SystemConfig.Bll.SystemConfig.CurrentConfig[Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.Common.Definition.Definition.AUTO_DELETE_KEY] = ((int)i_AutoDel).ToString();
			} catch (Exception exception) {
				Selnevel.ManagementConsole.Plugin.Common.Srvc.SrvcTrace.WriteLine(Selnevel.ManagementConsole.Plugin.Common.Srvc.SrvcTrace.TraceLevel.ERROR, Selnevel.ManagementConsole.Plugin.Common.Srvc.SrvcTrace.ErrorString(exception));
			throw new Selnevel.ManagementConsole.Plugin.Common.Srvc.SrvcGeneralException(Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.Common.Definition.ModuleErrId.BLL, ApiCode.Backup.SetAutoDeleteStatus, ERR_GENERAL, exception);
			} finally {
				// The exit trace is written both when the write succeeds and when it throws.
				Selnevel.ManagementConsole.Plugin.Common.Srvc.SrvcTrace.WriteLine(Selnevel.ManagementConsole.Plugin.Common.Srvc.SrvcTrace.TraceLevel.DETAILED, Selnevel.ManagementConsole.Plugin.Common.Srvc.SrvcTrace.TraceOutString());
			}
		}
		#endregion	
	
		#region | GetAutoDeleteStatus |
		/// <summary>
		/// GetAutoDeleteStatus
		/// </summary>
		/// <returns>AUTO_DELETE_STATUS</returns>
		/// <remarks></remarks>
		public Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.Common.Definition.AUTO_DELETE_STATUS GetAutoDeleteStatus() {
			// Reading the flag can also write it. When the configuration returns null for the key,
			// the default is stored through SetAutoDeleteStatus, so the first read on a system
			// with no stored value changes the shared configuration.
			Selnevel.ManagementConsole.Plugin.Common.Srvc.SrvcTrace.WriteLine(Selnevel.ManagementConsole.Plugin.Common.Srvc.SrvcTrace.TraceLevel.DETAILED, Selnevel.ManagementConsole.Plugin.Common.Srvc.SrvcTrace.TraceInString());
			// AutoDeleteOff is the result for every stored value except an exact AutoDeleteOn match.
			// This also covers the branch that stores the default when nothing is configured.
			Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.Common.Definition.AUTO_DELETE_STATUS result = Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.Common.Definition.AUTO_DELETE_STATUS.AutoDeleteOff;
			try {
				// The indexer's value is used as it comes back. A null value never matches,
				// because String.Compare with null and a non-null string never returns zero, so it
				// reaches the branch that stores the default.
				string sConfig = Selnevel.ManagementConsole.Framework.SystemConfig.Bll.SystemConfig.CurrentConfig[Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.Common.Definition.Definition.AUTO_DELETE_KEY];
				// The stored text is matched against the decimal string of AutoDeleteOn's integer
				// value. SetAutoDeleteStatus writes that same string. Any other text, including an
				// unparsable or differently formatted number, falls through and leaves the result
				// as AutoDeleteOff.
				if (String.Compare(sConfig, ((int)Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.Common.Definition.AUTO_DELETE_STATUS.AutoDeleteOn).ToString()) == 0) {
					result = Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.Common.Definition.AUTO_DELETE_STATUS.AutoDeleteOn;
				} else if (sConfig == null) {
					//AutoDelete not configured yet: store the default
					SetAutoDeleteStatus(Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.Common.Definition.AUTO_DELETE_STATUS.AutoDeleteOff);
				}
			} catch (Exception exception) {
				Selnevel.ManagementConsole.Plugin.Common.Srvc.SrvcTrace.WriteLine(Selnevel.ManagementConsole.Plugin.Common.Srvc.SrvcTrace.TraceLevel.ERROR, Selnevel.ManagementConsole.Plugin.Common.Srvc.SrvcTrace.ErrorString(exception));
			// If the nested SetAutoDeleteStatus call fails, its own general exception is caught
			// here and wrapped a second time, this time with this method's API code.
			throw new Selnevel.ManagementConsole.Plugin.Common.Srvc.SrvcGeneralException(Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.Common.Definition.ModuleErrId.BLL, ApiCode.Backup.GetAutoDeleteStatus, ERR_GENERAL, exception);
		} finally {
				// The exit trace runs for all three outcomes: a match, the default branch, or a
				// failure that is wrapped and rethrown.
				Selnevel.ManagementConsole.Plugin.Common.Srvc.SrvcTrace.WriteLine(Selnevel.ManagementConsole.Plugin.Common.Srvc.SrvcTrace.TraceLevel.DETAILED, Selnevel.ManagementConsole.Plugin.Common.Srvc.SrvcTrace.TraceOutString());
			}
			// The return sits after the try block. It is reached only when no exception was
			// thrown, so it returns either AutoDeleteOn or the AutoDeleteOff default.
			return result;
		}
		#endregion

		#region | EnumBackupInfo |
		/// <summary>
		/// EnumBackupInfo
		/// </summary>
		/// <param name="i_BackupFilter">BackupFilter</param>
		/// <returns>List<BackupInfo></returns>
		/// <remarks></remarks>
		public List<Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DataAccess.Model.BackupInfo> EnumBackupInfo(Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DataAccess.Model.Filter.BackupFilter i_BackupFilter) {
			// This method has no argument check. A null filter is replaced by a newly constructed
			// default filter, so the data layer always receives a filter object.
			Selnevel.ManagementConsole.Plugin.Common.Srvc.SrvcTrace.WriteLine(Selnevel.ManagementConsole.Plugin.Common.Srvc.SrvcTrace.TraceLevel.DETAILED, Selnevel.ManagementConsole.Plugin.Common.Srvc.SrvcTrace.TraceInString());
			// The empty list is only a starting value. On success it is replaced by the data
			// layer's return value, and on failure an exception leaves the method, so callers get
			// the data layer's list as it is.
			List<Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DataAccess.Model.BackupInfo> result = new List<Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DataAccess.Model.BackupInfo>();
			if (i_BackupFilter == null) {
				i_BackupFilter = new Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DataAccess.Model.Filter.BackupFilter();
			}
			try {
				result = m_dal.EnumBackupInfo(i_BackupFilter);

			} catch (Selnevel.ManagementConsole.Plugin.Common.Srvc.SrvcException) {
				// A bare throw rethrows the same service exception with its stack trace intact.
				// Only exceptions of other types are logged and wrapped by the next handler.
				throw;
			} catch (Exception exception) {
				Selnevel.ManagementConsole.Plugin.Common.Srvc.SrvcTrace.WriteLine(Selnevel.ManagementConsole.Plugin.Common.Srvc.SrvcTrace.TraceLevel.ERROR, Selnevel.ManagementConsole.Plugin.Common.Srvc.SrvcTrace.ErrorString(exception));
			// The wrapper carries this method's API code and takes the original exception as an
			// argument, so the wrapped failure can still be traced to the data layer.
			throw new Selnevel.ManagementConsole.Plugin.Common.Srvc.SrvcGeneralException(Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.Common.Definition.ModuleErrId.BLL, ApiCode.Backup.EnumBackupInfo, ERR_GENERAL, exception);
		} finally {
				Selnevel.ManagementConsole.Plugin.Common.Srvc.SrvcTrace.WriteLine(Selnevel.ManagementConsole.Plugin.Common.Srvc.SrvcTrace.TraceLevel.DETAILED, Selnevel.ManagementConsole.Plugin.Common.Srvc.SrvcTrace.TraceOutString());
			}
			// Reached only when the data-access call returned without throwing.
			return result;
		}
		#endregion

		#region | GetBackupInfo |
		/// <summary>
		/// GetBackupInfo
		/// </summary>
		/// <param name="i_BackupID">backup ID</param>
		/// <returns>BackupInfo</returns>
		/// <remarks></remarks>
		public Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DataAccess.Model.BackupInfo GetBackupInfo(long i_BackupID) {
			// Looks up one backup's info by ID without taking the shared lock, unlike GetBackup
			// below.
			Selnevel.ManagementConsole.Plugin.Common.Srvc.SrvcTrace.WriteLine(Selnevel.ManagementConsole.Plugin.Common.Srvc.SrvcTrace.TraceLevel.DETAILED, Selnevel.ManagementConsole.Plugin.Common.Srvc.SrvcTrace.TraceInString());
			Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DataAccess.Model.BackupInfo result = null;
			// IDs must be strictly positive. Zero and negative values such as -1 are rejected and
			// 1 goes through. The check sits before the try block, so a rejected call logs the
			// error and throws without writing the exit trace from the finally block.
			if (i_BackupID <= 0) {
				Selnevel.ManagementConsole.Plugin.Common.Srvc.SrvcTrace.WriteLine(Selnevel.ManagementConsole.Plugin.Common.Srvc.SrvcTrace.TraceLevel.ERROR, Selnevel.ManagementConsole.Plugin.Common.Srvc.SrvcTrace.ErrorString());
				Selnevel.ManagementConsole.Plugin.Common.Srvc.SrvcTrace.WriteLine(Selnevel.ManagementConsole.Plugin.Common.Srvc.SrvcTrace.TraceLevel.ERROR, MSG_PARAM_ERR);
			throw new Selnevel.ManagementConsole.Plugin.Common.Srvc.SrvcInvalidParametertException(Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.Common.Definition.ModuleErrId.BLL, ApiCode.Backup.GetBackupInfo, MSG_PARAM_ERR);
			}
			try {
				// The data layer's answer is returned unchanged, including a null result.
				result = m_dal.GetBackupInfo(i_BackupID);

			} catch (Selnevel.ManagementConsole.Plugin.Common.Srvc.SrvcException) {
				throw;
			} catch (Exception exception) {
				Selnevel.ManagementConsole.Plugin.Common.Srvc.SrvcTrace.WriteLine(Selnevel.ManagementConsole.Plugin.Common.Srvc.SrvcTrace.TraceLevel.ERROR, Selnevel.ManagementConsole.Plugin.Common.Srvc.SrvcTrace.ErrorString(exception));
			throw new Selnevel.ManagementConsole.Plugin.Common.Srvc.SrvcGeneralException(Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.Common.Definition.ModuleErrId.BLL, ApiCode.Backup.GetBackupInfo, ERR_GENERAL, exception);
		} finally {
				Selnevel.ManagementConsole.Plugin.Common.Srvc.SrvcTrace.WriteLine(Selnevel.ManagementConsole.Plugin.Common.Srvc.SrvcTrace.TraceLevel.DETAILED, Selnevel.ManagementConsole.Plugin.Common.Srvc.SrvcTrace.TraceOutString());
			}
			return result;
		}
		#endregion	
	
		#region | GetBackup |
		/// <summary> lock object</summary>
		static readonly object m_lockObj = new object();
		/// <summary>
		/// GetBackup
		/// </summary>
		/// <param name="i_BackupID">backup ID</param>
		/// <returns>Backup</returns>
		/// <remarks></remarks>
		public Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DataAccess.Model.Backup GetBackup(long i_BackupID) {
			// Returns the full backup for an ID and applies the same positive-ID rule as
			// GetBackupInfo.
			Selnevel.ManagementConsole.Plugin.Common.Srvc.SrvcTrace.WriteLine(Selnevel.ManagementConsole.Plugin.Common.Srvc.SrvcTrace.TraceLevel.DETAILED, Selnevel.ManagementConsole.Plugin.Common.Srvc.SrvcTrace.TraceInString());
			Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DataAccess.Model.Backup result = null;
			// Zero or a negative ID throws an invalid-parameter exception before the lock is
			// taken, so a bad ID never waits on other threads.
			if (i_BackupID <= 0) {
				Selnevel.ManagementConsole.Plugin.Common.Srvc.SrvcTrace.WriteLine(Selnevel.ManagementConsole.Plugin.Common.Srvc.SrvcTrace.TraceLevel.ERROR, Selnevel.ManagementConsole.Plugin.Common.Srvc.SrvcTrace.ErrorString());
				Selnevel.ManagementConsole.Plugin.Common.Srvc.SrvcTrace.WriteLine(Selnevel.ManagementConsole.Plugin.Common.Srvc.SrvcTrace.TraceLevel.ERROR, MSG_PARAM_ERR);
			throw new Selnevel.ManagementConsole.Plugin.Common.Srvc.SrvcInvalidParametertException(Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.Common.Definition.ModuleErrId.BLL, ApiCode.Backup.GetBackup, MSG_PARAM_ERR);
			}
			try {
				// The lock object is static, so it is shared by every Backup instance. Inside this
				// class, this read never overlaps with AddBackup, RemoveBackup or
				// SetRetrievedBackup in any thread. EnumBackupInfo, GetBackupInfo, CheckBackupName
				// and CheckLEABackupFile do not take it.
				lock (m_lockObj) {
					result = m_dal.GetBackup(i_BackupID);
				}
			} catch (Selnevel.ManagementConsole.Plugin.Common.Srvc.SrvcException) {
				throw;
			} catch (Exception exception) {
				Selnevel.ManagementConsole.Plugin.Common.Srvc.SrvcTrace.WriteLine(Selnevel.ManagementConsole.Plugin.Common.Srvc.SrvcTrace.TraceLevel.ERROR, Selnevel.ManagementConsole.Plugin.Common.Srvc.SrvcTrace.ErrorString(exception));
			throw new Selnevel.ManagementConsole.Plugin.Common.Srvc.SrvcGeneralException(Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.Common.Definition.ModuleErrId.BLL, ApiCode.Backup.GetBackup, ERR_GENERAL, exception);
		} finally {
				Selnevel.ManagementConsole.Plugin.Common.Srvc.SrvcTrace.WriteLine(Selnevel.ManagementConsole.Plugin.Common.Srvc.SrvcTrace.TraceLevel.DETAILED, Selnevel.ManagementConsole.Plugin.Common.Srvc.SrvcTrace.TraceOutString());
			}
			// Whatever the data layer returned under the lock is passed back as it is.
			return result;
		}
		#endregion

		#region | RemoveBackup |
		/// <summary>
		/// RemoveBackup
		/// </summary>
		/// <param name="i_BackupID">backup ID</param>
		/// <remarks></remarks>
		public void RemoveBackup(long i_BackupID) {
			// Deletes a backup by ID and returns nothing, so success is shown only by the absence
			// of an exception.
			Selnevel.ManagementConsole.Plugin.Common.Srvc.SrvcTrace.WriteLine(Selnevel.ManagementConsole.Plugin.Common.Srvc.SrvcTrace.TraceLevel.DETAILED, Selnevel.ManagementConsole.Plugin.Common.Srvc.SrvcTrace.TraceInString());
			// A non-positive ID throws an invalid-parameter exception and nothing is passed to the
			// data layer.
			if (i_BackupID <= 0) {
				Selnevel.ManagementConsole.Plugin.Common.Srvc.SrvcTrace.WriteLine(Selnevel.ManagementConsole.Plugin.Common.Srvc.SrvcTrace.TraceLevel.ERROR, Selnevel.ManagementConsole.Plugin.Common.Srvc.SrvcTrace.ErrorString());
				Selnevel.ManagementConsole.Plugin.Common.Srvc.SrvcTrace.WriteLine(Selnevel.ManagementConsole.Plugin.Common.Srvc.SrvcTrace.TraceLevel.ERROR, MSG_PARAM_ERR);
			throw new Selnevel.ManagementConsole.Plugin.Common.Srvc.SrvcInvalidParametertException(Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.Common.Definition.ModuleErrId.BLL, ApiCode.Backup.RemoveBackup, MSG_PARAM_ERR);
			}
			try {
				// Removal holds the shared lock, so through this class a backup cannot be removed
				// while another thread is inside GetBackup, AddBackup or SetRetrievedBackup.
				lock (m_lockObj) {
					m_dal.RemoveBackup(i_BackupID);
				}
			} catch (Selnevel.ManagementConsole.Plugin.Common.Srvc.SrvcException) {
				throw;
			} catch (Exception exception) {
				Selnevel.ManagementConsole.Plugin.Common.Srvc.SrvcTrace.WriteLine(Selnevel.ManagementConsole.Plugin.Common.Srvc.SrvcTrace.TraceLevel.ERROR, Selnevel.ManagementConsole.Plugin.Common.Srvc.SrvcTrace.ErrorString(exception));
			throw new Selnevel.ManagementConsole.Plugin.Common.Srvc.SrvcGeneralException(Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.Common.Definition.ModuleErrId.BLL, ApiCode.Backup.RemoveBackup, ERR_GENERAL, exception);
		} finally {
				Selnevel.ManagementConsole.Plugin.Common.Srvc.SrvcTrace.WriteLine(Selnevel.ManagementConsole.Plugin.Common.Srvc.SrvcTrace.TraceLevel.DETAILED, Selnevel.ManagementConsole.Plugin.Common.Srvc.SrvcTrace.TraceOutString());
			}
		}
		#endregion

		#region | CheckBackupName |
		/// <summary>
		/// CheckBackupName
		/// </summary>
		/// <param name="i_BackupName">backup name</param>
		/// <returns>check result</returns>
		/// <remarks></remarks>
		public bool CheckBackupName(string i_BackupName) {
			// Asks the data layer about a backup name and returns its boolean answer, taking no
			// lock.
			Selnevel.ManagementConsole.Plugin.Common.Srvc.SrvcTrace.WriteLine(Selnevel.ManagementConsole.Plugin.Common.Srvc.SrvcTrace.TraceLevel.DETAILED, Selnevel.ManagementConsole.Plugin.Common.Srvc.SrvcTrace.TraceInString());
			bool result = false;
			// Only null and the empty string are rejected. A name made only of spaces, such as "
			// ", passes this check and is sent to the data layer.
			if (String.IsNullOrEmpty(i_BackupName)) {
				Selnevel.ManagementConsole.Plugin.Common.Srvc.SrvcTrace.WriteLine(Selnevel.ManagementConsole.Plugin.Common.Srvc.SrvcTrace.TraceLevel.ERROR, Selnevel.ManagementConsole.Plugin.Common.Srvc.SrvcTrace.ErrorString());
				Selnevel.ManagementConsole.Plugin.Common.Srvc.SrvcTrace.WriteLine(Selnevel.ManagementConsole.Plugin.Common.Srvc.SrvcTrace.TraceLevel.ERROR, MSG_PARAM_ERR);
			throw new Selnevel.ManagementConsole.Plugin.Common.Srvc.SrvcInvalidParametertException(Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.Common.Definition.ModuleErrId.BLL, ApiCode.Backup.CheckBackupName, MSG_PARAM_ERR);
			}
			try {
				// The meaning of true or false is decided entirely by the data layer. This check
				// takes no lock and AddBackup takes the lock separately, so nothing in this class
				// holds the name's state between a check and a later add.
				result = m_dal.CheckBackupName(i_BackupName);

			} catch (Selnevel.ManagementConsole.Plugin.Common.Srvc.SrvcException) {
				throw;
			} catch (Exception exception) {
				Selnevel.ManagementConsole.Plugin.Common.Srvc.SrvcTrace.WriteLine(Selnevel.ManagementConsole.Plugin.Common.Srvc.SrvcTrace.TraceLevel.ERROR, Selnevel.ManagementConsole.Plugin.Common.Srvc.SrvcTrace.ErrorString(exception));
			throw new Selnevel.ManagementConsole.Plugin.Common.Srvc.SrvcGeneralException(Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.Common.Definition.ModuleErrId.BLL, ApiCode.Backup.CheckBackupName, ERR_GENERAL, exception);
		} finally {
				Selnevel.ManagementConsole.Plugin.Common.Srvc.SrvcTrace.WriteLine(Selnevel.ManagementConsole.Plugin.Common.Srvc.SrvcTrace.TraceLevel.DETAILED, Selnevel.ManagementConsole.Plugin.Common.Srvc.SrvcTrace.TraceOutString());
			}
			return result;
		}
		#endregion

		#region | AddBackup |	
		/// <summary>
		/// AddBackup
		/// </summary>
		/// <param name="i_Backup">Backup</param>
		/// <returns>backup ID</returns>
		/// <remarks></remarks>
		public long AddBackup(Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DataAccess.Model.Backup i_Backup) {
			// Stores a new backup through the data layer under the shared lock and returns the ID
			// that the data layer produces.
			Selnevel.ManagementConsole.Plugin.Common.Srvc.SrvcTrace.WriteLine(Selnevel.ManagementConsole.Plugin.Common.Srvc.SrvcTrace.TraceLevel.DETAILED, Selnevel.ManagementConsole.Plugin.Common.Srvc.SrvcTrace.TraceInString());
			// Only a null backup is rejected. None of its fields are inspected here.
			if (i_Backup == null) {
				Selnevel.ManagementConsole.Plugin.Common.Srvc.SrvcTrace.WriteLine(Selnevel.ManagementConsole.Plugin.Common.Srvc.SrvcTrace.TraceLevel.ERROR, Selnevel.ManagementConsole.Plugin.Common.Srvc.SrvcTrace.ErrorString());
				Selnevel.ManagementConsole.Plugin.Common.Srvc.SrvcTrace.WriteLine(Selnevel.ManagementConsole.Plugin.Common.Srvc.SrvcTrace.TraceLevel.ERROR, MSG_PARAM_ERR);
			throw new Selnevel.ManagementConsole.Plugin.Common.Srvc.SrvcInvalidParametertException(Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.Common.Definition.ModuleErrId.BLL, ApiCode.Backup.AddBackup, MSG_PARAM_ERR);
			}
			long result = Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.Common.Definition.SettingDataRegisterResult.Others;
			try {
				lock (m_lockObj) {
					// The lock is held only for the data-access call, so argument checks and
					// tracing of concurrent calls are not serialized.
					result = m_dal.AddBackup(i_Backup);
				}
			} catch (Selnevel.ManagementConsole.Plugin.Common.Srvc.SrvcException) {
				throw;
			} catch (Exception exception) {
				Selnevel.ManagementConsole.Plugin.Common.Srvc.SrvcTrace.WriteLine(Selnevel.ManagementConsole.Plugin.Common.Srvc.SrvcTrace.TraceLevel.ERROR, Selnevel.ManagementConsole.Plugin.Common.Srvc.SrvcTrace.ErrorString(exception));
			throw new Selnevel.ManagementConsole.Plugin.Common.Srvc.SrvcGeneralException(Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.Common.Definition.ModuleErrId.BLL, ApiCode.Backup.AddBackup, ERR_GENERAL, exception);
		} finally {
				Selnevel.ManagementConsole.Plugin.Common.Srvc.SrvcTrace.WriteLine(Selnevel.ManagementConsole.Plugin.Common.Srvc.SrvcTrace.TraceLevel.DETAILED, Selnevel.ManagementConsole.Plugin.Common.Srvc.SrvcTrace.TraceOutString());
			}
			// The value returned is the one assigned from the data layer inside the lock.
			return result;
		}
		#endregion

		#region | SetRetrievedBackup |
		/// <summary>
		/// SetRetrievedBackup
		/// </summary>
		/// <param name="i_Backup">Backup</param>
		/// <param name="io_DelName">deleted info</param>
		/// <returns>result</returns>
		/// <remarks></remarks>
		public long SetRetrievedBackup(Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DataAccess.Model.Backup i_Backup, ref string io_DelName) {
			// Passes a retrieved backup to the data layer together with the current auto-delete
			// flag and returns the data layer's result code. Any name the data layer reports
			// through io_DelName reaches the caller by reference.
			Selnevel.ManagementConsole.Plugin.Common.Srvc.SrvcTrace.WriteLine(Selnevel.ManagementConsole.Plugin.Common.Srvc.SrvcTrace.TraceLevel.DETAILED, Selnevel.ManagementConsole.Plugin.Common.Srvc.SrvcTrace.TraceInString());
			long result = Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.Common.Definition.ResultBackupSet.Error;
			// A null backup throws before the auto-delete flag is read, so a rejected call never
			// writes a default value into the configuration.
			if (i_Backup == null) {
				Selnevel.ManagementConsole.Plugin.Common.Srvc.SrvcTrace.WriteLine(Selnevel.ManagementConsole.Plugin.Common.Srvc.SrvcTrace.TraceLevel.ERROR, Selnevel.ManagementConsole.Plugin.Common.Srvc.SrvcTrace.ErrorString());
				Selnevel.ManagementConsole.Plugin.Common.Srvc.SrvcTrace.WriteLine(Selnevel.ManagementConsole.Plugin.Common.Srvc.SrvcTrace.TraceLevel.ERROR, MSG_PARAM_ERR);
			throw new Selnevel.ManagementConsole.Plugin.Common.Srvc.SrvcInvalidParametertException(Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.Common.Definition.ModuleErrId.BLL, ApiCode.Backup.SetRetrievedBackup, MSG_PARAM_ERR);
			}
			try {
				// The flag is read before the lock is entered, and that read may store the default
				// when the configuration returns null for the key. A failure in the read is
				// wrapped by GetAutoDeleteStatus and is then handled by the catch blocks below
				// like any other exception thrown in this try block.
				Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.Common.Definition.AUTO_DELETE_STATUS autoDeleteStatus = GetAutoDeleteStatus();
				lock(m_lockObj){
					// io_DelName is passed through by reference, so whatever the data layer
					// assigns to it is visible to the caller after this method returns, and the
					// caller's value is what the data layer receives.
					result = m_dal.SetRetrievedBackup(i_Backup, autoDeleteStatus, ref io_DelName);
				}
			} catch (Selnevel.ManagementConsole.Plugin.Common.Srvc.SrvcException) {
				throw;
			} catch (Exception exception) {
				Selnevel.ManagementConsole.Plugin.Common.Srvc.SrvcTrace.WriteLine(Selnevel.ManagementConsole.Plugin.Common.Srvc.SrvcTrace.TraceLevel.ERROR, Selnevel.ManagementConsole.Plugin.Common.Srvc.SrvcTrace.ErrorString(exception));
			throw new Selnevel.ManagementConsole.Plugin.Common.Srvc.SrvcGeneralException(Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.Common.Definition.ModuleErrId.BLL, ApiCode.Backup.AddBackup, ERR_GENERAL, exception);
		} finally {
				Selnevel.ManagementConsole.Plugin.Common.Srvc.SrvcTrace.WriteLine(Selnevel.ManagementConsole.Plugin.Common.Srvc.SrvcTrace.TraceLevel.DETAILED, Selnevel.ManagementConsole.Plugin.Common.Srvc.SrvcTrace.TraceOutString());
			}
			// Reached only when the data-access call completed, so the value comes from the data
			// layer.
			return result;
		}
		#endregion

		#region | CheckLEABackupFile |
		/// <summary>
		/// CheckLEABackupFile
		/// </summary>
		/// <returns>bool</returns>
		/// <remarks></remarks>
		public bool CheckLEABackupFile() {
			// Takes no arguments and no lock. It returns the data layer's boolean answer and
			// handles exceptions the same way as the other data-access wrappers.
			Selnevel.ManagementConsole.Plugin.Common.Srvc.SrvcTrace.WriteLine(Selnevel.ManagementConsole.Plugin.Common.Srvc.SrvcTrace.TraceLevel.DETAILED, Selnevel.ManagementConsole.Plugin.Common.Srvc.SrvcTrace.TraceInString());
			bool result = false;
			try {
				// A service exception from this call passes through unchanged, and any other
				// exception is logged and wrapped with this method's API code.
				result = m_dal.CheckLEABackupFile();
			} catch (Selnevel.ManagementConsole.Plugin.Common.Srvc.SrvcException) {
				throw;
			} catch (Exception exception) {
				Selnevel.ManagementConsole.Plugin.Common.Srvc.SrvcTrace.WriteLine(Selnevel.ManagementConsole.Plugin.Common.Srvc.SrvcTrace.TraceLevel.ERROR, Selnevel.ManagementConsole.Plugin.Common.Srvc.SrvcTrace.ErrorString(exception));
				throw new Selnevel.ManagementConsole.Plugin.Common.Srvc.SrvcGeneralException(Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.Common.Definition.ModuleErrId.BLL, ApiCode.Backup.CheckLEABackupFile, ERR_GENERAL, exception);
		} finally {
				Selnevel.ManagementConsole.Plugin.Common.Srvc.SrvcTrace.WriteLine(Selnevel.ManagementConsole.Plugin.Common.Srvc.SrvcTrace.TraceLevel.DETAILED, Selnevel.ManagementConsole.Plugin.Common.Srvc.SrvcTrace.TraceOutString());
			}
			// Reached only when the data layer answered without throwing, so the false default is
			// never returned in place of a failure.
			return result;
		}
		#endregion


		#endregion

	}
}
