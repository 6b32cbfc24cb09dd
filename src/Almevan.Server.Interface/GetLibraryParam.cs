using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml;
using Almevan.Shared;
using System.Xml.Schema;
using System.Xml.Serialization;
using Almevan.Shared.Util;

namespace Almevan.Server.Interface
{
    /// <summary>
    /// Encapsulates the parameters required for getting a library.
    /// </summary>
    public class GetLibraryParam : CallParam, IXmlSerializable
    {
        #region XML Attributes
        public const string XML_ATTRIBUTE_PATH = "Path";
        public const string XML_ATTRIBUTE_USE_CACHE = "UserCache";
        #endregion

        #region XML Elements
        public const string XML_ELEMENT_PATH = "Path";
        public const string XML_ELEMENT_USE_CACHE = "UseCache";
        public const string XML_ELEMENT_DOCUMENT_IDS = "DocumentIds";
        public const string XML_ELEMENT_DOCUMENT_ID = "DocumentId";
        #endregion

        /// <summary>
        /// The path of the library.
        /// </summary>
        public string Path { get; set; }
        public bool UseCache { get; set; }
        public List<string> DocumentIds { get; set; }

        /// <summary>
        /// Creates and initializes a new <see cref="GetLibraryParam"/>.
        /// </summary>
        public GetLibraryParam()
        {
        }

        /// <summary>
        /// Creates and initializes a new <see cref="GetLibraryParam"/> with the given value.
        /// </summary>
        public GetLibraryParam(CallContext context, string path)
            : base(context)
        {
            Path = path;
        }

        /// <summary>
        /// Creates and initializes a new <see cref="GetLibraryParam"/> with the given value.
        /// </summary>
        public GetLibraryParam(CallContext context, string path, bool useCache, List<string> documentIds)
            : this(context, path)
        {
            UseCache = useCache;
            DocumentIds = documentIds;
        }

        /// <summary>
        /// Gets the name of the call.
        /// </summary>
        /// <returns>The name of the call.</returns>
        public override string GetName()
        {
            return "GetLibrary";
        }

        /// <summary>
        /// The string representation of this call's parameter.
        /// </summary>
        /// <returns>The string representation of this call's parameter</returns>
        public override String GetParameters()
        {
            return String.Format("Path={0};UseCache={1};DocumentIds=[{2}]", Path, UseCache, DocumentIds != null ? string.Join(",", DocumentIds.ToArray()) : string.Empty); ;
        }

        /// <summary>
        /// Gets the library path that the current call is working on.
        /// </summary>
        /// <returns>The path of the library that the call is working on.</returns>
        public override string GetLibraryPath()
        {
            return Path;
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
                UseCache = FormatUtil.TryParseBool(reader[XML_ATTRIBUTE_USE_CACHE]);
                reader.ReadStartElement();
                if (!isEmpty)
                {
                    base.ReadXml(reader);
                    while (reader.MoveToContent() == XmlNodeType.Element)
                    {
                        if (reader.LocalName == XML_ELEMENT_PATH) Path = reader.ReadElementString();
                        else if (reader.LocalName == XML_ELEMENT_USE_CACHE) UseCache = FormatUtil.TryParseBool(reader.ReadElementString());
                        else if (reader.LocalName == XML_ELEMENT_DOCUMENT_IDS) ReadDocumentIds(reader);
                        else if (reader.LocalName == XML_ELEMENT_DOCUMENT_ID)
                        {
                            if (DocumentIds == null) DocumentIds = new List<string>();
                            DocumentIds.Add(reader.ReadElementString());
                        }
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
            writer.WriteAttributeString(XML_ATTRIBUTE_USE_CACHE, UseCache.ToString());
            base.WriteXml(writer);

            if (DocumentIds != null)
            {
                foreach (string documentId in DocumentIds)
                {
                    writer.WriteElementString(XML_ELEMENT_DOCUMENT_ID, documentId);
                }
            }
        }

        private void ReadDocumentIds(XmlReader reader)
        {
            bool isEmpty = reader.IsEmptyElement;
            reader.ReadStartElement();
            if (!isEmpty)
            {
                while (reader.MoveToContent() == XmlNodeType.Element)
                {
                    if (DocumentIds == null) DocumentIds = new List<string>();
                    DocumentIds.Add(reader.ReadElementString());
                }
                reader.ReadEndElement();
            }
        }
        #endregion
    }
}
