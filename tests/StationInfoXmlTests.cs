namespace Welbetor.IA.iPCS.ChronusENG.CIMAccessor.Tests
{
    using System.Collections.Generic;
    using System.Linq;
    using System.Xml.Linq;
    using Welbetor.IA.iPCS.ChronusENG.CIMAccessor.VP.Result;
    using Welbetor.IA.iPCS.ChronusENG.CIMAgent.Utility;
    using Xunit;

    /// <summary>
    /// Tests of <see cref="StationInfoXml"/>.
    /// </summary>
    public class StationInfoXmlTests
    {
        /// <summary>
        /// Collected station data with a collected CPU, a CPU that was not collected, an I/O
        /// module and an NIU.
        /// </summary>
        private const string Station =
            "<FCSRevInf Status='NormalEnd' Revision='R1.03.00'>" +
            "<GenerationTimestamp>2024-01-05T09:30:00</GenerationTimestamp>" +
            "<CPU Status='NormalEnd'><Type>CP451</Type><Position>L</Position>" +
            "<MACAddress1>00-11</MACAddress1><MACAddress2>00-12</MACAddress2><OpenBusMACAddress1>00-13</OpenBusMACAddress1></CPU>" +
            "<CPU Status='NotCollected'><Position>R</Position><MACAddress1>00-21</MACAddress1></CPU>" +
            "<IORevInf Type='IOM' Status='NormalEnd'><Train>1</Train><NodeNumber>1</NodeNumber><SlotNumber>3</SlotNumber><ModuleType>AAI141</ModuleType></IORevInf>" +
            "<IORevInf Type='NIU' Status='NormalEnd'><Train>2</Train><NodeNumber>1</NodeNumber><SlotNumber>L1</SlotNumber><ModuleType>NFCP</ModuleType></IORevInf>" +
            "</FCSRevInf>";

        /// <summary>
        /// Collected data becomes StationInfo XML; the CPU that was not collected gives no Network,
        /// takes no id and makes the root NotCollected; the NIU position is the slot's first
        /// character.
        /// </summary>
        [Fact]
        public void GetXml_WritesCollectedStation()
        {
            var data = new Dictionary<string, string> { { "FCSRevInf", Station } };

            XElement root = XElement.Parse(new StationInfoXml(data, "127.0.0.1", AgentResult.NormalEnd).GetXml("FCSRevInf"));

            Assert.Equal("StationInfo", root.Name.LocalName);
            Assert.Equal("127.0.0.1", (string)root.Attribute("IPAddress"));
            Assert.Equal("NotCollected", (string)root.Attribute("Status"));
            Assert.Equal("R1.03.00", (string)root.Attribute("Revision"));
            Assert.Equal("2024-01-05T09:30:00", (string)root.Element("GenerationTimestamp"));
            var networks = root.Elements("Network").ToList();
            Assert.Equal(new[] { "0", "1", "2" }, networks.Select(n => (string)n.Attribute("id")));
            Assert.Equal(new[] { "ControlBus", "ControlBus", "OpenBus" }, networks.Select(n => (string)n.Attribute("Type")));
            Assert.Equal(new[] { "00-11", "00-12", "00-13" }, networks.Select(n => (string)n.Element("MACAddress")));
            Assert.All(networks, n => Assert.Equal("L", (string)n.Element("MACAddress").Attribute("Position")));
            XElement components = root.Element("Children").Element("StationComponents");
            Assert.Equal(new[] { "NormalEnd", "NotCollected" }, components.Elements("ProcessorModule").Select(p => (string)p.Attribute("Status")));
            Assert.Equal("3", (string)components.Element("IOModule").Element("SlotNumber"));
            Assert.Equal("AAI141", (string)components.Element("IOModule").Element("ProductName"));
            Assert.Equal("L", (string)components.Element("NIU").Element("Position"));
            Assert.Null(components.Element("NIU").Element("SlotNumber"));
        }

        /// <summary>
        /// A station without CPU reports its ports under CommunicationModule.
        /// </summary>
        [Fact]
        public void GetXml_TakesNetworkFromCommunicationModuleWithoutCPU()
        {
            var data = new Dictionary<string, string>
            {
                { "AWRevInf", "<AWRevInf><CommunicationModule Status='NormalEnd'><Position>1</Position><MACAddress2>00-31</MACAddress2></CommunicationModule></AWRevInf>" },
            };

            XElement root = XElement.Parse(new StationInfoXml(data, "127.0.0.1", AgentResult.NormalEnd).GetXml("AWRevInf"));

            XElement network = Assert.Single(root.Elements("Network"));
            Assert.Equal("2", (string)network.Element("MACAddress").Attribute("Port"));
            Assert.Equal("00-31", (string)network.Element("MACAddress"));
            Assert.Equal("NormalEnd", (string)root.Attribute("Status"));
        }

        /// <summary>
        /// The status of a key: the given status unless NormalEnd, else NotCollected without the
        /// key, else the Status of the data's root, else NormalEnd.
        /// </summary>
        /// <param name="status">The status given.</param>
        /// <param name="collected">The collected data, or null for none.</param>
        /// <param name="expected">The Status expected on the root.</param>
        [Theory]
        [InlineData(AgentResult.CIMAccessor, "<FCSRevInf Status='NormalEnd'/>", "CIMAccessor")]
        [InlineData(AgentResult.NormalEnd, null, "NotCollected")]
        [InlineData(AgentResult.NormalEnd, "<FCSRevInf Status='eOtherServiceError'/>", "eOtherServiceError")]
        [InlineData(AgentResult.NormalEnd, "<FCSRevInf/>", "NormalEnd")]
        public void GetXml_TakesStatusOfKey(AgentResult status, string collected, string expected)
        {
            var data = new Dictionary<string, string>();
            if (collected != null)
            {
                data.Add("FCSRevInf", collected);
            }

            XElement root = XElement.Parse(new StationInfoXml(data, "127.0.0.1", status).GetXml("FCSRevInf"));

            Assert.Equal(expected, (string)root.Attribute("Status"));
            Assert.Equal(expected, (string)root.Element("GenerationTimestamp").Attribute("Status"));
        }

        /// <summary>
        /// A CPU without Status breaks a rule of the collected data and gives an empty result.
        /// </summary>
        [Fact]
        public void GetXml_GivesEmptyResultForBrokenData()
        {
            var data = new Dictionary<string, string> { { "FCSRevInf", "<FCSRevInf><CPU><MACAddress1>00-11</MACAddress1></CPU></FCSRevInf>" } };

            Assert.Equal(string.Empty, new StationInfoXml(data, "127.0.0.1", AgentResult.NormalEnd).GetXml("FCSRevInf"));
        }
    }
}
