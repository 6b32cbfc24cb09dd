/*
 * Diagram item icons are named bitmaps. The class exposes five built-in icons as lazily created
 * static instances, each with a fixed Id, a name constant and a bitmap from ResourceBranding.
 * StandardIconIds gathers the Ids of those built-in icons. ImageBytes encodes the bitmap as PNG on
 * first use and caches the result. WriteXml embeds those bytes as base64 content after an
 * attribute holding their length. Copying clones the bitmap and bytes when the copy constructor is
 * used, but shares them on ReadXml.
 */
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;

using Almevan.Shared.Resources;
using Almevan.Shared.UI.Resources;

namespace Almevan.Shared
{
    /// <summary>
    /// Represent a diagram icon
    /// </summary>
    public class DiagramItemIcon : IXmlSerializable
    {
        public const string XML_ATTRIBUTE_ID = "Id";
        public const string XML_ATTRIBUTE_NAME = "Name";
        public const string XML_ATTRIBUTE_LENGTH = "Length";

        /// <summary>
        /// Display names given to the five built-in icons below.
        /// </summary>
        public const string COMMON_SYSTEM = "Common System";
        public const string HL7_SYSTEM = "HL7 System";
        public const string HOSPITAL = "Hospital";
        public const string SERVER = "Server";
        public const string INTERFACE_ENGINE = "Interface Engine";

        public DiagramItemIcon() { }

        public DiagramItemIcon(DiagramItemIcon copy)
        {
            this.CopyProperties(copy, true);
        }

        public string Id { get; set; }
        public string Name { get; set; }
        public Bitmap Image { get; set; }

        /// <summary>
        /// Cache of the PNG-encoded image. It is filled by the ImageBytes getter or by
        /// CopyProperties.
        /// </summary>
        private byte[] _imageBytes;
        public byte[] ImageBytes
        {
            get
            {
                // Computed once: after the first call the cached bytes are returned as they are.
                // Without an Image and without cached bytes the result is null.
                if (_imageBytes == null)
                {
                    if (this.Image != null)
                    {
                        MemoryStream ms = new MemoryStream();
                        this.Image.Save(ms, System.Drawing.Imaging.ImageFormat.Png);
                        _imageBytes = ms.ToArray();
                    }
                }
                return _imageBytes;
            }
        }

        private static DiagramItemIcon _commonSystem;
        public static DiagramItemIcon CommonSystem
        {
            get
            {
                // Each built-in icon is created on first access and the same instance is returned
                // afterwards. The same pattern repeats for the other four icons.
                if (_commonSystem == null)
                {
                    _commonSystem = new DiagramItemIcon()
                    {
                        Id = "F5A600B0-C0D6-49ee-B1C2-643A6B4F9003",
                        Name = COMMON_SYSTEM,
                        Image = ResourceBranding.DiagramItem_CommonSystem
                    };
                }
                return _commonSystem;
            }
        }

        private static DiagramItemIcon _hl7System;
        public static DiagramItemIcon HL7System
        {
            get
            {
                if (_hl7System == null)
                {
                    _hl7System = new DiagramItemIcon()
                    {
                        Id = "45109A67-E21B-4244-85CF-694F52878636",
                        Name = HL7_SYSTEM,
                        Image = ResourceBranding.DiagramItem_HL7System
                    };
                }
                return _hl7System;
            }
        }

        private static DiagramItemIcon _hospital;
        public static DiagramItemIcon Hospital
        {
            get
            {
                if (_hospital == null)
                {
                    _hospital = new DiagramItemIcon()
                    {
                        Id = "DA121B97-43D0-4751-9A0A-9766AD87774D",
                        Name = HOSPITAL,
                        Image = ResourceBranding.DiagramItem_Hospital
                    };
                }
                return _hospital;
            }
        }

        private static DiagramItemIcon _server;
        public static DiagramItemIcon Server
        {
            get
            {
                if (_server == null)
                {
                    _server = new DiagramItemIcon()
                    {
                        Id = "2F3BF658-F50B-400b-8C93-45EC9CCE0898",
                        Name = SERVER,
                        Image = ResourceBranding.DiagramItem_Server
                    };
                }
                return _server;
            }
        }

        private static DiagramItemIcon _interfaceEngine;
        public static DiagramItemIcon InterfaceEngine
        {
            get
            {
                if (_interfaceEngine == null)
                {
                    _interfaceEngine = new DiagramItemIcon()
                    {
                        Id = "FE8BC748-664F-47ff-ADC7-D7AD6531B200",
                        Name = INTERFACE_ENGINE,
                        Image = ResourceBranding.DiagramItem_InterfaceEngine
                    };
                }
                return _interfaceEngine;
            }
        }

        public static HashSet<string> StandardIconIds
        {
            get
            {
                // Builds a new set on every call, so callers may change it freely. Reading it
                // creates all five built-in icons if they do not exist yet.
                return new HashSet<string>()
                {
                    DiagramItemIcon.CommonSystem.Id,
                    DiagramItemIcon.HL7System.Id,
                    DiagramItemIcon.Hospital.Id,
                    DiagramItemIcon.Server.Id,
                    DiagramItemIcon.InterfaceEngine.Id,
                };
            }
        }

        #region Information storage

        private void CopyProperties(DiagramItemIcon copy, bool copySubElements)
        {
            // A null source leaves this icon unchanged.
            if (copy != null)
            {
                this.Id = copy.Id;
                this.Name = copy.Name;
                if (copy.Image != null)
                {
                    // With copySubElements true, as from the copy constructor, the bitmap is
                    // cloned so the two icons can be disposed or changed separately. With false,
                    // as from ReadXml, the reference is shared with the temporary instance that
                    // was read.
                    this.Image = copySubElements ? copy.Image.Clone() as Bitmap : copy.Image;
                }
                if (copy._imageBytes != null)
                {
                    // Copies the private cache directly, so no PNG encoding is triggered. The same
                    // clone-or-share choice applies to the byte array.
                    this._imageBytes = copySubElements ? copy._imageBytes.Clone() as byte[] : copy._imageBytes;
                }
            }
        }

        #endregion

        #region IXmlSerializable

        public XmlSchema GetSchema()
        {
            return null;
        }

        public void ReadXml(XmlReader reader)
        {
            // DiagramReaderUtil builds a complete icon from the reader. Its bitmap and bytes are
            // then taken over without cloning, because that instance is not used afterwards.
            DiagramItemIcon copy = DiagramReaderUtil.ReadDiagramItemIcon(reader);
            this.CopyProperties(copy, false);
        }

        public void WriteXml(XmlWriter writer)
        {
            // Write attributes
            writer.WriteAttributeString(XML_ATTRIBUTE_ID, this.Id);
            writer.WriteAttributeString(XML_ATTRIBUTE_NAME, this.Name);

            // Without an Image, only Id and Name are written, with no Length attribute and no
            // content.
            if (this.Image != null)
            {
                byte[] imageBytes = this.ImageBytes;
                // Length counts the raw PNG bytes before base64 encoding, and it is written first
                // because attributes must precede content.
                writer.WriteAttributeString(XML_ATTRIBUTE_LENGTH, imageBytes.Length.ToString());
                // The bytes become the element's base64 text content.
                writer.WriteBase64(imageBytes, 0, imageBytes.Length);
            }

        }

        #endregion
    }
}
