/*
 * Holds a generator rule aimed at one position in a message, given by a segment name, a field
 * number and optional segment repetition, field repetition, component and subcomponent, and
 * round-trips it through XML. ReadXml has MessageGeneratorRulesReaderUtil parse the element into a
 * separate instance and copies its values onto this one. WriteXml writes each position value as an
 * attribute and the Generator as a child element.
 */
using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;
using Almevan.Shared.Util;

namespace Almevan.Shared.HL7
{
  public class FieldGenerator : IFieldGenerator, IXmlSerializable
  {
    #region Constants (8)
    
    private const string XML_ATTRIBUTE_ENABLED = "Enabled";
    private const string XML_ATTRIBUTE_SEGMENT = "Segment";
    private const string XML_ATTRIBUTE_SEGMENT_REPETITION = "SegmentRepetition";
    private const string XML_ATTRIBUTE_FIELD = "Field";
    private const string XML_ATTRIBUTE_FIELD_REPETITION = "FieldRepetition";
    private const string XML_ATTRIBUTE_COMPONENT = "Component";
    private const string XML_ATTRIBUTE_SUB_COMPONENT = "SubComponent";
    
    private const string XML_ELEMENT_GENERATOR = "Generator";

    #endregion Constants

    #region Constructors (1)

    public FieldGenerator()
    {
      Generator = new Generator();
    }

    #endregion Constructors

    #region Properties (8)
    public bool Enabled { get; set; }
    public string Segment { get; set; }
    public int? SegmentRepetition { get; set; }
    /// <summary>
    /// Field is the only non-nullable number here, so it is always written; the other numbers may
    /// be absent.
    /// </summary>
    public int Field { get; set; }
    public int? FieldRepetition { get; set; }
    public int? Component { get; set; }
    public int? SubComponent { get; set; }

    public Generator Generator { get; set; }
    
    #endregion Properties

    #region Methods (4)

    private void CopyProperties(FieldGenerator copy, bool generateNewId)
    {
      // A null result from the reader leaves every property as it was, including the Generator
      // made by the constructor.
      if (copy != null)
      {
        Enabled = copy.Enabled;
        Segment = copy.Segment;
        SegmentRepetition = copy.SegmentRepetition;
        Field = copy.Field;
        FieldRepetition = copy.FieldRepetition;
        Component = copy.Component;
        SubComponent = copy.SubComponent;
        // A new Generator object is built from the source's rather than reusing its reference;
        // ReadXml passes generateNewId as false.
        Generator = new Generator(copy.Generator, generateNewId);
      }
    }

    public XmlSchema GetSchema()
    {
      return null;
    }

    public void ReadXml(XmlReader reader)
    {
      var copy = MessageGeneratorRulesReaderUtil.ReadFieldGenerator(reader);
      CopyProperties(copy, generateNewId:false);
    }

    public void WriteXml(XmlWriter writer)
    {
      writer.WriteAttributeString(XML_ATTRIBUTE_ENABLED, Enabled.ToString());
      writer.WriteAttributeString(XML_ATTRIBUTE_SEGMENT, Segment);
      // Null nullable values become empty attribute strings, for example a FieldGenerator with no
      // SubComponent writes SubComponent="".
      writer.WriteAttributeString(XML_ATTRIBUTE_SEGMENT_REPETITION, SegmentRepetition.ToString());
      writer.WriteAttributeString(XML_ATTRIBUTE_FIELD, Field.ToString());
      writer.WriteAttributeString(XML_ATTRIBUTE_FIELD_REPETITION, FieldRepetition.ToString());
      writer.WriteAttributeString(XML_ATTRIBUTE_COMPONENT, Component.ToString());
      writer.WriteAttributeString(XML_ATTRIBUTE_SUB_COMPONENT, SubComponent.ToString());

      // Written after all attributes, since XmlWriter does not accept attributes once the child
      // element has started.
      XmlUtil.WriteXmlSerializable(writer, XML_ELEMENT_GENERATOR, Generator);
    }

    #endregion Methods
  }
}
