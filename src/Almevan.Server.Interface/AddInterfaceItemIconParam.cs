/*
 * Carries the arguments of an AddInterfaceItemIcon call, a library path and a diagram item icon,
 * on top of the CallParam state that the base constructor takes from the call context. GetName,
 * GetParameters and GetLibraryPath give the call's name, a text summary of its parameters and the
 * path it works on. ReadXml rebuilds the object from an element whose LibraryPath may come from an
 * attribute or a child element. It reads the base part right after the start tag and hands each
 * Icon child to DiagramItemIcon.ReadXml.
 */
using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;
using Almevan.Shared;

namespace Almevan.Server.Interface
{
    public class AddInterfaceItemIconParam : CallParam, IXmlSerializable
    {
        public const string XML_ATTRIBUTE_LIBRARY_PATH = "LibraryPath";
        public const string XML_ELEMENT_LIBRARY_PATH = "LibraryPath";
        public const string XML_ELEMENT_ICON = "Icon";

        #region Constructor

        public AddInterfaceItemIconParam()
        {
        }

        public AddInterfaceItemIconParam(CallContext context, string libraryPath, DiagramItemIcon icon)
            : base(context)
        {
            LibraryPath = libraryPath;
            Icon = icon;
        }

        #endregion

        #region Properties

        /// <summary>
        /// Gets or sets the library path
        /// </summary>
        public string LibraryPath { get; set; }

        /// <summary>
        /// Gets or sets the icon
        /// </summary>
        public DiagramItemIcon Icon { get; set; }

        #endregion

        #region Methods

        public override string GetName()
        {
            return "AddInterfaceItemIcon";
        }

        public override string GetParameters()
        {
            // Only whether Icon is set is reported, not its contents; for LibraryPath "/a" and an
            // icon this gives "LibraryPath=/a;Icon=object".
            return $"LibraryPath={LibraryPath};Icon={(Icon != null ? "object" : "null")}";
        }

        public override string GetLibraryPath()
        {
            return LibraryPath;
        }

        #endregion

        #region IXmlSerializable Methods

        public override XmlSchema GetSchema()
        {
            return null;
        }

        /// <summary>
        /// Reads the value from an Xml document
        /// </summary>
        /// <param name="reader">Xml reader</param>
        public override void ReadXml(XmlReader reader)
        {
            if (reader.MoveToContent() == XmlNodeType.Element)
            {
                // Captured before ReadStartElement, because afterwards IsEmptyElement describes
                // the next node; a self-closing element has no children or end tag, so the loop
                // and ReadEndElement must be skipped.
                var isEmpty = reader.IsEmptyElement;
                // A LibraryPath child element read later overwrites this attribute value.
                LibraryPath = reader[XML_ATTRIBUTE_LIBRARY_PATH];

                // Read open document tag
                reader.ReadStartElement();

                if (!isEmpty)
                {
                    //Read Base Type
                    base.ReadXml(reader);
                    // Read Doc
                    while (reader.MoveToContent() == XmlNodeType.Element)
                    {
                        if (reader.LocalName == XML_ELEMENT_LIBRARY_PATH)
                        {
                            LibraryPath = reader.ReadElementString();
                        }
                        else if (reader.LocalName == XML_ELEMENT_ICON)
                        {
                            // A new DiagramItemIcon is created for each Icon element, so a later
                            // Icon element replaces an earlier one.
                            Icon = new DiagramItemIcon();
                            Icon.ReadXml(reader);
                        }
                        else
                        {
                            // Unknown elements are skipped whole, so the loop ends on this
                            // element's end tag.
                            reader.Skip();
                        }
                    }

                    // Read end
                    reader.ReadEndElement();
                }
            }
        }

        public override void WriteXml(XmlWriter writer)
        {
        }

        #endregion
    }
}
