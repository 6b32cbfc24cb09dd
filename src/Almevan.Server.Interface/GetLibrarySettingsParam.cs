using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;

namespace Almevan.Server.Interface
{
	/// <summary>
	/// Represents the arguments of the GetLibrarySettings method.
	/// </summary>
	public class GetLibrarySettingsParam : CallParam
	{
		public const string XML_ATTRIBUTE_PATH = "Path";
		public const string XML_ATTRIBUTE_SPECIFIC_FOLDER = "SpecificFolder";

		public const string XML_ELEMENT_PATH = "Path";
		public const string XML_ELEMENT_SPECIFIC_FOLDER = "SpecificFolder";

		/// <summary>
		/// Initializes a new instance of the GetLibrarySettingsParam class.
		/// </summary>
		public GetLibrarySettingsParam()
		{
		}
		/// <summary>
		/// Initializes a new instance of the GetLibrarySettingsParam class.
		/// </summary>
		/// <param name="context">The call context</param>
		/// <param name="path">The path of the library to get the settings</param>
		public GetLibrarySettingsParam(CallContext context, string path)
			: base(context)
		{
			Path = path;
		}

		/// <summary>
		/// Initializes a new instance of the GetLibrarySettingsParam class.
		/// </summary>
		/// <param name="context">The call context</param>
		/// <param name="path">The path of the library to get the settings</param>
		/// <param name="specificFolder">The specific folder containing the library settings file</param>
		public GetLibrarySettingsParam(CallContext context, string path, string specificFolder)
			: this(context, path)
		{
			SpecificFolder = specificFolder;
		}

		/// <summary>
		/// Gets the path of the library to get the settings.
		/// </summary>
		public string Path { get; set; }

		/// <summary>
		/// Gets the specific folder containing the library settings file.
		/// </summary>
		public string SpecificFolder { get; set; }

		/// <summary>
		/// Gets the name of the method.
		/// </summary>
		public override string GetName()
		{
			return "GetLibrarySettings";
		}

		/// <summary>
		/// Gets the parameter of the method.
		/// </summary>
		public override string GetParameters()
		{
			return string.Format("Path={0};SpecificFolder={1}", Path, SpecificFolder);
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
				SpecificFolder = reader[XML_ATTRIBUTE_SPECIFIC_FOLDER];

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
						else if (reader.LocalName == XML_ELEMENT_SPECIFIC_FOLDER)
						{
							SpecificFolder = reader.ReadElementString();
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
			writer.WriteAttributeString(XML_ATTRIBUTE_SPECIFIC_FOLDER, SpecificFolder);

			base.WriteXml(writer);
		}
	}
}
