/*
 * Reads a generator definition from XML with a forward-only XmlReader and builds the Generator
 * entity graph from it. ReadGenerator takes the root element's attributes, then walks its
 * children, passing Preprocessor elements to ReadGeneratorPreprocessor and Variable elements to
 * ReadVariable and skipping anything else. ReadVariable creates the variable subtype named by its
 * GeneratorType attribute and fills it in two passes: a per-type attribute reader runs first, then
 * a per-type element reader. ReadObject turns a SequenceValue child into a typed value. The
 * readers share one XmlReader and advance it through their own element, so the caller's loop
 * resumes on the next sibling.
 */
using System;
using System.Xml;
using Almevan.Shared.Entity;

namespace Almevan.Shared
{
	#region GeneratorReader_v3_4

	/// <summary>
	/// Implements IGeneratorReader for one layout of the generator XML. The class has only
	/// constants, and all parsing state lives in the XmlReader passed to each method.
	/// </summary>
	public class GeneratorReader_v3_4 : IGeneratorReader
	{
		/// <summary>
		/// Attribute names used with reader[name]. The XmlReader indexer matches names exactly,
		/// case included, and yields null when the attribute is absent. A missing attribute
		/// therefore reaches the entity as null, or as the fallback of the parse helper it goes
		/// through.
		/// </summary>
		public const String	XML_ATTRIBUTE_ID										= "Id";
		public const String	XML_ATTRIBUTE_NAME										= "Name";
		public const String	XML_ATTRIBUTE_INSTANTIATED_OBJECT_TYPE					= "InstantiatedObjectType";

		/// <summary>
		/// Variable-level attribute names. Each per-type attribute reader picks only the subset its
		/// subclass uses, so one name such as LimitationMin can fill a property on several
		/// different subclasses.
		/// </summary>
		public const String	XML_ATTRIBUTE_GENERATOR_TYPE							= "GeneratorType";
		public const String	XML_ATTRIBUTE_VALUE_CONTENT								= "ValueContent";
		public const String	XML_ATTRIBUTE_LIMITATION_MIN							= "LimitationMin";
		public const String	XML_ATTRIBUTE_LIMITATION_MAX							= "LimitationMax";
		public const String	XML_ATTRIBUTE_DECIMAL_PRECISION							= "DecimalPrecision";
		public const String XML_ATTRIBUTE_INCLUDE_LOWERCASE_LETTER					= "IncludeLowercaseLetter";
		public const String XML_ATTRIBUTE_INCLUDE_UPPERCASE_LETTER					= "IncludeUppercaseLetter";
		public const String XML_ATTRIBUTE_INCLUDE_DIGIT								= "IncludeDigit";
		public const String XML_ATTRIBUTE_INCLUDE_SPECIAL_CHARACTER					= "IncludeSpecialCharacter";
		public const String XML_ATTRIBUTE_INCLUDE_SPECIAL_CHARACTER_LIST			= "IncludeSpecialCharacterList";
		public const String	XML_ATTRIBUTE_ALLOW_NULL									= "AllowNull";
		public const String	XML_ATTRIBUTE_REFERENCE									= "Reference";
		public const String	XML_ATTRIBUTE_REFERENCE_VARIABLE						= "ReferenceVariable";
		public const String	XML_ATTRIBUTE_IS_SEQUENCE								= "IsSequence";
		public const String	XML_ATTRIBUTE_INCREMENT_SEQUENCE_VALUE					= "IncrementSequenceValue";
		public const String	XML_ATTRIBUTE_INCREMENT_SEQUENCE_DATE_MODIFIER			= "IncrementSequenceDateModifier";
		public const String	XML_ATTRIBUTE_IS_SEQUENCE_RECYCLING						= "IsSequenceRecycling";
		public const String	XML_ATTRIBUTE_TABLE_ID									= "TableId";
		public const String	XML_ATTRIBUTE_DATE_MODIFIER								= "DateModifier";
		public const String	XML_ATTRIBUTE_DATE_REFERENCE_BASE						= "DateReferenceBase";
		public const String	XML_ATTRIBUTE_DATE_INPUT_FORMAT							= "DateInputFormat";
		public const String	XML_ATTRIBUTE_DATE_OUTPUT_FORMAT						= "DateOutputFormat";
		public const String	XML_ATTRIBUTE_DATABASE_CONNECTION_NAME					= "DatabaseConnectionName";
		public const String	XML_ATTRIBUTE_SQL_QUERY									= "SQLQuery";
		public const String	XML_ATTRIBUTE_FILE_PATH									= "FilePath";
		public const String	XML_ATTRIBUTE_LIBRARY_FILE_PATH							= "LibraryFilePath";
		public const String	XML_ATTRIBUTE_WORKSHEET_NAME							= "WorksheetName";
		public const String	XML_ATTRIBUTE_COLUMN_ID									= "ColumnId";
		public const String	XML_ATTRIBUTE_COLUMN_DELIMITER							= "ColumnDelimiter";
		public const String	XML_ATTRIBUTE_MIN_ROW									= "MinRow";
		public const String	XML_ATTRIBUTE_MAX_ROW									= "MaxRow";

		public const String	XML_ATTRIBUTE_ENCRYPTION_KEY							= "EncryptionKey";

		public const String	XML_ATTRIBUTE_SEGMENT									= "Segment";
		public const String	XML_ATTRIBUTE_FIELD										= "Field";
		public const String	XML_ATTRIBUTE_COMPONENT									= "Component";
		public const String	XML_ATTRIBUTE_SUB_COMPONENT								= "SubComponent";

		public const String	XML_ATTRIBUTE_FORMAT									= "Format";

		public const String	XML_ATTRIBUTE_FIND_WHAT									= "FindWhat";
		public const String	XML_ATTRIBUTE_REPLACE_BY								= "ReplaceBy";

		public const String	XML_ATTRIBUTE_XPATH										= "XPath";

		/// <summary>
		/// Child element names: Preprocessor and Variable are recognized inside a Generator
		/// element, SequenceValue inside a Variable element.
		/// </summary>
		public const String	XML_ELEMENT_PREPROCESSOR								= "Preprocessor";
		public const String XML_ELEMENT_VARIABLE                                    = "Variable";
		public const String	XML_ELEMENT_SEQUENCE_VALUE								= "SequenceValue";

		/// <summary>
		/// Element names inside a SequenceValue that decide which CLR type ReadObject produces.
		/// They are compared exactly, so "Int" or "String" would be skipped as unknown.
		/// </summary>
		public const String	XML_ELEMENT_STRING										= "string";
		public const String	XML_ELEMENT_CHAR										= "char";
		public const String	XML_ELEMENT_BOOL										= "bool";
		public const String	XML_ELEMENT_INT											= "int";
		public const String	XML_ELEMENT_LONG										= "long";
		public const String	XML_ELEMENT_DOUBLE										= "double";
		public const String	XML_ELEMENT_DATE_TIME									= "DateTime";

		/// <summary>
		/// Used as a value, not as an element name: an InstantiatedObjectType equal to this string
		/// maps to GeneratorValueType.MappingTable instead of being parsed as an enum member name.
		/// </summary>
		public const String	XML_ELEMENT_DICTIONARY_TABLE							= "DictionaryTable";

		/// <summary>
		/// Always returns a Generator. If the reader is not on an element after MoveToContent, the
		/// result holds only the constructor defaults and no element is consumed.
		/// </summary>
		public Generator ReadGenerator(XmlReader reader)
		{
			Generator generator = new Generator();

			if (reader.MoveToContent() == XmlNodeType.Element)
			{
				// Must be captured before ReadStartElement moves past the start tag. For
				// <Generator/> there is no end tag, so calling ReadEndElement would throw.
				Boolean isEmpty = reader.IsEmptyElement;

				generator.Id						= reader[XML_ATTRIBUTE_ID];
				generator.Name						= reader[XML_ATTRIBUTE_NAME];
				generator.Format					= reader[XML_ATTRIBUTE_FORMAT];

				// When the attribute is absent or empty, ValueType keeps its constructor default.
				// Otherwise "DictionaryTable" becomes MappingTable, a name such as "Numeric" is
				// parsed as an enum member, and an unrecognized name falls back to
				// GeneratorValueType.String.
				String instantiatedObjectTypeStr	= reader[XML_ATTRIBUTE_INSTANTIATED_OBJECT_TYPE];
				if (!String.IsNullOrEmpty(instantiatedObjectTypeStr))
				{
					if (instantiatedObjectTypeStr == XML_ELEMENT_DICTIONARY_TABLE)
						generator.ValueType = GeneratorValueType.MappingTable;
					else
						generator.ValueType			= Util.EnumUtil.TryParse(reader[XML_ATTRIBUTE_INSTANTIATED_OBJECT_TYPE], GeneratorValueType.String);
				}

				#region Read GeneratorInputs

				// Attributes are read above because once the reader leaves the start tag they are
				// no longer reachable through the indexer.
				reader.ReadStartElement();
				if (!isEmpty)
				{
					// The loop runs while the next content node is an element and stops at the
					// Generator end tag. Every branch must consume the whole child element;
					// otherwise MoveToContent would land on the same element again and the loop
					// would never end. That is why unknown children go to Skip.
					while (reader.MoveToContent() == XmlNodeType.Element)
					{
						#region Preprocessor
						if (reader.LocalName == XML_ELEMENT_PREPROCESSOR)
						{
							// Preprocessors and variables are appended in document order, which
							// keeps the sequence the file lists them in.
							GeneratorPreprocessor preprocessor = ReadGeneratorPreprocessor(reader);
							generator.Preprocessors.Add(preprocessor);
						}
						#endregion
						#region Variable
						else if (reader.LocalName == XML_ELEMENT_VARIABLE)
						{
							Variable variable = ReadVariable(reader);
							generator.Variables.Add(variable);
						}
						#endregion
						#region Default
						else
							reader.Skip();
						#endregion
					}
					// Consumes </Generator> so the caller is positioned after the generator
					// element.
					reader.ReadEndElement();
				}
				#endregion
			}

			return generator;
		}

		/// <summary>
		/// Reads only the FindWhat and ReplaceBy attributes; each is null when absent. Any child
		/// elements are skipped, and the same empty-element guard as in ReadGenerator keeps
		/// ReadEndElement from running on &lt;Preprocessor/&gt;.
		/// </summary>
		public GeneratorPreprocessor ReadGeneratorPreprocessor(XmlReader reader)
		{
			GeneratorPreprocessor preprocessor = new GeneratorPreprocessor();

			if (reader.MoveToContent() == XmlNodeType.Element)
			{
				Boolean isEmpty = reader.IsEmptyElement;

				preprocessor.FindWhat				= reader[XML_ATTRIBUTE_FIND_WHAT];
				preprocessor.ReplaceBy				= reader[XML_ATTRIBUTE_REPLACE_BY];

				reader.ReadStartElement();
				if (!isEmpty)
				{
					while (reader.MoveToContent() == XmlNodeType.Element)
						reader.Skip();
					reader.ReadEndElement();
				}
			}

			return preprocessor;
		}

		public Variable ReadVariable(XmlReader reader)
		{
			// This Static instance is returned only when the reader is not on an element;
			// otherwise it is replaced below.
			Variable variable = Variable.GetDefaultInstance(VariableType.Static);

			if (reader.MoveToContent() == XmlNodeType.Element)
			{
				Boolean isEmpty = reader.IsEmptyElement;

				// Example: GeneratorType="Numeric" yields the NumericVariable instance from
				// GetDefaultInstance, while a missing or unparseable value yields a Static one.
				// The whole object is replaced here, so Id has to be assigned after this line, not
				// before.
				variable			= Variable.GetDefaultInstance(Util.EnumUtil.TryParse(reader[XML_ATTRIBUTE_GENERATOR_TYPE], VariableType.Static));
				variable.Id			= reader[XML_ATTRIBUTE_ID];

				// Attributes are read while the reader still sits on the start tag;
				// ReadStartElement on the next line moves past it.
				ReadVariableAttributes(variable, reader);
				reader.ReadStartElement();

				if (!isEmpty)
				{
					// The per-type element readers stop at the first non-element content node and
					// leave the closing tag for this method.
					ReadVariableElements(variable, reader);
					// The closing tag is consumed only when the reader is actually on an end
					// element, because ReadEndElement throws on any other node type.
					if (reader.NodeType == XmlNodeType.EndElement)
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
		/// Dispatches on the Type that GetDefaultInstance set. Each case assumes the instance is
		/// the subclass matching that Type; otherwise the as-cast gives null. A Type without a case
		/// gets no attributes read.
		/// </summary>
		private void ReadVariableAttributes(Variable variable, XmlReader reader)
		{
			switch (variable.Type)
			{
				case VariableType.Boolean:			ReadVariableAttributes_Boolean((variable as BooleanVariable), reader);               break;
				case VariableType.DateTime:			ReadVariableAttributes_DateTime((variable as DateTimeVariable), reader);             break;
				case VariableType.DecryptValue:		ReadVariableAttributes_DecryptValue((variable as DecryptValueVariable), reader);        break;
				case VariableType.EncryptValue:		ReadVariableAttributes_EncryptValue((variable as EncryptValueVariable), reader);        break;
				case VariableType.ExcelFile:		ReadVariableAttributes_ExcelFile((variable as ExcelFileVariable), reader);           break;
				case VariableType.HL7Field:			ReadVariableAttributes_HL7Field((variable as HL7FieldVariable), reader);              break;
				case VariableType.KeepOriginal:		ReadVariableAttributes_KeepOriginal((variable as KeepOriginalVariable), reader);        break;
				case VariableType.LoremIpsum:		ReadVariableAttributes_LoremIpsum((variable as LoremIpsumVariable), reader);           break;
				case VariableType.Numeric:			ReadVariableAttributes_Numeric((variable as NumericVariable), reader);              break;
				case VariableType.SQLQuery:			ReadVariableAttributes_SQLQuery((variable as SQLQueryVariable), reader);            break;
				case VariableType.Static:			ReadVariableAttributes_Static((variable as StaticVariable), reader);               break;
				case VariableType.String:			ReadVariableAttributes_String((variable as StringVariable), reader);               break;
				case VariableType.Substring:		ReadVariableAttributes_Substring((variable as SubstringVariable), reader);            break;
				case VariableType.Table:            ReadVariableAttributes_Table((variable as TableVariable), reader);                 break;
				case VariableType.TextFile:			ReadVariableAttributes_TextFile((variable as TextFileVariable), reader);              break;
				case VariableType.UnstructuredData:	ReadVariableAttributes_UnstructuredData((variable as UnstructuredDataVariable), reader);  break;
				case VariableType.XmlField:			ReadVariableAttributes_XmlField((variable as XmlFieldVariable), reader);  break;
			}
		}

		/// <summary>
		/// Each case returns, so the skip loop after the switch runs only for types that have no
		/// case. That loop still consumes their child elements, so ReadVariable finds the reader on
		/// the end tag.
		/// </summary>
		private void ReadVariableElements(Variable variable, XmlReader reader)
		{
			switch (variable.Type)
			{
				case VariableType.Boolean:			ReadVariableElements_Boolean((variable as BooleanVariable), reader);               return;
				case VariableType.DateTime:			ReadVariableElements_DateTime((variable as DateTimeVariable), reader);             return;
				case VariableType.DecryptValue:		ReadVariableElements_DecryptValue((variable as DecryptValueVariable), reader);    return;
				case VariableType.EncryptValue:		ReadVariableElements_EncryptValue((variable as EncryptValueVariable), reader);    return;
				case VariableType.ExcelFile:		ReadVariableElements_ExcelFile((variable as ExcelFileVariable), reader);           return;
				case VariableType.HL7Field:			ReadVariableElements_HL7Field((variable as HL7FieldVariable), reader);              return;
				case VariableType.KeepOriginal:		ReadVariableElements_KeepOriginal((variable as KeepOriginalVariable), reader);    return;
				case VariableType.LoremIpsum:		ReadVariableElements_LoremIpsum((variable as LoremIpsumVariable), reader);           return;
				case VariableType.Numeric:			ReadVariableElements_Numeric((variable as NumericVariable), reader);              return;
				case VariableType.SQLQuery:			ReadVariableElements_SQLQuery((variable as SQLQueryVariable), reader);            return;
				case VariableType.Static:			ReadVariableElements_Static((variable as StaticVariable), reader);               return;
				case VariableType.String:			ReadVariableElements_String((variable as StringVariable), reader);               return;
				case VariableType.Substring:		ReadVariableElements_Substring((variable as SubstringVariable), reader);            return;
				case VariableType.Table:            ReadVariableElements_Table((variable as TableVariable), reader);                 return;
				case VariableType.TextFile:			ReadVariableElements_TextFile((variable as TextFileVariable), reader);              return;
				case VariableType.UnstructuredData:	ReadVariableElements_UnstructuredData((variable as UnstructuredDataVariable), reader);  return;
				case VariableType.XmlField:			ReadVariableElements_XmlField((variable as XmlFieldVariable), reader);  return;
			}

			while (reader.MoveToContent() == XmlNodeType.Element)
				reader.Skip();
		}

		#region Attributs/Elements Variables

		/// <summary>
		/// Boolean variables read only the null and sequence flags from attributes; their sequence
		/// value comes from a child element.
		/// </summary>
		private void ReadVariableAttributes_Boolean(BooleanVariable variable, XmlReader reader)
		{
			variable.AllowNull					= Util.FormatUtil.TryParseBool(reader[XML_ATTRIBUTE_ALLOW_NULL]);
			variable.IsSequence					= Util.FormatUtil.TryParseBool(reader[XML_ATTRIBUTE_IS_SEQUENCE]);
			variable.IsSequenceRecycling		= Util.FormatUtil.TryParseBool(reader[XML_ATTRIBUTE_IS_SEQUENCE_RECYCLING]);
		}
		/// <summary>
		/// Each SequenceValue child overwrites the previous one, so the last one wins. Other
		/// children are skipped so the loop can advance.
		/// </summary>
		private void ReadVariableElements_Boolean(BooleanVariable variable, XmlReader reader)
		{
			while (reader.MoveToContent() == XmlNodeType.Element)
			{
				if (reader.LocalName == XML_ELEMENT_SEQUENCE_VALUE)
					variable.SequenceValue			= ReadObject(reader);
				else
					reader.Skip();
			}
		}

		/// <summary>
		/// Fallbacks: both interval enums use DateGeneratorInterval.Millisecond and the reference
		/// base uses Now. Reference, ReferenceVariable and the two format strings are stored raw
		/// and are null when absent.
		/// </summary>
		private void ReadVariableAttributes_DateTime(DateTimeVariable variable, XmlReader reader)
		{
			variable.AllowNull					= Util.FormatUtil.TryParseBool(reader[XML_ATTRIBUTE_ALLOW_NULL]);
			variable.IsSequence					= Util.FormatUtil.TryParseBool(reader[XML_ATTRIBUTE_IS_SEQUENCE]);
			variable.IsSequenceRecycling		= Util.FormatUtil.TryParseBool(reader[XML_ATTRIBUTE_IS_SEQUENCE_RECYCLING]);
			variable.IncrementSequenceValue		= Util.FormatUtil.TryParseDouble(reader[XML_ATTRIBUTE_INCREMENT_SEQUENCE_VALUE]);
			// The sequence step is kept as a number plus a unit. IncrementSequenceValue says how
			// many units, and this modifier says which date interval each unit is.
			variable.IncrementSequenceDateModifier = Util.EnumUtil.TryParse(reader[XML_ATTRIBUTE_INCREMENT_SEQUENCE_DATE_MODIFIER], DateGeneratorInterval.Millisecond);
			variable.LimitationMin				= Util.FormatUtil.TryParseDouble(reader[XML_ATTRIBUTE_LIMITATION_MIN]);
			variable.LimitationMax				= Util.FormatUtil.TryParseDouble(reader[XML_ATTRIBUTE_LIMITATION_MAX]);
			variable.DateModifier				= Util.EnumUtil.TryParse(reader[XML_ATTRIBUTE_DATE_MODIFIER], DateGeneratorInterval.Millisecond);
			variable.DateReferenceBase			= Util.EnumUtil.TryParse(reader[XML_ATTRIBUTE_DATE_REFERENCE_BASE], DateGeneratorReferenceBase.Now);
			variable.Reference					= reader[XML_ATTRIBUTE_REFERENCE];
			variable.ReferenceVariable			= reader[XML_ATTRIBUTE_REFERENCE_VARIABLE];
			variable.DateInputFormat			= reader[XML_ATTRIBUTE_DATE_INPUT_FORMAT];
			variable.DateOutputFormat			= reader[XML_ATTRIBUTE_DATE_OUTPUT_FORMAT];
		}
		private void ReadVariableElements_DateTime(DateTimeVariable variable, XmlReader reader)
		{
			while (reader.MoveToContent() == XmlNodeType.Element)
			{
				if (reader.LocalName == XML_ELEMENT_SEQUENCE_VALUE)
					variable.SequenceValue			= ReadObject(reader);
				else
					reader.Skip();
			}
		}

		/// <summary>
		/// The key is stored exactly as written in the attribute, and is null when the attribute is
		/// absent. No child elements are used.
		/// </summary>
		private void ReadVariableAttributes_DecryptValue(DecryptValueVariable variable, XmlReader reader)
		{
			variable.EncryptionKey						= reader[XML_ATTRIBUTE_ENCRYPTION_KEY];
		}
		private void ReadVariableElements_DecryptValue(DecryptValueVariable variable, XmlReader reader)
		{
			while (reader.MoveToContent() == XmlNodeType.Element)
				reader.Skip();
		}

		/// <summary>
		/// Same single attribute as the decrypt variant; child elements are skipped.
		/// </summary>
		private void ReadVariableAttributes_EncryptValue(EncryptValueVariable variable, XmlReader reader)
		{
			variable.EncryptionKey						= reader[XML_ATTRIBUTE_ENCRYPTION_KEY];
		}
		private void ReadVariableElements_EncryptValue(EncryptValueVariable variable, XmlReader reader)
		{
			while (reader.MoveToContent() == XmlNodeType.Element)
				reader.Skip();
		}

        /// <summary>
        /// Excel file variables carry the sequence flags, length limits, file and library paths,
        /// worksheet and column.
        /// </summary>
        private void ReadVariableAttributes_ExcelFile(ExcelFileVariable variable, XmlReader reader)
		{
			variable.AllowNull					= Util.FormatUtil.TryParseBool(reader[XML_ATTRIBUTE_ALLOW_NULL]);
			variable.IsSequence					= Util.FormatUtil.TryParseBool(reader[XML_ATTRIBUTE_IS_SEQUENCE]);
			variable.IsSequenceRecycling		= Util.FormatUtil.TryParseBool(reader[XML_ATTRIBUTE_IS_SEQUENCE_RECYCLING]);
			variable.LimitationMin				= Util.FormatUtil.TryParseDouble(reader[XML_ATTRIBUTE_LIMITATION_MIN]);
			variable.LimitationMax				= Util.FormatUtil.TryParseDouble(reader[XML_ATTRIBUTE_LIMITATION_MAX]);
			variable.FilePath					= reader[XML_ATTRIBUTE_FILE_PATH];
			variable.LibraryFilePath			= reader[XML_ATTRIBUTE_LIBRARY_FILE_PATH];
			variable.WorksheetName				= reader[XML_ATTRIBUTE_WORKSHEET_NAME];
			variable.ColumnId					= Util.FormatUtil.TryParseInt(reader[XML_ATTRIBUTE_COLUMN_ID]);
			// MinRow and MaxRow get -1 as their fallback, while ColumnId above uses the
			// single-argument overload.
			variable.MinRow						= Util.FormatUtil.TryParseInt(reader[XML_ATTRIBUTE_MIN_ROW], -1);
			variable.MaxRow						= Util.FormatUtil.TryParseInt(reader[XML_ATTRIBUTE_MAX_ROW], -1);
		}
        /// <summary>
        /// Same SequenceValue handling as the other sequence-capable types: the last SequenceValue
        /// child wins.
        /// </summary>
        private void ReadVariableElements_ExcelFile(ExcelFileVariable variable, XmlReader reader)
        {
            while (reader.MoveToContent() == XmlNodeType.Element)
            {
                if (reader.LocalName == XML_ELEMENT_SEQUENCE_VALUE)
					variable.SequenceValue			= ReadObject(reader);
				else
                    reader.Skip();
            }
        }

		/// <summary>
		/// Segment is a raw string and Field uses the single-argument overload. Component and
		/// SubComponent get -1 as their fallback, so their absence is kept distinct from any value
		/// actually given.
		/// </summary>
		private void ReadVariableAttributes_HL7Field(HL7FieldVariable variable, XmlReader reader)
		{
			variable.Segment					= reader[XML_ATTRIBUTE_SEGMENT];
			variable.Field						= Util.FormatUtil.TryParseInt(reader[XML_ATTRIBUTE_FIELD]);
			variable.Component					= Util.FormatUtil.TryParseInt(reader[XML_ATTRIBUTE_COMPONENT], -1);
			variable.SubComponent				= Util.FormatUtil.TryParseInt(reader[XML_ATTRIBUTE_SUB_COMPONENT], -1);
		}
		/// <summary>
		/// HL7 field variables take no child elements; all of them are skipped.
		/// </summary>
		private void ReadVariableElements_HL7Field(HL7FieldVariable variable, XmlReader reader)
		{
			while (reader.MoveToContent() == XmlNodeType.Element)
				reader.Skip();
		}

		/// <summary>
		/// Nothing beyond Id and type is read for this type; the element reader only skips
		/// children.
		/// </summary>
		private void ReadVariableAttributes_KeepOriginal(KeepOriginalVariable variable, XmlReader reader)
		{
		}
		private void ReadVariableElements_KeepOriginal(KeepOriginalVariable variable, XmlReader reader)
		{
			while (reader.MoveToContent() == XmlNodeType.Element)
				reader.Skip();
		}

		/// <summary>
		/// Unlike Numeric or DateTime, no sequence attributes are read here, only the null flag and
		/// the length limits.
		/// </summary>
		private void ReadVariableAttributes_LoremIpsum(LoremIpsumVariable variable, XmlReader reader)
		{
			variable.AllowNull					= Util.FormatUtil.TryParseBool(reader[XML_ATTRIBUTE_ALLOW_NULL]);
			variable.LimitationMin				= Util.FormatUtil.TryParseDouble(reader[XML_ATTRIBUTE_LIMITATION_MIN]);
			variable.LimitationMax				= Util.FormatUtil.TryParseDouble(reader[XML_ATTRIBUTE_LIMITATION_MAX]);
		}
		private void ReadVariableElements_LoremIpsum(LoremIpsumVariable variable, XmlReader reader)
		{
			while (reader.MoveToContent() == XmlNodeType.Element)
				reader.Skip();
		}

		/// <summary>
		/// DecimalScale is filled from the DecimalPrecision attribute, so the XML name and the
		/// property name differ. Its fallback is 0.
		/// </summary>
		private void ReadVariableAttributes_Numeric(NumericVariable variable, XmlReader reader)
		{
			variable.AllowNull					= Util.FormatUtil.TryParseBool(reader[XML_ATTRIBUTE_ALLOW_NULL]);
			variable.IsSequence					= Util.FormatUtil.TryParseBool(reader[XML_ATTRIBUTE_IS_SEQUENCE]);
			variable.IsSequenceRecycling		= Util.FormatUtil.TryParseBool(reader[XML_ATTRIBUTE_IS_SEQUENCE_RECYCLING]);
			variable.IncrementSequenceValue		= Util.FormatUtil.TryParseDouble(reader[XML_ATTRIBUTE_INCREMENT_SEQUENCE_VALUE]);
			variable.LimitationMin				= Util.FormatUtil.TryParseDouble(reader[XML_ATTRIBUTE_LIMITATION_MIN]);
			variable.LimitationMax				= Util.FormatUtil.TryParseDouble(reader[XML_ATTRIBUTE_LIMITATION_MAX]);
			// Example: DecimalPrecision="2" sets DecimalScale to 2, and a missing attribute sets
			// it to 0.
			variable.DecimalScale				= Util.FormatUtil.TryParseInt(reader[XML_ATTRIBUTE_DECIMAL_PRECISION], 0);
		}
		private void ReadVariableElements_Numeric(NumericVariable variable, XmlReader reader)
		{
			while (reader.MoveToContent() == XmlNodeType.Element)
			{
				if (reader.LocalName == XML_ELEMENT_SEQUENCE_VALUE)
					variable.SequenceValue			= ReadObject(reader);
				else
					reader.Skip();
			}
		}

		/// <summary>
		/// The connection name and query text are stored unparsed; nothing here validates them.
		/// </summary>
		private void ReadVariableAttributes_SQLQuery(SQLQueryVariable variable, XmlReader reader)
		{
			variable.AllowNull					= Util.FormatUtil.TryParseBool(reader[XML_ATTRIBUTE_ALLOW_NULL]);
			variable.IsSequence					= Util.FormatUtil.TryParseBool(reader[XML_ATTRIBUTE_IS_SEQUENCE]);
			variable.IsSequenceRecycling		= Util.FormatUtil.TryParseBool(reader[XML_ATTRIBUTE_IS_SEQUENCE_RECYCLING]);
			variable.LimitationMin				= Util.FormatUtil.TryParseDouble(reader[XML_ATTRIBUTE_LIMITATION_MIN]);
			variable.LimitationMax				= Util.FormatUtil.TryParseDouble(reader[XML_ATTRIBUTE_LIMITATION_MAX]);
			variable.DatabaseConnectionName		= reader[XML_ATTRIBUTE_DATABASE_CONNECTION_NAME];
			variable.SQLQuery					= reader[XML_ATTRIBUTE_SQL_QUERY];
		}
		/// <summary>
		/// SQL query variables can carry a SequenceValue child; the last one wins.
		/// </summary>
		private void ReadVariableElements_SQLQuery(SQLQueryVariable variable, XmlReader reader)
		{
			while (reader.MoveToContent() == XmlNodeType.Element)
			{
				if (reader.LocalName == XML_ELEMENT_SEQUENCE_VALUE)
					variable.SequenceValue			= ReadObject(reader);
				else
					reader.Skip();
			}
		}

		/// <summary>
		/// Only the ValueContent attribute is read, as a raw string that is null when absent.
		/// </summary>
		private void ReadVariableAttributes_Static(StaticVariable variable, XmlReader reader)
		{
			variable.ValueContent				= reader[XML_ATTRIBUTE_VALUE_CONTENT];
		}
		private void ReadVariableElements_Static(StaticVariable variable, XmlReader reader)
		{
			while (reader.MoveToContent() == XmlNodeType.Element)
				reader.Skip();
		}

		/// <summary>
		/// Only IncludeUppercaseLetter gets an explicit true fallback. The other three Include
		/// flags use the single-argument overload.
		/// </summary>
		private void ReadVariableAttributes_String(StringVariable variable, XmlReader reader)
		{
			variable.AllowNull						= Util.FormatUtil.TryParseBool(reader[XML_ATTRIBUTE_ALLOW_NULL]);
			variable.LimitationMin					= Util.FormatUtil.TryParseDouble(reader[XML_ATTRIBUTE_LIMITATION_MIN]);
			variable.LimitationMax					= Util.FormatUtil.TryParseDouble(reader[XML_ATTRIBUTE_LIMITATION_MAX]);
			variable.IncludeLowercaseLetter			= Util.FormatUtil.TryParseBool(reader[XML_ATTRIBUTE_INCLUDE_LOWERCASE_LETTER]);
			variable.IncludeUppercaseLetter			= Util.FormatUtil.TryParseBool(reader[XML_ATTRIBUTE_INCLUDE_UPPERCASE_LETTER], true);
			variable.IncludeDigit					= Util.FormatUtil.TryParseBool(reader[XML_ATTRIBUTE_INCLUDE_DIGIT]);
			variable.IncludeSpecialCharacter		= Util.FormatUtil.TryParseBool(reader[XML_ATTRIBUTE_INCLUDE_SPECIAL_CHARACTER]);
			// The special character list is kept as the raw attribute string.
			variable.IncludeSpecialCharacterList	= reader[XML_ATTRIBUTE_INCLUDE_SPECIAL_CHARACTER_LIST];
		}
		private void ReadVariableElements_String(StringVariable variable, XmlReader reader)
		{
			while (reader.MoveToContent() == XmlNodeType.Element)
				reader.Skip();
		}

		/// <summary>
		/// ReferenceVariable is stored as a name string; it is not resolved against the generator's
		/// other variables here.
		/// </summary>
		private void ReadVariableAttributes_Substring(SubstringVariable variable, XmlReader reader)
		{
			variable.AllowNull					= Util.FormatUtil.TryParseBool(reader[XML_ATTRIBUTE_ALLOW_NULL]);
			variable.LimitationMin				= Util.FormatUtil.TryParseDouble(reader[XML_ATTRIBUTE_LIMITATION_MIN]);
			variable.LimitationMax				= Util.FormatUtil.TryParseDouble(reader[XML_ATTRIBUTE_LIMITATION_MAX]);
			variable.ReferenceVariable			= reader[XML_ATTRIBUTE_REFERENCE_VARIABLE];
		}
		private void ReadVariableElements_Substring(SubstringVariable variable, XmlReader reader)
		{
			while (reader.MoveToContent() == XmlNodeType.Element)
				reader.Skip();
		}

		/// <summary>
		/// Table variables get their flags and limits from the XML, but their library path does not
		/// come from the document.
		/// </summary>
		private void ReadVariableAttributes_Table(TableVariable variable, XmlReader reader)
		{
			variable.AllowNull						= Util.FormatUtil.TryParseBool(reader[XML_ATTRIBUTE_ALLOW_NULL]);
			variable.IsSequence						= Util.FormatUtil.TryParseBool(reader[XML_ATTRIBUTE_IS_SEQUENCE]);
			variable.IsSequenceRecycling			= Util.FormatUtil.TryParseBool(reader[XML_ATTRIBUTE_IS_SEQUENCE_RECYCLING]);
			variable.LimitationMin					= Util.FormatUtil.TryParseDouble(reader[XML_ATTRIBUTE_LIMITATION_MIN]);
			variable.LimitationMax					= Util.FormatUtil.TryParseDouble(reader[XML_ATTRIBUTE_LIMITATION_MAX]);

			// The library path is resolved from the ReferenceSpecificationId application setting
			// through GetLibraryDocument. It is null when that call returns null or reports not
			// Found, so the result depends on the running application's settings at read time.
			GetLibraryDocumentResult referenceSpecificationResult	= Util.LibraryUtil.GetLibraryDocument(ApplicationContext.Instance.AppSettings.GetAppSettingsEntry<String>(AppSettingType.ReferenceSpecificationId), null);
			variable.LibraryFilePath				= (referenceSpecificationResult != null && referenceSpecificationResult.Found ? referenceSpecificationResult.OpenSaveEntry.DisplayFullName : null);
			// TableId is read from the XML after the library lookup, as a raw string.
			variable.TableId						= reader[XML_ATTRIBUTE_TABLE_ID];
		}
		private void ReadVariableElements_Table(TableVariable variable, XmlReader reader)
		{
			while (reader.MoveToContent() == XmlNodeType.Element)
			{
				if (reader.LocalName == XML_ELEMENT_SEQUENCE_VALUE)
					variable.SequenceValue			= ReadObject(reader);
				else
					reader.Skip();
			}
		}

		/// <summary>
		/// Text file variables mirror the Excel reader but read ColumnDelimiter instead of
		/// WorksheetName. MinRow and MaxRow again get -1 as their fallback.
		/// </summary>
		private void ReadVariableAttributes_TextFile(TextFileVariable variable, XmlReader reader)
		{
			variable.AllowNull						= Util.FormatUtil.TryParseBool(reader[XML_ATTRIBUTE_ALLOW_NULL]);
			variable.IsSequence						= Util.FormatUtil.TryParseBool(reader[XML_ATTRIBUTE_IS_SEQUENCE]);
			variable.IsSequenceRecycling			= Util.FormatUtil.TryParseBool(reader[XML_ATTRIBUTE_IS_SEQUENCE_RECYCLING]);
			variable.LimitationMin					= Util.FormatUtil.TryParseDouble(reader[XML_ATTRIBUTE_LIMITATION_MIN]);
			variable.LimitationMax					= Util.FormatUtil.TryParseDouble(reader[XML_ATTRIBUTE_LIMITATION_MAX]);
			variable.FilePath						= reader[XML_ATTRIBUTE_FILE_PATH];
			variable.LibraryFilePath				= reader[XML_ATTRIBUTE_LIBRARY_FILE_PATH];
			variable.ColumnDelimiter				= reader[XML_ATTRIBUTE_COLUMN_DELIMITER];
			variable.ColumnId						= Util.FormatUtil.TryParseInt(reader[XML_ATTRIBUTE_COLUMN_ID]);
			variable.MinRow							= Util.FormatUtil.TryParseInt(reader[XML_ATTRIBUTE_MIN_ROW], -1);
			variable.MaxRow							= Util.FormatUtil.TryParseInt(reader[XML_ATTRIBUTE_MAX_ROW], -1);
		}
		private void ReadVariableElements_TextFile(TextFileVariable variable, XmlReader reader)
		{
			while (reader.MoveToContent() == XmlNodeType.Element)
			{
				if (reader.LocalName == XML_ELEMENT_SEQUENCE_VALUE)
					variable.SequenceValue			= ReadObject(reader);
				else
					reader.Skip();
			}
		}

		/// <summary>
		/// Nothing beyond Id and type is read for unstructured data variables.
		/// </summary>
		private void ReadVariableAttributes_UnstructuredData(UnstructuredDataVariable variable, XmlReader reader)
		{
		}
		private void ReadVariableElements_UnstructuredData(UnstructuredDataVariable variable, XmlReader reader)
		{
			while (reader.MoveToContent() == XmlNodeType.Element)
				reader.Skip();
		}

		/// <summary>
		/// The XPath expression is stored as a string and is not compiled here.
		/// </summary>
		private void ReadVariableAttributes_XmlField(XmlFieldVariable variable, XmlReader reader)
		{
			variable.XPath						= reader[XML_ATTRIBUTE_XPATH];
		}
		private void ReadVariableElements_XmlField(XmlFieldVariable variable, XmlReader reader)
		{
			while (reader.MoveToContent() == XmlNodeType.Element)
				reader.Skip();
		}
		#endregion

		/// <summary>
		/// Expects the reader on a SequenceValue element. Returns null when it is not on an
		/// element, when the element is empty, or when no child has a recognized type name.
		/// Example: &lt;SequenceValue&gt;&lt;int&gt;5&lt;/int&gt;&lt;/SequenceValue&gt; returns a
		/// boxed int from TryParseInt.
		/// </summary>
		private Object ReadObject(XmlReader reader)
		{
			Object value		= null;

			if (reader.MoveToContent() == XmlNodeType.Element)
			{
				// Captured before ReadStartElement for the same reason as in ReadGenerator:
				// <SequenceValue/> has no end tag to consume.
				Boolean isEmpty = reader.IsEmptyElement;
				reader.ReadStartElement();
				if (!isEmpty)
				{
					while (reader.MoveToContent() == XmlNodeType.Element)
					{
						// ReadElementString consumes each typed child through its end tag, so the
						// loop advances. When several recognized children appear, the last one
						// decides the value.
						if (reader.LocalName == XML_ELEMENT_STRING)
							value = reader.ReadElementString();
						else if (reader.LocalName == XML_ELEMENT_CHAR)
						{
							// Example: <char>AB</char> yields 'A', and an empty <char/> yields a
							// space. The result is a boxed char, not a string.
							String charValueStr = reader.ReadElementString();
							value = (!String.IsNullOrEmpty(charValueStr) ? charValueStr[0] : ' ');
						}
						else if (reader.LocalName == XML_ELEMENT_BOOL)
							value = Util.FormatUtil.TryParseBool(reader.ReadElementString());
						else if (reader.LocalName == XML_ELEMENT_INT)
							value = Util.FormatUtil.TryParseInt(reader.ReadElementString());
						else if (reader.LocalName == XML_ELEMENT_LONG)
							value = Util.FormatUtil.TryParseLong(reader.ReadElementString());
						else if (reader.LocalName == XML_ELEMENT_DOUBLE)
							value = Util.FormatUtil.TryParseDouble(reader.ReadElementString());
						else if (reader.LocalName == XML_ELEMENT_DATE_TIME)
							value = Util.FormatUtil.TryParseDateTime(reader.ReadElementString());
						else
							reader.Skip();
					}
					// Consumes </SequenceValue> so the calling element loop sees the next sibling.
					reader.ReadEndElement();
				}
			}

			return value;
		}
	}
	#endregion
}
