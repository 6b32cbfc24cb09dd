/*
 * Turns an XML generator definition into a Generator entity and its list of typed Variable
 * objects, reading forward through a single XmlReader. ReadGenerator reads the generator's
 * attributes and hands each Variable child to ReadVariable. ReadVariable picks a VariableType from
 * the GeneratorType attribute and builds a matching default instance. Two switches then send that
 * instance to a per-type attribute reader and a per-type child-element reader. The order is fixed
 * by the reader: every attribute has to be read while the reader still sits on the start tag,
 * before ReadStartElement moves past it. SequenceValue children are decoded into boxed primitives
 * by ReadObject.
 */
namespace Almevan.Shared
{
    using Almevan.Shared.Util;
    using System;
    using System.Xml;
    using Almevan.Shared.Entity;

    /// <summary>
    /// Holds no state of its own, so every method works only on the XmlReader it is given and on
    /// the entity it fills in. Each Read method leaves the reader just past the element it
    /// consumed, which lets a parent loop continue with the next sibling.
    /// </summary>
    public class GeneratorReader_v3_1 : IGeneratorReader
    {
        #region CONSTANTS

        #region XML

        /// <summary>
        /// Attribute names are compared exactly as written, so they are case-sensitive. An
        /// attribute that is absent reads as null through the reader's indexer, and that null is
        /// then passed on to the parse helpers or stored as is.
        /// </summary>
        public const string XML_ATTRIBUTE_ID = "Id";
        public const string XML_ATTRIBUTE_NAME = "Name";
        public const string XML_ATTRIBUTE_INSTANTIATED_OBJECT_TYPE = "InstantiatedObjectType";
        public const string XML_ATTRIBUTE_GENERATOR_TYPE = "GeneratorType";
        public const string XML_ATTRIBUTE_VALUE_CONTENT = "ValueContent";
        public const string XML_ATTRIBUTE_LIMITATION_MIN = "LimitationMin";
        public const string XML_ATTRIBUTE_LIMITATION_MAX = "LimitationMax";
        public const string XML_ATTRIBUTE_DECIMAL_PRECISION = "DecimalPrecision";
        public const string XML_ATTRIBUTE_ALLOW_NULL = "AllowNull";
        public const string XML_ATTRIBUTE_REFERENCE = "Reference";
        public const string XML_ATTRIBUTE_REFERENCE_VARIABLE = "ReferenceVariable";
        public const string XML_ATTRIBUTE_IS_SEQUENCE = "IsSequence";
        public const string XML_ATTRIBUTE_INCREMENT_SEQUENCE_VALUE = "IncrementSequenceValue";
        public const string XML_ATTRIBUTE_INCREMENT_SEQUENCE_DATE_MODIFIER = "IncrementSequenceDateModifier";
        public const string XML_ATTRIBUTE_IS_SEQUENCE_RECYCLING = "IsSequenceRecycling";
        public const string XML_ATTRIBUTE_TABLE_ID = "TableId";
        public const string XML_ATTRIBUTE_DATE_MODIFIER = "DateModifier";
        public const string XML_ATTRIBUTE_DATE_REFERENCE_BASE = "DateReferenceBase";
        public const string XML_ATTRIBUTE_DATE_INPUT_FORMAT = "DateInputFormat";
        public const string XML_ATTRIBUTE_DATE_OUTPUT_FORMAT = "DateOutputFormat";
        public const string XML_ATTRIBUTE_DATABASE_CONNECTION_NAME = "DatabaseConnectionName";
        public const string XML_ATTRIBUTE_SQL_QUERY = "SQLQuery";
        public const string XML_ATTRIBUTE_FILE_PATH = "FilePath";
        public const string XML_ATTRIBUTE_LIBRARY_FILE_PATH = "LibraryFilePath";
        public const string XML_ATTRIBUTE_WORKSHEET_NAME = "WorksheetName";
        public const string XML_ATTRIBUTE_COLUMN_ID = "ColumnId";
        public const string XML_ATTRIBUTE_COLUMN_DELIMITER = "ColumnDelimiter";
        public const string XML_ATTRIBUTE_ENCRYPTION_KEY = "EncryptionKey";
        public const string XML_ATTRIBUTE_SEGMENT = "Segment";
        public const string XML_ATTRIBUTE_FIELD = "Field";
        public const string XML_ATTRIBUTE_COMPONENT = "Component";
        public const string XML_ATTRIBUTE_SUB_COMPONENT = "SubComponent";
        public const string XML_ATTRIBUTE_FORMAT = "Format";
        /// <summary>
        /// Child element names checked against reader.LocalName, so any namespace prefix on the
        /// element is ignored.
        /// </summary>
        public const string XML_ELEMENT_VARIABLE = "Variable";
        public const string XML_ELEMENT_SEQUENCE_VALUE = "SequenceValue";
        /// <summary>
        /// These child names of a SequenceValue element choose the CLR type that ReadObject
        /// returns.
        /// </summary>
        public const string XML_ELEMENT_STRING = "string";
        public const string XML_ELEMENT_CHAR = "char";
        public const string XML_ELEMENT_BOOL = "bool";
        public const string XML_ELEMENT_INT = "int";
        public const string XML_ELEMENT_LONG = "long";
        public const string XML_ELEMENT_DOUBLE = "double";
        public const string XML_ELEMENT_DATE_TIME = "DateTime";
        /// <summary>
        /// This is compared against the InstantiatedObjectType attribute value, not against an
        /// element name.
        /// </summary>
        public const string XML_ELEMENT_DICTIONARY_TABLE = "DictionaryTable";

        #endregion

        #endregion

        #region METHODS

        /// <summary>
        /// Reads one generator element and its Variable children. If the reader is not on an
        /// element once MoveToContent has run, nothing more is consumed and a Generator with
        /// constructor defaults comes back.
        /// </summary>
        public Generator ReadGenerator(XmlReader reader)
        {
            var generator = new Generator();
            // MoveToContent skips whitespace, comments and processing instructions, so the check
            // below looks at the first real node.
            if (reader.MoveToContent() == XmlNodeType.Element)
            {
                // The flag must be captured here, because after ReadStartElement the reader sits
                // on a different node. For a self-closing <Generator/> there is no end tag, and
                // calling ReadEndElement would fail or consume the parent's closing tag.
                var isEmpty = reader.IsEmptyElement;
                generator.Id = reader[XML_ATTRIBUTE_ID];
                generator.Name = reader[XML_ATTRIBUTE_NAME];
                generator.Format = reader[XML_ATTRIBUTE_FORMAT];
                // When this attribute is missing or empty, ValueType keeps whatever value the
                // Generator constructor gave it.
                var instantiatedObjectTypeString = reader[XML_ATTRIBUTE_INSTANTIATED_OBJECT_TYPE];
                if (!string.IsNullOrEmpty(instantiatedObjectTypeString))
                {
                    // DictionaryTable has no enum member of the same name, so it is mapped to
                    // MappingTable by hand before the enum parse is tried.
                    if (instantiatedObjectTypeString == GeneratorReader_v3_1.XML_ELEMENT_DICTIONARY_TABLE)
                    {
                        generator.ValueType = GeneratorValueType.MappingTable;
                    }
                    else
                    {
                        // Any other value goes through EnumUtil.TryParse with
                        // GeneratorValueType.String given as the fallback argument. For example,
                        // InstantiatedObjectType="Numeric" would be parsed as that name, and an
                        // unrecognised word would get the fallback.
                        generator.ValueType = EnumUtil.TryParse(reader[XML_ATTRIBUTE_INSTANTIATED_OBJECT_TYPE], GeneratorValueType.String);
                    }
                }

                // All attributes have to be read before this point, because they can no longer be
                // reached once the reader leaves the start tag.
                reader.ReadStartElement();
                if (!isEmpty)
                {
                    // The loop stops at the first node that is not an element, which normally is
                    // the generator's closing tag.
                    while (reader.MoveToContent() == XmlNodeType.Element)
                    {
                        if (reader.LocalName == XML_ELEMENT_VARIABLE)
                        {
                            var variable = ReadVariable(reader);
                            generator.Variables.Add(variable);
                        }
                        else
                        {
                            // Skip consumes the whole subtree of an unrecognised child, so nested
                            // elements are never mistaken for Variable elements of this generator.
                            reader.Skip();
                        }
                    }
                    // This requires the reader to be on the generator's end tag. Text content
                    // placed directly inside the generator element would stop the loop above
                    // without reaching that tag.
                    reader.ReadEndElement();
                }
            }
            // Variables appear in generator.Variables in the order of their elements in the
            // document.
            return generator;
        }

        public GeneratorPreprocessor ReadGeneratorPreprocessor(XmlReader reader)
        {
            return null;
        }

        /// <summary>
        /// Builds one typed variable from a Variable element. The attribute step and the element
        /// step both dispatch on the Type of the instance created here.
        /// </summary>
        public Variable ReadVariable(XmlReader reader)
        {
            // This Static instance is returned only when the reader is not on an element.
            var variable = Variable.GetDefaultInstance(VariableType.Static);
            if (reader.MoveToContent() == XmlNodeType.Element)
            {
                var isEmpty = reader.IsEmptyElement;
                // The GeneratorType value "Decimal" is rewritten to "Numeric" (through nameof), so
                // a Decimal definition becomes a NumericVariable. Every other value, null
                // included, is passed through unchanged.
                var variableTypeString = reader[XML_ATTRIBUTE_GENERATOR_TYPE] == "Decimal" ? nameof(VariableType.Numeric) : reader[XML_ATTRIBUTE_GENERATOR_TYPE];
                // If the type string cannot be parsed, Static is passed as the fallback, so an
                // unknown GeneratorType yields a StaticVariable that only reads ValueContent.
                variable = Variable.GetDefaultInstance(EnumUtil.TryParse(variableTypeString, VariableType.Static));
                variable.Id = reader[XML_ATTRIBUTE_ID];
                // Must run before ReadStartElement, because the per-type readers take values from
                // the current start tag's attributes.
                ReadVariableAttributes(variable, reader);

                // The empty-element flag was captured above for the same reason as in
                // ReadGenerator: ReadEndElement is only valid for a non-empty element.
                reader.ReadStartElement();
                if (!isEmpty)
                {
                    ReadVariableElements(variable, reader);
                    // Unlike ReadGenerator, the end tag is consumed only when the reader is
                    // actually on it, so a non-element node left after the child loop does not
                    // cause a throw here.
                    if (reader.NodeType == XmlNodeType.EndElement)
                    {
                        reader.ReadEndElement();
                    }
                }
            }


            return variable;
        }

        public VariableFilterPattern ReadVariableFilterPattern(XmlReader reader)
        {
            return null;
        }

        public VariableFilterPatternEntry ReadVariableFilterPatternEntry(XmlReader reader)
        {
            return null;
        }

        public CustomDateTimeFormat ReadCustomDateTimeFormat(XmlReader reader)
        {
            return null;
        }

        public CustomDateTimeFormatEntry ReadCustomDateTimeFormatEntry(XmlReader reader)
        {
            return null;
        }

        /// <summary>
        /// Sends the variable to the attribute reader for its Type. Each `as` cast depends on
        /// GetDefaultInstance returning the subclass that matches Type. A mismatch gives null, and
        /// the helper then throws on its first property assignment. A Type not listed here gets no
        /// attributes beyond Id.
        /// </summary>
        private void ReadVariableAttributes(Variable variable, XmlReader reader)
        {
            switch (variable.Type)
            {
                case VariableType.Boolean:
                    ReadVariableAttributes_Boolean(variable as BooleanVariable, reader);
                    break;
                case VariableType.DateTime:
                    ReadVariableAttributes_DateTime(variable as DateTimeVariable, reader);
                    break;
                case VariableType.DecryptValue:
                    ReadVariableAttributes_DecryptValue(variable as DecryptValueVariable, reader);
                    break;
                case VariableType.EncryptValue:
                    ReadVariableAttributes_EncryptValue(variable as EncryptValueVariable, reader);
                    break;
                case VariableType.ExcelFile:
                    ReadVariableAttributes_ExcelFile(variable as ExcelFileVariable, reader);
                    break;
                case VariableType.HL7Field:
                    ReadVariableAttributes_HL7Field(variable as HL7FieldVariable, reader);
                    break;
                case VariableType.KeepOriginal:
                    ReadVariableAttributes_KeepOriginal(variable as KeepOriginalVariable, reader);
                    break;
                case VariableType.LoremIpsum:
                    ReadVariableAttributes_LoremIpsum(variable as LoremIpsumVariable, reader);
                    break;
                case VariableType.Numeric:
                    ReadVariableAttributes_Numeric(variable as NumericVariable, reader);
                    break;
                case VariableType.SQLQuery:
                    ReadVariableAttributes_SQLQuery(variable as SQLQueryVariable, reader);
                    break;
                case VariableType.Static:
                    ReadVariableAttributes_Static(variable as StaticVariable, reader);
                    break;
                case VariableType.String:
                    ReadVariableAttributes_String(variable as StringVariable, reader);
                    break;
                case VariableType.Substring:
                    ReadVariableAttributes_Substring(variable as SubstringVariable, reader);
                    break;
                case VariableType.Table:
                    ReadVariableAttributes_Table(variable as TableVariable, reader);
                    break;
                case VariableType.TextFile:
                    ReadVariableAttributes_TextFile(variable as TextFileVariable, reader);
                    break;
                case VariableType.UnstructuredData:
                    ReadVariableAttributes_UnstructuredData(variable as UnstructuredDataVariable, reader);
                    break;
            }
        }

        /// <summary>
        /// Each case returns rather than breaks, so the skip loop at the end runs only for a Type
        /// with no case below.
        /// </summary>
        private void ReadVariableElements(Variable variable, XmlReader reader)
        {
            switch (variable.Type)
            {
                case VariableType.Boolean:
                    ReadVariableElements_Boolean(variable as BooleanVariable, reader);
                    return;
                case VariableType.DateTime:
                    ReadVariableElements_DateTime(variable as DateTimeVariable, reader);
                    return;
                case VariableType.DecryptValue:
                    ReadVariableElements_DecryptValue(variable as DecryptValueVariable, reader);
                    return;
                case VariableType.EncryptValue:
                    ReadVariableElements_EncryptValue(variable as EncryptValueVariable, reader);
                    return;
                case VariableType.ExcelFile:
                    ReadVariableElements_ExcelFile(variable as ExcelFileVariable, reader);
                    return;
                case VariableType.HL7Field:
                    ReadVariableElements_HL7Field(variable as HL7FieldVariable, reader);
                    return;
                case VariableType.KeepOriginal:
                    ReadVariableElements_KeepOriginal(variable as KeepOriginalVariable, reader);
                    return;
                case VariableType.LoremIpsum:
                    ReadVariableElements_LoremIpsum(variable as LoremIpsumVariable, reader);
                    return;
                case VariableType.Numeric:
                    ReadVariableElements_Numeric(variable as NumericVariable, reader);
                    return;
                case VariableType.SQLQuery:
                    ReadVariableElements_SQLQuery(variable as SQLQueryVariable, reader);
                    return;
                case VariableType.Static:
                    ReadVariableElements_Static(variable as StaticVariable, reader);
                    return;
                case VariableType.String:
                    ReadVariableElements_String(variable as StringVariable, reader);
                    return;
                case VariableType.Substring:
                    ReadVariableElements_Substring(variable as SubstringVariable, reader);
                    return;
                case VariableType.Table:
                    ReadVariableElements_Table(variable as TableVariable, reader);
                    return;
                case VariableType.TextFile:
                    ReadVariableElements_TextFile(variable as TextFileVariable, reader);
                    return;
                case VariableType.UnstructuredData:
                    ReadVariableElements_UnstructuredData(variable as UnstructuredDataVariable, reader);
                    return;
            }
            // For an unlisted type, every child element is consumed, so the caller's end-tag check
            // finds the variable's closing tag.
            while (reader.MoveToContent() == XmlNodeType.Element)
            {
                reader.Skip();
            }
        }

        /// <summary>
        /// Reads the null and sequence flags. Each raw attribute string, null when the attribute is
        /// absent, goes straight to the TryParseBool extension.
        /// </summary>
        private void ReadVariableAttributes_Boolean(BooleanVariable variable, XmlReader reader)
        {
            variable.AllowNull = reader[XML_ATTRIBUTE_ALLOW_NULL].TryParseBool();
            variable.IsSequence = reader[XML_ATTRIBUTE_IS_SEQUENCE].TryParseBool();
            variable.IsSequenceRecycling = reader[XML_ATTRIBUTE_IS_SEQUENCE_RECYCLING].TryParseBool();
        }

        /// <summary>
        /// Only a SequenceValue child is decoded. If several appear, each one overwrites the last,
        /// so the final one wins.
        /// </summary>
        private void ReadVariableElements_Boolean(BooleanVariable variable, XmlReader reader)
        {
            while (reader.MoveToContent() == XmlNodeType.Element)
            {
                if (reader.LocalName == XML_ELEMENT_SEQUENCE_VALUE)
                {
                    variable.SequenceValue = ReadObject(reader);
                }
                else
                {
                    reader.Skip();
                }
            }
        }

        /// <summary>
        /// Reads the most attributes of any variable type: the sequence settings, a numeric min/max
        /// range, two date-interval enums and the date reference settings.
        /// </summary>
        private void ReadVariableAttributes_DateTime(DateTimeVariable variable, XmlReader reader)
        {
            variable.AllowNull = reader[XML_ATTRIBUTE_ALLOW_NULL].TryParseBool();
            variable.IsSequence = reader[XML_ATTRIBUTE_IS_SEQUENCE].TryParseBool();
            variable.IsSequenceRecycling = reader[XML_ATTRIBUTE_IS_SEQUENCE_RECYCLING].TryParseBool();
            variable.IncrementSequenceValue = reader[XML_ATTRIBUTE_INCREMENT_SEQUENCE_VALUE].TryParseDouble();
            // The increment interval is parsed with DateGeneratorInterval.Millisecond as the
            // fallback argument. It is kept apart from IncrementSequenceValue, which is parsed as
            // a double.
            variable.IncrementSequenceDateModifier = EnumUtil.TryParse(reader[XML_ATTRIBUTE_INCREMENT_SEQUENCE_DATE_MODIFIER], DateGeneratorInterval.Millisecond);
            variable.LimitationMin = reader[XML_ATTRIBUTE_LIMITATION_MIN].TryParseDouble();
            variable.LimitationMax = reader[XML_ATTRIBUTE_LIMITATION_MAX].TryParseDouble();
            variable.DateModifier = EnumUtil.TryParse(reader[XML_ATTRIBUTE_DATE_MODIFIER], DateGeneratorInterval.Millisecond);
            // DateModifier also uses Millisecond as its fallback. DateReferenceBase uses Now as
            // its fallback.
            variable.DateReferenceBase = EnumUtil.TryParse(reader[XML_ATTRIBUTE_DATE_REFERENCE_BASE], DateGeneratorReferenceBase.Now);
            // Reference, ReferenceVariable and the two date formats are stored as raw strings, so
            // an absent attribute leaves null.
            variable.Reference = reader[XML_ATTRIBUTE_REFERENCE];
            variable.ReferenceVariable = reader[XML_ATTRIBUTE_REFERENCE_VARIABLE];
            variable.DateInputFormat = reader[XML_ATTRIBUTE_DATE_INPUT_FORMAT];
            variable.DateOutputFormat = reader[XML_ATTRIBUTE_DATE_OUTPUT_FORMAT];
        }

        /// <summary>
        /// Handled the same way as the Boolean element reader: only SequenceValue is decoded, the
        /// last one wins, and other children are skipped.
        /// </summary>
        private void ReadVariableElements_DateTime(DateTimeVariable variable, XmlReader reader)
        {
            while (reader.MoveToContent() == XmlNodeType.Element)
            {
                if (reader.LocalName == XML_ELEMENT_SEQUENCE_VALUE)
                {
                    variable.SequenceValue = ReadObject(reader);
                }
                else
                {
                    reader.Skip();
                }
            }
        }

        /// <summary>
        /// EncryptionKey is copied as the raw attribute string, and no other attribute is read for
        /// this type.
        /// </summary>
        private void ReadVariableAttributes_DecryptValue(DecryptValueVariable variable, XmlReader reader)
        {
            variable.EncryptionKey = reader[XML_ATTRIBUTE_ENCRYPTION_KEY];
        }

        /// <summary>
        /// DecryptValue has no child elements of interest. The loop only drains any children so the
        /// caller can close the Variable element.
        /// </summary>
        private void ReadVariableElements_DecryptValue(DecryptValueVariable variable, XmlReader reader)
        {
            while (reader.MoveToContent() == XmlNodeType.Element)
            {
                reader.Skip();
            }
        }

        /// <summary>
        /// Reads the same single attribute as DecryptValue.
        /// </summary>
        private void ReadVariableAttributes_EncryptValue(EncryptValueVariable variable, XmlReader reader)
        {
            variable.EncryptionKey = reader[XML_ATTRIBUTE_ENCRYPTION_KEY];
        }

        /// <summary>
        /// Drains child elements only, the same as the DecryptValue element reader.
        /// </summary>
        private void ReadVariableElements_EncryptValue(EncryptValueVariable variable, XmlReader reader)
        {
            while (reader.MoveToContent() == XmlNodeType.Element)
            {
                reader.Skip();
            }
        }

        /// <summary>
        /// Reads the common null, sequence and range settings plus the workbook location: file
        /// path, library path, worksheet name and column.
        /// </summary>
        private void ReadVariableAttributes_ExcelFile(ExcelFileVariable variable, XmlReader reader)
        {
            variable.AllowNull = reader[XML_ATTRIBUTE_ALLOW_NULL].TryParseBool();
            variable.IsSequence = reader[XML_ATTRIBUTE_IS_SEQUENCE].TryParseBool();
            variable.IsSequenceRecycling = reader[XML_ATTRIBUTE_IS_SEQUENCE_RECYCLING].TryParseBool();
            variable.LimitationMin = reader[XML_ATTRIBUTE_LIMITATION_MIN].TryParseDouble();
            variable.LimitationMax = reader[XML_ATTRIBUTE_LIMITATION_MAX].TryParseDouble();
            variable.FilePath = reader[XML_ATTRIBUTE_FILE_PATH];
            variable.LibraryFilePath = reader[XML_ATTRIBUTE_LIBRARY_FILE_PATH];
            variable.WorksheetName = reader[XML_ATTRIBUTE_WORKSHEET_NAME];
            // ColumnId uses the TryParseInt overload with no explicit default, unlike the HL7
            // fields below, which pass -1.
            variable.ColumnId = reader[XML_ATTRIBUTE_COLUMN_ID].TryParseInt();
        }

        /// <summary>
        /// Only a SequenceValue child is decoded, and the last one wins.
        /// </summary>
        private void ReadVariableElements_ExcelFile(ExcelFileVariable variable, XmlReader reader)
        {
            while (reader.MoveToContent() == XmlNodeType.Element)
            {
                if (reader.LocalName == XML_ELEMENT_SEQUENCE_VALUE)
                {
                    variable.SequenceValue = ReadObject(reader);
                }
                else
                {
                    reader.Skip();
                }
            }
        }

        /// <summary>
        /// Segment stays a string. Field is parsed with no explicit default, while Component and
        /// SubComponent pass -1, so those two get their own fallback value when they are absent or
        /// cannot be parsed.
        /// </summary>
        private void ReadVariableAttributes_HL7Field(HL7FieldVariable variable, XmlReader reader)
        {
            variable.Segment = reader[XML_ATTRIBUTE_SEGMENT];
            variable.Field = reader[XML_ATTRIBUTE_FIELD].TryParseInt();
            variable.Component = reader[XML_ATTRIBUTE_COMPONENT].TryParseInt(-1);
            variable.SubComponent = reader[XML_ATTRIBUTE_SUB_COMPONENT].TryParseInt(-1);
        }

        /// <summary>
        /// Drains child elements only.
        /// </summary>
        private void ReadVariableElements_HL7Field(HL7FieldVariable variable, XmlReader reader)
        {
            while (reader.MoveToContent() == XmlNodeType.Element)
            {
                reader.Skip();
            }
        }

        /// <summary>
        /// KeepOriginal takes no attributes besides the Id read in ReadVariable.
        /// </summary>
        private void ReadVariableAttributes_KeepOriginal(KeepOriginalVariable variable, XmlReader reader) { }

        /// <summary>
        /// Drains child elements only.
        /// </summary>
        private void ReadVariableElements_KeepOriginal(KeepOriginalVariable variable, XmlReader reader)
        {
            while (reader.MoveToContent() == XmlNodeType.Element)
            {
                reader.Skip();
            }
        }

        /// <summary>
        /// Reads only AllowNull and the min/max range. This type has no sequence settings.
        /// </summary>
        private void ReadVariableAttributes_LoremIpsum(LoremIpsumVariable variable, XmlReader reader)
        {
            variable.AllowNull = reader[XML_ATTRIBUTE_ALLOW_NULL].TryParseBool();
            variable.LimitationMin = reader[XML_ATTRIBUTE_LIMITATION_MIN].TryParseDouble();
            variable.LimitationMax = reader[XML_ATTRIBUTE_LIMITATION_MAX].TryParseDouble();
        }

        /// <summary>
        /// Drains child elements only.
        /// </summary>
        private void ReadVariableElements_LoremIpsum(LoremIpsumVariable variable, XmlReader reader)
        {
            while (reader.MoveToContent() == XmlNodeType.Element)
            {
                reader.Skip();
            }
        }

        /// <summary>
        /// Reads the sequence increment and range as doubles, then the decimal scale as an int.
        /// </summary>
        private void ReadVariableAttributes_Numeric(NumericVariable variable, XmlReader reader)
        {
            variable.AllowNull = reader[XML_ATTRIBUTE_ALLOW_NULL].TryParseBool();
            variable.IsSequence = reader[XML_ATTRIBUTE_IS_SEQUENCE].TryParseBool();
            variable.IsSequenceRecycling = reader[XML_ATTRIBUTE_IS_SEQUENCE_RECYCLING].TryParseBool();
            variable.IncrementSequenceValue = reader[XML_ATTRIBUTE_INCREMENT_SEQUENCE_VALUE].TryParseDouble();
            variable.LimitationMin = reader[XML_ATTRIBUTE_LIMITATION_MIN].TryParseDouble();
            variable.LimitationMax = reader[XML_ATTRIBUTE_LIMITATION_MAX].TryParseDouble();
            // The scale is read from the DecimalPrecision attribute, with 0 passed as the
            // fallback. For example, DecimalPrecision="2" would give DecimalScale 2.
            variable.DecimalScale = reader[XML_ATTRIBUTE_DECIMAL_PRECISION].TryParseInt(0);
        }

        /// <summary>
        /// Only a SequenceValue child is decoded, and the last one wins.
        /// </summary>
        private void ReadVariableElements_Numeric(NumericVariable variable, XmlReader reader)
        {
            while (reader.MoveToContent() == XmlNodeType.Element)
            {
                if (reader.LocalName == XML_ELEMENT_SEQUENCE_VALUE)
                {
                    variable.SequenceValue = ReadObject(reader);
                }
                else
                {
                    reader.Skip();
                }
            }
        }

        /// <summary>
        /// The connection name and the query text are stored as raw attribute strings, so either is
        /// null when the attribute is absent.
        /// </summary>
        private void ReadVariableAttributes_SQLQuery(SQLQueryVariable variable, XmlReader reader)
        {
            variable.AllowNull = reader[XML_ATTRIBUTE_ALLOW_NULL].TryParseBool();
            variable.IsSequence = reader[XML_ATTRIBUTE_IS_SEQUENCE].TryParseBool();
            variable.IsSequenceRecycling = reader[XML_ATTRIBUTE_IS_SEQUENCE_RECYCLING].TryParseBool();
            variable.LimitationMin = reader[XML_ATTRIBUTE_LIMITATION_MIN].TryParseDouble();
            variable.LimitationMax = reader[XML_ATTRIBUTE_LIMITATION_MAX].TryParseDouble();
            variable.DatabaseConnectionName = reader[XML_ATTRIBUTE_DATABASE_CONNECTION_NAME];
            variable.SQLQuery = reader[XML_ATTRIBUTE_SQL_QUERY];
        }

        /// <summary>
        /// Only a SequenceValue child is decoded, and the last one wins.
        /// </summary>
        private void ReadVariableElements_SQLQuery(SQLQueryVariable variable, XmlReader reader)
        {
            while (reader.MoveToContent() == XmlNodeType.Element)
            {
                if (reader.LocalName == XML_ELEMENT_SEQUENCE_VALUE)
                {
                    variable.SequenceValue = ReadObject(reader);
                }
                else
                {
                    reader.Skip();
                }
            }
        }

        /// <summary>
        /// Only ValueContent is read. This is also the path taken by any GeneratorType that falls
        /// back to Static.
        /// </summary>
        private void ReadVariableAttributes_Static(StaticVariable variable, XmlReader reader)
        {
            variable.ValueContent = reader[XML_ATTRIBUTE_VALUE_CONTENT];
        }

        /// <summary>
        /// Drains child elements only.
        /// </summary>
        private void ReadVariableElements_Static(StaticVariable variable, XmlReader reader)
        {
            while (reader.MoveToContent() == XmlNodeType.Element)
            {
                reader.Skip();
            }
        }

        /// <summary>
        /// Reads AllowNull and the min/max range from the XML.
        /// </summary>
        private void ReadVariableAttributes_String(StringVariable variable, XmlReader reader)
        {
            variable.AllowNull = reader[XML_ATTRIBUTE_ALLOW_NULL].TryParseBool();
            variable.LimitationMin = reader[XML_ATTRIBUTE_LIMITATION_MIN].TryParseDouble();
            variable.LimitationMax = reader[XML_ATTRIBUTE_LIMITATION_MAX].TryParseDouble();
            // Set to true for every string variable read here, whatever the XML contains.
            variable.IncludeUppercaseLetter = true;
        }

        /// <summary>
        /// Drains child elements only.
        /// </summary>
        private void ReadVariableElements_String(StringVariable variable, XmlReader reader)
        {
            while (reader.MoveToContent() == XmlNodeType.Element)
            {
                reader.Skip();
            }
        }

        /// <summary>
        /// ReferenceVariable is kept as a raw string next to the range settings.
        /// </summary>
        private void ReadVariableAttributes_Substring(SubstringVariable variable, XmlReader reader)
        {
            variable.AllowNull = reader[XML_ATTRIBUTE_ALLOW_NULL].TryParseBool();
            variable.LimitationMin = reader[XML_ATTRIBUTE_LIMITATION_MIN].TryParseDouble();
            variable.LimitationMax = reader[XML_ATTRIBUTE_LIMITATION_MAX].TryParseDouble();
            variable.ReferenceVariable = reader[XML_ATTRIBUTE_REFERENCE_VARIABLE];
        }

        /// <summary>
        /// Drains child elements only.
        /// </summary>
        private void ReadVariableElements_Substring(SubstringVariable variable, XmlReader reader)
        {
            while (reader.MoveToContent() == XmlNodeType.Element)
            {
                reader.Skip();
            }
        }

        /// <summary>
        /// Unlike the file-based types, LibraryFilePath does not come from an XML attribute here.
        /// It is resolved from application settings.
        /// </summary>
        private void ReadVariableAttributes_Table(TableVariable variable, XmlReader reader)
        {
            variable.AllowNull = reader[XML_ATTRIBUTE_ALLOW_NULL].TryParseBool();
            variable.IsSequence = reader[XML_ATTRIBUTE_IS_SEQUENCE].TryParseBool();
            variable.IsSequenceRecycling = reader[XML_ATTRIBUTE_IS_SEQUENCE_RECYCLING].TryParseBool();
            variable.LimitationMin = reader[XML_ATTRIBUTE_LIMITATION_MIN].TryParseDouble();
            variable.LimitationMax = reader[XML_ATTRIBUTE_LIMITATION_MAX].TryParseDouble();
            // Reaches into the ApplicationContext.Instance singleton, so reading a Table variable
            // depends on the global app settings being loaded. The ReferenceSpecificationId entry
            // is looked up through LibraryUtil.GetLibraryDocument.
            var referenceSpecResult = LibraryUtil.GetLibraryDocument(ApplicationContext.Instance.AppSettings
                                                                                        .GetAppSettingsEntry<string>(AppSettingType.ReferenceSpecificationId), null);
            // The path is set only when a result came back and reports Found. Otherwise
            // LibraryFilePath becomes null.
            variable.LibraryFilePath = referenceSpecResult != null && referenceSpecResult.Found ? referenceSpecResult.OpenSaveEntry.DisplayFullName : null;
            variable.TableId = reader[XML_ATTRIBUTE_TABLE_ID];
        }

        /// <summary>
        /// Only a SequenceValue child is decoded, and the last one wins.
        /// </summary>
        private void ReadVariableElements_Table(TableVariable variable, XmlReader reader)
        {
            while (reader.MoveToContent() == XmlNodeType.Element)
            {
                if (reader.LocalName == XML_ELEMENT_SEQUENCE_VALUE)
                {
                    variable.SequenceValue = ReadObject(reader);
                }
                else
                {
                    reader.Skip();
                }
            }
        }

        /// <summary>
        /// Reads the same settings as the ExcelFile reader, except that ColumnDelimiter replaces
        /// WorksheetName.
        /// </summary>
        private void ReadVariableAttributes_TextFile(TextFileVariable variable, XmlReader reader)
        {
            variable.AllowNull = reader[XML_ATTRIBUTE_ALLOW_NULL].TryParseBool();
            variable.IsSequence = reader[XML_ATTRIBUTE_IS_SEQUENCE].TryParseBool();
            variable.IsSequenceRecycling = reader[XML_ATTRIBUTE_IS_SEQUENCE_RECYCLING].TryParseBool();
            variable.LimitationMin = reader[XML_ATTRIBUTE_LIMITATION_MIN].TryParseDouble();
            variable.LimitationMax = reader[XML_ATTRIBUTE_LIMITATION_MAX].TryParseDouble();
            variable.FilePath = reader[XML_ATTRIBUTE_FILE_PATH];
            variable.LibraryFilePath = reader[XML_ATTRIBUTE_LIBRARY_FILE_PATH];
            // The delimiter is stored unparsed as a string, and ColumnId uses the int overload
            // with no explicit default.
            variable.ColumnDelimiter = reader[XML_ATTRIBUTE_COLUMN_DELIMITER];
            variable.ColumnId = reader[XML_ATTRIBUTE_COLUMN_ID].TryParseInt();
        }

        /// <summary>
        /// Only a SequenceValue child is decoded, and the last one wins.
        /// </summary>
        private void ReadVariableElements_TextFile(TextFileVariable variable, XmlReader reader)
        {
            while (reader.MoveToContent() == XmlNodeType.Element)
            {
                if (reader.LocalName == XML_ELEMENT_SEQUENCE_VALUE)
                {
                    variable.SequenceValue = ReadObject(reader);
                }
                else
                {
                    reader.Skip();
                }
            }
        }

        /// <summary>
        /// UnstructuredData takes no attributes besides the Id.
        /// </summary>
        private void ReadVariableAttributes_UnstructuredData(UnstructuredDataVariable variable, XmlReader reader) { }

        /// <summary>
        /// Drains child elements only.
        /// </summary>
        private void ReadVariableElements_UnstructuredData(UnstructuredDataVariable variable, XmlReader reader)
        {
            while (reader.MoveToContent() == XmlNodeType.Element)
            {
                reader.Skip();
            }
        }

        /// <summary>
        /// Decodes a wrapper element, in practice SequenceValue, whose child element name picks the
        /// type of the boxed result. It returns null for an empty wrapper or one with no recognised
        /// child.
        /// </summary>
        private object ReadObject(XmlReader reader)
        {
            object result = null;
            if (reader.MoveToContent() == XmlNodeType.Element)
            {
                // Captured before ReadStartElement for the same empty-element reason as in
                // ReadGenerator and ReadVariable.
                var isEmpty = reader.IsEmptyElement;
                reader.ReadStartElement();

                if (!isEmpty)
                {
                    // Each recognised child overwrites result, so the last typed child wins. For
                    // example, <int>5</int><string>a</string> yields "a".
                    while (reader.MoveToContent() == XmlNodeType.Element)
                    {
                        if (reader.LocalName == XML_ELEMENT_STRING)
                        {
                            // ReadElementString returns the text content and moves past the
                            // child's end tag, which keeps the loop advancing.
                            result = reader.ReadElementString();
                        }
                        else if (reader.LocalName == XML_ELEMENT_CHAR)
                        {
                            var stringValue = reader.ReadElementString();
                            // Only the first character is kept. Empty text becomes a space rather
                            // than null, so "xy" gives 'x' and "" gives ' '.
                            result = !string.IsNullOrEmpty(stringValue) ? stringValue[0] : ' ';
                        }
                        else if (reader.LocalName == XML_ELEMENT_BOOL)
                        {
                            // The bool, int, long, double and DateTime branches box whatever the
                            // matching extension parser returns, so the parser's own type decides
                            // the runtime type of result.
                            result = reader.ReadElementString().TryParseBool();
                        }
                        else if (reader.LocalName == XML_ELEMENT_INT)
                        {
                            result = reader.ReadElementString().TryParseInt();
                        }
                        else if (reader.LocalName == XML_ELEMENT_LONG)
                        {
                            result = reader.ReadElementString().TryParseLong();
                        }
                        else if (reader.LocalName == XML_ELEMENT_DOUBLE)
                        {
                            result = reader.ReadElementString().TryParseDouble();
                        }
                        else if (reader.LocalName == XML_ELEMENT_DATE_TIME)
                        {
                            // The DateTime text is parsed with TryParseDateTime and has no format
                            // attribute of its own.
                            result = reader.ReadElementString().TryParseDateTime();
                        }
                        else
                        {
                            // An unrecognised child is skipped and leaves any earlier result in
                            // place.
                            reader.Skip();
                        }
                    }
                    // Closes the wrapper so the calling element loop resumes at the next sibling.
                    reader.ReadEndElement();
                }
            }
            // Callers store this boxed object directly in SequenceValue.
            return result;
        }

        #endregion
    }
}
