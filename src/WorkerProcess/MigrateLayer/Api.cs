/*
 * Holds numeric API codes for the migration layer, grouped by process into nested classes that
 * cannot be instantiated. MigrateTask.Execute is built by OR-ing ClassId.MigrateTask with
 * 0x00000100. The result keeps every bit set in the class id and also sets bit 8, so codes for
 * different operations of one class share the class bits. The migration classes pass this value as
 * the API code whenever they wrap an unexpected exception in SrvcGeneralException.
 */
using System;
using Selnevel.ManagementConsole.Plugin.Common.Srvc;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.Common.Definition;

using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DataAccess.Model;

namespace Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.MigrateLayer
{
    /// <summary>
    /// API定数アッセンブリクラス
    /// </summary>
    /// <remarks>
    /// プロセス毎にクラスを定義し、上位、下位の順番で定数を定義する。
    /// 
    /// |------------------------------|--------------------------------|--------------------------|
    /// |      分類名                  |              アクセス          |          備考            |
    /// |------------------------------|  internal
    /// |------------------------------|  public
    /// |------------------------------|  private        [初期値:internal]|
    /// |------------------------------|  protected internal             |
    /// |------------------------------|  protected                     |
    /// |------------------------------|--------------------------------|--------------------------|
    /// |         大分類クラス名       |              全体               |          必須            |
    /// |------------------------------|-------------------------------- |--------------------------|
    /// |         中分類クラス名       |              全体               |          必須            |
    /// |------------------------------|-------------------------------- |--------------------------|
    /// |      識別子                  |       大/中分類+識別子          |          必須            |
    /// |------------------------------|-------------------------------- |--------------------------|
    /// |         小分類               |       大/中分類+識別子          |          オプション      |
    /// |------------------------------|-------------------------------- |--------------------------|
    /// |---------------------------------------------------------------------------------------|
    /// 
    ///     ※アクセス方法は、デフォルト値を設定しています。
    /// </remarks>
    namespace ApiCode
    {
        /// <summary>
        /// Migrateクラス
        /// </summary>
        internal class Migrate
        {
            /// <summary>
            /// The private constructor blocks instantiation; Migrate declares no other members, so
            /// nothing in it can be reached or created from outside.
            /// </summary>
            private Migrate()
            {
            }
        }
        
        /// <summary>
        /// 移行処理のクラス
        /// </summary>
        internal class MigrateTask
        {
            /// <summary>
            /// The private constructor blocks instantiation, so the class is used only through its
            /// static Execute code.
            /// </summary>
            private MigrateTask()
            {
            }

            /// <summary>
            /// 移行 実行
            /// </summary>
            public static readonly UInt32 Execute = ClassId.MigrateTask | 0x00000100;
        }
        
    }
}
