/*
 * Builds the StationPCInfo XML for a PC station. Hardware, OS and revision values come from the
 * data stored under "WmiInfo", while the root attributes and the timestamp come from the caller's
 * key. Two keys change the output: "HISRevInf" drops the timestamp and adds operation keyboards,
 * and "BCVOPCRevInf" adds redundant host entries. Failures are logged and yield an empty string,
 * as in the other result builders.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using Welbetor.IA.iPCS.ChronusENG.CIMAccessor.Result;
using Welbetor.IA.iPCS.ChronusENG.CIMAgent.Utility;
namespace Welbetor.IA.iPCS.ChronusENG.CIMAccessor.VP.Result
{
    /// <summary>
    /// Converts the StationPC information to XML.
    /// </summary>
    public class StationPCInfoXml : ResultXml
    {
        #region Public Constants

        /// <summary>
        /// The OperationKeyboard Element.
        /// </summary>
        public const string Element_OperationKeyboards = "OperationKeyboards";

        /// <summary>
        /// The StationPCInfo Element.
        /// </summary>
        public const string Element_StationPCInfo = "StationPCInfo";

        #endregion

        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="StationPCInfoXml"/> class.
        /// </summary>
        /// <param name="data">Data.</param>
        /// <param name="ipAddress">The Ip Address</param>
        /// <param name="status">Agent Required Result</param>
        public StationPCInfoXml(IDictionary<string, string> data, string ipAddress, AgentResult status)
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
            // An exception anywhere in the building is caught, logged, and answered with an empty
            // string.
            try
            {
                // When CreateXmlWriter returns false, the method skips straight to the
                // empty-string return.
                if (CreateXmlWriter())
                {
                    using (WriteStartElement(StationPCInfoXml.Element_StationPCInfo))
                    {
                        WriteRootAttribute(key);

                        // Unlike the root attributes, the revision attribute is read from WmiInfo
                        // and not from the key.
                        WriteAttributeRevision("WmiInfo");
                        WriteElementString("ProductName", "WmiInfo", @"//Win32_ComputerSystemProduct/Name/text()");
                        WriteElementString("Version", "WmiInfo", @"//Win32_ComputerSystemProduct/Version/text()");
                        WriteElementString("Vendor", "WmiInfo", @"//Win32_ComputerSystemProduct/Vendor/text()");
                        WriteElementString("SerialNumber", "WmiInfo", @"//Win32_ComputerSystemProduct/IdentifyingNumber/text()");
                        WriteElementString("CPU", "WmiInfo", @"//Win32_Processor/Name/text()");
                        // Takes the Size of every Win32_LogicalDisk whose DriveType is 3, which
                        // WMI uses for local disks, and writes them through WriteElementSum as a
                        // single HDDSize element.
                        WriteElementSum("HDDSize", "WmiInfo", @"//Win32_LogicalDisk[DriveType=3]/Size/text()");
                        WriteElementString("MemorySize", "WmiInfo", @"//Win32_ComputerSystem/TotalPhysicalMemory/text()");
                        WriteElementString("BIOSVersion", "WmiInfo", @"//Win32_BIOS/BIOSVersion/text()");

                        //HISRevInfにはGenerationTimestampが無いため
                        if (key != "HISRevInf")
                        {
                            WriteElementStringWithStatus("GenerationTimestamp", key, @"//GenerationTimestamp/text()");
                        }

                        // OSName is built from two paths, the OS Caption and the CSDVersion,
                        // passed together as an array.
                        WriteElementString("OSName", "WmiInfo", new string[] { @"//Win32_OperatingSystem/Caption/text()", @"//Win32_OperatingSystem/CSDVersion/text()" });
                        WriteElementString("OSVersion", "WmiInfo", @"//Win32_OperatingSystem/Version/text()");
                        // InstallDate goes through WriteElementDateTime rather than being copied
                        // as raw text.
                        WriteElementDateTime("InstallDate", "WmiInfo", @"//Win32_OperatingSystem/InstallDate/text()");
                        WriteElementString("OSArchitecture", "WmiInfo", @"//Win32_OperatingSystem/OSArchitecture/text()");

                        // Security and network data are written directly under the root, before
                        // Children opens.
                        this.WriteSecurityInformation();
                        this.WriteNetworkInformation();

                        using (WriteStartElement("Children"))
                        {
                            this.WriteSoftwareInformation();
                            this.WriteKnowledgeBaseInformation();
                            this.WriteDeviceInformation();
                            this.WritePatchInformation();

                            // Operation keyboards are written only for "HISRevInf" data, and
                            // redundant PC hosts only for "BCVOPCRevInf" data.
                            if (key == "HISRevInf")
                            {
                                WriteOperationKeyboardInformation();
                            }
                            if (key == "BCVOPCRevInf")
                            {
                                WriteRedundantPCInformation();
                            }

                            this.WriteAV11000Information();
                            this.WriteLicenseInformation();
                        }
                        // Additional data follows Children as a direct child of the root.
                        this.WriteAdditionalDataInformation();
                    }
                    string xml = CloseXmlWriter();
                    // The XML is passed by ref so UpdateRootStatus can rewrite the text before it
                    // is returned.
                    UpdateRootStatus(ref xml);
                    return xml;
                }
            }
            catch (Exception ex)
            {
                this.logger.Error("StationPCInfoXML cannot be created.", ex);
            }

            return string.Empty;
        }

        #endregion

        #region Private Methods

        /// <summary>
        /// The OperationKeyboards element and its status are always written, even when there is no
        /// keyboard; the early return happens inside the using block, so the element is still
        /// closed, just empty. The query keeps HISRevInf roots that have any of the three keyboard
        /// children, and the loop then keeps only those whose OPKBPort text is non-empty.
        /// </summary>
        private void WriteOperationKeyboardInformation()
        {
            using (WriteStartElement(StationPCInfoXml.Element_OperationKeyboards))
            {
                WriteAttributeStatus("HISRevInf");

                var xmlNodes = SelectNodes("HISRevInf", @"/HISRevInf[OPKBRevision or OPKBPort or DriverVersion]");
                if (xmlNodes != null)
                {
                    //OPKBPort only.
                    IList<XmlNode> opkbXmlNodes = new List<XmlNode>();
                    foreach (XmlNode xmlNode in xmlNodes)
                    {
                        if (!String.IsNullOrEmpty(GetValueInNodeAsString(xmlNode, @"OPKBPort/text()")))
                        {
                            opkbXmlNodes.Add(xmlNode);
                        }
                    }

                    if (opkbXmlNodes.Count == 0)
                    {
                        return;
                    }

                    int number = 0;
                    foreach (var xmlNode in opkbXmlNodes)
                    {
                        using (WriteStartElement("PCComponent"))
                        {
                            WriteAttributeString("id", (number++).ToString());
                            // ProductName is written as a fixed literal, as is Vendor below,
                            // instead of values from the data.
                            WriteElementString("ProductName", "OperationKeyboard");
                            WriteElementString("Position", xmlNode, @"OPKBPort/text()");
                            WriteElementString("Version", xmlNode, @"OPKBRevision/text()");
                            WriteElementString("DriverVersion", xmlNode, @"DriverVersion/text()");
                            WriteElementString("Vendor", "Sample Controls Ltd.");
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Writes one RedundantPC element per Host under BCVOPCRevInf. These elements carry no id,
        /// and Status is copied from the Host's Status attribute.
        /// </summary>
        private void WriteRedundantPCInformation()
        {
            var xmlNodes = SelectNodes("BCVOPCRevInf", @"/BCVOPCRevInf/Host");
            if (xmlNodes != null)
            {
                foreach (XmlNode xmlNode in xmlNodes)
                {
                    using (WriteStartElement("RedundantPC"))
                    {
                        WriteAttributeString("Status", xmlNode.Attributes["Status"].Value);

                        WriteElementString("HostName", xmlNode, @"Name/text()");
                        // SerialNumber is filled from the host's ServiceID child.
                        WriteElementString("SerialNumber", xmlNode, @"ServiceID/text()");
                    }
                }
            }
        }

        /// <summary>
        /// Returns true when the key's data has at least one node matching "/" plus rootElement;
        /// for example, ("HISRevInf", "HISRevInf") checks for a root HISRevInf element. A null
        /// query result or zero matches gives false.
        /// </summary>
        private bool IsRevInf(string key, string rootElement)
        {
            var xmlNodes = SelectNodes(key, "/" + rootElement);

            if (xmlNodes == null)
            {
                return false;
            }

            return 0 != xmlNodes.Count;
        }
        #endregion
    }
}
