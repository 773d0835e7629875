/*
 * Reads the client settings file from the folder the assembly was loaded from and turns its
 * CIMAccessor element into a port number and a NetTcpBinding for the CIMAccessor(VP) service.
 */
namespace Welbetor.IA.iPCS.ChronusENG.CIMAccessor
{
    using System;
    using System.Globalization;
    using System.IO;
    using System.ServiceModel;
    using System.Xml;

    /// <summary>
    /// CIMAgent のクライアント設定。アセンブリと同じフォルダーの設定ファイルから読み込みます。
    /// </summary>
    public class CIMAgentConfiguration4Client
    {
        /// <summary>
        /// 設定ファイル名。
        /// </summary>
        private const string FileName = "CIMAgentConfiguration4Client.xml";

        /// <summary>
        /// CIMAccessor(VP) サービスのポートとバインディングを取得します。
        /// </summary>
        /// <param name="port">ポート番号。</param>
        /// <param name="binding">バインディング。</param>
        public void GetCIMAccessorBinding(out int port, out NetTcpBinding binding)
        {
            // CodeBase is where the assembly was loaded from, also when a host runs a shadow copy.
            string directory = Path.GetDirectoryName(new Uri(typeof(CIMAgentConfiguration4Client).Assembly.CodeBase).LocalPath);
            XmlDocument document = new XmlDocument();
            document.Load(Path.Combine(directory, FileName));
            // The CIMAccessor element must exist, since a missing one leaves null and the
            // attribute reads below throw.
            XmlElement element = (XmlElement)document.SelectSingleNode("/CIMAgentConfiguration4Client/CIMAccessor");

            // A missing attribute reads as an empty string, so int.Parse throws; the invariant
            // culture keeps numbers machine-independent.
            port = int.Parse(element.GetAttribute("Port"), CultureInfo.InvariantCulture);
            int maxBufferSize = int.Parse(element.GetAttribute("MaxBufferSize"), CultureInfo.InvariantCulture);
            // The mode is parsed by its SecurityMode name, case-sensitive, such as "Transport".
            binding = new NetTcpBinding((SecurityMode)Enum.Parse(typeof(SecurityMode), element.GetAttribute("SecurityMode")));
            // With buffered transfer, WCF requires MaxBufferSize to equal MaxReceivedMessageSize,
            // so both take one value.
            binding.MaxBufferSize = maxBufferSize;
            binding.MaxReceivedMessageSize = maxBufferSize;
            // Timeouts use TimeSpan text, such as "00:01:00" for one minute.
            binding.OpenTimeout = TimeSpan.Parse(element.GetAttribute("OpenTimeout"), CultureInfo.InvariantCulture);
            binding.CloseTimeout = TimeSpan.Parse(element.GetAttribute("CloseTimeout"), CultureInfo.InvariantCulture);
            binding.SendTimeout = TimeSpan.Parse(element.GetAttribute("SendTimeout"), CultureInfo.InvariantCulture);
        }
    }
}
