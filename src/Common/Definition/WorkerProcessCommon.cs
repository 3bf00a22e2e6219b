/*
 * Shared worker-process string constants, a registration URI key name and a mutex name, kept as
 * static readonly fields that other assemblies read at run time instead of inlining.
 */
namespace Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.Common.Definition
{
    /// <summary>
    /// ワーカープロセス共通定義クラス
    /// </summary>
    public sealed class WorkerProcessCommon
    {
        private WorkerProcessCommon()
        { }

        /// <summary>
        /// 登録URIのキー名
        /// </summary>
        public static readonly string REGIST_URI = "RegistURI";

        /// <summary>
        /// ミューテックス名
        /// </summary>
        public static readonly string MUTEX_NAME = "ValrotroDam";
    }
}
