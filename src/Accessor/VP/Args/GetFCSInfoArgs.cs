namespace Welbetor.IA.iPCS.ChronusENG.CIMAccessor.Accessor.VP.Args
{
    using Welbetor.IA.iPCS.ChronusENG.CIMAccessor.Accessor.Args;
    using System.Runtime.Serialization;
    using Welbetor.IA.iPCS.ChronusENG.CIMAccessor.VP.DatabuildAccessVP;

    /// <summary>
    /// GetFCSInfo メソッドの引数。
    /// </summary>
    [DataContract]
    public class GetFCSInfoArgs : AgentAccessArgs
    {
        /// <summary>
        /// AddressXml で指定している追加アドレス：
        /// CIMAccessor(VP)用 AccessInfo XML フォーマット。<see cref="DatabuildAccessArgVP.AccessInfo"/> に定義。
        /// </summary>
        /// <para><see cref="Welbetor.IA.iPCS.ChronusENG.CIMAccessor.VP.DatabuildAccessVP"/> に定義。</para>
        [DataMember]
        public XmlFormattedVariables AddressXml { get; private set; }

        /// <summary>
        /// 引数を初期化します。
        /// </summary>
        /// <param name="globalAdProjectId">DA-Boader アドレスとプロジェクト ID。</param>
        /// <param name="addressXml">
        /// AddressXml で指定している追加アドレス：
        /// CIMAccessor(VP)用 AccessInfo XML フォーマット。<see cref="DatabuildAccessArgVP.AccessInfo"/> に定義。
        /// </param>
        /// <param name="proxyAddress">プロキシー（代理局）アドレス。</param>
        public GetFCSInfoArgs(
            GlobalADProjectID globalAdProjectId,
            XmlFormattedVariables addressXml,
            NetworkAddress proxyAddress)
            : base(globalAdProjectId, proxyAddress)
        {
            // AddressXml is not checked and may be null. GetAddressXmlString returns null in that
            // case.
            this.AddressXml = addressXml;
        }

        /// <summary>
        /// 引数を初期化します。
        /// </summary>
        /// <param name="adServerAddress">DA-Boader アドレス。</param>
        /// <param name="projectId">プロジェクト ID。</param>
        /// <param name="addressXml">
        /// AddressXml で指定している追加アドレス：
        /// CIMAccessor用 AccessInfo XML フォーマット。<see cref="DatabuildAccessArgVP.AccessInfo"/> に定義。
        /// </param>
        /// <param name="proxyIpAddress">プロキシー（代理局）IP アドレス。</param>
        public GetFCSInfoArgs(
            string adServerAddress,
            ProjectId projectId,
            XmlFormattedVariables addressXml,
            string proxyIpAddress)
            : this(
                new GlobalADProjectID(adServerAddress, projectId),
                addressXml,
                new NetworkAddress(proxyIpAddress)
            )
        {
        }

        /// <summary>
        /// AddressXml プロパティを文字列で取得します。
        /// </summary>
        /// <returns></returns>
        public string GetAddressXmlString()
        {
            // Protects against a null AddressXml, including one left null by a serializer that
            // bypasses the constructors.
            if (this.AddressXml == null)
            {
                return null;
            }

            return this.AddressXml.XML;
        }
    }
}
