/*
 * Reads field creator configuration from XML, choosing the parser by the Version attribute of the
 * element it is given. Each static FieldCreatorConfigurationReaderUtil method calls GetReader and
 * delegates to the chosen IFieldCreatorConfigurationReader, returning null when none is chosen.
 * Version 3.8 is the only one recognized. Any other value raises UnknownVersionReading, and unless
 * a handler cancels it the 3.8 parser is used anyway. The 3.8 parser reads SkipFirstLine from the
 * root and fills AttributeIndexes and DefaultValues from child elements of those names, ignoring
 * all other content.
 */
using System;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Xml;
using Almevan.Shared.HL7.Specification;
using Almevan.Shared.Util;

namespace Almevan.Shared.HL7
{
    public class FieldCreatorConfigurationReaderUtil
    {
        /// <summary>
        /// Raised once for each Util call whose Version attribute is missing or not 3.8. A handler
        /// sets Cancel to make that call return null instead of falling back to the 3.8 parser.
        /// </summary>
        public static event EventHandler<CancelEventArgs> UnknownVersionReading;
        protected static bool OnUnknownVersionReading()
        {
            var e = new CancelEventArgs();

            // The sender is the type itself, since the method is static. With no subscribers,
            // Cancel stays false and the fallback goes ahead.
            UnknownVersionReading?.Invoke(typeof(FieldCreatorConfigurationReaderUtil), e);

            return !e.Cancel;
        }
        private static IFieldCreatorConfigurationReader GetReader(XmlReader reader)
        {
            // Version is read from whatever node the reader is on now, before any MoveToContent.
            // The caller must therefore have it positioned on the element carrying the attribute,
            // or the lookup gives null, which counts as unknown. A null reader gives an empty
            // string, which is also unknown.
            var version = (reader != null) ? reader["Version"] : string.Empty;
            switch (version)
            {
                case "3.8":
                    return new FieldCreatorConfigurationReader_v3_8();

                default:
                    if (OnUnknownVersionReading())
                        return new FieldCreatorConfigurationReader_v3_8();
                    break;
            }

            // Reached only when a handler cancelled the unknown-version event.
            return null;
        }

        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0")]
        public static FieldCreatorConfiguration ReadFieldCreatorConfiguration(XmlReader reader)
        {
            IFieldCreatorConfigurationReader readerObject = GetReader(reader);

            if (readerObject != null)
            {
                return readerObject.ReadFieldCreatorConfiguration(reader);
            }

            return null;
        }

        /// <summary>
        /// The parser is chosen from the Version attribute of the element passed in here, not from
        /// any enclosing root.
        /// </summary>
        public static FieldCreatorConfiguration.AttributeIndexesConfiguration ReadAttributeIndexesConfiguration(XmlReader reader)
        {
            IFieldCreatorConfigurationReader readerObject = GetReader(reader);

            if (readerObject != null)
            {
                return readerObject.ReadAttributeIndexesConfiguration(reader);
            }

            return null;
        }

        public static FieldCreatorConfiguration.DefaultValuesConfiguration ReadDefaultValuesConfiguration(XmlReader reader)
        {
            IFieldCreatorConfigurationReader readerObject = GetReader(reader);

            if (readerObject != null)
            {
                return readerObject.ReadDefaultValuesConfiguration(reader);
            }

            return null;
        }
    }

    #region FieldCreatorConfigurationReader_v3_8

    /// <summary>
    /// Parser for the 3.8 format. Its nested reads call its own instance methods directly, so child
    /// elements are not checked for a Version attribute again.
    /// </summary>
    public class FieldCreatorConfigurationReader_v3_8 : IFieldCreatorConfigurationReader
    {
        #region variables prives de classe

        private const string XML_ATTRIBUTE_SKIP_FIRST_LINE      = "SkipFirstLine";
                            
        private const string XML_ATTRIBUTE_POSITION             = "Position";
        private const string XML_ATTRIBUTE_LENGTH               = "Length";
        private const string XML_ATTRIBUTE_DATA_TYPE            = "DataType";
        private const string XML_ATTRIBUTE_USAGE                = "Usage";
        private const string XML_ATTRIBUTE_MAX                  = "Max";
        private const string XML_ATTRIBUTE_TABLE_ID             = "TableId";
        private const string XML_ATTRIBUTE_NAME                 = "Name";
        private const string XML_ATTRIBUTE_DESCRIPTION          = "Description";

        private const string XML_ELEMENT_ATTRIBUTE_INDEXES      = "AttributeIndexes";
        private const string XML_ELEMENT_DEFAULT_VALUES         = "DefaultValues";

        #endregion variables prives de classe

        public FieldCreatorConfiguration ReadFieldCreatorConfiguration(XmlReader reader)
        {
            var fieldCreatorConfiguration = new FieldCreatorConfiguration();

            if (reader.MoveToContent() == XmlNodeType.Element)
            {
                var wasEmpty = reader.IsEmptyElement;

                // Read before ReadStartElement, which moves the reader off the root and out of
                // reach of its attributes.
                fieldCreatorConfiguration.SkipFirstLine = FormatUtil.TryParseBool(reader[XML_ATTRIBUTE_SKIP_FIRST_LINE]);

                reader.ReadStartElement();

                if (!wasEmpty)
                {
                    // A repeated AttributeIndexes or DefaultValues element replaces the earlier
                    // result. When one is absent, that property keeps whatever a new
                    // FieldCreatorConfiguration gives it.
                    while (reader.MoveToContent() == XmlNodeType.Element)
                    {
                        if (reader.LocalName == XML_ELEMENT_ATTRIBUTE_INDEXES)
                        {
                            fieldCreatorConfiguration.AttributeIndexes = ReadAttributeIndexesConfiguration(reader);
                        }
                        else if (reader.LocalName == XML_ELEMENT_DEFAULT_VALUES)
                        {
                            fieldCreatorConfiguration.DefaultValues = ReadDefaultValuesConfiguration(reader);
                        }
                        else
                        {
                            reader.Skip();
                        }
                    }

                    reader.ReadEndElement();
                }
            }

            return fieldCreatorConfiguration;
        }

        /// <summary>
        /// Each attribute here holds a number, and -1 is passed as the fallback for every one.
        /// Child elements carry nothing and are skipped.
        /// </summary>
        public FieldCreatorConfiguration.AttributeIndexesConfiguration ReadAttributeIndexesConfiguration(XmlReader reader)
        {
            var attributeIndexes = new FieldCreatorConfiguration.AttributeIndexesConfiguration();

            if (reader.MoveToContent() == XmlNodeType.Element)
            {
                var wasEmpty = reader.IsEmptyElement;

                attributeIndexes.Position = FormatUtil.TryParseInt(reader[XML_ATTRIBUTE_POSITION], -1);
                attributeIndexes.Length = FormatUtil.TryParseInt(reader[XML_ATTRIBUTE_LENGTH], -1);
                attributeIndexes.DataType = FormatUtil.TryParseInt(reader[XML_ATTRIBUTE_DATA_TYPE], -1);
                attributeIndexes.Usage = FormatUtil.TryParseInt(reader[XML_ATTRIBUTE_USAGE], -1);
                attributeIndexes.Max = FormatUtil.TryParseInt(reader[XML_ATTRIBUTE_MAX], -1);
                attributeIndexes.TableId = FormatUtil.TryParseInt(reader[XML_ATTRIBUTE_TABLE_ID], -1);
                attributeIndexes.Name = FormatUtil.TryParseInt(reader[XML_ATTRIBUTE_NAME], -1);
                attributeIndexes.Description = FormatUtil.TryParseInt(reader[XML_ATTRIBUTE_DESCRIPTION], -1);

                reader.ReadStartElement();

                if (!wasEmpty)
                {
                    while (reader.MoveToContent() == XmlNodeType.Element)
                    {
                        reader.Skip();
                    }

                    reader.ReadEndElement();
                }
            }

            return attributeIndexes;
        }

        public FieldCreatorConfiguration.DefaultValuesConfiguration ReadDefaultValuesConfiguration(XmlReader reader)
        {
            var defaultValues = new FieldCreatorConfiguration.DefaultValuesConfiguration();

            if (reader.MoveToContent() == XmlNodeType.Element)
            {
                var wasEmpty = reader.IsEmptyElement;

                defaultValues.Position = reader[XML_ATTRIBUTE_POSITION];
                // Length is parsed with fallback 1, and Usage is parsed as a UsageType with
                // fallback O. The other values here are kept as raw strings, which are null when
                // the attribute is missing.
                defaultValues.Length = FormatUtil.TryParseInt(reader[XML_ATTRIBUTE_LENGTH], 1);
                defaultValues.DataType = reader[XML_ATTRIBUTE_DATA_TYPE];
                defaultValues.Usage = EnumUtil.TryParse(reader[XML_ATTRIBUTE_USAGE], UsageType.O);
                defaultValues.Max = reader[XML_ATTRIBUTE_MAX];
                defaultValues.TableId = reader[XML_ATTRIBUTE_TABLE_ID];
                defaultValues.Name = reader[XML_ATTRIBUTE_NAME];
                defaultValues.Description = reader[XML_ATTRIBUTE_DESCRIPTION];

                reader.ReadStartElement();

                if (!wasEmpty)
                {
                    while (reader.MoveToContent() == XmlNodeType.Element)
                    {
                        // Any child content is skipped; only the attributes count.
                        reader.Skip();
                    }

                    reader.ReadEndElement();
                }
            }

            return defaultValues;
        }
    }

    #endregion
}
