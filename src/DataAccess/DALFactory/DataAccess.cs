using System;
using System.Reflection;
using Selnevel.ManagementConsole.Plugin.Common.Srvc;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.Common.Definition;
using Selnevel.ManagementConsole.Utility;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DataAccess.IDAL;

namespace Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DataAccess.DALFactory
{
	public sealed class ClassId
	{
		private ClassId(){}

		public static readonly uint DataAccess	= 0x00000100;
	}

	public static class DataAccess
	{
		private const  string APP_SETTINGS_DAL			= "DataAccessLayer";
		private const  string CLASSNAME_PREFIX			= "Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DataAccess.Dal.";
		private const  string ASMNAME_PREFIX			= "Valrotro.Dam.DataAccess.Dal.";
		/// <summary>
		/// The setting is read once, when the type is first used. A change to the configuration
		/// takes effect only after the process restarts.
		/// </summary>
		private static readonly string m_dalName 		= ConfigUtility.GetAppSetting(APP_SETTINGS_DAL);

		/// <summary>
		/// Returns a new instance on each call and never returns null. Failures throw instead.
		/// </summary>
		public static object CreateObject(string i_className)
		{
			object instance = null;

			string assemblyRef	= ASMNAME_PREFIX + m_dalName;
			// Names are built by plain concatenation, so callers pass a class name with a leading
			// dot. For example, a setting of "X" and ".Device" load type "Selnevel...Dal.X.Device"
			// from assembly "Valrotro.Dam.DataAccess.Dal.X".
			string classRef		= CLASSNAME_PREFIX + m_dalName + i_className;
			try
			{
				// CreateInstance returns null rather than throwing when the type is absent from
				// the loaded assembly. The null check turns that case into an exception.
				instance = Assembly.Load(assemblyRef).CreateInstance(classRef);
				if( instance == null ) 
				{
					// This is thrown inside the try, so the catch below wraps it like any load
					// failure.
					throw new SrvcNullReferenceException(
						ModuleErrId.BLL,
						ApiCode.DataAccess.CreateObject,
						"m_dal is null.",
						null );
				}
			}
			catch (Exception e)
			{
				string errMessage = string.Format(
					"Can not Assembly.Load({0}).CreateInstance({1}). Check web.config or dll's name",
					assemblyRef, classRef);
				if(e is ArgumentNullException){
					errMessage += "ArgumentNullException assemblyRef is null.";
				}
				else if(e is System.IO.FileNotFoundException){
					errMessage += "FileNotFoundException assemblyRef is not find.";
				}
				else if(e is System.IO.FileLoadException){
					errMessage += "FileLoadException was not read.";
				}
				else if(e is BadImageFormatException){
					errMessage += "BadImageFormatException assemblyRef is bad assembly.";
				}
				else if(e is SrvcGeneralException)
				{
					errMessage += "Can not find class(object is null).";
				}

				SrvcTrace.WriteLine(
					SrvcTrace.TraceLevel.Error,
					SrvcTrace.ErrorString() );
				SrvcTrace.WriteLine(
					SrvcTrace.TraceLevel.Error,
					errMessage );
				
				// Every failure reaches callers as one exception type. The original exception is
				// kept as the inner exception for diagnosis.
				throw new SrvcModuleNotFoundException(
					ModuleErrId.BLL,
					ApiCode.DataAccess.CreateObject,
					errMessage,
					e );
			}
			return instance;
		}

		/// <summary>
		/// ApplicationLicense object instance 
		/// </summary>
		/// <returns>ApplicationLicense Handling object instance</returns>
		public static IApplicationLicense CreateApplicationLicense()
		{
			// Returns null when the loaded class does not implement the interface, so callers
			// should check for null.
			object instance = null;
			instance = CreateObject(".ApplicationLicense");
			// 引き渡されたインスタンスがインターフェイスと互換性が無い場合はnull
			if (!(instance is IApplicationLicense))
				instance = null;

			return (IApplicationLicense) instance;
		}

		/// <summary>
		/// Device object instance 
		/// </summary>
		/// <returns>Device Handling object instance</returns>
		public static IDevice CreateDevice()
		{
			// Returns null when the loaded class does not implement IDevice.
			object instance = null;
			instance = CreateObject(".Device");
			// 引き渡されたインスタンスがインターフェイスと互換性が無い場合はnull
			if (!(instance is IDevice))
				instance = null;

			return (IDevice) instance;
		}

		/// <summary>
		/// Task object instance 
		/// </summary>
		/// <returns>Task Handling object instance</returns>
		public static ITask CreateTask()
		{
			object instance = null;
			instance = CreateObject(".Task");
			// 引き渡されたインスタンスがインターフェイスと互換性が無い場合はnull
			if (!(instance is ITask))
				instance = null;

			return (ITask) instance;
		}

		/// <summary>
		/// TaskLog object instance 
		/// </summary>
		/// <returns>TaskLog Handling object instance</returns>
		public static ITaskLog CreateTaskLog()
		{
			object instance = null;
			instance = CreateObject(".TaskLog");
			// 引き渡されたインスタンスがインターフェイスと互換性が無い場合はnull
			if (!(instance is ITaskLog))
				instance = null;

			return (ITaskLog) instance;
		}

		/// <summary>
		/// Install object instance 
		/// </summary>
		/// <returns>Install Handling object instance</returns>
		public static IInstaller CreateInstaller()
		{
			object instance = null;
			instance = CreateObject(".Installer");
			// 引き渡されたインスタンスがインターフェイスと互換性が無い場合はnull
			if (!(instance is IInstaller))
				instance = null;

			return (IInstaller) instance;
		}

		/// <summary>
		/// Backup object instance 
		/// </summary>
		/// <returns>Backup Handling object instance</returns>
		public static IBackup CreateBackup()
		{
			object instance = null;
			instance = CreateObject(".Backup");
			// 引き渡されたインスタンスがインターフェイスと互換性が無い場合はnull
			if (!(instance is IBackup))
				instance = null;

			return (IBackup) instance;
		}

		/// <summary>
		/// SettingDataFile object instance 
		/// </summary>
		/// <returns>SettingDataFile Handling object instance</returns>
		public static ISettingDataFile CreateSettingDataFile()
		{
			object instance = null;
			instance = CreateObject(".SettingDataFile");
			// 引き渡されたインスタンスがインターフェイスと互換性が無い場合はnull
			if (!(instance is ISettingDataFile))
				instance = null;

			return (ISettingDataFile) instance;
		}
	}
}
