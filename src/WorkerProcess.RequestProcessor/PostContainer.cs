/*
 * Holds the outcome of a posted request: the event a caller waits on, an exception such as one
 * raised by an abort request, and result data. It is a plain container with no locking and no
 * checks, and each field stays null until it is set.
 */
using System;
using System.Threading;

namespace Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.WorkerProcess.RequestLayer
{
    /// <summary>
    /// Post時のイベントの情報、及び例外発生によるアボート要求、エラー等の結果情報を格納する。
    /// </summary>
    internal class PostContainer
    {
        #region メンバ変数

        /// <summary>
        /// Postチケット用イベントインスタンス。
        /// </summary>
        private ManualResetEvent mWaitEvent;

        /// <summary>
        /// アボート要求時等に発生する例外。
        /// </summary>
        private Exception mException;

        /// <summary>
        /// 結果データ。Post結果に応じて返す情報を格納する。
        /// </summary>
        private Object mData;

        #endregion

        #region プロパティ

        /// <summary>
        /// 受付時のチケット。
        /// </summary>
        public ManualResetEvent WaitEvent
        {
            get { return mWaitEvent; }
            set { mWaitEvent = value; }
        }

        /// <summary>
        /// 例外。
        /// </summary>
        public Exception OccurException
        {
            get { return mException; }
            set { mException = value; }
        }

        /// <summary>
        /// 結果データ
        /// </summary>
        public Object ResultData
        {
            // Typed as Object, so a reader must cast to whatever type the producer stored.
            get { return mData; }
            set { mData = value; }
        }

        #endregion
    }
}
