/*
 * Builds a typed Variable from the attributes of one Variable XML element. ReadVariable checks
 * that the reader is on that element and creates a default instance of the type named by
 * GeneratorType. It sets the Id and then calls ReadVariableAttributes while the reader is still on
 * the start tag. That method switches on the variable's type and hands it to a per-type method,
 * which copies the attributes it knows into properties. After that, ReadVariable consumes the
 * element and skips any child elements, so only attributes affect the result.
 */
using System;
using System.Xml;
using Almevan.Shared.Util;
using Almevan.Shared.Entity;

namespace Almevan.Shared
{
    /// <summary>
    /// Version 1.18
    /// </summary>
    public class GeneratorReader_v1_18 : IGeneratorReader
    {
        #region XML - ATTRIBUTES

        /// <summary>
        /// The attribute names are matched exactly against the Variable element. The XmlReader
        /// indexer returns null for an attribute that is absent, and that null is what the parse
        /// helpers or string properties below receive.
        /// </summary>
        public const string XML_ATTRIBUTE_ID = "Id";

        public const string XML_ATTRIBUTE_GENERATOR_TYPE = "GeneratorType";

        public const string XML_ATTRIBUTE_VALUE_CONTENT = "ValueContent";

        public const string XML_ATTRIBUTE_LIMITATION_MIN = "LimitationMin";

        public const string XML_ATTRIBUTE_LIMITATION_MAX = "LimitationMax";

        /// <summary>
        /// The DecimalPrecision attribute is stored in NumericVariable.DecimalScale, not in a
        /// property named for precision.
        /// </summary>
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

        public const string XML_ATTRIBUTE_DATE_INPUT_FORMAT = "DateInputFormat";

        public const string XML_ATTRIBUTE_DATE_OUTPUT_FORMAT = "DateOutputFormat";

        public const string XML_ATTRIBUTE_DATABASE_CONNECTION_NAME = "DatabaseConnectionName";

        public const string XML_ATTRIBUTE_SQL_QUERY = "SQLQuery";

        public const string XML_ATTRIBUTE_FILE_PATH = "FilePath";

        public const string XML_ATTRIBUTE_WORKSHEET_NAME = "WorksheetName";

        public const string XML_ATTRIBUTE_COLUMN_ID = "ColumnId";

        public const string XML_ATTRIBUTE_COLUMN_DELIMITER = "ColumnDelimiter";

        #endregion XML - ATTRIBUTES

        #region XML - ELEMENTS

        /// <summary>
        /// ReadVariable only acts when the reader's local name equals this value, so a namespace
        /// prefix on the element does not stop the match.
        /// </summary>
        public const string XML_ELEMENT_VARIABLE = "Variable";

        #endregion XML - ELEMENTS

        #region METHODS

        public Generator ReadGenerator(XmlReader reader)
        {
            return null;
        }

        public GeneratorPreprocessor ReadGeneratorPreprocessor(XmlReader reader)
        {
            return null;
        }

        /// <summary>
        /// Reads one Variable element and leaves the reader positioned after it, so a caller can
        /// read sibling elements in turn.
        /// </summary>
        public Variable ReadVariable(XmlReader reader)
        {
            // This Static default is what the caller gets when the reader is not on a Variable
            // element, and in that case the reader is not advanced past that node.
            var variable = Variable.GetDefaultInstance(VariableType.Static);
            // MoveToContent skips whitespace, comments and processing instructions, so the check
            // sees the next real node.
            if (reader.MoveToContent() == XmlNodeType.Element
                        && reader.LocalName == XML_ELEMENT_VARIABLE)
            {
                // IsEmptyElement must be captured now, because after ReadStartElement the reader
                // has moved on. A self-closing element has no end tag, so ReadEndElement must not
                // be called for it.
                bool isEmptyElement = reader.IsEmptyElement;
                // A GeneratorType of "Decimal" is rewritten to "Numeric" and produces a
                // NumericVariable. Any other text is parsed as a VariableType, with Static passed
                // as the fallback. For example, GeneratorType="String" gives a StringVariable, and
                // a missing attribute gives a StaticVariable.
                variable = Variable.GetDefaultInstance(EnumUtil.TryParse(reader[XML_ATTRIBUTE_GENERATOR_TYPE] == "Decimal" ? VariableType.Numeric.ToString() : reader[XML_ATTRIBUTE_GENERATOR_TYPE], VariableType.Static));
                // Id is assigned after GetDefaultInstance because this call creates a new object,
                // and any earlier value would be lost.
                variable.Id = reader[XML_ATTRIBUTE_ID];
                // Attributes can only be read while the reader is on the start tag, so this step
                // must come before ReadStartElement.
                ReadVariableAttributes(variable, reader);

                // For a self-closing element this consumes the whole element. Otherwise it
                // consumes only the start tag.
                reader.ReadStartElement();
                if (!isEmptyElement)
                {
                    // Each child element is skipped together with its whole subtree. The loop ends
                    // at the first node that is not an element, and ReadEndElement only succeeds
                    // if that node is this element's end tag.
                    while (reader.MoveToContent() == XmlNodeType.Element)
                    {
                        reader.Skip();
                    }
                    // Consumes the closing tag, so the next read begins after this Variable
                    // element.
                    reader.ReadEndElement();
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

        /// <summary>
        /// Read a <seealso cref="CustomDateTimeFormat"/> from a given XML file
        /// </summary>
        /// <param name="reader">XML file to read from</param>
        /// <returns>The <seealso cref="CustomDateTimeFormat"/> instance</returns>
        public CustomDateTimeFormat ReadCustomDateTimeFormat(XmlReader reader)
        {
            return null;
        }

        /// <summary>
        /// Read a <seealso cref="CustomDateTimeFormatEntry"/> from a given XML file
        /// </summary>
        /// <param name="reader">XML file to read from</param>
        /// <returns>The <seealso cref="CustomDateTimeFormatEntry"/> instance</returns>
        public CustomDateTimeFormatEntry ReadCustomDateTimeFormatEntry(XmlReader reader)
        {
            return null;
        }

        /// <summary>
        /// Each case casts the variable to the class that matches its Type and fills that class's
        /// properties. A Type with no case here keeps only its default state and Id.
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

                case VariableType.ExcelFile:
                    ReadVariableAttributes_ExcelFile(variable as ExcelFileVariable, reader);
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
            }
        }

        /// <summary>
        /// Read Boolean type variable attributes and properties
        /// </summary>
        /// <param name="variable">Current variable</param>
        /// <param name="reader">Reader at the current variable element</param>
        private void ReadVariableAttributes_Boolean(BooleanVariable variable, XmlReader reader)
        {
            // A Boolean variable reads only the null flag and the two sequence flags, with no
            // limits or increment.
            variable.AllowNull = FormatUtil.TryParseBool(reader[XML_ATTRIBUTE_ALLOW_NULL]);
            variable.IsSequence = FormatUtil.TryParseBool(reader[XML_ATTRIBUTE_IS_SEQUENCE]);
            variable.IsSequenceRecycling = FormatUtil.TryParseBool(reader[XML_ATTRIBUTE_IS_SEQUENCE_RECYCLING]);
        }

        /// <summary>
        /// Read DateTime type variable attributes and properties
        /// </summary>
        /// <param name="variable">Current variable</param>
        /// <param name="reader">Reader at the current variable element</param>
        private void ReadVariableAttributes_DateTime(DateTimeVariable variable, XmlReader reader)
        {
            // DateTime reads the most attributes of all types: flags, increment, limits, modifier,
            // reference names and both date formats.
            variable.AllowNull = FormatUtil.TryParseBool(reader[XML_ATTRIBUTE_ALLOW_NULL]);
            variable.IsSequence = FormatUtil.TryParseBool(reader[XML_ATTRIBUTE_IS_SEQUENCE]);
            variable.IsSequenceRecycling = FormatUtil.TryParseBool(reader[XML_ATTRIBUTE_IS_SEQUENCE_RECYCLING]);
            // The increment step is parsed as a double, so a fractional value such as "0.5" is
            // accepted as written.
            variable.IncrementSequenceValue = FormatUtil.TryParseDouble(reader[XML_ATTRIBUTE_INCREMENT_SEQUENCE_VALUE]);
            // The unit for the sequence increment falls back to Millisecond, which is passed to
            // TryParse as the default.
            variable.IncrementSequenceDateModifier = EnumUtil.TryParse(reader[XML_ATTRIBUTE_INCREMENT_SEQUENCE_DATE_MODIFIER], DateGeneratorInterval.Millisecond);
            // LimitationMin and LimitationMax are parsed as doubles for every type that reads
            // them, DateTime included.
            variable.LimitationMin = FormatUtil.TryParseDouble(reader[XML_ATTRIBUTE_LIMITATION_MIN]);
            variable.LimitationMax = FormatUtil.TryParseDouble(reader[XML_ATTRIBUTE_LIMITATION_MAX]);
            // DateModifier is parsed the same way as the increment modifier, with its own
            // Millisecond fallback.
            variable.DateModifier = EnumUtil.TryParse(reader[XML_ATTRIBUTE_DATE_MODIFIER], DateGeneratorInterval.Millisecond);
            // Reference and ReferenceVariable are copied as raw strings and are null when the
            // attribute is absent.
            variable.Reference = reader[XML_ATTRIBUTE_REFERENCE];
            variable.ReferenceVariable = reader[XML_ATTRIBUTE_REFERENCE_VARIABLE];
            // The input and output date formats are stored unparsed, so any format string is
            // accepted here without checking.
            variable.DateInputFormat = reader[XML_ATTRIBUTE_DATE_INPUT_FORMAT];
            variable.DateOutputFormat = reader[XML_ATTRIBUTE_DATE_OUTPUT_FORMAT];
        }

        /// <summary>
        /// Read Excel File type variable attributes and properties
        /// </summary>
        /// <param name="variable">Current variable</param>
        /// <param name="reader">Reader at the current variable element</param>
        private void ReadVariableAttributes_ExcelFile(ExcelFileVariable variable, XmlReader reader)
        {
            // An Excel-file variable shares the flags and limits, then adds the file location,
            // sheet and column.
            variable.AllowNull = FormatUtil.TryParseBool(reader[XML_ATTRIBUTE_ALLOW_NULL]);
            variable.IsSequence = FormatUtil.TryParseBool(reader[XML_ATTRIBUTE_IS_SEQUENCE]);
            variable.IsSequenceRecycling = FormatUtil.TryParseBool(reader[XML_ATTRIBUTE_IS_SEQUENCE_RECYCLING]);
            variable.LimitationMin = FormatUtil.TryParseDouble(reader[XML_ATTRIBUTE_LIMITATION_MIN]);
            variable.LimitationMax = FormatUtil.TryParseDouble(reader[XML_ATTRIBUTE_LIMITATION_MAX]);
            variable.FilePath = reader[XML_ATTRIBUTE_FILE_PATH];
            variable.WorksheetName = reader[XML_ATTRIBUTE_WORKSHEET_NAME];
            // ColumnId uses the one-argument TryParseInt overload, unlike DecimalScale, which
            // passes 0 explicitly.
            variable.ColumnId = FormatUtil.TryParseInt(reader[XML_ATTRIBUTE_COLUMN_ID]);
        }

        /// <summary>
        /// Read Numeric type variable attributes and properties
        /// </summary>
        /// <param name="variable">Current variable</param>
        /// <param name="reader">Reader at the current variable element</param>
        private void ReadVariableAttributes_Numeric(NumericVariable variable, XmlReader reader)
        {
            // Numeric variables read the sequence flags and increment like DateTime does, but they
            // have no date modifier or formats.
            variable.AllowNull = FormatUtil.TryParseBool(reader[XML_ATTRIBUTE_ALLOW_NULL]);
            variable.IsSequence = FormatUtil.TryParseBool(reader[XML_ATTRIBUTE_IS_SEQUENCE]);
            variable.IsSequenceRecycling = FormatUtil.TryParseBool(reader[XML_ATTRIBUTE_IS_SEQUENCE_RECYCLING]);
            variable.IncrementSequenceValue = FormatUtil.TryParseDouble(reader[XML_ATTRIBUTE_INCREMENT_SEQUENCE_VALUE]);
            variable.LimitationMin = FormatUtil.TryParseDouble(reader[XML_ATTRIBUTE_LIMITATION_MIN]);
            variable.LimitationMax = FormatUtil.TryParseDouble(reader[XML_ATTRIBUTE_LIMITATION_MAX]);
            // The attribute value is an integer with 0 passed as the fallback. For example,
            // DecimalPrecision="2" gives a DecimalScale of 2.
            variable.DecimalScale = FormatUtil.TryParseInt(reader[XML_ATTRIBUTE_DECIMAL_PRECISION], 0);
        }

        /// <summary>
        /// Read SQL Query type variable attributes and properties
        /// </summary>
        /// <param name="variable">Current variable</param>
        /// <param name="reader">Reader at the current variable element</param>
        private void ReadVariableAttributes_SQLQuery(SQLQueryVariable variable, XmlReader reader)
        {
            // An SQL-query variable shares the flags and limits, then adds the connection name and
            // the query text.
            variable.AllowNull = FormatUtil.TryParseBool(reader[XML_ATTRIBUTE_ALLOW_NULL]);
            variable.IsSequence = FormatUtil.TryParseBool(reader[XML_ATTRIBUTE_IS_SEQUENCE]);
            variable.IsSequenceRecycling = FormatUtil.TryParseBool(reader[XML_ATTRIBUTE_IS_SEQUENCE_RECYCLING]);
            variable.LimitationMin = FormatUtil.TryParseDouble(reader[XML_ATTRIBUTE_LIMITATION_MIN]);
            variable.LimitationMax = FormatUtil.TryParseDouble(reader[XML_ATTRIBUTE_LIMITATION_MAX]);
            variable.DatabaseConnectionName = reader[XML_ATTRIBUTE_DATABASE_CONNECTION_NAME];
            // The query text is copied exactly as it appears in the attribute, without being
            // parsed or checked here.
            variable.SQLQuery = reader[XML_ATTRIBUTE_SQL_QUERY];
        }

        /// <summary>
        /// Read Static type variable attributes and properties
        /// </summary>
        /// <param name="variable">Current variable</param>
        /// <param name="reader">Reader at the current variable element</param>
        private void ReadVariableAttributes_Static(StaticVariable variable, XmlReader reader)
        {
            // A Static variable reads only ValueContent, with no null flag, sequence settings or
            // limits.
            variable.ValueContent = reader[XML_ATTRIBUTE_VALUE_CONTENT];
        }

        /// <summary>
        /// Read String type variable attributes and properties
        /// </summary>
        /// <param name="variable">Current variable</param>
        /// <param name="reader">Reader at the current variable element</param>
        private void ReadVariableAttributes_String(StringVariable variable, XmlReader reader)
        {
            variable.AllowNull = FormatUtil.TryParseBool(reader[XML_ATTRIBUTE_ALLOW_NULL]);
            variable.LimitationMin = FormatUtil.TryParseDouble(reader[XML_ATTRIBUTE_LIMITATION_MIN]);
            variable.LimitationMax = FormatUtil.TryParseDouble(reader[XML_ATTRIBUTE_LIMITATION_MAX]);
            // No attribute controls this property, so every String variable read here has
            // uppercase letters turned on.
            variable.IncludeUppercaseLetter = true;
        }

        /// <summary>
        /// Read Substring type variable attributes and properties
        /// </summary>
        /// <param name="variable">Current variable</param>
        /// <param name="reader">Reader at the current variable element</param>
        private void ReadVariableAttributes_Substring(SubstringVariable variable, XmlReader reader)
        {
            // A Substring variable reads limits and the null flag, then the name of the variable
            // it draws its text from.
            variable.AllowNull = FormatUtil.TryParseBool(reader[XML_ATTRIBUTE_ALLOW_NULL]);
            variable.LimitationMin = FormatUtil.TryParseDouble(reader[XML_ATTRIBUTE_LIMITATION_MIN]);
            variable.LimitationMax = FormatUtil.TryParseDouble(reader[XML_ATTRIBUTE_LIMITATION_MAX]);
            // The source variable is stored only by name. Nothing here checks that a variable with
            // that name exists.
            variable.ReferenceVariable = reader[XML_ATTRIBUTE_REFERENCE_VARIABLE];
        }

        /// <summary>
        /// Read Table type variable attributes and properties
        /// </summary>
        /// <param name="variable">Current variable</param>
        /// <param name="reader">Reader at the current variable element</param>
        private void ReadVariableAttributes_Table(TableVariable variable, XmlReader reader)
        {
            // A Table variable shares the flags and limits. Its library path comes from
            // application settings rather than from the XML.
            variable.AllowNull = FormatUtil.TryParseBool(reader[XML_ATTRIBUTE_ALLOW_NULL]);
            variable.IsSequence = FormatUtil.TryParseBool(reader[XML_ATTRIBUTE_IS_SEQUENCE]);
            variable.IsSequenceRecycling = FormatUtil.TryParseBool(reader[XML_ATTRIBUTE_IS_SEQUENCE_RECYCLING]);
            variable.LimitationMin = FormatUtil.TryParseDouble(reader[XML_ATTRIBUTE_LIMITATION_MIN]);
            variable.LimitationMax = FormatUtil.TryParseDouble(reader[XML_ATTRIBUTE_LIMITATION_MAX]);

            // The library is found through the ReferenceSpecificationId application setting, not
            // the element, so this step depends on ApplicationContext.Instance and its AppSettings
            // being available when the reader runs.
            var getLibraryDocumentResult = LibraryUtil.GetLibraryDocument(ApplicationContext.Instance.AppSettings.GetAppSettingsEntry<string>(AppSettingType.ReferenceSpecificationId), null);
            // The path is null when the lookup returns null or reports that the document was not
            // found. Otherwise it takes the display name of the entry that was found.
            variable.LibraryFilePath = getLibraryDocumentResult != null && getLibraryDocumentResult.Found ? getLibraryDocumentResult.OpenSaveEntry.DisplayFullName : null;

            // TableId is copied as a raw string, after the library path has been set.
            variable.TableId = reader[XML_ATTRIBUTE_TABLE_ID];
        }

        /// <summary>
        /// Read Text File type variable attributes and properties
        /// </summary>
        /// <param name="variable">Current variable</param>
        /// <param name="reader">Reader at the current variable element</param>
        private void ReadVariableAttributes_TextFile(TextFileVariable variable, XmlReader reader)
        {
            // A text-file variable reads the same flags, limits, file path and column as the Excel
            // reader, with a column delimiter in place of the worksheet name.
            variable.AllowNull = FormatUtil.TryParseBool(reader[XML_ATTRIBUTE_ALLOW_NULL]);
            variable.IsSequence = FormatUtil.TryParseBool(reader[XML_ATTRIBUTE_IS_SEQUENCE]);
            variable.IsSequenceRecycling = FormatUtil.TryParseBool(reader[XML_ATTRIBUTE_IS_SEQUENCE_RECYCLING]);
            variable.LimitationMin = FormatUtil.TryParseDouble(reader[XML_ATTRIBUTE_LIMITATION_MIN]);
            variable.LimitationMax = FormatUtil.TryParseDouble(reader[XML_ATTRIBUTE_LIMITATION_MAX]);
            variable.FilePath = reader[XML_ATTRIBUTE_FILE_PATH];
            // The delimiter is kept as the raw attribute string, so escape sequences are not
            // interpreted here.
            variable.ColumnDelimiter = reader[XML_ATTRIBUTE_COLUMN_DELIMITER];
            variable.ColumnId = FormatUtil.TryParseInt(reader[XML_ATTRIBUTE_COLUMN_ID]);
        }

        #endregion METHODS
    }
}
