using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;
using Almevan.Shared;
using Almevan.Shared.Util;

namespace Almevan.Server.Interface
{
	/// <summary>
	/// Result for the GetDocumentPackage call.
	/// </summary>
	public class GetDocumentPackageResult : CallResult, IXmlSerializable
	{
		public const string XML_ELEMENT_DOCUMENT_PACKAGE = "DocumentPackage";

		#region Constructors

		public GetDocumentPackageResult()
		{
		}

		public GetDocumentPackageResult(DocumentPackage documentPackage)
		{
			DocumentPackage = documentPackage;
		}

		#endregion

		#region Properties

		/// <summary>
		/// Document package of the requested document version, returned by the service call.
		/// </summary>
		public DocumentPackage DocumentPackage { get; set; }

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

				reader.ReadStartElement();

				if (!isEmpty)
				{
					//only advance to next element if element is not empty.
					//if element is empty, we're already positioned on Endelement.
					while (reader.MoveToContent() == XmlNodeType.Element)
					{
						if (reader.LocalName == XML_ELEMENT_DOCUMENT_PACKAGE)
						{
							DocumentPackage = new DocumentPackage();
							DocumentPackage.ReadXml(reader);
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
            if (CheckForOldSerialization("3.0.11000.0"))
            {
                WriteXmlOld(writer);
                return;
            }

			if (DocumentPackage != null)
			{
                XmlUtil.WriteXmlSerializable<DocumentPackage>(writer, XML_ELEMENT_DOCUMENT_PACKAGE, DocumentPackage);
			}
		}

        private void WriteXmlOld(XmlWriter writer)
        {
            if (DocumentPackage != null)
            {
                DocumentPackage.WriteXml(writer);
            }
        }
    }
}
