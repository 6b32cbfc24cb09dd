using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;

namespace Almevan.Server.Interface
{
	/// <summary>
	/// Represents the arguments of the CheckUserAccess method.
	/// </summary>
	public class CheckUserAccessParam : CallParam
	{
		public const string XML_ATTRIBUTE_FIRST_NAME = "FirstName";
		public const string XML_ATTRIBUTE_LAST_NAME = "LastName";
		public const string XML_ATTRIBUTE_ORGANIZATION = "Organization";

		public const string XML_ELEMENT_FIRST_NAME = "FirstName";
		public const string XML_ELEMENT_LAST_NAME = "LastName";
		public const string XML_ELEMENT_ORGANIZATION = "Organization";

		/// <summary>
		/// Initializes a new instance of the CheckUserAccessParam class.
		/// </summary>
		public CheckUserAccessParam()
		{
		}
		/// <summary>
		/// Initializes a new instance of the CheckUserAccessParam class.
		/// </summary>
		/// <param name="context">The call context</param>
		/// <param name="firstname">The user first name</param>
		/// <param name="lastname">The user last name</param>
		/// <param name="organization">The user organization</param>
		public CheckUserAccessParam(CallContext context, string firstname, string lastname, string organization)
			: base(context)
		{
			FirstName = firstname;
			LastName = lastname;
			Organization = organization;
		}

		/// <summary>
		/// Gets the user first name.
		/// </summary>
		public string FirstName { get; set; }

		/// <summary>
		/// Gets the user last name.
		/// </summary>
		public string LastName { get; set; }

		/// <summary>
		/// Gets the user organization.
		/// </summary>
		public string Organization { get; set; }

		/// <summary>
		/// Gets the name of the method.
		/// </summary>
		public override string GetName()
		{
			return "CheckUserAccess";
		}

		/// <summary>
		/// Gets the parameter of the method.
		/// </summary>
		public override string GetParameters()
		{
			return string.Format("FirstName={0};LastName={1};Organization={2}", FirstName, LastName, Organization);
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

				FirstName = reader[XML_ATTRIBUTE_FIRST_NAME];
				LastName = reader[XML_ATTRIBUTE_LAST_NAME];
				Organization = reader[XML_ATTRIBUTE_ORGANIZATION];

				reader.ReadStartElement();

				if (!wasEmpty)
				{
					base.ReadXml(reader);

					while (reader.MoveToContent() == XmlNodeType.Element)
					{
						if (reader.LocalName == XML_ELEMENT_FIRST_NAME)
						{
							FirstName = reader.ReadElementString();
						}
						else if (reader.LocalName == XML_ELEMENT_LAST_NAME)
						{
							LastName = reader.ReadElementString();
						}
						else if (reader.LocalName == XML_ELEMENT_ORGANIZATION)
						{
							Organization = reader.ReadElementString();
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
			writer.WriteAttributeString(XML_ATTRIBUTE_FIRST_NAME, FirstName);
			writer.WriteAttributeString(XML_ATTRIBUTE_LAST_NAME, LastName);
			writer.WriteAttributeString(XML_ATTRIBUTE_ORGANIZATION, Organization);

			base.WriteXml(writer);
		}
	}
}
