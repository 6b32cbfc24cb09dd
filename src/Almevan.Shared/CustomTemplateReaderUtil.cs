/*
 * Reads template definitions and filled-in control values from XML by choosing a version-specific
 * reader and handing the same XmlReader on to it. Every public method looks up the Version
 * attribute on the node the reader currently sits on, builds a new reader object for that version,
 * and calls the matching method on it. Nothing is cached or shared between calls. The reader
 * should already be on the element that carries Version; before that the attribute reads as empty
 * and the 3.4 reader is chosen.
 */
using System;
using System.Xml;

namespace Almevan.Shared
{
    public class CustomTemplateReaderUtil
    {
        public const string XML_ATTRIBUTE_VERSION = "Version";

        public static CustomTemplate ReadCustomTemplate(XmlReader reader)
        {
            return GetReader(reader).ReadCustomTemplate(reader);
        }

        public static CustomControl ReadCustomControl(XmlReader reader)
        {
            return GetReader(reader).ReadCustomControl(reader);
        }

        public static CustomControlGrid ReadCustomControlGrid(XmlReader reader)
        {
            return GetReader(reader).ReadCustomControlGrid(reader);
        }

        public static CustomControlText ReadCustomControlText(XmlReader reader)
        {
            return GetReader(reader).ReadCustomControlText(reader);
        }

        public static CustomControlImage ReadCustomControlImage(XmlReader reader)
        {
            return GetReader(reader).ReadCustomControlImage(reader);
        }

        public static CustomColumn ReadCustomColumn(XmlReader reader)
        {
            return GetReader(reader).ReadCustomColumn(reader);
        }

        public static CustomControlValues ReadCustomControlValues(XmlReader reader)
        {
            return GetReader(reader).ReadCustomControlValues(reader);
        }

        public static CustomControlValueGrid ReadCustomControlValueGrid(XmlReader reader)
        {
            return GetReader(reader).ReadCustomControlValueGrid(reader);
        }

        public static CustomControlValueText ReadCustomControlValueText(XmlReader reader)
        {
            return GetReader(reader).ReadCustomControlValueText(reader);
        }
        
        public static CustomControlValueImage ReadCustomControlValueImage(XmlReader reader)
        {
            return GetReader(reader).ReadCustomControlValueImage(reader);
        }

        private static ICustomTemplateReader GetReader(XmlReader reader)
        {
            // A missing or empty Version attribute counts as "3.4". Any value other than "3.4"
            // falls through to the 3.5 reader, so "3.5", "4.0" or "abc" all pick
            // CustomTemplateReader_v3_5.
            string version = String.IsNullOrEmpty(reader[XML_ATTRIBUTE_VERSION]) ? "3.4" : reader[XML_ATTRIBUTE_VERSION];

            switch (version)
            {
                case "3.4":
                    return new CustomTemplateReader_v3_4();

                case "3.5":
                default:
                    return new CustomTemplateReader_v3_5();
            }
        }
    }
}
