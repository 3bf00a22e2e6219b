/*
 * Static helpers that normalize exceptions. GenerateError wraps a plain exception in the matching
 * Srvc exception type, and Exception2Code maps Srvc exceptions back to a Status value for callers
 * that report errors as return codes.
 */
using System;


using Selnevel.ManagementConsole.Plugin.Common.Srvc;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.Common.Exceptions;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DataAccess.BLL;
using System.Data.SqlClient;

namespace Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.Common
{
    /// <summary>
    /// 例外操作ユーティリティクラス
    /// </summary>
    [Serializable]
    public sealed class ChangeException
    {
        /// <summary>
        /// The private constructor keeps the class from being instantiated; both of its methods are
        /// static.
        /// </summary>
        private ChangeException()
        { }

        /// <summary>
         /// 異常発生時にException発行
         /// </summary>
         /// <param name="i_moduleID">エラーが発生したモジュールID</param>
         /// <param name="i_apiCode">アプリ層API番号</param>
         /// <param name="i_msg">エラーメッセージ</param>
         /// <param name="i_ex">エラーを発生させた原因例外</param>
        public static SrvcException GenerateError(
            uint i_moduleID,
            uint i_apiCode,
            string i_msg,
            Exception i_ex)
        {
            // An exception that is already a SrvcException is returned as is, so repeated wrapping
            // does not nest; in that case i_msg is ignored.
            SrvcException exception = i_ex as SrvcException;

            if (exception == null)
            {
                // The branches are checked in this order; a null i_ex matches none of them, and
                // the method then returns null.
                if (i_ex is OutOfMemoryException)
                {
                    // OutOfMemory例外はSrvcOutOfMemoryExceptionクラスのエクセプションを生成
                    exception = new SrvcOutOfMemoryException(
                        i_moduleID,
                        i_apiCode,
                        string.Format("Memory exception:{0}", i_msg),
                        i_ex);
                }
                else if (i_ex is SqlException)
                {
                    // SQLException例外は、SrvcDataBaseExceptionをthrow
                    exception = new SrvcDataBaseException(
                        i_moduleID,
                        i_apiCode,
                        string.Format("SQL exception:{0}", i_msg),
                        i_ex);
                }
                else if (i_ex is InvalidCastException)
                {
                    // The cast and general branches append i_ex.ToString(), stack trace included,
                    // to the message, while the memory and SQL branches add only i_msg.
                    exception = new SrvcGeneralException(
                        i_moduleID,
                        i_apiCode,
                        string.Format("Invalid cast:{0} {1}", i_msg,
                        i_ex.ToString()),
                        i_ex);
                }
                else if (i_ex != null)
                {
                    // その他の例外はSrvcGeneralExceptionでlogへ記録
                    exception = new SrvcGeneralException(
                        i_moduleID,
                        i_apiCode,
                        string.Format("General exception:{0} {1}", i_msg,
                        i_ex.ToString()),
                        i_ex);
                }
            }

            return exception;
        }

        /// <summary>
        /// 例外をエラーコードに変換
        /// </summary>
        public static Status Exception2Code(Exception  i_ex)
        {
            // Ok is the result for null and for any exception type not listed below.
            Status status = Status.Ok;

            // Database errors are not converted: the exception is rethrown to the caller, so the
            // method does not return for them.
            if (i_ex is SrvcDataBaseException)
            {
                // DBエラー（UpdateConcurrencyError,DataBaseError）は戻り値として受け渡したい場合はここに記述
               throw i_ex;
            }
            // The type checks run in order, so an exception that matches several types takes the
            // first matching branch.
            if (i_ex is SrvcOutOfMemoryException)
            {
                status = Status.OutOfMemoryError;
            }
            else if (i_ex is SrvcInvalidParametertException)
            {
                status = Status.InvalidParameterError;
            }
            else if (i_ex is SrvcNullReferenceException)
            {
                status = Status.NullReferenceError;
            }
            else if (i_ex is SrvcGeneralException)
            {
                status = Status.GeneralError;
            }

            return status;
        }
    }
}
