/*
 * Turns a generator definition held in XML into a Generator object and the variables,
 * preprocessors and nested settings that hang off it, reading forward-only through an XmlReader.
 * ReadGenerator walks the root element's children and hands Preprocessor elements to
 * ReadGeneratorPreprocessor and Variable elements to ReadVariable. ReadVariable picks a Variable
 * subclass from the Type attribute, then dispatches twice on that type: first to a per-type
 * attribute reader, then, after stepping inside the element, to a per-type child-element reader.
 * Every element reader keeps the same order: read attributes while positioned on the start tag,
 * note whether the element is empty, consume the start tag, loop over child elements, and consume
 * the end tag only when one exists. Unrecognised child elements are skipped with their whole
 * subtree, and sequence seed values are decoded by ReadObject from a small set of typed tags.
 */
namespace Almevan.Shared {
    using System;
    using System.Xml;

    using Almevan.Shared.Util;
    using Almevan.Shared.Entity;

    /// <summary>
    /// Has no fields, only constants, so a single instance can read any number of documents in
    /// turn; each public Read method starts from wherever the reader is, moves to the next content
    /// node, and when that node is an element leaves the reader just past that element's end.
    /// </summary>
    public class GeneratorReader_v4_0 : IGeneratorReader {

        #region Constant(s) - XML - Attribute(s)

        /// <summary>
        /// Attribute names looked up through the reader's indexer; the lookup matches names exactly
        /// as written, including case, and returns null when the attribute is absent.
        /// </summary>
        public const string XML_ATTRIBUTE_ID = "Id";
        public const string XML_ATTRIBUTE_NAME = "Name";
        public const string XML_ATTRIBUTE_VALUE_TYPE = "ValueType";
        public const string XML_ATTRIBUTE_GENERATOR_TYPE = "GeneratorType";

        /// <summary>
        /// Holds the same text as XML_ATTRIBUTE_TYPE further down; the read methods here use this
        /// constant for the Type attribute of both a Variable and a VariableFilterPattern.
        /// </summary>
        public const string XML_ATTRIBUTE__TYPE = "Type";

        public const string XML_ATTRIBUTE_VALUE_CONTENT = "ValueContent";
        public const string XML_ATTRIBUTE_LIMITATION_MIN = "LimitationMin";
        public const string XML_ATTRIBUTE_LIMITATION_MAX = "LimitationMax";
        /// <summary>
        /// The DecimalPrecision attribute is read into NumericVariable.DecimalScale, so the XML
        /// name and the property name differ.
        /// </summary>
        public const string XML_ATTRIBUTE_DECIMAL_PRECISION = "DecimalPrecision";
        public const string XML_ATTRIBUTE_INCLUDE_LOWERCASE_LETTER = "IncludeLowercaseLetter";
        public const string XML_ATTRIBUTE_INCLUDE_UPPERCASE_LETTER = "IncludeUppercaseLetter";
        public const string XML_ATTRIBUTE_INCLUDE_DIGIT = "IncludeDigit";
        public const string XML_ATTRIBUTE_INCLUDE_SPECIAL_CHARACTER = "IncludeSpecialCharacter";
        public const string XML_ATTRIBUTE_INCLUDE_SPECIAL_CHARACTER_LIST = "IncludeSpecialCharacterList";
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
        public const string XML_ATTRIBUTE_COLUMN_ID_KEY = "ColumnIdKey";
        public const string XML_ATTRIBUTE_COLUMN_ID_VALUE = "ColumnIdValue";
        public const string XML_ATTRIBUTE_COLUMN_DELIMITER = "ColumnDelimiter";
        public const string XML_ATTRIBUTE_MIN_ROW = "MinRow";
        public const string XML_ATTRIBUTE_MAX_ROW = "MaxRow";
        public const string XML_ATTRIBUTE_MIN_POSITION = "MinPosition";
        public const string XML_ATTRIBUTE_MAX_POSITION = "MaxPosition";
        public const string XML_ATTRIBUTE_ENCRYPTION_KEY = "EncryptionKey";
        public const string XML_ATTRIBUTE_SEGMENT = "Segment";
        public const string XML_ATTRIBUTE_SEGMENT_REPETITION = "SegmentRepetition";
        public const string XML_ATTRIBUTE_FIELD = "Field";
        public const string XML_ATTRIBUTE_FIELD_REPETITION = "FieldRepetition";
        public const string XML_ATTRIBUTE_COMPONENT = "Component";
        public const string XML_ATTRIBUTE_SUB_COMPONENT = "SubComponent";
        public const string XML_ATTRIBUTE_FORMAT = "Format";
        public const string XML_ATTRIBUTE_FIND_WHAT = "FindWhat";
        public const string XML_ATTRIBUTE_REPLACE_BY = "ReplaceBy";
        public const string XML_ATTRIBUTE_XPATH = "XPath";
        public const string XML_ATTRIBUTE_TYPE = "Type";
        public const string XML_ATTRIBUTE_ENABLED = "Enabled";
        public const string XML_ATTRIBUTE_PATTERN = "Pattern";
        public const string XML_ATTRIBUTE_CASE_SENSITIVE = "CaseSensitive";
        public const string XML_ATTRIBUTE_DIRECTORY = "Directory";
        public const string XML_ATTRIBUTE_RECURSIVE = "Recursive";
        public const string XML_ATTRIBUTE_FILENAME_PATTERN = "FilenamePattern";
        public const string XML_ATTRIBUTE_USE_REGEX = "UseRegex";
        public const string XML_ATTRIBUTE_ONLY_USE_CUSTOM_ENTRIES = "OnlyUseCustomEntries";
        public const string XML_ATTRIBUTE_DECODE_FROM_BASE_64_FORMAT = "DecodeFromBase64Format";

        #endregion

        #region Constant(s) - XML - Element(s)

        /// <summary>
        /// Element names compared against XmlReader.LocalName, so any namespace prefix is ignored
        /// but case must match exactly.
        /// </summary>
        public const string XML_ELEMENT_PREPROCESSOR = "Preprocessor";
        public const string XML_ELEMENT_VARIABLE = "Variable";
        public const string XML_ELEMENT_VARIABLE_FILTER_PATTERN = "VariableFilterPattern";
        public const string XML_ELEMENT_ENTRY = "Entry";
        public const string XML_ELEMENT_SEQUENCE_VALUE = "SequenceValue";

        /// <summary>
        /// Type tags that may appear inside a SequenceValue element; ReadObject turns each into the
        /// matching CLR value, so these lowercase names (and DateTime) must be written exactly like
        /// this in the XML.
        /// </summary>
        public const string XML_ELEMENT_STRING = "string";
        public const string XML_ELEMENT_CHAR = "char";
        public const string XML_ELEMENT_BOOL = "bool";
        public const string XML_ELEMENT_INT = "int";
        public const string XML_ELEMENT_LONG = "long";
        public const string XML_ELEMENT_DOUBLE = "double";
        public const string XML_ELEMENT_DATE_TIME = "DateTime";

        /// <summary>
        /// Element names read only beneath an UnstructuredData variable, through
        /// ReadCustomDateTimeFormat and ReadCustomDateTimeFormatEntry.
        /// </summary>
        public const string XML_ELEMENT_CUSTOM_DATE_TIME_FORMAT = "CustomDateTimeFormat";
        public const string XML_ELEMENT_CUSTOM_DATE_TIME_FORMAT_ENTRY = "CustomDateTimeFormatEntry";

        #endregion

        #region IGeneratorReader

        /// <summary>
        /// Builds a Generator from the next element, taking Id, Name, Format and ValueType from its
        /// attributes and collecting Preprocessor and Variable children into the generator's lists
        /// in document order; the element's own name is not checked.
        /// </summary>
        public Generator ReadGenerator(XmlReader reader) {
            Generator generator = new Generator();

            // When the next content node is not an element (for example end of input), the freshly
            // constructed Generator is returned without reading anything.
            if (reader.MoveToContent() == XmlNodeType.Element) {
                // Must be captured before ReadStartElement, because afterwards IsEmptyElement
                // describes the following node, and an empty element such as <Generator/> has no
                // end tag to consume.
                bool isEmpty = reader.IsEmptyElement;
                // Missing attributes leave these properties null rather than empty.
                generator.Id = reader[XML_ATTRIBUTE_ID];
                generator.Name = reader[XML_ATTRIBUTE_NAME];
                generator.Format = reader[XML_ATTRIBUTE_FORMAT];
                // String is passed to the parse helper as the default argument for ValueType.
                generator.ValueType = reader[XML_ATTRIBUTE_VALUE_TYPE].TryParse(GeneratorValueType.String);

                // All attributes are read before this call, because once the start tag is consumed
                // the reader sits on the first child and the attributes can no longer be reached.
                reader.ReadStartElement();

                if (!isEmpty) {
                    // Children may appear in any order and be interleaved; each Preprocessor and
                    // Variable is appended as it is met, so list order follows document order. The
                    // loop stops at the first node that is not an element, normally the closing
                    // tag.
                    while (reader.MoveToContent() == XmlNodeType.Element) {
                        if (reader.LocalName == XML_ELEMENT_PREPROCESSOR) {
                            GeneratorPreprocessor preprocessor = this.ReadGeneratorPreprocessor(reader);
                            generator.Preprocessors.Add(preprocessor);
                        }
                        else if (reader.LocalName == XML_ELEMENT_VARIABLE) {
                            Variable variable = this.ReadVariable(reader);
                            generator.Variables.Add(variable);
                        }
                        else {
                            // Skip moves past the unknown element and everything inside it, so
                            // unrelated or newer elements do not derail parsing.
                            reader.Skip();
                        }
                    }

                    // Consumes the generator's end tag; this requires the loop to have stopped on
                    // it, so text content directly inside the element would stop the loop early
                    // and make this call throw.
                    reader.ReadEndElement();
                }
            }

            return generator;
        }

        /// <summary>
        /// Reads one preprocessor as a find/replace pair taken from the FindWhat and ReplaceBy
        /// attributes; either is null when absent, and any child elements are skipped.
        /// </summary>
        public GeneratorPreprocessor ReadGeneratorPreprocessor(XmlReader reader) {
            GeneratorPreprocessor generatorPreprocessor = new GeneratorPreprocessor();

            if (reader.MoveToContent() == XmlNodeType.Element) {
                bool isEmpty = reader.IsEmptyElement;
                generatorPreprocessor.FindWhat = reader[XML_ATTRIBUTE_FIND_WHAT];
                generatorPreprocessor.ReplaceBy = reader[XML_ATTRIBUTE_REPLACE_BY];

                reader.ReadStartElement();

                if (!isEmpty) {

                    // A preprocessor carries no child data, so every nested element is skipped to
                    // reach the end tag.
                    while (reader.MoveToContent() == XmlNodeType.Element) {
                        reader.Skip();
                    }

                    reader.ReadEndElement();
                }
            }

            return generatorPreprocessor;
        }

        /// <summary>
        /// Reads one variable element into the subclass selected by its Type attribute, filling the
        /// common Id and then the type-specific attributes and children.
        /// </summary>
        public Variable ReadVariable(XmlReader reader) {
            // Placeholder returned only when the reader is not on an element; otherwise it is
            // replaced below.
            Variable variable = Variable.GetDefaultInstance(VariableType.Static);

            if (reader.MoveToContent() == XmlNodeType.Element) {
                bool isEmpty = reader.IsEmptyElement;
                // Static is passed as the default argument when parsing Type, and the instance is
                // recreated here so the subclass matches the parsed type before Id and the
                // per-type attributes are assigned to it.
                variable = Variable.GetDefaultInstance(reader[XML_ATTRIBUTE__TYPE].TryParse(VariableType.Static));
                variable.Id = reader[XML_ATTRIBUTE_ID];

                // Per-type attributes are read while still on the start tag, before
                // ReadStartElement moves past it.
                this.ReadVariableAttributes(variable, reader);

                reader.ReadStartElement();

                if (!isEmpty) {
                    // Runs only for non-empty elements; the per-type element reader is expected to
                    // leave the reader on the closing Variable tag so that ReadEndElement below
                    // succeeds.
                    this.ReadVariableElements(variable, reader);

                    reader.ReadEndElement();
                }
            }

            return variable;
        }

        /// <summary>
        /// Reads a filter pattern with its Type attribute and every Entry child, in document order;
        /// other children are skipped.
        /// </summary>
        public VariableFilterPattern ReadVariableFilterPattern(XmlReader reader) {
            VariableFilterPattern variableFilterPattern = new VariableFilterPattern();

            if (reader.MoveToContent() == XmlNodeType.Element) {
                bool isEmpty = reader.IsEmptyElement;
                // Exclude is passed as the default argument for the pattern type.
                variableFilterPattern.Type = reader[XML_ATTRIBUTE__TYPE].TryParse(VariableFilterPatternType.Exclude);

                reader.ReadStartElement();

                if (!isEmpty) {

                    while (reader.MoveToContent() == XmlNodeType.Element) {
                        if (reader.LocalName == XML_ELEMENT_ENTRY) {
                            // Each Entry is parsed in full, including its end tag, before the loop
                            // looks at the next node.
                            variableFilterPattern.Entries.Add(this.ReadVariableFilterPatternEntry(reader));
                        }
                        else {
                            reader.Skip();
                        }
                    }

                    reader.ReadEndElement();
                }
            }

            return variableFilterPattern;
        }

        /// <summary>
        /// Reads one filter entry: Enabled and CaseSensitive are parsed as booleans without a
        /// default argument and Pattern is kept as raw text, null when absent.
        /// </summary>
        public VariableFilterPatternEntry ReadVariableFilterPatternEntry(XmlReader reader) {
            VariableFilterPatternEntry variableFilterPatternEntry = new VariableFilterPatternEntry();

            if (reader.MoveToContent() == XmlNodeType.Element) {
                bool isEmpty = reader.IsEmptyElement;
                variableFilterPatternEntry.Enabled = reader[XML_ATTRIBUTE_ENABLED].TryParseBool();
                variableFilterPatternEntry.Pattern = reader[XML_ATTRIBUTE_PATTERN];
                variableFilterPatternEntry.CaseSensitive = reader[XML_ATTRIBUTE_CASE_SENSITIVE].TryParseBool();

                reader.ReadStartElement();

                if (!isEmpty) {

                    while (reader.MoveToContent() == XmlNodeType.Element) {
                        reader.Skip();
                    }

                    reader.ReadEndElement();
                }
            }

            return variableFilterPatternEntry;
        }

        /// <summary>
        /// Reads the custom date/time format block used by UnstructuredData variables: the
        /// OnlyUseCustomEntries flag plus every CustomDateTimeFormatEntry child, in document order.
        /// </summary>
        public CustomDateTimeFormat ReadCustomDateTimeFormat(XmlReader reader) {
            CustomDateTimeFormat customDateTimeFormat = new CustomDateTimeFormat();

            if (reader.MoveToContent() == XmlNodeType.Element) {
                bool isEmpty = reader.IsEmptyElement;
                customDateTimeFormat.OnlyUseCustomEntries = reader[XML_ATTRIBUTE_ONLY_USE_CUSTOM_ENTRIES].TryParseBool();

                reader.ReadStartElement();

                if (!isEmpty) {

                    while (reader.MoveToContent() == XmlNodeType.Element) {
                        if (reader.LocalName == XML_ELEMENT_CUSTOM_DATE_TIME_FORMAT_ENTRY) {
                            customDateTimeFormat.Entries.Add(this.ReadCustomDateTimeFormatEntry(reader));
                        }
                        else {
                            reader.Skip();
                        }
                    }

                    reader.ReadEndElement();
                }
            }

            return customDateTimeFormat;
        }

        /// <summary>
        /// Reads one custom date/time format entry from its Enabled and Format attributes; the
        /// local is named like the container type but holds the entry.
        /// </summary>
        public CustomDateTimeFormatEntry ReadCustomDateTimeFormatEntry(XmlReader reader) {
            CustomDateTimeFormatEntry customDateTimeFormat = new CustomDateTimeFormatEntry();

            if (reader.MoveToContent() == XmlNodeType.Element) {
                bool isEmpty = reader.IsEmptyElement;
                customDateTimeFormat.Enabled = reader[XML_ATTRIBUTE_ENABLED].TryParseBool();
                customDateTimeFormat.Format = reader[XML_ATTRIBUTE_FORMAT];

                reader.ReadStartElement();

                if (!isEmpty) {

                    while (reader.MoveToContent() == XmlNodeType.Element) {
                        reader.Skip();
                    }

                    reader.ReadEndElement();
                }
            }

            return customDateTimeFormat;
        }

        /// <summary>
        /// Dispatches attribute reading on variable.Type; a type with no case here has no
        /// attributes read beyond Id. Each case casts with 'as', so it depends on the instance
        /// created in ReadVariable being the subclass for that type.
        /// </summary>
        private void ReadVariableAttributes(Variable variable, XmlReader reader) {
            switch (variable.Type) {
                case VariableType.Boolean:
                    this.ReadVariableAttributes_Boolean(variable as BooleanVariable, reader);
                    break;

                case VariableType.DateTime:
                    this.ReadVariableAttributes_DateTime(variable as DateTimeVariable, reader);
                    break;

                case VariableType.DecryptValue:
                    this.ReadVariableAttributes_DecryptValue(variable as DecryptValueVariable, reader);
                    break;

                case VariableType.EncryptValue:
                    this.ReadVariableAttributes_EncryptValue(variable as EncryptValueVariable, reader);
                    break;

                case VariableType.ExcelFile:
                    this.ReadVariableAttributes_ExcelFile(variable as ExcelFileVariable, reader);
                    break;

                case VariableType.HL7Field:
                    this.ReadVariableAttributes_HL7Field(variable as HL7FieldVariable, reader);
                    break;

                case VariableType.KeepOriginal:
                    this.ReadVariableAttributes_KeepOriginal(variable as KeepOriginalVariable, reader);
                    break;

                case VariableType.LoremIpsum:
                    this.ReadVariableAttributes_LoremIpsum(variable as LoremIpsumVariable, reader);
                    break;

                case VariableType.Numeric:
                    this.ReadVariableAttributes_Numeric(variable as NumericVariable, reader);
                    break;

                case VariableType.SQLQuery:
                    this.ReadVariableAttributes_SQLQuery(variable as SQLQueryVariable, reader);
                    break;

                case VariableType.Static:
                    this.ReadVariableAttributes_Static(variable as StaticVariable, reader);
                    break;

                case VariableType.String:
                    this.ReadVariableAttributes_String(variable as StringVariable, reader);
                    break;

                case VariableType.Substring:
                    this.ReadVariableAttributes_Substring(variable as SubstringVariable, reader);
                    break;

                case VariableType.Table:
                    this.ReadVariableAttributes_Table(variable as TableVariable, reader);
                    break;

                case VariableType.TextFile:
                    this.ReadVariableAttributes_TextFile(variable as TextFileVariable, reader);
                    break;

                case VariableType.UnstructuredData:
                    this.ReadVariableAttributes_UnstructuredData(variable as UnstructuredDataVariable, reader);
                    break;

                case VariableType.XmlField:
                    this.ReadVariableAttributes_XmlField(variable as XmlFieldVariable, reader);
                    break;

                case VariableType.DirectoryListing:
                    ReadVariableAttributes_DirectoryListing(variable as DirectoryListingVariable, reader);
                    break;
            }
        }

        /// <summary>
        /// Dispatches child-element reading on variable.Type. It runs after the start tag has been
        /// consumed, and each branch must leave the reader on the Variable's closing tag so
        /// ReadVariable can call ReadEndElement.
        /// </summary>
        private void ReadVariableElements(Variable variable, XmlReader reader) {
            switch (variable.Type) {
                case VariableType.Boolean:
                    this.ReadVariableElements_Boolean(variable as BooleanVariable, reader);
                    break;

                case VariableType.DateTime:
                    this.ReadVariableElements_DateTime(variable as DateTimeVariable, reader);
                    break;

                case VariableType.DecryptValue:
                    this.ReadVariableElements_DecryptValue(variable as DecryptValueVariable, reader);
                    break;

                case VariableType.EncryptValue:
                    this.ReadVariableElements_EncryptValue(variable as EncryptValueVariable, reader);
                    break;

                case VariableType.ExcelFile:
                    this.ReadVariableElements_ExcelFile(variable as ExcelFileVariable, reader);
                    break;

                case VariableType.HL7Field:
                    this.ReadVariableElements_HL7Field(variable as HL7FieldVariable, reader);
                    break;

                case VariableType.KeepOriginal:
                    this.ReadVariableElements_KeepOriginal(variable as KeepOriginalVariable, reader);
                    break;

                case VariableType.LoremIpsum:
                    this.ReadVariableElements_LoremIpsum(variable as LoremIpsumVariable, reader);
                    break;

                case VariableType.Numeric:
                    this.ReadVariableElements_Numeric(variable as NumericVariable, reader);
                    break;

                case VariableType.SQLQuery:
                    this.ReadVariableElements_SQLQuery(variable as SQLQueryVariable, reader);
                    break;

                case VariableType.Static:
                    this.ReadVariableElements_Static(variable as StaticVariable, reader);
                    break;

                case VariableType.String:
                    this.ReadVariableElements_String(variable as StringVariable, reader);
                    break;

                case VariableType.Substring:
                    this.ReadVariableElements_Substring(variable as SubstringVariable, reader);
                    break;

                case VariableType.Table:
                    this.ReadVariableElements_Table(variable as TableVariable, reader);
                    break;

                case VariableType.TextFile:
                    this.ReadVariableElements_TextFile(variable as TextFileVariable, reader);
                    break;

                case VariableType.UnstructuredData:
                    this.ReadVariableElements_UnstructuredData(variable as UnstructuredDataVariable, reader);
                    break;

                case VariableType.XmlField:
                    this.ReadVariableElements_XmlField(variable as XmlFieldVariable, reader);
                    break;

                case VariableType.DirectoryListing:
                    ReadVariableElements_DirectoryListing(variable as DirectoryListingVariable, reader);
                    break;

                // Types without a dedicated reader still have their child elements skipped, so the
                // closing tag is reached.
                default:
                    while (reader.MoveToContent() == XmlNodeType.Element) {
                        reader.Skip();
                    }
                    break;
            }
        }

        #endregion

        #region IGeneratorReader - Boolean

        /// <summary>
        /// Boolean variables read the null and sequence flags only; the parse helper is called
        /// without a default argument for each.
        /// </summary>
        private void ReadVariableAttributes_Boolean(BooleanVariable variable, XmlReader reader) {
            variable.AllowNull = reader[XML_ATTRIBUTE_ALLOW_NULL].TryParseBool();
            variable.IsSequence = reader[XML_ATTRIBUTE_IS_SEQUENCE].TryParseBool();
            variable.IsSequenceRecycling = reader[XML_ATTRIBUTE_IS_SEQUENCE_RECYCLING].TryParseBool();
        }
        /// <summary>
        /// Only a SequenceValue child is used, decoded by ReadObject; if several are present, each
        /// overwrites the previous and the last one wins.
        /// </summary>
        private void ReadVariableElements_Boolean(BooleanVariable variable, XmlReader reader) {
            while (reader.MoveToContent() == XmlNodeType.Element) {
                if (reader.LocalName == XML_ELEMENT_SEQUENCE_VALUE) {
                    variable.SequenceValue = this.ReadObject(reader);
                }
                else {
                    reader.Skip();
                }
            }
        }

        #endregion

        #region IGeneratorReader - DateTime

        /// <summary>
        /// Reads the date variable's flags, sequence step, range limits, date modifier and
        /// reference base, plus the reference names and input/output format strings kept as raw
        /// text.
        /// </summary>
        private void ReadVariableAttributes_DateTime(DateTimeVariable variable, XmlReader reader) {
            variable.AllowNull = reader[XML_ATTRIBUTE_ALLOW_NULL].TryParseBool();
            variable.IsSequence = reader[XML_ATTRIBUTE_IS_SEQUENCE].TryParseBool();
            variable.IsSequenceRecycling = reader[XML_ATTRIBUTE_IS_SEQUENCE_RECYCLING].TryParseBool();
            // The sequence step is parsed as a double, while its unit comes from the separate
            // IncrementSequenceDateModifier attribute on the next line.
            variable.IncrementSequenceValue = reader[XML_ATTRIBUTE_INCREMENT_SEQUENCE_VALUE].TryParseDouble();
            // Millisecond is passed as the default argument for both interval attributes, here and
            // for DateModifier below.
            variable.IncrementSequenceDateModifier = reader[XML_ATTRIBUTE_INCREMENT_SEQUENCE_DATE_MODIFIER].TryParse(DateGeneratorInterval.Millisecond);
            variable.LimitationMin = reader[XML_ATTRIBUTE_LIMITATION_MIN].TryParseDouble();
            variable.LimitationMax = reader[XML_ATTRIBUTE_LIMITATION_MAX].TryParseDouble();
            variable.DateModifier = reader[XML_ATTRIBUTE_DATE_MODIFIER].TryParse(DateGeneratorInterval.Millisecond);
            // Now is passed as the default argument for the reference base.
            variable.DateReferenceBase = reader[XML_ATTRIBUTE_DATE_REFERENCE_BASE].TryParse(DateGeneratorReferenceBase.Now);
            variable.Reference = reader[XML_ATTRIBUTE_REFERENCE];
            variable.ReferenceVariable = reader[XML_ATTRIBUTE_REFERENCE_VARIABLE];
            variable.DateInputFormat = reader[XML_ATTRIBUTE_DATE_INPUT_FORMAT];
            variable.DateOutputFormat = reader[XML_ATTRIBUTE_DATE_OUTPUT_FORMAT];
        }
        /// <summary>
        /// Same SequenceValue handling as the other sequence-capable types: decoded by ReadObject,
        /// last one wins, other children skipped.
        /// </summary>
        private void ReadVariableElements_DateTime(DateTimeVariable variable, XmlReader reader) {
            while (reader.MoveToContent() == XmlNodeType.Element) {
                if (reader.LocalName == XML_ELEMENT_SEQUENCE_VALUE) {
                    variable.SequenceValue = this.ReadObject(reader);
                }
                else {
                    reader.Skip();
                }
            }
        }

        #endregion

        #region IGeneratorReader - DecryptValue

        /// <summary>
        /// The encryption key is stored exactly as the attribute text, or null when absent.
        /// </summary>
        private void ReadVariableAttributes_DecryptValue(DecryptValueVariable variable, XmlReader reader) {
            variable.EncryptionKey = reader[XML_ATTRIBUTE_ENCRYPTION_KEY];
        }
        /// <summary>
        /// No child data is used for this type; every nested element is skipped to reach the
        /// closing tag.
        /// </summary>
        private void ReadVariableElements_DecryptValue(DecryptValueVariable variable, XmlReader reader) {
            while (reader.MoveToContent() == XmlNodeType.Element) {
                reader.Skip();
            }
        }

        #endregion

        #region IGeneratorReader - EncryptValue

        /// <summary>
        /// Reads the same single EncryptionKey attribute as the decrypt variable.
        /// </summary>
        private void ReadVariableAttributes_EncryptValue(EncryptValueVariable variable, XmlReader reader) {
            variable.EncryptionKey = reader[XML_ATTRIBUTE_ENCRYPTION_KEY];
        }
        private void ReadVariableElements_EncryptValue(EncryptValueVariable variable, XmlReader reader) {
            while (reader.MoveToContent() == XmlNodeType.Element) {
                reader.Skip();
            }
        }

        #endregion

        #region IGeneratorReader - ExcelFile

        /// <summary>
        /// Reads the spreadsheet source settings: file and library paths, worksheet name, column
        /// indexes and a row window, alongside the usual null, sequence and limit attributes.
        /// </summary>
        private void ReadVariableAttributes_ExcelFile(ExcelFileVariable variable, XmlReader reader) {
            variable.AllowNull = reader[XML_ATTRIBUTE_ALLOW_NULL].TryParseBool();
            variable.IsSequence = reader[XML_ATTRIBUTE_IS_SEQUENCE].TryParseBool();
            variable.IsSequenceRecycling = reader[XML_ATTRIBUTE_IS_SEQUENCE_RECYCLING].TryParseBool();
            variable.LimitationMin = reader[XML_ATTRIBUTE_LIMITATION_MIN].TryParseDouble();
            variable.LimitationMax = reader[XML_ATTRIBUTE_LIMITATION_MAX].TryParseDouble();
            variable.FilePath = reader[XML_ATTRIBUTE_FILE_PATH];
            variable.LibraryFilePath = reader[XML_ATTRIBUTE_LIBRARY_FILE_PATH];
            variable.WorksheetName = reader[XML_ATTRIBUTE_WORKSHEET_NAME];
            // Column indexes are parsed without a default argument, unlike the row bounds below.
            variable.ColumnId = reader[XML_ATTRIBUTE_COLUMN_ID].TryParseInt();
            variable.ColumnIdKey = reader[XML_ATTRIBUTE_COLUMN_ID_KEY].TryParseInt();
            variable.ColumnIdValue = reader[XML_ATTRIBUTE_COLUMN_ID_VALUE].TryParseInt();
            // -1 is passed as the default argument for both MinRow and MaxRow.
            variable.MinRow = reader[XML_ATTRIBUTE_MIN_ROW].TryParseInt(-1);
            variable.MaxRow = reader[XML_ATTRIBUTE_MAX_ROW].TryParseInt(-1);
        }
        /// <summary>
        /// Decodes a SequenceValue child with ReadObject; other children are skipped.
        /// </summary>
        private void ReadVariableElements_ExcelFile(ExcelFileVariable variable, XmlReader reader) {
            while (reader.MoveToContent() == XmlNodeType.Element) {
                if (reader.LocalName == XML_ELEMENT_SEQUENCE_VALUE) {
                    variable.SequenceValue = this.ReadObject(reader);
                }
                else {
                    reader.Skip();
                }
            }
        }

        #endregion

        #region IGeneratorReader - HL7Field

        /// <summary>
        /// Reads the HL7 field address: segment name as text, field as an int, and the two
        /// repetition indexes as nullable ints.
        /// </summary>
        private void ReadVariableAttributes_HL7Field(HL7FieldVariable variable, XmlReader reader) {
            variable.Segment = reader[XML_ATTRIBUTE_SEGMENT];
            // Nullable parsing lets the repetition indexes stay unset, unlike Field on the next
            // line.
            variable.SegmentRepetition = reader[XML_ATTRIBUTE_SEGMENT_REPETITION].TryParseNullableInt();
            variable.Field = reader[XML_ATTRIBUTE_FIELD].TryParseInt();
            variable.FieldRepetition = reader[XML_ATTRIBUTE_FIELD_REPETITION].TryParseNullableInt();
            // -1 is passed as the default argument for Component and SubComponent.
            variable.Component = reader[XML_ATTRIBUTE_COMPONENT].TryParseInt(-1);
            variable.SubComponent = reader[XML_ATTRIBUTE_SUB_COMPONENT].TryParseInt(-1);
        }
        /// <summary>
        /// No child data is used for this type; nested elements are skipped.
        /// </summary>
        private void ReadVariableElements_HL7Field(HL7FieldVariable variable, XmlReader reader) {
            while (reader.MoveToContent() == XmlNodeType.Element) {
                reader.Skip();
            }
        }

        #endregion

        #region IGeneratorReader - KeepOriginal

        /// <summary>
        /// Beyond Id and Type, which ReadVariable already read, this type takes no attributes.
        /// </summary>
        private void ReadVariableAttributes_KeepOriginal(KeepOriginalVariable variable, XmlReader reader) {
            // Intentionally do nothing.
        }
        /// <summary>
        /// Nested elements are skipped so the Variable end tag can be consumed.
        /// </summary>
        private void ReadVariableElements_KeepOriginal(KeepOriginalVariable variable, XmlReader reader) {
            while (reader.MoveToContent() == XmlNodeType.Element) {
                reader.Skip();
            }
        }

        #endregion

        #region IGeneratorReader - LoremIpsum

        /// <summary>
        /// Reads the null flag and the two limits, each limit parsed as a double.
        /// </summary>
        private void ReadVariableAttributes_LoremIpsum(LoremIpsumVariable variable, XmlReader reader) {
            variable.AllowNull = reader[XML_ATTRIBUTE_ALLOW_NULL].TryParseBool();
            variable.LimitationMin = reader[XML_ATTRIBUTE_LIMITATION_MIN].TryParseDouble();
            variable.LimitationMax = reader[XML_ATTRIBUTE_LIMITATION_MAX].TryParseDouble();
        }
        /// <summary>
        /// No child data is used for this type; nested elements are skipped.
        /// </summary>
        private void ReadVariableElements_LoremIpsum(LoremIpsumVariable variable, XmlReader reader) {
            while (reader.MoveToContent() == XmlNodeType.Element) {
                reader.Skip();
            }
        }

        #endregion

        #region IGeneratorReader - Numeric

        /// <summary>
        /// Reads the number settings: null and sequence flags, sequence step, range limits and
        /// decimal scale.
        /// </summary>
        private void ReadVariableAttributes_Numeric(NumericVariable variable, XmlReader reader) {
            variable.AllowNull = reader[XML_ATTRIBUTE_ALLOW_NULL].TryParseBool();
            variable.IsSequence = reader[XML_ATTRIBUTE_IS_SEQUENCE].TryParseBool();
            variable.IsSequenceRecycling = reader[XML_ATTRIBUTE_IS_SEQUENCE_RECYCLING].TryParseBool();
            variable.IncrementSequenceValue = reader[XML_ATTRIBUTE_INCREMENT_SEQUENCE_VALUE].TryParseDouble();
            variable.LimitationMin = reader[XML_ATTRIBUTE_LIMITATION_MIN].TryParseDouble();
            variable.LimitationMax = reader[XML_ATTRIBUTE_LIMITATION_MAX].TryParseDouble();
            // The DecimalPrecision attribute feeds DecimalScale, with 0 passed as the default
            // argument.
            variable.DecimalScale = reader[XML_ATTRIBUTE_DECIMAL_PRECISION].TryParseInt(0);
        }
        /// <summary>
        /// Decodes a SequenceValue child with ReadObject; if several appear, the last one wins.
        /// </summary>
        private void ReadVariableElements_Numeric(NumericVariable variable, XmlReader reader) {
            while (reader.MoveToContent() == XmlNodeType.Element) {
                if (reader.LocalName == XML_ELEMENT_SEQUENCE_VALUE) {
                    variable.SequenceValue = this.ReadObject(reader);
                }
                else {
                    reader.Skip();
                }
            }
        }

        #endregion

        #region IGeneratorReader - SQLQuery

        /// <summary>
        /// Reads the connection name and query text as raw strings; nothing here opens a connection
        /// or runs the query.
        /// </summary>
        private void ReadVariableAttributes_SQLQuery(SQLQueryVariable variable, XmlReader reader) {
            variable.AllowNull = reader[XML_ATTRIBUTE_ALLOW_NULL].TryParseBool();
            variable.IsSequence = reader[XML_ATTRIBUTE_IS_SEQUENCE].TryParseBool();
            variable.IsSequenceRecycling = reader[XML_ATTRIBUTE_IS_SEQUENCE_RECYCLING].TryParseBool();
            variable.LimitationMin = reader[XML_ATTRIBUTE_LIMITATION_MIN].TryParseDouble();
            variable.LimitationMax = reader[XML_ATTRIBUTE_LIMITATION_MAX].TryParseDouble();
            variable.DatabaseConnectionName = reader[XML_ATTRIBUTE_DATABASE_CONNECTION_NAME];
            variable.SQLQuery = reader[XML_ATTRIBUTE_SQL_QUERY];
        }
        /// <summary>
        /// Decodes a SequenceValue child with ReadObject; other children are skipped.
        /// </summary>
        private void ReadVariableElements_SQLQuery(SQLQueryVariable variable, XmlReader reader) {
            while (reader.MoveToContent() == XmlNodeType.Element) {
                if (reader.LocalName == XML_ELEMENT_SEQUENCE_VALUE) {
                    variable.SequenceValue = this.ReadObject(reader);
                }
                else {
                    reader.Skip();
                }
            }
        }

        #endregion

        #region IGeneratorReader - Static

        /// <summary>
        /// The fixed text for a static variable comes from the ValueContent attribute, null when
        /// absent.
        /// </summary>
        private void ReadVariableAttributes_Static(StaticVariable variable, XmlReader reader) {
            variable.ValueContent = reader[XML_ATTRIBUTE_VALUE_CONTENT];
        }
        private void ReadVariableElements_Static(StaticVariable variable, XmlReader reader) {
            // Intentionally do nothing.
        }

        #endregion

        #region IGeneratorReader - String

        /// <summary>
        /// Reads length limits and the character-class switches; the special-character list is kept
        /// as raw text.
        /// </summary>
        private void ReadVariableAttributes_String(StringVariable variable, XmlReader reader) {
            variable.AllowNull = reader[XML_ATTRIBUTE_ALLOW_NULL].TryParseBool();
            variable.LimitationMin = reader[XML_ATTRIBUTE_LIMITATION_MIN].TryParseDouble();
            variable.LimitationMax = reader[XML_ATTRIBUTE_LIMITATION_MAX].TryParseDouble();
            variable.IncludeLowercaseLetter = reader[XML_ATTRIBUTE_INCLUDE_LOWERCASE_LETTER].TryParseBool();
            // Only the uppercase switch passes true as the default argument; the other Include
            // flags are parsed without one.
            variable.IncludeUppercaseLetter = reader[XML_ATTRIBUTE_INCLUDE_UPPERCASE_LETTER].TryParseBool(true);
            variable.IncludeDigit = reader[XML_ATTRIBUTE_INCLUDE_DIGIT].TryParseBool();
            variable.IncludeSpecialCharacter = reader[XML_ATTRIBUTE_INCLUDE_SPECIAL_CHARACTER].TryParseBool();
            variable.IncludeSpecialCharacterList = reader[XML_ATTRIBUTE_INCLUDE_SPECIAL_CHARACTER_LIST];
        }
        /// <summary>
        /// No child data is used for this type; nested elements are skipped.
        /// </summary>
        private void ReadVariableElements_String(StringVariable variable, XmlReader reader) {
            while (reader.MoveToContent() == XmlNodeType.Element) {
                reader.Skip();
            }
        }

        #endregion

        #region IGeneratorReader - Substring

        /// <summary>
        /// Reads the null flag, the limits and the name of the variable whose value is referenced,
        /// kept as raw text.
        /// </summary>
        private void ReadVariableAttributes_Substring(SubstringVariable variable, XmlReader reader) {
            variable.AllowNull = reader[XML_ATTRIBUTE_ALLOW_NULL].TryParseBool();
            variable.LimitationMin = reader[XML_ATTRIBUTE_LIMITATION_MIN].TryParseDouble();
            variable.LimitationMax = reader[XML_ATTRIBUTE_LIMITATION_MAX].TryParseDouble();
            variable.ReferenceVariable = reader[XML_ATTRIBUTE_REFERENCE_VARIABLE];
        }
        /// <summary>
        /// No child data is used for this type; nested elements are skipped.
        /// </summary>
        private void ReadVariableElements_Substring(SubstringVariable variable, XmlReader reader) {
            while (reader.MoveToContent() == XmlNodeType.Element) {
                reader.Skip();
            }
        }

        #endregion

        #region IGeneratorReader - Table

        /// <summary>
        /// Reads file and library paths and the TableId text alongside the usual null, sequence and
        /// limit attributes.
        /// </summary>
        private void ReadVariableAttributes_Table(TableVariable variable, XmlReader reader) {
            variable.AllowNull = reader[XML_ATTRIBUTE_ALLOW_NULL].TryParseBool();
            variable.IsSequence = reader[XML_ATTRIBUTE_IS_SEQUENCE].TryParseBool();
            variable.IsSequenceRecycling = reader[XML_ATTRIBUTE_IS_SEQUENCE_RECYCLING].TryParseBool();
            variable.LimitationMin = reader[XML_ATTRIBUTE_LIMITATION_MIN].TryParseDouble();
            variable.LimitationMax = reader[XML_ATTRIBUTE_LIMITATION_MAX].TryParseDouble();
            variable.FilePath = reader[XML_ATTRIBUTE_FILE_PATH];
            variable.LibraryFilePath = reader[XML_ATTRIBUTE_LIBRARY_FILE_PATH];
            variable.TableId = reader[XML_ATTRIBUTE_TABLE_ID];
        }
        /// <summary>
        /// Decodes a SequenceValue child with ReadObject; other children are skipped.
        /// </summary>
        private void ReadVariableElements_Table(TableVariable variable, XmlReader reader) {
            while (reader.MoveToContent() == XmlNodeType.Element) {
                if (reader.LocalName == XML_ELEMENT_SEQUENCE_VALUE) {
                    variable.SequenceValue = this.ReadObject(reader);
                }
                else {
                    reader.Skip();
                }
            }
        }

        #endregion

        #region IGeneratorReader - TextFile

        /// <summary>
        /// Reads the text file source settings: paths, column delimiter, column index, and row and
        /// position windows.
        /// </summary>
        private void ReadVariableAttributes_TextFile(TextFileVariable variable, XmlReader reader) {
            variable.AllowNull = reader[XML_ATTRIBUTE_ALLOW_NULL].TryParseBool();
            variable.IsSequence = reader[XML_ATTRIBUTE_IS_SEQUENCE].TryParseBool();
            variable.IsSequenceRecycling = reader[XML_ATTRIBUTE_IS_SEQUENCE_RECYCLING].TryParseBool();
            variable.LimitationMin = reader[XML_ATTRIBUTE_LIMITATION_MIN].TryParseDouble();
            variable.LimitationMax = reader[XML_ATTRIBUTE_LIMITATION_MAX].TryParseDouble();
            variable.FilePath = reader[XML_ATTRIBUTE_FILE_PATH];
            variable.LibraryFilePath = reader[XML_ATTRIBUTE_LIBRARY_FILE_PATH];
            variable.ColumnDelimiter = reader[XML_ATTRIBUTE_COLUMN_DELIMITER];
            variable.ColumnId = reader[XML_ATTRIBUTE_COLUMN_ID].TryParseInt();
            variable.MinRow = reader[XML_ATTRIBUTE_MIN_ROW].TryParseInt(-1);
            variable.MaxRow = reader[XML_ATTRIBUTE_MAX_ROW].TryParseInt(-1);
            // -1 is passed as the default argument for the position bounds, as for the row bounds
            // above.
            variable.MinPosition = reader[XML_ATTRIBUTE_MIN_POSITION].TryParseInt(-1);
            variable.MaxPosition = reader[XML_ATTRIBUTE_MAX_POSITION].TryParseInt(-1);
        }
        /// <summary>
        /// Decodes a SequenceValue child with ReadObject; other children are skipped.
        /// </summary>
        private void ReadVariableElements_TextFile(TextFileVariable variable, XmlReader reader) {
            while (reader.MoveToContent() == XmlNodeType.Element) {
                if (reader.LocalName == XML_ELEMENT_SEQUENCE_VALUE) {
                    variable.SequenceValue = this.ReadObject(reader);
                }
                else {
                    reader.Skip();
                }
            }
        }

        #endregion

        #region IGeneratorReader - UnstructuredData

        /// <summary>
        /// Reads only the Base64 decoding flag; the rest of this type's settings come from child
        /// elements.
        /// </summary>
        private void ReadVariableAttributes_UnstructuredData(UnstructuredDataVariable variable, XmlReader reader) {
            variable.DecodeFromBase64Format = reader[XML_ATTRIBUTE_DECODE_FROM_BASE_64_FORMAT].TryParseBool();
        }
        /// <summary>
        /// Accepts a VariableFilterPattern and a CustomDateTimeFormat child in either order; each
        /// is parsed through its public reader, a repeated one replaces the earlier one, and
        /// anything else is skipped.
        /// </summary>
        private void ReadVariableElements_UnstructuredData(UnstructuredDataVariable variable, XmlReader reader) {
            while (reader.MoveToContent() == XmlNodeType.Element) {
                if (reader.LocalName == XML_ELEMENT_VARIABLE_FILTER_PATTERN) {
                    variable.VariableFilterPattern = this.ReadVariableFilterPattern(reader);
                }
                else if (reader.LocalName == XML_ELEMENT_CUSTOM_DATE_TIME_FORMAT) {
                    variable.CustomDateTimeFormat = this.ReadCustomDateTimeFormat(reader);
                }
                else {
                    reader.Skip();
                }
            }
        }

        #endregion

        #region IGeneratorReader - XmlField

        /// <summary>
        /// The XPath expression is stored as text and is not compiled or checked here.
        /// </summary>
        private void ReadVariableAttributes_XmlField(XmlFieldVariable variable, XmlReader reader) {
            variable.XPath = reader[XML_ATTRIBUTE_XPATH];
        }
        /// <summary>
        /// No child data is used for this type; nested elements are skipped.
        /// </summary>
        private void ReadVariableElements_XmlField(XmlFieldVariable variable, XmlReader reader) {
            while (reader.MoveToContent() == XmlNodeType.Element) {
                reader.Skip();
            }
        }

        #endregion

        #region IGeneratorReader - DirectoryListing

        /// <summary>
        /// Reads the directory, filename pattern and the Recursive and UseRegex flags; the paths
        /// and pattern stay raw text.
        /// </summary>
        private void ReadVariableAttributes_DirectoryListing(DirectoryListingVariable variable, XmlReader reader) {
            variable.Directory = reader[XML_ATTRIBUTE_DIRECTORY];
            variable.Recursive = reader[XML_ATTRIBUTE_RECURSIVE].TryParseBool();
            variable.FilenamePattern = reader[XML_ATTRIBUTE_FILENAME_PATTERN];
            variable.UseRegex = reader[XML_ATTRIBUTE_USE_REGEX].TryParseBool();
        }
        /// <summary>
        /// Decodes a SequenceValue child with ReadObject; other children are skipped.
        /// </summary>
        private void ReadVariableElements_DirectoryListing(DirectoryListingVariable variable, XmlReader reader) {
            while (reader.MoveToContent() == XmlNodeType.Element) {
                if (reader.LocalName == XML_ELEMENT_SEQUENCE_VALUE) {
                    variable.SequenceValue = this.ReadObject(reader);
                }
                else {
                    reader.Skip();
                }
            }
        }

        #endregion

        #region Helpers(s)

        /// <summary>
        /// Decodes a wrapper element such as SequenceValue into a boxed value taken from its typed
        /// child. For example, &lt;SequenceValue&gt;&lt;int&gt;5&lt;/int&gt;&lt;/SequenceValue&gt;
        /// gives the int parsed from "5". It returns null for an empty wrapper or one with no
        /// recognised child, and when several typed children appear the last one wins.
        /// </summary>
        private Object ReadObject(XmlReader reader) {
            object obj = null;
            // If the reader is not on an element, nothing is consumed and null is returned.
            if (reader.MoveToContent() == XmlNodeType.Element) {
                bool isEmpty = reader.IsEmptyElement;

                reader.ReadStartElement();

                if (!isEmpty) {

                    // Each branch reads its child element completely, end tag included, before the
                    // loop looks at the next node.
                    while (reader.MoveToContent() == XmlNodeType.Element) {
                        if (reader.LocalName == XML_ELEMENT_STRING) {
                            // ReadElementString returns the text content, an empty string for an
                            // element such as <string/>.
                            obj = reader.ReadElementString();
                        }
                        else if (reader.LocalName == XML_ELEMENT_CHAR) {
                            string @string = reader.ReadElementString();
                            // Keeps only the first character: <char>xy</char> gives 'x', while an
                            // empty element gives a space.
                            obj = (@string != null && @string.Length >= 1 ? @string[0] : ' ');
                        }
                        else if (reader.LocalName == XML_ELEMENT_BOOL) {
                            // Numeric, boolean and date text is converted by the shared parse
                            // helpers without a default argument; the result is boxed into obj.
                            obj = reader.ReadElementString().TryParseBool();
                        }
                        else if (reader.LocalName == XML_ELEMENT_INT) {
                            obj = reader.ReadElementString().TryParseInt();
                        }
                        else if (reader.LocalName == XML_ELEMENT_LONG) {
                            obj = reader.ReadElementString().TryParseLong();
                        }
                        else if (reader.LocalName == XML_ELEMENT_DOUBLE) {
                            obj = reader.ReadElementString().TryParseDouble();
                        }
                        else if (reader.LocalName == XML_ELEMENT_DATE_TIME) {
                            // The date text is converted by TryParseDateTime; the formats it
                            // accepts are set by that helper.
                            obj = reader.ReadElementString().TryParseDateTime();
                        }
                        else {
                            // Unrecognised type tags are skipped and leave obj as it was.
                            reader.Skip();
                        }
                    }

                    // Consumes the wrapper's end tag; this only runs for a non-empty wrapper,
                    // since <SequenceValue/> has no end tag.
                    reader.ReadEndElement();
                }
            }

            // The caller assigns this directly to SequenceValue, so a null here leaves that
            // property null.
            return obj;
        }

        #endregion
    }
}
