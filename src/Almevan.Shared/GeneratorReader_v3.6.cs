/*
 * Reads a generator definition from XML through a forward-only XmlReader and builds Generator,
 * GeneratorPreprocessor, Variable and VariableFilterPattern objects from it. ReadGenerator takes
 * the root element's attributes, then walks its child elements, sending Preprocessor elements to
 * ReadGeneratorPreprocessor and Variable elements to ReadVariable, and skipping everything else.
 * ReadVariable creates a variable whose kind comes from its Type or GeneratorType attribute, then
 * runs two switches on that kind. The first reads kind-specific attributes while the reader is
 * still on the start tag. The second consumes the child elements after ReadStartElement, using
 * ReadObject for SequenceValue and ReadVariableFilterPattern for filter patterns. The element
 * readers share one pattern: move to content, note whether the element is empty, read attributes,
 * consume the start tag, loop over child elements, then consume the end tag only when the element
 * was not empty.
 */
using System;
using System.IO;
using System.Linq;
using System.Xml;

using Almevan.Shared.Util;
using Almevan.Shared.Entity;

namespace Almevan.Shared
{
    /// <summary>
    /// Holds no instance fields, only name constants, so each call depends on nothing but the
    /// XmlReader it is given and the objects it builds.
    /// </summary>
    public class GeneratorReader_v3_6 : IGeneratorReader
    {
        /// <summary>
        /// Always returns a Generator. If the reader is not on an element after MoveToContent,
        /// nothing is consumed and the object keeps whatever its constructor set.
        /// </summary>
        public Generator ReadGenerator(XmlReader reader)
        {
            var result = new Generator();
            // MoveToContent skips whitespace, comments, processing instructions and the XML
            // declaration, so this works whether the reader is at the start of the document or
            // already on the element.
            if (reader.MoveToContent() == XmlNodeType.Element)
            {
                // Must be captured before ReadStartElement, because afterwards the reader sits on
                // the next node and IsEmptyElement no longer describes this element. For
                // <Generator Id="g"/> there is no end tag, so ReadEndElement must not be called.
                bool isEmpty = reader.IsEmptyElement;

                // The reader's indexer only sees the attributes of the current start tag, so all
                // attributes are read here before the tag is consumed. A missing attribute yields
                // null, so Id, Name and Format stay null when absent.
                result.Id = reader[XML_ATTRIBUTE_ID];
                result.Name = reader[XML_ATTRIBUTE_NAME];
                result.Format = reader[XML_ATTRIBUTE_FORMAT];
                // GeneratorValueType.String is passed as the fallback for a missing or
                // unrecognised ValueType attribute.
                result.ValueType = EnumUtil.TryParse<GeneratorValueType>(reader[XML_ATTRIBUTE_VALUE_TYPE], GeneratorValueType.String);
                // Consumes the start tag. For an empty element it consumes the whole element,
                // which is why the child loop is guarded by isEmpty.
                reader.ReadStartElement();

                if (!isEmpty)
                {
                    // The loop ends at the first node that is not an element, normally this
                    // element's closing tag. Each branch must consume the whole child element,
                    // otherwise MoveToContent would land on the same element again and the loop
                    // would not advance.
                    while (reader.MoveToContent() == XmlNodeType.Element)
                    {
                        // LocalName ignores any namespace prefix, but the == comparison is ordinal
                        // and case-sensitive, so a child named "preprocessor" falls through to
                        // Skip.
                        if (reader.LocalName == XML_ELEMENT_PREPROCESSOR)
                        {
                            var preprocessor = this.ReadGeneratorPreprocessor(reader);
                            // Preprocessors are appended in document order. Duplicates are kept as
                            // separate entries.
                            result.Preprocessors.Add(preprocessor);
                        }
                        else if (reader.LocalName == XML_ELEMENT_VARIABLE)
                        {
                            // ReadVariable leaves the reader after the Variable element, so the
                            // loop resumes at the next sibling.
                            var variable = this.ReadVariable(reader);
                            result.Variables.Add(variable);
                        }
                        else
                        {
                            // Skip moves past the whole unknown element, including its
                            // descendants, so nested content cannot be misread as a Preprocessor
                            // or Variable.
                            reader.Skip();
                        }
                    }
                    // Consumes the closing tag, leaving the reader on whatever follows this
                    // element for the caller.
                    reader.ReadEndElement();
                }
            }
            return result;
        }

        /// <summary>
        /// Reads one preprocessor element. Only the FindWhat and ReplaceBy attributes are taken,
        /// and any child elements are discarded. When the reader is not on an element, it returns a
        /// fresh object and consumes nothing.
        /// </summary>
        public GeneratorPreprocessor ReadGeneratorPreprocessor(XmlReader reader)
        {
            var result = new GeneratorPreprocessor();
            if (reader.MoveToContent() == XmlNodeType.Element)
            {
                bool isEmpty = reader.IsEmptyElement;

                // Both values are stored as raw strings, null when the attribute is absent. No
                // check is made here that FindWhat is non-empty.
                result.FindWhat = reader[XML_ATTRIBUTE_FIND_WHAT];
                result.ReplaceBy = reader[XML_ATTRIBUTE_REPLACE_BY];

                reader.ReadStartElement();

                if (!isEmpty)
                {
                    // Children are read past and dropped so that ReadEndElement below meets the
                    // closing tag.
                    while (reader.MoveToContent() == XmlNodeType.Element)
                    {
                        reader.Skip();
                    }
                    reader.ReadEndElement();
                }
            }
            return result;
        }

        /// <summary>
        /// Builds a Variable whose concrete kind is chosen from attributes, then fills it in two
        /// passes: attributes first, then child elements.
        /// </summary>
        public Variable ReadVariable(XmlReader reader)
        {
            // Fallback result when the reader is not on an element: a default Static variable,
            // with nothing consumed.
            var result = Variable.GetDefaultInstance(VariableType.Static);
            if (reader.MoveToContent() == XmlNodeType.Element)
            {
                bool isEmpty = reader.IsEmptyElement;
                // The literal "Type" attribute wins whenever it is present, even if its value does
                // not parse. For <Variable Type="Bogus" GeneratorType="Numeric">,
                // EnumUtil.TryParse receives "Bogus", not "Numeric", and falls back to Static.
                // GeneratorType is consulted only when Type is missing altogether.
                result = Variable.GetDefaultInstance(EnumUtil.TryParse<VariableType>((reader["Type"] != null) ? reader["Type"] : reader[XML_ATTRIBUTE_GENERATOR_TYPE], VariableType.Static));
                // Id is set after the replacement instance is created, because the default
                // instance from the line above is discarded.
                result.Id = reader[XML_ATTRIBUTE_ID];

                // This must run before ReadStartElement, since the type-specific attributes can
                // only be read while the reader is on the start tag.
                ReadVariableAttributes(result, reader);

                reader.ReadStartElement();

                // An empty <Variable .../> has no children and no end tag, so both the element
                // pass and ReadEndElement are skipped. Its kind-specific settings then come only
                // from attributes.
                if (!isEmpty)
                {
                    // Each kind's element reader is expected to stop at the Variable's closing
                    // tag, so ReadEndElement on the next step consumes that tag.
                    ReadVariableElements(result, reader);

                    reader.ReadEndElement();
                }
            }
            return result;
        }

        /// <summary>
        /// Reads a filter pattern element: its Type attribute plus any number of Entry children.
        /// Other children are skipped.
        /// </summary>
        public VariableFilterPattern ReadVariableFilterPattern(XmlReader reader)
        {
            var result = new VariableFilterPattern();
            if (reader.MoveToContent() == XmlNodeType.Element)
            {
                bool isEmpty = reader.IsEmptyElement;

                // Uses the literal "Type" attribute name. A missing or unparseable value falls
                // back to VariableFilterPatternType.Exclude.
                result.Type = EnumUtil.TryParse<VariableFilterPatternType>(reader["Type"], VariableFilterPatternType.Exclude);

                reader.ReadStartElement();
                if (!isEmpty)
                {
                    while (reader.MoveToContent() == XmlNodeType.Element)
                    {
                        // Every Entry child becomes one list item, in document order. Repeated
                        // identical entries are all kept.
                        if (reader.LocalName == XML_ELEMENT_ENTRY)
                        {
                            result.Entries.Add(this.ReadVariableFilterPatternEntry(reader));
                        }
                        else
                        {
                            reader.Skip();
                        }
                    }
                    reader.ReadEndElement();
                }
            }
            return result;
        }

        /// <summary>
        /// Reads one Entry element's Enabled, Pattern and CaseSensitive attributes. Its children
        /// are ignored.
        /// </summary>
        public VariableFilterPatternEntry ReadVariableFilterPatternEntry(XmlReader reader)
        {
            var result = new VariableFilterPatternEntry();
            if (reader.MoveToContent() == XmlNodeType.Element)
            {
                bool isEmpty = reader.IsEmptyElement;

                // Enabled and CaseSensitive use TryParseBool with no explicit fallback argument,
                // so a missing attribute gets whatever that helper returns by default.
                result.Enabled = Almevan.Shared.Util.FormatUtil.TryParseBool(reader[XML_ATTRIBUTE_ENABLED]);
                // Pattern is stored as the raw attribute string and is not compiled or validated
                // here; it is null when absent.
                result.Pattern = reader[XML_ATTRIBUTE_PATTERN];
                result.CaseSensitive = Almevan.Shared.Util.FormatUtil.TryParseBool(reader[XML_ATTRIBUTE_CASE_SENSITIVE]);
                
                reader.ReadStartElement();

                if (!isEmpty)
                {
                    while (reader.MoveToContent() == XmlNodeType.Element)
                    {
                        reader.Skip();
                    }
                    reader.ReadEndElement();
                }
            }
            return result;
        }
        
        /// <summary>
        /// Returns null without moving the reader, so the element it was called on stays
        /// unconsumed.
        /// </summary>
        public CustomDateTimeFormat ReadCustomDateTimeFormat(XmlReader reader)
        {
            // The old CustomDateTimeFormat is no longer read
            return null;
        }

        /// <summary>
        /// Same as ReadCustomDateTimeFormat: it returns null and leaves the reader position
        /// unchanged.
        /// </summary>
        public CustomDateTimeFormatEntry ReadCustomDateTimeFormatEntry(XmlReader reader)
        {
            // The old CustomDateTimeFormat is no longer read
            return null;
        }

        /// <summary>
        /// Dispatches on the Type that ReadVariable set. Each case casts with as, which yields null
        /// if the instance is not that subclass. There is no default branch, so a kind not listed
        /// here gets only its Id from the attributes.
        /// </summary>
        private void ReadVariableAttributes(Variable variable, XmlReader reader)
        {
            switch (variable.Type)
            {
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
                    this.ReadVariableAttributes_DirectoryListing(variable as DirectoryListingVariable, reader);
                    break;

            }
        }

        /// <summary>
        /// Second pass of ReadVariable, run after the start tag is consumed. For each listed kind,
        /// the matching helper decides which child elements matter and what is skipped.
        /// </summary>
        private void ReadVariableElements(Variable variable, XmlReader reader)
        {
            switch (variable.Type)
            {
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
                    // The Static helper reads nothing, so unlike the other cases no child element
                    // is consumed on this path.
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
                    this.ReadVariableElements_DirectoryListing(variable as DirectoryListingVariable, reader);
                    break;

                // Any kind not listed above still has its children skipped, so ReadVariable's
                // ReadEndElement can meet the closing tag.
                default:
                    while (reader.MoveToContent() == XmlNodeType.Element)
                    {
                        reader.Skip();
                    }
                    break;
            }
        }

        /// <summary>
        /// Boolean variables take the null flag and the two sequence flags. All three go through
        /// TryParseBool without an explicit fallback.
        /// </summary>
        private void ReadVariableAttributes_Boolean(BooleanVariable variable, XmlReader reader)
        {
            variable.AllowNull = Shared.Util.FormatUtil.TryParseBool(reader[XML_ATTRIBUTE_ALLOW_NULL]);

            variable.IsSequence = Shared.Util.FormatUtil.TryParseBool(reader[XML_ATTRIBUTE_IS_SEQUENCE]);
            variable.IsSequenceRecycling = Shared.Util.FormatUtil.TryParseBool(reader[XML_ATTRIBUTE_IS_SEQUENCE_RECYCLING]);
        }

        /// <summary>
        /// Only SequenceValue is read. If it appears more than once, each later one overwrites the
        /// earlier, so the last one wins.
        /// </summary>
        private void ReadVariableElements_Boolean(BooleanVariable variable, XmlReader reader)
        {
            while (reader.MoveToContent() == XmlNodeType.Element)
            {
                if (reader.LocalName == XML_ELEMENT_SEQUENCE_VALUE)
                {
                    variable.SequenceValue = this.ReadObject(reader);
                }
                else
                {
                    reader.Skip();
                }
            }
        }

        /// <summary>
        /// DateTime variables read the largest set of attributes: sequence settings, numeric
        /// limits, date interval and reference, and the input and output formats.
        /// </summary>
        private void ReadVariableAttributes_DateTime(DateTimeVariable variable, XmlReader reader)
        {
            variable.AllowNull = Almevan.Shared.Util.FormatUtil.TryParseBool(reader[XML_ATTRIBUTE_ALLOW_NULL]);

            variable.IsSequence = Almevan.Shared.Util.FormatUtil.TryParseBool(reader[XML_ATTRIBUTE_IS_SEQUENCE]);
            variable.IsSequenceRecycling = Almevan.Shared.Util.FormatUtil.TryParseBool(reader[XML_ATTRIBUTE_IS_SEQUENCE_RECYCLING]);
            // The increment is parsed as a double. Its DateGeneratorInterval is read from a
            // separate attribute on the next line, with Millisecond as the fallback.
            variable.IncrementSequenceValue = Almevan.Shared.Util.FormatUtil.TryParseDouble(reader[XML_ATTRIBUTE_INCREMENT_SEQUENCE_VALUE]);
            variable.IncrementSequenceDateModifier = EnumUtil.TryParse<DateGeneratorInterval>(reader[XML_ATTRIBUTE_INCREMENT_SEQUENCE_DATE_MODIFIER], DateGeneratorInterval.Millisecond);

            variable.LimitationMin = Almevan.Shared.Util.FormatUtil.TryParseDouble(reader[XML_ATTRIBUTE_LIMITATION_MIN]);
            variable.LimitationMax = Almevan.Shared.Util.FormatUtil.TryParseDouble(reader[XML_ATTRIBUTE_LIMITATION_MAX]);

            // A missing or unknown DateModifier falls back to Millisecond, and a missing
            // DateReferenceBase falls back to Now.
            variable.DateModifier = EnumUtil.TryParse<DateGeneratorInterval>(reader[XML_ATTRIBUTE_DATE_MODIFIER], DateGeneratorInterval.Millisecond);
            variable.DateReferenceBase = EnumUtil.TryParse<DateGeneratorReferenceBase>(reader[XML_ATTRIBUTE_DATE_REFERENCE_BASE], DateGeneratorReferenceBase.Now);
            // Reference and ReferenceVariable are kept as raw strings. Nothing here checks that a
            // referenced variable exists among the generator's variables.
            variable.Reference = reader[XML_ATTRIBUTE_REFERENCE];
            variable.ReferenceVariable = reader[XML_ATTRIBUTE_REFERENCE_VARIABLE];

            // Both format strings are stored unchanged and are not validated against any date
            // format here.
            variable.DateInputFormat = reader[XML_ATTRIBUTE_DATE_INPUT_FORMAT];
            variable.DateOutputFormat = reader[XML_ATTRIBUTE_DATE_OUTPUT_FORMAT];
        }

        /// <summary>
        /// Same SequenceValue handling as the Boolean kind. Any other child is skipped.
        /// </summary>
        private void ReadVariableElements_DateTime(DateTimeVariable variable, XmlReader reader)
        {
            while (reader.MoveToContent() == XmlNodeType.Element)
            {
                if (reader.LocalName == XML_ELEMENT_SEQUENCE_VALUE)
                {
                    variable.SequenceValue = this.ReadObject(reader);
                }
                else
                {
                    reader.Skip();
                }
            }
        }

        /// <summary>
        /// Only EncryptionKey is read, as a raw string. It is null when the attribute is missing.
        /// </summary>
        private void ReadVariableAttributes_DecryptValue(DecryptValueVariable variable, XmlReader reader)
        {
            variable.EncryptionKey = reader[XML_ATTRIBUTE_ENCRYPTION_KEY];
        }

        /// <summary>
        /// Children are discarded so that the caller's ReadEndElement meets the Variable's closing
        /// tag.
        /// </summary>
        private void ReadVariableElements_DecryptValue(DecryptValueVariable variable, XmlReader reader)
        {
            while (reader.MoveToContent() == XmlNodeType.Element)
            {
                reader.Skip();
            }
        }

        /// <summary>
        /// Mirrors the DecryptValue kind: a single raw EncryptionKey attribute.
        /// </summary>
        private void ReadVariableAttributes_EncryptValue(EncryptValueVariable variable, XmlReader reader)
        {
            variable.EncryptionKey = reader[XML_ATTRIBUTE_ENCRYPTION_KEY];
        }

        /// <summary>
        /// Discards all child elements, like the other kinds that have no child content.
        /// </summary>
        private void ReadVariableElements_EncryptValue(EncryptValueVariable variable, XmlReader reader)
        {
            while (reader.MoveToContent() == XmlNodeType.Element)
            {
                reader.Skip();
            }
        }

        /// <summary>
        /// ExcelFile variables combine the common null, sequence and limit attributes with workbook
        /// location, worksheet and column settings.
        /// </summary>
        private void ReadVariableAttributes_ExcelFile(ExcelFileVariable variable, XmlReader reader)
        {
            variable.AllowNull = Almevan.Shared.Util.FormatUtil.TryParseBool(reader[XML_ATTRIBUTE_ALLOW_NULL]);

            variable.IsSequence = Almevan.Shared.Util.FormatUtil.TryParseBool(reader[XML_ATTRIBUTE_IS_SEQUENCE]);
            variable.IsSequenceRecycling = Almevan.Shared.Util.FormatUtil.TryParseBool(reader[XML_ATTRIBUTE_IS_SEQUENCE_RECYCLING]);

            variable.LimitationMin = Almevan.Shared.Util.FormatUtil.TryParseDouble(reader[XML_ATTRIBUTE_LIMITATION_MIN]);
            variable.LimitationMax = Almevan.Shared.Util.FormatUtil.TryParseDouble(reader[XML_ATTRIBUTE_LIMITATION_MAX]);

            variable.FilePath = reader[XML_ATTRIBUTE_FILE_PATH];
            variable.LibraryFilePath = reader[XML_ATTRIBUTE_LIBRARY_FILE_PATH];
            variable.WorksheetName = reader[XML_ATTRIBUTE_WORKSHEET_NAME];
            // The three column attributes use TryParseInt with no explicit fallback. The row
            // bounds below instead pass -1.
            variable.ColumnId = Almevan.Shared.Util.FormatUtil.TryParseInt(reader[XML_ATTRIBUTE_COLUMN_ID]);
            variable.ColumnIdKey = Almevan.Shared.Util.FormatUtil.TryParseInt(reader[XML_ATTRIBUTE_COLUMN_ID_KEY]);
            variable.ColumnIdValue = Almevan.Shared.Util.FormatUtil.TryParseInt(reader[XML_ATTRIBUTE_COLUMN_ID_VALUE]);

            // -1 is passed as the fallback for a missing or unparseable row bound. For example,
            // MinRow="3" with no MaxRow gives MinRow 3 and MaxRow -1.
            variable.MinRow = Almevan.Shared.Util.FormatUtil.TryParseInt(reader[XML_ATTRIBUTE_MIN_ROW], -1);
            variable.MaxRow = Almevan.Shared.Util.FormatUtil.TryParseInt(reader[XML_ATTRIBUTE_MAX_ROW], -1);
        }

        /// <summary>
        /// Reads SequenceValue through ReadObject, where the last occurrence wins. Any other child
        /// is skipped.
        /// </summary>
        private void ReadVariableElements_ExcelFile(ExcelFileVariable variable, XmlReader reader)
        {
            while (reader.MoveToContent() == XmlNodeType.Element)
            {
                if (reader.LocalName == XML_ELEMENT_SEQUENCE_VALUE)
                {
                    variable.SequenceValue = this.ReadObject(reader);
                }
                else
                {
                    reader.Skip();
                }
            }
        }

        /// <summary>
        /// Reads the HL7 position of the field. The repetitions are nullable, Field has no explicit
        /// fallback, and Component and SubComponent fall back to -1.
        /// </summary>
        private void ReadVariableAttributes_HL7Field(HL7FieldVariable variable, XmlReader reader)
        {
            variable.Segment = reader[XML_ATTRIBUTE_SEGMENT];
            // TryParseNullableInt lets a missing SegmentRepetition stay distinct from an explicit
            // number.
            variable.SegmentRepetition = Shared.Util.FormatUtil.TryParseNullableInt(reader[XML_ATTRIBUTE_SEGMENT_REPETITION]);
            variable.Field = Shared.Util.FormatUtil.TryParseInt(reader[XML_ATTRIBUTE_FIELD]);
            variable.FieldRepetition = Shared.Util.FormatUtil.TryParseNullableInt(reader[XML_ATTRIBUTE_FIELD_REPETITION]);
            // For example, Component="2" with no SubComponent gives Component 2 and SubComponent
            // -1.
            variable.Component = Shared.Util.FormatUtil.TryParseInt(reader[XML_ATTRIBUTE_COMPONENT], -1);
            variable.SubComponent = Shared.Util.FormatUtil.TryParseInt(reader[XML_ATTRIBUTE_SUB_COMPONENT], -1);
        }

        /// <summary>
        /// HL7 variables take no child content. Every child is skipped.
        /// </summary>
        private void ReadVariableElements_HL7Field(HL7FieldVariable variable, XmlReader reader)
        {
            while (reader.MoveToContent() == XmlNodeType.Element)
            {
                reader.Skip();
            }
        }

        /// <summary>
        /// This kind has no attributes beyond the Id that ReadVariable already read.
        /// </summary>
        private void ReadVariableAttributes_KeepOriginal(KeepOriginalVariable variable, XmlReader reader)
        {
        }

        /// <summary>
        /// Discards all children so the Variable's closing tag is next.
        /// </summary>
        private void ReadVariableElements_KeepOriginal(KeepOriginalVariable variable, XmlReader reader)
        {
            while (reader.MoveToContent() == XmlNodeType.Element)
            {
                reader.Skip();
            }
        }

        /// <summary>
        /// Lorem ipsum variables read only the null flag and the two numeric limits. There are no
        /// sequence attributes for this kind.
        /// </summary>
        private void ReadVariableAttributes_LoremIpsum(LoremIpsumVariable variable, XmlReader reader)
        {
            variable.AllowNull = Almevan.Shared.Util.FormatUtil.TryParseBool(reader[XML_ATTRIBUTE_ALLOW_NULL]);

            variable.LimitationMin = Almevan.Shared.Util.FormatUtil.TryParseDouble(reader[XML_ATTRIBUTE_LIMITATION_MIN]);
            variable.LimitationMax = Almevan.Shared.Util.FormatUtil.TryParseDouble(reader[XML_ATTRIBUTE_LIMITATION_MAX]);
        }

        /// <summary>
        /// Every child element is skipped.
        /// </summary>
        private void ReadVariableElements_LoremIpsum(LoremIpsumVariable variable, XmlReader reader)
        {
            while (reader.MoveToContent() == XmlNodeType.Element)
            {
                reader.Skip();
            }
        }

        /// <summary>
        /// Numeric variables read the null flag, the sequence settings with a double increment, the
        /// numeric limits and the decimal scale.
        /// </summary>
        private void ReadVariableAttributes_Numeric(NumericVariable variable, XmlReader reader)
        {
            variable.AllowNull = Almevan.Shared.Util.FormatUtil.TryParseBool(reader[XML_ATTRIBUTE_ALLOW_NULL]);

            variable.IsSequence = Almevan.Shared.Util.FormatUtil.TryParseBool(reader[XML_ATTRIBUTE_IS_SEQUENCE]);
            variable.IsSequenceRecycling = Almevan.Shared.Util.FormatUtil.TryParseBool(reader[XML_ATTRIBUTE_IS_SEQUENCE_RECYCLING]);
            variable.IncrementSequenceValue = Almevan.Shared.Util.FormatUtil.TryParseDouble(reader[XML_ATTRIBUTE_INCREMENT_SEQUENCE_VALUE]);

            variable.LimitationMin = Almevan.Shared.Util.FormatUtil.TryParseDouble(reader[XML_ATTRIBUTE_LIMITATION_MIN]);
            variable.LimitationMax = Almevan.Shared.Util.FormatUtil.TryParseDouble(reader[XML_ATTRIBUTE_LIMITATION_MAX]);

            // DecimalScale is filled from the attribute named DecimalPrecision, with 0 as the
            // fallback. For example, DecimalPrecision="2" gives 2, and a missing attribute gives
            // 0.
            variable.DecimalScale = Almevan.Shared.Util.FormatUtil.TryParseInt(reader[XML_ATTRIBUTE_DECIMAL_PRECISION], 0);
        }

        /// <summary>
        /// SequenceValue goes through ReadObject, so its stored type depends on the typed child
        /// element, such as int, double or long.
        /// </summary>
        private void ReadVariableElements_Numeric(NumericVariable variable, XmlReader reader)
        {
            while (reader.MoveToContent() == XmlNodeType.Element)
            {
                if (reader.LocalName == XML_ELEMENT_SEQUENCE_VALUE)
                {
                    variable.SequenceValue = this.ReadObject(reader);
                }
                else
                {
                    reader.Skip();
                }
            }
        }

        /// <summary>
        /// SQL query variables read the common null, sequence and limit attributes, plus a
        /// connection name and the query text.
        /// </summary>
        private void ReadVariableAttributes_SQLQuery(SQLQueryVariable variable, XmlReader reader)
        {
            variable.AllowNull = Almevan.Shared.Util.FormatUtil.TryParseBool(reader[XML_ATTRIBUTE_ALLOW_NULL]);

            variable.IsSequence = Almevan.Shared.Util.FormatUtil.TryParseBool(reader[XML_ATTRIBUTE_IS_SEQUENCE]);
            variable.IsSequenceRecycling = Almevan.Shared.Util.FormatUtil.TryParseBool(reader[XML_ATTRIBUTE_IS_SEQUENCE_RECYCLING]);

            variable.LimitationMin = Almevan.Shared.Util.FormatUtil.TryParseDouble(reader[XML_ATTRIBUTE_LIMITATION_MIN]);
            variable.LimitationMax = Almevan.Shared.Util.FormatUtil.TryParseDouble(reader[XML_ATTRIBUTE_LIMITATION_MAX]);

            variable.DatabaseConnectionName = reader[XML_ATTRIBUTE_DATABASE_CONNECTION_NAME];
            // The query text is taken as-is from the attribute, which XmlReader has already
            // unescaped.
            variable.SQLQuery = reader[XML_ATTRIBUTE_SQL_QUERY];
        }

        /// <summary>
        /// Only SequenceValue is read. Other children are skipped.
        /// </summary>
        private void ReadVariableElements_SQLQuery(SQLQueryVariable variable, XmlReader reader)
        {
            while (reader.MoveToContent() == XmlNodeType.Element)
            {
                if (reader.LocalName == XML_ELEMENT_SEQUENCE_VALUE)
                {
                    variable.SequenceValue = this.ReadObject(reader);
                }
                else
                {
                    reader.Skip();
                }
            }
        }

        /// <summary>
        /// Static variables carry only ValueContent, taken as a raw string that is null when
        /// absent.
        /// </summary>
        private void ReadVariableAttributes_Static(StaticVariable variable, XmlReader reader)
        {
            variable.ValueContent = reader[XML_ATTRIBUTE_VALUE_CONTENT];
        }

        /// <summary>
        /// Reads no nodes and returns immediately.
        /// </summary>
        private void ReadVariableElements_Static(StaticVariable variable, XmlReader reader)
        {
        }

        /// <summary>
        /// String variables read the null flag, the length limits and the character-class switches.
        /// </summary>
        private void ReadVariableAttributes_String(StringVariable variable, XmlReader reader)
        {
            variable.AllowNull = Almevan.Shared.Util.FormatUtil.TryParseBool(reader[XML_ATTRIBUTE_ALLOW_NULL]);

            variable.LimitationMin = Almevan.Shared.Util.FormatUtil.TryParseDouble(reader[XML_ATTRIBUTE_LIMITATION_MIN]);
            variable.LimitationMax = Almevan.Shared.Util.FormatUtil.TryParseDouble(reader[XML_ATTRIBUTE_LIMITATION_MAX]);
            variable.IncludeLowercaseLetter = Almevan.Shared.Util.FormatUtil.TryParseBool(reader[XML_ATTRIBUTE_INCLUDE_LOWERCASE_LETTER]);
            // Only IncludeUppercaseLetter passes true as its fallback. The other Include flags use
            // TryParseBool's default, so <Variable Type="String"/> ends up with uppercase letters
            // enabled.
            variable.IncludeUppercaseLetter = Almevan.Shared.Util.FormatUtil.TryParseBool(reader[XML_ATTRIBUTE_INCLUDE_UPPERCASE_LETTER], true);
            variable.IncludeDigit = Almevan.Shared.Util.FormatUtil.TryParseBool(reader[XML_ATTRIBUTE_INCLUDE_DIGIT]);
            variable.IncludeSpecialCharacter = Almevan.Shared.Util.FormatUtil.TryParseBool(reader[XML_ATTRIBUTE_INCLUDE_SPECIAL_CHARACTER]);
            // The special-character list is stored as a raw string. It is independent of the
            // IncludeSpecialCharacter flag at this stage.
            variable.IncludeSpecialCharacterList = reader[XML_ATTRIBUTE_INCLUDE_SPECIAL_CHARACTER_LIST];
        }

        /// <summary>
        /// Every child element is skipped.
        /// </summary>
        private void ReadVariableElements_String(StringVariable variable, XmlReader reader)
        {
            while (reader.MoveToContent() == XmlNodeType.Element)
            {
                reader.Skip();
            }
        }

        /// <summary>
        /// Substring variables read the null flag, the limits and the name of the variable they
        /// refer to.
        /// </summary>
        private void ReadVariableAttributes_Substring(SubstringVariable variable, XmlReader reader)
        {
            variable.AllowNull = Almevan.Shared.Util.FormatUtil.TryParseBool(reader[XML_ATTRIBUTE_ALLOW_NULL]);

            variable.LimitationMin = Almevan.Shared.Util.FormatUtil.TryParseDouble(reader[XML_ATTRIBUTE_LIMITATION_MIN]);
            variable.LimitationMax = Almevan.Shared.Util.FormatUtil.TryParseDouble(reader[XML_ATTRIBUTE_LIMITATION_MAX]);

            variable.ReferenceVariable = reader[XML_ATTRIBUTE_REFERENCE_VARIABLE];
        }

        /// <summary>
        /// Discards all children so the closing tag follows.
        /// </summary>
        private void ReadVariableElements_Substring(SubstringVariable variable, XmlReader reader)
        {
            while (reader.MoveToContent() == XmlNodeType.Element)
            {
                reader.Skip();
            }
        }

        /// <summary>
        /// Table variables read the common null, sequence and limit attributes, plus file paths and
        /// the TableId string.
        /// </summary>
        private void ReadVariableAttributes_Table(TableVariable variable, XmlReader reader)
        {
            variable.AllowNull = Almevan.Shared.Util.FormatUtil.TryParseBool(reader[XML_ATTRIBUTE_ALLOW_NULL]);

            variable.IsSequence = Almevan.Shared.Util.FormatUtil.TryParseBool(reader[XML_ATTRIBUTE_IS_SEQUENCE]);
            variable.IsSequenceRecycling = Almevan.Shared.Util.FormatUtil.TryParseBool(reader[XML_ATTRIBUTE_IS_SEQUENCE_RECYCLING]);

            variable.LimitationMin = Almevan.Shared.Util.FormatUtil.TryParseDouble(reader[XML_ATTRIBUTE_LIMITATION_MIN]);
            variable.LimitationMax = Almevan.Shared.Util.FormatUtil.TryParseDouble(reader[XML_ATTRIBUTE_LIMITATION_MAX]);

            variable.FilePath = reader[XML_ATTRIBUTE_FILE_PATH];
            variable.LibraryFilePath = reader[XML_ATTRIBUTE_LIBRARY_FILE_PATH];
            variable.TableId = reader[XML_ATTRIBUTE_TABLE_ID];
        }

        /// <summary>
        /// SequenceValue is read through ReadObject, where the last one wins. Other children are
        /// skipped.
        /// </summary>
        private void ReadVariableElements_Table(TableVariable variable, XmlReader reader)
        {
            while (reader.MoveToContent() == XmlNodeType.Element)
            {
                if (reader.LocalName == XML_ELEMENT_SEQUENCE_VALUE)
                {
                    variable.SequenceValue = this.ReadObject(reader);
                }
                else
                {
                    reader.Skip();
                }
            }
        }

        /// <summary>
        /// Text file variables read the common attributes, the file location, the delimiter and
        /// column, and the row and position bounds.
        /// </summary>
        private void ReadVariableAttributes_TextFile(TextFileVariable variable, XmlReader reader)
        {
            variable.AllowNull = Almevan.Shared.Util.FormatUtil.TryParseBool(reader[XML_ATTRIBUTE_ALLOW_NULL]);

            variable.IsSequence = Almevan.Shared.Util.FormatUtil.TryParseBool(reader[XML_ATTRIBUTE_IS_SEQUENCE]);
            variable.IsSequenceRecycling = Almevan.Shared.Util.FormatUtil.TryParseBool(reader[XML_ATTRIBUTE_IS_SEQUENCE_RECYCLING]);

            variable.LimitationMin = Almevan.Shared.Util.FormatUtil.TryParseDouble(reader[XML_ATTRIBUTE_LIMITATION_MIN]);
            variable.LimitationMax = Almevan.Shared.Util.FormatUtil.TryParseDouble(reader[XML_ATTRIBUTE_LIMITATION_MAX]);

            variable.FilePath = reader[XML_ATTRIBUTE_FILE_PATH];
            variable.LibraryFilePath = reader[XML_ATTRIBUTE_LIBRARY_FILE_PATH];
            // The delimiter is kept as a raw string, possibly more than one character. It is null
            // when absent.
            variable.ColumnDelimiter = reader[XML_ATTRIBUTE_COLUMN_DELIMITER];
            variable.ColumnId = Almevan.Shared.Util.FormatUtil.TryParseInt(reader[XML_ATTRIBUTE_COLUMN_ID]);

            variable.MinRow = Almevan.Shared.Util.FormatUtil.TryParseInt(reader[XML_ATTRIBUTE_MIN_ROW], -1);
            variable.MaxRow = Almevan.Shared.Util.FormatUtil.TryParseInt(reader[XML_ATTRIBUTE_MAX_ROW], -1);

            // The position bounds, like the row bounds above, fall back to -1 when missing or
            // unparseable.
            variable.MinPosition = Almevan.Shared.Util.FormatUtil.TryParseInt(reader[XML_ATTRIBUTE_MIN_POSITION], -1);
            variable.MaxPosition = Almevan.Shared.Util.FormatUtil.TryParseInt(reader[XML_ATTRIBUTE_MAX_POSITION], -1);
        }

        /// <summary>
        /// Same SequenceValue handling as the other sequence-capable kinds.
        /// </summary>
        private void ReadVariableElements_TextFile(TextFileVariable variable, XmlReader reader)
        {
            while (reader.MoveToContent() == XmlNodeType.Element)
            {
                if (reader.LocalName == XML_ELEMENT_SEQUENCE_VALUE)
                {
                    variable.SequenceValue = this.ReadObject(reader);
                }
                else
                {
                    reader.Skip();
                }
            }
        }

        /// <summary>
        /// This kind reads no attributes. Its configuration comes from the child element handled
        /// below.
        /// </summary>
        private void ReadVariableAttributes_UnstructuredData(UnstructuredDataVariable variable, XmlReader reader)
        {

        }

        /// <summary>
        /// Reads the VariableFilterPattern child through ReadVariableFilterPattern. A second such
        /// child replaces the first, and anything else is skipped.
        /// </summary>
        private void ReadVariableElements_UnstructuredData(UnstructuredDataVariable variable, XmlReader reader)
        {
            while (reader.MoveToContent() == XmlNodeType.Element)
            {
                if (reader.LocalName == XML_ELEMENT_VARIABLE_FILTER_PATTERN)
                {
                    variable.VariableFilterPattern = this.ReadVariableFilterPattern(reader);
                }
                else
                {
                    reader.Skip();
                }
            }
        }

        /// <summary>
        /// Stores the XPath expression as a raw string without compiling it.
        /// </summary>
        private void ReadVariableAttributes_XmlField(XmlFieldVariable variable, XmlReader reader)
        {
            variable.XPath = reader[XML_ATTRIBUTE_XPATH];
        }

        /// <summary>
        /// Every child element is skipped.
        /// </summary>
        private void ReadVariableElements_XmlField(XmlFieldVariable variable, XmlReader reader)
        {
            while (reader.MoveToContent() == XmlNodeType.Element)
            {
                reader.Skip();
            }
        }

        /// <summary>
        /// Directory listing variables read the directory, the recursion flag, the filename pattern
        /// and whether that pattern is a regex. Both flags go through TryParseBool without an
        /// explicit fallback.
        /// </summary>
        private void ReadVariableAttributes_DirectoryListing(DirectoryListingVariable variable, XmlReader reader)
        {
            variable.Directory = reader[XML_ATTRIBUTE_DIRECTORY];
            variable.Recursive = Almevan.Shared.Util.FormatUtil.TryParseBool(reader[XML_ATTRIBUTE_RECURSIVE]);
            variable.FilenamePattern = reader[XML_ATTRIBUTE_FILENAME_PATTERN];
            variable.UseRegex = Almevan.Shared.Util.FormatUtil.TryParseBool(reader[XML_ATTRIBUTE_USE_REGEX]);
        }

        /// <summary>
        /// SequenceValue is read through ReadObject, where the last occurrence wins.
        /// </summary>
        private void ReadVariableElements_DirectoryListing(DirectoryListingVariable variable, XmlReader reader)
        {
            while (reader.MoveToContent() == XmlNodeType.Element)
            {
                if (reader.LocalName == XML_ELEMENT_SEQUENCE_VALUE)
                {
                    variable.SequenceValue = this.ReadObject(reader);
                }
                else
                {
                    reader.Skip();
                }
            }
        }

        /// <summary>
        /// Reads a wrapper element, such as SequenceValue, that holds one typed child, and returns
        /// the parsed value boxed as an object. For example,
        /// &lt;SequenceValue&gt;&lt;int&gt;5&lt;/int&gt;&lt;/SequenceValue&gt; yields the result of
        /// TryParseInt("5").
        /// </summary>
        private object ReadObject(XmlReader reader)
        {
            // Non-specific object
            object result = null;

            // When the reader is not on an element, it returns null and consumes nothing.
            if (reader.MoveToContent() == XmlNodeType.Element)
            {
                bool isEmpty = reader.IsEmptyElement;
                // Consumes the wrapper's start tag. Any attributes on the wrapper are ignored.
                reader.ReadStartElement();
                if (!isEmpty)
                {
                    // Every recognised child overwrites result, so <int>1</int><string>x</string>
                    // yields "x". Unrecognised children are skipped.
                    while (reader.MoveToContent() == XmlNodeType.Element)
                    {
                        // The tag names are matched case-sensitively, so <String> would be skipped
                        // rather than read. ReadElementString returns the text and moves past the
                        // child's end tag.
                        if (reader.LocalName == XML_ELEMENT_STRING)
                            result = reader.ReadElementString();
                        else if (reader.LocalName == XML_ELEMENT_CHAR)
                        {
                            string temp = reader.ReadElementString();
                            // Keeps only the first character, and substitutes a space when the
                            // text is empty. For example, "ab" gives 'a', and <char/> gives ' '.
                            result = !string.IsNullOrEmpty(temp) ? temp[0] : ' ';
                        }
                        else if (reader.LocalName == XML_ELEMENT_BOOL)
                            result = Util.FormatUtil.TryParseBool(reader.ReadElementString());
                        else if (reader.LocalName == XML_ELEMENT_INT)
                            result = Util.FormatUtil.TryParseInt(reader.ReadElementString());
                        else if (reader.LocalName == XML_ELEMENT_LONG)
                            result = Util.FormatUtil.TryParseLong(reader.ReadElementString());
                        else if (reader.LocalName == XML_ELEMENT_DOUBLE)
                            result = Util.FormatUtil.TryParseDouble(reader.ReadElementString());
                        else if (reader.LocalName == XML_ELEMENT_DATE_TIME)
                            result = Util.FormatUtil.TryParseDateTime(reader.ReadElementString());
                        else reader.Skip();
                    }
                    // Consumes the wrapper's closing tag. For an empty wrapper such as
                    // <SequenceValue/>, this is skipped and null is returned.
                    reader.ReadEndElement();
                }
            }

            // Null when the wrapper was empty or had no recognised child. Otherwise a boxed
            // string, char, or whatever the FormatUtil parser returned.
            return result;
        }

        /// <summary>
        /// Attribute and element names looked up by this reader. All lookups compare exactly, so
        /// the casing here must match the XML.
        /// </summary>
        public const string XML_ATTRIBUTE_ID = "Id";
        public const string XML_ATTRIBUTE_NAME = "Name";
        public const string XML_ATTRIBUTE_VALUE_TYPE = "ValueType";
        /// <summary>
        /// Fallback attribute for a variable's kind, consulted by ReadVariable only when the Type
        /// attribute is absent.
        /// </summary>
        public const string XML_ATTRIBUTE_GENERATOR_TYPE = "GeneratorType";
        /// <summary>
        /// This constant and XML_ATTRIBUTE_TYPE below both hold "Type". ReadVariable and
        /// ReadVariableFilterPattern use the literal "Type" instead of either constant.
        /// </summary>
        public const string XML_ATTRIBUTE__TYPE = "Type";
        public const string XML_ATTRIBUTE_VALUE_CONTENT = "ValueContent";
        public const string XML_ATTRIBUTE_LIMITATION_MIN = "LimitationMin";
        public const string XML_ATTRIBUTE_LIMITATION_MAX = "LimitationMax";
        /// <summary>
        /// Read into NumericVariable.DecimalScale.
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

        /// <summary>
        /// Sequence attributes, read by the Boolean, DateTime, ExcelFile, Numeric, SQLQuery, Table
        /// and TextFile kinds.
        /// </summary>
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
        /// <summary>
        /// Row and position bounds. ReadVariableAttributes_ExcelFile and
        /// ReadVariableAttributes_TextFile fall back to -1 when these are missing.
        /// </summary>
        public const string XML_ATTRIBUTE_MIN_ROW = "MinRow";
        public const string XML_ATTRIBUTE_MAX_ROW = "MaxRow";
        public const string XML_ATTRIBUTE_MIN_POSITION = "MinPosition";
        public const string XML_ATTRIBUTE_MAX_POSITION = "MaxPosition";
        public const string XML_ATTRIBUTE_ENCRYPTION_KEY = "EncryptionKey";

        /// <summary>
        /// HL7 position attributes, read only by ReadVariableAttributes_HL7Field.
        /// </summary>
        public const string XML_ATTRIBUTE_SEGMENT = "Segment";
        public const string XML_ATTRIBUTE_SEGMENT_REPETITION = "SegmentRepetition";
        public const string XML_ATTRIBUTE_FIELD = "Field";
        public const string XML_ATTRIBUTE_FIELD_REPETITION = "FieldRepetition";
        public const string XML_ATTRIBUTE_COMPONENT = "Component";
        public const string XML_ATTRIBUTE_SUB_COMPONENT = "SubComponent";

        public const string XML_ATTRIBUTE_FORMAT = "Format";

        /// <summary>
        /// Preprocessor attributes, read by ReadGeneratorPreprocessor.
        /// </summary>
        public const string XML_ATTRIBUTE_FIND_WHAT = "FindWhat";
        public const string XML_ATTRIBUTE_REPLACE_BY = "ReplaceBy";

        public const string XML_ATTRIBUTE_XPATH = "XPath";

        public const string XML_ATTRIBUTE_TYPE = "Type";

        /// <summary>
        /// Filter pattern Entry attributes, read by ReadVariableFilterPatternEntry.
        /// </summary>
        public const string XML_ATTRIBUTE_ENABLED = "Enabled";
        public const string XML_ATTRIBUTE_PATTERN = "Pattern";
        public const string XML_ATTRIBUTE_CASE_SENSITIVE = "CaseSensitive";

        /// <summary>
        /// Directory listing attributes, read by ReadVariableAttributes_DirectoryListing.
        /// </summary>
        public const string XML_ATTRIBUTE_DIRECTORY = "Directory";
        public const string XML_ATTRIBUTE_RECURSIVE = "Recursive";
        public const string XML_ATTRIBUTE_FILENAME_PATTERN = "FilenamePattern";
        public const string XML_ATTRIBUTE_USE_REGEX = "UseRegex";

        /// <summary>
        /// Child element names recognised under the generator root.
        /// </summary>
        public const string XML_ELEMENT_PREPROCESSOR = "Preprocessor";
        public const string XML_ELEMENT_VARIABLE = "Variable";

        public const string XML_ELEMENT_VARIABLE_FILTER_PATTERN = "VariableFilterPattern";
        public const string XML_ELEMENT_ENTRY = "Entry";

        /// <summary>
        /// Wrapper element that the sequence-capable kinds pass to ReadObject.
        /// </summary>
        public const string XML_ELEMENT_SEQUENCE_VALUE = "SequenceValue";

        /// <summary>
        /// Typed child names inside a SequenceValue. All are lower case except DateTime, and since
        /// matching is case-sensitive, "datetime" would be skipped.
        /// </summary>
        public const string XML_ELEMENT_STRING = "string";
        public const string XML_ELEMENT_CHAR = "char";
        public const string XML_ELEMENT_BOOL = "bool";
        public const string XML_ELEMENT_INT = "int";
        public const string XML_ELEMENT_LONG = "long";
        public const string XML_ELEMENT_DOUBLE = "double";
        public const string XML_ELEMENT_DATE_TIME = "DateTime";
    }
}
