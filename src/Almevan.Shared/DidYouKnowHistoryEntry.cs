/*
 * Records one showing of a did-you-know entry to a user in an application, with its time, a
 * duration and the LearnModeClicked flag, as attributes of one XML element. Reading and writing
 * follow the same attribute-only pattern as the other did-you-know types: ReadXml consumes the
 * element and skips its children, and WriteXml writes no element of its own.
 */
using System;
using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;
using Almevan.Shared.Util;

namespace Almevan.Shared
{
  public class DidYouKnowHistoryEntry : IXmlSerializable
  {
    public const string XML_ATTRIBUTE_DID_YOU_KNOW_ID = "DidYouKnowId";
    public const string XML_ATTRIBUTE_APPLICATION_CODE = "ApplicationCode";
    public const string XML_ATTRIBUTE_USERNAME = "Username";
    public const string XML_ATTRIBUTE_TIME = "Time";
    public const string XML_ATTRIBUTE_LEARN_MODE_CLICKED = "LearnModeClicked";
    public const string XML_ATTRIBUTE_DURATION = "Duration";

    public int DidYouKnowId { get; set; }
    public string ApplicationCode { get; set; }
    public string Username { get; set; }
    public DateTime Time { get; set; }
    public bool LearnModeClicked { get; set; }
    public int Duration { get; set; }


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

      // Taken before ReadStartElement advances the reader.
      bool isEmptyElement = reader.IsEmptyElement;
      this.DidYouKnowId = FormatUtil.TryParseInt(reader[XML_ATTRIBUTE_DID_YOU_KNOW_ID]);
      this.ApplicationCode = reader[XML_ATTRIBUTE_APPLICATION_CODE];
      this.Username = reader[XML_ATTRIBUTE_USERNAME];
      // Parsed with DateUtil's standard format, the one WriteXml uses for Time.
      this.Time = DateUtil.TryParseWithStandardFormat(reader[XML_ATTRIBUTE_TIME]);
      this.LearnModeClicked = FormatUtil.TryParseBool(reader[XML_ATTRIBUTE_LEARN_MODE_CLICKED]);
      this.Duration = FormatUtil.TryParseInt(reader[XML_ATTRIBUTE_DURATION]);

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
      writer.WriteAttributeString(XML_ATTRIBUTE_USERNAME, this.Username);
      writer.WriteAttributeString(XML_ATTRIBUTE_TIME, this.Time.ToString(DateUtil.StandardFormat));
      writer.WriteAttributeString(XML_ATTRIBUTE_LEARN_MODE_CLICKED, this.LearnModeClicked.ToString());
      writer.WriteAttributeString(XML_ATTRIBUTE_DURATION, this.Duration.ToString());
    }

    #endregion
  }
}
