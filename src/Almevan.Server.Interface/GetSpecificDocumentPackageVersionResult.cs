  /*
   * Carries one document package version back to the caller. ReadXml takes a DocumentPackage child
   * element, hands it to DocumentPackage.ReadXml and skips other children. WriteXml chooses
   * between two layouts through the inherited check with the version string "3.0.11000.0".
   */
  using System.Xml;
  using System.Xml.Schema;
  using System.Xml.Serialization;

  using Almevan.Shared;
  using Almevan.Shared.Util;

  namespace Almevan.Server.Interface
  {
    public class GetSpecificDocumentPackageVersionResult : CallResult, IXmlSerializable
    {
      #region Constant
      public const string XML_ELEMENT_DOCUMENT_PACKAGE = "DocumentPackage";
      #endregion Constant

      #region Constructor
      public GetSpecificDocumentPackageVersionResult()
      {
      }

      public GetSpecificDocumentPackageVersionResult(DocumentPackage documentPackage)
      {
        this.DocumentPackage = documentPackage;
      }
      #endregion Constructor

      #region Property
      public DocumentPackage DocumentPackage { get; set; }
      #endregion Property

      #region Method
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
          reader.ReadStartElement();

          if (!isEmptyElement)
          {
            while (reader.MoveToContent() == XmlNodeType.Element)
            {
              if (reader.LocalName == XML_ELEMENT_DOCUMENT_PACKAGE)
              {
                this.DocumentPackage = new DocumentPackage();
                this.DocumentPackage.ReadXml(reader);
              }
              else
              {
                reader.Skip();
              }
            }

            reader.ReadEndElement();
          }
        }
      }

      public void WriteXml(XmlWriter writer)
      {
        // In the legacy layout the package's own content is written straight into the result
        // element, with no DocumentPackage wrapper. ReadXml recognises only the wrapped form.
        if (this.CheckForOldSerialization("3.0.11000.0"))
        {
          this.WriteXmlOld(writer);
          return;
        }

        // The current layout wraps the package in a DocumentPackage element; a null package leaves
        // the result element empty.
        if (this.DocumentPackage != null)
          XmlUtil.WriteXmlSerializable<DocumentPackage>(writer, XML_ELEMENT_DOCUMENT_PACKAGE, this.DocumentPackage);
      }

      private void WriteXmlOld(XmlWriter writer)
      {
        if (this.DocumentPackage != null)
        {
          this.DocumentPackage.WriteXml(writer);
        }
      }
      #endregion IXmlSerializable Members
      #endregion Method
    }
  }
