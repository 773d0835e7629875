/*
 * Builds a WCF net.tcp client for the CIMAccessor(VP) service on the local machine. It takes the
 * port and binding from the client configuration, logs the binding's buffer size and timeouts, and
 * requests Windows impersonation for the caller's credentials.
 */
namespace Welbetor.IA.iPCS.ChronusENG.CIMAccessor.Accessor.VP
{
    using System;
    using System.Security.Principal;
    using System.ServiceModel;
    using Welbetor.IA.iPCS.ChronusENG.Log;

    /// <summary>
    /// CIMAccessor(VP) サービスに接続するプロキシーのファクトリクラス。
    /// </summary>
    public class CIMAccessorServiceProxyFactoryVP : IServiceProxyFactory<ICIMAccessorServiceVP>
    {
        /// <summary>
        /// プロキシーを作成します。
        /// </summary>
        /// <returns>プロキシー。</returns>
        public ICIMAccessorServiceVP Create()
        {
            // 接続先は自ノードの CIMAccessor(VP) 固定
            var ip = "localhost";
            int port;
            NetTcpBinding netBinding;
            CIMAgentConfiguration4Client client = new CIMAgentConfiguration4Client();
            // The port and the fully configured NetTcpBinding both come from the configuration
            // through out parameters.
            client.GetCIMAccessorBinding(out port, out netBinding);

            var logger = LoggerManager.Instance.GetLoggerByObject(this);
            logger.Info(string.Format("NetTcpBinding.MaxBufferSize:{0}", netBinding.MaxBufferSize));
            logger.Info(string.Format("NetTcpBinding.OpenTimeout:{0}", netBinding.OpenTimeout));
            logger.Info(string.Format("NetTcpBinding.CloseTimeout:{0}", netBinding.CloseTimeout));
            logger.Info(string.Format("NetTcpBinding.SendTimeout:{0}", netBinding.SendTimeout));

            // The endpoint joins the fixed host, the configured port and the fixed service path
            // Welbetor/CIMAccessorServiceVP.
            var remoteAddress = new EndpointAddress(String.Format("net.tcp://{0}:{1}/Welbetor/{2}", ip, port, "CIMAccessorServiceVP"));

            // Impersonation level lets the service act as the calling Windows identity on its own
            // machine. The proxy is returned unopened, so WCF opens it on the first call.
            return new CIMAccessorServiceProxyVP(netBinding, remoteAddress)
            {
                ClientCredentials =
                {
                    Windows =
                    {
                        AllowedImpersonationLevel = TokenImpersonationLevel.Impersonation
                    }
                }
            };
        }
    }
}
