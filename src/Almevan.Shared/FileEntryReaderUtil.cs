/*
 * Reads a FileEntry element: FileEntryReaderUtil hands the reader to FileEntryReader_v3_7, which
 * copies UseLibrary and FileName. It then consumes the whole element, skipping every child, so the
 * reader ends past the entry.
 */
using System;
using System.Linq;
using System.Xml;
using Almevan.Shared.Entity;

namespace Almevan.Shared
{
    public class FileEntryReaderUtil
    {
        public const string XML_ATTRIBUTE_VERSION = "Version";

        public static FileEntry ReadFileEntry(XmlReader reader)
        {
            return GetReader(reader).ReadFileEntry(reader);
        }

        private static IFileEntryReader GetReader(XmlReader reader)
        {
            var version = reader[XML_ATTRIBUTE_VERSION];

            return new FileEntryReader_v3_7();
        }
    }

    public class FileEntryReader_v3_7 : IFileEntryReader
    {
        public const string XML_ATTRIBUTE_VERSION = "Version";
        public const string XML_ATTRIBUTE_USE_LIBRARY = "UseLibrary";
        public const string XML_ATTRIBUTE_FILE_NAME = "FileName";

        public FileEntry ReadFileEntry(XmlReader reader)
        {
            var fileEntry = new FileEntry();

            // If no element follows, an empty FileEntry is returned and the reader does not
            // advance past content.
            if (reader.MoveToContent() == XmlNodeType.Element)
            {
                // Captured first because ReadStartElement moves the reader off the element.
                bool isEmptyElement = reader.IsEmptyElement;

                fileEntry.UseLibrary = Util.FormatUtil.TryParseBool(reader[XML_ATTRIBUTE_USE_LIBRARY]);
                fileEntry.FileName = reader[XML_ATTRIBUTE_FILE_NAME];

                // For a self-closing element this consumes the entire entry, so no end tag is
                // read.
                reader.ReadStartElement();

                if (!isEmptyElement)
                {
                    // Skip passes over each child's whole subtree until the end tag is reached.
                    while (reader.MoveToContent() == XmlNodeType.Element)
                    {
                        reader.Skip();
                    }

                    reader.ReadEndElement();
                }
            }

            return fileEntry;
        }
    }
}
