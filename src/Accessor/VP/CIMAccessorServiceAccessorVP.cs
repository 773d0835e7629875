/*
 * Calls the local CIMAccessor(VP) WCF service for four queries and turns every failure into a
 * CIMException with a detail code. Each public method passes its own name and argument object to a
 * typed overload, which hands off to one generic core. The core invokes the proxy method of that
 * name by reflection and returns the result object. The proxy is shared state: the injected
 * factory creates it in the constructor, Dispose discards it after any failure, and it is
 * recreated lazily before each attempt. All proxy use, including Dispose, runs under one lock
 * object, so calls on one instance are serialized.
 */
namespace Welbetor.IA.iPCS.ChronusENG.CIMAccessor.Accessor.VP
{
    using Welbetor.IA.iPCS.ChronusENG.CIMAccessor.Accessor.Result;
    using Welbetor.IA.iPCS.ChronusENG.CIMAccessor.Accessor.VP.Args;
    using Welbetor.IA.iPCS.ChronusENG.CIMAccessor.Accessor.VP.Result;
    using System;
    using System.Reflection;
    using System.ServiceModel;
    using Welbetor.IA.iPCS.ChronusENG.CIMAgent.Utility;
    using System.Threading;
    using Welbetor.IA.iPCS.ChronusENG.CIMAccessor.Result;
    using Welbetor.IA.iPCS.ChronusENG.CIMAccessor.Utility;
    using Welbetor.IA.iPCS.ChronusENG.Log;
    using Welbetor.IA.iPCS.ChronusENG.CIMAccessor;
    using Welbetor.IA.iPCS.ChronusENG;


    /// <summary>
    /// CIMAccessor(VP) サービスに接続するアクセサークラス。
    /// </summary>
    /// <remarks>
    /// <para>このクラスはスレッドセーフです。</para>
    /// </remarks>
    public class CIMAccessorServiceAccessorVP : ICIMAccessorServiceAccessorVP
    {
        /// <summary>
        /// プロキシー生成のためのファクトリ。
        /// </summary>
        private IServiceProxyFactory<ICIMAccessorServiceVP> factory;

        /// <summary>
        /// CIMAccessor(VP) サービスのクライアント。
        /// </summary>
        private ICIMAccessorServiceVP proxy;

        /// <summary>
        /// このクラスを使用して行うログ出力。
        /// </summary>
        private ILogger logger;

        /// <summary>
        /// プロキシーのサービスへの接続を終了し、プロキシーが使用していたすべてのリソースを破棄します。
        /// </summary>
        public void Dispose()
        {
            // Takes the same lock as the call path. C# locks are re-entrant for the owning thread,
            // so the error handlers can call Dispose while they already hold it.
            lock (this.syncObject)
            {
                // A proxy that is not a WCF communication object, or one already cleared to null,
                // is simply dropped in the else branch.
                ICommunicationObject commObj = this.proxy as ICommunicationObject;

                if (commObj != null)
                {
                    try
                    {
                        // WCF cannot close a faulted channel gracefully, so it is aborted. Any
                        // other state gets an orderly Close, which may itself fail.
                        if (commObj.State != CommunicationState.Faulted)
                        {
                            commObj.Close();
                        }
                        else
                        {
                            commObj.Abort();
                        }
                    }
                    catch (CommunicationException)
                    {
                        // Network or timeout errors during Close are swallowed after the abort, so
                        // the caller's own exception, not the close failure, is what surfaces.
                        commObj.Abort();
                    }
                    catch (TimeoutException)
                    {
                        commObj.Abort();
                    }
                    catch (Exception)
                    {
                        // Unexpected exceptions still abort the channel first and then propagate
                        // to the caller.
                        commObj.Abort();
                        throw;
                    }
                    finally
                    {
                        // Clearing the field in finally means even a failed close leaves the
                        // instance ready for ConnectIfNotConnected to build a fresh proxy.
                        this.proxy = null;
                    }
                }
                else
                {
                    this.proxy = null;
                }
            }
        }

        /// <summary>
        /// スレッド間で共有するロックオブジェクト。
        /// </summary>
        private object syncObject = new object();

        /// <summary>
        /// CIMAccessor(VP) サービスへのアクセスを行うインスタンスを初期化します。
        /// </summary>
        /// <param name="factory">プロキシー生成のためのファクトリ。</param>
        public CIMAccessorServiceAccessorVP(IServiceProxyFactory<ICIMAccessorServiceVP> factory = null)
        {
            // With no factory given, the default factory is used, which targets the
            // CIMAccessor(VP) service on the local machine.
            if (factory == null)
            {
                factory = new CIMAccessorServiceProxyFactoryVP();
            }

            // The lock object comes from its field initializer, which runs before this constructor
            // body, so it can be locked here.
            lock (this.syncObject)
            {
                this.factory = factory;

                this.logger = LoggerManager.Instance.GetLoggerByObject(this);

                // The proxy is created right away, and an exception from the factory propagates
                // out of the constructor.
                this.ConnectIfNotConnected();
            }
        }

        /// <summary>
        /// プロキシーが未作成の場合、ファクトリからプロキシーを作成します。
        /// </summary>
        private void ConnectIfNotConnected()
        {
            // Only a null proxy, as left by Dispose, triggers creation. An existing proxy is
            // reused as is.
            if (this.proxy == null)
            {
                this.proxy = this.factory.Create();
            }
        }

        /// <summary>
        /// エラーの XML 文字列を作成します。
        /// </summary>
        /// <typeparam name="T">返り値の型。</typeparam>
        /// <param name="name">メソッド名。</param>
        /// <param name="result">結果。</param>
        /// <returns>戻り値。</returns>
        private T CreateErrorXml<T>(string name, AgentResult result) where T : XMLRetValBase, new()
        {
            T ret = new T();
            ret.XML = new ErrorXml(name, result).GetXml("");
            return ret;
        }


        /// <summary>
        /// CIMAccessor(VP)のメソッドを呼び出し、結果（XML)を返します。
        /// </summary>
        /// <param name="name">CIMAccessor(VP)のメソッド名。</param>
        /// <param name="args">メソッドの引数。</param>
        /// <returns>結果（XML）。</returns>
        private GetHISInfoRetVal CallAccessorMethod(string name , GetHISInfoArgs args)
        {
            // InvokeMember takes the arguments as an object array, so the single argument is
            // wrapped. The overload chosen by the argument type fixes the result type T.
            object[] objs = new object[] { args };
            return this.CallAccessorMethodCore<GetHISInfoRetVal>(name, ref objs);
        }


        /// <summary>
        /// CIMAccessor(VP)のメソッドを呼び出し、結果（XML)を返します。
        /// </summary>
        /// <param name="name">CIMAccessor(VP)のメソッド名。</param>
        /// <param name="args">メソッドの引数。</param>
        /// <returns>結果（XML）。</returns>
        private GetStationPCInfoRetVal CallAccessorMethod(string name , GetStationPCInfoArgs args)
        {
            // Same wrapping as the GetHISInfo overload, with GetStationPCInfoRetVal as the result
            // type.
            object[] objs = new object[] { args };
            return this.CallAccessorMethodCore<GetStationPCInfoRetVal>(name, ref objs);
        }


        /// <summary>
        /// CIMAccessor(VP)のメソッドを呼び出し、結果（XML)を返します。
        /// </summary>
        /// <param name="name">CIMAccessor(VP)のメソッド名。</param>
        /// <param name="args">メソッドの引数。</param>
        /// <returns>結果（XML）。</returns>
        private GetStationInfoRetVal CallAccessorMethod(string name , GetStationInfoArgs args)
        {
            // Same wrapping, with GetStationInfoRetVal as the result type.
            object[] objs = new object[] { args };
            return this.CallAccessorMethodCore<GetStationInfoRetVal>(name, ref objs);
        }


        /// <summary>
        /// CIMAccessor(VP)のメソッドを呼び出し、結果（XML)を返します。
        /// </summary>
        /// <param name="name">CIMAccessor(VP)のメソッド名。</param>
        /// <param name="args">メソッドの引数。</param>
        /// <returns>結果（XML）。</returns>
        private GetFCSInfoRetVal CallAccessorMethod(string name , GetFCSInfoArgs args)
        {
            // Same wrapping, with GetFCSInfoRetVal as the result type.
            object[] objs = new object[] { args };
            return this.CallAccessorMethodCore<GetFCSInfoRetVal>(name, ref objs);
        }

        /// <summary>
        /// CIMAccessor(VP)のメソッドを呼び出し、結果（XML)を返します。
        /// </summary>
        /// <typeparam name="T">返り値の型。</typeparam>
        /// <param name="name">CIMAccessor(VP)のメソッド名。</param>
        /// <param name="objs">メソッドの引数。</param>
        /// <returns>結果（XML）。</returns>
        private T CallAccessorMethodCore<T>(string name, ref object[] objs) where T : XMLRetValBase, new()
        {
            // The lock is held over the whole retry loop, so one call and all its retries complete
            // before another call or Dispose on this instance can touch the proxy.
            lock (this.syncObject)
            {
                T result = default(T);
                // A new retry counter is made per call, so retries from earlier calls do not count
                // against this one.
                RetryChecker retryChecker = new RetryChecker();
                while (true)
                {
                    // The proxy is rebuilt at the start of each pass, which is what lets a retry
                    // work after Dispose has cleared it.
                    this.ConnectIfNotConnected();

                    // Each attempt gets its own logging scope. Both continue and return leave the
                    // using block and close the scope.
                    using (new MethodLogger(this.logger, "localhost", name))
                    {
                        try
                        {
                            // ★★★ CIMAccessor(VP)のメソッドを呼び出し
                            result = (T)this.proxy.GetType().InvokeMember(name, BindingFlags.InvokeMethod, null, this.proxy, objs);
                            // The cast above and this log line are inside the try, so a wrong
                            // result type or a null result ends in the general catch as an
                            // internal error.
                            this.logger.Debug("Result Xml:\n" + result.XML);
                        }
                        catch (TargetInvocationException ex)
                        {
                            // Reflection wraps whatever the proxy method throws in
                            // TargetInvocationException, so the real WCF error is classified from
                            // InnerException.
                            if (ex.InnerException != null)
                            {
                                Exception innerException = ex.InnerException;

                                // ActionNotSupportedException means the service has no operation
                                // matching the name. It is reported with the method-not-found
                                // detail code.
                                if (innerException is ActionNotSupportedException)
                                {
                                    // 存在しないサービスの呼び出し
                                    this.Dispose();
                                    this.logger.Error(string.Format("{0} is not supported.", name), innerException);
                                    throw new CIMException(
                                        AgentResult.CIMAccessor,
                                        ErrorCodeDetailCIMAgent.AccessorServiceMethodNotFound,
                                        string.Format("{0} is not supported.", name),
                                        innerException);
                                }
                                else if (innerException is System.ServiceModel.Security.SecurityNegotiationException ||
                                         innerException is System.ServiceModel.Security.SecurityAccessDeniedException)
                                {
                                    // Security negotiation and access-denied errors map to the WCF
                                    // user authentication detail code and are not retried.
                                    this.Dispose();

                                    // 権限エラー：認証失敗
                                    this.logger.Error(string.Format("{0} is failed. (PermissionError)", name), innerException);
                                    throw new CIMException(
                                        AgentResult.NormalEnd,
                                        ErrorCodeDetailCIMAgent.AccessorServiceWcfUserAuthentificationError,
                                        string.Format("{0} is failed. (PermissionError)", name),
                                        innerException);
                                }
                                else if (innerException is CommunicationException && !(innerException is FaultException))
                                {
                                    // Plain communication failures are retried. In WCF,
                                    // FaultException derives from CommunicationException, so
                                    // service faults are excluded here and fall to the last
                                    // branch. The failed proxy is disposed first so the next pass
                                    // connects anew.
                                    this.Dispose();
                                    // リトライを行います
                                    if (retryChecker.ShallRetry(false))
                                    {
                                        // リトライを行います
                                        this.logger.Info("Try to reconnect with CIMAccessorServiceVP.");
                                        // Counting up before continue advances the checker. Once
                                        // ShallRetry declines, the loop falls through and throws
                                        // with the communication error detail code.
                                        retryChecker.CountUp();
                                        continue;
                                    }

                                    // 通信エラー
                                    this.logger.Error(string.Format("Connection Error:{0}", name), innerException);
                                    throw new CIMException(
                                        AgentResult.NormalEnd,
                                        ErrorCodeDetailCIMAgent.AccessorServiceCommunicationError,
                                        string.Format("Connection Error:{0}", name),
                                        innerException);
                                }
                                else if (innerException is TimeoutException)
                                {
                                    // タイムアウト
                                    this.Dispose();
                                    // Timeouts are not retried and get their own detail code.
                                    this.logger.Error(string.Format("{0} is failed. (Timeout)", name), innerException);
                                    throw new CIMException(
                                        AgentResult.NormalEnd,
                                        ErrorCodeDetailCIMAgent.AccessorServiceTimeoutError,
                                        string.Format("{0} is failed. (Timeout)", name),
                                        innerException);
                                }
                                else
                                {
                                    // その他エラー（Faultの場合など）
                                    this.Dispose();
                                    // Anything else, service faults included, becomes an internal
                                    // error.
                                    this.logger.Error(string.Format("{0} is failed.", name), innerException);
                                    throw new CIMException(
                                        AgentResult.NormalEnd,
                                        ErrorCodeDetailCIMAgent.InternalError,
                                        string.Format("{0} is failed.", name),
                                        innerException);
                                }
                            }
                            else
                            {
                                // A TargetInvocationException without an inner exception is
                                // reported as an internal error in its own right.
                                this.Dispose();
                                this.logger.Error(string.Format("{0} is failed.", name), ex);
                                throw new CIMException(
                                    AgentResult.NormalEnd,
                                    ErrorCodeDetailCIMAgent.InternalError,
                                    string.Format("{0} is failed.", name),
                                    ex);
                            }
                        }
                        catch (Exception ex)
                        {
                            // WCFの通信エラー以外の例外
                            this.Dispose();
                            // Only exceptions from the try block reach this handler, such as a
                            // failed cast or a reflection binding error. CIMExceptions thrown by
                            // the handler above are not caught by this sibling catch.
                            this.logger.Error(string.Format("{0} is failed.", name), ex);
                            throw new CIMException(
                                AgentResult.NormalEnd,
                                ErrorCodeDetailCIMAgent.InternalError,
                                string.Format("{0} is failed.", name),
                                ex);
                        }

                        // Reached only after a successful invoke, because every failure path
                        // either throws or continues.
                        return result;
                    }
                }
            }
        }

        /// <summary>
        /// HIS から情報を取得します。
        /// </summary>
        /// <param name="args">引数。</param>
        /// <returns>結果のオブジェクト。</returns>
        public GetHISInfoRetVal GetHISInfo(GetHISInfoArgs args)
        {
            // GetCurrentMethod().Name yields this method's own name, GetHISInfo, which must equal
            // the proxy method invoked by reflection. Renaming either side alone makes the call
            // fail.
            return this.CallAccessorMethod(MethodBase.GetCurrentMethod().Name, args);
        }

        /// <summary>
        /// ステーション PC から情報を取得します。
        /// </summary>
        /// <param name="args">引数。</param>
        /// <returns>結果のオブジェクト。</returns>
        public GetStationPCInfoRetVal GetStationPCInfo(GetStationPCInfoArgs args)
        {
            // Same name-based dispatch, here to GetStationPCInfo.
            return this.CallAccessorMethod(MethodBase.GetCurrentMethod().Name, args);
        }

        /// <summary>
        /// ステーション から情報を取得します。
        /// </summary>
        /// <param name="args">引数。</param>
        /// <returns>結果のオブジェクト。</returns>
        public GetStationInfoRetVal GetStationInfo(GetStationInfoArgs args)
        {
            // Same name-based dispatch, here to GetStationInfo.
            return this.CallAccessorMethod(MethodBase.GetCurrentMethod().Name, args);
        }

        /// <summary>
        /// FCS から情報を取得します。
        /// </summary>
        /// <param name="args">引数。</param>
        /// <returns>結果のオブジェクト。</returns>
        public GetFCSInfoRetVal GetFCSInfo(GetFCSInfoArgs args)
        {
            // Same name-based dispatch, here to GetFCSInfo.
            return this.CallAccessorMethod(MethodBase.GetCurrentMethod().Name, args);
        }
    }
}
