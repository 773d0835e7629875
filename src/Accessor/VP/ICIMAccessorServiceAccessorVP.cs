namespace Welbetor.IA.iPCS.ChronusENG.CIMAccessor.Accessor.VP
{
    using System;
    using Welbetor.IA.iPCS.ChronusENG.CIMAccessor.Accessor.VP.Args;
    using Welbetor.IA.iPCS.ChronusENG.CIMAccessor.Accessor.VP.Result;

    /// <summary>
    /// CIMAccessor(VP) サービスに接続するアクセサー。結果確保後に Dispose すること。
    /// </summary>
    public interface ICIMAccessorServiceAccessorVP : IDisposable
    {
        /// <summary>
        /// HIS から情報を取得します。
        /// </summary>
        /// <param name="args">引数。</param>
        /// <returns>結果のオブジェクト。</returns>
        GetHISInfoRetVal GetHISInfo(GetHISInfoArgs args);

        /// <summary>
        /// ステーション PC から情報を取得します。
        /// </summary>
        /// <param name="args">引数。</param>
        /// <returns>結果のオブジェクト。</returns>
        GetStationPCInfoRetVal GetStationPCInfo(GetStationPCInfoArgs args);

        /// <summary>
        /// ステーション から情報を取得します。
        /// </summary>
        /// <param name="args">引数。</param>
        /// <returns>結果のオブジェクト。</returns>
        GetStationInfoRetVal GetStationInfo(GetStationInfoArgs args);

        /// <summary>
        /// FCS から情報を取得します。
        /// </summary>
        /// <param name="args">引数。</param>
        /// <returns>結果のオブジェクト。</returns>
        GetFCSInfoRetVal GetFCSInfo(GetFCSInfoArgs args);
    }
}
