/*
 * Builds typed variable definitions from a Variable element in an XML stream. ReadVariable
 * positions the reader on the element and picks the variable kind from the GeneratorType
 * attribute. ReadVariableAttributes then dispatches on the resulting Type to one helper per kind,
 * which copies that kind's attributes onto the object. Child elements are skipped, and the reader
 * is left just past the element. The other interface members return null without touching the
 * reader.
 */
using Almevan.Shared.Util;
using System;
using System.Linq;
using System.Xml;
using Almevan.Shared.Entity;

namespace Almevan.Shared
{
  public class GeneratorReader_v1_28 : IGeneratorReader
  {
    /// <summary>
    /// Attribute names looked up on the Variable element. Each per-kind helper reads only the
    /// subset that applies to its kind, so any other attributes present are ignored. XmlReader's
    /// indexer returns null for an attribute that is absent, and that null is what the parsers or
    /// string properties receive.
    /// </summary>
    public const string XML_ATTRIBUTE_ID = "Id";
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
    public const string XML_ATTRIBUTE_WORKSHEET_NAME = "WorksheetName";
    public const string XML_ATTRIBUTE_COLUMN_ID = "ColumnId";
    public const string XML_ATTRIBUTE_COLUMN_DELIMITER = "ColumnDelimiter";
    public const string XML_ATTRIBUTE_ENCRYPTION_KEY = "EncryptionKey";

    /// <summary>
    /// Compared against LocalName, so a namespace prefix on the element does not stop the match.
    /// </summary>
    public const string XML_ELEMENT_VARIABLE = "Variable";

    #region IGeneratorReader Implementation
    /// <summary>
    /// Returns null without reading anything, so the reader position is unchanged for the caller.
    /// </summary>
    public Generator ReadGenerator(XmlReader reader)
    {
      return null;
    }

    public GeneratorPreprocessor ReadGeneratorPreprocessor(XmlReader reader)
    {
      return null;
    }

    /// <summary>
    /// When the current content node is not a Variable element, the default Static instance is
    /// returned and nothing is consumed except the whitespace, comments or processing instructions
    /// that MoveToContent skips.
    /// </summary>
    public Variable ReadVariable(XmlReader reader)
    {
      // Gives a non-null result even when the input does not match.
      var variable = Variable.GetDefaultInstance(VariableType.Static);

      if (reader.MoveToContent() == XmlNodeType.Element && reader.LocalName == XML_ELEMENT_VARIABLE)
      {
        // Captured before ReadStartElement moves the reader off the start tag. For a self-closing
        // <Variable/> there is no end tag, so calling ReadEndElement would throw.
        var isEmptyElement = reader.IsEmptyElement;

        // A GeneratorType of "Decimal" is rewritten to "Numeric" before parsing, so "Decimal"
        // yields a Numeric variable, while "Boolean" maps straight to Boolean. Static is passed as
        // the fallback for text that does not parse as a VariableType.
        variable = Variable.GetDefaultInstance((reader[XML_ATTRIBUTE_GENERATOR_TYPE] == "Decimal" ? VariableType.Numeric.ToString() : reader[XML_ATTRIBUTE_GENERATOR_TYPE]).TryParse<VariableType>(VariableType.Static));
        variable.Id = reader[XML_ATTRIBUTE_ID];

        // Must run while the reader is still on the start tag, because attributes can no longer be
        // read by name after ReadStartElement advances.
        ReadVariableAttributes(variable, reader);

        // Consumes the start tag. For an empty element this consumes the whole element.
        reader.ReadStartElement();

        if (isEmptyElement == false)
        {
          // Each child element is skipped together with its subtree. The loop ends when
          // MoveToContent reaches a non-element node, normally the closing tag.
          while (reader.MoveToContent() == XmlNodeType.Element)
          {
            // Nothing to read
            reader.Skip();
          }

          // Consumes </Variable>, leaving the reader on the following node so a caller can
          // continue with siblings.
          reader.ReadEndElement();
        }
      }

      return variable;
    }
    /// <summary>
    /// Returns null and leaves the reader where it was, like ReadGenerator.
    /// </summary>
    public VariableFilterPattern ReadVariableFilterPattern(XmlReader reader)
    {
      return null;
    }
    public VariableFilterPatternEntry ReadVariableFilterPatternEntry(XmlReader reader)
    {
      return null;
    }
    #endregion

    #region IGeneratorReader Helper Implementation
    /// <summary>
    /// Returns null without reading, as do ReadCustomDateTimeFormatEntry and the other
    /// unimplemented readers.
    /// </summary>
    public CustomDateTimeFormat ReadCustomDateTimeFormat(XmlReader reader)
    {
      return null;
    }
    public CustomDateTimeFormatEntry ReadCustomDateTimeFormatEntry(XmlReader reader)
    {
      return null;
    }
    #endregion

    #region Helper Functions
    /// <summary>
    /// Each case casts with "as", so it depends on GetDefaultInstance returning the subclass that
    /// matches Type. With any other subclass, the helper would receive null.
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
        // These kinds, and any type not listed, get no attributes beyond the Id set by
        // ReadVariable.
        case VariableType.LoremIpsum:
        case VariableType.UnstructuredData:
        case VariableType.KeepOriginal:
        default:
          break;
      }
    }

    /// <summary>
    /// Reads the null and sequence flags. A missing attribute reaches TryParseBool as null.
    /// </summary>
    private void ReadVariableAttributes_Boolean(BooleanVariable variable, XmlReader reader)
    {
      variable.AllowNull = FormatUtil.TryParseBool(reader[XML_ATTRIBUTE_ALLOW_NULL]);
      variable.IsSequence = FormatUtil.TryParseBool(reader[XML_ATTRIBUTE_IS_SEQUENCE]);
      variable.IsSequenceRecycling = FormatUtil.TryParseBool(reader[XML_ATTRIBUTE_IS_SEQUENCE_RECYCLING]);
    }

    /// <summary>
    /// Reads the widest attribute set of all the helpers. It includes sequence stepping, numeric
    /// limits, enum-valued interval and base settings, and raw format strings.
    /// </summary>
    private void ReadVariableAttributes_DateTime(DateTimeVariable variable, XmlReader reader)
    {
      variable.AllowNull = FormatUtil.TryParseBool(reader[XML_ATTRIBUTE_ALLOW_NULL]);
      variable.IsSequence = FormatUtil.TryParseBool(reader[XML_ATTRIBUTE_IS_SEQUENCE]);
      variable.IsSequenceRecycling = FormatUtil.TryParseBool(reader[XML_ATTRIBUTE_IS_SEQUENCE_RECYCLING]);
      variable.IncrementSequenceValue = FormatUtil.TryParseDouble(reader[XML_ATTRIBUTE_INCREMENT_SEQUENCE_VALUE]);
      // Millisecond is passed as the fallback interval when the attribute is missing or
      // unparsable.
      variable.IncrementSequenceDateModifier = reader[XML_ATTRIBUTE_INCREMENT_SEQUENCE_DATE_MODIFIER].TryParse<DateGeneratorInterval>(DateGeneratorInterval.Millisecond);
      variable.LimitationMin = FormatUtil.TryParseDouble(reader[XML_ATTRIBUTE_LIMITATION_MIN]);
      variable.LimitationMax = FormatUtil.TryParseDouble(reader[XML_ATTRIBUTE_LIMITATION_MAX]);
      variable.DateModifier = reader[XML_ATTRIBUTE_DATE_MODIFIER].TryParse<DateGeneratorInterval>(DateGeneratorInterval.Millisecond);
      // Now is passed as the fallback reference base.
      variable.DateReferenceBase = reader[XML_ATTRIBUTE_DATE_REFERENCE_BASE].TryParse<DateGeneratorReferenceBase>(DateGeneratorReferenceBase.Now);
      // The string attributes are stored as written, or null when absent. No format or reference
      // check happens here.
      variable.Reference = reader[XML_ATTRIBUTE_REFERENCE];
      variable.ReferenceVariable = reader[XML_ATTRIBUTE_REFERENCE_VARIABLE];
      variable.DateInputFormat = reader[XML_ATTRIBUTE_DATE_INPUT_FORMAT];
      variable.DateOutputFormat = reader[XML_ATTRIBUTE_DATE_OUTPUT_FORMAT];
    }

    /// <summary>
    /// The key is copied verbatim from the attribute and becomes null when the attribute is
    /// missing.
    /// </summary>
    private void ReadVariableAttributes_DecryptValue(DecryptValueVariable variable, XmlReader reader)
    {
      variable.EncryptionKey = reader[XML_ATTRIBUTE_ENCRYPTION_KEY];
    }

    /// <summary>
    /// Same handling as the decrypt kind: only the key attribute is read.
    /// </summary>
    private void ReadVariableAttributes_EncryptValue(EncryptValueVariable variable, XmlReader reader)
    {
      variable.EncryptionKey = reader[XML_ATTRIBUTE_ENCRYPTION_KEY];
    }

    /// <summary>
    /// Reads limits and flags plus the workbook location. ColumnId goes through TryParseInt without
    /// an explicit fallback.
    /// </summary>
    private void ReadVariableAttributes_ExcelFile(ExcelFileVariable variable, XmlReader reader)
    {
      variable.AllowNull = FormatUtil.TryParseBool(reader[XML_ATTRIBUTE_ALLOW_NULL]);
      variable.IsSequence = FormatUtil.TryParseBool(reader[XML_ATTRIBUTE_IS_SEQUENCE]);
      variable.IsSequenceRecycling = FormatUtil.TryParseBool(reader[XML_ATTRIBUTE_IS_SEQUENCE_RECYCLING]);
      variable.LimitationMin = FormatUtil.TryParseDouble(reader[XML_ATTRIBUTE_LIMITATION_MIN]);
      variable.LimitationMax = FormatUtil.TryParseDouble(reader[XML_ATTRIBUTE_LIMITATION_MAX]);
      variable.FilePath = reader[XML_ATTRIBUTE_FILE_PATH];
      variable.WorksheetName = reader[XML_ATTRIBUTE_WORKSHEET_NAME];
      variable.ColumnId = FormatUtil.TryParseInt(reader[XML_ATTRIBUTE_COLUMN_ID]);
    }

    /// <summary>
    /// The DecimalPrecision attribute feeds the DecimalScale property, with 0 given as the
    /// fallback. DecimalPrecision="2" gives DecimalScale 2, and a missing attribute gives 0.
    /// </summary>
    private void ReadVariableAttributes_Numeric(NumericVariable variable, XmlReader reader)
    {
      variable.AllowNull = FormatUtil.TryParseBool(reader[XML_ATTRIBUTE_ALLOW_NULL]);
      variable.IsSequence = FormatUtil.TryParseBool(reader[XML_ATTRIBUTE_IS_SEQUENCE]);
      variable.IsSequenceRecycling = FormatUtil.TryParseBool(reader[XML_ATTRIBUTE_IS_SEQUENCE_RECYCLING]);
      // Step size is parsed as a double, so fractional increments such as "0.5" are accepted by
      // the attribute format.
      variable.IncrementSequenceValue = FormatUtil.TryParseDouble(reader[XML_ATTRIBUTE_INCREMENT_SEQUENCE_VALUE]);
      variable.LimitationMin = FormatUtil.TryParseDouble(reader[XML_ATTRIBUTE_LIMITATION_MIN]);
      variable.LimitationMax = FormatUtil.TryParseDouble(reader[XML_ATTRIBUTE_LIMITATION_MAX]);
      variable.DecimalScale = FormatUtil.TryParseInt(reader[XML_ATTRIBUTE_DECIMAL_PRECISION], 0);
    }

    /// <summary>
    /// Besides limits and flags, the connection name and the query text are stored verbatim from
    /// their attributes.
    /// </summary>
    private void ReadVariableAttributes_SQLQuery(SQLQueryVariable variable, XmlReader reader)
    {
      variable.AllowNull = FormatUtil.TryParseBool(reader[XML_ATTRIBUTE_ALLOW_NULL]);
      variable.IsSequence = FormatUtil.TryParseBool(reader[XML_ATTRIBUTE_IS_SEQUENCE]);
      variable.IsSequenceRecycling = FormatUtil.TryParseBool(reader[XML_ATTRIBUTE_IS_SEQUENCE_RECYCLING]);
      variable.LimitationMin = FormatUtil.TryParseDouble(reader[XML_ATTRIBUTE_LIMITATION_MIN]);
      variable.LimitationMax = FormatUtil.TryParseDouble(reader[XML_ATTRIBUTE_LIMITATION_MAX]);
      variable.DatabaseConnectionName = reader[XML_ATTRIBUTE_DATABASE_CONNECTION_NAME];
      variable.SQLQuery = reader[XML_ATTRIBUTE_SQL_QUERY];
    }

    /// <summary>
    /// A static variable carries only its literal content, and that is null when ValueContent is
    /// absent.
    /// </summary>
    private void ReadVariableAttributes_Static(StaticVariable variable, XmlReader reader)
    {
      variable.ValueContent = reader[XML_ATTRIBUTE_VALUE_CONTENT];
    }

    /// <summary>
    /// Reads the null flag and the two limits. No attribute in this format controls letter casing.
    /// </summary>
    private void ReadVariableAttributes_String(StringVariable variable, XmlReader reader)
    {
      variable.AllowNull = FormatUtil.TryParseBool(reader[XML_ATTRIBUTE_ALLOW_NULL]);
      variable.LimitationMin = FormatUtil.TryParseDouble(reader[XML_ATTRIBUTE_LIMITATION_MIN]);
      variable.LimitationMax = FormatUtil.TryParseDouble(reader[XML_ATTRIBUTE_LIMITATION_MAX]);
      // Always set to true for every String variable read here, whatever the XML holds.
      variable.IncludeUppercaseLetter = true;
    }

    /// <summary>
    /// Reads limits, the null flag and the name of the referenced variable, with the name stored as
    /// given.
    /// </summary>
    private void ReadVariableAttributes_Substring(SubstringVariable variable, XmlReader reader)
    {
      variable.AllowNull = FormatUtil.TryParseBool(reader[XML_ATTRIBUTE_ALLOW_NULL]);
      variable.LimitationMin = FormatUtil.TryParseDouble(reader[XML_ATTRIBUTE_LIMITATION_MIN]);
      variable.LimitationMax = FormatUtil.TryParseDouble(reader[XML_ATTRIBUTE_LIMITATION_MAX]);
      variable.ReferenceVariable = reader[XML_ATTRIBUTE_REFERENCE_VARIABLE];
    }

    /// <summary>
    /// Reads limits and flags from the XML, but the library file path comes from application state
    /// instead.
    /// </summary>
    private void ReadVariableAttributes_Table(TableVariable variable, XmlReader reader)
    {
      variable.AllowNull = FormatUtil.TryParseBool(reader[XML_ATTRIBUTE_ALLOW_NULL]);
      variable.IsSequence = FormatUtil.TryParseBool(reader[XML_ATTRIBUTE_IS_SEQUENCE]);
      variable.IsSequenceRecycling = FormatUtil.TryParseBool(reader[XML_ATTRIBUTE_IS_SEQUENCE_RECYCLING]);
      variable.LimitationMin = FormatUtil.TryParseDouble(reader[XML_ATTRIBUTE_LIMITATION_MIN]);
      variable.LimitationMax = FormatUtil.TryParseDouble(reader[XML_ATTRIBUTE_LIMITATION_MAX]);
      // Looks up the library document for the configured ReferenceSpecificationId through the
      // shared ApplicationContext.Instance. The pattern match requires a non-null
      // GetLibraryDocumentResult with Found set before its display name is used, and otherwise the
      // path is null. Every Table variable read under the same settings therefore gets the same
      // path.
      variable.LibraryFilePath = LibraryUtil.GetLibraryDocument(ApplicationContext.Instance.AppSettings.GetAppSettingsEntry<string>(AppSettingType.ReferenceSpecificationId), null) is GetLibraryDocumentResult getLibraryDocumentResult && getLibraryDocumentResult.Found ? getLibraryDocumentResult.OpenSaveEntry.DisplayFullName : null;
      variable.TableId = reader[XML_ATTRIBUTE_TABLE_ID];
    }

    /// <summary>
    /// Reads limits, flags, the file path, the raw delimiter string and the column index. Nothing
    /// validates or unescapes the delimiter here.
    /// </summary>
    private void ReadVariableAttributes_TextFile(TextFileVariable variable, XmlReader reader)
    {
      variable.AllowNull = FormatUtil.TryParseBool(reader[XML_ATTRIBUTE_ALLOW_NULL]);
      variable.IsSequence = FormatUtil.TryParseBool(reader[XML_ATTRIBUTE_IS_SEQUENCE]);
      variable.IsSequenceRecycling = FormatUtil.TryParseBool(reader[XML_ATTRIBUTE_IS_SEQUENCE_RECYCLING]);
      variable.LimitationMin = FormatUtil.TryParseDouble(reader[XML_ATTRIBUTE_LIMITATION_MIN]);
      variable.LimitationMax = FormatUtil.TryParseDouble(reader[XML_ATTRIBUTE_LIMITATION_MAX]);
      variable.FilePath = reader[XML_ATTRIBUTE_FILE_PATH];
      variable.ColumnDelimiter = reader[XML_ATTRIBUTE_COLUMN_DELIMITER];
      variable.ColumnId = FormatUtil.TryParseInt(reader[XML_ATTRIBUTE_COLUMN_ID]);
    }
    #endregion
  }
}
