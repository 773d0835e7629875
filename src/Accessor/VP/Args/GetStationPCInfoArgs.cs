namespace Welbetor.IA.iPCS.ChronusENG.CIMAccessor.Accessor.VP.Args
{
    using Welbetor.IA.iPCS.ChronusENG.CIMAccessor.Accessor.Args;
    using Welbetor.IA.iPCS.ChronusENG.CIMAccessor.DataModel;
    using System;
    using System.Runtime.Serialization;
    using Welbetor.IA.iPCS.ChronusENG.CIMAccessor.VP.DataModel;
    using Welbetor.IA.iPCS.ChronusENG.CIMAccessor.VP.DatabuildAccessVP;

    /// <summary>
    /// GetStationPCInfo メソッドの引数。
    /// </summary>
    [DataContract]
    public class GetStationPCInfoArgs : AgentAccessArgs
    {
        /// <summary>
        /// ステーションPCのタイプ。<see cref="StationPCTypeVP"/> に定義。
        /// </summary>
        [DataMember]
        public string Type { get; private set; }

        /// <summary>
        /// プロキシー（代理局）に指定する IP アドレス。DA-Boader が xml 通信で自局に接続するときに使用されます。
        /// </summary>
        [DataMember]
        public string ProxyIpAddress { get; private set; }

        /// <summary>
        /// AddressXml で指定している追加アドレス：
        /// CIMAccessor(VP)用 AccessInfo XML フォーマット。<see cref="DatabuildAccessArgVP.AccessInfo"/> に定義。
        /// </summary>
        /// <para><see cref="Welbetor.IA.iPCS.ChronusENG.CIMAccessor.VP.DatabuildAccessVP"/> に定義。</para>
        [DataMember]
        public XmlFormattedVariables AddressXml { get; private set; }

        /// <summary>
        /// 取得する付加情報。
        /// </summary>
        [DataMember]
        public EnumIdNamePair<AdditionalDataType> AdditionalDataTypes { get; private set; }

        /// <summary>
        /// 引数を初期化します。
        /// </summary>
        /// <param name="globalAdProjectId">DA-Boader アドレスとプロジェクト ID。</param>
        /// <param name="type">ステーションPCのタイプ。<see cref="StationPCTypeVP"/> に定義。</param>
        /// <param name="ipAddress">ステーションPCのアドレス。</param>
        /// <param name="proxyIpAddress">プロキシー（代理局）IP アドレス。</param>
        /// <param name="addressXml">
        /// AddressXml で指定している追加アドレス：
        /// CIMAccessor(VP)用 AccessInfo XML フォーマット。<see cref="DatabuildAccessArgVP.AccessInfo"/> に定義。
        /// </param>
        /// <param name="additionalDataTypes">取得する付加情報。</param>
        public GetStationPCInfoArgs(
            GlobalADProjectID globalAdProjectId,
            string type,
            NetworkAddress ipAddress,
            string proxyIpAddress,
            XmlFormattedVariables addressXml,
            EnumIdNamePair<AdditionalDataType> additionalDataTypes)
            : base(globalAdProjectId, ipAddress)
        {
            // An empty proxy IP is rejected as well as null. The exception names
            // secondTargetIPAddress, not this parameter.
            if (string.IsNullOrEmpty(proxyIpAddress))
            {
                throw new ArgumentException("secondTargetIPAddress");
            }

            // Type and AddressXml may be null, but the additional data types must be given.
            if (additionalDataTypes == null)
            {
                throw new ArgumentNullException("additionalDataTypes");
            }

            // The fields are assigned only after both checks pass, so a rejected call leaves no
            // partly filled object.
            this.Type = type;
            this.ProxyIpAddress = proxyIpAddress;
            this.AddressXml = addressXml;
            this.AdditionalDataTypes = additionalDataTypes;
        }

        /// <summary>
        /// 引数を初期化します。
        /// </summary>
        /// <param name="adServerAddress">DA-Boader アドレス。</param>
        /// <param name="projectId">プロジェクト ID。</param>
        /// <param name="type">ステーションPCのタイプ。<see cref="StationPCTypeVP"/> に定義。</param>
        /// <param name="ipAddress">ステーションPCのIP アドレス。</param>
        /// <param name="proxyIpAddress">プロキシー（代理局）IP アドレス。</param>
        /// <param name="addressXml">
        /// AddressXml で指定している追加アドレス：
        /// CIMAccessor(VP)用 AccessInfo XML フォーマット。<see cref="DatabuildAccessArgVP.AccessInfo"/> に定義。
        /// </param>
        /// <param name="additionalDataTypes">取得する付加情報。</param>
        public GetStationPCInfoArgs(
            string adServerAddress,
            ProjectId projectId,
            StationPCTypeVP type,
            string ipAddress,
            string proxyIpAddress,
            XmlFormattedVariables addressXml,
            EnumIdNamePair<AdditionalDataType> additionalDataTypes)
            : this(
                new GlobalADProjectID(adServerAddress, projectId),
                type.ToString(),
                string.IsNullOrEmpty(ipAddress) ? null : new NetworkAddress(ipAddress),
                proxyIpAddress,
                addressXml,
                additionalDataTypes
            )
        {
        }

        /// <summary>
        /// AddressXml プロパティを文字列で取得します。
        /// </summary>
        /// <returns></returns>
        public string GetAddressXmlString()
        {
            // Returns null instead of throwing when no address XML was supplied.
            if (this.AddressXml == null)
            {
                return null;
            }

            return this.AddressXml.XML;
        }
    }
}
