/*
 * Builds the StationInfo XML for one station from the agent data that the ResultXml base holds,
 * looked up by key. GetXml opens the writer, writes the root attributes, revision, timestamp and
 * Network entries, and then a Children element. Children holds StationComponents (processor,
 * communication, NIU, I/O module and I/O adapter entries) followed by license data. Each private
 * writer runs an XPath query over the key's data through SelectNodes and writes one element per
 * matching node, numbering the ids from 0 separately for each kind. The private writers are called
 * only between CreateXmlWriter and CloseXmlWriter, and any exception becomes a logged error and an
 * empty string.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using Welbetor.IA.iPCS.ChronusENG.CIMAccessor.Result;
using Welbetor.IA.iPCS.ChronusENG.CIMAgent.Utility;

namespace Welbetor.IA.iPCS.ChronusENG.CIMAccessor.VP.Result
{

    /// <summary>
    /// Converts the FCS information to XML.
    /// </summary>
    public class StationInfoXml : ResultXml
    {
        #region Public Constants

        /// <summary>
        /// The ApplicationTemplate Element.
        /// </summary>
        public const string Element_ApplicationTemplate = "ApplicationTemplate";

        /// <summary>
        /// The IOAdapter Element.
        /// </summary>
        public const string Element_IOAdapter = "IOAdapter";

        /// <summary>
        /// The IOModule Element.
        /// </summary>
        public const string Element_IOModule = "IOModule";

        /// <summary>
        /// The NIU Element.
        /// </summary>
        public const string Element_NIU = "NIU";

        /// <summary>
        /// The NodeNumber Element.
        /// </summary>
        public const string Element_NodeNumber = "NodeNumber";

        /// <summary>
        /// The OptionSoftwareRevision Element.
        /// </summary>
        public const string Element_OptionSoftwareRevision = "OptionSoftwareRevision";

        /// <summary>
        /// The OptionSoftwareType Element.
        /// </summary>
        public const string Element_OptionSoftwareType = "OptionSoftwareType";

        /// <summary>
        /// The ProcessorModule Element.
        /// </summary>
        public const string Element_ProcessorModule = "ProcessorModule";

        /// <summary>
        /// The SlotNumber Element.
        /// </summary>
        public const string Element_SlotNumber = "SlotNumber";

        /// <summary>
        /// The StationComponents Element.
        /// </summary>
        public const string Element_StationComponents = "StationComponents";

        /// <summary>
        /// The StationInfo Element.
        /// </summary>
        public const string Element_StationInfo = "StationInfo";

        /// <summary>
        /// The Style Element.
        /// </summary>
        public const string Element_Style = "Style";

        /// <summary>
        /// The Terminal Element.
        /// </summary>
        public const string Element_Terminal = "Terminal";

        /// <summary>
        /// The Train Element.
        /// </summary>
        public const string Element_Train = "Train";

        /// <summary>
        /// The UnitNumber Element.
        /// </summary>
        public const string Element_UnitNumber = "UnitNumber";

        /// <summary>
        /// The UserTaskRevision Element.
        /// </summary>
        public const string Element_UserTaskRevision = "UserTaskRevision";

        /// <summary>
        /// The UserTaskType Element.
        /// </summary>
        public const string Element_UserTaskType = "UserTaskType";

        /// <summary>
        /// The CommunicationModule Element.
        /// </summary>
        public const string Element_CommuncaitionModule = "CommunicationModule";

        /// <summary>
        /// The ControlBus Attribute Value of Type.
        /// </summary>
        public const string Attribute_Type_Val_ControlBus = "ControlBus";

        /// <summary>
        /// The OpenBus Attribute Value of Type.
        /// </summary>
        public const string Attribute_Type_Val_OpenBus = "OpenBus";

        #endregion


        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="StationInfoXml"/> class.
        /// </summary>
        /// <param name="data">Data.</param>
        /// <param name="ipAddress">The Ip Address</param>
        /// <param name="status">Agent Required Result</param>
        public StationInfoXml(IDictionary<string, string> data, string ipAddress, AgentResult status)
            : base(data, ipAddress, status)
        {
        }

        #endregion

        #region CIMAccessor.Result.ResultXml

        /// <summary>
        /// Gets the XML of the specified key in the response.
        /// </summary>
        /// <param name="key">The key name.</param>
        /// <returns>The string represent the XML. If could not created the XML, an empty string will returned.</returns>
        public override string GetXml(string key)
        {
            // Any exception thrown while the document is being built is caught below, logged, and
            // turned into an empty-string result.
            try
            {
                // When CreateXmlWriter returns false nothing is written, and control falls through
                // to the empty-string return at the end.
                if (CreateXmlWriter())
                {
                    // Each WriteStartElement result is disposed by a using block, so the nesting
                    // of the using blocks mirrors the nesting of the XML elements.
                    using (WriteStartElement(StationInfoXml.Element_StationInfo))
                    {
                        // The root attributes and the revision attribute both come from the data
                        // stored under the caller's key.
                        WriteRootAttribute(key);
                        WriteAttributeRevision(key);

                        // The timestamp is read from the key's data together with its status, not
                        // from WmiInfo.
                        WriteElementStringWithStatus("GenerationTimestamp", key, @"//GenerationTimestamp/text()");

                        // Network elements go directly under StationInfo, before Children, so they
                        // are siblings of Children and not part of StationComponents.
                        this.WriteNetwork(key);

                        using (WriteStartElement("Children"))
                        {
                            // Station Components
                            using (WriteStartElement(StationInfoXml.Element_StationComponents))
                            {
                                // This call order sets the sibling order in the output:
                                // ProcessorModule, CommunicationModule, NIU, IOModule, IOAdapter.
                                this.WriteCPUInformation(key);
                                this.WriteCommunicationModuleInformation(key);
                                this.WriteBusModuleInformation(key);
                                this.WriteIOModuleInformation(key);
                                this.WriteIOAdapterInformation(key);
                            }
                            // License data is written after StationComponents closes but still
                            // inside Children, and it does not take the key.
                            this.WriteLicenseInformation();
                        }
                    }
                    // CloseXmlWriter runs after the root using block has closed StationInfo, so
                    // the text it returns holds the complete document.
                    string xml = CloseXmlWriter();
                    // The XML is passed by ref, so UpdateRootStatus can replace the text that is
                    // returned.
                    UpdateRootStatus(ref xml);
                    return xml;
                }

            }
            catch (Exception ex)
            {
                // The exception is logged here rather than rethrown, so callers see only the empty
                // string.
                this.logger.Error("StationInfoXML cannot be created.", ex);
            }

            // Reached when the writer could not be created or when an exception was caught.
            return string.Empty;
        }

        #endregion

        #region Private Methods

        /// <summary>
        /// Writes one Network element for each MAC address found on CPU nodes, or on
        /// CommunicationModule nodes when the data holds no CPU. A single counter supplies ids
        /// across all nodes and address kinds. For two CPUs that each carry MACAddress1 and
        /// MACAddress2, the ids are 0 and 1 for the first CPU and 2 and 3 for the second.
        /// </summary>
        private void WriteNetwork(string key)
        {
            // A null result ends the method without writing any Network element.
            var cpuNodes = SelectNodes(key, "//CPU");
            if (cpuNodes == null)
            {
                return;
            }
            if (cpuNodes.Count == 0)
            {
                // Data with no CPU nodes falls back to the CommunicationModule nodes as the source
                // of MAC addresses.
                cpuNodes = SelectNodes(key, @"//CommunicationModule");  //VP用
            }

            // When neither query matched anything, no Network element is written.
            if (cpuNodes.Count == 0)
            {
                return;
            }

            // This counter is shared by the whole loop, so ids keep rising across nodes and across
            // the ControlBus and OpenBus entries.
            int networkNumber = 0;

            foreach (XmlNode cpuNode in cpuNodes)
            {
                // A node whose Status attribute equals the name of AgentResult.NotCollected is
                // skipped, and it does not use up any id.
                if (cpuNode.Attributes["Status"].Value == AgentResult.NotCollected.ToString())
                {
                    continue;
                }

                // The four address children are tested independently, so a node with only
                // MACAddress2 gives one ControlBus entry with Port 2.
                if (cpuNode.SelectSingleNode("MACAddress1/text()") != null)
                {
                    using (WriteStartElement("Network"))
                    {
                        // The post-increment writes the current counter value and then advances it
                        // for the next Network element.
                        WriteAttributeString("id", (networkNumber++).ToString());
                        WriteAttributeString("Type", StationInfoXml.Attribute_Type_Val_ControlBus);
                        using (WriteStartElement("MACAddress"))
                        {
                            // Position is copied from the node's own Position child; Port records
                            // which of the two addresses this entry is.
                            WriteAttributeString("Position", cpuNode, @"Position/text()");
                            WriteAttributeString("Port", "1");

                            WriteString(cpuNode, @"MACAddress1/text()");
                        }

                    }
                }
                // This is the second ControlBus address; it gets its own Network element and the
                // next id.
                if (cpuNode.SelectSingleNode("MACAddress2/text()") != null)
                {
                    using (WriteStartElement("Network"))
                    {
                        WriteAttributeString("id", (networkNumber++).ToString());
                        WriteAttributeString("Type", StationInfoXml.Attribute_Type_Val_ControlBus);
                        using (WriteStartElement("MACAddress"))
                        {
                            WriteAttributeString("Position", cpuNode, @"Position/text()");
                            WriteAttributeString("Port", "2");

                            WriteString(cpuNode, @"MACAddress2/text()");
                        }

                    }
                }

                // OpenBus addresses follow the ControlBus ones for the same node, tagged with the
                // OpenBus type value.
                if (cpuNode.SelectSingleNode("OpenBusMACAddress1/text()") != null)
                {
                    using (WriteStartElement("Network"))
                    {
                        WriteAttributeString("id", (networkNumber++).ToString());
                        WriteAttributeString("Type", StationInfoXml.Attribute_Type_Val_OpenBus);
                        using (WriteStartElement("MACAddress"))
                        {
                            WriteAttributeString("Position", cpuNode, @"Position/text()");
                            WriteAttributeString("Port", "1");

                            WriteString(cpuNode, @"OpenBusMACAddress1/text()");
                        }
                    }
                }

                // This is the second OpenBus address, written as Port 2.
                if (cpuNode.SelectSingleNode("OpenBusMACAddress2/text()") != null)
                {
                    using (WriteStartElement("Network"))
                    {
                        WriteAttributeString("id", (networkNumber++).ToString());
                        WriteAttributeString("Type", StationInfoXml.Attribute_Type_Val_OpenBus);
                        using (WriteStartElement("MACAddress"))
                        {
                            WriteAttributeString("Position", cpuNode, @"Position/text()");
                            WriteAttributeString("Port", "2");

                            WriteString(cpuNode, @"OpenBusMACAddress2/text()");
                        }

                    }
                }
            }
        }

        private void WriteIOModuleInformation(string key)
        {
            var xmlNodes = SelectNodes(key, "//IORevInf[@Type!='NIU']");
            if (xmlNodes != null)
            {
                // The id counter starts again at 0 for IOModule, independent of the other
                // component kinds.
                int number = 0;
                foreach (XmlNode xmlNode in xmlNodes)
                {
                    using (WriteStartElement(StationInfoXml.Element_IOModule))
                    {
                        WriteAttributeString("id", (number++).ToString());
                        WriteAttributeString("Status", xmlNode, "@Status");

                        WriteElementString(StationInfoXml.Element_Train, xmlNode, "Train/text()");
                        WriteElementString(StationInfoXml.Element_NodeNumber, xmlNode, "NodeNumber/text()");
                        WriteElementString(StationInfoXml.Element_UnitNumber, xmlNode, "UnitNumber/text()");
                        WriteElementString(StationInfoXml.Element_SlotNumber, xmlNode, "SlotNumber/text()");
                        // Source names are renamed on output: ModuleType becomes ProductName,
                        // ModuleAndFirmRevision becomes Version, and FirmRevision becomes
                        // FirmwareVersion.
                        WriteElementString("ProductName", xmlNode, "ModuleType/text()");
                        WriteElementString("Version", xmlNode, "ModuleAndFirmRevision/text()");
                        WriteElementString("SerialNumber", xmlNode, "SerialNumber/text()");
                        WriteElementString("FirmwareVersion", xmlNode, "FirmRevision/text()");
                    }
                }
            }
        }

        /// <summary>
        /// Writes one NIU element for each IORevInf node whose Type is NIU. The element has no
        /// SlotNumber or UnitNumber; it has a Position taken from the slot text.
        /// </summary>
        private void WriteBusModuleInformation(string key)
        {
            var xmlNodes = SelectNodes(key, "//IORevInf[@Type='NIU']");

            if (xmlNodes != null)
            {
                int number = 0;
                foreach (XmlNode xmlNode in xmlNodes)
                {
                    using (WriteStartElement(StationInfoXml.Element_NIU))
                    {
                        WriteAttributeString("id", (number++).ToString());
                        WriteAttributeString("Status", xmlNode, "@Status");

                        WriteElementString(StationInfoXml.Element_Train, xmlNode, "Train/text()");
                        WriteElementString(StationInfoXml.Element_NodeNumber, xmlNode, "NodeNumber/text()");
                        // Position is the first character of the SlotNumber text; for example, a
                        // slot text "R2" gives Position "R". When SlotNumber has no text node, no
                        // Position element is written.
                        var node = xmlNode.SelectSingleNode("SlotNumber/text()");
                        if (node != null)
                        {
                            //先頭1桁目=左右
                            WriteElementString("Position", node.Value.Substring(0, 1));
                        }
                        WriteElementString("ProductName", xmlNode, "ModuleType/text()");
                        WriteElementString("Version", xmlNode, "ModuleAndFirmRevision/text()");
                        WriteElementString("SerialNumber", xmlNode, "SerialNumber/text()");
                        WriteElementString("FirmwareVersion", xmlNode, "FirmRevision/text()");
                    }
                }
            }
        }


        /// <summary>
        /// Writes one ProcessorModule element for each CPU node. Type maps to ProductName,
        /// HardwareRevision maps to Version, and OtherRevision maps to FirmwareVersion.
        /// </summary>
        private void WriteCPUInformation(string key)
        {
            var xmlNodes = SelectNodes(key, "//CPU");
            if (xmlNodes != null)
            {
                int number = 0;
                foreach (XmlNode xmlNode in xmlNodes)
                {
                    using (WriteStartElement(StationInfoXml.Element_ProcessorModule))
                    {
                        WriteAttributeString("id", (number++).ToString());
                        WriteAttributeString("Status", xmlNode, "@Status");

                        WriteElementString("ProductName", xmlNode, "Type/text()");
                        WriteElementString(StationInfoXml.Element_Style, xmlNode, "Style/text()");
                        WriteElementString("Version", xmlNode, "HardwareRevision/text()");
                        WriteElementString("Position", xmlNode, "Position/text()");
                        WriteElementString("SerialNumber", xmlNode, "SerialNumber/text()");
                        WriteElementString("FirmwareVersion", xmlNode, "OtherRevision/text()");
                    }
                }
            }
        }

        /// <summary>
        /// Writes one CommunicationModule element per node, carrying only Position and
        /// FirmRevision. The same nodes also feed WriteNetwork when the data holds no CPU.
        /// </summary>
        private void WriteCommunicationModuleInformation(string key)
        {
            var xmlNodes = SelectNodes(key, "//CommunicationModule");
            if (xmlNodes == null)
            {
                return;
            }

            int number = 0;
            foreach (XmlNode xmlNode in xmlNodes)
            {
                using (WriteStartElement(StationInfoXml.Element_CommuncaitionModule))
                {
                    WriteAttributeString("id", (number++).ToString());
                    WriteAttributeString("Status", xmlNode, "@Status");

                    WriteElementString("Position", xmlNode, "Position/text()");
                    WriteElementString("FirmwareVersion", xmlNode, "FirmRevision/text()");
                }
            }
        }

        /// <summary>
        /// Writes one IOAdapter element for each IOAdapter node, with AdaptorType as ProductName
        /// and ModuleAndFirmRevision as Version. A null query result writes nothing.
        /// </summary>
        private void WriteIOAdapterInformation(string key)
        {
            var xmlNodes = SelectNodes(key, "//IOAdapter");
            if (xmlNodes == null)
            {
                return;
            }

            int number = 0;
            foreach (XmlNode xmlNode in xmlNodes)
            {
                using (WriteStartElement(StationInfoXml.Element_IOAdapter))
                {
                    WriteAttributeString("id", (number++).ToString());
                    WriteAttributeString("Status", xmlNode, "@Status");

                    WriteElementString(StationInfoXml.Element_Train, xmlNode, "Train/text()");
                    WriteElementString(StationInfoXml.Element_NodeNumber, xmlNode, "NodeNumber/text()");
                    WriteElementString(StationInfoXml.Element_UnitNumber, xmlNode, "UnitNumber/text()");
                    WriteElementString(StationInfoXml.Element_Terminal, xmlNode, "Terminal/text()");
                    WriteElementString("ProductName", xmlNode, "AdaptorType/text()");
                    WriteElementString("SerialNumber", xmlNode, "SerialNumber/text()");
                    WriteElementString(StationInfoXml.Element_Style, xmlNode, "Style/text()");
                    WriteElementString("Version", xmlNode, "ModuleAndFirmRevision/text()");
                }
            }
        }

        #endregion

    }
}
