/*
 * Builds an SSD object graph from an HL7 specification definition, keeping only the messages,
 * segments, field definitions and tables that a filter selects.
 * ConvertSpecificationDefinitionToSSD filters the four dictionaries once, then passes each
 * filtered list to two kinds of converter: one that emits name-only Item lists and one that emits
 * the full definitions. Field definitions are split three ways by IsComposite, IsPrimitive and
 * IsArrayType. Segment and composite conversion look up each referenced field's definition in the
 * whole specification, not only in the filtered list. Small helpers turn cardinality, usage,
 * lengths and table ids into the SSD's string values. The class holds no mutable state, so the
 * calls can run in any order.
 */
using Almevan.Connectors.HL7;
using Almevan.Connectors.Rhapsody.Entity.SSD;
using System.Collections.Generic;
using System.Linq;

namespace Almevan.Connectors.Rhapsody.Services
{
    /// <summary>
    /// Holds only readonly string constants and no per-call data, so one instance can convert any
    /// number of specifications. Each call builds a fresh SSD with new lists.
    /// </summary>
    public class ConvertSpecificationDefinitionToSSDService
    {
        /// <summary>
        /// Every separator built by CreateSeparators uses this type. Usage is either Terminator
        /// (used only for the segment separator) or Separator (used for all the others).
        /// </summary>
        private readonly string SEPARATOR_TYPE_VARIABLE = "Variable";
        private readonly string SEPARATOR_USAGE_TERMINATOR = "Terminator";
        private readonly string SEPARATOR_USAGE_SEPARATOR = "Separator";

        /// <summary>
        /// The SymphType written on segment and composite fields. Which one is chosen depends only
        /// on IsComposite, so a field with no known definition is written as Primitive.
        /// </summary>
        private readonly string SYMPH_TYPE_COMPOSITE = "Composite";
        private readonly string SYMPH_TYPE_PRIMITIVE = "Primitive";

        /// <summary>
        /// The two base types GetBaseType can return. Any basic type not listed there falls back to
        /// BasicString.
        /// </summary>
        private readonly string BASIC_STRING_TYPE = "BasicString";
        private readonly string BASIC_DOUBLE_TYPE = "BasicDouble";

        /// <summary>
        /// Shared by the Field2 separator and by every ArrayType's ArraySeparator. Renaming the
        /// separator without this constant would leave arrays pointing at a missing separator name.
        /// </summary>
        private readonly string SEPARATOR_NAME_FIELD2 = "Field2";

        /// <summary>
        /// Flag attributes in the output are strings. "0" means off, and GetRequired writes the
        /// literal "1" for on. Auto and Left are the fixed separator mode and alignment given to
        /// every segment, composite and field.
        /// </summary>
        private readonly string DEFAULT_VALUE_BOOLEAN_ZERO = "0";
        private readonly string DEFAULT_VALUE_FIELD_SEPARATOR_AUTO = "Auto";
        private readonly string DEFAULT_VALUE_ALIGNMENT_LEFT = "Left";

        /// <summary>
        /// Each filtered list is computed once and then reused. Messages feed both MessageInfoItems
        /// and Messages, and tables feed both VTableInfoItems and ValidationTables, so each info
        /// list matches its definition list entry for entry. Segments and composite types also
        /// receive the unfiltered specification, because they resolve referenced data types through
        /// GetField.
        /// </summary>
        public SSD ConvertSpecificationDefinitionToSSD(BaseSpecificationDefinition baseSpecificationDefinition, BaseSimpleSpecificationFilter simpleSpecificationFilter)
        {
            // Each filter keeps dictionary values in the dictionary's enumeration order, and that
            // order carries through to every output list.
            var baseMessageDefinitions = GetFilteredMessages(simpleSpecificationFilter, baseSpecificationDefinition.Messages);
            var baseSegmentDefinitions = GetFilteredSegments(simpleSpecificationFilter, baseSpecificationDefinition.Segments);

            var baseFieldDefinitions = GetFilteredFieldDefinitions(simpleSpecificationFilter, baseSpecificationDefinition.Fields);
            // Tables come from the table library's entry dictionary rather than from a top-level
            // collection. Each entry's Id later becomes the validation table name through
            // GetValidationTableName.
            var baseTableMetadata = GetFilteredTables(simpleSpecificationFilter, baseSpecificationDefinition.TableLibrary.TableEntries);

            // A non-null field definition satisfies exactly one of IsPrimitive, IsComposite and
            // IsArrayType. The same filtered field list therefore splits into three
            // non-overlapping output lists, and the composite info items line up with
            // CompositeDataTypes.
            return new SSD()
            {
                MessageSet = CreateMessageSet(),
                MessageInfoItems = ConvertMessagesToInfos(baseMessageDefinitions),
                SegmentInfoItems = ConvertSegmentsToInfos(baseSegmentDefinitions),
                CompositeInfoItems = ConvertCompositeFieldDefinitionsToInfos(baseFieldDefinitions),
                VTableInfoItems = ConvertTablesToInfos(baseTableMetadata),
                Messages = ConvertMessages(baseMessageDefinitions),
                Segments = ConvertSegmentDefinitions(baseSpecificationDefinition, baseSegmentDefinitions),
                PrimitiveDataTypes = ConvertPrimitiveFieldDefinitions(baseFieldDefinitions),
                ArrayTypes = ConvertArrayFieldDefinitions(baseFieldDefinitions),
                CompositeDataTypes = ConvertCompositeFieldDefinitions(baseSpecificationDefinition, baseFieldDefinitions),
                ValidationTables = ConvertTables(baseTableMetadata)
            };
        }

        /// <summary>
        /// Every message-set flag is off. The only content is the fixed separator list, so output
        /// never depends on the specification here.
        /// </summary>
        public MessageSet CreateMessageSet()
        {
            return new MessageSet()
            {
                FixedWidth = DEFAULT_VALUE_BOOLEAN_ZERO,
                TrimSegs = DEFAULT_VALUE_BOOLEAN_ZERO,
                IgnoreUnexp = DEFAULT_VALUE_BOOLEAN_ZERO,
                IncludeSepLen = DEFAULT_VALUE_BOOLEAN_ZERO,
                InitialiseSepfrmParent = DEFAULT_VALUE_BOOLEAN_ZERO,
                WarehouseFlags = DEFAULT_VALUE_BOOLEAN_ZERO,
                UseParentValidationSettings = DEFAULT_VALUE_BOOLEAN_ZERO,
                Separators = CreateSeparators()
            };
        }

        /// <summary>
        /// Returns six separators. Field1 reads MSH.FieldSeparator and the rest read
        /// MSH.EncodingCharacters, with Pos naming the character position within that field: Field2
        /// at 0, Repeat at 1, User1 at 2, Field3 at 3. Replacement holds the escape sequence
        /// written in place of the separator character when it appears in data.
        /// </summary>
        public List<Separator> CreateSeparators()
        {
            return new List<Separator>()
            {
                new Separator()
                {
                    // The C# literal "\\x0D" is the four characters backslash, x, 0, D, not a
                    // control character. Any later consumer must interpret that text itself. The
                    // segment terminator has no FieldPath, so its value is fixed rather than read
                    // from the message.
                    SeparatorName = "Segment",
                    Value = "\\x0D",
                    Replacement = "\\X0D\\",
                    Type = SEPARATOR_TYPE_VARIABLE,
                    Usage = SEPARATOR_USAGE_TERMINATOR,
                    Pos = "0",
                    MultipleValues = DEFAULT_VALUE_BOOLEAN_ZERO
                },
                new Separator()
                {
                    SeparatorName = "Repeat",
                    Value = "~",
                    Replacement = "\\R\\",
                    Type = SEPARATOR_TYPE_VARIABLE,
                    Usage = SEPARATOR_USAGE_SEPARATOR,
                    FieldPath = "MSH.EncodingCharacters",
                    Pos = "1",
                    MultipleValues = DEFAULT_VALUE_BOOLEAN_ZERO
                },
                new Separator()
                {
                    SeparatorName = "Field1",
                    Value = "|",
                    Replacement = "\\F\\",
                    Type = SEPARATOR_TYPE_VARIABLE,
                    Usage = SEPARATOR_USAGE_SEPARATOR,
                    FieldPath = "MSH.FieldSeparator",
                    Pos = "0",
                    MultipleValues = DEFAULT_VALUE_BOOLEAN_ZERO
                },
                new Separator()
                {
                    SeparatorName = SEPARATOR_NAME_FIELD2,
                    Value = "^",
                    Replacement = "\\S\\",
                    Type = SEPARATOR_TYPE_VARIABLE,
                    Usage = SEPARATOR_USAGE_SEPARATOR,
                    FieldPath = "MSH.EncodingCharacters",
                    Pos = "0",
                    MultipleValues = DEFAULT_VALUE_BOOLEAN_ZERO
                },
                new Separator()
                {
                    SeparatorName = "Field3",
                    Value = "&",
                    Replacement = "\\T\\",
                    Type = SEPARATOR_TYPE_VARIABLE,
                    Usage = SEPARATOR_USAGE_SEPARATOR,
                    FieldPath = "MSH.EncodingCharacters",
                    Pos = "3",
                    MultipleValues = DEFAULT_VALUE_BOOLEAN_ZERO
                },
                new Separator()
                {
                    SeparatorName = "User1",
                    Value = "\\",
                    Replacement = "\\E\\",
                    Type = SEPARATOR_TYPE_VARIABLE,
                    Usage = SEPARATOR_USAGE_SEPARATOR,
                    FieldPath = "MSH.EncodingCharacters",
                    Pos = "2",
                    MultipleValues = DEFAULT_VALUE_BOOLEAN_ZERO
                }
            };
        }

        /// <summary>
        /// Keeps the messages whose MsgStructID the filter accepts through
        /// ContainsSelectedMessageFilter. Dictionary keys are ignored and only the values are
        /// returned.
        /// </summary>
        public List<BaseMessageDefinition> GetFilteredMessages(BaseSimpleSpecificationFilter simpleSpecificationFilter, Dictionary<string, BaseMessageDefinition> baseMessageDefinitions)
        {
            return baseMessageDefinitions
                .Where(message => simpleSpecificationFilter.ContainsSelectedMessageFilter(message.Value.MsgStructID))
                .Select(message => message.Value)
                .ToList();
        }

        /// <summary>
        /// Selects field definitions by their DataType, not their Name. The parameter named
        /// baseMessageDefinitions here and in the next two methods actually holds fields, segments
        /// or tables.
        /// </summary>
        public List<BaseFieldDefinition> GetFilteredFieldDefinitions(BaseSimpleSpecificationFilter simpleSpecificationFilter, Dictionary<string, BaseFieldDefinition> baseMessageDefinitions)
        {
            return baseMessageDefinitions
                .Where(message => simpleSpecificationFilter.ContainsSelectedDataTypeFilter(message.Value.DataType))
                .Select(message => message.Value)
                .ToList();
        }

        /// <summary>
        /// Segments are matched on Name, while the SSD output names them by SegmentId.
        /// </summary>
        public List<BaseSegmentDefinition> GetFilteredSegments(BaseSimpleSpecificationFilter simpleSpecificationFilter, Dictionary<string, BaseSegmentDefinition> baseMessageDefinitions)
        {
            return baseMessageDefinitions
                .Where(message => simpleSpecificationFilter.ContainsSelectedSegmentFilter(message.Value.Name))
                .Select(message => message.Value)
                .ToList();
        }

        /// <summary>
        /// Tables are matched on their Id, the same value later prefixed with HL7 to form the table
        /// name.
        /// </summary>
        public List<BaseTableMetadata> GetFilteredTables(BaseSimpleSpecificationFilter simpleSpecificationFilter, Dictionary<string, BaseTableMetadata> baseMessageDefinitions)
        {
            return baseMessageDefinitions
                .Where(message => simpleSpecificationFilter.ContainsSelectedTableFilter(message.Value.Id))
                .Select(message => message.Value)
                .ToList();
        }

        /// <summary>
        /// Produces one Item per filtered message, in the same order as ConvertMessages, with empty
        /// comments.
        /// </summary>
        public List<Item> ConvertMessagesToInfos(List<BaseMessageDefinition> baseMessageDefinitions)
        {
            return baseMessageDefinitions.Select(ConvertMessageToInfo).ToList();
        }

        public Item ConvertMessageToInfo(BaseMessageDefinition baseMessageDefinition)
        {
            return new Item()
            {
                Name = baseMessageDefinition.MsgStructID,
                Comments = string.Empty
            };
        }

        public List<Item> ConvertSegmentsToInfos(List<BaseSegmentDefinition> baseSegmentDefinitions)
        {
            return baseSegmentDefinitions.Select(ConvertSegmentToInfo).ToList();
        }

        public Item ConvertSegmentToInfo(BaseSegmentDefinition baseSegmentDefinition)
        {
            return new Item()
            {
                Name = baseSegmentDefinition.SegmentId,
                Comments = string.Empty
            };
        }

        /// <summary>
        /// Applies the same IsComposite test as ConvertCompositeFieldDefinitions, so every
        /// composite data type has exactly one info entry named by its DataType.
        /// </summary>
        public List<Item> ConvertCompositeFieldDefinitionsToInfos(List<BaseFieldDefinition> baseFieldDefinitions)
        {
            return baseFieldDefinitions
                .Where(IsComposite)
                .Select(ConvertCompositeFieldDefinitionToInfo)
                .ToList();
        }

        public Item ConvertCompositeFieldDefinitionToInfo(BaseFieldDefinition baseFieldDefinition)
        {
            return new Item()
            {
                Name = baseFieldDefinition.DataType,
                Comments = string.Empty
            };
        }

        public List<Item> ConvertTablesToInfos(List<BaseTableMetadata> baseTableMetadata)
        {
            return baseTableMetadata.Select(ConvertTableToInfo).ToList();
        }

        /// <summary>
        /// Uses the same naming rule as ConvertTable, so an Id of "0001" gives "HL70001" in both
        /// places.
        /// </summary>
        public Item ConvertTableToInfo(BaseTableMetadata baseTableMetadata)
        {
            return new Item()
            {
                Name = GetValidationTableName(baseTableMetadata.Id),
                Comments = string.Empty
            };
        }

        public List<Message> ConvertMessages(List<BaseMessageDefinition> baseMessageDefinitions)
        {
            return baseMessageDefinitions.Select(ConvertMessage).ToList();
        }

        /// <summary>
        /// Builds the field list in two steps. The single SegmentReference, when present, comes
        /// first, followed by the ordered group-or-segment references. A message with both flags
        /// set gets both parts, and a message with neither gets an empty field list.
        /// </summary>
        public Message ConvertMessage(BaseMessageDefinition baseMessageDefinition)
        {
            var messageFields = new List<MessageField>();

            if (baseMessageDefinition.ContainsSegmentReference)
                messageFields.Add(ConvertSegmentLink(baseMessageDefinition.SegmentReference));

            if (baseMessageDefinition.ContainsSegmentGroupOrSegmentReferences)
                messageFields.AddRange(baseMessageDefinition.SegmentGroupOrSegmentReferences.Select(ConvertSegmentGroupOrSegmentLink));

            return new Message()
            {
                Name = baseMessageDefinition.MsgStructID,
                Notes = baseMessageDefinition.Description,
                TagIsEmpty = DEFAULT_VALUE_BOOLEAN_ZERO,
                MessageFields = messageFields
            };
        }

        /// <summary>
        /// Dispatches on IsSegmentReference. Anything that is not a segment reference is treated as
        /// a group, and its SegmentGroupReference is converted.
        /// </summary>
        public MessageField ConvertSegmentGroupOrSegmentLink(BaseSegmentGroupOrSegmentLink baseSegmentGroupOrSegmentLink)
        {
            if (baseSegmentGroupOrSegmentLink.IsSegmentReference)
                return ConvertSegmentLink(baseSegmentGroupOrSegmentLink.SegmentReference);

            return ConvertSegmentGroupLink(baseSegmentGroupOrSegmentLink.SegmentGroupReference);
        }

        /// <summary>
        /// MinOccurs is passed through as given, while MaxOccurs goes through GetMaxOccurs. For
        /// example, Max "*" with Min "0" becomes Infinite and 0.
        /// </summary>
        public MessageField ConvertSegmentLink(BaseSegmentLink baseSegmentLink)
        {
            return new MessageField()
            {
                SymphType = "Segment",
                Name = baseSegmentLink.Name,
                MaxOccurs = GetMaxOccurs(baseSegmentLink.Max),
                MinOccurs = baseSegmentLink.Min,
                Hidden = DEFAULT_VALUE_BOOLEAN_ZERO,
                Required = GetRequired(baseSegmentLink.Usage),
            };
        }

        /// <summary>
        /// Recurses through ConvertSegmentGroupOrSegmentLink, so nested groups become nested
        /// MessageFields to the full depth of the definition. Unlike the other flags,
        /// UnorderedGroup is written as the word "false".
        /// </summary>
        public MessageField ConvertSegmentGroupLink(BaseSegmentGroupLink baseSegmentGroupLink)
        {
            return new MessageField()
            {
                SymphType = "SegmentGroup",
                Name = baseSegmentGroupLink.Name,
                MaxOccurs = GetMaxOccurs(baseSegmentGroupLink.Max),
                MinOccurs = baseSegmentGroupLink.Min,
                Hidden = DEFAULT_VALUE_BOOLEAN_ZERO,
                Required = GetRequired(baseSegmentGroupLink.Usage),
                ChoiceGroup = DEFAULT_VALUE_BOOLEAN_ZERO,
                UnorderedGroup = "false",
                MessageFields = baseSegmentGroupLink.SegmentGroupOrSegmentReferences
                    .Select(ConvertSegmentGroupOrSegmentLink)
                    .ToList()
            };
        }

        public List<Segment> ConvertSegmentDefinitions(BaseSpecificationDefinition baseSpecificationDefinition, List<BaseSegmentDefinition> baseSegmentDefinitions)
        {
            return baseSegmentDefinitions.Select(segment => ConvertSegmentDefinition(baseSpecificationDefinition, segment)).ToList();
        }

        /// <summary>
        /// Every segment gets the same fixed flags. Only the name and field list vary. Each field
        /// reference's DataType is looked up in the whole specification, so a field whose type was
        /// filtered out still gets its composite or primitive classification.
        /// </summary>
        public Segment ConvertSegmentDefinition(BaseSpecificationDefinition baseSpecificationDefinition, BaseSegmentDefinition baseSegmentDefinition)
        {
            return new Segment()
            {
                Name = baseSegmentDefinition.SegmentId,
                TagIsEmpty = DEFAULT_VALUE_BOOLEAN_ZERO,
                Separator = DEFAULT_VALUE_FIELD_SEPARATOR_AUTO,
                FixedWidth = DEFAULT_VALUE_BOOLEAN_ZERO,
                FieldPresenceIndicator = DEFAULT_VALUE_BOOLEAN_ZERO,
                NameValuePair = DEFAULT_VALUE_BOOLEAN_ZERO,
                TaggedSegment = DEFAULT_VALUE_BOOLEAN_ZERO,
                SegmentFields = baseSegmentDefinition.FieldReferences
                    .Select(fieldReference => ConvertSegmentFieldLink(
                        baseSpecificationDefinition.GetField(fieldReference.DataType),
                        fieldReference
                    ))
                    .ToList()
            };
        }

        /// <summary>
        /// Accepts a null definition, which is then treated as primitive with no overrides.
        /// Composite fields carry no ValidationTable of their own. Instead, a table on the link
        /// that differs from the table of the definition's first component is recorded as an
        /// InstancesProperties override.
        /// </summary>
        public SegmentField ConvertSegmentFieldLink(BaseFieldDefinition baseFieldDefinition, BaseFieldLink baseSegmentFieldLink)
        {
            var isComposite = IsComposite(baseFieldDefinition);

            // Example: the link's Table is "0005" and the definition's first component has Table
            // "0396", so this is true and an override pointing at HL70005 is added. If the link's
            // Table is null, or equal to the first component's table, no override is added.
            bool firstFieldTableIsOverridden = baseSegmentFieldLink.Table != null
                && baseSegmentFieldLink.Table != baseFieldDefinition?.FieldReferences?.FirstOrDefault()?.Table;

            var instancesProperies = new List<InstancesProperties>();

            // This check comes after the null-safe comparison, and isComposite guarantees a
            // non-null definition before its Name is read.
            if (isComposite && firstFieldTableIsOverridden)
                instancesProperies.Add(CreateInstancesPropertiesForFirstFieldTable(baseFieldDefinition.Name, baseSegmentFieldLink));

            return new SegmentField()
            {
                Name = baseSegmentFieldLink.Name,
                MinOccurs = baseSegmentFieldLink.Min,
                MaxOccurs = GetMaxOccurs(baseSegmentFieldLink.Max),
                SymphType = isComposite ? SYMPH_TYPE_COMPOSITE : SYMPH_TYPE_PRIMITIVE,
                Hidden = DEFAULT_VALUE_BOOLEAN_ZERO,
                DataType = baseSegmentFieldLink.DataType,
                Alignment = DEFAULT_VALUE_ALIGNMENT_LEFT,
                Required = GetRequired(baseSegmentFieldLink.Usage),
                MinLen = GetMinLen(baseSegmentFieldLink.MinLength),
                MaxLen = GetMaxLen(baseSegmentFieldLink.Length),
                ValidationTable = isComposite ? string.Empty : GetValidationTableName(baseSegmentFieldLink.Table),
                Notes = baseSegmentFieldLink.Description,
                FieldPresenceIndicator = DEFAULT_VALUE_BOOLEAN_ZERO,
                InstancesPropertiesList = instancesProperies
            };
        }

        /// <summary>
        /// The instance path is the parent definition's Name, a dot, and the link's Name. For
        /// example, definition "X" and link "Y" give "X.Y". Both the segment and composite link
        /// converters use this.
        /// </summary>
        public InstancesProperties CreateInstancesPropertiesForFirstFieldTable(string parentFieldName, BaseFieldLink baseFieldLink)
        {
            return new InstancesProperties()
            {
                Field = $"{parentFieldName}.{baseFieldLink.Name}",
                Hidden = DEFAULT_VALUE_BOOLEAN_ZERO,
                ValidationTable = GetValidationTableName(baseFieldLink.Table),
                Required = GetRequired(baseFieldLink.Usage)
            };
        }

        /// <summary>
        /// Array types are excluded before the field-reference check, so an NA or MA definition is
        /// never composite even if it has field references.
        /// </summary>
        public bool IsComposite(BaseFieldDefinition baseFieldDefinition)
        {
            return baseFieldDefinition != null && !IsArrayType(baseFieldDefinition) && baseFieldDefinition.ContainsFieldReference;
        }

        /// <summary>
        /// Returns true for null. This is what lets unresolved lookups in the link converters fall
        /// into the primitive branch.
        /// </summary>
        public bool IsPrimitive(BaseFieldDefinition baseFieldDefinition)
        {
            return baseFieldDefinition == null || (!IsArrayType(baseFieldDefinition) && !baseFieldDefinition.ContainsFieldReference);
        }

        /// <summary>
        /// The check is null-safe, so a null definition is not an array type.
        /// </summary>
        public bool IsArrayType(BaseFieldDefinition baseFieldDefinition)
        {
            return baseFieldDefinition?.DataType == "NA" || baseFieldDefinition?.DataType == "MA";
        }

        public List<CompositeDataType> ConvertCompositeFieldDefinitions(BaseSpecificationDefinition baseSpecificationDefinition, List<BaseFieldDefinition> baseFieldDefinitions)
        {
            return baseFieldDefinitions
                .Where(IsComposite)
                .Select(field => ConvertCompositeFieldDefinition(baseSpecificationDefinition, field))
                .ToList();
        }

        /// <summary>
        /// Fields is a lazy LINQ sequence, not a list. The GetField lookups run each time it is
        /// enumerated, and it is null when FieldReferences is null.
        /// </summary>
        public CompositeDataType ConvertCompositeFieldDefinition(BaseSpecificationDefinition baseSpecificationDefinition, BaseFieldDefinition compositeBaseFieldDefinition)
        {
            return new CompositeDataType()
            {
                Name = compositeBaseFieldDefinition.DataType,
                Separator = DEFAULT_VALUE_FIELD_SEPARATOR_AUTO,
                FixedWidth = DEFAULT_VALUE_BOOLEAN_ZERO,
                FieldPresenceIndicator = DEFAULT_VALUE_BOOLEAN_ZERO,
                FieldPresenceIndicatorSeparator = "String",
                Fields = compositeBaseFieldDefinition.FieldReferences?.Select(fieldReference => ConvertCompositeFieldLink(
                    baseSpecificationDefinition.GetField(fieldReference.DataType),
                    fieldReference))
            };
        }

        /// <summary>
        /// Mirrors ConvertSegmentFieldLink, but decides whether the table is overridden by
        /// comparing against the referenced definition's own Table rather than its first
        /// component's table. Composite children get an empty ValidationTable, and primitive
        /// children get the HL7-prefixed table name.
        /// </summary>
        public DataTypeField ConvertCompositeFieldLink(BaseFieldDefinition baseFieldDefinition, BaseFieldLink baseCompositeFieldLink)
        {
            var isComposite = IsComposite(baseFieldDefinition);

            // A null link Table never counts as an override. A definition that is itself null
            // compares as a null table, so any non-null link table counts as overridden, but no
            // entry is added because isComposite is then false.
            bool firstFieldTableIsOverridden = baseCompositeFieldLink.Table != null
                && baseCompositeFieldLink.Table != baseFieldDefinition?.Table;

            var instancesProperies = new List<InstancesProperties>();

            if (isComposite && firstFieldTableIsOverridden)
                instancesProperies.Add(CreateInstancesPropertiesForFirstFieldTable(baseFieldDefinition.Name, baseCompositeFieldLink));

            return new DataTypeField()
            {
                Name = baseCompositeFieldLink.Name,
                MinOccurs = baseCompositeFieldLink.Min,
                MaxOccurs = GetMaxOccurs(baseCompositeFieldLink.Max),
                SymphType = isComposite ? SYMPH_TYPE_COMPOSITE : SYMPH_TYPE_PRIMITIVE,
                Hidden = DEFAULT_VALUE_BOOLEAN_ZERO,
                DataType = baseCompositeFieldLink.DataType,
                Alignment = DEFAULT_VALUE_ALIGNMENT_LEFT,
                Required = GetRequired(baseCompositeFieldLink.Usage),
                MinLen = GetMinLen(baseCompositeFieldLink.MinLength),
                MaxLen = GetMaxLen(baseCompositeFieldLink.Length),
                ValidationTable = isComposite ? string.Empty : GetValidationTableName(baseCompositeFieldLink.Table),
                Notes = baseCompositeFieldLink.Description,
                FieldPresenceIndicator = DEFAULT_VALUE_BOOLEAN_ZERO,
                InstancesPropertiesList = instancesProperies
            };
        }

        public List<PrimitiveDataType> ConvertPrimitiveFieldDefinitions(List<BaseFieldDefinition> baseFieldDefinitions)
        {
            return baseFieldDefinitions
                .Where(IsPrimitive)
                .Select(ConvertPrimitiveFieldDefinition)
                .ToList();
        }

        /// <summary>
        /// The base type comes from the definition's BasicType through GetBaseType. Validation is
        /// always Normal and escape characters are always off.
        /// </summary>
        public PrimitiveDataType ConvertPrimitiveFieldDefinition(BaseFieldDefinition primitiveBaseFieldDefinition)
        {
            return new PrimitiveDataType()
            {
                Name = primitiveBaseFieldDefinition.DataType,
                BaseType = GetBaseType(primitiveBaseFieldDefinition.BasicType),
                NoValidate = "Normal",
                UsesEscapeCharacters = DEFAULT_VALUE_BOOLEAN_ZERO,
                Description = primitiveBaseFieldDefinition.Description
            };
        }

        public List<ArrayType> ConvertArrayFieldDefinitions(List<BaseFieldDefinition> baseFieldDefinitions)
        {
            return baseFieldDefinitions
                .Where(IsArrayType)
                .Select(ConvertArrayFieldDefinition)
                .ToList();
        }

        /// <summary>
        /// The element type is the DataType of the first field reference, or null if there are
        /// none. Every array is split on the Field2 separator.
        /// </summary>
        public ArrayType ConvertArrayFieldDefinition(BaseFieldDefinition arrayBaseFieldDefinition)
        {
            return new ArrayType()
            {
                Name = arrayBaseFieldDefinition.DataType,
                Type = arrayBaseFieldDefinition.FieldReferences.FirstOrDefault()?.DataType,
                ArraySeparator = SEPARATOR_NAME_FIELD2,
                Description = arrayBaseFieldDefinition.Description,
            };
        }

        public List<ValidationTable> ConvertTables(List<BaseTableMetadata> tableEntries)
        {
            return tableEntries.Select(ConvertTable).ToList();
        }

        /// <summary>
        /// A table whose Entries is null yields null VTEntries. A table with an empty Entries list
        /// yields an empty list.
        /// </summary>
        public ValidationTable ConvertTable(BaseTableMetadata baseTableMetadata)
        {
            return new ValidationTable()
            {
                Name = GetValidationTableName(baseTableMetadata.Id),
                VTEntries = baseTableMetadata.Table.Entries?.Select(ConvertTableEntry).ToList()
            };
        }

        public VTEntry ConvertTableEntry(BaseTableEntry baseTableEntry)
        {
            return new VTEntry()
            {
                Value = baseTableEntry.Value,
                Comment = baseTableEntry.Description
            };
        }

        /// <summary>
        /// Maps string, date, time and binary to BasicString, and numeric and float to BasicDouble.
        /// Any other value reaches the default branch and also becomes BasicString.
        /// </summary>
        private string GetBaseType(BaseBasicDataType basicType)
        {
            switch (basicType)
            {
                case BaseBasicDataType.StringType:
                case BaseBasicDataType.DateType:
                case BaseBasicDataType.TimeType:
                case BaseBasicDataType.BinaryType:
                    return BASIC_STRING_TYPE;
                case BaseBasicDataType.NumericType:
                case BaseBasicDataType.FloatType:
                    return BASIC_DOUBLE_TYPE;
                default:
                    return BASIC_STRING_TYPE;
            }
        }

        /// <summary>
        /// Both the Required and R usage values give "1". Every other usage value gives "0".
        /// </summary>
        private string GetRequired(BaseUsageType usage)
        {
            return usage == BaseUsageType.Required || usage == BaseUsageType.R ?
                "1" :
                DEFAULT_VALUE_BOOLEAN_ZERO;
        }

        /// <summary>
        /// Only the exact string "*" is translated. For example, "*" becomes "Infinite", while "1"
        /// and "99" pass through unchanged.
        /// </summary>
        private string GetMaxOccurs(string max)
        {
            return max == "*" ? "Infinite" : max;
        }

        /// <summary>
        /// Null and empty ids give an empty name, which leaves the field without a validation
        /// table. Otherwise the id is prefixed, so "0001" becomes "HL70001".
        /// </summary>
        private string GetValidationTableName(string table)
        {
            if (string.IsNullOrEmpty(table))
                return string.Empty;

            return $"HL7{table}";
        }

        /// <summary>
        /// A length of 0 means no limit and becomes "NoMax". Other values are written as numbers,
        /// so 250 becomes "250".
        /// </summary>
        private string GetMaxLen(int length)
        {
            return length == 0 ? "NoMax" : length.ToString();
        }

        /// <summary>
        /// Unlike GetMaxLen, zero has no special meaning here, so a minimum length of 0 is written
        /// as "0".
        /// </summary>
        private string GetMinLen(int minLength)
        {
            return minLength.ToString();
        }
    }
}
