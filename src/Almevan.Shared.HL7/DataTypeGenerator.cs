/*
 * Holds a generator rule for a data type and an optional component, and round-trips it through
 * XML. ReadXml has MessageGeneratorRulesReaderUtil parse the element into a separate instance and
 * then copies its values onto this one. WriteXml writes the scalar values as attributes and the
 * Generator as a child element.
 */
using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;
using Almevan.Shared.Util;

namespace Almevan.Shared.HL7
{
  public class DataTypeGenerator : IDataTypeGenerator, IXmlSerializable
  {
    #region Constants (4)

    private const string XML_ATTRIBUTE_ENABLED = "Enabled";
    private const string XML_ATTRIBUTE_DATA_TYPE = "DataType";
    private const string XML_ATTRIBUTE_COMPONENT = "Component";
    private const string XML_ELEMENT_GENERATOR = "Generator";

    #endregion Constants

    #region Constructors (1)

    public DataTypeGenerator()
    {
      Generator = new Generator();
    }

    #endregion Constructors

    #region Properties (4)

    public bool Enabled { get; set; }

    public string DataType { get; set; }

    public int? Component { get; set; }

    public Generator Generator { get; set; }

    #endregion Properties

    #region Methods (4)
    
    private void CopyProperties(DataTypeGenerator copy, bool generateNewId)
    {
      // If the reader returns null, no property changes, so Generator keeps the instance made by
      // the constructor.
      if (copy != null)
      {
        Enabled = copy.Enabled;
        DataType = copy.DataType;
        Component = copy.Component;
        // A new Generator object is built from the source's, so the two instances never hold the
        // same reference; ReadXml passes generateNewId as false.
        Generator = new Generator(copy.Generator, generateNewId);
      }
    }

    public XmlSchema GetSchema()
    {
      return null;
    }

    public void ReadXml(XmlReader reader)
    {
      var copy = MessageGeneratorRulesReaderUtil.ReadDataTypeGenerator(reader);
      CopyProperties(copy, generateNewId: false);
    }

    public void WriteXml(XmlWriter writer)
    {
      writer.WriteAttributeString(XML_ATTRIBUTE_ENABLED, Enabled.ToString());
      writer.WriteAttributeString(XML_ATTRIBUTE_DATA_TYPE, DataType);
      // A null Component is written as an empty attribute value, because Nullable ToString returns
      // "" when no value is set.
      writer.WriteAttributeString(XML_ATTRIBUTE_COMPONENT, Component.ToString());
      
      // The child element comes last because XmlWriter rejects attributes once element content has
      // started.
      XmlUtil.WriteXmlSerializable(writer, XML_ELEMENT_GENERATOR, Generator);
    }

    #endregion Methods
  }
}
