namespace Welbetor.IA.iPCS.ChronusENG.CIMAccessor.Accessor.Args
{
    using System.Collections.Generic;
    using System.Runtime.Serialization;

    /// <summary>
    /// エージェントにアクセスするメソッドの引数の基底クラス。
    /// </summary>
    [DataContract]
    public class AgentAccessArgs
    {
        /// <summary>
        /// 引数を初期化します。
        /// </summary>
        /// <param name="globalAdProjectId">DA-Boader アドレスとプロジェクト ID。</param>
        /// <param name="address">アクセス先のアドレス。</param>
        public AgentAccessArgs(GlobalADProjectID globalAdProjectId, NetworkAddress address)
        {
            this.GlobalADProjectID = globalAdProjectId;
            this.Address = address;
        }

        /// <summary>
        /// DA-Boader アドレスとプロジェクト ID。
        /// </summary>
        [DataMember]
        public GlobalADProjectID GlobalADProjectID { get; private set; }

        /// <summary>
        /// アクセス先のアドレス。
        /// </summary>
        [DataMember]
        public NetworkAddress Address { get; private set; }
    }

    /// <summary>
    /// DA-Boader アドレスとプロジェクト ID。
    /// </summary>
    [DataContract]
    public class GlobalADProjectID
    {
        /// <summary>
        /// DA-Boader アドレスとプロジェクト ID を初期化します。
        /// </summary>
        /// <param name="adServerAddress">DA-Boader アドレス。</param>
        /// <param name="projectId">プロジェクト ID。</param>
        public GlobalADProjectID(string adServerAddress, ProjectId projectId)
        {
            this.ADServerAddress = adServerAddress;
            this.ProjectId = projectId;
        }

        /// <summary>
        /// DA-Boader アドレス。
        /// </summary>
        [DataMember]
        public string ADServerAddress { get; private set; }

        /// <summary>
        /// プロジェクト ID。
        /// </summary>
        [DataMember]
        public ProjectId ProjectId { get; private set; }
    }

    /// <summary>
    /// ネットワークアドレス。
    /// </summary>
    [DataContract]
    public class NetworkAddress
    {
        /// <summary>
        /// ネットワークアドレスを初期化します。
        /// </summary>
        /// <param name="ipAddress">IP アドレス。</param>
        public NetworkAddress(string ipAddress)
        {
            this.IPAddress = ipAddress;
        }

        /// <summary>
        /// IP アドレス。
        /// </summary>
        [DataMember]
        public string IPAddress { get; private set; }
    }

    /// <summary>
    /// XML 形式の変数。
    /// </summary>
    [DataContract]
    public class XmlFormattedVariables
    {
        /// <summary>
        /// XML 形式の変数を初期化します。
        /// </summary>
        /// <param name="xml">XML 文字列。</param>
        public XmlFormattedVariables(string xml)
        {
            this.XML = xml;
        }

        /// <summary>
        /// XML 文字列。
        /// </summary>
        [DataMember]
        public string XML { get; private set; }
    }

    /// <summary>
    /// 添付情報。名前と XML 文字列の辞書。
    /// </summary>
    [CollectionDataContract(ItemName = "Attachment", KeyName = "Name", ValueName = "XML")]
    public class AttachmentsDictionary : Dictionary<string, string>
    {
    }
}
