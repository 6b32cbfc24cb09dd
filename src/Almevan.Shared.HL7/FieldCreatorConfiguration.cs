/*
 * Holds the field creation settings and saves them as XML: a Version attribute and a SkipFirstLine
 * flag, followed by child elements for the nested AttributeIndexesConfiguration and
 * DefaultValuesConfiguration objects. Reading is handed to FieldCreatorConfigurationReaderUtil,
 * and each class copies the returned object's values into itself, so XmlSerializer can fill an
 * instance it has already created. Both nested types use the same eight attribute names; one
 * stores them all as integers, the other mostly as strings.
 */
using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;
using Almevan.Shared.HL7.Specification;
using Almevan.Shared.Util;

namespace Almevan.Shared.HL7
{
  public class FieldCreatorConfiguration : IXmlSerializable
  {
    #region Constants (1)

    /// <summary>
    /// Format version written on every save; nothing in this class reads it back or compares it.
    /// </summary>
    private const string VERSION = "3.8";

    #endregion Constants

    #region XML Nodes (3)

    public const string XML_ATTRIBUTE_VERSION = "Version";
    private const string XML_ATTRIBUTE_SKIP_FIRST_LINE = "SkipFirstLine";
    private const string XML_ELEMENT_ATTRIBUTE_INDEXES = "AttributeIndexes";
    private const string XML_ELEMENT_DEFAULT_VALUES = "DefaultValues";

    #endregion XML Nodes

    #region Properties (3)
    
    public bool SkipFirstLine { get; set; }

    public AttributeIndexesConfiguration AttributeIndexes { get; set; }

    public DefaultValuesConfiguration DefaultValues { get; set; }
    #endregion Properties



    #region Public Methods (2)

    /// <summary>
    /// Returning null is the usual IXmlSerializable answer when no schema is supplied; the same
    /// holds for the nested classes.
    /// </summary>
    public XmlSchema GetSchema()
    {
      return null;
    }

    /// <summary>
    /// The reader util builds a separate instance; if it returns null, CopyProperties leaves this
    /// instance's current values untouched rather than clearing them.
    /// </summary>
    public void ReadXml(XmlReader reader)
    {
      var copy = FieldCreatorConfigurationReaderUtil.ReadFieldCreatorConfiguration(reader);
      CopyProperties(copy);
    }

    /// <summary>
    /// The attributes come first because an XmlWriter accepts attributes on the current element
    /// only before any child content is written; moving the two WriteXmlSerializable calls above
    /// them would make the attribute writes fail. SkipFirstLine is written as "True" or "False".
    /// </summary>
    public void WriteXml(XmlWriter writer)
    {      
      writer.WriteAttributeString(XML_ATTRIBUTE_VERSION, VERSION);
      writer.WriteAttributeString(XML_ATTRIBUTE_SKIP_FIRST_LINE, SkipFirstLine.ToString());
      XmlUtil.WriteXmlSerializable(writer, XML_ELEMENT_ATTRIBUTE_INDEXES, AttributeIndexes);
      XmlUtil.WriteXmlSerializable(writer, XML_ELEMENT_DEFAULT_VALUES, DefaultValues);
    }

    #endregion Public Methods

    #region Private Methods (1)

    /// <summary>
    /// The nested configuration objects are assigned by reference, so after ReadXml this instance
    /// and the copy share the same AttributeIndexes and DefaultValues objects.
    /// </summary>
    private void CopyProperties(FieldCreatorConfiguration copy)
    {
      if (copy != null)
      {
        SkipFirstLine = copy.SkipFirstLine;
        AttributeIndexes = copy.AttributeIndexes;
        DefaultValues = copy.DefaultValues;        
      }
    }

    #endregion Private Methods

    #region Inner Class Declarations 

    /// <summary>
    /// Every member is an int, and WriteXml saves each one as its decimal text; for example, a
    /// Position of 3 is written as Position="3".
    /// </summary>
    public class AttributeIndexesConfiguration : IXmlSerializable
    {
      #region XML Nodes (8)

      private const string XML_ATTRIBUTE_POSITION = "Position";
      private const string XML_ATTRIBUTE_LENGTH = "Length";
      private const string XML_ATTRIBUTE_DATA_TYPE = "DataType";
      private const string XML_ATTRIBUTE_USAGE = "Usage";
      private const string XML_ATTRIBUTE_MAX = "Max";
      private const string XML_ATTRIBUTE_TABLE_ID = "TableId";
      private const string XML_ATTRIBUTE_NAME = "Name";
      private const string XML_ATTRIBUTE_DESCRIPTION = "Description";
      
      #endregion XML Nodes

      #region Properties (8)

      public int Position { get; set; }
      public int Length { get; set; }
      
      public int DataType { get; set; }
      
      public int Usage { get; set; }
      
      public int Max { get; set; }
      
      public int TableId { get; set; }
      
      public int Name{get;set;}
      public int Description{get;set;}
      #endregion Properties

      
      #region Public Methods (2)

      public XmlSchema GetSchema()
      {
        return null;
      }

      /// <summary>
      /// Same pattern as the outer class: a null result from the reader util keeps the current
      /// values, which start at 0 for every property.
      /// </summary>
      public void ReadXml(XmlReader reader)
      {
        var copy = FieldCreatorConfigurationReaderUtil.ReadAttributeIndexesConfiguration(reader);
        CopyProperties(copy);
      }

      public void WriteXml(XmlWriter writer)
      {        
        writer.WriteAttributeString(XML_ATTRIBUTE_POSITION, Position.ToString());
        writer.WriteAttributeString(XML_ATTRIBUTE_LENGTH, Length.ToString());
        writer.WriteAttributeString(XML_ATTRIBUTE_DATA_TYPE, DataType.ToString());
        writer.WriteAttributeString(XML_ATTRIBUTE_USAGE, Usage.ToString());
        writer.WriteAttributeString(XML_ATTRIBUTE_MAX, Max.ToString());
        writer.WriteAttributeString(XML_ATTRIBUTE_TABLE_ID, TableId.ToString());
        writer.WriteAttributeString(XML_ATTRIBUTE_NAME, Name.ToString());
        writer.WriteAttributeString(XML_ATTRIBUTE_DESCRIPTION, Description.ToString());
      }

      #endregion Public Methods

      #region Private Methods (1)

      /// <summary>
      /// All eight properties are ints, so the numbers themselves are copied and the two instances
      /// stay independent afterwards.
      /// </summary>
      private void CopyProperties(AttributeIndexesConfiguration copy)
      {
        if (copy != null)
        {
          Position = copy.Position;
          Length = copy.Length;
          DataType = copy.DataType;
          Usage = copy.Usage;
          Max = copy.Max;
          TableId = copy.TableId;
          Name = copy.Name;
          Description = copy.Description;
        }
      }

      #endregion Private Methods
    }

    /// <summary>
    /// Unlike AttributeIndexesConfiguration, most values here are strings; Length stays an int, and
    /// Usage is a UsageType enum.
    /// </summary>
    public class DefaultValuesConfiguration : IXmlSerializable
    {
      #region XML Nodes (8)

      private const string XML_ATTRIBUTE_POSITION = "Position";
      private const string XML_ATTRIBUTE_LENGTH = "Length";
      private const string XML_ATTRIBUTE_DATA_TYPE = "DataType";
      private const string XML_ATTRIBUTE_USAGE = "Usage";
      private const string XML_ATTRIBUTE_MAX = "Max";
      private const string XML_ATTRIBUTE_TABLE_ID = "TableId";
      private const string XML_ATTRIBUTE_NAME = "Name";
      private const string XML_ATTRIBUTE_DESCRIPTION = "Description";
      
      #endregion

      #region Properties (8)

      public string Position { get; set; }
      public int Length { get; set; }
      
      public string DataType { get; set; }
      
      public UsageType Usage { get; set; }
      
      public string Max { get; set; }
      
      public string TableId { get; set; }
      
      public string Name{get;set;}
      public string Description { get; set; }

      #endregion Properties

      
      #region Public Methods (2)

      public XmlSchema GetSchema()
      {
        return null;
      }

      public void ReadXml(XmlReader reader)
      {
        var copy = FieldCreatorConfigurationReaderUtil.ReadDefaultValuesConfiguration(reader);
        CopyProperties(copy);
      }

      public void WriteXml(XmlWriter writer)
      {        
        // The string properties are passed through unchanged, while Length is converted to decimal
        // text and Usage is written through the enum's ToString.
        writer.WriteAttributeString(XML_ATTRIBUTE_POSITION, Position);
        writer.WriteAttributeString(XML_ATTRIBUTE_LENGTH, Length.ToString());
        writer.WriteAttributeString(XML_ATTRIBUTE_DATA_TYPE, DataType);
        writer.WriteAttributeString(XML_ATTRIBUTE_USAGE, Usage.ToString());
        writer.WriteAttributeString(XML_ATTRIBUTE_MAX, Max);
        writer.WriteAttributeString(XML_ATTRIBUTE_TABLE_ID, TableId);
        writer.WriteAttributeString(XML_ATTRIBUTE_NAME, Name);
        writer.WriteAttributeString(XML_ATTRIBUTE_DESCRIPTION, Description);
      }

      #endregion Public Methods

      #region Private Methods (1)

      /// <summary>
      /// Only strings and value types are copied, and strings are immutable, so later assignments
      /// on either instance do not affect the other.
      /// </summary>
      private void CopyProperties(DefaultValuesConfiguration copy)
      {
        if (copy != null)
        {
          Position = copy.Position;
          Length = copy.Length;
          DataType = copy.DataType;
          Usage = copy.Usage;
          Max = copy.Max;
          TableId = copy.TableId;
          Name = copy.Name;
          Description = copy.Description;
        }
      }

      #endregion Private Methods
    }

    #endregion Inner Class Declarations
  }
}
