/*
 * Carries a login call whose only data is the CallContext, which ReadXml takes from the first
 * child while skipping every other child, and which WriteXml writes back. GetParameters returns an
 * empty string, so nothing beyond the context describes the call.
 */
using Almevan.Shared;
using Almevan.Shared.Util;
using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;

namespace Almevan.Server.Interface
{
	public class LoginParam : CallParam, IXmlSerializable
	{
		public LoginParam()
		{
		}

		public LoginParam(CallContext context)
			: base(context)
		{
		}

		public override string GetName()
		{
			return "Login";
		}
		public override string GetParameters()
		{
			return string.Empty;
		}

		#region IXmlSerialzable Members
		public override XmlSchema GetSchema()
		{
			return null;
		}
		public override void ReadXml(XmlReader reader)
		{
			if (reader.MoveToContent() == XmlNodeType.Element)
			{
				// An empty element leaves Context unset, since base.ReadXml is never reached.
				bool isEmptyElement = reader.IsEmptyElement;

				reader.ReadStartElement();

				if (!isEmptyElement)
				{
					base.ReadXml(reader);

					while (reader.MoveToContent() == XmlNodeType.Element)
					{
						reader.Skip();
					}
					reader.ReadEndElement();
				}
			}
		}

		public override void WriteXml(XmlWriter writer)
		{
			base.WriteXml(writer);
		}
		#endregion
	}
}
