/*
 * Gives DeIdentificationRules the public parameterless constructor that XmlSerializer and the
 * rules readers use to create it.
 */
using System.Xml.Serialization;
using Almevan.Shared.HL7.Util;

namespace Almevan.Shared.HL7
{
    /// <summary>
    /// The De-Identification rules
    /// </summary>
    public partial class DeIdentificationRules : IXmlSerializable
    {
        public DeIdentificationRules()
        {
        }
    }
}
