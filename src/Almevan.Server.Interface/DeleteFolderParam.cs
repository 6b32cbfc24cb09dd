using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;

namespace Almevan.Server.Interface
{
	/// <summary>
	/// Represents the arguments of the DeleteFolder method.
	/// </summary>
	public class DeleteFolderParam : CallParam
	{
		public const string XML_ATTRIBUTE_PATH = "Path";

		public const string XML_ELEMENT_PATH = "Path";

		/// <summary>
		/// Initializes a new instance of the DeleteFolderParam class.
		/// </summary>
		public DeleteFolderParam()
		{
		}
		/// <summary>
		/// Initializes a new instance of the DeleteFolderParam class.
		/// </summary>
		/// <param name="context">The call context</param>
		/// <param name="path">The path to the folder to delete</param>
		public DeleteFolderParam(CallContext context, string path)
			: base(context)
		{
			Path = path;
		}

		/// <summary>
		/// Gets the path to the folder to delete.
		/// </summary>
		public string Path { get; set; }

		/// <summary>
		/// Gets the name of the method.
		/// </summary>
		public override string GetName()
		{
			return "DeleteFolder";
		}

		/// <summary>
		/// Gets the parameter of the method.
		/// </summary>
		public override string GetParameters()
		{
			return string.Format("Path={0}", Path);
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

			base.WriteXml(writer);
		}
	}
}
