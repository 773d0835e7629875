using System.ServiceModel;
using Welbetor.IA.iPCS.ChronusENG.CIMAccessor.Accessor.VP.Args;
using Welbetor.IA.iPCS.ChronusENG.CIMAccessor.Accessor.VP.Result;
using Welbetor.IA.iPCS.ChronusENG.CIMAccessor.VP;
using Welbetor.IA.iPCS.ChronusENG.CIMAccessor.VP.DataModel;

namespace Welbetor.IA.iPCS.ChronusENG.CIMAccessor.Accessor.VP
{
    /// <summary>
    /// CIMアクセス用インターフェース
    /// VP用
    /// 　取得対象が必要とする値を引数に受け取り、対象から値を取得して返す。
    /// 　暗号化等は行わない。
    /// 　処理結果が戻り値に載る。
    /// </summary>
    [ServiceContract]
    public interface ICIMAccessorServiceVP
    {
        /// <summary>
        /// Retrieves the information of the HIS.
        /// </summary>
        /// <param name="args">The arguments to get the information.</param>
        /// <returns>The result object.</returns>
        [OperationContract]
        GetHISInfoRetVal GetHISInfo(GetHISInfoArgs args);

        /// <summary>
        /// Retrieves the information that mode is specifed HIS(B/U Mode), APCS, SIOS, GLS, UGS, Station Universal Engineering Keyboard.
        /// </summary>
        /// <param name="args">The arguments to get the information.</param>
        /// <returns>The result object.</returns>
        [OperationContract]
        GetStationPCInfoRetVal GetStationPCInfo(GetStationPCInfoArgs args);

        /// <summary>
        /// Retrieves the information of the station components.
        /// </summary>
        /// <param name="args">The arguments to get the information.</param>
        /// <returns>The result object.</returns>
        [OperationContract]
        GetStationInfoRetVal GetStationInfo(GetStationInfoArgs args);

        /// <summary>
        /// Retrieves the information of the FCS.
        /// </summary>
        /// <param name="args">The arguments to get the information.</param>
        /// <returns>The result object.</returns>
        [OperationContract]
        GetFCSInfoRetVal GetFCSInfo(GetFCSInfoArgs args);
    }
}
