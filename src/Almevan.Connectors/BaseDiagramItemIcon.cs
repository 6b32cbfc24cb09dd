/*
 * Describes an icon for diagram items: an id, a name and a bitmap, plus that bitmap encoded as PNG
 * bytes on demand. Five built-in icons are exposed as static properties; each is created once on
 * first access with a fixed Id, one of the name constants and no image. Because these built-in
 * instances carry no Bitmap, their ImageBytes stay null and BaseDiagramItemIconManager.AddIcon
 * rejects them until Image is set.
 */
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;

namespace Almevan.Connectors
{
    public class BaseDiagramItemIcon
    {
        public const string COMMON_SYSTEM = "Common System";
        public const string HL7_SYSTEM = "HL7 System";
        public const string HOSPITAL = "Hospital";
        public const string SERVER = "Server";
        public const string INTERFACE_ENGINE = "Interface Engine";

        /// <summary>
        /// Cache filled by ImageBytes; nothing in this class clears it.
        /// </summary>
        private byte[] _imageBytes;
        private static BaseDiagramItemIcon _commonSystem;
        private static BaseDiagramItemIcon _hl7System;
        private static BaseDiagramItemIcon _hospital;
        private static BaseDiagramItemIcon _server;
        private static BaseDiagramItemIcon _interfaceEngine;

        public BaseDiagramItemIcon()
        {
        }

        public BaseDiagramItemIcon(string name, Bitmap image) : this()
        {
            this.Name = name;
            this.Image = image;
        }

        public string Id { get; set; }

        public string Name { get; set; }

        public Bitmap Image { get; set; }

        /// <summary>
        /// Encodes Image as PNG once and caches the result, so replacing Image afterwards does not
        /// refresh the bytes. The value stays null while Image is null.
        /// </summary>
        public byte[] ImageBytes
        {
            get
            {
                if (_imageBytes == null && this.Image != null)
                {
                    MemoryStream stream = new MemoryStream();
                    this.Image.Save(stream, ImageFormat.Png);
                    _imageBytes = stream.ToArray();
                }
                return _imageBytes;
            }
        }

        /// <summary>
        /// Returns the same instance on every call, so any change to its Image or Name is seen by
        /// every caller.
        /// </summary>
        public static BaseDiagramItemIcon CommonSystem
        {
            get
            {
                if (_commonSystem == null)
                {
                    _commonSystem = new BaseDiagramItemIcon() { Id = "F5A600B0-C0D6-49ee-B1C2-643A6B4F9003", Name = COMMON_SYSTEM };
                }
                return _commonSystem;
            }
        }

        public static BaseDiagramItemIcon HL7System
        {
            get
            {
                if (_hl7System == null)
                {
                    _hl7System = new BaseDiagramItemIcon() { Id = "45109A67-E21B-4244-85CF-694F52878636", Name = HL7_SYSTEM };
                }
                return _hl7System;
            }
        }

        public static BaseDiagramItemIcon Hospital
        {
            get
            {
                if (_hospital == null)
                {
                    _hospital = new BaseDiagramItemIcon() { Id = "DA121B97-43D0-4751-9A0A-9766AD87774D", Name = HOSPITAL };
                }
                return _hospital;
            }
        }

        public static BaseDiagramItemIcon Server
        {
            get
            {
                if (_server == null)
                {
                    _server = new BaseDiagramItemIcon() { Id = "2F3BF658-F50B-400b-8C93-45EC9CCE0898", Name = SERVER };
                }
                return _server;
            }
        }

        public static BaseDiagramItemIcon InterfaceEngine
        {
            get
            {
                if (_interfaceEngine == null)
                {
                    _interfaceEngine = new BaseDiagramItemIcon() { Id = "FE8BC748-664F-47ff-ADC7-D7AD6531B200", Name = INTERFACE_ENGINE };
                }
                return _interfaceEngine;
            }
        }
    }
}
