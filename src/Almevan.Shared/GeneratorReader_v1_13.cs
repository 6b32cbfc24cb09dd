/*
 * Turns one Variable XML element into a typed variable object, taking all its settings from the
 * element's attributes. ReadVariable checks that the reader sits on a Variable element and picks
 * the variable type from GeneratorType. It builds a default instance of that type, sets its Id and
 * hands it to ReadVariableAttributes, which sends it to one per-type method that copies the
 * matching attributes. Child elements are skipped, so only attributes carry data. The SQLQuery and
 * Table readers also read or write shared application state through ApplicationContext.Instance.
 */
using Almevan.Shared.Util;
using System;
using System.Xml;
using Almevan.Shared.Entity;

namespace Almevan.Shared
{
    /// <summary>
    /// Implements IGeneratorReader. Of its members, only ReadVariable and its private helpers below
    /// read anything from the XML.
    /// </summary>
    public class GeneratorReader_v1_13 : IGeneratorReader
    {
        /// <summary>
        /// XmlReader's string indexer matches attribute names case-sensitively, so these constants
        /// must match the XML exactly. A mismatched name reads as an absent attribute, which the
        /// indexer returns as null.
        /// </summary>
        public const string XML_ATTRIBUTE_ID = "Id";
        public const string XML_ATTRIBUTE_GENERATOR_TYPE = "GeneratorType";

        public const string XML_ATTRIBUTE_VALUE_CONTENT = "ValueContent";

        public const string XML_ATTRIBUTE_LIMITATION_MIN = "LimitationMin";
        public const string XML_ATTRIBUTE_LIMITATION_MAX = "LimitationMax";
        /// <summary>
        /// The value read under this name is stored in NumericVariable.DecimalScale, not in a
        /// property with the same name.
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
        public const string XML_ATTRIBUTE_DB_PROVIDER = "DbProvider";
        public const string XML_ATTRIBUTE_DB_SERVER = "DbServer";
        public const string XML_ATTRIBUTE_DB_SCHEMA = "DbSchema";
        public const string XML_ATTRIBUTE_DB_USER = "DbUser";
        public const string XML_ATTRIBUTE_DB_PASSWORD = "DbPassword";
        public const string XML_ATTRIBUTE_SQL_QUERY = "SQLQuery";
        public const string XML_ATTRIBUTE_FILE_PATH = "FilePath";
        public const string XML_ATTRIBUTE_WORKSHEET_NAME = "WorksheetName";
        public const string XML_ATTRIBUTE_COLUMN_ID = "ColumnId";
        public const string XML_ATTRIBUTE_COLUMN_DELIMITER = "ColumnDelimiter";

        /// <summary>
        /// ReadVariable compares this against LocalName, so a namespace prefix on the element does
        /// not affect the match.
        /// </summary>
        public const string XML_ELEMENT_VARIABLE = "Variable";

        public Generator ReadGenerator(XmlReader reader)
        {
            return null;
        }
        public GeneratorPreprocessor ReadGeneratorPreprocessor(XmlReader reader)
        {
            return null;
        }
        public Variable ReadVariable(XmlReader reader)
        {
            // This Static default is returned unchanged when the reader is not on a Variable
            // element, and nothing in the reader is consumed in that case.
            Variable variable = Variable.GetDefaultInstance(VariableType.Static);
            // MoveToContent skips whitespace, comments and processing instructions. If the reader
            // is on an attribute, it moves back to the owning element first.
            if (reader.MoveToContent() == XmlNodeType.Element && reader.LocalName == XML_ELEMENT_VARIABLE)
            {
                // This is captured before ReadStartElement moves the reader away. For an empty
                // element such as <Variable Id="x"/> there is no end tag, so ReadEndElement must
                // not be called.
                bool isEmptyElement = reader.IsEmptyElement;
                // A GeneratorType of "Decimal" is rewritten to "Numeric" before parsing, so it
                // yields a NumericVariable. Other names such as "Boolean" are parsed as they are.
                // An absent attribute gives null, which is passed to TryParse with Static as the
                // fallback argument.
                variable = Variable.GetDefaultInstance((reader[XML_ATTRIBUTE_GENERATOR_TYPE] == "Decimal" ? VariableType.Numeric.ToString() : reader[XML_ATTRIBUTE_GENERATOR_TYPE]).TryParse(VariableType.Static));
                variable.Id = reader[XML_ATTRIBUTE_ID];
                // Attributes are read here because the reader is still on the start tag. After
                // ReadStartElement they are no longer reachable through the indexer.
                ReadVariableAttributes(variable, reader);
                reader.ReadStartElement();
                if (!isEmptyElement)
                {
                    // Every child element, with its subtree, is skipped. This leaves the reader on
                    // the end tag, so after ReadEndElement the caller continues at the next
                    // sibling.
                    while (reader.MoveToContent() == XmlNodeType.Element)
                    {
                        reader.Skip();
                    }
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
        public CustomDateTimeFormat ReadCustomDateTimeFormat(XmlReader reader)
        {
            return null;
        }
        public CustomDateTimeFormatEntry ReadCustomDateTimeFormatEntry(XmlReader reader)
        {
            return null;
        }

        /// <summary>
        /// Dispatches on the Type of the instance built in ReadVariable. A type with no case here
        /// keeps its default values apart from Id.
        /// </summary>
        private void ReadVariableAttributes(Variable variable, XmlReader reader)
        {
            switch (variable.Type)
            {
                case VariableType.Static: ReadVariableAttributes_Static((variable as StaticVariable), reader); break;
                case VariableType.Boolean: ReadVariableAttributes_Boolean((variable as BooleanVariable), reader); break;
                case VariableType.DateTime: ReadVariableAttributes_DateTime((variable as DateTimeVariable), reader); break;
                case VariableType.ExcelFile: ReadVariableAttributes_ExcelFile((variable as ExcelFileVariable), reader); break;
                case VariableType.Numeric: ReadVariableAttributes_Numeric((variable as NumericVariable), reader); break;
                case VariableType.String: ReadVariableAttributes_String((variable as StringVariable), reader); break;
                case VariableType.Substring: ReadVariableAttributes_Substring((variable as SubstringVariable), reader); break;
                case VariableType.Table: ReadVariableAttributes_Table((variable as TableVariable), reader); break;
                case VariableType.TextFile: ReadVariableAttributes_TextFile((variable as TextFileVariable), reader); break;
                case VariableType.SQLQuery: ReadVariableAttributes_SQLQuery((variable as SQLQueryVariable), reader); break;
            }
        }

        /// <summary>
        /// Reads only the null and sequence flags. A Boolean variable has no limits or reference
        /// attributes.
        /// </summary>
        private void ReadVariableAttributes_Boolean(BooleanVariable variable, XmlReader reader)
        {
            variable.AllowNull = (reader[XML_ATTRIBUTE_ALLOW_NULL]).TryParseBool();
            variable.IsSequence = (reader[XML_ATTRIBUTE_IS_SEQUENCE]).TryParseBool();
            variable.IsSequenceRecycling = (reader[XML_ATTRIBUTE_IS_SEQUENCE_RECYCLING]).TryParseBool();
        }
        /// <summary>
        /// Both date modifiers pass Millisecond as their TryParse fallback. Reference,
        /// ReferenceVariable and the two format strings are copied raw, so they stay null when
        /// absent.
        /// </summary>
        private void ReadVariableAttributes_DateTime(DateTimeVariable variable, XmlReader reader)
        {
            variable.AllowNull = (reader[XML_ATTRIBUTE_ALLOW_NULL]).TryParseBool();
            variable.IsSequence = (reader[XML_ATTRIBUTE_IS_SEQUENCE]).TryParseBool();
            variable.IsSequenceRecycling = (reader[XML_ATTRIBUTE_IS_SEQUENCE_RECYCLING]).TryParseBool();
            variable.IncrementSequenceValue = (reader[XML_ATTRIBUTE_INCREMENT_SEQUENCE_VALUE]).TryParseDouble();
            // The sequence step is split into a number and a unit. For example,
            // IncrementSequenceValue="2" with IncrementSequenceDateModifier="Day" would give the
            // value 2.0 and the Day interval, if DateGeneratorInterval has such a member.
            variable.IncrementSequenceDateModifier = (reader[XML_ATTRIBUTE_INCREMENT_SEQUENCE_DATE_MODIFIER]).TryParse(DateGeneratorInterval.Millisecond);
            variable.LimitationMin = (reader[XML_ATTRIBUTE_LIMITATION_MIN]).TryParseDouble();
            variable.LimitationMax = (reader[XML_ATTRIBUTE_LIMITATION_MAX]).TryParseDouble();
            variable.DateModifier = (reader[XML_ATTRIBUTE_DATE_MODIFIER]).TryParse(DateGeneratorInterval.Millisecond);
            variable.Reference = (reader[XML_ATTRIBUTE_REFERENCE]);
            variable.ReferenceVariable = (reader[XML_ATTRIBUTE_REFERENCE_VARIABLE]);
            variable.DateInputFormat = (reader[XML_ATTRIBUTE_DATE_INPUT_FORMAT]);
            variable.DateOutputFormat = (reader[XML_ATTRIBUTE_DATE_OUTPUT_FORMAT]);
        }
        /// <summary>
        /// ColumnId is parsed as an int here, while FilePath and WorksheetName are kept as raw
        /// strings.
        /// </summary>
        private void ReadVariableAttributes_ExcelFile(ExcelFileVariable variable, XmlReader reader)
        {
            variable.AllowNull = (reader[XML_ATTRIBUTE_ALLOW_NULL]).TryParseBool();
            variable.IsSequence = (reader[XML_ATTRIBUTE_IS_SEQUENCE]).TryParseBool();
            variable.IsSequenceRecycling = (reader[XML_ATTRIBUTE_IS_SEQUENCE_RECYCLING]).TryParseBool();
            variable.LimitationMin = (reader[XML_ATTRIBUTE_LIMITATION_MIN]).TryParseDouble();
            variable.LimitationMax = (reader[XML_ATTRIBUTE_LIMITATION_MAX]).TryParseDouble();
            variable.FilePath = (reader[XML_ATTRIBUTE_FILE_PATH]);
            variable.WorksheetName = (reader[XML_ATTRIBUTE_WORKSHEET_NAME]);
            variable.ColumnId = (reader[XML_ATTRIBUTE_COLUMN_ID]).TryParseInt();
        }
        /// <summary>
        /// This method also handles elements whose GeneratorType is "Decimal", because of the
        /// rewrite in ReadVariable.
        /// </summary>
        private void ReadVariableAttributes_Numeric(NumericVariable variable, XmlReader reader)
        {
            variable.AllowNull = (reader[XML_ATTRIBUTE_ALLOW_NULL]).TryParseBool();
            variable.IsSequence = (reader[XML_ATTRIBUTE_IS_SEQUENCE]).TryParseBool();
            variable.IsSequenceRecycling = (reader[XML_ATTRIBUTE_IS_SEQUENCE_RECYCLING]).TryParseBool();
            variable.IncrementSequenceValue = (reader[XML_ATTRIBUTE_INCREMENT_SEQUENCE_VALUE]).TryParseDouble();
            variable.LimitationMin = (reader[XML_ATTRIBUTE_LIMITATION_MIN]).TryParseDouble();
            variable.LimitationMax = (reader[XML_ATTRIBUTE_LIMITATION_MAX]).TryParseDouble();
            // The DecimalPrecision attribute fills DecimalScale, with 0 passed as the fallback
            // argument.
            variable.DecimalScale = (reader[XML_ATTRIBUTE_DECIMAL_PRECISION]).TryParseInt(0);
        }
        /// <summary>
        /// Besides setting fields on the variable, this method registers a connection in shared
        /// settings.
        /// </summary>
        private void ReadVariableAttributes_SQLQuery(SQLQueryVariable variable, XmlReader reader)
        {
            variable.AllowNull = (reader[XML_ATTRIBUTE_ALLOW_NULL]).TryParseBool();
            variable.IsSequence = (reader[XML_ATTRIBUTE_IS_SEQUENCE]).TryParseBool();
            variable.IsSequenceRecycling = (reader[XML_ATTRIBUTE_IS_SEQUENCE_RECYCLING]).TryParseBool();
            variable.LimitationMin = (reader[XML_ATTRIBUTE_LIMITATION_MIN]).TryParseDouble();
            variable.LimitationMax = (reader[XML_ATTRIBUTE_LIMITATION_MAX]).TryParseDouble();
            // The five connection attributes go, as raw strings, to the shared CommonSettings
            // instance. The name that AddDatabaseConnection returns is what links the variable to
            // that connection, so the settings object must exist before variables are read.
            variable.DatabaseConnectionName = ApplicationContext.Instance.CommonSettings.AddDatabaseConnection(reader[XML_ATTRIBUTE_DB_PROVIDER], reader[XML_ATTRIBUTE_DB_SERVER], reader[XML_ATTRIBUTE_DB_SCHEMA], reader[XML_ATTRIBUTE_DB_USER], reader[XML_ATTRIBUTE_DB_PASSWORD]);
            variable.SQLQuery = reader[XML_ATTRIBUTE_SQL_QUERY];
        }
        /// <summary>
        /// Only ValueContent is read, as a raw string, and it is null when the attribute is absent.
        /// </summary>
        private void ReadVariableAttributes_Static(StaticVariable variable, XmlReader reader)
        {
            variable.ValueContent = reader[XML_ATTRIBUTE_VALUE_CONTENT];
        }
        /// <summary>
        /// Only the null flag and the two limits come from the XML.
        /// </summary>
        private void ReadVariableAttributes_String(StringVariable variable, XmlReader reader)
        {
            variable.AllowNull = (reader[XML_ATTRIBUTE_ALLOW_NULL]).TryParseBool();
            variable.LimitationMin = (reader[XML_ATTRIBUTE_LIMITATION_MIN]).TryParseDouble();
            variable.LimitationMax = (reader[XML_ATTRIBUTE_LIMITATION_MAX]).TryParseDouble();
            // This is set to true for every String variable, whatever the XML contains.
            variable.IncludeUppercaseLetter = true;
        }
        /// <summary>
        /// ReferenceVariable is kept as a raw string. Nothing here resolves it against other
        /// variables.
        /// </summary>
        private void ReadVariableAttributes_Substring(SubstringVariable variable, XmlReader reader)
        {
            variable.AllowNull = (reader[XML_ATTRIBUTE_ALLOW_NULL]).TryParseBool();
            variable.LimitationMin = (reader[XML_ATTRIBUTE_LIMITATION_MIN]).TryParseDouble();
            variable.LimitationMax = (reader[XML_ATTRIBUTE_LIMITATION_MAX]).TryParseDouble();
            variable.ReferenceVariable = (reader[XML_ATTRIBUTE_REFERENCE_VARIABLE]);
        }
        /// <summary>
        /// The library path comes from application settings rather than from this element.
        /// </summary>
        private void ReadVariableAttributes_Table(TableVariable variable, XmlReader reader)
        {
            variable.AllowNull = (reader[XML_ATTRIBUTE_ALLOW_NULL]).TryParseBool();
            variable.IsSequence = (reader[XML_ATTRIBUTE_IS_SEQUENCE]).TryParseBool();
            variable.IsSequenceRecycling = (reader[XML_ATTRIBUTE_IS_SEQUENCE_RECYCLING]).TryParseBool();
            variable.LimitationMin = (reader[XML_ATTRIBUTE_LIMITATION_MIN]).TryParseDouble();
            variable.LimitationMax = (reader[XML_ATTRIBUTE_LIMITATION_MAX]).TryParseDouble();
            // The library document is looked up from the ReferenceSpecificationId app setting, so
            // every Table variable read here gets the same lookup, whatever the element contains.
            GetLibraryDocumentResult libraryResult = LibraryUtil.GetLibraryDocument(ApplicationContext.Instance.AppSettings.GetAppSettingsEntry<string>(AppSettingType.ReferenceSpecificationId));
            // LibraryFilePath is null when the lookup returns null or reports Found as false.
            // Otherwise it takes the display name of the entry that was found.
            variable.LibraryFilePath = (libraryResult != null && libraryResult.Found) ? libraryResult.OpenSaveEntry.DisplayFullName : null;
            variable.TableId = reader[XML_ATTRIBUTE_TABLE_ID];
        }
        /// <summary>
        /// This mirrors the Excel reader, with ColumnDelimiter in place of WorksheetName. The
        /// delimiter is kept as a raw string and ColumnId is parsed as an int.
        /// </summary>
        private void ReadVariableAttributes_TextFile(TextFileVariable variable, XmlReader reader)
        {
            variable.AllowNull = (reader[XML_ATTRIBUTE_ALLOW_NULL]).TryParseBool();
            variable.IsSequence = (reader[XML_ATTRIBUTE_IS_SEQUENCE]).TryParseBool();
            variable.IsSequenceRecycling = (reader[XML_ATTRIBUTE_IS_SEQUENCE_RECYCLING]).TryParseBool();
            variable.LimitationMin = (reader[XML_ATTRIBUTE_LIMITATION_MIN]).TryParseDouble();
            variable.LimitationMax = (reader[XML_ATTRIBUTE_LIMITATION_MAX]).TryParseDouble();
            variable.FilePath = (reader[XML_ATTRIBUTE_FILE_PATH]);
            variable.ColumnDelimiter = (reader[XML_ATTRIBUTE_COLUMN_DELIMITER]);
            variable.ColumnId = (reader[XML_ATTRIBUTE_COLUMN_ID]).TryParseInt();
        }
    }
}
