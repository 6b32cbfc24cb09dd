/*
 * Reads generator definitions and their parts from XML. It picks a versioned reader from the
 * Version attribute on the XmlReader's current node and passes the read to it. Each public method
 * makes that choice again, so the XmlReader must sit on a node that carries the attribute whenever
 * any of them is called. A new reader instance is created per call, so calls share no state.
 */
using System.Xml;
using Almevan.Shared.Entity;

namespace Almevan.Shared.Util
{
    /// <summary>
    /// Notice: The version of the reader corresponds to the first one where a little but significant change was made. The next intermediate minor versions can use the pre-existing reader.
    /// </summary>
    public class GeneratorReaderUtil
    {
        /// <summary>
        /// Read from the current node only, so the attribute on a parent or child element has no
        /// effect on the choice.
        /// </summary>
        public const string XML_ATTRIBUTE_VERSION = "Version";

        public static Generator ReadGenerator(XmlReader reader)
        {
            // The choice needs the attribute on the node the reader is on, so call this before
            // advancing the reader.
            return GetReader(reader).ReadGenerator(reader);
        }

        public static GeneratorPreprocessor ReadGeneratorPreprocessor(XmlReader reader)
        {
            return GetReader(reader).ReadGeneratorPreprocessor(reader);
        }

        public static Variable ReadVariable(XmlReader reader)
        {
            return GetReader(reader).ReadVariable(reader);
        }

        public static VariableFilterPattern ReadVariableFilterPattern(XmlReader reader)
        {
            return GetReader(reader).ReadVariableFilterPattern(reader);
        }

        public static VariableFilterPatternEntry ReadVariableFilterPatternEntry(XmlReader reader)
        {
            return GetReader(reader).ReadVariableFilterPatternEntry(reader);
        }

        public static CustomDateTimeFormat ReadCustomDateTimeFormat(XmlReader reader)
        {
            return GetReader(reader).ReadCustomDateTimeFormat(reader);
        }

        public static CustomDateTimeFormatEntry ReadCustomDateTimeFormatEntry(XmlReader reader)
        {
            return GetReader(reader).ReadCustomDateTimeFormatEntry(reader);
        }

        private static IGeneratorReader GetReader(XmlReader reader)
        {
            // Matching is by exact string, not by number; e.g. "2.40" matches no case. A missing
            // attribute gives null, which also falls to the default case.
            switch (reader[XML_ATTRIBUTE_VERSION])
            {
                // Several versions share one reader; e.g. "1.16" is read by the 1.13 reader, while
                // "1.18" gets its own.
                case "1.13":
                case "1.14":
                case "1.15":
                case "1.16":
                case "1.17":
                    return new GeneratorReader_v1_13();
                case "1.18":
                    return new GeneratorReader_v1_18();
                case "1.19":
                case "1.20":
                case "1.21":
                case "1.22":
                case "1.23":
                case "1.24":
                case "1.25":
                case "1.26":
                case "1.27":
                    return new GeneratorReader_v1_19();
                // Case order has no effect here; "1.28", "1.29" and "2.0" through "2.3" all use
                // the 1.28 reader.
                case "1.28":
                case "2.0":
                case "1.29":
                case "2.1":
                case "2.2":
                case "2.3":
                    return new GeneratorReader_v1_28();
                case "2.4":
                    return new GeneratorReader_v2_4();
                case "2.5":
                    return new GeneratorReader_v2_5();
                case "2.6":
                    return new GeneratorReader_v2_6();
                case "2.9":
                    return new GeneratorReader_v2_9();
                case "3.0":
                    return new GeneratorReader_v3_0();
                case "3.1":
                    return new GeneratorReader_v3_1();
                case "3.2":
                    return new GeneratorReader_v3_2();
                case "3.3":
                    return new GeneratorReader_v3_3();
                case "3.4":
                    return new GeneratorReader_v3_4();
                case "3.5":
                    return new GeneratorReader_v3_5();
                case "3.6":
                    return new GeneratorReader_v3_6();
                case "4.0":
                    return new GeneratorReader_v4_0();
                case "4.1":
                    return new GeneratorReader_v4_1();
                case "4.2":
                // Any unlisted version, such as "2.7", "2.8" or one newer than 4.2, is read with
                // the 4.2 reader.
                default:
                    return new GeneratorReader_v4_2();
            }
        }
    }
}
