/*
 * Describes a named development environment with an id and writes it as attributes of its element,
 * together with the fixed format version "4.2". ReadXml parses through
 * DevelopmentEnvironmentReaderUtil.ReadDevelopmentEnvironment and copies Id, Name and Description
 * into this instance. That copy overwrites the GUID the parameterless constructor assigned.
 */
using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;

using Almevan.Shared.Util;

namespace Almevan.Shared.Entity
{
    public class DevelopmentEnvironment : IXmlSerializable
    {
        #region Constants

        public const string VERSION = "4.2";

        public const string XML_ATTRIBUTE_VERSION = "Version";
        public const string XML_ATTRIBUTE_ID = "Id";
        public const string XML_ATTRIBUTE_NAME = "Name";
        public const string XML_ATTRIBUTE_DESCRIPTION = "Description";

        #endregion

        #region ctor

        public DevelopmentEnvironment()
        {
            // New instances get a fresh id from RandomUtil.GetGUID. The copy constructor does not
            // run this line and takes the source's Id instead.
            Id = RandomUtil.GetGUID();
        }

        public DevelopmentEnvironment(DevelopmentEnvironment copy)
        {
            CopyProperties(copy);
        }

        #endregion

        #region IXmlSerializable Members

        public string Id { get; set; }
        public string Name { get; set; }
        public string Description { get; set; }

        public void ReadXml(XmlReader reader)
        {
            //Read the current development environment
            var developmentEnvironment = DevelopmentEnvironmentReaderUtil.ReadDevelopmentEnvironment(reader);
            CopyProperties(developmentEnvironment);
        }

        public void WriteXml(XmlWriter writer)
        {
            // The instance keeps no version of its own; every write stamps the VERSION constant.
            writer.WriteAttributeString(XML_ATTRIBUTE_VERSION, VERSION);
            writer.WriteAttributeString(XML_ATTRIBUTE_ID, Id);
            writer.WriteAttributeString(XML_ATTRIBUTE_NAME, Name);
            writer.WriteAttributeString(XML_ATTRIBUTE_DESCRIPTION, Description);
        }

        public XmlSchema GetSchema()
        {
            return null;
        }

        #endregion

        #region Private Methods

        /// <summary>
        /// Requires a non-null source. A null copy throws NullReferenceException, whether it is
        /// passed to the copy constructor or returned by the reader.
        /// </summary>
        private void CopyProperties(DevelopmentEnvironment copy)
        {
            Id = copy.Id;
            Name = copy.Name;
            Description = copy.Description;
        }

        #endregion
    }
}
