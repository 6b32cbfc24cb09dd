using System.Xml;
using Almevan.Shared;
using Almevan.Shared.Util;

namespace Almevan.Server.Interface
{
    /// <summary>
    /// Represents the arguments of the UpdateLibrarySettings method.
    /// </summary>
    public class UpdateLibrarySettingsParam : CallParam
    {
        public const string XML_ATTRIBUTE_SPECIFIC_FOLDER = "SpecificFolder";
        public const string XML_ELEMENT_LIBRARY_SETTINGS = "LibrarySettings";

        #region Constructors

        /// <summary>
        /// Initializes a new instance of the UpdateLibrarySettingsParam class.
        /// </summary>
        public UpdateLibrarySettingsParam()
        {
        }

        /// <summary>
        /// Initializes a new instance of the UpdateLibrarySettingsParam class.
        /// </summary>
        /// <param name="context">The call context</param>
        /// <param name="librarySettings">The library settings to save</param>
        /// <param name="specificFolder">The specific folder containing the library settings file</param>
        public UpdateLibrarySettingsParam(CallContext context, LibrarySettings librarySettings, string specificFolder)
            : base(context)
        {
            LibrarySettings = librarySettings;
            SpecificFolder = specificFolder;
        }

        #endregion

        #region Properties

        /// <summary>
        /// Gets the library settings to save.
        /// </summary>
        public LibrarySettings LibrarySettings { get; set; }

        /// <summary>
        /// Gets the specific folder containing the library settings file.
        /// </summary>
        public string SpecificFolder { get; set; }

        #endregion

        #region Methods

        /// <summary>
        /// Gets the name of the method.
        /// </summary>
        public override string GetName()
        {
            return "UpdateLibrarySettings";
        }

        /// <summary>
        /// Gets the parameter of the method.
        /// </summary>
        public override string GetParameters()
        {
            return string.Format("LibrarySettings={0};SpecificFolder={1}", LibrarySettings != null ? "object" : "null", SpecificFolder);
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

                SpecificFolder = reader[XML_ATTRIBUTE_SPECIFIC_FOLDER];

                reader.ReadStartElement();

                if (!wasEmpty)
                {
                    base.ReadXml(reader);

                    while (reader.MoveToContent() == XmlNodeType.Element)
                    {
                        if (reader.LocalName == XML_ELEMENT_LIBRARY_SETTINGS)
                        {
                            LibrarySettings = new LibrarySettings();
                            LibrarySettings.ReadXml(reader);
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
            writer.WriteAttributeString(XML_ATTRIBUTE_SPECIFIC_FOLDER, SpecificFolder);

            base.WriteXml(writer);

            if (LibrarySettings != null)
            {
                XmlUtil.WriteXmlSerializable(writer, XML_ELEMENT_LIBRARY_SETTINGS, LibrarySettings);
            }
        }

        #endregion
    }
}
