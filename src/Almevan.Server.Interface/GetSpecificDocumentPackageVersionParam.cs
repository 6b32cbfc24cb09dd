using System;
using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;
using Almevan.Shared;
using Almevan.Shared.Util;

namespace Almevan.Server.Interface
{
	/// <summary>
	/// Represents the arguments of the GetSpecificDocumentPackageVersion method.
	/// </summary>
	public class GetSpecificDocumentPackageVersionParam : CallParam
	{
		public const string XML_ELEMENT_VERSION = "Version";

		/// <summary>
		/// Initializes a new instance of the GetSpecificDocumentPackageVersionParam class.
		/// </summary>
		public GetSpecificDocumentPackageVersionParam()
		{
		}
		/// <summary>
		/// Initializes a new instance of the GetSpecificDocumentPackageVersionParam class.
		/// </summary>
		/// <param name="context">The call context</param>
		/// <param name="version">The document vesion to get the package</param>
        public GetSpecificDocumentPackageVersionParam(CallContext context, DocumentVersion version)
			: base(context)
		{
			Version = version;
		}

		/// <summary>
		/// Gets the version to get the package.
		/// </summary>
		public DocumentVersion Version { get; set; }

		/// <summary>
		/// Gets the name of the method.
		/// </summary>
		public override string GetName()
		{
			return "GetSpecificDocumentPackageVersion";
		}

		/// <summary>
		/// Gets the parameter of the method.
		/// </summary>
		public override string GetParameters()
		{
			return string.Format("Version={0}", Version);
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

				reader.ReadStartElement();

				if (!wasEmpty)
				{
					base.ReadXml(reader);

					while (reader.MoveToContent() == XmlNodeType.Element)
					{
						if (reader.LocalName == XML_ELEMENT_VERSION)
						{
							Version = new DocumentVersion();
							Version.ReadXml(reader);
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
			base.WriteXml(writer);

			XmlUtil.WriteXmlSerializable(writer, XML_ELEMENT_VERSION, Version);
		}
	}
}
