using System.Xml;
using Almevan.Shared.Entity.DeIdentification;

namespace Almevan.Shared.HL7
{
    /// <summary>
    /// Defines De-Identification file reader
    /// </summary>
    public interface IDeIdentificationRulesReader
    {
        /// <summary>
        /// Reads the Deserializes a <see cref="DeIdentificationRules"/>
        /// </summary>
        /// <param name="reader">The reader to use to deserializes the instance.</param>
        DeIdentificationRules ReadDeIdentificationRules(XmlReader reader);

        /// <summary>
        /// Reads the Deserializes a <see cref="DeIdentificationField"/>
        /// </summary>
        /// <param name="reader">The reader to use to deserializes the instance.</param>
        DeIdentificationField ReadDeIdentificationField(XmlReader reader);

        /// <summary>
        /// Deserializes a <see cref="DeIdentificationDataType"/>
        /// </summary>
        /// <param name="reader">The reader to use to deserializes the instance.</param>
        DeIdentificationDataType ReadDeIdentificationDataType(XmlReader reader);
    }

    /// <summary>
    ///Defines De-Identification file reader
    /// </summary>
    public interface IDeIdentificationValueDictionaryProviderReader
    {
        DeIdentificationFieldGroupIdentifier DeserializeIdentifier(byte[] byteArray);

        DeIdentificationValueDictionary DeserializeValue(byte[] byteArray);
    }
}
