/*
 * Carries an error message and a stack trace, which travel as two XML attributes on a single
 * element and are written and read by the IXmlSerializable members.
 */
using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;

namespace Almevan.Shared
{
	public class ServiceFault : IXmlSerializable
	{
		#region Constructors

		public ServiceFault()
		{
		}

		public ServiceFault(string message)
		{
			Message = message;
		}

		public ServiceFault(string message, string stackTrace)
		{
			Message = message;
			StackTrace = stackTrace;
		}

		#endregion

		#region Constants

		public const string XML_ATTRIBUTE_MESSAGE = "Message";
		public const string XML_ATTRIBUTE_STACK_TRACE = "StackTrace";

		#endregion

		#region Properties

		public string Message { get; set; }
		public string StackTrace { get; set; }

		#endregion

		#region IXmlSerializable methods

		public virtual XmlSchema GetSchema()
		{
			// No schema is supplied, so the serialized form is defined only by ReadXml and
			// WriteXml.
			return null;
		}

		public virtual void ReadXml(XmlReader reader)
		{
			// Attributes are read only when the reader sits on an element, and a missing attribute
			// yields null. The reader is not moved past the element.
			if (reader.MoveToContent() == XmlNodeType.Element)
			{
				Message = reader[XML_ATTRIBUTE_MESSAGE];
				StackTrace = reader[XML_ATTRIBUTE_STACK_TRACE];
			}
		}

		public virtual void WriteXml(XmlWriter writer)
		{
			writer.WriteAttributeString(XML_ATTRIBUTE_MESSAGE, Message);
			writer.WriteAttributeString(XML_ATTRIBUTE_STACK_TRACE, StackTrace);
		}

		#endregion
	}
}
