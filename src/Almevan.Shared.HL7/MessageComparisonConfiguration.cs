/*
 * Holds the message comparison options and saves them as XML. Six scalar options are written as
 * attributes, followed by an optional ReferenceSpecificationPath element and then the
 * identification and filter objects as child elements. The constructor sets the defaults; ReadXml
 * gets a filled instance from MessageComparisonConfigurationReaderUtil and copies its values over
 * those defaults, which survive only when that call returns null.
 */
using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;
using Almevan.Shared.Util;

namespace Almevan.Shared.HL7
{
  public class MessageComparisonConfiguration : IXmlSerializable
  {
    #region Constants (1)
    
    public const string VERSION = "3.7";
    #endregion Constants

    #region XML Nodes (7)
    public const string XML_ATTRIBUTE_VERSION = "Version";
    public const string XML_ATTRIBUTE_IGNORE_EMPTY_FIELDS = "IgnoreEmptyFields";
    public const string XML_ATTRIBUTE_IGNORE_WHITE_SPACE = "IgnoreWhiteSpace";
    public const string XML_ATTRIBUTE_CASE_SENSITIVE_COMPARISON = "CaseSensitiveComparison";
    public const string XML_ATTRIBUTE_COMPARE_SEGMENT_POSITION = "CompareSegmentPosition";
    public const string XML_ATTRIBUTE_COMPARE_MESSAGE_BY = "CompareMessageBy";
    public const string XML_ATTRIBUTE_MAXIMUM_DIFFERENCES_COUNT = "MaximumDifferencesCount";

    public const string XML_ELEMENT_REFERENCE_SPECIFICATION_PATH = "ReferenceSpecificationPath";
    public const string XML_ELEMENT_MESSAGE_COMPARISON_IDENTIFICATION = "MessageComparisonIdentification";
    public const string XML_ELEMENT_MESSAGE_COMPARISON_FILTER = "MessageComparisonFilter";
    
    #endregion XML Nodes

    
    #region Constructors (1)

    /// <summary>
    /// Case-sensitive comparison and segment position checks start on, and messages are matched by
    /// position. IgnoreEmptyFields and IgnoreWhiteSpace start as false, MaximumDifferencesCount as
    /// 0, and the path and nested objects as null.
    /// </summary>
    public MessageComparisonConfiguration()
    {
      CaseSensitiveComparison = true;
      CompareSegmentPosition = true;
      CompareMessageBy = CompareMessageByType.Position;
    }

    #endregion Constructors

    #region Properties (9)

    public bool IgnoreEmptyFields { get; set; }
    public bool IgnoreWhiteSpace { get; set; }
    public bool CaseSensitiveComparison { get; set; }
    public bool CompareSegmentPosition { get; set; }
    public CompareMessageByType CompareMessageBy { get; set; }
    public int MaximumDifferencesCount { get; set; }
    
    public string ReferenceSpecificationPath { get; set; }    
    
    public HL7MessageComparisonIdentification MessageComparisonIdentification { get; set; }
    public HL7MessageComparisonFilter MessageComparisonFilter { get; set; }

    #endregion Properties


    #region Public Methods (2)

    public XmlSchema GetSchema()
    {
      return null;
    }

    public void ReadXml(XmlReader reader)
    {
      var copy = MessageComparisonConfigurationReaderUtil.ReadMessageComparisonConfiguration(reader);
      CopyProperties(copy);
    }

    /// <summary>
    /// Every WriteAttributeString call must come before the element writes, because an XmlWriter
    /// rejects attributes once child content has started. The bools are written as "True" or
    /// "False", and CompareMessageBy as the text from the enum's ToString.
    /// </summary>
    public void WriteXml(XmlWriter writer)
    {      
      writer.WriteAttributeString(XML_ATTRIBUTE_VERSION, VERSION);
      writer.WriteAttributeString(XML_ATTRIBUTE_IGNORE_EMPTY_FIELDS, IgnoreEmptyFields.ToString());
      writer.WriteAttributeString(XML_ATTRIBUTE_IGNORE_WHITE_SPACE, IgnoreWhiteSpace.ToString());
      writer.WriteAttributeString(XML_ATTRIBUTE_CASE_SENSITIVE_COMPARISON, CaseSensitiveComparison.ToString());
      writer.WriteAttributeString(XML_ATTRIBUTE_COMPARE_SEGMENT_POSITION, CompareSegmentPosition.ToString());
      writer.WriteAttributeString(XML_ATTRIBUTE_COMPARE_MESSAGE_BY, CompareMessageBy.ToString());
      writer.WriteAttributeString(XML_ATTRIBUTE_MAXIMUM_DIFFERENCES_COUNT, MaximumDifferencesCount.ToString());

      // A null path and an empty path both write no element, so the two cases look the same in the
      // saved XML.
      if (!string.IsNullOrEmpty(ReferenceSpecificationPath))
      {
        writer.WriteElementString(XML_ELEMENT_REFERENCE_SPECIFICATION_PATH, ReferenceSpecificationPath);
      }

      XmlUtil.WriteXmlSerializable(writer, XML_ELEMENT_MESSAGE_COMPARISON_IDENTIFICATION, MessageComparisonIdentification);
      XmlUtil.WriteXmlSerializable(writer, XML_ELEMENT_MESSAGE_COMPARISON_FILTER, MessageComparisonFilter);
    }

    #endregion Public Methods

    #region Private Methods (1)

    /// <summary>
    /// The identification and filter objects are taken by reference, so this instance and the copy
    /// share them afterwards.
    /// </summary>
    private void CopyProperties(MessageComparisonConfiguration copy)
    {
      if (copy != null)
      {
        ReferenceSpecificationPath = copy.ReferenceSpecificationPath;        
        IgnoreEmptyFields = copy.IgnoreEmptyFields;
        IgnoreWhiteSpace = copy.IgnoreWhiteSpace;
        CaseSensitiveComparison = copy.CaseSensitiveComparison;
        CompareSegmentPosition = copy.CompareSegmentPosition;
        CompareMessageBy = copy.CompareMessageBy;
        MaximumDifferencesCount = copy.MaximumDifferencesCount;
        MessageComparisonIdentification = copy.MessageComparisonIdentification;
        MessageComparisonFilter = copy.MessageComparisonFilter;
      }
    }

    #endregion Private Methods
  }
}
