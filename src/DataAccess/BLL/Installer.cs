/*
 * Wraps a data-access installer object with the installer business logic: script execution,
 * database checks, plugin-version read and write, and per-version migration steps. The object
 * comes from a factory once, is held in a static field, and every Installer instance shares it.
 * Each public method except the constructor writes trace-in, delegates, and writes trace-out in a
 * finally block. Non-service exceptions are wrapped into SrvcGeneralException. The Migrate
 * beginning, data, task and termination steps convert SrvcException into SrvcMigrateException
 * tagged with a version value, while error-process steps rethrow it unchanged. GetPluginVersion
 * checks the stored version record against a schema check, and the 2.0.2 data step first copies
 * in-use authentication settings for local users into the auth-type store.
 */
using Selnevel.ManagementConsole.Plugin.Common.Srvc;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.Common.Definition;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.Common.Exceptions;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DataAccess.DALFactory;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DataAccess.IDAL;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DataAccess.Model;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using Selnevel.ManagementConsole.Plugin.Common.AuthTypeDevDBAccessor.Bll;
using Selnevel.ManagementConsole.Framework.UserManagement.Bll;
using Selnevel.ManagementConsole.Framework.UserManagement.Model;

namespace Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DataAccess.BLL
{
    /// <summary>
	/// インストールロジッククラス
	/// </summary>
	public class Installer
    {
        #region private定数
        /// <summary>
        /// ERR_GENERAL is the message on every SrvcGeneralException this class raises, and
        /// ERR_MIGRATE is the message on every SrvcMigrateException.
        /// </summary>
        private const string  ERR_GENERAL  = "general error.";
		private const string ERR_MIGRATE   = "migrate error.";
        /// <summary>
        /// setAuthType passes this fixed category to both GetAuthType and MergeAuthType, so the
        /// existence check and the write address the same entry.
        /// </summary>
        private const int     WLS_AUTH    = 1;
        #endregion

        #region private static readonly変数
        /// <summary>
        /// データアクセスレイヤより
        /// 生成したインスタンスを格納
        /// </summary>
        private static readonly IInstaller m_dal = DALFactory.DataAccess.CreateInstaller();
        #endregion

        #region private変数
        /// <summary>
        /// Per-instance accessor used only by setAuthType during the 2.0.2 auth migration. Field
        /// initializers run before the constructor body, so the check below already sees this
        /// instance.
        /// </summary>
        private Selnevel.ManagementConsole.Plugin.Common.AuthTypeDevDBAccessor.Bll.AuthTypeDevDBAccessor authTypeDBA
            = new Selnevel.ManagementConsole.Plugin.Common.AuthTypeDevDBAccessor.Bll.AuthTypeDevDBAccessor();
        #endregion

        #region パブリックメソッド
        /// <summary>
		/// コンストラクタ
		/// </summary>
		public Installer()
		{
			// Tracing starts with this type and the information XML file name before any
			// validation, so a constructor failure below is still traced.
			SrvcTrace.TraceStart(
				typeof(Installer),
				InfoXMLFilePath.INFOMATION_XML_FILE_NAME);

			// m_dal is assigned once when the type is initialized. If the factory yields null,
			// every construction fails here instead of at the first DAL call.
			if (m_dal == null)
			{
				throw new SrvcNullReferenceException(
					ModuleErrId.BLL,
					ApiCode.Installer.CTOR,
					"m_dal is null.");
			}

			if (authTypeDBA == null)
			{
				throw new SrvcNullReferenceException(
					ModuleErrId.BLL,
					ApiCode.Installer.CTOR,
					"authTypeDBA is null.");
			}
		}

		/// <summary>
		/// ＤＢ接続分を生成
		/// 接続文字列に基づいて、スクリプトを実行
		/// </summary>
		/// <param name="i_FilePathes">スクリプトファイルパス一覧</param>
		public void SqlScriptExecuter(ArrayList i_FilePathes)
		{
			// The null check below sits outside the try, so a null argument throws without the
			// trace-out line written by the finally block.
			SrvcTrace.WriteLine(SrvcTrace.TraceLevel.API, SrvcTrace.TraceInString());

			// Only null is rejected. An empty list is handed to the DAL as is.
			if (i_FilePathes == null)
			{
				SrvcTrace.WriteLine(SrvcTrace.TraceLevel.ERROR, SrvcTrace.ErrorString());
				SrvcTrace.WriteLine(SrvcTrace.TraceLevel.ERROR, "invalid parameter(FilePathes = null).");
				throw new SrvcInvalidParametertException(
					ModuleErrId.BLL,
					ApiCode.Installer.SqlScriptExecuter,
					"invalid parameter(FilePathes = null).");
			}

			try
			{
				// The caller's list is passed straight through. This class neither copies nor
				// validates the individual paths.
				m_dal.SqlScriptExecuter(i_FilePathes);
				return;
			}
			catch (SrvcException)
			{
				// A SrvcException already carries its module and API codes, so it is logged and
				// rethrown with its original stack.
				SrvcTrace.WriteLine(SrvcTrace.TraceLevel.ERROR, SrvcTrace.ErrorString());
				SrvcTrace.WriteLine(SrvcTrace.TraceLevel.ERROR, "catch & throw SrvcException.");
				throw;
			}
			catch (Exception e)
			{
				// Any other exception is wrapped with this method's API code and ERR_GENERAL,
				// keeping the original as the inner exception.
				SrvcTrace.WriteLine(SrvcTrace.TraceLevel.ERROR, SrvcTrace.ErrorString());
				SrvcTrace.WriteLine(SrvcTrace.TraceLevel.ERROR, "catch Exception. throw SrvcGeneralException.");
				throw new SrvcGeneralException(
					ModuleId.BLL,
					ApiCode.Installer.SqlScriptExecuter,
					ERR_GENERAL,
					e);
			}
			finally
			{
				SrvcTrace.WriteLine(SrvcTrace.TraceLevel.API, SrvcTrace.TraceOutString());
			}
		}

		/// <summary>
		/// ＤＢ接続分を生成
		/// 接続文字列に基づいて、スクリプトを実行
		/// </summary>
		/// <param name="i_FilePath">スクリプトファイルパス</param>
		public void SqlScriptExecuter(string i_FilePath)
		{
			// This single-path overload reuses the list-based DAL call by wrapping the path in a
			// one-element list.
			SrvcTrace.WriteLine(SrvcTrace.TraceLevel.API, SrvcTrace.TraceInString());

			// As in the list overload, the null check comes before the try, so this rejection
			// skips the trace-out line.
			if (i_FilePath == null)
			{
				SrvcTrace.WriteLine(SrvcTrace.TraceLevel.ERROR, SrvcTrace.ErrorString());
				SrvcTrace.WriteLine(SrvcTrace.TraceLevel.ERROR, "invalid parameter(FilePath = null).");
				throw new SrvcInvalidParametertException(
					ModuleErrId.BLL,
					ApiCode.Installer.SqlScriptExecuter,
					"invalid parameter(FilePath = null).");
			}

			// Declared outside the try so the finally block can reach it. It stays null if the
			// failure happens before the list is built.
			ArrayList pathList = null;

			try
			{
				pathList = new System.Collections.ArrayList();
				// For example, a path "setup.sql" becomes a list holding exactly that one entry,
				// which the DAL treats like any caller-supplied list.
				pathList.Add(i_FilePath);

				m_dal.SqlScriptExecuter(pathList);
				return;
			}
			catch (SrvcException)
			{
				SrvcTrace.WriteLine(SrvcTrace.TraceLevel.ERROR, SrvcTrace.ErrorString());
				SrvcTrace.WriteLine(SrvcTrace.TraceLevel.ERROR, "catch & throw SrvcException.");
				throw;
			}
			catch (Exception e)
			{
				SrvcTrace.WriteLine(SrvcTrace.TraceLevel.ERROR, SrvcTrace.ErrorString());
				SrvcTrace.WriteLine(SrvcTrace.TraceLevel.ERROR, "catch Exception. throw SrvcGeneralException.");
				throw new SrvcGeneralException(
					ModuleId.BLL,
					ApiCode.Installer.SqlScriptExecuter,
					ERR_GENERAL,
					e);
			}
			finally
			{
				// The temporary list is emptied and released whether the DAL call returned or
				// threw.
				if (pathList != null)
				{
					pathList.Clear();
					pathList = null;
				}
				SrvcTrace.WriteLine(SrvcTrace.TraceLevel.API, SrvcTrace.TraceOutString());
			}
		}

		/// <summary>
		/// ＤＢ存在確認
		/// </summary>
		/// <returns>true:データベースが存在する場合;false:データベースが存在しない場合</returns>
		public Boolean CheckDataBase()
		{
			SrvcTrace.WriteLine(SrvcTrace.TraceLevel.API, SrvcTrace.TraceInString());

			// Starts as false and is only replaced by the DAL's answer, so the value returned
			// always comes from the DAL.
			Boolean ret = false;

			try
			{
				// DAL呼出し
				ret = m_dal.CheckDataBase();
				return ret;
			}
			catch (SrvcException)
			{
				// Service exceptions pass through unchanged and without an extra error trace here.
				throw;
			}
			catch (Exception e)
			{
				// Other exceptions are traced with their details and wrapped under the
				// CheckDataBase API code.
				SrvcTrace.WriteLine(SrvcTrace.TraceLevel.ERROR, SrvcTrace.ErrorString(e));
				throw new SrvcGeneralException(
					ModuleErrId.BLL,
					ApiCode.Installer.CheckDataBase,
					ERR_GENERAL,
					e);
			}
			finally
			{
				SrvcTrace.WriteLine(SrvcTrace.TraceLevel.API, SrvcTrace.TraceOutString());
			}
			
		}

		/// <summary>
		/// プラグインバージョン取得
		/// </summary>
		/// <returns>PluginVersion</returns>
		public PluginVersion GetPluginVersion()
		{
			SrvcTrace.WriteLine(SrvcTrace.TraceLevel.API, SrvcTrace.TraceInString());

			// Holds either the record returned by the DAL or a new record built below when the DAL
			// returns none.
			PluginVersion pluginVersion = null;

			// Example: a record with V200 and Success whose CheckDataBase_V200 fails is returned
			// as not installed with status Install. The same record with any other status is
			// returned untouched. With no record and a passing 1.0 check, the result is V100 with
			// status Install.
			try
			{
				// DAL呼出し
				pluginVersion = m_dal.GetPluginVersion();

				//case x-A
				if (pluginVersion == null)
				{
					// テーブルあるおよびバージョン情報レコードなし
					pluginVersion = new Model.PluginVersion();

					// When there is no version record, a 1.0 schema check decides between "1.0
					// installed" and "not installed". Either way the status is Install, so a
					// 1.0 database goes through migration rather than being treated as current.
					if (m_dal.CheckDataBase_V1())
					{
						// V1.0のプラグインと判断
						pluginVersion.Version = Definition.INSTALL_VERSION_V100;
					}
					else
					{
						// プラグイン未インストールと判断
						pluginVersion.Version = Definition.INSTALL_VERSION_NOT_INSTALLED;
					}
					// Both no-record outcomes get status Install, so the caller treats the
					// database as needing installation or migration.
					pluginVersion.Status = PluginStatus.Install;
				}
					//case x-B
				else if (
					pluginVersion.Version == Definition.INSTALL_VERSION_V110)
				{
					// テーブルありおよびバージョン情報レコードあり
					// 状態が正常
					if (pluginVersion.Status.Equals(
						PluginStatus.Success))
					{
						// A stored Success status is trusted only if the 1.1 schema check also
						// passes. Otherwise the plugin is reported as not installed, and a fresh
						// install follows.
						if (!m_dal.CheckDataBase_V110())
						{
							// 異常のため、プラグイン未インストールと判断
							pluginVersion.Version = Definition.INSTALL_VERSION_NOT_INSTALLED;
							// The returned object itself is modified, so the caller never sees the
							// stored Success values for a failed schema check.
							pluginVersion.Status  = PluginStatus.Install;
						}
					}
				}
					//case x-C
				else if (
					pluginVersion.Version == Definition.INSTALL_VERSION_V200
					)
				{
					// テーブルありおよび2.0系バージョン情報レコードあり
					// 状態が正常
					if (pluginVersion.Status.Equals(
						PluginStatus.Success))
					{
						// Same rule as for 1.1: a Success record with a failing 2.0 schema check is
						// downgraded to not installed.
						if (!m_dal.CheckDataBase_V200())
						{
							// 異常のため、プラグイン未インストールと判断
							pluginVersion.Version = Definition.INSTALL_VERSION_NOT_INSTALLED;
							pluginVersion.Status  = PluginStatus.Install;
						}
					}
				}
					//case x-D
				else if (
					pluginVersion.Version == Definition.INSTALL_VERSION_V201
					)
				{
					// テーブルありおよび2.0.1レコードあり
					// 状態が正常
					if (pluginVersion.Status.Equals(
						PluginStatus.Success))
					{
						// Same rule for 2.0.1: a Success record with a failing schema check is
						// downgraded to not installed.
						if (!m_dal.CheckDataBase_V201())
						{
							// 異常のため、プラグイン未インストールと判断
							pluginVersion.Version = Definition.INSTALL_VERSION_NOT_INSTALLED;
							pluginVersion.Status = PluginStatus.Install;
						}
					}
				}
					//case x-E
				else if (
					pluginVersion.Version == Definition.INSTALL_VERSION_V202
					)
				{
					// テーブルありおよびV2.0.2レコードあり
					// 状態が正常
					if (pluginVersion.Status.Equals(
						PluginStatus.Success))
					{
						// Same rule for 2.0.2: a Success record with a failing schema check is
						// downgraded to not installed.
						if (!m_dal.CheckDataBase_V202())
						{
							// 異常のため、プラグイン未インストールと判断
							pluginVersion.Version = Definition.INSTALL_VERSION_NOT_INSTALLED;
							pluginVersion.Status = PluginStatus.Install;
						}
					}
				}
					//case x-F
				else if (
					pluginVersion.Version == Definition.INSTALL_VERSION_V203
					)
				{
					// テーブルありおよびV2.0.3レコードあり
					// 状態が正常
					if (pluginVersion.Status.Equals(
						PluginStatus.Success))
					{
						// Same rule for 2.0.3: a Success record with a failing schema check is
						// downgraded to not installed.
						if (!m_dal.CheckDataBase_V203())
						{
							// 異常のため、プラグイン未インストールと判断
							pluginVersion.Version = Definition.INSTALL_VERSION_NOT_INSTALLED;
							pluginVersion.Status = PluginStatus.Install;
						}
					}
				}

				// A record whose status is not Success, or whose version matches none of the
				// branches above, is returned exactly as read from the database.
				return pluginVersion;
			}
			catch (SrvcException)
			{
				// Service exceptions from the DAL or its schema checks reach the caller unchanged.
				throw;
			}
			catch (Exception e)
			{
				// Other exceptions are traced at CATCH level with the full exception text before
				// being wrapped.
				SrvcTrace.WriteLine(SrvcTrace.TraceLevel.CATCH, e.ToString());
				throw new SrvcGeneralException(
					ModuleErrId.BLL,
					ApiCode.Installer.GetPluginVersion,
					ERR_GENERAL,
					e);
			}
			finally
			{
				SrvcTrace.WriteLine(SrvcTrace.TraceLevel.API, SrvcTrace.TraceOutString());
			}
		}

		/// <summary>
		/// プラグインバージョン更新
		/// </summary>
		/// <param name="i_version">プラグインバージョン</param>
		public void SetPluginVersion(PluginVersion i_version)
		{
			SrvcTrace.WriteLine(SrvcTrace.TraceLevel.API, SrvcTrace.TraceInString());

			// A null record is rejected before the try, so no DAL write is attempted and no
			// trace-out line is written.
			if (i_version == null)
			{
				SrvcTrace.WriteLine(SrvcTrace.TraceLevel.ERROR, SrvcTrace.ErrorString());
				SrvcTrace.WriteLine(SrvcTrace.TraceLevel.ERROR, "invalid parameter(PlugVersion = null).");
				throw new SrvcInvalidParametertException(
					ModuleErrId.BLL,
					ApiCode.Installer.SetPluginVersion,
					"invalid parameter(PlugVersion = null).");
			}

			try
			{
				// DAL呼出し
				m_dal.SetPluginVersion(i_version);
				return;
			}
			catch (SrvcException)
			{
				// A DAL service exception is rethrown as is. Only other exceptions become
				// SrvcGeneralException.
				throw;
			}
			catch (Exception e)
			{
				SrvcTrace.WriteLine(SrvcTrace.TraceLevel.CATCH, e.ToString());
				throw new SrvcGeneralException(
					ModuleErrId.BLL,
					ApiCode.Installer.SetPluginVersion,
					ERR_GENERAL,
					e);
			}
			finally
			{
				SrvcTrace.WriteLine(SrvcTrace.TraceLevel.API, SrvcTrace.TraceOutString());
			}
		}


		/// <summary>
		/// バージョン間の移行：開始処理
		/// </summary>
		public void MigrateBeginning()
		{
			// First step of the unsuffixed migration chain. Its siblings here are MigrateData,
			// MigrateTask, MigrateTermination and MigrateErrorProcess.
			SrvcTrace.WriteLine(SrvcTrace.TraceLevel.API, SrvcTrace.TraceInString());

			try
			{
				// DAL呼出し
				m_dal.MigrateBeginning();

				return;
			}
			catch (SrvcException except)
			{
				SrvcTrace.WriteLine(SrvcTrace.TraceLevel.CATCH, except.ToString());
				// The DAL's service exception becomes the inner exception of a migrate exception
				// tagged Version100. Every step of the unsuffixed chain uses the same tag.
				throw new SrvcMigrateException(
					ModuleErrId.BLL,
					ApiCode.Installer.MigrateBeginning,
					ERR_MIGRATE,
					except,
					ExecuteMigrateVersion.Version100);
			}
			catch (Exception e)
			{
				SrvcTrace.WriteLine(SrvcTrace.TraceLevel.CATCH, e.ToString());
				// Non-service exceptions become SrvcGeneralException rather than a migrate
				// exception, so a caller that branches on SrvcMigrateException sees only DAL
				// service failures.
				throw new SrvcGeneralException(
					ModuleErrId.BLL,
					ApiCode.Installer.MigrateBeginning,
					ERR_GENERAL,
					e);
			}
			finally
			{
				SrvcTrace.WriteLine(SrvcTrace.TraceLevel.API, SrvcTrace.TraceOutString());
			}
		}


		/// <summary>
		/// プラグインデータアップデート
		/// </summary>
		public void MigrateData()
		{
			// Same wrap rules as MigrateBeginning: a service failure becomes SrvcMigrateException
			// tagged Version100, and anything else becomes SrvcGeneralException.
			SrvcTrace.WriteLine(SrvcTrace.TraceLevel.API, SrvcTrace.TraceInString());

			try
			{
				// DAL呼出し
				m_dal.MigrateData();

				return;
			}
			catch (SrvcException except)
			{
				SrvcTrace.WriteLine(SrvcTrace.TraceLevel.CATCH, except.ToString());
				throw new SrvcMigrateException(
					ModuleErrId.BLL,
					ApiCode.Installer.MigrateData,
					ERR_MIGRATE,
					except,
					ExecuteMigrateVersion.Version100);
			}
			catch (Exception e)
			{
				SrvcTrace.WriteLine(SrvcTrace.TraceLevel.CATCH, e.ToString());
				throw new SrvcGeneralException(
					ModuleErrId.BLL,
					ApiCode.Installer.MigrateData,
					ERR_GENERAL,
					e);
			}
			finally
			{
				SrvcTrace.WriteLine(SrvcTrace.TraceLevel.API, SrvcTrace.TraceOutString());
			}
		}


		/// <summary>
		/// バージョン間の移行：タスク情報反映
		/// </summary>
		public void MigrateTask()
		{
			// MigrateTask exists only in the unsuffixed chain. The _from chains go straight from
			// data to termination.
			SrvcTrace.WriteLine(SrvcTrace.TraceLevel.API, SrvcTrace.TraceInString());

			try
			{
				// DAL呼出し
				m_dal.MigrateTask();

				return;
			}
			catch (SrvcException except)
			{
				SrvcTrace.WriteLine(SrvcTrace.TraceLevel.CATCH, except.ToString());
				// Tagged Version100 like the other unsuffixed steps.
				throw new SrvcMigrateException(
					ModuleErrId.BLL,
					ApiCode.Installer.MigrateTask,
					ERR_MIGRATE,
					except,
					ExecuteMigrateVersion.Version100);
			}
			catch (Exception e)
			{
				SrvcTrace.WriteLine(SrvcTrace.TraceLevel.CATCH, e.ToString());
				throw new SrvcGeneralException(
					ModuleErrId.BLL,
					ApiCode.Installer.MigrateTask,
					ERR_GENERAL,
					e);
			}
			finally
			{
				SrvcTrace.WriteLine(SrvcTrace.TraceLevel.API, SrvcTrace.TraceOutString());
			}
		}


		/// <summary>
		/// バージョン間の移行：終了処理
		/// </summary>
		public void MigrateTermination()
		{
			// Final unsuffixed step. It uses the same wrap and tag rules as the earlier steps.
			SrvcTrace.WriteLine(SrvcTrace.TraceLevel.API, SrvcTrace.TraceInString());

			try
			{
				// DAL呼出し
				m_dal.MigrateTermination();

				return;
			}
			catch (SrvcException except)
			{
				SrvcTrace.WriteLine(SrvcTrace.TraceLevel.CATCH, except.ToString());
				throw new SrvcMigrateException(
					ModuleErrId.BLL,
					ApiCode.Installer.MigrateTermination,
					ERR_MIGRATE,
					except,
					ExecuteMigrateVersion.Version100);
			}
			catch (Exception e)
			{
				SrvcTrace.WriteLine(SrvcTrace.TraceLevel.CATCH, e.ToString());
				throw new SrvcGeneralException(
					ModuleErrId.BLL,
					ApiCode.Installer.MigrateTermination,
					ERR_GENERAL,
					e);
			}
			finally
			{
				SrvcTrace.WriteLine(SrvcTrace.TraceLevel.API, SrvcTrace.TraceOutString());
			}
		}


		/// <summary>
		/// バージョン間の移行：エラー処理
		/// </summary>
		public void MigrateErrorProcess()
		{
			// Error step of the unsuffixed chain. Unlike the steps above, it does not convert
			// service exceptions into migrate exceptions.
			SrvcTrace.WriteLine(SrvcTrace.TraceLevel.API, SrvcTrace.TraceInString());

			try
			{
				// DAL呼出し
				m_dal.MigrateErrorProcess();

				return;
			}
			catch (SrvcException)
			{
				// A failure while handling a migration error reaches the caller as the original
				// SrvcException, not tagged with any version.
				throw;
			}
			catch (Exception e)
			{
				SrvcTrace.WriteLine(SrvcTrace.TraceLevel.CATCH, e.ToString());
				throw new SrvcGeneralException(
					ModuleErrId.BLL,
					ApiCode.Installer.MigrateErrorProcess,
					ERR_GENERAL,
					e);
			}
			finally
			{
				SrvcTrace.WriteLine(SrvcTrace.TraceLevel.API, SrvcTrace.TraceOutString());
			}
		}


		/// <summary>
		/// バージョン間の移行：開始処理(MigrateBeginning)
		/// </summary>
		public void MigrateBeginning_from110()
		{
			// Starts the chain for a 1.1 database: beginning, data, termination, and an error
			// process if something fails.
			SrvcTrace.WriteLine(SrvcTrace.TraceLevel.API, SrvcTrace.TraceInString());

			try
			{
				// DAL呼出し
				m_dal.MigrateBeginning_from110();

				return;
			}
			catch (SrvcException except)
			{
				SrvcTrace.WriteLine(SrvcTrace.TraceLevel.CATCH, except.ToString());
				// Failures in the 1.1 chain are tagged v110 so the caller can select the matching
				// _from110 error process.
				throw new SrvcMigrateException(
					ModuleErrId.BLL,
					ApiCode.Installer.MigrateBeginning_from110,
					ERR_MIGRATE,
					except,
					ExecuteMigrateVersion.v110);
			}
			catch (Exception e)
			{
				SrvcTrace.WriteLine(SrvcTrace.TraceLevel.CATCH, e.ToString());
				throw new SrvcGeneralException(
					ModuleErrId.BLL,
					ApiCode.Installer.MigrateBeginning_from110,
					ERR_GENERAL,
					e);
			}
			finally
			{
				SrvcTrace.WriteLine(SrvcTrace.TraceLevel.API, SrvcTrace.TraceOutString());
			}			
		}


		/// <summary>
		/// バージョン間の移行：プラグインデータアップデート(MigrateDataSend)
		/// </summary>
		public void MigrateData_from110()
		{
			SrvcTrace.WriteLine(SrvcTrace.TraceLevel.API, SrvcTrace.TraceInString());

			try
			{
				// DAL呼出し
				m_dal.MigrateData_from110();

				return;
			}
			catch (SrvcException except)
			{
				SrvcTrace.WriteLine(SrvcTrace.TraceLevel.CATCH, except.ToString());
				// Data-step service failures in this chain carry the v110 tag like the beginning
				// step.
				throw new SrvcMigrateException(
					ModuleErrId.BLL,
					ApiCode.Installer.MigrateData_from110,
					ERR_MIGRATE,
					except,
					ExecuteMigrateVersion.v110);
			}
			catch (Exception e)
			{
				SrvcTrace.WriteLine(SrvcTrace.TraceLevel.CATCH, e.ToString());
				throw new SrvcGeneralException(
					ModuleErrId.BLL,
					ApiCode.Installer.MigrateData_from110,
					ERR_GENERAL,
					e);
			}
			finally
			{
				SrvcTrace.WriteLine(SrvcTrace.TraceLevel.API, SrvcTrace.TraceOutString());
			}			
		}

		
		/// <summary>
		/// バージョン間の移行：終了処理(MigrateTermination)
		/// </summary>
		public void MigrateTermination_from110()
		{
			SrvcTrace.WriteLine(SrvcTrace.TraceLevel.API, SrvcTrace.TraceInString());

			try
			{
				// DAL呼出し
				m_dal.MigrateTermination_from110();

				return;
			}
			catch (SrvcException except)
			{
				SrvcTrace.WriteLine(SrvcTrace.TraceLevel.CATCH, except.ToString());
				// Termination failures are tagged v110 too, so every failing step of the 1.1 chain
				// reports the same version.
				throw new SrvcMigrateException(
					ModuleErrId.BLL,
					ApiCode.Installer.MigrateTermination_from110,
					ERR_MIGRATE,
					except,
					ExecuteMigrateVersion.v110);
			}
			catch (Exception e)
			{
				SrvcTrace.WriteLine(SrvcTrace.TraceLevel.CATCH, e.ToString());
				throw new SrvcGeneralException(
					ModuleErrId.BLL,
					ApiCode.Installer.MigrateTermination_from110,
					ERR_GENERAL,
					e);
			}
			finally
			{
				SrvcTrace.WriteLine(SrvcTrace.TraceLevel.API, SrvcTrace.TraceOutString());
			}
		}


		/// <summary>
		/// バージョン間の移行：エラー処理(MigrateErrorProcess)
		/// </summary>
		public void MigrateErrorProcess_from110()
		{
			SrvcTrace.WriteLine(SrvcTrace.TraceLevel.API, SrvcTrace.TraceInString());

			try
			{
				// DAL呼出し
				m_dal.MigrateErrorProcess_from110();

				return;
			}
			catch (SrvcException)
			{
				// Service exceptions from the 1.1 error process are rethrown unchanged.
				throw;
			}
			catch (Exception e)
			{
				SrvcTrace.WriteLine(SrvcTrace.TraceLevel.CATCH, e.ToString());
				throw new SrvcGeneralException(
					ModuleErrId.BLL,
					ApiCode.Installer.MigrateErrorProcess_from110,
					ERR_GENERAL,
					e);
			}
			finally
			{
				SrvcTrace.WriteLine(SrvcTrace.TraceLevel.API, SrvcTrace.TraceOutString());
			}			
		}


		/// <summary>
		/// バージョン間の移行：開始処理(MigrateBeginning)
		/// </summary>
		public void MigrateBeginning_from200()
		{
			// Starts the 2.0 chain. Its steps mirror the 1.1 chain, with v200 tags and _from200
			// DAL calls.
			SrvcTrace.WriteLine(SrvcTrace.TraceLevel.API, SrvcTrace.TraceInString());

			try
			{
				// DAL呼出し
				m_dal.MigrateBeginning_from200();

				return;
			}
			catch (SrvcException except)
			{
				SrvcTrace.WriteLine(SrvcTrace.TraceLevel.CATCH, except.ToString());
				// Failures in the 2.0 chain are tagged v200 so the caller can select the matching
				// _from200 error process.
				throw new SrvcMigrateException(
					ModuleErrId.BLL,
					ApiCode.Installer.MigrateBeginning_from200,
					ERR_MIGRATE,
					except,
					ExecuteMigrateVersion.v200);
			}
			catch (Exception e)
			{
				SrvcTrace.WriteLine(SrvcTrace.TraceLevel.CATCH, e.ToString());
				throw new SrvcGeneralException(
					ModuleErrId.BLL,
					ApiCode.Installer.MigrateBeginning_from200,
					ERR_GENERAL,
					e);
			}
			finally
			{
				SrvcTrace.WriteLine(SrvcTrace.TraceLevel.API, SrvcTrace.TraceOutString());
			}			
		}


		/// <summary>
		/// バージョン間の移行：プラグインデータアップデート(MigrateDataSend)
		/// </summary>
		public void MigrateData_from200()
		{
			SrvcTrace.WriteLine(SrvcTrace.TraceLevel.API, SrvcTrace.TraceInString());

			try
			{
				// DAL呼出し
				m_dal.MigrateData_from200();

				return;
			}
			catch (SrvcException except)
			{
				SrvcTrace.WriteLine(SrvcTrace.TraceLevel.CATCH, except.ToString());
				// Data-step service failures are tagged v200.
				throw new SrvcMigrateException(
					ModuleErrId.BLL,
					ApiCode.Installer.MigrateData_from200,
					ERR_MIGRATE,
					except,
					ExecuteMigrateVersion.v200);
			}
			catch (Exception e)
			{
				SrvcTrace.WriteLine(SrvcTrace.TraceLevel.CATCH, e.ToString());
				throw new SrvcGeneralException(
					ModuleErrId.BLL,
					ApiCode.Installer.MigrateData_from200,
					ERR_GENERAL,
					e);
			}
			finally
			{
				SrvcTrace.WriteLine(SrvcTrace.TraceLevel.API, SrvcTrace.TraceOutString());
			}			
		}

		
		/// <summary>
		/// バージョン間の移行：終了処理(MigrateTermination)
		/// </summary>
		public void MigrateTermination_from200()
		{
			SrvcTrace.WriteLine(SrvcTrace.TraceLevel.API, SrvcTrace.TraceInString());

			try
			{
				// DAL呼出し
				m_dal.MigrateTermination_from200();

				return;
			}
			catch (SrvcException except)
			{
				SrvcTrace.WriteLine(SrvcTrace.TraceLevel.CATCH, except.ToString());
				// Termination failures are tagged v200.
				throw new SrvcMigrateException(
					ModuleErrId.BLL,
					ApiCode.Installer.MigrateTermination_from200,
					ERR_MIGRATE,
					except,
					ExecuteMigrateVersion.v200);
			}
			catch (Exception e)
			{
				SrvcTrace.WriteLine(SrvcTrace.TraceLevel.CATCH, e.ToString());
				throw new SrvcGeneralException(
					ModuleErrId.BLL,
					ApiCode.Installer.MigrateTermination_from200,
					ERR_GENERAL,
					e);
			}
			finally
			{
				SrvcTrace.WriteLine(SrvcTrace.TraceLevel.API, SrvcTrace.TraceOutString());
			}
		}


		/// <summary>
		/// バージョン間の移行：エラー処理(MigrateErrorProcess)
		/// </summary>
		public void MigrateErrorProcess_from200()
		{
			SrvcTrace.WriteLine(SrvcTrace.TraceLevel.API, SrvcTrace.TraceInString());

			try
			{
				// DAL呼出し
				m_dal.MigrateErrorProcess_from200();

				return;
			}
			catch (SrvcException)
			{
				// The 2.0 error process passes service exceptions through unchanged.
				throw;
			}
			catch (Exception e)
			{
				SrvcTrace.WriteLine(SrvcTrace.TraceLevel.CATCH, e.ToString());
				throw new SrvcGeneralException(
					ModuleErrId.BLL,
					ApiCode.Installer.MigrateErrorProcess_from200,
					ERR_GENERAL,
					e);
			}
			finally
			{
				SrvcTrace.WriteLine(SrvcTrace.TraceLevel.API, SrvcTrace.TraceOutString());
			}			
		}


		/// <summary>
		/// バージョン間の移行：開始処理(MigrateBeginning)
		/// </summary>
		public void MigrateBeginning_from201()
		{
			// Starts the 2.0.1 chain, which mirrors the earlier chains with v201 tags and _from201
			// DAL calls.
			SrvcTrace.WriteLine(SrvcTrace.TraceLevel.API, SrvcTrace.TraceInString());

			try
			{
				// DAL呼出し
				m_dal.MigrateBeginning_from201();

				return;
			}
			catch (SrvcException except)
			{
				SrvcTrace.WriteLine(SrvcTrace.TraceLevel.CATCH, except.ToString());
				// Failures in the 2.0.1 chain are tagged v201 so the caller can select the
				// matching _from201 error process.
				throw new SrvcMigrateException(
					ModuleErrId.BLL,
					ApiCode.Installer.MigrateBeginning_from201,
					ERR_MIGRATE,
					except,
					ExecuteMigrateVersion.v201);
			}
			catch (Exception e)
			{
				SrvcTrace.WriteLine(SrvcTrace.TraceLevel.CATCH, e.ToString());
				throw new SrvcGeneralException(
					ModuleErrId.BLL,
					ApiCode.Installer.MigrateBeginning_from201,
					ERR_GENERAL,
					e);
			}
			finally
			{
				SrvcTrace.WriteLine(SrvcTrace.TraceLevel.API, SrvcTrace.TraceOutString());
			}			
		}


		/// <summary>
		/// バージョン間の移行：プラグインデータアップデート(MigrateData)
		/// </summary>
		public void MigrateData_from201()
		{
			SrvcTrace.WriteLine(SrvcTrace.TraceLevel.API, SrvcTrace.TraceInString());

			try
			{
				// DAL呼出し
				m_dal.MigrateData_from201();

				return;
			}
			catch (SrvcException except)
			{
				SrvcTrace.WriteLine(SrvcTrace.TraceLevel.CATCH, except.ToString());
				// Data-step service failures are tagged v201.
				throw new SrvcMigrateException(
					ModuleErrId.BLL,
					ApiCode.Installer.MigrateData_from201,
					ERR_MIGRATE,
					except,
					ExecuteMigrateVersion.v201);
			}
			catch (Exception e)
			{
				SrvcTrace.WriteLine(SrvcTrace.TraceLevel.CATCH, e.ToString());
				throw new SrvcGeneralException(
					ModuleErrId.BLL,
					ApiCode.Installer.MigrateData_from201,
					ERR_GENERAL,
					e);
			}
			finally
			{
				SrvcTrace.WriteLine(SrvcTrace.TraceLevel.API, SrvcTrace.TraceOutString());
			}			
		}

		
		/// <summary>
		/// バージョン間の移行：終了処理(MigrateTermination)
		/// </summary>
		public void MigrateTermination_from201()
		{
			SrvcTrace.WriteLine(SrvcTrace.TraceLevel.API, SrvcTrace.TraceInString());

			try
			{
				// DAL呼出し
				m_dal.MigrateTermination_from201();

				return;
			}
			catch (SrvcException except)
			{
				SrvcTrace.WriteLine(SrvcTrace.TraceLevel.CATCH, except.ToString());
				// Termination failures are tagged v201.
				throw new SrvcMigrateException(
					ModuleErrId.BLL,
					ApiCode.Installer.MigrateTermination_from201,
					ERR_MIGRATE,
					except,
					ExecuteMigrateVersion.v201);
			}
			catch (Exception e)
			{
				SrvcTrace.WriteLine(SrvcTrace.TraceLevel.CATCH, e.ToString());
				throw new SrvcGeneralException(
					ModuleErrId.BLL,
					ApiCode.Installer.MigrateTermination_from201,
					ERR_GENERAL,
					e);
			}
			finally
			{
				SrvcTrace.WriteLine(SrvcTrace.TraceLevel.API, SrvcTrace.TraceOutString());
			}
		}


		/// <summary>
		/// バージョン間の移行：エラー処理(MigrateErrorProcess)
		/// </summary>
		public void MigrateErrorProcess_from201()
		{
			SrvcTrace.WriteLine(SrvcTrace.TraceLevel.API, SrvcTrace.TraceInString());

			try
			{
				// DAL呼出し
				m_dal.MigrateErrorProcess_from201();

				return;
			}
			catch (SrvcException)
			{
				// The 2.0.1 error process passes service exceptions through unchanged.
				throw;
			}
			catch (Exception e)
			{
				SrvcTrace.WriteLine(SrvcTrace.TraceLevel.CATCH, e.ToString());
				throw new SrvcGeneralException(
					ModuleErrId.BLL,
					ApiCode.Installer.MigrateErrorProcess_from201,
					ERR_GENERAL,
					e);
			}
			finally
			{
				SrvcTrace.WriteLine(SrvcTrace.TraceLevel.API, SrvcTrace.TraceOutString());
			}			
		}

		/// <summary>
		/// バージョン間の移行：プラグインデータアップデート(MigrateDataSend)
		/// </summary>
		public void MigrateData_from202()
		{
			// The 2.0.2 group in this class has only this data step and an error process. There is
			// no beginning or termination method for it.
			SrvcTrace.WriteLine(SrvcTrace.TraceLevel.API, SrvcTrace.TraceInString());

			// Order matters: the auth migration runs first, and if it throws, the DAL's 2.0.2 data
			// update is not attempted.
			try
			{
				// Auth移行
				this.migration_Auth();

				// DAL呼出し
				m_dal.MigrateData_from202();

				return;
			}
			catch (SrvcException except)
			{
				SrvcTrace.WriteLine(SrvcTrace.TraceLevel.CATCH, except.ToString());
				// Failures in the 2.0.2 data step, including the auth migration, are tagged
				// v202.
				throw new SrvcMigrateException(
					ModuleErrId.BLL,
					ApiCode.Installer.MigrateData_from202,
					ERR_MIGRATE,
					except,
					ExecuteMigrateVersion.v202);
			}
			catch (Exception e)
			{
				SrvcTrace.WriteLine(SrvcTrace.TraceLevel.CATCH, e.ToString());
				throw new SrvcGeneralException(
					ModuleErrId.BLL,
					ApiCode.Installer.MigrateData_from202,
					ERR_GENERAL,
					e);
			}
			finally
			{
				SrvcTrace.WriteLine(SrvcTrace.TraceLevel.API, SrvcTrace.TraceOutString());
			}			
		}

		/// <summary>
		/// バージョン間の移行：エラー処理
		/// </summary>
		public void MigrateErrorProcess_from202()
		{
			// Error step for 2.0.2. Like the other error steps, it rethrows service exceptions
			// unchanged.
			SrvcTrace.WriteLine(SrvcTrace.TraceLevel.API, SrvcTrace.TraceInString());

			try
			{
				// DAL呼出し
				m_dal.MigrateErrorProcess_from202();

				return;
			}
			catch (SrvcException)
			{
				throw;
			}
			catch (Exception e)
			{
				SrvcTrace.WriteLine(SrvcTrace.TraceLevel.CATCH, e.ToString());
				throw new SrvcGeneralException(
					ModuleErrId.BLL,
					ApiCode.Installer.MigrateErrorProcess_from202,
					ERR_GENERAL,
					e);
			}
			finally
			{
				SrvcTrace.WriteLine(SrvcTrace.TraceLevel.API, SrvcTrace.TraceOutString());
			}
		}

		/// <summary>
		/// バージョン間の移行：開始処理(MigrateBeginning)
		/// </summary>
		public void MigrateBeginning_from203()
		{
			// Starts the 2.0.3 chain: beginning, data, termination and error process, with v203
			// tags.
			SrvcTrace.WriteLine(SrvcTrace.TraceLevel.API, SrvcTrace.TraceInString());

			try
			{
				// DAL呼出し
				m_dal.MigrateBeginning_from203();

				return;
			}
			catch (SrvcException except)
			{
				SrvcTrace.WriteLine(SrvcTrace.TraceLevel.CATCH, except.ToString());
				// Failures in the 2.0.3 chain are tagged v203 so the caller can select the
				// matching _from203 error process.
				throw new SrvcMigrateException(
					ModuleErrId.BLL,
					ApiCode.Installer.MigrateBeginning_from203,
					ERR_MIGRATE,
					except,
					ExecuteMigrateVersion.v203);
			}
			catch (Exception e)
			{
				SrvcTrace.WriteLine(SrvcTrace.TraceLevel.CATCH, e.ToString());
				throw new SrvcGeneralException(
					ModuleErrId.BLL,
					ApiCode.Installer.MigrateBeginning_from203,
					ERR_GENERAL,
					e);
			}
			finally
			{
				SrvcTrace.WriteLine(SrvcTrace.TraceLevel.API, SrvcTrace.TraceOutString());
			}
		}


		/// <summary>
		/// バージョン間の移行：プラグインデータアップデート(MigrateData)
		/// </summary>
		public void MigrateData_from203()
		{
			SrvcTrace.WriteLine(SrvcTrace.TraceLevel.API, SrvcTrace.TraceInString());

			try
			{
				// DAL呼出し
				m_dal.MigrateData_from203();

				return;
			}
			catch (SrvcException except)
			{
				SrvcTrace.WriteLine(SrvcTrace.TraceLevel.CATCH, except.ToString());
				// Data-step service failures are tagged v203.
				throw new SrvcMigrateException(
					ModuleErrId.BLL,
					ApiCode.Installer.MigrateData_from203,
					ERR_MIGRATE,
					except,
					ExecuteMigrateVersion.v203);
			}
			catch (Exception e)
			{
				SrvcTrace.WriteLine(SrvcTrace.TraceLevel.CATCH, e.ToString());
				throw new SrvcGeneralException(
					ModuleErrId.BLL,
					ApiCode.Installer.MigrateData_from203,
					ERR_GENERAL,
					e);
			}
			finally
			{
				SrvcTrace.WriteLine(SrvcTrace.TraceLevel.API, SrvcTrace.TraceOutString());
			}
		}


		/// <summary>
		/// バージョン間の移行：終了処理(MigrateTermination)
		/// </summary>
		public void MigrateTermination_from203()
		{
			SrvcTrace.WriteLine(SrvcTrace.TraceLevel.API, SrvcTrace.TraceInString());

			try
			{
				// DAL呼出し
				m_dal.MigrateTermination_from203();

				return;
			}
			catch (SrvcException except)
			{
				SrvcTrace.WriteLine(SrvcTrace.TraceLevel.CATCH, except.ToString());
				// Termination failures are tagged v203.
				throw new SrvcMigrateException(
					ModuleErrId.BLL,
					ApiCode.Installer.MigrateTermination_from203,
					ERR_MIGRATE,
					except,
					ExecuteMigrateVersion.v203);
			}
			catch (Exception e)
			{
				SrvcTrace.WriteLine(SrvcTrace.TraceLevel.CATCH, e.ToString());
				throw new SrvcGeneralException(
					ModuleErrId.BLL,
					ApiCode.Installer.MigrateTermination_from203,
					ERR_GENERAL,
					e);
			}
			finally
			{
				SrvcTrace.WriteLine(SrvcTrace.TraceLevel.API, SrvcTrace.TraceOutString());
			}
		}


		/// <summary>
		/// バージョン間の移行：エラー処理(MigrateErrorProcess)
		/// </summary>
		public void MigrateErrorProcess_from203()
		{
			SrvcTrace.WriteLine(SrvcTrace.TraceLevel.API, SrvcTrace.TraceInString());

			try
			{
				// DAL呼出し
				m_dal.MigrateErrorProcess_from203();

				return;
			}
			catch (SrvcException)
			{
				// The 2.0.3 error process passes service exceptions through unchanged.
				throw;
			}
			catch (Exception e)
			{
				SrvcTrace.WriteLine(SrvcTrace.TraceLevel.CATCH, e.ToString());
				throw new SrvcGeneralException(
					ModuleErrId.BLL,
					ApiCode.Installer.MigrateErrorProcess_from203,
					ERR_GENERAL,
					e);
			}
			finally
			{
				SrvcTrace.WriteLine(SrvcTrace.TraceLevel.API, SrvcTrace.TraceOutString());
			}
		}

		#endregion

		#region プライベートメソッド
		/// <summary>
		/// プラグインの配置フォルダパスの取得
		/// </summary>
		/// <remarks>
		/// プラグインの配置フォルダのフルパスを返却する。
		/// </remarks>
		/// <returns>プラグインの配置フォルダのフルパス</returns>
		private string getDirectoryPath()
		{

			// 実行アセンブリよりフルパスを取得
			Uri fullpath = new Uri(Assembly.GetExecutingAssembly().CodeBase);
			string path = System.IO.Path.GetDirectoryName(fullpath.LocalPath);

			return path;

		}
		#endregion

		#region Auth移行

		/// <summary>
		/// Auth移行
		/// </summary>
		private void migration_Auth()
		{
			// 使用中認証方式取得
			List<Model.DeviceAuthentication> useNowAuthModelList = m_dal.GetUseNowAuthModelList();

			// ローカルユーザ一覧取得
			List<Int64> userIDList = getUserIDList();

			// ローカルユーザに紐づく使用中認証方式取得
			if ((useNowAuthModelList != null)
			 && (useNowAuthModelList.Count > 0))
			{
				//上記取得結果に、認証方式情報取得（[AuthTypeDevDBAccessor]）を行う
				List<Model.DeviceAuthentication> setModelList = useNowAuth_UserCheck(userIDList, useNowAuthModelList);
				// 認証方式情報取得（[AuthTypeDevDBAccessor]）を行う
				if (setModelList != null)
				{
					// Reached only when the DAL returned at least one in-use entry. The local user
					// list is fetched before that test, even when nothing follows. If no entry
					// matches a local user, the list is empty and setAuthType writes nothing.
					setAuthType(setModelList);
				}
			}
		}

		#region 使用中認証方式情報の取得

		/// <summary>
		/// ローカルユーザ一覧情報取得処理
		/// [User].[GetLocalUsers]()を呼び出す
		/// </summary>
		/// <returns>List<Int64></returns>
		private List<Int64> getUserIDList()
		{
			// Collects the IDs of local users so that in-use auth entries can be matched against
			// them.
			SrvcTrace.WriteLine(SrvcTrace.TraceLevel.API, SrvcTrace.TraceInString());

			// The user lookup runs before the try, so an exception from it propagates without
			// wrapping and without this method's trace-out line.
			List<UserInformation> userInfoList = (new User()).GetLocalUsers();
			List<Int64> userIDList = new List<long>();
			try
			{
				// Each user's ID is copied in the order returned. Duplicates, if any, are kept,
				// and Contains in the caller still works with them.
				foreach (UserInformation user in userInfoList)
				{
					userIDList.Add(user.UserId);
				}
				return userIDList;
			}
			catch (Exception e)
			{
				SrvcTrace.WriteLine(SrvcTrace.TraceLevel.ERROR, SrvcTrace.ErrorString(e));
				// Failures are reported under the MigrateData_from202 API code, the chain whose
				// auth migration calls this helper.
				throw new SrvcGeneralException(
					ModuleErrId.BLL,
					ApiCode.Installer.MigrateData_from202,
					ERR_GENERAL,
					e);
			}
			finally
			{
				SrvcTrace.WriteLine(SrvcTrace.TraceLevel.API, SrvcTrace.TraceOutString());
			}
		}


		
		/// <summary>
		/// 使用中認証チェック処理
		/// ①使用中認証情報　－　[DeviceAuthenticationDBAccessor].[GetUseNowAuthModelList]）
		/// ②ローカルユーザ一覧　－　[User].[GetLocalUsers]()
		///  における UserIDを比較し、
		/// 一致した場合、
		///	使用中認証情報（① - [DeviceAuthenticationDBAccessor].[GetUseNowAuthModelList]）の　
		///  GetUseNowAuthModelListモデルデータ群をInsertで登録する
		/// </summary>
		/// <param name="i_userIDList"> ローカルユーザ一覧 </param>
		/// <param name="i_useNowAuthList"> 使用中認証情報</param>
		/// <returns>List<> Insert対象GetUseNowAuthModelListモデルデータ群</returns>
		private List<Model.DeviceAuthentication> useNowAuth_UserCheck(
					   List<Int64> i_userIDList,
					   List<Model.DeviceAuthentication> i_useNowAuthList)
		{
			// Filled with new model objects, so setAuthType never works on the DAL-returned
			// instances.
			List<Model.DeviceAuthentication> useNowAuthList
				= new List<Model.DeviceAuthentication>();
			try
			{
				// 使用中認証情報のUserIDループ開始
				foreach (Model.DeviceAuthentication useNowAuthModel in i_useNowAuthList)
				{
					// A fresh model is built for every entry but added only on a match. Only
					// UserID, DeviceID and UseNowAuthType are copied, and other properties keep
					// their defaults.
					Model.DeviceAuthentication setUseNowAuthModel = new Model.DeviceAuthentication();
					// ローカルユーザのUserIDと一致するか確認
					if (i_userIDList.Contains(useNowAuthModel.UserID))
					{
						//setModelに使用中認証情報の内容を設定する
						setUseNowAuthModel.UserID = useNowAuthModel.UserID;
						// Example: with in-use entries for users 5 and 9 and local users 5 and 7,
						// only the user 5 entry is copied. The search is linear, so the cost grows
						// with both list sizes.
						setUseNowAuthModel.DeviceID = useNowAuthModel.DeviceID;
						setUseNowAuthModel.UseNowAuthType = useNowAuthModel.UseNowAuthType;
						////取得【クラスへ登録】
						useNowAuthList.Add(setUseNowAuthModel);
					}
				}
				//ローカルユーザデータListを取得
				return useNowAuthList;
			}
			catch (Exception e)
			{
				SrvcTrace.WriteLine(SrvcTrace.TraceLevel.ERROR, SrvcTrace.ErrorString(e));
				throw new SrvcGeneralException(
					ModuleErrId.BLL,
					ApiCode.Installer.MigrateData_from202,
					ERR_GENERAL,
					e);
			}
			finally
			{
				// Trace-out is written on both the return path and the throw path.
				SrvcTrace.WriteLine(SrvcTrace.TraceLevel.API, SrvcTrace.TraceOutString());
			}
		}

		#endregion

		#region 認証方式情報の取得、登録

		/// <summary>
		/// 認証情報登録
		/// ①認証方式情報　－　[AuthTypeDevDBAccessor].[GetAuthType]
		/// を行い、データが存在しない場合、Insertを実行する
		/// </summary>
		/// <param name="i_authTypeList"> 認証方式情報 </param>
		private void setAuthType(List<Model.DeviceAuthentication> i_authTypeList)
		{
			try
			{
				// Each filtered entry is handled on its own, so one device and user pair can be
				// written while another is skipped.
				foreach (Model.DeviceAuthentication i_authType in i_authTypeList)
				{
					// A result of 0 leads to a write. Any other result leaves the stored entry as
					// it is, so an existing setting is never overwritten by the migration.
					if (authTypeDBA.GetAuthType(i_authType.DeviceID,
												i_authType.UserID,
												WLS_AUTH) == 0)
					{
						// 認証方式の設定
						Model.DeviceAuthentication setAuthModel = new Model.DeviceAuthentication();
						// The in-use auth type is stored in its integer form, which is the value
						// type MergeAuthType takes.
						int wlsAuth = (int)(i_authType.UseNowAuthType);

						// The same device, user and WLS_AUTH keys are used as in the existence
						// check, so the write lands on the entry that was just found missing.
						authTypeDBA.MergeAuthType(i_authType.DeviceID,
												  i_authType.UserID,
												  WLS_AUTH,
												  wlsAuth);
					}
				}

				return;
			}
			catch (Exception e)
			{
				SrvcTrace.WriteLine(SrvcTrace.TraceLevel.ERROR, SrvcTrace.ErrorString(e));
				// Any failure is wrapped under the 2.0.2 data API code. Entries merged before the
				// failing one stay merged, because this method makes no further calls after an
				// exception.
				throw new SrvcGeneralException(
					ModuleErrId.BLL,
					ApiCode.Installer.MigrateData_from202,
					ERR_GENERAL,
					e);
			}
			finally
			{
				SrvcTrace.WriteLine(SrvcTrace.TraceLevel.API, SrvcTrace.TraceOutString());
			}
		}
        #endregion
        #endregion
    }
}
