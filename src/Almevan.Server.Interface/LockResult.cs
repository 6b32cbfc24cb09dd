  /*
   * Confirms a lock call with no payload of its own. WriteXml writes nothing, and ReadXml consumes
   * the result element, skipping any children, so the reader ends just past it.
   */
  using System.Xml;
  using System.Xml.Schema;
  using System.Xml.Serialization;

  namespace Almevan.Server.Interface
  {
    public class LockResult : CallResult, IXmlSerializable
    {
      #region IXmlSerializable Members
      public XmlSchema GetSchema()
      {
        return (null);
      }

      public void ReadXml(XmlReader reader)
      {
        if (reader.MoveToContent() == XmlNodeType.Element)
        {
          // Captured before ReadStartElement, because an empty element has no end tag to read.
          bool isEmptyElement = reader.IsEmptyElement;
          reader.ReadStartElement();

          if (!isEmptyElement)
          {
            while (reader.MoveToContent() == XmlNodeType.Element)
            {
              reader.Skip();
            }

            reader.ReadEndElement();
          }
        }
      }

      public void WriteXml(XmlWriter writer)
      {
      }
      #endregion
    }
  }
