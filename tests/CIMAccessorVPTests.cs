namespace Welbetor.IA.iPCS.ChronusENG.CIMAccessor.Tests
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.ServiceModel;
    using System.Xml.Linq;
    using Welbetor.IA.iPCS.ChronusENG.CIMAccessor.Accessor.Args;
    using Welbetor.IA.iPCS.ChronusENG.CIMAccessor.Accessor.VP;
    using Welbetor.IA.iPCS.ChronusENG.CIMAccessor.Accessor.VP.Args;
    using Welbetor.IA.iPCS.ChronusENG.CIMAccessor.DataModel;
    using Welbetor.IA.iPCS.ChronusENG.CIMAccessor.StandIn;
    using Welbetor.IA.iPCS.ChronusENG.CIMAccessor.VP;
    using Welbetor.IA.iPCS.ChronusENG.CIMAccessor.VP.DataModel;
    using Welbetor.IA.iPCS.ChronusENG.CIMAgent.Utility;
    using Xunit;

    /// <summary>
    /// The tests that open the service's port, which run one at a time.
    /// </summary>
    [CollectionDefinition("CIMAccessorServiceVP", DisableParallelization = true)]
    public class CIMAccessorServiceVPCollection
    {
    }

    /// <summary>
    /// Opens the stand-in service for the tests of a class.
    /// </summary>
    public sealed class StandInServiceFixture : IDisposable
    {
        /// <summary>
        /// The host of the stand-in service.
        /// </summary>
        private readonly ServiceHost host = CIMAccessorServiceVP.Open();

        /// <summary>
        /// Closes the stand-in service.
        /// </summary>
        public void Dispose()
        {
            this.host.Close();
        }
    }

    /// <summary>
    /// The calls of <see cref="CIMAccessorVP"/> through the library's own chain to the stand-in
    /// service over net.tcp.
    /// </summary>
    [Collection("CIMAccessorServiceVP")]
    public class CIMAccessorVPTests : IClassFixture<StandInServiceFixture>
    {
        /// <summary>
        /// The accessor as a caller gets it.
        /// </summary>
        private readonly ICIMAccessorVP accessor = new CIMAccessorFactoryVP("localhost", new ProjectId("P1")).GetAccessor();

        /// <summary>
        /// GetHISInfo with ALL gives every category, and ALL holds all the files.
        /// </summary>
        [Fact]
        public void GetHISInfo_WithAll_GivesEveryCategory()
        {
            IDictionary<string, string> attachments;
            IDictionary<AdditionalDataType, IDictionary<string, byte[]>> additionalData;

            XElement root = XElement.Parse(this.accessor.GetHISInfo("127.0.0.1", AdditionalDataType.ALL, out attachments, out additionalData));

            Assert.Equal("StationPCInfo", root.Name.LocalName);
            Assert.Equal("127.0.0.1", (string)root.Attribute("IPAddress"));
            Assert.Equal("NormalEnd", (string)root.Attribute("Status"));
            Assert.NotNull(root.Element("CPU"));
            Assert.NotNull(root.Element("Children").Element("OperationKeyboards"));
            Assert.Empty(attachments);
            Assert.Equal(
                new[] { AdditionalDataType.EventLog, AdditionalDataType.SettingFile, AdditionalDataType.CrashDump, AdditionalDataType.ALL },
                additionalData.Keys.OrderBy(type => type).ToArray());
            Assert.Equal(new[] { "CrashDump.txt", "EventLog.txt", "SettingFile.txt" }, additionalData[AdditionalDataType.ALL].Keys.OrderBy(name => name));
            Assert.Equal("EventLog.txt", additionalData[AdditionalDataType.EventLog].Keys.Single());
        }

        /// <summary>
        /// GetStationPCInfo gives the station PC's XML and the categories asked for.
        /// </summary>
        [Fact]
        public void GetStationPCInfo_GivesStationPCInfo()
        {
            IDictionary<string, string> attachments;
            IDictionary<AdditionalDataType, IDictionary<string, byte[]>> additionalData;

            XElement root = XElement.Parse(this.accessor.GetStationPCInfo(
                StationPCTypeVP.UGS, "127.0.0.2", 1, 10, "127.0.0.1", AdditionalDataType.SettingFile, out attachments, out additionalData));

            Assert.Equal("StationPCInfo", root.Name.LocalName);
            Assert.Equal("127.0.0.2", (string)root.Attribute("IPAddress"));
            Assert.Equal("NormalEnd", (string)root.Element("GenerationTimestamp").Attribute("Status"));
            Assert.Null(root.Element("Children").Element("OperationKeyboards"));
            Assert.Equal(new[] { AdditionalDataType.SettingFile, AdditionalDataType.ALL }, additionalData.Keys.OrderBy(type => type).ToArray());
            Assert.Equal("SettingFile.txt", additionalData[AdditionalDataType.ALL].Keys.Single());
        }

        /// <summary>
        /// GetStationInfo gives the station's XML with its CPU.
        /// </summary>
        [Fact]
        public void GetStationInfo_GivesStationInfo()
        {
            IDictionary<string, string> attachments;

            XElement root = XElement.Parse(this.accessor.GetStationInfo(StationTypeVP.AW, 1, 2, "127.0.0.1", out attachments));

            Assert.Equal("StationInfo", root.Name.LocalName);
            Assert.Equal("NormalEnd", (string)root.Attribute("Status"));
            Assert.Equal("R1.03.00", (string)root.Attribute("Revision"));
            Assert.Equal("AW", (string)root.Descendants("ProcessorModule").Single().Element("ProductName"));
        }

        /// <summary>
        /// GetFCSInfo: an IOM with and without a unit, an IOM2 and an NIU reach the result.
        /// </summary>
        [Fact]
        public void GetFCSInfo_GivesEveryModuleAskedFor()
        {
            var modules = new VPModuleAddress();
            modules.IOMList.Add(new IOMAddress("AAI141", 1, 3));
            modules.IOMList.Add(new IOMAddress("AAI143", 2, 1, 5));
            modules.IOM2List.Add(new IOM2Address("ADV151", 3, 2, 4));
            modules.NIUList.Add(new NIUAddressVP("NFCP", 4, "R"));
            IDictionary<string, string> attachments;

            XElement components = XElement.Parse(this.accessor.GetFCSInfo(1, 2, modules, "127.0.0.1", out attachments)).Descendants("StationComponents").Single();

            var ioModules = components.Elements("IOModule").ToList();
            Assert.Equal(new[] { "AAI141", "AAI143", "ADV151" }, ioModules.Select(m => (string)m.Element("ProductName")));
            Assert.Equal(new[] { "1", "1", "2" }, ioModules.Select(m => (string)m.Element("Train")));
            Assert.Equal(new[] { null, "1", "2" }, ioModules.Select(m => (string)m.Element("UnitNumber")));
            Assert.Equal(new[] { "3", "5", "4" }, ioModules.Select(m => (string)m.Element("SlotNumber")));
            XElement niu = components.Element("NIU");
            Assert.Equal("4", (string)niu.Element("NodeNumber"));
            Assert.Equal("R", (string)niu.Element("Position"));
            Assert.Equal("2", (string)niu.Element("Train"));
        }

        /// <summary>
        /// More calls in a row than the service's session limit all answer.
        /// </summary>
        [Fact]
        public void Calls_MoreThanSessionLimitInARow_AllAnswer()
        {
            IDictionary<string, string> attachments;
            for (int i = 0; i < 15; i++)
            {
                Assert.Equal("NormalEnd", (string)XElement.Parse(this.accessor.GetStationInfo(StationTypeVP.FCS, 1, i, "127.0.0.1", out attachments)).Attribute("Status"));
            }
        }

        /// <summary>
        /// The mistakes the calls check for: null modules throw, and an empty proxy address for a
        /// station PC gives the error XML.
        /// </summary>
        [Fact]
        public void Calls_WithMistakes_ThrowOrGiveErrorXml()
        {
            IDictionary<string, string> attachments;
            IDictionary<AdditionalDataType, IDictionary<string, byte[]>> additionalData;

            Assert.Throws<ArgumentNullException>(() => this.accessor.GetFCSInfo(1, 2, null, "127.0.0.1", out attachments));
            XElement root = XElement.Parse(this.accessor.GetStationPCInfo(
                StationPCTypeVP.SIOS, "127.0.0.2", 1, 10, string.Empty, AdditionalDataType.EventLog, out attachments, out additionalData));
            Assert.Equal("StationPCInfo", root.Name.LocalName);
            Assert.Equal("eOtherServiceError", (string)root.Attribute("Status"));
            Assert.Empty(root.Elements());
            Assert.Empty(additionalData[AdditionalDataType.ALL]);
        }

        /// <summary>
        /// A fault from the service method is a method failure, not a connection failure.
        /// </summary>
        [Fact]
        public void ServiceAccessor_WithServiceFault_ThrowsInternalError()
        {
            ICIMAccessorServiceAccessorVP serviceAccessor = new CIMAccessorServiceAccessorFactoryVP().GetAccessor();
            var args = new GetStationInfoArgs("localhost", new ProjectId("P1"), StationTypeVP.FCS, new XmlFormattedVariables("<Other/>"), "127.0.0.1");

            CIMException ex = Assert.Throws<CIMException>(() => serviceAccessor.GetStationInfo(args));

            Assert.Equal(ErrorCodeDetailCIMAgent.InternalError, ex.ErrorCodeDetail);
            Assert.IsAssignableFrom<FaultException>(ex.InnerException);
        }
    }

    /// <summary>
    /// The calls of <see cref="CIMAccessorVP"/> with no service running.
    /// </summary>
    [Collection("CIMAccessorServiceVP")]
    public class CIMAccessorVPWithoutServiceTests
    {
        /// <summary>
        /// With no service, a call gives the error XML after the retries.
        /// </summary>
        [Fact]
        public void GetStationInfo_WithoutService_GivesErrorXml()
        {
            ICIMAccessorVP accessor = new CIMAccessorFactoryVP("localhost", new ProjectId("P1")).GetAccessor();
            IDictionary<string, string> attachments;

            XElement root = XElement.Parse(accessor.GetStationInfo(StationTypeVP.FCS, 1, 2, "127.0.0.1", out attachments));

            Assert.Equal("StationInfo", root.Name.LocalName);
            Assert.Equal(string.Empty, (string)root.Attribute("IPAddress"));
            Assert.Equal("eOtherServiceError", (string)root.Attribute("Status"));
            Assert.Empty(attachments);
        }
    }
}
