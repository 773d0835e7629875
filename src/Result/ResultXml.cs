using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text.RegularExpressions;
using System.Xml;
using Welbetor.IA.iPCS.ChronusENG.CIMAgent.Utility;
using Welbetor.IA.iPCS.ChronusENG.CIMAgent.Utility.XML;
using Welbetor.IA.iPCS.ChronusENG.Log;

namespace Welbetor.IA.iPCS.ChronusENG.CIMAccessor.Result
{
    /// <summary>
    /// Converts collected data to the result XML.
    /// </summary>
    public abstract class ResultXml
    {
        #region Fields

        /// <summary>
        /// The logger.
        /// </summary>
        protected ILogger logger;

        /// <summary>
        /// The collected XML documents by key.
        /// </summary>
        private IDictionary<string, string> data;

        /// <summary>
        /// The parsed documents by key.
        /// </summary>
        private IDictionary<string, XmlDocument> documents = new Dictionary<string, XmlDocument>();

        /// <summary>
        /// The Ip Address written to the root.
        /// </summary>
        private string ipAddress;

        /// <summary>
        /// The status of the whole acquisition.
        /// </summary>
        private AgentResult status;

        /// <summary>
        /// The writer of the result XML.
        /// </summary>
        private IXmlWriterWithEncoding writer;

        /// <summary>
        /// A WMI date: yyyyMMddHHmmss.ffffff followed by the offset in minutes.
        /// </summary>
        private static readonly Regex WmiDateTime = new Regex(@"^(\d{14})\.\d{6}[+-]\d{3}$");

        #endregion

        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="ResultXml"/> class.
        /// </summary>
        /// <param name="data">The collected XML documents by key.</param>
        /// <param name="ipAddress">The Ip Address</param>
        /// <param name="status">Agent Required Result</param>
        protected ResultXml(IDictionary<string, string> data, string ipAddress, AgentResult status)
        {
            this.data = data;
            this.ipAddress = ipAddress;
            this.status = status;
            this.logger = LoggerManager.Instance.GetLoggerByObject(this);
        }

        #endregion

        #region Public Methods

        /// <summary>
        /// Gets the XML of the specified key in the response.
        /// </summary>
        /// <param name="key">The key name.</param>
        /// <returns>The string represent the XML.</returns>
        public abstract string GetXml(string key);

        #endregion

        #region Protected Methods

        /// <summary>
        /// Starts writing the result XML.
        /// </summary>
        /// <returns>true when the writer was created.</returns>
        protected bool CreateXmlWriter()
        {
            this.writer = new XmlWriterWithEncoding();
            return true;
        }

        /// <summary>
        /// Finishes writing the result XML.
        /// </summary>
        /// <returns>The XML written.</returns>
        protected string CloseXmlWriter()
        {
            using (this.writer)
            {
                this.writer.Close();
                return this.writer.ToString();
            }
        }

        /// <summary>
        /// Writes a start tag.
        /// </summary>
        /// <param name="name">The element name.</param>
        /// <returns>The object that writes the end tag when disposed.</returns>
        protected IDisposable WriteStartElement(string name)
        {
            this.writer.WriteStartElement(name);
            return new ElementEnd(this.writer);
        }

        /// <summary>
        /// Selects the nodes of the data of the key.
        /// </summary>
        /// <param name="key">The key name.</param>
        /// <param name="xpath">The XPath.</param>
        /// <returns>The nodes, or null when the data has no such key.</returns>
        protected XmlNodeList SelectNodes(string key, string xpath)
        {
            XmlDocument document = this.GetDocument(key);
            if (document == null)
            {
                return null;
            }

            return document.SelectNodes(xpath);
        }

        /// <summary>
        /// Writes the IPAddress and Status attributes of the root.
        /// </summary>
        /// <param name="key">The key name.</param>
        protected void WriteRootAttribute(string key)
        {
            this.writer.WriteAttributeString("IPAddress", this.ipAddress);
            this.WriteAttributeStatus(key);
        }

        /// <summary>
        /// Writes the Status attribute of the data of the key.
        /// </summary>
        /// <param name="key">The key name.</param>
        protected void WriteAttributeStatus(string key)
        {
            this.writer.WriteAttributeString("Status", this.GetStatus(key));
        }

        /// <summary>
        /// Writes the Revision attribute of the root of the data of the key.
        /// </summary>
        /// <param name="key">The key name.</param>
        protected void WriteAttributeRevision(string key)
        {
            XmlDocument document = this.GetDocument(key);
            if (document != null && document.DocumentElement.HasAttribute("Revision"))
            {
                this.writer.WriteAttributeString("Revision", document.DocumentElement.GetAttribute("Revision"));
            }
        }

        /// <summary>
        /// Writes an element with the Status attribute of the data of the key and the value found.
        /// </summary>
        /// <param name="name">The element name.</param>
        /// <param name="key">The key name.</param>
        /// <param name="xpath">The XPath of the value.</param>
        protected void WriteElementStringWithStatus(string name, string key, string xpath)
        {
            using (this.WriteStartElement(name))
            {
                this.WriteAttributeStatus(key);
                string value = this.GetValue(key, xpath);
                if (value != null)
                {
                    this.writer.WriteString(value);
                }
            }
        }

        /// <summary>
        /// Writes an element with the value.
        /// </summary>
        /// <param name="name">The element name.</param>
        /// <param name="value">The value.</param>
        protected void WriteElementString(string name, string value)
        {
            if (value != null)
            {
                this.writer.WriteElementString(name, value);
            }
        }

        /// <summary>
        /// Writes an element with the value found in the node.
        /// </summary>
        /// <param name="name">The element name.</param>
        /// <param name="node">The node.</param>
        /// <param name="xpath">The XPath of the value.</param>
        protected void WriteElementString(string name, XmlNode node, string xpath)
        {
            this.WriteElementString(name, this.GetValueInNodeAsString(node, xpath));
        }

        /// <summary>
        /// Writes an element with the value found in the data of the key.
        /// </summary>
        /// <param name="name">The element name.</param>
        /// <param name="key">The key name.</param>
        /// <param name="xpath">The XPath of the value.</param>
        protected void WriteElementString(string name, string key, string xpath)
        {
            this.WriteElementString(name, this.GetValue(key, xpath));
        }

        /// <summary>
        /// Writes an element with the values found in the data of the key, joined with a space.
        /// </summary>
        /// <param name="name">The element name.</param>
        /// <param name="key">The key name.</param>
        /// <param name="xpaths">The XPaths of the values.</param>
        protected void WriteElementString(string name, string key, string[] xpaths)
        {
            string[] values = xpaths.Select(xpath => this.GetValue(key, xpath)).Where(value => value != null).ToArray();
            if (values.Length != 0)
            {
                this.writer.WriteElementString(name, string.Join(" ", values));
            }
        }

        /// <summary>
        /// Writes an element with the sum of the numbers found in the data of the key.
        /// </summary>
        /// <param name="name">The element name.</param>
        /// <param name="key">The key name.</param>
        /// <param name="xpath">The XPath of the numbers.</param>
        protected void WriteElementSum(string name, string key, string xpath)
        {
            XmlNodeList nodes = this.SelectNodes(key, xpath);
            if (nodes == null || nodes.Count == 0)
            {
                return;
            }

            long sum = 0;
            foreach (XmlNode node in nodes)
            {
                sum += long.Parse(node.Value, CultureInfo.InvariantCulture);
            }

            this.writer.WriteElementString(name, sum.ToString(CultureInfo.InvariantCulture));
        }

        /// <summary>
        /// Writes an element with the WMI date found in the data of the key as yyyy-MM-ddTHH:mm:ss.
        /// Text that is not a WMI date is written as it is.
        /// </summary>
        /// <param name="name">The element name.</param>
        /// <param name="key">The key name.</param>
        /// <param name="xpath">The XPath of the value.</param>
        protected void WriteElementDateTime(string name, string key, string xpath)
        {
            string value = this.GetValue(key, xpath);
            if (value != null)
            {
                Match match = WmiDateTime.Match(value);
                DateTime dateTime;
                if (match.Success && DateTime.TryParseExact(match.Groups[1].Value, "yyyyMMddHHmmss", CultureInfo.InvariantCulture, DateTimeStyles.None, out dateTime))
                {
                    value = dateTime.ToString("yyyy-MM-ddTHH:mm:ss", CultureInfo.InvariantCulture);
                }

                this.writer.WriteElementString(name, value);
            }
        }

        /// <summary>
        /// Writes an attribute with the value.
        /// </summary>
        /// <param name="name">The attribute name.</param>
        /// <param name="value">The value.</param>
        protected void WriteAttributeString(string name, string value)
        {
            if (value != null)
            {
                this.writer.WriteAttributeString(name, value);
            }
        }

        /// <summary>
        /// Writes an attribute with the value found in the node.
        /// </summary>
        /// <param name="name">The attribute name.</param>
        /// <param name="node">The node.</param>
        /// <param name="xpath">The XPath of the value.</param>
        protected void WriteAttributeString(string name, XmlNode node, string xpath)
        {
            this.WriteAttributeString(name, this.GetValueInNodeAsString(node, xpath));
        }

        /// <summary>
        /// Writes the value found in the node as text.
        /// </summary>
        /// <param name="node">The node.</param>
        /// <param name="xpath">The XPath of the value.</param>
        protected void WriteString(XmlNode node, string xpath)
        {
            string value = this.GetValueInNodeAsString(node, xpath);
            if (value != null)
            {
                this.writer.WriteString(value);
            }
        }

        /// <summary>
        /// Gets the value found in the node.
        /// </summary>
        /// <param name="node">The node.</param>
        /// <param name="xpath">The XPath of the value.</param>
        /// <returns>The value, or null when nothing is found.</returns>
        protected string GetValueInNodeAsString(XmlNode node, string xpath)
        {
            XmlNode found = node.SelectSingleNode(xpath);
            if (found == null)
            {
                return null;
            }

            return found.Value;
        }

        /// <summary>
        /// Gives the root the Status of the first element under it that is not NormalEnd, where
        /// the root says NormalEnd.
        /// </summary>
        /// <param name="xml">The result XML.</param>
        protected void UpdateRootStatus(ref string xml)
        {
            XmlDocument document = new XmlDocument();
            document.PreserveWhitespace = true;
            document.LoadXml(xml);
            XmlElement root = document.DocumentElement;
            if (root.GetAttribute("Status") != AgentResult.NormalEnd.ToString())
            {
                return;
            }

            XmlElement other = (XmlElement)root.SelectSingleNode(string.Format(".//*[@Status!='{0}']", AgentResult.NormalEnd));
            if (other != null)
            {
                root.SetAttribute("Status", other.GetAttribute("Status"));
                xml = document.OuterXml;
            }
        }

        /// <summary>
        /// Writes the Network elements from the WMI information.
        /// </summary>
        protected void WriteNetworkInformation()
        {
            this.WriteNodes("Network", "WmiInfo", "//Win32_NetworkAdapterConfiguration");
        }

        /// <summary>
        /// Writes the Software elements from the WMI information.
        /// </summary>
        protected void WriteSoftwareInformation()
        {
            this.WriteNodes("Software", "WmiInfo", "//Win32_Product");
        }

        /// <summary>
        /// Writes the KnowledgeBase elements from the WMI information.
        /// </summary>
        protected void WriteKnowledgeBaseInformation()
        {
            this.WriteNodes("KnowledgeBase", "WmiInfo", "//Win32_QuickFixEngineering");
        }

        /// <summary>
        /// Writes the Device elements from the WMI information.
        /// </summary>
        protected void WriteDeviceInformation()
        {
            this.WriteNodes("Device", "WmiInfo", "//Win32_PnPEntity");
        }

        /// <summary>
        /// Writes the Security elements from the security information.
        /// </summary>
        protected void WriteSecurityInformation()
        {
            this.WriteNodes("Security", "SecurityInfo", "/*/*");
        }

        /// <summary>
        /// Writes the Patch elements from the patch information.
        /// </summary>
        protected void WritePatchInformation()
        {
            this.WriteNodes("Patch", "PatchInfo", "/*/*");
        }

        /// <summary>
        /// Writes the AV11000 elements from the AV11000 information.
        /// </summary>
        protected void WriteAV11000Information()
        {
            this.WriteNodes("AV11000", "AV11000Info", "/*/*");
        }

        /// <summary>
        /// Writes the License elements from the license information.
        /// </summary>
        protected void WriteLicenseInformation()
        {
            this.WriteNodes("License", "LicenseInfo", "/*/*");
        }

        /// <summary>
        /// Writes the AdditionalData elements from the additional data information.
        /// </summary>
        protected void WriteAdditionalDataInformation()
        {
            this.WriteNodes("AdditionalData", "AdditionalDataInfo", "/*/*");
        }

        #endregion

        #region Private Methods

        /// <summary>
        /// Gets the parsed data of the key.
        /// </summary>
        /// <param name="key">The key name.</param>
        /// <returns>The document, or null when the data has no such key.</returns>
        private XmlDocument GetDocument(string key)
        {
            XmlDocument document;
            if (!this.documents.TryGetValue(key, out document))
            {
                string xml;
                if (!this.data.TryGetValue(key, out xml))
                {
                    return null;
                }

                document = new XmlDocument();
                document.LoadXml(xml);
                this.documents[key] = document;
            }

            return document;
        }

        /// <summary>
        /// Gets the Status of the data of the key.
        /// </summary>
        /// <param name="key">The key name.</param>
        /// <returns>The status.</returns>
        private string GetStatus(string key)
        {
            if (this.status != AgentResult.NormalEnd)
            {
                return this.status.ToString();
            }

            XmlDocument document = this.GetDocument(key);
            if (document == null)
            {
                return AgentResult.NotCollected.ToString();
            }

            if (document.DocumentElement.HasAttribute("Status"))
            {
                return document.DocumentElement.GetAttribute("Status");
            }

            return AgentResult.NormalEnd.ToString();
        }

        /// <summary>
        /// Gets the first value found in the data of the key.
        /// </summary>
        /// <param name="key">The key name.</param>
        /// <param name="xpath">The XPath of the value.</param>
        /// <returns>The value, or null when nothing is found.</returns>
        private string GetValue(string key, string xpath)
        {
            XmlDocument document = this.GetDocument(key);
            if (document == null)
            {
                return null;
            }

            return this.GetValueInNodeAsString(document, xpath);
        }

        /// <summary>
        /// Writes one element per node found, with an id counted from 0 and the child elements of
        /// the node copied as they are.
        /// </summary>
        /// <param name="name">The element name.</param>
        /// <param name="key">The key name.</param>
        /// <param name="xpath">The XPath of the nodes.</param>
        private void WriteNodes(string name, string key, string xpath)
        {
            XmlNodeList nodes = this.SelectNodes(key, xpath);
            if (nodes == null)
            {
                return;
            }

            int number = 0;
            foreach (XmlNode node in nodes)
            {
                using (this.WriteStartElement(name))
                {
                    this.WriteAttributeString("id", (number++).ToString());
                    foreach (XmlNode child in node.ChildNodes)
                    {
                        if (child.NodeType == XmlNodeType.Element)
                        {
                            this.writer.WriteNode(child);
                        }
                    }
                }
            }
        }

        #endregion

        #region Private Classes

        /// <summary>
        /// Writes the end tag when disposed.
        /// </summary>
        private class ElementEnd : IDisposable
        {
            /// <summary>
            /// The writer.
            /// </summary>
            private IXmlWriterWithEncoding writer;

            /// <summary>
            /// Initializes a new instance of the <see cref="ElementEnd"/> class.
            /// </summary>
            /// <param name="writer">The writer.</param>
            public ElementEnd(IXmlWriterWithEncoding writer)
            {
                this.writer = writer;
            }

            /// <summary>
            /// Writes the end tag.
            /// </summary>
            public void Dispose()
            {
                this.writer.WriteEndElement();
            }
        }

        #endregion
    }
}
