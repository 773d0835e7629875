using System.Collections.Generic;
using Welbetor.IA.iPCS.ChronusENG.CIMAgent.Utility;

namespace Welbetor.IA.iPCS.ChronusENG.CIMAccessor.Result
{
    /// <summary>
    /// Creates the XML returned when an acquisition fails.
    /// </summary>
    public class ErrorXml : ResultXml
    {
        /// <summary>
        /// The root element name.
        /// </summary>
        private string name;

        /// <summary>
        /// Initializes a new instance of the <see cref="ErrorXml"/> class.
        /// </summary>
        /// <param name="name">The root element name.</param>
        /// <param name="result">Agent Required Result</param>
        public ErrorXml(string name, AgentResult result)
            : base(new Dictionary<string, string>(), string.Empty, result)
        {
            this.name = name;
        }

        /// <summary>
        /// Gets the root element with its root attributes and nothing under it.
        /// </summary>
        /// <param name="key">The key name.</param>
        /// <returns>The string represent the XML.</returns>
        public override string GetXml(string key)
        {
            if (CreateXmlWriter())
            {
                using (WriteStartElement(this.name))
                {
                    WriteRootAttribute(key);
                }

                return CloseXmlWriter();
            }

            return string.Empty;
        }
    }
}
