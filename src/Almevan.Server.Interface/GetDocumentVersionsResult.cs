/*
 * Holds the versions listed for a document and converts them to and from XML through
 * IXmlSerializable, in the same way as the library result. ReadXml collects DocumentVersion
 * children and skips any others. WriteXml uses either XmlUtil or the older wrapped layout,
 * depending on CheckForOldSerialization. The lazy getter means callers never receive a null list.
 */
using System.Collections.Generic;
using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;
using Almevan.Shared;
using Almevan.Shared.Util;

namespace Almevan.Server.Interface
{
	/// <summary>
	/// Result for the GetDocumentVersions call.
	/// </summary>
	public class GetDocumentVersionsResult : CallResult, IXmlSerializable
	{
		public const string XML_ELEMENT_DOCUMENT_VERSION = "DocumentVersion";

		private List<DocumentVersion> _documentVersions;

		#region Constructors

		public GetDocumentVersionsResult()
		{
		}

		public GetDocumentVersionsResult(List<DocumentVersion> documentVersions)
		{
			DocumentVersions = documentVersions;
		}

		#endregion

		#region Properties

		/// <summary>
		/// List of all document versions for document.
		/// </summary>
		public List<DocumentVersion> DocumentVersions
		{
			get
			{
				if (_documentVersions == null)
				{
					_documentVersions = new List<DocumentVersion>();
				}
				return _documentVersions;
			}
			set
			{
				_documentVersions = value;
			}
		}

		public bool ContainsDocumentVersion
		{
			// Reading the field before the property avoids creating an empty list only to answer
			// false.
			get { return _documentVersions != null  && DocumentVersions.Count > 0; }
		}
		#endregion

		public XmlSchema GetSchema()
		{
			return null;
		}

		public void ReadXml(XmlReader reader)
		{
			if (reader.MoveToContent() == XmlNodeType.Element)
			{
				bool isEmpty = reader.IsEmptyElement; 

				// For an empty element such as <X/>, this call consumes the whole element, so no
				// end tag is read afterwards.
				reader.ReadStartElement();

				if (!isEmpty)
				{
					//only advance to next element if element is not empty.
					//if element is empty, we're already positioned on Endelement.
					while (reader.MoveToContent() == XmlNodeType.Element)
					{
						// Unrecognised children are skipped with their subtrees. Recognised ones
						// are added to any versions already in the list, so reading twice appends
						// duplicates.
						if (reader.LocalName == XML_ELEMENT_DOCUMENT_VERSION)
						{
							DocumentVersion version = new DocumentVersion();
							version.ReadXml(reader);
							DocumentVersions.Add(version);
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
            if (CheckForOldSerialization("3.5.0.0"))
            {
                WriteXmlOld(writer);
                return;
            }
            
            if (ContainsDocumentVersion)
			{
                XmlUtil.WriteXmlSerializableEnumerable<DocumentVersion>(writer, XML_ELEMENT_DOCUMENT_VERSION, DocumentVersions);
            }
		}

        private void WriteXmlOld(XmlWriter writer)
        {
            if (ContainsDocumentVersion)
            {
                foreach (DocumentVersion docVersion in DocumentVersions)
                {
                    // The older layout wraps each version in its own element in a fixed namespace
                    // before DocumentVersion writes its content.
                    writer.WriteStartElement(XML_ELEMENT_DOCUMENT_VERSION, "http://schemas.datacontract.org/2004/07/Almevan.Shared");
                    docVersion.WriteXml(writer);
                    writer.WriteEndElement();
                }
            }
        }
	}
}
