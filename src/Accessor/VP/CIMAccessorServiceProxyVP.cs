namespace Welbetor.IA.iPCS.ChronusENG.CIMAccessor.Accessor.VP
{
    using Welbetor.IA.iPCS.ChronusENG.CIMAccessor.Accessor.VP.Args;
    using Welbetor.IA.iPCS.ChronusENG.CIMAccessor.Accessor.VP.Result;
    using System.ServiceModel;
    using System.ServiceModel.Channels;

        /// <summary>
        /// CIMAccessor(VP) サービスに接続するプロキシー。
        /// </summary>
        public class CIMAccessorServiceProxyVP : ClientBase<ICIMAccessorServiceVP>, ICIMAccessorServiceVP
        {
            /// <summary>
            /// プロキシーを初期化します。
            /// </summary>
            /// <param name="binding">WCFバインディング。</param>
            /// <param name="remoteAddress">リモートアドレス。</param>
            public CIMAccessorServiceProxyVP(Binding binding, EndpointAddress remoteAddress) : base(binding, remoteAddress)
            {
            }

            /// <summary>
            /// HIS から情報を取得します。
            /// </summary>
            /// <param name="args">引数。</param>
            /// <returns>結果のオブジェクト。</returns>
            public GetHISInfoRetVal GetHISInfo(GetHISInfoArgs args)
            {
                // The Channel is opened on first use. Failures here reach the accessor wrapped in
                // TargetInvocationException, because the accessor calls this method by reflection.
                return this.Channel.GetHISInfo(args);
            }

            /// <summary>
            /// ステーション PC から情報を取得します。
            /// </summary>
            /// <param name="args">引数。</param>
            /// <returns>結果のオブジェクト。</returns>
            public GetStationPCInfoRetVal GetStationPCInfo(GetStationPCInfoArgs args)
            {
                return this.Channel.GetStationPCInfo(args);
            }

            /// <summary>
            /// ステーション から情報を取得します。
            /// </summary>
            /// <param name="args">引数。</param>
            /// <returns>結果のオブジェクト。</returns>
            public GetStationInfoRetVal GetStationInfo(GetStationInfoArgs args)
            {
                return this.Channel.GetStationInfo(args);
            }

            /// <summary>
            /// FCS から情報を取得します。
            /// </summary>
            /// <param name="args">引数。</param>
            /// <returns>結果のオブジェクト。</returns>
            public GetFCSInfoRetVal GetFCSInfo(GetFCSInfoArgs args)
            {
                return this.Channel.GetFCSInfo(args);
            }
        }
}
