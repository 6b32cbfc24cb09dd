using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;

namespace Almevan.Server.Interface
{
	/// <summary>
	/// Represents the arguments of the ChangeUserPassword method.
	/// </summary>
	public class ChangeUserPasswordParam : CallParam
	{
		public const string XML_ATTRIBUTE_PASSWORD = "Password";

		public const string XML_ELEMENT_PASSWORD = "Password";

		/// <summary>
		/// Initializes a new instance of the ChangeUserPasswordParam class.
		/// </summary>
		public ChangeUserPasswordParam()
		{
		}
		/// <summary>
		/// Initializes a new instance of the ChangeUserPasswordParam class.
		/// </summary>
		/// <param name="context">The call context</param>
		/// <param name="password">The new password</param>
		public ChangeUserPasswordParam(CallContext context, string password)
			: base(context)
		{
			Password = password;
		}

		/// <summary>
		/// Gets the new password.
		/// </summary>
		public string Password { get; set; }

		/// <summary>
		/// Gets the name of the method.
		/// </summary>
		public override string GetName()
		{
			return "ChangeUserPassword";
		}

		/// <summary>
		/// Gets the parameter of the method.
		/// </summary>
		public override string GetParameters()
		{
			return string.Empty;
		}

		/// <summary>
		///This method is reserved and should not be used.
		/// </summary>
		public override XmlSchema GetSchema()
		{
			return null;
		}

		/// <summary>
		/// Reads the item from an XmlReader.
		/// </summary>
		/// <param name="reader">The XmlReader from which to read.</param>
		public override void ReadXml(XmlReader reader)
		{
			if (reader.MoveToContent() == XmlNodeType.Element)
			{
				bool wasEmpty = reader.IsEmptyElement;

				Password = reader[XML_ATTRIBUTE_PASSWORD];

				reader.ReadStartElement();

				if (!wasEmpty)
				{
					base.ReadXml(reader);

					while (reader.MoveToContent() == XmlNodeType.Element)
					{
						if (reader.LocalName == XML_ELEMENT_PASSWORD)
						{
							Password = reader.ReadElementString();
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

		/// <summary>
		/// Converts an object into its XML representation.
		/// </summary>
		/// <param name="writer">The XmlWriter stream to which the object is serialized. </param>
		public override void WriteXml(XmlWriter writer)
		{
			writer.WriteAttributeString(XML_ATTRIBUTE_PASSWORD, Password);

			base.WriteXml(writer);
		}
	}
}
