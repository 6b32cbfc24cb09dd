  /*
   * Reports where a moved document ended up: its Name, the folder path RootName relative to the
   * library, and an optional last-modified date. SetRootNameAndName derives the two names from
   * full paths. ReadXml and WriteXml carry all three values as attributes.
   */
  using System;
  using System.Xml;
  using System.Xml.Schema;
  using System.Xml.Serialization;

  using Almevan.Shared.Util;

  namespace Almevan.Server.Interface
  {
    public class MoveDocumentResult : CallResult, IXmlSerializable
    {
      #region Constant
      public const string XML_ATTRIBUTE_NAME = "Name";
      public const string XML_ATTRIBUTE_ROOT_NAME = "RootName";
      public const string XML_ATTRIBUTE_LAST_MODIFIED_DATE = "LastModifiedDate";
      #endregion Constant

      #region Constructor
      public MoveDocumentResult()
      {
      }

      public MoveDocumentResult(string libraryPath, string path)
      {
        this.SetRootNameAndName(libraryPath, path);
      }
      #endregion Constructor

      #region Property
      public string Name { get; set; }

      public string RootName { get; set; }

      public DateTime LastModifiedDate { get; set; }
      #endregion Property

      #region Method
      /// <summary>
      /// Strips every occurrence of libraryPath from path, then splits at the last slash. Example:
      /// libraryPath /lib and path /lib/a/b/doc give /a/b/doc, so last is 4, Name is doc and
      /// RootName is /a/b. With no slash, or a slash at the very end, Name stays the full original
      /// path and RootName stays empty. A path of /doc gives Name doc and an empty RootName. A null
      /// or empty path becomes Name as it is.
      /// </summary>
      public void SetRootNameAndName(string libraryPath, string path)
      {
        this.RootName = string.Empty;
        this.Name = path;
        
        if (string.IsNullOrEmpty(path) == false)
        {
          // String.Replace throws on a null or empty libraryPath, so a caller passing a non-empty
          // path must also pass a non-empty libraryPath.
          path = path.Replace(libraryPath, string.Empty);
          int last = path.LastIndexOf('/');

          if ((last >= 0) && (last + 1 < path.Length))
          {
            this.Name = path.Substring(last + 1);
            this.RootName = path.Substring(0, last);
          }
        }
      }
      #endregion Method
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

          this.Name = reader[XML_ATTRIBUTE_NAME];
          this.RootName = reader[XML_ATTRIBUTE_ROOT_NAME];
          this.LastModifiedDate = DateUtil.TryParseWithStandardFormat(reader[XML_ATTRIBUTE_LAST_MODIFIED_DATE]);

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
        writer.WriteAttributeString(XML_ATTRIBUTE_NAME, this.Name);
        writer.WriteAttributeString(XML_ATTRIBUTE_ROOT_NAME, this.RootName);
        
        // DateTime.MinValue means no date was set, so the attribute is omitted.
        if (this.LastModifiedDate != DateTime.MinValue)
        {
          writer.WriteAttributeString(XML_ATTRIBUTE_LAST_MODIFIED_DATE, this.LastModifiedDate.ToString(DateUtil.StandardFormat));
        }
      }
      #endregion IXmlSerializable Members
    }
  }
