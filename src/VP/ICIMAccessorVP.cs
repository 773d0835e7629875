using System.Collections.Generic;
using Welbetor.IA.iPCS.ChronusENG.CIMAccessor.DataModel;
using Welbetor.IA.iPCS.ChronusENG.CIMAccessor.VP.DataModel;

namespace Welbetor.IA.iPCS.ChronusENG.CIMAccessor.VP
{
    /// <summary>
    /// CIMアクセス用インターフェース
    /// VP用
    /// 　取得対象が必要とする値を引数に受け取り、対象から値を取得して返す。引数が参照渡しで戻る。
    /// 　戻り値がAcquisition関連以外のエラー出力に使用する。
    /// 　HIS, Stationは引数の属性の出力先が異なる。
    /// </summary>
    public interface ICIMAccessorVP
    {
        /// <summary>
        /// Retrieves of the information HIS.
        /// </summary>
        /// <param name="ipAddress">The Ip Address of the target.</param>
        /// <param name="additionalDataTypes">Specified Retrieve Types of Additional Data.</param>
        /// <param name="attachments">The acquired information is set in a name-value form.</param>
        /// <param name="additionalData">The acquired information is set in a key-name-value form.</param>
        /// <returns>Process End Status.  When process is failed, the error information or exception of .Net 4.0 if exist.</returns>
        string GetHISInfo(
             string ipAddress,
             AdditionalDataType additionalDataTypes,
             out IDictionary<string, string> attachments,
             out IDictionary<AdditionalDataType, IDictionary<string, byte[]>> additionalData);

        /// <summary>
        /// Retrieves of the information StationPC.
        /// </summary>
        /// <param name="type">The Type of the StationPC.</param>
        /// <param name="ipAddress">The Ip Address of the target.</param>
        /// <param name="domainNumber">The Domain Number.</param>
        /// <param name="stationNumber">The Station Number.</param>
        /// <param name="proxyIpAddress">The Proxy Computer.</param>
        /// <param name="additionalDataTypes">Specified Retrieve Types of Additional Data.</param>
        /// <param name="attachments">The acquired information is set in a name-value form.</param>
        /// <param name="additionalData">The acquired information is set in a key-name-value form.</param>
        /// <param name="mode">Process mode.</param>
        /// <returns>Process End Status.  When process is failed, the error information or exception of .Net 4.0 if exist.</returns>
        string GetStationPCInfo(
            StationPCTypeVP type,
            string ipAddress,
            int domainNumber,
            int stationNumber,
            string proxyIpAddress,
            AdditionalDataType additionalDataTypes,
            out IDictionary<string, string> attachments,
            out IDictionary<AdditionalDataType, IDictionary<string, byte[]>> additionalData,
            AcquisitionMode mode = AcquisitionMode.CENTUM_CS3000);

        /// <summary>
        /// Retrieves of the information Station Component.
        /// </summary>
        ///<param name="type">The Type of the Station.</param>
        /// <param name="domainNumber">The Domain Number.</param>
        /// <param name="stationNumber">The Station Number.</param>
        /// <param name="proxyIpAddress">The Proxy Computer.</param>
        /// <param name="attachments">The acquired information is set in a name-value form.</param>
        /// <param name="mode">Process mode.</param>
        /// <returns>Process End Status. When process is failed, the error information or exception of .Net 4.0 if exist.</returns>
        string GetStationInfo(
            StationTypeVP type,
            int domainNumber,
            int stationNumber,
            string proxyIpAddress,
            out IDictionary<string,string> attachments,
            AcquisitionMode mode = AcquisitionMode.CENTUM_CS3000);

        /// <summary>
        /// Retrieves of the information FCS.
        /// </summary>
        /// <param name="domainNumber">The Domain Number.</param>
        /// <param name="stationNumber">The Station Number.</param>
        /// <param name="modules">The Addresses of I/O Module.</param>
        /// <param name="proxyIpAddress">The Proxy Computer.</param>
        /// <param name="attachments">The acquired information is set in a name-value form.</param>
        /// <param name="mode">Process mode.</param>
        /// <returns>Process End Status.  When process is failed, the error information or exception of .Net 4.0 if exist.</returns>
        string GetFCSInfo(
             int domainNumber,
             int stationNumber,
             VPModuleAddress modules,
             string proxyIpAddress,
             out IDictionary<string,string> attachments,
             AcquisitionMode mode = AcquisitionMode.CENTUM_CS3000);
    }
}
