/*
 * Base for requests that run their sub-requests one at a time. Sub-requests are stored in a
 * dictionary keyed by their hash code. Execute takes the first one whose status is NotExecuted and
 * runs it with the request's priority; when none remains, it calls Finallize, which passes the
 * request itself to the callback held by ItemBase. Derived classes add sub-requests whose callback
 * is RequestCallback, so each completion re-enters Execute. Terminate forwards to every
 * sub-request, and GetTaskLogDeviceList reads the device list from the first entry.
 */
using System;
using System.Collections.Generic;
using Selnevel.ManagementConsole.Plugin.Common.Srvc;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.Common.Definition;
using Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.DataAccess.Model;

namespace Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.WorkerProcess.RequestLayer
{
    /// <summary>
    /// 要求クラス基底クラス。
    /// WorkerProcessがProcessorに要求を発行する際に生成するクラスです。
    /// </summary>
    internal class RequestBase : ItemBase
    {
        #region メンバ変数

        /// <summary>
        /// チケット優先度。
        /// </summary>
        private int mPriority;

        /// <summary>
        /// サブリクエスト管理リスト。
        /// </summary>
        private Dictionary<int, SubRequestBase> mSubRequestList = new Dictionary<int, SubRequestBase>();

        #endregion

        #region プロパティ

        /// <summary>
        /// サブリクエスト管理リスト。
        /// </summary>
        protected Dictionary<int, SubRequestBase> SubRequestList
        {
            // The setter replaces the field itself, so every method here, AddSubRequest included,
            // works on the new dictionary.
            get { return mSubRequestList; }
            set { mSubRequestList = value; }
        }
        
        #endregion

        #region メソッド

        /// <summary>
        /// コンストラクタ。
        /// </summary>
        internal RequestBase(int priority, ItemBaseCallback callback)
            : base(callback)
        {
            try
            { // 例外をboundaryでspotする
                SrvcTrace.WriteLine(SrvcTrace.LEVEL_6, SrvcTrace.TraceInString());

                // Stored only so it can be passed to each sub-request's Execute; nothing else in
                // this class reads it.
                mPriority = priority;
            }
            catch (SrvcException)
            { 
                throw; 
            }
            catch (Exception ex)
            {
                // ログ出力
                SrvcTrace.WriteLine(SrvcTrace.ERROR, SrvcTrace.ErrorString(ex));

                throw new SrvcGeneralException(
                    ModuleErrId.RequestProcessor,
                    ApiCode.RequestBase.Constract,
                    ex.Message, ex);
            }
            finally
            {
                SrvcTrace.WriteLine(SrvcTrace.LEVEL_6, SrvcTrace.TraceOutString());
            }
        }

        /// <summary>
        /// リクエスタによるリクエストの実行。
        /// </summary>
        public void Execute()
        {
            // Each call does one step: it starts a pending sub-request if there is one, or
            // otherwise finishes the request. GetNextSubRequest returns null on any error, so a
            // failed lookup also ends in Finallize instead of throwing. Example: if A is executed
            // and B is NotExecuted, this call runs B; once no entry is NotExecuted, a later call
            // reaches Finallize.
            try
            { // 例外をboundaryでspotする
                // 次に実行すべきサブリクエストを取得
                SubRequestBase nextReq = GetNextSubRequest();

                // 取得したサブリクエストを実行
                if (nextReq != null)
                {
                    // 次のフェーズのリクエストを生成
                    nextReq.Execute(mPriority);
                }
                else
                {
                    // 使用したリソースを開放
                    Finallize();
                }
            }
            catch (SrvcException)
            { 
                // The same catch pattern is used throughout this class: SrvcException and its
                // subclasses are rethrown unchanged, and anything else is logged and wrapped in
                // SrvcGeneralException, with the method's ApiCode and the original exception as
                // the inner exception.
                throw; 
            }
            catch (Exception ex)
            {
                // ログ出力
                SrvcTrace.WriteLine(SrvcTrace.ERROR, SrvcTrace.ErrorString(ex));

                throw new SrvcGeneralException(
                    ModuleErrId.RequestProcessor,
                    ApiCode.RequestBase.Execute,
                    ex.Message, ex);
            }
            finally
            {
                SrvcTrace.WriteLine(SrvcTrace.LEVEL_6, SrvcTrace.TraceOutString());
            }
        }

        /// <summary>
        /// リクエスタから呼ばれる後始末処理。
        /// リクエスタで使用したリソースを後始末する。
        /// </summary>
        internal virtual void Finallize()
        {
            try
            { // 例外をboundaryでspotする
                SrvcTrace.WriteLine(SrvcTrace.LEVEL_6, SrvcTrace.TraceInString());

                // The request passes itself as the only element, so the callback receives the
                // request that has finished.
                object[] objs = { this };

                // Callback belongs to ItemBase and is the callback argument given to this class's
                // constructor.
                Callback(objs);
            }
            catch (SrvcException)
            { 
                throw; 
            }
            catch (Exception ex)
            {
                // ログ出力
                SrvcTrace.WriteLine(SrvcTrace.ERROR, SrvcTrace.ErrorString(ex));

                throw new SrvcGeneralException(
                    ModuleErrId.RequestProcessor,
                    ApiCode.RequestBase.Finallize,
                    ex.Message, ex);
            }
            finally
            {
                SrvcTrace.WriteLine(SrvcTrace.LEVEL_6, SrvcTrace.TraceOutString());
            }
        }
        
        /// <summary>
        /// サブリクエスト管理リストから次に実行すべきサブリクエストを取得するメソッド。
        /// </summary>
        protected SubRequestBase GetNextSubRequest()
        {
            SrvcTrace.WriteLine(SrvcTrace.LEVEL_6, SrvcTrace.TraceInString());

            SubRequestBase nextReq = null;

            try
            {
                // Entries are visited in the dictionary's enumeration order, not by priority; the
                // first entry with status NotExecuted is chosen and the loop stops there.
                foreach (SubRequestBase tmpReq in SubRequestList.Values)
                {
                    // A null entry counts as an error, but the exception thrown here is caught
                    // below, so the method returns null instead of passing it on.
                    if (tmpReq == null)
                    {
                        SrvcTrace.WriteLine(SrvcTrace.ERROR, SrvcTrace.ErrorString());
                        SrvcTrace.WriteLine(SrvcTrace.ERROR, "tmpReq is null.");

                        throw new SrvcBadValueException(
                            ModuleErrId.RequestProcessor, ApiCode.RequestBase.GetNextSubRequest,
                            "tmpReq is null.");
                    }

                    // サブリクエストの状態が未実行だったら
                    if (tmpReq.Status == ESubRequestState.NotExecuted)
                    {
                        nextReq = tmpReq;
                        break;
                    }

                }
            }
            catch (SrvcException)
            {
                // ここでは何もしない。
                nextReq = null;
            }
            catch (Exception ex)
            {
                // ログ出力
                SrvcTrace.WriteLine(SrvcTrace.ERROR, SrvcTrace.ErrorString(ex));
                // Every failure, whether a null entry or an unexpected exception, produces null,
                // and Execute treats null the same as having nothing left to run.
                nextReq = null;
            }
            finally
            {
                SrvcTrace.WriteLine(SrvcTrace.LEVEL_6, SrvcTrace.TraceOutString());
            }

            // Also null when the list is empty or when no entry has status NotExecuted.
            return nextReq;
        }

        /// <summary>
        /// 【インプロセス・アウトプロセス版】
        /// サブリクエスト管理リストにサブリクエストを追加する。
        /// </summary>
        protected void AddSubRequest(SubRequestBase subReq)
        {
            try
            { // 例外をboundaryでspotする
                SrvcTrace.WriteLine(SrvcTrace.LEVEL_6, SrvcTrace.TraceInString());

                // The key is the sub-request's hash code. Dictionary.Add throws ArgumentException
                // if that key already exists, for example when the same instance is added twice,
                // and a null subReq fails on GetHashCode; both exceptions are wrapped below.
                mSubRequestList.Add(subReq.GetHashCode(), subReq);
            }
            catch (SrvcException)
            { 
                throw; 
            }
            catch (Exception ex)
            {
                // ログ出力
                SrvcTrace.WriteLine(SrvcTrace.ERROR, SrvcTrace.ErrorString(ex));

                throw new SrvcGeneralException(
                    ModuleErrId.RequestProcessor,
                    ApiCode.RequestBase.AddSubRequest,
                    ex.Message, ex);
            }
            finally
            {
                SrvcTrace.WriteLine(SrvcTrace.LEVEL_6, SrvcTrace.TraceOutString());
            }
        }

        /// <summary>
        /// コールバックメソッド
        /// </summary>
        protected void RequestCallback(object[] objs)
        {
            // The arguments are not read. The call only moves the chain forward by re-entering
            // Execute on the caller's thread.
            try
            { // 例外をboundaryでspotする
                SrvcTrace.WriteLine(SrvcTrace.LEVEL_6, SrvcTrace.TraceInString());

                // 次の処理を実行する。
                Execute();
            }
            catch (SrvcException)
            { 
                throw; 
            }
            catch (Exception ex)
            {
                // ログ出力
                SrvcTrace.WriteLine(SrvcTrace.ERROR, SrvcTrace.ErrorString(ex));

                throw new SrvcGeneralException(
                    ModuleErrId.RequestProcessor,
                    ApiCode.RequestBase.RequestCallback,
                    ex.Message, ex);
            }
            finally
            {
                SrvcTrace.WriteLine(SrvcTrace.LEVEL_6, SrvcTrace.TraceOutString());
            }
        }

        /// <summary>
        /// TaskLogDevice情報を取得する
        /// </summary>
        /// <returns></returns>
        protected virtual List<TaskLogDevice> GetTaskLogDeviceList()
        {
            Dictionary<int, SubRequestBase>.Enumerator itor;
            List<TaskLogDevice> tmpDevRetList;
            
            try
            {
                SrvcTrace.WriteLine(SrvcTrace.LEVEL_6, SrvcTrace.TraceInString());

                // Dictionary's Enumerator is a struct, so it is kept in a local variable so that
                // MoveNext and Current act on the same instance.
                itor = SubRequestList.GetEnumerator();
                
                // ディクショナリに登録されているデバイスグループ一覧はすべて同じデータになるので
                // 先頭のデータを利用する
                if (itor.MoveNext())
                {
                    // Returns the list object held by the first sub-request as it is, on the
                    // premise stated above that every entry carries the same data.
                    tmpDevRetList = itor.Current.Value.ListTaskLogDevice;
                }
                else
                {
                    // With no sub-requests, the caller gets a new empty list rather than null.
                    tmpDevRetList = new List<TaskLogDevice>();
                }
            }
            catch (SrvcException)
            { 
                throw; 
            }
            catch (Exception ex)
            {
                // ログ出力
                SrvcTrace.WriteLine(SrvcTrace.ERROR, SrvcTrace.ErrorString(ex));

                throw new SrvcGeneralException(
                    ModuleErrId.RequestProcessor,
                    ApiCode.RequestBase.GetTaskLogDeviceList,
                    ex.Message, ex);
            }
            finally
            {
                SrvcTrace.WriteLine(SrvcTrace.LEVEL_6, SrvcTrace.TraceOutString());
            }
            
            return tmpDevRetList;
        }

        /// <summary>
        /// サービス停止用メソッド
        /// </summary>
        public virtual bool Terminate()
        {
            bool bRet = false;

            try
            { // 例外をboundaryでspotする
                SrvcTrace.WriteLine(SrvcTrace.LEVEL_6, SrvcTrace.TraceInString());


                // Every sub-request is asked to terminate. There is no break, so each Terminate
                // still runs after one has returned true.
                foreach (SubRequestBase subReq in SubRequestList.Values)
                {
                    if (subReq == null)
                    {
                        // ログ出力
                        SrvcTrace.WriteLine(SrvcTrace.ERROR, SrvcTrace.ErrorString());
                        SrvcTrace.WriteLine(SrvcTrace.ERROR, "subReq is null.");

                        // Unlike in GetNextSubRequest, this exception reaches the caller, because
                        // the SrvcException catch rethrows it. Sub-requests visited before the
                        // null entry have already been asked to terminate.
                        throw new SrvcBadValueException(ModuleErrId.RequestProcessor,
                            ApiCode.RequestBase.Terminate,
                            "subReq is null.");
                    }

                    // サブリクエストがTerminateの処理を行えるのなら1回でもOKだという実装にしている。
                    // (本クラスから派生したクラスはSubRequestdが複数個になることはないから)
                    if (subReq.Terminate())
                    {
                        // The result is true if at least one sub-request reports success; for an
                        // empty list it stays false. Example: results false, true, false give
                        // true.
                        bRet = true;
                    }
                }
                
            }
            catch (SrvcException)
            { 
                throw; 
            }
            catch (Exception ex)
            {
                // ログ出力
                SrvcTrace.WriteLine(SrvcTrace.ERROR, SrvcTrace.ErrorString(ex));

                throw new SrvcGeneralException(
                    ModuleErrId.RequestProcessor,
                    ApiCode.RequestBase.Terminate,
                    ex.Message, ex);
            }
            finally
            {
                SrvcTrace.WriteLine(SrvcTrace.LEVEL_6, SrvcTrace.TraceOutString());
            }

            return bRet;
        }

        #endregion
    }
}
