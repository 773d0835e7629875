namespace Welbetor.IA.iPCS.ChronusENG.CIMAccessor.Accessor.VP.Args
{
    using Welbetor.IA.iPCS.ChronusENG.CIMAccessor.Accessor.Args;
    using System;
    using System.Runtime.Serialization;
    using Welbetor.IA.iPCS.ChronusENG.CIMAccessor.VP.DataModel;
    using Welbetor.IA.iPCS.ChronusENG.CIMAccessor.VP.DatabuildAccessVP;

        /// <summary>
        /// GetStationInfo メソッドの引数。
        /// </summary>
        [DataContract]
        public class GetStationInfoArgs : AgentAccessArgs
        {
            /// <summary>
            /// ステーションのタイプ。<see cref="StationTypeVP"/> に定義。
            /// </summary>
            [DataMember]
            public string Type { get; private set; }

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
            /// <param name="type">ステーションのタイプ。<see cref="StationTypeVP"/> に定義。</param>
            /// <param name="addressXml">
            /// AddressXml で指定している追加アドレス：
            /// CIMAccessor(VP)用 AccessInfo XML フォーマット。<see cref="DatabuildAccessArgVP.AccessInfo"/> に定義。
            /// </param>
            /// <param name="proxyAddress">プロキシー（代理局）アドレス。</param>
            public GetStationInfoArgs(
                GlobalADProjectID globalAdProjectId,
                string type,
                XmlFormattedVariables addressXml,
                NetworkAddress proxyAddress)
                : base(globalAdProjectId, proxyAddress)
            {
                // Type is sent as the enum name string, so the service side has to parse the same
                // names. Renaming a StationTypeVP member changes what goes over the wire.
                this.Type = type;
                this.AddressXml = addressXml;
            }

            /// <summary>
            /// 引数を初期化します。
            /// </summary>
            /// <param name="adServerAddress">DA-Boader アドレス。</param>
            /// <param name="projectId">プロジェクト ID。</param>
            /// <param name="type">ステーションのタイプ。<see cref="StationTypeVP"/> に定義。</param>
            /// <param name="addressXml">
            /// AddressXml で指定している追加アドレス：
            /// CIMAccessor用 AccessInfo XML フォーマット。<see cref="DatabuildAccessArgVP.AccessInfo"/> に定義。
            /// </param>
            /// <param name="proxyIpAddress">プロキシー（代理局）IP アドレス。</param>
            public GetStationInfoArgs(
                string adServerAddress,
                ProjectId projectId,
                StationTypeVP type,
                XmlFormattedVariables addressXml,
                string proxyIpAddress)
                : this(
                    new GlobalADProjectID(adServerAddress, projectId),
                    type.ToString(),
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
                // AddressXml may legitimately be null, because neither constructor requires it.
                if (this.AddressXml == null)
                {
                    return null;
                }

                return this.AddressXml.XML;
            }
        }
}
