using System;
using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;
using Almevan.Shared.Util;

namespace Almevan.Server.Interface
{
	/// <summary>
	/// Result for the DeleteSpecificDocumentVersion call.
	/// </summary>
	public class DeleteSpecificDocumentVersionResult : CallResult, IXmlSerializable
	{
		public const string XML_ATTRIBUTE_SUCCEEDED = "Succeeded";

		#region Constructors

		public DeleteSpecificDocumentVersionResult()
		{
		}

		public DeleteSpecificDocumentVersionResult(bool succeeded)
		{
			Succeeded = succeeded;
		}

		#endregion

		#region Properties

		/// <summary>
		/// True if service call succeeded.
		/// </summary>
		public bool Succeeded { get; set; }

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

				Succeeded = FormatUtil.TryParseBool(reader[XML_ATTRIBUTE_SUCCEEDED]);

				reader.ReadStartElement();

				if (!isEmpty)
				{
					//only advance to next element if element is not empty.
					//if element is empty, we're already positioned on Endelement.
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
            if (CheckForOldSerialization("3.0.11000.0"))
            {
                WriteXmlOld(writer);
                return;
            }

			writer.WriteAttributeString(XML_ATTRIBUTE_SUCCEEDED, Succeeded.ToString());
		}

        private void WriteXmlOld(XmlWriter writer)
        {
            writer.WriteString(Succeeded.ToString().ToLower());
        }
	}
}
