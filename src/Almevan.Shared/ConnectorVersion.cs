/*
 * Describes a connector assembly by name, display name, file name and version. It is serialized as
 * four attributes of one XML element, and any child elements are ignored on read. AssemblyName
 * derives the assembly name from FileName, shortening names under the Almevan.Connectors prefix to
 * their first three dot-separated parts.
 */
using System;
using System.Linq;
using System.IO;
using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;

namespace Almevan.Shared
{
    public class ConnectorVersion : IXmlSerializable
    {
        public const string XML_ATTRIBUTE_NAME = "Name";
        public const string XML_ATTRIBUTE_DISPLAY_NAME = "DisplayName";
        public const string XML_ATTRIBUTE_FILE_NAME = "FileName";
        public const string XML_ATTRIBUTE_VERSION = "Version";

        public ConnectorVersion() { }
        /// <summary>
        /// Appends ".dll", so "Almevan.Connectors.Sql" gives the file name
        /// "Almevan.Connectors.Sql.dll".
        /// </summary>
        public ConnectorVersion(string assemblyName)
        {
            FileName = string.Format("{0}.dll", assemblyName);
        }
        public ConnectorVersion(string name, string displayName, string fileName, string version)
        {
            Name = name;
            DisplayName = displayName;
            FileName = fileName;
            Version = version;
        }

        public string Name { get; set; }
        public string DisplayName { get; set; }
        public string FileName { get; set; }
        public string Version { get; set; }

        public string AssemblyName
        {
            get
            {
                // A null or empty FileName and any exception, such as FileInfo rejecting the path,
                // both yield an empty string.
                if (!string.IsNullOrEmpty(FileName))
                {
                    try
                    {
                        FileInfo fileInfo = new FileInfo(FileName);
                        // FileInfo.Name drops any directory part and Replace then removes the
                        // extension text, so "lib/Almevan.Connectors.Sql.Extra.dll" yields
                        // "Almevan.Connectors.Sql.Extra".
                        string name = fileInfo.Name.Replace(fileInfo.Extension, string.Empty);
                        // The prefix holds two dots, so the split always yields at least three
                        // parts; "Almevan.Connectors.Sql.Extra" returns "Almevan.Connectors.Sql".
                        if (name.StartsWith("Almevan.Connectors."))
                        {
                            var nameSplits = name.Split('.');
                            return $"{nameSplits[0]}.{nameSplits[1]}.{nameSplits[2]}";
                        }
                        return name;
                    }
                    catch { }
                }
                return string.Empty;
            }
        }

        public XmlSchema GetSchema()
        {
            return null;
        }
        public void ReadXml(XmlReader reader)
        {
            if (reader.MoveToContent() == XmlNodeType.Element)
            {
                bool isEmptyElement = reader.IsEmptyElement;

                Name = reader[XML_ATTRIBUTE_NAME];
                DisplayName = reader[XML_ATTRIBUTE_DISPLAY_NAME];
                FileName = reader[XML_ATTRIBUTE_FILE_NAME];
                Version = reader[XML_ATTRIBUTE_VERSION];

                // ReadStartElement moves past the start tag; an empty element has no end tag, so
                // ReadEndElement runs only for a non-empty one.
                reader.ReadStartElement();
                if (!isEmptyElement)
                {
                    while (reader.MoveToContent() == XmlNodeType.Element)
                    {
                        // Children carry nothing this type reads, so each one is skipped whole
                        // until the end tag is reached.
                        reader.Skip();
                    }
                    reader.ReadEndElement();
                }
            }
        }
        /// <summary>
        /// Writes attributes only, so the caller opens the element before this call and closes it
        /// afterwards.
        /// </summary>
        public void WriteXml(XmlWriter writer)
        {
            writer.WriteAttributeString(XML_ATTRIBUTE_NAME, Name);
            writer.WriteAttributeString(XML_ATTRIBUTE_DISPLAY_NAME, DisplayName);
            writer.WriteAttributeString(XML_ATTRIBUTE_FILE_NAME, FileName);
            writer.WriteAttributeString(XML_ATTRIBUTE_VERSION, Version);
        }
    }
}
