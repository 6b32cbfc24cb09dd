using System;
using System.Linq;
using System.Xml;
using Almevan.Shared;
using System.Xml.Schema;
using System.Xml.Serialization;
using Almevan.Shared.Util;

namespace Almevan.Server.Interface
{
    /// <summary>
    /// Encapsulates the parameters required for the renaming of a library folder.
    /// </summary>
    public class RenameFolderParam : CallParam, IXmlSerializable
    {
        #region XML Attributes
        public const string XML_ATTRIBUTE_PATH = "Path";
        public const string XML_ATTRIBUTE_PATH_TO_TRANSFER_PERMISSIONS = "PathToTransferPermissions";
        #endregion

        #region XML Elements
        public const string XML_ELEMENT_PATH = "Path";
        public const string XML_ELEMENT_PATH_TO_TRANSFER_PERMISSIONS = "PathToTransferPermissions";
        #endregion

        /// <summary>
        /// The path of the new library folder.
        /// </summary>
        public string Path { get; set; }
        /// <summary>
        /// The path of the old library folder: The one from which we want to transfer permissions to the new folder.
        /// </summary>
        public string PathToTransferPermissions { get; set; }

        /// <summary>
        /// Creates and initializes a new <see cref="RenameFolderParam"/>.
        /// </summary>
        public RenameFolderParam()
        {
        }

        /// <summary>
        /// Creates and initializes a new <see cref="RenameFolderParam"/> with the given value.
        /// </summary>
        public RenameFolderParam(CallContext context, string path, string pathToTransferPermissions)
            : base(context)
        {
            Path = path;
            PathToTransferPermissions = pathToTransferPermissions;
        }

        /// <summary>
        /// Gets the name of the call.
        /// </summary>
        /// <returns>The name of the call.</returns>
        public override string GetName()
        {
            return "RenameFolder";
        }

        /// <summary>
        /// The string representation of this call's parameter.
        /// </summary>
        /// <returns>The string representation of this call's parameter</returns>
        public override String GetParameters()
        {
            return String.Format("Path={0};PathToTransferPermissions={1}", Path, PathToTransferPermissions); ;
        }

        #region IXmlSerializable Members
        public override XmlSchema GetSchema()
        {
            return null;
        }

        public override void ReadXml(XmlReader reader)
        {
            reader.MoveToContent();
            if (reader.NodeType == XmlNodeType.Element)
            {
                bool isEmpty = reader.IsEmptyElement;
                Path = reader[XML_ATTRIBUTE_PATH];
                PathToTransferPermissions = reader[XML_ATTRIBUTE_PATH_TO_TRANSFER_PERMISSIONS];
                reader.ReadStartElement();
                if (!isEmpty)
                {
                    base.ReadXml(reader);
                    while (reader.MoveToContent() == XmlNodeType.Element)
                    {
                        if (reader.LocalName == XML_ELEMENT_PATH) Path = reader.ReadElementString();
                        else if (reader.LocalName == XML_ELEMENT_PATH_TO_TRANSFER_PERMISSIONS) PathToTransferPermissions = reader.ReadElementString();
                        // unknown element
                        else reader.Skip();
                    }
                    reader.ReadEndElement();
                }
            }
        }

        public override void WriteXml(XmlWriter writer)
        {
            writer.WriteAttributeString(XML_ATTRIBUTE_PATH, Path);
            writer.WriteAttributeString(XML_ATTRIBUTE_PATH_TO_TRANSFER_PERMISSIONS, PathToTransferPermissions);
            base.WriteXml(writer);
        }
        #endregion
    }
}
