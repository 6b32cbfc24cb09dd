using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;
using Almevan.Shared.Reader;
using Almevan.Shared.Util;

namespace Almevan.Shared
{
    /// <summary>
    /// JavaScript script.
    /// </summary>
    public class JsScript : IXmlSerializable
    {
        #region Constants

        /// <summary>
        /// The current version of the JsScript.
        /// </summary>
        public const string VERSION = "3.8";

        /// <summary>
        /// The JsScript version attribute name.
        /// </summary>
        public const string XML_ATTRIBUTE_VERSION = "Version";

        /// <summary>
        /// The <see cref="Enabled"/> attribute name.
        /// </summary>
        public const string XML_ATTRIBUTE_ENABLED = "Enabled";

        /// <summary>
        /// The <see cref="Name"/> attribute name.
        /// </summary>
        public const string XML_ATTRIBUTE_NAME = "Name";

        /// <summary>
        /// The <see cref="Description"/> attribute name.
        /// </summary>
        public const string XML_ATTRIBUTE_DESCRIPTION = "Description";

        /// <summary>
        /// The <see cref="JsScript.IsReadOnly"/> attribute name
        /// </summary>
        public const string XML_ATTRIBUTE_IS_READ_ONLY = "IsReadOnly";

        /// <summary>
        /// The <see cref="JsScript.GroupName"/> attribute name
        /// </summary>
        public const string XML_ATTRIBUTE_GROUP_NAME = "GroupName";

        /// <summary>
        /// The <see cref="JsScript.Script"/> XML element name.
        /// </summary>
        public const string XML_ELEMENT_SCRIPT = "Script";

        /// <summary>
        /// The <see cref="JsScript.TestData"/> XML element name.
        /// </summary>
        public const string XML_ELEMENT_TEST_DATA = "TestData";

        #endregion

        #region Constructor

        /// <summary>
        /// Initializes a new instance of the <see cref="JsScript"/> class.
        /// </summary>
        public JsScript()
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="JsScript"/> class by deep copying
        /// one that already exists.
        /// </summary>
        /// <param name="copy">The <see cref="JsScript"/> to copy.</param>
        public JsScript(JsScript copy)
        {
            CopyProperties(copy);
        }

        #endregion

        #region Properties

        /// <summary>
        /// Whether the script is enabled.
        /// </summary>
        public bool Enabled { get; set; }

        /// <summary>
        /// Name.
        /// </summary>
        public string Name { get; set; }

        /// <summary>
        /// Description.
        /// </summary>
        public string Description { get; set; }

        /// <summary>
        /// Whether the script is read-only.
        /// </summary>
        public bool IsReadOnly { get; set; }

        /// <summary>
        /// Group name.
        /// </summary>
        public string GroupName { get; set; }

        /// <summary>
        /// Script.
        /// </summary>
        public string Script { get; set; }

        /// <summary>
        /// Test data.
        /// </summary>
        public string TestData { get; set; }

        #endregion

        #region XML Serialization

        /// <summary>
        /// This method is reserved and should not be used. When implementing
        /// the IXmlSerializable interface, you should return null
        /// (Nothing in Visual Basic) from this method, and instead, if
        /// specifying a custom schema is required, apply the
        /// <see cref="T:System.Xml.Serialization.XmlSchemaProviderAttribute" />
        /// to the class.
        /// </summary>
        /// <returns>
        /// An <see cref="T:System.Xml.Schema.XmlSchema" /> that describes the
        /// XML representation of the object that is produced by the
        /// <see cref="M:System.Xml.Serialization.IXmlSerializable.WriteXml(System.Xml.XmlWriter)" />
        /// method and consumed by the
        /// <see cref="M:System.Xml.Serialization.IXmlSerializable.ReadXml(System.Xml.XmlReader)" />
        /// method.
        /// </returns>
        public XmlSchema GetSchema()
        {
            return null;
        }

        /// <summary>
        /// Generates an object from its XML representation.
        /// </summary>
        /// <param name="reader">
        /// The
        /// <see cref="T:System.Xml.XmlReader" />
        /// stream from which the object
        /// is deserialized.
        /// </param>
        public void ReadXml(XmlReader reader)
        {
            var result = JsScriptReaderUtil.ReadJsScript(reader);
            CopyProperties(result);
        }

        /// <summary>
        /// Converts an object into its XML representation.
        /// </summary>
        /// <param name="writer">The
        /// <see cref="T:System.Xml.XmlWriter" />
        /// stream to which the object is
        /// serialized.
        /// </param>
        public void WriteXml(XmlWriter writer)
        {
            writer.WriteAttributeString(XML_ATTRIBUTE_VERSION, VERSION);
            writer.WriteAttributeString(XML_ATTRIBUTE_ENABLED, Enabled.ToString());
            writer.WriteAttributeString(XML_ATTRIBUTE_NAME, Name);
            writer.WriteAttributeString(XML_ATTRIBUTE_DESCRIPTION, Description);
            writer.WriteAttributeString(XML_ATTRIBUTE_IS_READ_ONLY, IsReadOnly.ToString());
            writer.WriteAttributeString(XML_ATTRIBUTE_GROUP_NAME, GroupName);
            XmlUtil.WriteCDATAElement(writer, XML_ELEMENT_SCRIPT, Script);
            XmlUtil.WriteCDATAElement(writer, XML_ELEMENT_TEST_DATA, TestData);
        }

        #endregion

        #region Private Methods

        /// <summary>
        /// Copies the properties of an existing script to this object.
        /// </summary>
        /// <param name="result">Existing script.</param>
        private void CopyProperties(JsScript result)
        {
            Enabled = result.Enabled;
            Name = result.Name;
            Description = result.Description;
            IsReadOnly = result.IsReadOnly;
            GroupName = result.GroupName;
            Script = result.Script;
            TestData = result.TestData;
        }

        #endregion
    }
}
