/*
 * Holds one did-you-know tip with its title, description, link, creation date, enabled flag, index
 * and total count, stored as attributes of a single XML element. ReadXml parses each attribute
 * through the FormatUtil and DateUtil helpers, consumes the element and skips any children;
 * WriteXml emits the same attribute names, with the date in DateUtil.StandardFormat so the
 * reader's parser can take it back.
 */
using System;
using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;
using Almevan.Shared.Util;

namespace Almevan.Shared
{
  public class DidYouKnowEntry : IXmlSerializable
  {
    public const string XML_ATTRIBUTE_ID = "Id";
    public const string XML_ATTRIBUTE_TITLE = "Title";
    public const string XML_ATTRIBUTE_DESCRIPTION = "Description";
    public const string XML_ATTRIBUTE_URL = "Url";
    public const string XML_ATTRIBUTE_CREATION_DATE = "CreationDate";
    public const string XML_ATTRIBUTE_ENABLED = "Enabled";
    public const string XML_ATTRIBUTE_INDEX = "Index";
    public const string XML_ATTRIBUTE_TOTAL_COUNT = "TotalCount";


    public DidYouKnowEntry()
    {

    }

    /// <summary>
    /// Enabled, Index and TotalCount keep their defaults of false and 0.
    /// </summary>
    public DidYouKnowEntry(int id, string title, string description, string url, DateTime creationDate)
    {
      this.Id = id;
      this.Title = title;
      this.Description = description;
      this.Url = url;
      this.CreationDate = creationDate;
    }

    public int Id { get; set; }

    public string Title { get; set; }

    public string Description { get; set; }

    public string Url { get; set; }

    public DateTime CreationDate { get; set; }

    public bool Enabled { get; set; }

    public int Index { get; set; }

    public int TotalCount { get; set; }

    #region IXmlSerializable Members

    public XmlSchema GetSchema()
    {
      return null;
    }

    public void ReadXml(XmlReader reader)
    {
      // MoveToContent skips whitespace, comments and processing instructions; if the reader is
      // then not on an element, nothing is read.
      if (reader.MoveToContent() != XmlNodeType.Element)
      {
        return;
      }

      // Captured first because ReadStartElement moves the reader past the start tag.
      bool isEmptyElement = reader.IsEmptyElement;
      this.Id = FormatUtil.TryParseInt(reader[XML_ATTRIBUTE_ID]);
      this.Title = reader[XML_ATTRIBUTE_TITLE];
      this.Description = reader[XML_ATTRIBUTE_DESCRIPTION];
      this.Url = reader[XML_ATTRIBUTE_URL];
      this.CreationDate = DateUtil.TryParseWithStandardFormat(reader[XML_ATTRIBUTE_CREATION_DATE]);
      this.Enabled = FormatUtil.TryParseBool(reader[XML_ATTRIBUTE_ENABLED]);
      this.Index = FormatUtil.TryParseInt(reader[XML_ATTRIBUTE_INDEX]);
      this.TotalCount = FormatUtil.TryParseInt(reader[XML_ATTRIBUTE_TOTAL_COUNT]);

      reader.ReadStartElement();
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

    /// <summary>
    /// Only attributes are written; the element around them belongs to the caller.
    /// </summary>
    public void WriteXml(XmlWriter writer)
    {
      writer.WriteAttributeString(XML_ATTRIBUTE_ID, this.Id.ToString());
      writer.WriteAttributeString(XML_ATTRIBUTE_TITLE, this.Title);
      writer.WriteAttributeString(XML_ATTRIBUTE_DESCRIPTION, this.Description);
      writer.WriteAttributeString(XML_ATTRIBUTE_URL, this.Url);
      // Uses the same format that ReadXml parses with.
      writer.WriteAttributeString(XML_ATTRIBUTE_CREATION_DATE, this.CreationDate.ToString(DateUtil.StandardFormat));
      writer.WriteAttributeString(XML_ATTRIBUTE_ENABLED, this.Enabled.ToString());
      writer.WriteAttributeString(XML_ATTRIBUTE_INDEX, this.Index.ToString());
      writer.WriteAttributeString(XML_ATTRIBUTE_TOTAL_COUNT, this.TotalCount.ToString());
    }

    #endregion
  }
}
