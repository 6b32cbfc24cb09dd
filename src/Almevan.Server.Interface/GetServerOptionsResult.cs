  /*
   * Reports whether the server allows users and libraries to be created, carried as two Boolean
   * attributes on the result element. There is no child content, and ReadXml skips any children it
   * finds.
   */
  using System.Xml;
  using System.Xml.Schema;
  using System.Xml.Serialization;

  using Almevan.Shared.Util;

  namespace Almevan.Server.Interface
  {
    public class GetServerOptionsResult : CallResult, IXmlSerializable
    {
      #region Constant
      public const string XML_ATTRIBUTE_USER_CREATION_ALLOWED = "UserCreationAllowed";
      public const string XML_ATTRIBUTE_LIBRARY_CREATION_ALLOWED = "LibraryCreationAllowed";
      #endregion Constant

      #region Constructor
      public GetServerOptionsResult()
      {
      }

      public GetServerOptionsResult(bool userCreationAllowed, bool libraryCreationAllowed)
      {
        this.UserCreationAllowed = userCreationAllowed;
        this.LibraryCreationAllowed = libraryCreationAllowed;
      }
      #endregion Constructor

      #region Property
      public bool UserCreationAllowed { get; set; }

      public bool LibraryCreationAllowed { get; set; }
      #endregion Property

      #region Methods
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

          // Both attributes are read before ReadStartElement, because afterwards the reader is
          // past the start tag and the indexer no longer sees them. Each value goes through
          // FormatUtil.TryParseBool.
          this.UserCreationAllowed = FormatUtil.TryParseBool(reader[XML_ATTRIBUTE_USER_CREATION_ALLOWED]);
          this.LibraryCreationAllowed = FormatUtil.TryParseBool(reader[XML_ATTRIBUTE_LIBRARY_CREATION_ALLOWED]);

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
        // Boolean.ToString writes the capitalised forms True and False.
        writer.WriteAttributeString(XML_ATTRIBUTE_USER_CREATION_ALLOWED, this.UserCreationAllowed.ToString());
        writer.WriteAttributeString(XML_ATTRIBUTE_LIBRARY_CREATION_ALLOWED, this.LibraryCreationAllowed.ToString());
      }
      #endregion IXmlSerializable Members
      #endregion Methods
    }
  }
