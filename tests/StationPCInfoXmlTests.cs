/*
 * Tests of StationPCInfoXml: each test puts collected XML strings in a dictionary keyed by their
 * root name, builds the writer with an IP address and a status, calls GetXml with one key and
 * checks the parsed result. WmiInfo feeds the PC fields, while the key passed to GetXml decides
 * which children are written: operation keyboards under HISRevInf and redundant PCs under
 * BCVOPCRevInf. Data that breaks a rule gives an empty string instead of XML.
 */
namespace Welbetor.IA.iPCS.ChronusENG.CIMAccessor.Tests
{
    using System.Collections.Generic;
    using System.Linq;
    using System.Xml.Linq;
    using Welbetor.IA.iPCS.ChronusENG.CIMAccessor.VP.Result;
    using Welbetor.IA.iPCS.ChronusENG.CIMAgent.Utility;
    using Xunit;

    /// <summary>
    /// Tests of <see cref="StationPCInfoXml"/>.
    /// </summary>
    public class StationPCInfoXmlTests
    {
        /// <summary>
        /// Collected WMI information of a PC.
        /// </summary>
        private const string WmiInfo =
            "<WmiInfo Revision='R2.00'>" +
            "<Win32_ComputerSystemProduct><Name>PC-100</Name><Vendor>Maker</Vendor></Win32_ComputerSystemProduct>" +
            "<Win32_Processor><Name>Core</Name></Win32_Processor>" +
            "<Win32_LogicalDisk><DriveType>3</DriveType><Size>100</Size></Win32_LogicalDisk>" +
            "<Win32_LogicalDisk><DriveType>2</DriveType><Size>50</Size></Win32_LogicalDisk>" +
            "<Win32_LogicalDisk><DriveType>3</DriveType><Size>200</Size></Win32_LogicalDisk>" +
            "<Win32_OperatingSystem><Caption>Windows</Caption><CSDVersion>SP1</CSDVersion>" +
            "<InstallDate>20120713102030.000000+540</InstallDate><OSArchitecture>64-bit</OSArchitecture></Win32_OperatingSystem>" +
            "<Win32_NetworkAdapterConfiguration><MACAddress>00-41</MACAddress></Win32_NetworkAdapterConfiguration>" +
            "<Win32_Product><Name>A</Name></Win32_Product><Win32_Product><Name>B</Name><Version>2</Version></Win32_Product>" +
            "</WmiInfo>";

        /// <summary>
        /// Collected data of an HIS becomes StationPCInfo XML.
        /// </summary>
        [Fact]
        public void GetXml_WritesCollectedHIS()
        {
            // SecurityInfo is given as a third key; its Policy becomes the Security element below.
            var data = new Dictionary<string, string>
            {
                { "WmiInfo", WmiInfo },
                { "HISRevInf", "<HISRevInf Status='NormalEnd'><OPKBPort>COM1</OPKBPort><OPKBRevision>R1</OPKBRevision></HISRevInf>" },
                { "SecurityInfo", "<SecurityInfo><Policy><Name>P</Name></Policy></SecurityInfo>" },
            };

            XElement root = XElement.Parse(new StationPCInfoXml(data, "127.0.0.2", AgentResult.NormalEnd).GetXml("HISRevInf"));

            Assert.Equal("StationPCInfo", root.Name.LocalName);
            Assert.Equal("127.0.0.2", (string)root.Attribute("IPAddress"));
            Assert.Equal("NormalEnd", (string)root.Attribute("Status"));
            Assert.Equal("R2.00", (string)root.Attribute("Revision"));
            Assert.Equal("PC-100", (string)root.Element("ProductName"));
            Assert.Equal("Core", (string)root.Element("CPU"));
            // Only DriveType 3 disks are summed: 100 + 200 = 300, and the DriveType 2 disk of 50
            // is left out.
            Assert.Equal("300", (string)root.Element("HDDSize"));
            // Caption and CSDVersion are joined with one space.
            Assert.Equal("Windows SP1", (string)root.Element("OSName"));
            // The WMI date 20120713102030.000000+540 is expected as 2012-07-13T10:20:30, with the
            // fractional part and the +540 offset dropped.
            Assert.Equal("2012-07-13T10:20:30", (string)root.Element("InstallDate"));
            Assert.Equal("64-bit", (string)root.Element("OSArchitecture"));
            // HISRevInf here has no GenerationTimestamp, and WmiInfo has no memory data, so
            // neither element is written.
            Assert.Null(root.Element("GenerationTimestamp"));
            Assert.Null(root.Element("MemorySize"));
            Assert.Equal("P", (string)root.Element("Security").Element("Name"));
            Assert.Equal("00-41", (string)root.Element("Network").Element("MACAddress"));
            XElement children = root.Element("Children");
            // Each Win32_Product becomes a Software child with ids counted from 0 in document
            // order.
            Assert.Equal(new[] { "0", "1" }, children.Elements("Software").Select(s => (string)s.Attribute("id")));
            Assert.Equal("2", (string)children.Elements("Software").Last().Element("Version"));
            // The one keyboard takes its Position from OPKBPort and its Version from OPKBRevision.
            XElement keyboard = Assert.Single(children.Element("OperationKeyboards").Elements("PCComponent"));
            Assert.Equal("COM1", (string)keyboard.Element("Position"));
            Assert.Equal("R1", (string)keyboard.Element("Version"));
            Assert.Null(children.Element("RedundantPC"));
        }

        /// <summary>
        /// Operation keyboards are written only for ports, and only under HISRevInf; redundant
        /// PCs only under BCVOPCRevInf.
        /// </summary>
        [Fact]
        public void GetXml_WritesKeyboardsAndRedundantPCsOnlyForTheirKeys()
        {
            // This HISRevInf has a revision but no OPKBPort, so it should give no keyboard.
            var data = new Dictionary<string, string>
            {
                { "WmiInfo", WmiInfo },
                { "HISRevInf", "<HISRevInf><OPKBRevision>R1</OPKBRevision></HISRevInf>" },
                { "BCVOPCRevInf", "<BCVOPCRevInf Status='NormalEnd'><GenerationTimestamp>T</GenerationTimestamp><Host Status='NormalEnd'><Name>H1</Name><ServiceID>S1</ServiceID></Host></BCVOPCRevInf>" },
            };

            XElement his = XElement.Parse(new StationPCInfoXml(data, "127.0.0.2", AgentResult.NormalEnd).GetXml("HISRevInf")).Element("Children");
            // A second writer is built on the same data for the BCVOPCRevInf key.
            XElement pc = XElement.Parse(new StationPCInfoXml(data, "127.0.0.2", AgentResult.NormalEnd).GetXml("BCVOPCRevInf"));

            // The OperationKeyboards element is still written, only empty, because no port was
            // collected.
            Assert.Empty(his.Element("OperationKeyboards").Elements());
            Assert.Null(his.Element("RedundantPC"));
            // GenerationTimestamp is copied from the BCVOPCRevInf data when it is present.
            Assert.Equal("T", (string)pc.Element("GenerationTimestamp"));
            Assert.Null(pc.Element("Children").Element("OperationKeyboards"));
            XElement redundant = Assert.Single(pc.Element("Children").Elements("RedundantPC"));
            Assert.Equal("H1", (string)redundant.Element("HostName"));
            // The Host's ServiceID is written as SerialNumber and its Name as HostName.
            Assert.Equal("S1", (string)redundant.Element("SerialNumber"));
        }

        /// <summary>
        /// A redundant PC without Status or a disk size that is not a number breaks a rule of the
        /// collected data and gives an empty result.
        /// </summary>
        /// <param name="wmiInfo">The collected WMI information.</param>
        /// <param name="host">The collected redundant PC.</param>
        [Theory]
        [InlineData(WmiInfo, "<Host><Name>H1</Name></Host>")]
        [InlineData("<WmiInfo><Win32_LogicalDisk><DriveType>3</DriveType><Size>big</Size></Win32_LogicalDisk></WmiInfo>", "")]
        public void GetXml_GivesEmptyResultForBrokenData(string wmiInfo, string host)
        {
            // Both cases use the BCVOPCRevInf key; in the second case host is empty, so the error
            // can only come from the disk Size "big".
            var data = new Dictionary<string, string>
            {
                { "WmiInfo", wmiInfo },
                { "BCVOPCRevInf", "<BCVOPCRevInf>" + host + "</BCVOPCRevInf>" },
            };

            // An empty string, not an exception, is the expected result for broken data.
            Assert.Equal(string.Empty, new StationPCInfoXml(data, "127.0.0.2", AgentResult.NormalEnd).GetXml("BCVOPCRevInf"));
        }
    }
}
