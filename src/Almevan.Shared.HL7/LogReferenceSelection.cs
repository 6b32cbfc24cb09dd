/*
 * Holds a selection of log references, made up of a list of file entries and an optional data
 * access connection. It saves them as XML with a Version attribute and the two parts as child
 * elements, and reads them back through LogReferenceSelectionReaderUtil, copying the returned
 * values into this instance.
 */
using System.Collections.Generic;
using System.Linq;
using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;
using Almevan.Shared.Util;
using Almevan.Shared.Entity;

namespace Almevan.Shared.HL7
{
  public class LogReferenceSelection : IXmlSerializable
  {
    #region Constants (3)
    
    public const string VERSION = "3.7";
    #endregion Constants

    #region Constructors (2)

    public LogReferenceSelection()
    {
    }

    /// <summary>
    /// The new instance shares the source's FileMessages list and DataAccessConnection object
    /// instead of duplicating them, so an entry added through one instance also shows in the other.
    /// </summary>
    public LogReferenceSelection(LogReferenceSelection copy)
    {
      CopyProperties(copy);
    }

    #endregion Constructors

    #region Properties (2)
    #region XML Nodes (5)
    public const string XML_ATTRIBUTE_VERSION = "Version";
    public const string XML_ELEMENT_FILE_MESSAGES = "FileMessages";
    public const string XML_ELEMENT_FILE_ENTRY = "FileEntry";

    public List<FileEntry> FileMessages { get; set; }
    #endregion XML Nodes

    public const string XML_ELEMENT_DATA_ACCESS_CONNECTION = "DataAccessConnection";
    public DataAccessConnection DataAccessConnection { get; set; }
    #endregion Properties


    #region Public Methods (2)

    public XmlSchema GetSchema()
    {
      return null;
    }

    public void ReadXml(XmlReader reader)
    {
      // MoveToContent skips whitespace, comments and declarations; if the next content node is not
      // an element, nothing is read and the properties keep their values.
      if (reader.MoveToContent() == XmlNodeType.Element)
      {
        var copy = LogReferenceSelectionReaderUtil.ReadLogReferenceSelection(reader);
        CopyProperties(copy);
      }
    }

    public void WriteXml(XmlWriter writer)
    {
      writer.WriteAttributeString(XML_ATTRIBUTE_VERSION, VERSION);

      // A null list and an empty list both write no FileMessages element, so the two cannot be
      // told apart in the saved XML.
      if (FileMessages != null && FileMessages.Any())
      {
        writer.WriteStartElement(XML_ELEMENT_FILE_MESSAGES);
        
        foreach (var entry in FileMessages)
        {
          XmlUtil.WriteXmlSerializable(writer, XML_ELEMENT_FILE_ENTRY, entry);
        }

        writer.WriteEndElement();
      }

      if (DataAccessConnection != null)
      {
        writer.WriteStartElement(XML_ELEMENT_DATA_ACCESS_CONNECTION);
        DataAccessConnection.WriteXml(writer, true);
        writer.WriteEndElement();
      }
    }

    #endregion Public Methods

    #region Private Methods (1)

    private void CopyProperties(LogReferenceSelection copy)
    {
      if (copy != null)
      {
        FileMessages = copy.FileMessages;
        DataAccessConnection = copy.DataAccessConnection;
      }
    }

    #endregion Private Methods
  }
}
