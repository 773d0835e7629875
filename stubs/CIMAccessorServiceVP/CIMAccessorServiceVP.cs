// Stand-in for the CIMAccessor(VP) service and the stations behind it; not the real service.
// Each answer is computed from the request and rendered with the library's own result XML classes.
namespace Welbetor.IA.iPCS.ChronusENG.CIMAccessor.StandIn
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.ServiceModel;
    using System.Text;
    using System.Xml.Linq;
    using Welbetor.IA.iPCS.ChronusENG.CIMAccessor.Accessor.Args;
    using Welbetor.IA.iPCS.ChronusENG.CIMAccessor.Accessor.VP;
    using Welbetor.IA.iPCS.ChronusENG.CIMAccessor.Accessor.VP.Args;
    using Welbetor.IA.iPCS.ChronusENG.CIMAccessor.Accessor.VP.Result;
    using Welbetor.IA.iPCS.ChronusENG.CIMAccessor.DataModel;
    using Welbetor.IA.iPCS.ChronusENG.CIMAccessor.VP.DatabuildAccessVP;
    using Welbetor.IA.iPCS.ChronusENG.CIMAccessor.VP.Result;
    using Welbetor.IA.iPCS.ChronusENG.CIMAgent.Utility;

    /// <summary>
    /// Stand-in CIMAccessor(VP) service.
    /// </summary>
    public class CIMAccessorServiceVP : ICIMAccessorServiceVP
    {
        /// <summary>
        /// Opens a host of the service at the address and binding of the client settings.
        /// </summary>
        /// <returns>The opened host.</returns>
        public static ServiceHost Open()
        {
            int port;
            NetTcpBinding binding;
            new CIMAgentConfiguration4Client().GetCIMAccessorBinding(out port, out binding);

            ServiceHost host = new ServiceHost(typeof(CIMAccessorServiceVP));
            host.AddServiceEndpoint(typeof(ICIMAccessorServiceVP), binding, string.Format("net.tcp://localhost:{0}/Welbetor/CIMAccessorServiceVP", port));
            host.Open();
            return host;
        }

        /// <summary>
        /// Answers with the WMI information of this machine and a record of the HIS.
        /// </summary>
        /// <param name="args">The arguments.</param>
        /// <returns>The StationPCInfo XML and the additional data requested.</returns>
        public GetHISInfoRetVal GetHISInfo(GetHISInfoArgs args)
        {
            string target = args.Address.IPAddress;
            IDictionary<string, string> data = new Dictionary<string, string>
            {
                { "WmiInfo", CreateWmiInfo() },
                { "HISRevInf", new XElement("HISRevInf", new XAttribute("Status", AgentResult.NormalEnd), new XElement("IPAddress", target)).ToString() },
            };

            return new GetHISInfoRetVal(
                new StationPCInfoXml(data, target, AgentResult.NormalEnd).GetXml("HISRevInf"),
                new AttachmentsDictionary(),
                CreateAdditionalData(args.AdditionalDataTypes, target));
        }

        /// <summary>
        /// Answers with the WMI information of this machine and a record of the station PC.
        /// </summary>
        /// <param name="args">The arguments.</param>
        /// <returns>The StationPCInfo XML and the additional data requested.</returns>
        public GetStationPCInfoRetVal GetStationPCInfo(GetStationPCInfoArgs args)
        {
            string target = args.Address == null ? null : args.Address.IPAddress;
            string key = args.Type + "RevInf";
            IDictionary<string, string> data = new Dictionary<string, string>
            {
                { "WmiInfo", CreateWmiInfo() },
                { key, CreateRecord(key, args.GetAddressXmlString(), new XElement("IPAddress", target), new XElement("ProxyIPAddress", args.ProxyIpAddress)).ToString() },
            };

            return new GetStationPCInfoRetVal(
                new StationPCInfoXml(data, target, AgentResult.NormalEnd).GetXml(key),
                new AttachmentsDictionary(),
                CreateAdditionalData(args.AdditionalDataTypes, target));
        }

        /// <summary>
        /// Answers with one CPU of the station type asked for.
        /// </summary>
        /// <param name="args">The arguments.</param>
        /// <returns>The StationInfo XML.</returns>
        public GetStationInfoRetVal GetStationInfo(GetStationInfoArgs args)
        {
            string key = args.Type + "RevInf";
            XElement cpu = new XElement("CPU", new XAttribute("Status", AgentResult.NormalEnd), new XElement("Type", args.Type));
            return new GetStationInfoRetVal(RenderStation(key, CreateRecord(key, args.GetAddressXmlString(), cpu), args));
        }

        /// <summary>
        /// Answers with every I/O module asked for, each found.
        /// </summary>
        /// <param name="args">The arguments.</param>
        /// <returns>The StationInfo XML.</returns>
        public GetFCSInfoRetVal GetFCSInfo(GetFCSInfoArgs args)
        {
            string argumentXml = args.GetAddressXmlString();
            IEnumerable<XElement> modules = XElement.Parse(argumentXml).Elements("Modules").Elements().Select(module => new XElement(
                "IORevInf",
                new XAttribute("Type", module.Name.LocalName),
                new XAttribute("Status", AgentResult.NormalEnd),
                new XElement("Train", (string)module.Attribute("Train")),
                new XElement("NodeNumber", (string)module.Attribute("NodeNumber")),
                module.Attribute("UnitNumber") == null ? null : new XElement("UnitNumber", (string)module.Attribute("UnitNumber")),
                new XElement("SlotNumber", (string)(module.Attribute("SlotNumber") ?? module.Attribute("Position"))),
                new XElement("ModuleType", (string)module.Attribute("ModuleType"))));
            return new GetFCSInfoRetVal(RenderStation("FCSRevInf", CreateRecord("FCSRevInf", argumentXml, modules), args));
        }

        /// <summary>
        /// Renders collected station data as StationInfo XML for the proxy's address.
        /// </summary>
        /// <param name="key">The key of the data.</param>
        /// <param name="record">The collected data.</param>
        /// <param name="args">The arguments.</param>
        /// <returns>The StationInfo XML.</returns>
        private static string RenderStation(string key, XElement record, AgentAccessArgs args)
        {
            IDictionary<string, string> data = new Dictionary<string, string> { { key, record.ToString() } };
            return new StationInfoXml(data, args.Address.IPAddress, AgentResult.NormalEnd).GetXml(key);
        }

        /// <summary>
        /// Creates a collected record with the revision and date of the argument XML.
        /// </summary>
        /// <param name="name">The root element name.</param>
        /// <param name="argumentXml">The argument XML.</param>
        /// <param name="content">The children of the record.</param>
        /// <returns>The record.</returns>
        private static XElement CreateRecord(string name, string argumentXml, params object[] content)
        {
            XElement arguments = XElement.Parse(argumentXml);
            if (arguments.Name.LocalName != DatabuildAccessArgVP.AccessInfo)
            {
                throw new FaultException(string.Format("The argument XML is not {0}.", DatabuildAccessArgVP.AccessInfo));
            }

            return new XElement(
                name,
                new XAttribute("Status", AgentResult.NormalEnd),
                new XAttribute("Revision", (string)arguments.Attribute("Revision")),
                new XElement("GenerationTimestamp", (string)arguments.Attribute("DateTime")),
                content);
        }

        /// <summary>
        /// Creates the WMI information of the machine this runs on, from what the runtime tells.
        /// </summary>
        /// <returns>The WmiInfo XML.</returns>
        private static string CreateWmiInfo()
        {
            return new XElement(
                "WmiInfo",
                new XElement("Win32_ComputerSystem", new XElement("Name", Environment.MachineName)),
                new XElement("Win32_Processor", new XElement("Name", string.Format("{0} logical processors", Environment.ProcessorCount))),
                new XElement(
                    "Win32_OperatingSystem",
                    new XElement("Caption", Environment.OSVersion.Platform),
                    new XElement("Version", Environment.OSVersion.Version),
                    new XElement("OSArchitecture", Environment.Is64BitOperatingSystem ? "64-bit" : "32-bit"))).ToString();
        }

        /// <summary>
        /// Creates one category for each additional data type requested, holding one file named
        /// after the category.
        /// </summary>
        /// <param name="requested">The additional data types requested.</param>
        /// <param name="target">The address of the target.</param>
        /// <returns>The additional data.</returns>
        private static IDictionary<EnumIdNamePair<AdditionalDataType>, IDictionary<string, byte[]>> CreateAdditionalData(EnumIdNamePair<AdditionalDataType> requested, string target)
        {
            AdditionalDataType types = requested.ConvertToEnum();
            IDictionary<EnumIdNamePair<AdditionalDataType>, IDictionary<string, byte[]>> additionalData = new Dictionary<EnumIdNamePair<AdditionalDataType>, IDictionary<string, byte[]>>();
            foreach (AdditionalDataType type in Enum.GetValues(typeof(AdditionalDataType)))
            {
                if (type != AdditionalDataType.ALL && (types & type) == type)
                {
                    string file = string.Format("{0}.txt", type);
                    additionalData.Add(
                        new EnumIdNamePair<AdditionalDataType>(type),
                        new Dictionary<string, byte[]> { { file, Encoding.UTF8.GetBytes(string.Format("{0} of {1}", file, target)) } });
                }
            }

            return additionalData;
        }
    }
}
