/*
 * Base for request items. It keeps the completion delegate given at construction and a numeric
 * status that derived classes read and set. Callback forwards its argument array to that delegate
 * and does nothing when no delegate was given. Like the constructor, it rethrows SrvcException and
 * wraps any other exception in SrvcGeneralException.
 */
using System;
using Selnevel.ManagementConsole.Plugin.Common.Srvc;

namespace Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.WorkerProcess.RequestLayer
{
    /// <summary>
    /// 実行処理管理用ベースクラス
    /// </summary>
    internal class ItemBase
    {
        //　基本クラス

        public delegate void ItemBaseCallback(object[] objes);

        /// <summary>
        /// 状態
        /// </summary>
        public enum StatusKind : UInt32
        {
            /// <summary>
            /// 実行待ち
            /// </summary>
            Wait = 0,

            /// <summary>
            /// 実行中
            /// </summary>
            Executing,

            /// <summary>
            /// 終了
            /// </summary>
            Finished
        };

        /// <summary>
        /// Status is kept as UInt32, not as StatusKind, so callers cast StatusKind values in and
        /// out; it starts at 0, which is StatusKind.Wait.
        /// </summary>
        private UInt32 mStatus;

        /// <summary>
        /// This may be null, for example when FileTarget's parameterless constructor passes null to
        /// the base.
        /// </summary>
        private ItemBaseCallback mCallback;

        public ItemBase(ItemBaseCallback callback)
        {
            try
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.FUNC, SrvcTrace.TraceInString());

                this.mCallback = callback;
            }
            catch (SrvcException)
            {
                throw;
            }
            catch (System.Exception ex)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.ERROR, SrvcTrace.ErrorString(ex));
                throw new SrvcGeneralException(Common.Definition.ModuleErrId.RequestProcessor, ApiCode.ItemBase.Constract,
                                                ex.Message, ex);
            }
            finally
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.FUNC, SrvcTrace.TraceOutString());
            }
        }

        public void Callback(object[] objs)
        {
            try
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.FUNC, SrvcTrace.TraceInString());

                // A null delegate makes Callback a no-op instead of an error.
                if (this.mCallback != null)
                {
                    mCallback(objs);
                }
            }
            catch (SrvcException)
            {
                throw;
            }
            catch (System.Exception ex)
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.ERROR, SrvcTrace.ErrorString(ex));
                throw new SrvcGeneralException(Common.Definition.ModuleErrId.RequestProcessor, ApiCode.ItemBase.Callback,
                                                ex.Message, ex);
            }
            finally
            {
                SrvcTrace.WriteLine(SrvcTrace.TraceLevel.FUNC, SrvcTrace.TraceOutString());
            }
        }

        /// <summary>
        /// The property is virtual so a derived class can change how status is read or stored; the
        /// base keeps any value without checking that it is a StatusKind.
        /// </summary>
        public virtual UInt32 Status
        {
            get
            {
                return (this.mStatus);
            }
            set
            {
                this.mStatus = value;
            }
        }
    }
}
