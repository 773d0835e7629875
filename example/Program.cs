namespace Welbetor.IA.iPCS.ChronusENG.CIMAccessor.Example
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using Welbetor.IA.iPCS.ChronusENG.CIMAccessor.DataModel;
    using Welbetor.IA.iPCS.ChronusENG.CIMAccessor.VP;
    using Welbetor.IA.iPCS.ChronusENG.CIMAccessor.VP.DataModel;

    /// <summary>
    /// Runs one call of the library and prints what it returns.
    /// </summary>
    public static class Program
    {
        /// <summary>
        /// The monitoring server address sent with each request.
        /// </summary>
        private const string MonitoringServerAddress = "localhost";

        /// <summary>
        /// The project id sent with each request.
        /// </summary>
        private const string ProjectIdText = "Project1";

        /// <summary>
        /// Runs the call that the first argument names with the rest of the arguments as input:
        /// his ip types | pc type ip domain station proxy types | station type domain station proxy |
        /// fcs domain station proxy module... (IOM:type:node[:unit]:slot, IOM2:type:node:unit:slot, NIU:type:node:position).
        /// </summary>
        /// <param name="args">The call and its input.</param>
        public static void Main(string[] args)
        {
            ICIMAccessorVP accessor = new CIMAccessorFactoryVP(MonitoringServerAddress, new ProjectId(ProjectIdText)).GetAccessor();
            IDictionary<string, string> attachments;
            IDictionary<AdditionalDataType, IDictionary<string, byte[]>> additionalData = null;
            string xml;
            switch (args[0])
            {
                case "his":
                    xml = accessor.GetHISInfo(args[1], ParseEnum<AdditionalDataType>(args[2]), out attachments, out additionalData);
                    break;
                case "pc":
                    xml = accessor.GetStationPCInfo(ParseEnum<StationPCTypeVP>(args[1]), args[2], int.Parse(args[3]), int.Parse(args[4]), args[5], ParseEnum<AdditionalDataType>(args[6]), out attachments, out additionalData);
                    break;
                case "station":
                    xml = accessor.GetStationInfo(ParseEnum<StationTypeVP>(args[1]), int.Parse(args[2]), int.Parse(args[3]), args[4], out attachments);
                    break;
                case "fcs":
                    xml = accessor.GetFCSInfo(int.Parse(args[1]), int.Parse(args[2]), ParseModules(args.Skip(4)), args[3], out attachments);
                    break;
                default:
                    throw new ArgumentException("The call is his, pc, station or fcs.", "args");
            }

            Console.WriteLine(xml);
            Console.WriteLine("Attachments: {0}", string.Join(", ", attachments.Keys));
            if (additionalData != null)
            {
                foreach (KeyValuePair<AdditionalDataType, IDictionary<string, byte[]>> category in additionalData)
                {
                    Console.WriteLine("AdditionalData {0}: {1}", category.Key, string.Join(", ", category.Value.Keys));
                }
            }
        }

        /// <summary>
        /// Parses an enum value by its name.
        /// </summary>
        /// <typeparam name="T">The enum type.</typeparam>
        /// <param name="text">The name.</param>
        /// <returns>The value.</returns>
        private static T ParseEnum<T>(string text)
        {
            return (T)Enum.Parse(typeof(T), text);
        }

        /// <summary>
        /// Parses the modules to ask for.
        /// </summary>
        /// <param name="texts">The modules, such as IOM:type:node:slot.</param>
        /// <returns>The module addresses.</returns>
        private static VPModuleAddress ParseModules(IEnumerable<string> texts)
        {
            VPModuleAddress modules = new VPModuleAddress();
            foreach (string text in texts)
            {
                string[] parts = text.Split(':');
                if (parts[0] == "IOM" && parts.Length == 4)
                {
                    modules.IOMList.Add(new IOMAddress(parts[1], int.Parse(parts[2]), int.Parse(parts[3])));
                }
                else if (parts[0] == "IOM")
                {
                    modules.IOMList.Add(new IOMAddress(parts[1], int.Parse(parts[2]), int.Parse(parts[3]), int.Parse(parts[4])));
                }
                else if (parts[0] == "IOM2")
                {
                    modules.IOM2List.Add(new IOM2Address(parts[1], int.Parse(parts[2]), int.Parse(parts[3]), int.Parse(parts[4])));
                }
                else
                {
                    modules.NIUList.Add(new NIUAddressVP(parts[1], int.Parse(parts[2]), parts[3]));
                }
            }

            return modules;
        }
    }
}
