/*
 * Carries the request for GetHISInfo. The base class receives the DA-Boader address with the
 * project ID and the agent address, and this class adds the set of additional data types to fetch.
 * The second constructor builds those wrapper objects from a plain string address and project ID,
 * then chains into the first, so the null check below runs on both paths.
 */
namespace Welbetor.IA.iPCS.ChronusENG.CIMAccessor.Accessor.VP.Args
{
    using Welbetor.IA.iPCS.ChronusENG.CIMAccessor.Accessor.Args;
    using Welbetor.IA.iPCS.ChronusENG.CIMAccessor.DataModel;
    using System;
    using System.Runtime.Serialization;

    /// <summary>
    /// GetHISInfo メソッドの引数。
    /// </summary>
    [DataContract]
    public class GetHISInfoArgs : AgentAccessArgs
    {
        /// <summary>
        /// 取得する付加情報。
        /// </summary>
        [DataMember]
        public EnumIdNamePair<AdditionalDataType> AdditionalDataTypes { get; private set; }

        /// <summary>
        /// 引数を初期化します。
        /// </summary>
        /// <param name="globalAdProjectId">DA-Boader アドレスとプロジェクト ID。</param>
        /// <param name="agentAddress">DA-Boader アドレス。</param>
        /// <param name="additionalDataTypes">取得する付加情報。</param>
        public GetHISInfoArgs(
            GlobalADProjectID globalAdProjectId,
            NetworkAddress agentAddress,
            EnumIdNamePair<AdditionalDataType> additionalDataTypes)
            : base(globalAdProjectId, agentAddress)
        {
            // A null set is rejected before the property is assigned, so every constructed
            // instance has AdditionalDataTypes set. The base constructor has already run by this
            // point.
            if (additionalDataTypes == null)
            {
                throw new ArgumentNullException("additionalDataTypes");
            }

            this.AdditionalDataTypes = additionalDataTypes;
        }

        /// <summary>
        /// 引数を初期化します。
        /// </summary>
        /// <param name="adServerAddress">DA-Boader アドレス。</param>
        /// <param name="projectId">プロジェクト ID。</param>
        /// <param name="agentAddress">DA-Boader IP アドレス。</param>
        /// <param name="additionalDataTypes">取得する付加情報。</param>
        public GetHISInfoArgs(
            string adServerAddress,
            ProjectId projectId,
            string agentAddress,
            EnumIdNamePair<AdditionalDataType> additionalDataTypes)
            : this(
                new GlobalADProjectID(adServerAddress, projectId),
                new NetworkAddress(agentAddress),
                additionalDataTypes
            )
        {
        }
    }
}
