using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;

namespace Almevan.Server.Interface
{
	/// <summary>
	/// Represents the arguments of the RenameLibrary method.
	/// </summary>
	public class RenameLibraryParam : CallParam
	{
		public const string XML_ATTRIBUTE_PATH = "Path";
		public const string XML_ATTRIBUTE_NEW_NAME = "NewName";

		public const string XML_ELEMENT_PATH = "Path";
		public const string XML_ELEMENT_NEW_NAME = "NewName";

		/// <summary>
		/// Initializes a new instance of the RenameLibraryParam class.
		/// </summary>
		public RenameLibraryParam()
		{
		}
		/// <summary>
		/// Initializes a new instance of the RenameLibraryParam class.
		/// </summary>
		/// <param name="context">The call context</param>
		/// <param name="path">The path of the library to rename</param>
		/// <param name="newName">The new name of the library</param>
		public RenameLibraryParam(CallContext context, string path, string newName)
			: base(context)
		{
			Path = path;
			NewName = newName;
		}

		/// <summary>
		/// Gets the path of the library to rename.
		/// </summary>
		public string Path { get; set; }

		/// <summary>
		/// Gets the new name of the library.
		/// </summary>
		public string NewName { get; set; }

		/// <summary>
		/// Gets the name of the method.
		/// </summary>
		public override string GetName()
		{
			return "RenameLibrary";
		}

		/// <summary>
		/// Gets the parameter of the method.
		/// </summary>
		public override string GetParameters()
		{
			return string.Format("Path={0};NewName={1}", Path, NewName);
		}

		/// <summary>
		/// Gets the path of the library.
		/// </summary>
		public override string GetLibraryPath()
		{
			return Path;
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

				Path = reader[XML_ATTRIBUTE_PATH];
				NewName = reader[XML_ATTRIBUTE_NEW_NAME];

				reader.ReadStartElement();

				if (!wasEmpty)
				{
					base.ReadXml(reader);

					while (reader.MoveToContent() == XmlNodeType.Element)
					{
						if (reader.LocalName == XML_ELEMENT_PATH)
						{
							Path = reader.ReadElementString();
						}
						else if (reader.LocalName == XML_ELEMENT_NEW_NAME)
						{
							NewName = reader.ReadElementString();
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
			writer.WriteAttributeString(XML_ATTRIBUTE_PATH, Path);
			writer.WriteAttributeString(XML_ATTRIBUTE_NEW_NAME, NewName);

			base.WriteXml(writer);
		}
	}
}
