  /*
   * Reports whether a password reset succeeded. The current layout puts the flag in a Succeeded
   * attribute, which is what ReadXml reads. When the inherited check with the version string
   * "3.0.11000" is true, WriteXml instead writes the flag as the element's text.
   */
  using System;
  using System.Linq;
  using System.Xml;
  using System.Xml.Schema;
  using System.Xml.Serialization;

  using Almevan.Shared.Util;

  namespace Almevan.Server.Interface
  {
    public class ResetPasswordResult : CallResult, IXmlSerializable
    {
      #region Constant
      public const string XML_ATTRIBUTE_SUCCEEDED = "Succeeded";
      #endregion Constant

      #region Constructor
      public ResetPasswordResult()
      {
      }

      public ResetPasswordResult(bool succeeded)
      {
        this.Succeeded = succeeded;
      }
      #endregion Constructor

      #region Property
      public Boolean Succeeded { get; set; }
      #endregion Property

      #region IXmlSerializable Members
      public XmlSchema GetSchema()
      {
        return (null);
      }

      public void ReadXml(XmlReader reader)
      {
        if (reader.MoveToContent() == XmlNodeType.Element)
        {
          bool isEmptyElement = reader.IsEmptyElement;
          
          // Read before ReadStartElement, while the reader is still on the start tag.
          this.Succeeded = FormatUtil.TryParseBool(reader[XML_ATTRIBUTE_SUCCEEDED]);
          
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
        if (this.CheckForOldSerialization("3.0.11000"))
        {
          this.WriteXmlOld(writer);
          return;
        }

        writer.WriteAttributeString(XML_ATTRIBUTE_SUCCEEDED, this.Succeeded.ToString());
      }

      private void WriteXmlOld(XmlWriter writer)
      {
        // Lowercased so the text is true or false rather than Boolean.ToString's True or False.
        writer.WriteString(this.Succeeded.ToString().ToLower());
      }
      #endregion IXmlSerializable Members
    }
  }
