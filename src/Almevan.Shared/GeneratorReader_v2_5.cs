/*
 * Reads one Variable element from an XML stream into a typed Variable entity, as the
 * IGeneratorReader implementation for this file layout. ReadVariable checks the current node and
 * maps the GeneratorType attribute onto a VariableType, folding older type names onto current
 * ones. It then builds a default instance of that type and passes it to ReadVariableAttributes,
 * which switches on the type to a per-type helper that copies XML attributes onto properties.
 * Child elements are skipped, so only the attributes on the Variable element carry data. On a
 * match, the reader is left just past the element.
 */
using Almevan.Shared.Util;
using System;
using System.Linq;
using System.Xml;
using Almevan.Shared.Entity;

namespace Almevan.Shared
{
    public class GeneratorReader_v2_5 : IGeneratorReader
    {
        /// <summary>
        /// Attribute names looked up on the Variable element through the XmlReader indexer, which
        /// returns null when an attribute is absent. Each per-type helper reads only the subset its
        /// variable type uses.
        /// </summary>
        public const string XML_ATTRIBUTE_ID = "Id";
        public const string XML_ATTRIBUTE_GENERATOR_TYPE = "GeneratorType";
        //Variable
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
        public const string XML_ATTRIBUTE_SERVER_FILE_PATH = "ServerFilePath";
        public const string XML_ATTRIBUTE_WORKSHEET_NAME = "WorksheetName";
        public const string XML_ATTRIBUTE_COLUMN_ID = "ColumnId";
        public const string XML_ATTRIBUTE_COLUMN_DELIMITER = "ColumnDelimiter";
        public const string XML_ATTRIBUTE_ENCRYPTION_KEY = "EncryptionKey";
        public const string XML_ATTRIBUTE_SEGMENT = "Segment";
        public const string XML_ATTRIBUTE_FIELD = "Field";
        public const string XML_ATTRIBUTE_COMPONENT = "Component";
        public const string XML_ATTRIBUTE_SUB_COMPONENT = "SubComponent";

        /// <summary>
        /// Local name the current node must have before ReadVariable reads anything; any other
        /// element yields the static default variable.
        /// </summary>
        public const string XML_ELEMENT_VARIABLE = "Variable";

        #region IGeneratorReader Methods : Generator Methods

        /// <summary>
        /// Both methods return null for any input, so callers get no Generator or
        /// GeneratorPreprocessor from this reader.
        /// </summary>
        public Generator ReadGenerator(XmlReader reader) => null;
        public GeneratorPreprocessor ReadGeneratorPreprocessor(XmlReader reader) => null;

        public Variable ReadVariable(XmlReader reader)
        {
            // This Static default is what the caller receives when the current content node is not
            // a Variable element; in that case the reader is moved only by MoveToContent.
            Variable variable = Variable.GetDefaultInstance(VariableType.Static);

            if (reader.MoveToContent() == XmlNodeType.Element && reader.LocalName == XML_ELEMENT_VARIABLE)
            {
                // Captured before ReadStartElement, because afterwards IsEmptyElement would
                // describe the next node. For an empty element such as <Variable .../>,
                // ReadStartElement consumes the whole element, and calling ReadEndElement would
                // then fail.
                bool isEmpty = reader.IsEmptyElement;

                // Both UnstructuredData and the older name FreeTextReplacer map to
                // UnstructuredData; any other value passes through unchanged.
                string generatorType = reader[XML_ATTRIBUTE_GENERATOR_TYPE] == VariableType.UnstructuredData.ToString() 
                                       ||  reader[XML_ATTRIBUTE_GENERATOR_TYPE] == "FreeTextReplacer"
                    ? VariableType.UnstructuredData.ToString()
                    : reader[XML_ATTRIBUTE_GENERATOR_TYPE];
                // Second alias step: "Decimal" becomes "Numeric", so a file with
                // GeneratorType="Decimal" yields a NumericVariable and reads the numeric
                // attributes.
                generatorType = generatorType == "Decimal" ? VariableType.Numeric.ToString() : generatorType; // Back compatibility
                variable = Variable.GetDefaultInstance(generatorType.TryParse(VariableType.Static));
                variable.Id = reader[XML_ATTRIBUTE_ID];

                // Attributes are read while the reader is still positioned on the start tag,
                // because the indexer reads attributes of the current element only.
                ReadVariableAttributes(variable, reader);

                reader.ReadStartElement();
                // now read the inner xml and skip
                if (!isEmpty)
                {
                    // MoveToContent skips whitespace and comments, and each child element is
                    // skipped whole with its subtree. The loop stops at the first non-element
                    // node, which must be the end tag. Text content would reach ReadEndElement,
                    // which throws XmlException.
                    while (reader.MoveToContent() == XmlNodeType.Element)
                    {
                        reader.Skip();
                    }
                    reader.ReadEndElement();
                }
            }
            return variable;
        }

        /// <summary>
        /// The filter-pattern and custom date-time format readers also return null for any input.
        /// </summary>
        public VariableFilterPattern ReadVariableFilterPattern(XmlReader reader) => null;

        public VariableFilterPatternEntry ReadVariableFilterPatternEntry(XmlReader reader) => null;

        public CustomDateTimeFormat ReadCustomDateTimeFormat(XmlReader reader) => null;

        public CustomDateTimeFormatEntry ReadCustomDateTimeFormatEntry(XmlReader reader) => null;

        #region Variable Methods

        /// <summary>
        /// Dispatches on the Type set by GetDefaultInstance. Each case casts with as, so it relies
        /// on that factory having built the matching subclass. LoremIpsum, and any type without a
        /// case, gets no attributes beyond the Id set in ReadVariable.
        /// </summary>
        private void ReadVariableAttributes(Variable variable, XmlReader reader)
        {
            #region Change Type to Custom
            VariableType variableTypes = variable.Type;
            switch (variableTypes)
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
                case VariableType.LoremIpsum:
                    break;
            }
            #endregion
        }

        /// <summary>
        /// Boolean variables read only the null and sequence flags; the string-to-bool conversion
        /// comes from the Util extension TryParseBool.
        /// </summary>
        private void ReadVariableAttributes_Boolean(BooleanVariable variable, XmlReader reader)
        {
            variable.AllowNull = reader[XML_ATTRIBUTE_ALLOW_NULL].TryParseBool();
            variable.IsSequence = reader[XML_ATTRIBUTE_IS_SEQUENCE].TryParseBool();
            variable.IsSequenceRecycling = reader[XML_ATTRIBUTE_IS_SEQUENCE_RECYCLING].TryParseBool();
        }

        /// <summary>
        /// DateTime reads the fullest attribute set. The two interval attributes use Millisecond as
        /// their parse default, and DateReferenceBase defaults to Now. Reference, ReferenceVariable
        /// and both formats are copied as raw strings, null when absent.
        /// </summary>
        private void ReadVariableAttributes_DateTime(DateTimeVariable variable, XmlReader reader)
        {
            variable.AllowNull = reader[XML_ATTRIBUTE_ALLOW_NULL].TryParseBool();
            variable.IsSequence = reader[XML_ATTRIBUTE_IS_SEQUENCE].TryParseBool();
            variable.IsSequenceRecycling = reader[XML_ATTRIBUTE_IS_SEQUENCE_RECYCLING].TryParseBool();
            // The increment and limits are parsed as doubles, so the same attributes serve numeric
            // and date-based sequences.
            variable.IncrementSequenceValue = reader[XML_ATTRIBUTE_INCREMENT_SEQUENCE_VALUE].TryParseDouble();
            variable.IncrementSequenceDateModifier = reader[XML_ATTRIBUTE_INCREMENT_SEQUENCE_DATE_MODIFIER].TryParse(DateGeneratorInterval.Millisecond);
            variable.LimitationMin = reader[XML_ATTRIBUTE_LIMITATION_MIN].TryParseDouble();
            variable.LimitationMax = reader[XML_ATTRIBUTE_LIMITATION_MAX].TryParseDouble();
            variable.DateModifier = reader[XML_ATTRIBUTE_DATE_MODIFIER].TryParse(DateGeneratorInterval.Millisecond);
            variable.DateReferenceBase = reader[XML_ATTRIBUTE_DATE_REFERENCE_BASE].TryParse(DateGeneratorReferenceBase.Now);
            variable.Reference = reader[XML_ATTRIBUTE_REFERENCE];
            variable.ReferenceVariable = reader[XML_ATTRIBUTE_REFERENCE_VARIABLE];
            variable.DateInputFormat = reader[XML_ATTRIBUTE_DATE_INPUT_FORMAT];
            variable.DateOutputFormat = reader[XML_ATTRIBUTE_DATE_OUTPUT_FORMAT];
        }

        /// <summary>
        /// Decrypt and encrypt variables copy only the EncryptionKey attribute, unparsed.
        /// </summary>
        private void ReadVariableAttributes_DecryptValue(DecryptValueVariable variable, XmlReader reader)
        {
            variable.EncryptionKey = reader[XML_ATTRIBUTE_ENCRYPTION_KEY];
        }

        private void ReadVariableAttributes_EncryptValue(EncryptValueVariable variable, XmlReader reader)
        {
            variable.EncryptionKey = reader[XML_ATTRIBUTE_ENCRYPTION_KEY];
        }

        /// <summary>
        /// Excel file variables combine the common null, sequence and limit attributes with file
        /// location, worksheet and column selection.
        /// </summary>
        private void ReadVariableAttributes_ExcelFile(ExcelFileVariable variable, XmlReader reader)
        {
            variable.AllowNull = reader[XML_ATTRIBUTE_ALLOW_NULL].TryParseBool();
            variable.IsSequence = reader[XML_ATTRIBUTE_IS_SEQUENCE].TryParseBool();
            variable.IsSequenceRecycling = reader[XML_ATTRIBUTE_IS_SEQUENCE_RECYCLING].TryParseBool();
            variable.LimitationMin = reader[XML_ATTRIBUTE_LIMITATION_MIN].TryParseDouble();
            variable.LimitationMax = reader[XML_ATTRIBUTE_LIMITATION_MAX].TryParseDouble();
            variable.FilePath = reader[XML_ATTRIBUTE_FILE_PATH];
            // ServerFilePath takes precedence whenever it is non-empty. For example,
            // ServerFilePath="" with LibraryFilePath="a.xlsx" gives "a.xlsx". If both are absent,
            // the property is null.
            variable.LibraryFilePath = !string.IsNullOrEmpty(reader[XML_ATTRIBUTE_SERVER_FILE_PATH]) ?
                                       reader[XML_ATTRIBUTE_SERVER_FILE_PATH] :
                                       reader[XML_ATTRIBUTE_LIBRARY_FILE_PATH];
            variable.WorksheetName = reader[XML_ATTRIBUTE_WORKSHEET_NAME];
            // ColumnId is parsed with no explicit default, unlike the HL7 component indexes.
            variable.ColumnId = reader[XML_ATTRIBUTE_COLUMN_ID].TryParseInt();
        }

        /// <summary>
        /// Segment is a raw string, and Field is parsed without an explicit default. Component and
        /// SubComponent default to -1 when missing or unparsable, so 0 stays distinct from an
        /// absent value.
        /// </summary>
        private void ReadVariableAttributes_HL7Field(HL7FieldVariable variable, XmlReader reader)
        {
            variable.Segment = reader[XML_ATTRIBUTE_SEGMENT];
            variable.Field = reader[XML_ATTRIBUTE_FIELD].TryParseInt();
            variable.Component = reader[XML_ATTRIBUTE_COMPONENT].TryParseInt(-1);
            variable.SubComponent = reader[XML_ATTRIBUTE_SUB_COMPONENT].TryParseInt(-1);
        }

        /// <summary>
        /// KeepOriginal has no attributes to read; only the Id set in ReadVariable applies.
        /// </summary>
        private void ReadVariableAttributes_KeepOriginal(KeepOriginalVariable variable, XmlReader reader)
        {
        }

        private void ReadVariableAttributes_Numeric(NumericVariable variable, XmlReader reader)
        {
            variable.AllowNull = reader[XML_ATTRIBUTE_ALLOW_NULL].TryParseBool();
            variable.IsSequence = reader[XML_ATTRIBUTE_IS_SEQUENCE].TryParseBool();
            variable.IsSequenceRecycling = reader[XML_ATTRIBUTE_IS_SEQUENCE_RECYCLING].TryParseBool();
            variable.IncrementSequenceValue = reader[XML_ATTRIBUTE_INCREMENT_SEQUENCE_VALUE].TryParseDouble();
            variable.LimitationMin = reader[XML_ATTRIBUTE_LIMITATION_MIN].TryParseDouble();
            variable.LimitationMax = reader[XML_ATTRIBUTE_LIMITATION_MAX].TryParseDouble();
            // The DecimalPrecision attribute feeds DecimalScale, defaulting to 0. For example,
            // DecimalPrecision="2" sets DecimalScale to 2, and a missing attribute sets 0.
            variable.DecimalScale = reader[XML_ATTRIBUTE_DECIMAL_PRECISION].TryParseInt(0);
        }

        /// <summary>
        /// The connection name and query text are copied verbatim from the attributes.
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
        /// Static variables carry only their literal ValueContent, which is null when the attribute
        /// is missing.
        /// </summary>
        private void ReadVariableAttributes_Static(StaticVariable variable, XmlReader reader)
        {
            variable.ValueContent = reader[XML_ATTRIBUTE_VALUE_CONTENT];
        }

        private void ReadVariableAttributes_String(StringVariable variable, XmlReader reader)
        {
            variable.AllowNull = reader[XML_ATTRIBUTE_ALLOW_NULL].TryParseBool();
            variable.LimitationMin = reader[XML_ATTRIBUTE_LIMITATION_MIN].TryParseDouble();
            variable.LimitationMax = reader[XML_ATTRIBUTE_LIMITATION_MAX].TryParseDouble();
            // Set to true for every string variable read here, whatever the XML contains; no
            // attribute controls it.
            variable.IncludeUppercaseLetter = true;
        }

        private void ReadVariableAttributes_Substring(SubstringVariable variable, XmlReader reader)
        {
            // Substring variables read null and limit settings plus the name of the variable they
            // take their text from.
            variable.AllowNull = reader[XML_ATTRIBUTE_ALLOW_NULL].TryParseBool();
            variable.LimitationMin = reader[XML_ATTRIBUTE_LIMITATION_MIN].TryParseDouble();
            variable.LimitationMax = reader[XML_ATTRIBUTE_LIMITATION_MAX].TryParseDouble();
            variable.ReferenceVariable = reader[XML_ATTRIBUTE_REFERENCE_VARIABLE];
        }

        private void ReadVariableAttributes_Table(TableVariable variable, XmlReader reader)
        {
            variable.AllowNull = reader[XML_ATTRIBUTE_ALLOW_NULL].TryParseBool();
            variable.IsSequence = reader[XML_ATTRIBUTE_IS_SEQUENCE].TryParseBool();
            variable.IsSequenceRecycling = reader[XML_ATTRIBUTE_IS_SEQUENCE_RECYCLING].TryParseBool();
            variable.LimitationMin = reader[XML_ATTRIBUTE_LIMITATION_MIN].TryParseDouble();
            variable.LimitationMax = reader[XML_ATTRIBUTE_LIMITATION_MAX].TryParseDouble();
            // LibraryFilePath does not come from the XML here. It is looked up through the
            // application-wide ReferenceSpecificationId setting, so ApplicationContext.Instance
            // must be initialised before a table variable is read.
            GetLibraryDocumentResult result = LibraryUtil.GetLibraryDocument(ApplicationContext.Instance.AppSettings.GetAppSettingsEntry<string>(AppSettingType.ReferenceSpecificationId), null);
            // When the lookup returns null or reports not Found, the path is null rather than left
            // at its default.
            variable.LibraryFilePath = result != null && result.Found ? result.OpenSaveEntry.DisplayFullName : null;
            variable.TableId = reader[XML_ATTRIBUTE_TABLE_ID];
        }

        /// <summary>
        /// Text file variables mirror the Excel reader, with a ColumnDelimiter in place of a
        /// worksheet name. ServerFilePath is again preferred over LibraryFilePath when it is
        /// non-empty.
        /// </summary>
        private void ReadVariableAttributes_TextFile(TextFileVariable variable, XmlReader reader)
        {
            variable.AllowNull = reader[XML_ATTRIBUTE_ALLOW_NULL].TryParseBool();
            variable.IsSequence = reader[XML_ATTRIBUTE_IS_SEQUENCE].TryParseBool();
            variable.IsSequenceRecycling = reader[XML_ATTRIBUTE_IS_SEQUENCE_RECYCLING].TryParseBool();
            variable.LimitationMin = reader[XML_ATTRIBUTE_LIMITATION_MIN].TryParseDouble();
            variable.LimitationMax = reader[XML_ATTRIBUTE_LIMITATION_MAX].TryParseDouble();
            variable.FilePath = reader[XML_ATTRIBUTE_FILE_PATH];
            variable.LibraryFilePath = !string.IsNullOrEmpty(reader[XML_ATTRIBUTE_SERVER_FILE_PATH]) ?
                                       reader[XML_ATTRIBUTE_SERVER_FILE_PATH] :
                                       reader[XML_ATTRIBUTE_LIBRARY_FILE_PATH];
            variable.ColumnDelimiter = reader[XML_ATTRIBUTE_COLUMN_DELIMITER];
            variable.ColumnId = reader[XML_ATTRIBUTE_COLUMN_ID].TryParseInt();
        }

        /// <summary>
        /// No attributes are read; a FreeTextReplacer or UnstructuredData element yields just a
        /// default UnstructuredDataVariable with its Id.
        /// </summary>
        private void ReadVariableAttributes_UnstructuredData(UnstructuredDataVariable variable,
                                                         XmlReader reader)
        {
        }

        #endregion
        #endregion
    }
}
