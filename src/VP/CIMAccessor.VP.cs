/*
 * Builds request arguments for a VP service accessor and returns XML for HIS terminals, station
 * PCs, stations and FCS modules, returning an error XML string on failure. Each public query
 * method asks the factory held by the instance for a service accessor on every call. It sends the
 * monitoring server address and project ID together with call-specific arguments, then copies back
 * the XML and attachments; the HIS and station PC calls also return merged additional data. The
 * station PC, station and FCS calls pack domain, station and acquisition mode into an argument XML
 * document; only FCS adds IOM, IOM2 and NIU module entries. CIMAccessorFactoryVP creates one
 * CIMAccessorVP on first request and caches it for the life of the factory.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using Welbetor.IA.iPCS.ChronusENG;
using Welbetor.IA.iPCS.ChronusENG.Log;
using Welbetor.IA.iPCS.ChronusENG.CIMAgent.Utility;
using Welbetor.IA.iPCS.ChronusENG.CIMAgent.Utility.XML;
using Welbetor.IA.iPCS.ChronusENG.CIMAccessor;
using Welbetor.IA.iPCS.ChronusENG.CIMAccessor.DataModel;
using Welbetor.IA.iPCS.ChronusENG.CIMAccessor.VP.DataModel;
using Welbetor.IA.iPCS.ChronusENG.CIMAccessor.VP.DatabuildAccessVP;
using Welbetor.IA.iPCS.ChronusENG.CIMAccessor.Accessor.Args;
using Welbetor.IA.iPCS.ChronusENG.CIMAccessor.Accessor.VP;
using Welbetor.IA.iPCS.ChronusENG.CIMAccessor.Accessor.VP.Args;
using Welbetor.IA.iPCS.ChronusENG.CIMAccessor.Accessor.VP.Result;
using Welbetor.IA.iPCS.ChronusENG.CIMAccessor.VP;
using Welbetor.IA.iPCS.ChronusENG.CIMAccessor.Result;
using Welbetor.IA.iPCS.ChronusENG.CIMAccessor.Utility;

namespace Welbetor.IA.iPCS.ChronusENG.CIMAccessor.VP
{
    /// <summary>
    /// CIMAccessorVPクラス。
    /// </summary>
    /// <created>2012/07/13</created>
    /// <changed>2012/10/02 新規作成(ソース修正反映タイミングでバージョン変更)</changed>
    public class CIMAccessorVP : ICIMAccessorVP
    {
        /// <summary>
        /// CIMAccessorServiceAccessorVP取得Factory
        /// </summary>
        /// <created>2012/07/13</created>
        private IAccessorFactory<ICIMAccessorServiceAccessorVP> factory;
        /// <summary>
        /// 監視サーバのIPアドレス
        /// </summary>
        /// <created>2012/07/13</created>
        private string adServerIPAddress;
        /// <summary>
        /// ProjectID
        /// </summary>
        /// <created>2012/07/13</created>
        private ProjectId projectId;
        /// <summary>
        /// ロガー
        /// </summary>
        /// <created>2012/07/13</created>
        private ILogger logger;

        /// <summary>
        /// VTRIONトレイン IOM用
        /// </summary>
        /// <created>2012/10/02</created>
        private const int VPTrainIOM = 1;

        /// <summary>
        /// VTRIONトレイン IOM2用
        /// </summary>
        /// <created>2012/10/02</created>
        private const int VPTrainIOM2 = 2;

        /// <summary>
        /// VTRIONトレイン NIU用
        /// </summary>
        /// <created>2012/10/09</created>
        private const int VPTrainNIU = 2;

        /// <summary>
        /// 実行に失敗した場合に生成するエラーXML文字列を作成します。
        /// </summary>
        /// <param name="name">要素名</param>
        /// <param name="result">処理結果</param>
        /// <returns>エラーXML文字列</returns>
        /// <created>2012/07/13</created>
        private string CreateErrorXml(string name, AgentResult result)
        {
            // The public query methods use this as their fallback result: an empty or missing
            // service reply becomes a well-formed error document whose element name is given by
            // the caller.
            ErrorXml errorXml = new ErrorXml(name, result);
            return errorXml.GetXml("");
        }

        /// <summary>
        /// IOMのModuleXmlを作成する。
        /// </summary>
        /// <param name="domainNumber">ドメイン番号</param>
        /// <param name="stationNumber">ステーション番号</param>
        /// <param name="vpModules">取得モジュリスト</param>
        /// <param name="mode">取得モード(False:横展開,True:縦展開)</param>
        /// <returns>XmlFormattedVariables</returns>
        /// <created>2012/07/13</created>
        private XmlFormattedVariables CreateArgumentXml(int domainNumber, int stationNumber, VPModuleAddress vpModules, AcquisitionMode mode)
        {
            // The writer is disposed by the using block after its text has been read into the
            // returned object, so the ToString call must stay inside this block.
            using (IXmlWriterWithEncoding writer = new XmlWriterWithEncoding())
            {
                // The root element name comes from DatabuildAccessArgVP.AccessInfo; the closing
                // call further down ends it, so every start element written in between must be
                // balanced before that.
                writer.WriteStartElement(DatabuildAccessArgVP.AccessInfo);
                writer.WriteAttributeString("Revision", "R1.03.00");
                writer.WriteAttributeString("ComputerName", System.Net.Dns.GetHostName());
                // The "s" format gives a sortable local timestamp without offset, and "%K" appends
                // the local UTC offset, so the two parts are joined to form one timestamp string.
                // DateTime.Now is read twice, once for each part.
                writer.WriteAttributeString("DateTime", string.Format("{0}{1}", DateTime.Now.ToString("s"), DateTime.Now.ToString("%K")));
                writer.WriteElementString("Domain", domainNumber.ToString());
                writer.WriteElementString("Station", stationNumber.ToString());
                writer.WriteElementString("AcquisitionMode", mode.ToString());

                //ここからModule取得指定部
                writer.WriteStartElement("Modules");
                // The Modules element is always written, so callers that pass null (station PC and
                // station queries) send an empty Modules element. When vpModules is not null, each
                // of its three lists is iterated, so a null list there would throw inside the
                // foreach.
                if (vpModules != null)
                {
                    WriteIOMList(domainNumber, stationNumber, vpModules.IOMList, writer);
                    WriteIOM2List(domainNumber, stationNumber, vpModules.IOM2List, writer);
                    //NIUのトレインの既定値は 2(VTRION の「NIU-W」拡張バージョンファイル) を渡す
                    WriteNIUList(domainNumber, stationNumber, vpModules.NIUList, writer, VPTrainNIU);
                }
                // Closes Modules and then the root element opened from
                // DatabuildAccessArgVP.AccessInfo, in that order.
                writer.WriteEndElement(); //</Modules>
                writer.WriteEndElement(); //</RevInfArguments> 

                // The document is closed before reading its text so that all pending output is in
                // the string wrapped below.
                writer.Close();

                // The wrapped XML string is what the station PC, station and FCS request argument
                // objects receive.
                return new XmlFormattedVariables(writer.ToString());
            }
        }

        /// <summary>
        /// IOMをXMLにセットする
        /// </summary>
        /// <param name="domainNumber">ドメイン番号</param>
        /// <param name="stationNumber">ステーション番号</param>
        /// <param name="addresses">IOMのリスト</param>
        /// <param name="writer">XMLライター</param>
        /// <created>2012/07/13</created>
        private static void WriteIOMList(int domainNumber, int stationNumber, List<IOMAddress> addresses, IXmlWriterWithEncoding writer)
        {
            // Writes one IOM element per address, in list order; an empty list writes nothing and
            // a null list throws from the foreach.
            foreach (IOMAddress address in addresses)
            {
                writer.WriteStartElement("IOM");
                // A positive unit number selects the long name form and adds a UnitNumber
                // attribute; zero or negative omits both. Example: node 1, unit 2, slot 3, type
                // "X" gives "IOM-1-2-3X-RevInf", while unit 0 gives "IOM-1-3X-RevInf" with no
                // UnitNumber attribute.
                if (address.UnitNumber > 0)
                {
                    //is(F10/F3)
                    writer.WriteAttributeString("Name", string.Format("IOM-{0}-{1}-{2}{3}-RevInf"
                        , address.NodeNumber, address.UnitNumber, address.SlotNumber, address.ModuleType));
                    writer.WriteAttributeString("UnitNumber", address.UnitNumber.ToString());
                }
                else
                {
                    //is(F3SP25)
                    writer.WriteAttributeString("Name", string.Format("IOM-{0}-{1}{2}-RevInf"
                        , address.NodeNumber, address.SlotNumber, address.ModuleType));
                }
                // These attributes are written for both name forms; the domain and station come
                // from the call rather than from the address.
                writer.WriteAttributeString("DomainNumber", domainNumber.ToString());
                writer.WriteAttributeString("StationNumber", stationNumber.ToString());
                writer.WriteAttributeString("ModuleType", address.ModuleType);
                writer.WriteAttributeString("NodeNumber", address.NodeNumber.ToString());
                writer.WriteAttributeString("SlotNumber", address.SlotNumber.ToString());
                // Terminal and display type are fixed values for every IOM entry and are not taken
                // from the address.
                writer.WriteAttributeString("TerminalNumber", "1");
                writer.WriteAttributeString("DisplayType", "0");
                // IOM entries always carry the train value held in VPTrainIOM, which is 1.
                writer.WriteAttributeString("Train", VPTrainIOM.ToString());

                writer.WriteEndElement(); //</IOM>
            }
        }

        /// <summary>
        /// IOM2をXMLにセットする
        /// </summary>
        /// <param name="domainNumber">ドメイン番号</param>
        /// <param name="stationNumber">ステーション番号</param>
        /// <param name="addresses">IOMのリスト</param>
        /// <param name="writer">XMLライター</param>
        /// <created>2012/10/02</created>
        private static void WriteIOM2List(int domainNumber, int stationNumber, List<IOM2Address> addresses, IXmlWriterWithEncoding writer)
        {
            // Unlike IOM, every IOM2 entry always includes the unit number in its name and as an
            // attribute, even when it is zero.
            foreach (IOM2Address address in addresses)
            {
                writer.WriteStartElement("IOM2");
                // Example: node 1, unit 0, slot 3, type "X" gives "IOM2-1-0-3X-RevInf".
                writer.WriteAttributeString("Name", string.Format("IOM2-{0}-{1}-{2}{3}-RevInf"
                    , address.NodeNumber, address.UnitNumber, address.SlotNumber, address.ModuleType));
                writer.WriteAttributeString("DomainNumber", domainNumber.ToString());
                writer.WriteAttributeString("StationNumber", stationNumber.ToString());
                writer.WriteAttributeString("ModuleType", address.ModuleType);
                writer.WriteAttributeString("NodeNumber", address.NodeNumber.ToString());
                writer.WriteAttributeString("UnitNumber", address.UnitNumber.ToString());
                writer.WriteAttributeString("SlotNumber", address.SlotNumber.ToString());
                writer.WriteAttributeString("TerminalNumber", "1");
                writer.WriteAttributeString("DisplayType", "0");
                // IOM2 entries carry VPTrainIOM2, which is 2.
                writer.WriteAttributeString("Train", VPTrainIOM2.ToString());

                writer.WriteEndElement(); //</IOM2>
            }
        }

        /// <summary>
        /// NIUをXMLにセットする
        /// </summary>
        /// <param name="domainNumber">ドメイン番号</param>
        /// <param name="stationNumber">ステーション番号</param>
        /// <param name="addresses">IOMのリスト</param>
        /// <param name="writer">XMLライター</param>
        /// <created>2012/10/02</created>
        private static void WriteNIUList(int domainNumber, int stationNumber, List<NIUAddressVP> addresses, IXmlWriterWithEncoding writer, int train)
        {
            // NIU entries carry node and position only; there are no slot, terminal or display
            // type attributes, and the unit number is written as the fixed text "0".
            foreach (NIUAddressVP address in addresses)
            {
                writer.WriteStartElement("NIU");
                // Position is used as text in both the name and its own attribute; for example,
                // node 4 and position "L" give "NIU-4-L-RevInf".
                writer.WriteAttributeString("Name", string.Format("NIU-{0}-{1}-RevInf"
                    , address.NodeNumber, address.Position));
                writer.WriteAttributeString("DomainNumber", domainNumber.ToString());
                writer.WriteAttributeString("StationNumber", stationNumber.ToString());
                writer.WriteAttributeString("ModuleType", address.ModuleType);
                writer.WriteAttributeString("NodeNumber", address.NodeNumber.ToString());
                writer.WriteAttributeString("UnitNumber", "0");
                writer.WriteAttributeString("Position", address.Position);

                //NIUのトレインの既定値は 2(VTRION の「NIU-W」拡張バージョンファイル) を渡す
                writer.WriteAttributeString("Train", train.ToString());
                writer.WriteEndElement(); //</NIU>
            }
        }

        /// <summary>
        /// マージされた付加情報辞書の生成
        /// </summary>
        /// <param name="additionalData">付加情報インスタンス</param>
        /// <returns>マージされた付加情報辞書</returns>
        /// <created>2012/09/12</created>
        private IDictionary<AdditionalDataType, IDictionary<string, byte[]>> MergeAdditionalDataToAll(IDictionary<EnumIdNamePair<AdditionalDataType>, IDictionary<string, byte[]>> additionalData)
        {
            // Builds the result keyed by the plain enum value and, in parallel, a single
            // dictionary that collects every entry of every type.
            IDictionary<AdditionalDataType, IDictionary<string, byte[]>> ret = new Dictionary<AdditionalDataType, IDictionary<string, byte[]>>();
            IDictionary<string, byte[]> all = new Dictionary<string, byte[]>();
            foreach (EnumIdNamePair<AdditionalDataType> idName in additionalData.Keys)
            {
                // Each pass rebuilds the combined dictionary from the previous one plus this
                // type's entries. ToDictionary throws ArgumentException if the same string key
                // appears under two types; the caller catches that, keeping the already-set XML
                // and attachments but the default additionalData.
                all = all.Concat(additionalData[idName]).ToDictionary(x => x.Key, x => x.Value);
                // Add throws if two pair keys convert to the same enum value. A null
                // additionalData throws before this loop, when its Keys are read.
                ret.Add(idName.ConvertToEnum(), additionalData[idName]);
            }
            //ALLデータを省略の場合を考慮して全データマージ済のものをキー：0xFFFFで格納しておく
            ret[AdditionalDataType.ALL] = all;
            // Because the ALL entry is set by indexer after the loop, any ALL entry returned by
            // the service is overwritten by the merged data. Example: types A with {"a"} and B
            // with {"b"} yield A, B and ALL with {"a","b"}.
            return ret;
        }

        /// <summary>
        /// 付加情報列挙型を付加情報列挙型ID名ペアに変換する。
        /// </summary>
        /// <param name="additionalDataType">付加情報のビットフラグ</param>
        /// <returns>付加情報列挙型ID名ペア</returns>
        /// <created>2012/09/12</created>
        private EnumIdNamePair<AdditionalDataType> ConvertAdditionalDataType2EnumIdNamePair(AdditionalDataType additionalDataType)
        {
            // Any value other than ALL is wrapped as is, including values that already combine
            // several flags.
            if (additionalDataType != AdditionalDataType.ALL)
            {
                return new EnumIdNamePair<AdditionalDataType>(additionalDataType);
            }
            // ALL is replaced by the OR of every other declared enum value, so the service
            // receives a concrete flag set. For example, with members A=1, B=2 and ALL, the result
            // is 3.
            AdditionalDataType setAdditionalDataType = 0;

            // Enum.GetValues lists every declared value, so a newly added member of
            // AdditionalDataType is included here automatically.
            foreach (AdditionalDataType type in Enum.GetValues(typeof(AdditionalDataType)))
            {
                if (type != AdditionalDataType.ALL)
                {
                    setAdditionalDataType |= type;
                }
            }
            // The pair is built from the combined flags, never from ALL itself.
            return new EnumIdNamePair<AdditionalDataType>(setAdditionalDataType);
        }

        /// <summary>
        /// 指定したIPアドレス、プロジェクトIDでCIMAccessorVPオブジェクトを初期化する。
        /// </summary>
        /// <param name="adServerIPAddress">監視IPアドレス</param>
        /// <param name="projectId">プロジェクトID</param>
        /// <param name="factory">CIMAccessorServiceAccessorVP取得Factory</param>
        /// <exception cref="System.ArgumentNullException">adServerIPAddressがnull</exception>
        /// <exception cref="System.ArgumentNullException">projectIdがnull</exception>
        /// <created>2012/07/13</created>
        public CIMAccessorVP(string adServerIPAddress, ProjectId projectId, IAccessorFactory<ICIMAccessorServiceAccessorVP> factory = null)
        {
            // Both values are checked here so that every later request built from these fields has
            // them set.
            if (adServerIPAddress == null)
            {
                throw new ArgumentNullException("adServerIPAddress");
            }
            if (projectId == null)
            {
                throw new ArgumentNullException("projectId");
            }
            this.adServerIPAddress = adServerIPAddress;
            this.projectId = projectId;
            // With no factory given, a CIMAccessorServiceAccessorFactoryVP is used; tests or other
            // callers can pass their own factory to replace it.
            if (factory == null)
            {
                factory = new CIMAccessorServiceAccessorFactoryVP();
            }
            this.factory = factory;

            // The logger is taken per instance, so every method's MethodLogger and error entries
            // go to this object's logger.
            logger = LoggerManager.Instance.GetLoggerByObject(this);
        }

        /// <summary>
        /// 指定したIPアドレスからHIS構成情報XMLを求めます。
        /// </summary>
        /// <param name="ipAddress">HIS端末のIPアドレス</param>
        /// <param name="additionalDataType">付加情報のビットフラグ</param>
        /// <param name="attachments">Attachementのインスタンス</param>
        /// <param name="additionalData">付加情報のインスタンス</param>
        /// <returns>HISのXML文字列</returns>
        /// <exception cref="System.ArgumentNullException">ipAddressがnull</exception>
        /// <created>2012/06/07</created>
        public string GetHISInfo(string ipAddress, AdditionalDataType additionalDataType, out IDictionary<string, string> attachments, out IDictionary<AdditionalDataType, IDictionary<string, byte[]>> additionalData)
        {
            // The MethodLogger wraps the whole body, including the argument check, and records the
            // failure message in its Result when a call fails.
            using (MethodLogger log = new MethodLogger(logger, ipAddress, System.Reflection.MethodBase.GetCurrentMethod().Name))
            {
                // This is the only failure that leaves as an exception; later failures are logged
                // and turned into error XML.
                if (ipAddress == null)
                {
                    throw new ArgumentNullException("ipAddress");
                }
                // The out values are set to empty defaults before any call, so callers always
                // receive non-null collections even when the accessor is missing or the call
                // throws.
                string xml = String.Empty;
                attachments = new Dictionary<string, string>();
                // The default additionalData has one empty ALL entry, so callers can read the ALL
                // key on every result.
                additionalData = new Dictionary<AdditionalDataType, IDictionary<string, byte[]>>() { { AdditionalDataType.ALL, new Dictionary<string, byte[]>() } };

                // A new accessor is requested on each call; if the factory returns null, no
                // request is made and the error XML is returned.
                ICIMAccessorServiceAccessorVP accessor = factory.GetAccessor();
                if (accessor != null)
                {
                    try
                    {
                        // A request for ALL is expanded to the explicit set of all other flags
                        // before it is sent.
                        EnumIdNamePair<AdditionalDataType> idNamePair = ConvertAdditionalDataType2EnumIdNamePair(additionalDataType);
                        // Sends the monitoring server address and project ID held by the instance,
                        // plus the target HIS address and the requested types.
                        GetHISInfoRetVal result = accessor.GetHISInfo(new GetHISInfoArgs(adServerIPAddress, projectId, ipAddress, idNamePair));
                        accessor.Dispose();
                        xml = result.XML;
                        attachments = result.Attachments;
                        // Merging happens last, so if it throws, xml and attachments already hold
                        // the service result but additionalData keeps its default.
                        additionalData = MergeAdditionalDataToAll(result.AdditionalData);
                    }
                    catch (CIMException ae)
                    {
                        // The message goes to the MethodLogger result and the full exception to
                        // the error log; the method then goes on to return error XML, or the
                        // service XML if it was already set.
                        log.Result = ae.Message;
                        logger.Error("GetHISInfo is failed.", ae);
                    }
                    catch (Exception ex)
                    {
                        // Any other exception is handled the same way, so no service failure after
                        // the argument check reaches the caller.
                        log.Result = ex.Message;
                        logger.Error("GetHISInfo is failed with unexpexted Exception.", ex);
                    }
                }
                // An empty or null XML from the service is treated the same as a failure. The
                // error element name used here is "StationPCInfo".
                if (String.IsNullOrEmpty(xml))
                {
                    xml = CreateErrorXml("StationPCInfo", AgentResult.eOtherServiceError);
                }
                return xml;
            }
        }

        /// <summary>
        /// 指定したIPアドレスPCのプロキシが持つコンピューター情報XMLを求めます。
        /// </summary>
        /// <param name="type">
        /// ipAddress要素のType属性値。以下のいずれかの文字列
        /// "PCOnly"
        /// </param>
        /// <param name="ipAddress">対象ノードのIPアドレス</param>
        /// <param name="domainNumber">ドメイン番号</param>
        /// <param name="stationNumber">ステーション番号</param>
        /// <param name="proxyIpAddress">プロキシノードのIPアドレス</param>
        /// <param name="attachments">Attachementのインスタンス</param>
        /// <param name="additionalDataType">付加情報のビットフラグ</param>
        /// <param name="additionalData">付加情報のインスタンス</param>
        /// <param name="mode">取得モード(False:横展開,True:縦展開)</param>
        /// <returns>コンピューター情報のXML文字列</returns>
        /// <created>2012/10/02</created>
        public string GetStationPCInfo(StationPCTypeVP type, string ipAddress, int domainNumber, int stationNumber,
            string proxyIpAddress, AdditionalDataType additionalDataType, out IDictionary<string, string> attachments, out IDictionary<AdditionalDataType, IDictionary<string, byte[]>> additionalData, AcquisitionMode mode = AcquisitionMode.TERTICAL)
        {
            // Both the target and proxy addresses are logged together as one comma-separated
            // value. Neither address is checked for null here.
            using (MethodLogger log = new MethodLogger(logger, string.Format("{0},{1}", ipAddress, proxyIpAddress), System.Reflection.MethodBase.GetCurrentMethod().Name))
            {
                // Defaults mirror GetHISInfo: empty attachments and an additionalData with an
                // empty ALL entry, kept whenever the call does not succeed.
                string xml = String.Empty;
                attachments = new Dictionary<string, string>();
                // This default is replaced only after the service call and the merge both succeed.
                additionalData = new Dictionary<AdditionalDataType, IDictionary<string, byte[]>>() { { AdditionalDataType.ALL, new Dictionary<string, byte[]>() } };

                ICIMAccessorServiceAccessorVP accessor = factory.GetAccessor();
                if (accessor != null)
                {
                    try
                    {
                        EnumIdNamePair<AdditionalDataType> idNamePair = ConvertAdditionalDataType2EnumIdNamePair(additionalDataType);
                        // The argument XML is built with null modules, so it carries only domain,
                        // station and mode with an empty Modules element; mode defaults to
                        // TERTICAL.
                        GetStationPCInfoRetVal result = accessor.GetStationPCInfo(
                            new GetStationPCInfoArgs(adServerIPAddress, projectId, type, ipAddress, proxyIpAddress,
                                                                       CreateArgumentXml(domainNumber, stationNumber, null, mode), idNamePair));
                        accessor.Dispose();
                        xml = result.XML;
                        attachments = result.Attachments;
                        additionalData = MergeAdditionalDataToAll(result.AdditionalData);
                    }
                    catch (CIMException ae)
                    {
                        log.Result = ae.Message;
                        logger.Error("GetStationPCInfo is failed.", ae);
                    }
                    catch (Exception ex)
                    {
                        log.Result = ex.Message;
                        logger.Error("GetStationPCInfo is failed with unexpexted Exception.", ex);
                    }
                }
                // A failed or empty result yields error XML with the element name "StationPCInfo".
                if (String.IsNullOrEmpty(xml))
                {
                    xml = CreateErrorXml("StationPCInfo", AgentResult.eOtherServiceError);
                }
                return xml;
            }
        }

        /// <summary>
        /// 指定したIPアドレスPCのプロキシが持つノードの構成情報XMLを求めます。
        /// </summary>
        /// <param name="type">ipAddress要素のType属性値を示す Station型</param>
        /// <param name="domainNumber">ドメイン番号</param>
        /// <param name="stationNumber">ステーション番号</param>
        /// <param name="proxyIpAddress">プロキシノードのIPアドレス</param>
        /// <param name="attachments">Attachementのインスタンス</param>
        /// <param name="mode">取得モード(False:横展開,True:縦展開)</param>
        /// <returns>ノードの構成情報のXML文字列</returns>
        /// <exception cref="System.ArgumentNullException">proxyIpAddressがnull</exception>
        /// <created>2012/10/02</created>
        public string GetStationInfo(StationTypeVP type, int domainNumber, int stationNumber,
            string proxyIpAddress, out IDictionary<string, string> attachments, AcquisitionMode mode = AcquisitionMode.TERTICAL)
        {
            // Only the proxy address is logged, and it is the only argument checked for null.
            using (MethodLogger log = new MethodLogger(logger, proxyIpAddress, System.Reflection.MethodBase.GetCurrentMethod().Name))
            {
                // The check runs inside the MethodLogger scope, so this exception is also seen by
                // the method log.
                if (proxyIpAddress == null)
                {
                    throw new ArgumentNullException("proxyIpAddress");
                }
                string xml = string.Empty;
                attachments = new Dictionary<string, string>();

                // This call has no additional data, so only XML and attachments are returned;
                // attachments default to empty when the call fails.
                ICIMAccessorServiceAccessorVP accessor = factory.GetAccessor();
                if (accessor != null)
                {
                    try
                    {
                        // As in GetStationPCInfo, the argument XML has no module entries; the
                        // station type is passed separately from it.
                        GetStationInfoRetVal result = accessor.GetStationInfo(
                            new GetStationInfoArgs(adServerIPAddress, projectId, type,
                                CreateArgumentXml(domainNumber, stationNumber, null, mode),
                                proxyIpAddress));
                        accessor.Dispose();
                        xml = result.XML;
                        attachments = result.Attachments;
                    }
                    catch (CIMException ae)
                    {
                        log.Result = ae.Message;
                        logger.Error("GetStationInfo is failed.", ae);
                    }
                    catch (Exception ex)
                    {
                        log.Result = ex.Message;
                        logger.Error("GetStationInfo is failed with unexpexted Exception.", ex);
                    }
                }
                // The error element name here is "StationInfo".
                if (string.IsNullOrEmpty(xml))
                {
                    xml = CreateErrorXml("StationInfo", AgentResult.eOtherServiceError);
                }
                return xml;
            }
        }

        /// <summary>
        /// 指定したIPアドレスPCのプロキシが持つノードの構成情報XMLを求めます。
        /// </summary>
        /// <param name="domainNumber">ドメイン番号</param>
        /// <param name="stationNumber">ステーション番号</param>
        /// <param name="modules">取得対象とするモジュール</param>
        /// <param name="proxyIpAddress">プロキシノードのIPアドレス</param>
        /// <param name="attachments">Attachementのインスタンス</param>
        /// <param name="mode">取得モード(False:横展開,True:縦展開)</param>
        /// <returns>ノードの構成情報のXML文字列</returns>
        /// <exception cref="System.ArgumentNullException">modulesまたはproxyIpAddressがnull</exception>
        /// <created>2012/10/02</created>
        public string GetFCSInfo(int domainNumber, int stationNumber, VPModuleAddress modules, string proxyIpAddress, out IDictionary<string, string> attachments, AcquisitionMode mode = AcquisitionMode.TERTICAL)
        {
            // Both modules and the proxy address must be non-null; these checks are the only
            // failures that reach the caller as exceptions.
            using (MethodLogger log = new MethodLogger(logger, proxyIpAddress, System.Reflection.MethodBase.GetCurrentMethod().Name))
            {
                // modules is required here because it is the only query that writes module entries
                // into the argument XML; its three lists must also be non-null or the XML build
                // throws, which is then caught and logged.
                if (modules == null)
                {
                    throw new ArgumentNullException("modules");
                }
                if (proxyIpAddress == null)
                {
                    throw new ArgumentNullException("proxyIpAddress");
                }
                string xml = string.Empty;
                attachments = new Dictionary<string, string>();

                ICIMAccessorServiceAccessorVP accessor = factory.GetAccessor();
                if (accessor != null)
                {
                    try
                    {
                        // The argument XML includes one IOM, IOM2 or NIU element for each address
                        // in modules, in addition to domain, station and mode.
                        GetFCSInfoRetVal result = accessor.GetFCSInfo(
                            new GetFCSInfoArgs(adServerIPAddress, projectId,
                                CreateArgumentXml(domainNumber, stationNumber, modules, mode),
                                proxyIpAddress));
                        accessor.Dispose();
                        xml = result.XML;
                        attachments = result.Attachments;
                    }
                    catch (CIMException ae)
                    {
                        log.Result = ae.Message;
                        logger.Error("GetFCSInfo is failed.", ae);
                    }
                    catch (Exception ex)
                    {
                        log.Result = ex.Message;
                        logger.Error("GetFCSInfo is failed with unexpexted Exception.", ex);
                    }
                }
                // This method uses the element name "StationInfo" for its error XML.
                if (string.IsNullOrEmpty(xml))
                {
                    xml = CreateErrorXml("StationInfo", AgentResult.eOtherServiceError);
                }
                return xml;
            }
        }
    }

    /// <summary>
    /// CIMAccessorVPオブジェクト取得を管理するFactory。
    /// </summary>
    /// <created>2012/10/01</created>
    public class CIMAccessorFactoryVP : IAccessorFactory<ICIMAccessorVP>
    {
        /// <summary>
        /// CIMAccessorVPオブジェクト
        /// </summary>
        /// <created>2011/09/16</created>
        private ICIMAccessorVP accessor = null;

        /// <summary>
        /// 監視サーバIPアドレス
        /// </summary>
        /// <created>2012/10/01</created>
        private string adServerIPAddress;

        /// <summary>
        /// プロジェクトID
        /// </summary>
        /// <created>2012/10/01</created>
        private ProjectId projectId;

        /// <summary>
        /// CIMAccessorVPオブジェクト取得の排他制御用オブジェクト
        /// </summary>
        /// <created>2011/09/16</created>
        private object syncObject = new object();

        /// <summary>
        /// 指定したプロジェクトIDによってFactoryを初期化します。
        /// </summary>
        /// <param name="adServerIPAddress">監視サーバIPアドレス</param>
        /// <param name="projectId">プロジェクトID</param>
        /// <exception cref="System.ArgumentNullException">adServerIPAddressがnull</exception>
        /// <exception cref="System.ArgumentNullException">projectIdがnull</exception>
        /// <created>2012/10/01</created>
        public CIMAccessorFactoryVP(string adServerIPAddress, ProjectId projectId)
        {
            if (adServerIPAddress == null)
            {
                throw new ArgumentNullException("adServerIPAddress");
            }
            if (projectId == null)
            {
                throw new ArgumentNullException("projectId");
            }
            this.adServerIPAddress = adServerIPAddress;
            this.projectId = projectId;
        }

        /// <summary>
        /// CIMAccessorVPオブジェクトを返却します。
        /// </summary>
        /// <returns>CIMAccessorVPオブジェクト</returns>
        /// <created>2011/09/16</created>
        public ICIMAccessorVP GetAccessor()
        {
            // The first check avoids taking the lock once the instance exists; later calls return
            // the cached object directly.
            if (accessor == null)
            {
                // Only one thread at a time can enter here, so concurrent first calls do not each
                // build an instance.
                lock (syncObject)
                {
                    // Checked again under the lock because another thread may have created the
                    // instance while this one waited.
                    if (accessor == null)
                    {
                        // Built without a factory argument, so the cached instance always uses the
                        // default service accessor factory.
                        accessor = new CIMAccessorVP(adServerIPAddress, projectId);
                    }
                }
            }

            // Every call on the same factory returns the same CIMAccessorVP, bound to the address
            // and project ID given to this factory's constructor.
            return accessor;
        }
    }

}
