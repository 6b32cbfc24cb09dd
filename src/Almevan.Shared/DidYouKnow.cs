/*
 * Stores which did-you-know entry an application uses and in what order, as three attributes of
 * one XML element. ReadXml reads the attributes, then consumes the whole element, skipping any
 * child elements, so the reader ends after it.
 */
using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;
using Almevan.Shared.Util;

namespace Almevan.Shared
{
  public class DidYouKnowUsageEntry : IXmlSerializable
  {
    public const string XML_ATTRIBUTE_DID_YOU_KNOW_ID = "DidYouKnowId";
    public const string XML_ATTRIBUTE_APPLICATION_CODE = "ApplicationCode";
    public const string XML_ATTRIBUTE_ORDER = "Order";

    public int DidYouKnowId { get; set; }
    public string ApplicationCode { get; set; }
    public int Order { get; set; }

    #region IXmlSerializable Members

    public XmlSchema GetSchema()
    {
      return null;
    }

    public void ReadXml(XmlReader reader)
    {
      if (reader.MoveToContent() != XmlNodeType.Element)
      {
        return;
      }

      // Captured before ReadStartElement, which moves the reader past the start tag.
      bool isEmptyElement = reader.IsEmptyElement;
      this.DidYouKnowId = FormatUtil.TryParseInt(reader[XML_ATTRIBUTE_DID_YOU_KNOW_ID]);
      this.ApplicationCode = reader[XML_ATTRIBUTE_APPLICATION_CODE];
      this.Order = FormatUtil.TryParseInt(reader[XML_ATTRIBUTE_ORDER]);

      reader.ReadStartElement();
      // A self-closing element has no end tag of its own to read.
      if (isEmptyElement)
      {
        return;
      }

      // Skip unknown child
      while (reader.MoveToContent() == XmlNodeType.Element)
      {
        reader.Skip();
      }

      // End tag
      reader.ReadEndElement();
    }

    public void WriteXml(XmlWriter writer)
    {
      writer.WriteAttributeString(XML_ATTRIBUTE_DID_YOU_KNOW_ID, this.DidYouKnowId.ToString());
      writer.WriteAttributeString(XML_ATTRIBUTE_APPLICATION_CODE, this.ApplicationCode);
      writer.WriteAttributeString(XML_ATTRIBUTE_ORDER, this.Order.ToString());
    }

    #endregion
  }
}
