/*
 * Converts a parsed SSD model into one BaseSpecificationDefinition holding validation tables,
 * field definitions, segments and messages. ConvertSSDToSpecificationDefinition fills that
 * definition in a fixed order, because later converters look up earlier entries by data type name
 * through GetField. A field or composite subfield that carries instance properties either only
 * swaps the table on its own link, or makes a renamed copy of the referenced definition (suffix
 * "-1", "-2", …) that is added to the same definition during conversion. The definition being
 * built is the only state shared between the methods; the class holds nothing but constants.
 */
using Almevan.Shared.Util;
using System.Collections.Generic;
using System.Linq;
using SSD = Almevan.Connectors.Rhapsody.Entity.SSD;
using Almevan.Connectors.HL7;

namespace Almevan.Connectors.Rhapsody.Services
{
    public class ConvertSSDToSpecificationDefinitionService
    {
        /// <summary>
        /// These names are registered as field definitions by CreateBasicSSDTypes and are also the
        /// keys GetBasicType matches a primitive's base type against.
        /// </summary>
        private const string BASIC_SHORT = "BasicShort";
        private const string BASIC_FLOAT = "BasicFloat";
        private const string BASIC_LONG = "BasicLong";
        private const string BASIC_DOUBLE = "BasicDouble";
        private const string BASIC_BINARY = "BasicBinary";
        private const string BASIC_BINARY_HEX = "BasicBinaryHex";
        private const string BASIC_BINARY_MIME = "BasicBinaryMIME";
        private const string BASIC_BINARY_UU = "BasicBinaryUU";
        private const string BASIC_HIPAA_LONG = "BasicHipaaLong";
        private const string BASIC_HIPAA_DOUBLE = "BasicHipaaDouble";
        private const string BASIC_QUOTED_STRING = "BasicQuotedString";
        private const string BASIC_STRING = "BasicString";
        /// <summary>
        /// Prefix handed to StringUtil.RemovePrefix for every table name, both on table definitions
        /// and on table references in field links.
        /// </summary>
        private const string HL7_TABLE_PREFIX = "HL7";

        public BaseSpecificationDefinition ConvertSSDToSpecificationDefinition(SSD.SSD ssd)
        {
            var baseSpecificationDefinition = new BaseSpecificationDefinition();
            // Tables go in first; field links only carry the table ID string produced by
            // GetTableID, not a table object.
            ssd.ValidationTables.ForEach(validationTable => { baseSpecificationDefinition.AddTable(ConvertValidationTable(validationTable)); });
            // Registers one definition per basic type name, before any primitive or composite is
            // added.
            CreateBasicSSDTypes().ForEach(baseSpecificationDefinition.AddField);
            ssd.PrimitiveDataTypes.ForEach(primitiveDataType => { baseSpecificationDefinition.AddField(ConvertPrimitiveDataType(primitiveDataType)); });
            // Composites with no instance properties go first, so that ConvertDataTypeField can
            // find them with GetField when a later composite's subfield needs them as a template
            // for an instance copy.
            ssd.CompositeDataTypes.FindAll(compositeDataType => !ContainsInstancesProperties(compositeDataType)).ForEach(compositeDataType => { baseSpecificationDefinition.AddField(ConvertCompositeDataType(baseSpecificationDefinition, compositeDataType)); });
            // Composites whose fields carry instance properties are converted second, once the
            // plain ones they may reference exist in the definition.
            ssd.CompositeDataTypes.FindAll(ContainsInstancesProperties).ForEach(compositeDataType => { baseSpecificationDefinition.AddField(ConvertCompositeDataType(baseSpecificationDefinition, compositeDataType)); });
            ssd.ArrayTypes.ForEach(arrayType => { baseSpecificationDefinition.AddField(ConvertArrayType(arrayType)); });
            // Segments follow all field definitions, since ConvertSegmentField calls GetField on
            // the data type of any field with instance properties and may add instance copies.
            ssd.Segments.ForEach(segment => { baseSpecificationDefinition.AddSegment(ConvertSegment(baseSpecificationDefinition, segment)); });
            // Messages refer to segments only by name, so they need no lookups and come last.
            ssd.Messages.ForEach(message => { baseSpecificationDefinition.AddMessage(ConvertMessage(message)); });
            return baseSpecificationDefinition;
        }

        public BaseTableMetadata ConvertValidationTable(SSD.ValidationTable validationTable)
        {
            var tableId = GetTableID(validationTable.Name);
            // Every table is typed HL7, whatever its name.
            var type = BaseTableType.HL7;
            return new BaseTableMetadata { Id = tableId, Type = type, Table = CreateBaseTable(validationTable, tableId, type) };
        }

        public List<BaseFieldDefinition> CreateBasicSSDTypes()
        {
            // Twelve entries, one per basic type constant, each with its name used as both Name
            // and DataType.
            return new List<BaseFieldDefinition> { CreateBasicSSDFieldDefinition(BASIC_SHORT), CreateBasicSSDFieldDefinition(BASIC_FLOAT), CreateBasicSSDFieldDefinition(BASIC_LONG), CreateBasicSSDFieldDefinition(BASIC_DOUBLE), CreateBasicSSDFieldDefinition(BASIC_BINARY), CreateBasicSSDFieldDefinition(BASIC_BINARY_HEX), CreateBasicSSDFieldDefinition(BASIC_BINARY_MIME), CreateBasicSSDFieldDefinition(BASIC_BINARY_UU), CreateBasicSSDFieldDefinition(BASIC_HIPAA_LONG), CreateBasicSSDFieldDefinition(BASIC_HIPAA_DOUBLE), CreateBasicSSDFieldDefinition(BASIC_QUOTED_STRING), CreateBasicSSDFieldDefinition(BASIC_STRING) };
        }

        public BaseFieldDefinition ConvertPrimitiveDataType(SSD.PrimitiveDataType primitiveDataType)
        {
            // BasicType comes from the base type's name; a name not among the basic constants
            // falls to the default case and becomes Text.
            return new BaseFieldDefinition { DataType = primitiveDataType.Name, Description = primitiveDataType.Description, BasicType = GetBasicType(primitiveDataType.BaseType) };
        }

        public BaseFieldDefinition ConvertCompositeDataType(BaseSpecificationDefinition baseSpecificationDefinition, SSD.CompositeDataType compositeDataType)
        {
            // The shared definition is passed down because a subfield with instance properties can
            // add a new field definition to it while this list is built.
            return new BaseFieldDefinition { DataType = compositeDataType.Name, FieldReferences = compositeDataType.Fields.Select(dataTypeField => ConvertDataTypeField(baseSpecificationDefinition, dataTypeField)).ToList() };
        }

        public BaseFieldLink ConvertDataTypeField(BaseSpecificationDefinition baseSpecificationDefinition, SSD.DataTypeField dataTypeField)
        {
            // Defaults used unless instance properties change them below.
            var dataType = dataTypeField.DataType;
            var validationTable = GetTableID(dataTypeField.ValidationTable);
            if (dataTypeField.InstancesPropertiesList.Any())
            {
                // The referenced type must already be registered, which the two-pass order in
                // ConvertSSDToSpecificationDefinition arranges for composites.
                var baseFieldDefinition = baseSpecificationDefinition.GetField(dataType);
                // First() needs the referenced definition to have at least one field reference;
                // Enumerable.First throws InvalidOperationException on an empty list.
                if (InstancesPropertiesOnlyChangeTableInFirstField(baseFieldDefinition.FieldReferences.First(), dataTypeField.Name, dataTypeField.InstancesPropertiesList))
                {
                    // Only one instance property exists here and it targets the first subfield, so
                    // its table is lifted onto this link instead of creating a new definition.
                    var instanceValidationTable = dataTypeField.InstancesPropertiesList.First().ValidationTable;
                    validationTable = GetTableID(instanceValidationTable);
                }
                else
                {
                    // Any other combination of overrides needs a separate copy of the definition
                    // with the overrides applied to its subfields.
                    var baseFieldDefinitionWithInstances = CreateBaseFieldDefinitionInstance(baseSpecificationDefinition, baseFieldDefinition, dataTypeField.Name, dataTypeField.InstancesPropertiesList);
                    // The link then points at the copy's suffixed name, e.g. "XX-1", instead of
                    // the shared "XX".
                    dataType = baseFieldDefinitionWithInstances.DataType;
                    baseSpecificationDefinition.AddField(baseFieldDefinitionWithInstances);
                }
            }

            return new BaseFieldLink
            {
                Name = dataTypeField.Name,
                DataType = dataType,
                Table = validationTable,
                Description = dataTypeField.Notes,
                Usage = GetFieldUsage(dataTypeField.Required),
                Length = GetFieldLength(dataTypeField.MaxLen),
                MinLength = GetFieldMinLength(dataTypeField.MinLen),
                Max = GetFieldMaxOccurrences(dataTypeField.MaxOccurs),
                Min = dataTypeField.MinOccurs
            };
        }

        public BaseFieldDefinition ConvertArrayType(SSD.ArrayType arrayType)
        {
            // Every array type becomes exactly ten subfields, Value1 to Value10, all of the
            // array's element type; only Value1 is required.
            return new BaseFieldDefinition { DataType = arrayType.Name, Description = arrayType.Description, FieldReferences = Enumerable.Range(1, 10).Select(index => CreateArrayTypeFieldLink(arrayType, index)).ToList() };
        }

        public BaseSegmentDefinition ConvertSegment(BaseSpecificationDefinition baseSpecificationDefinition, SSD.Segment segment)
        {
            // The segment's name serves as both its ID and its display name.
            return new BaseSegmentDefinition { SegmentId = segment.Name, Name = segment.Name, FieldReferences = segment.SegmentFields.Select(segmentField => ConvertSegmentField(baseSpecificationDefinition, segmentField)).ToList() };
        }

        public BaseFieldLink ConvertSegmentField(BaseSpecificationDefinition baseSpecificationDefinition, SSD.SegmentField segmentField)
        {
            var dataType = segmentField.DataType;
            var validationTable = GetTableID(segmentField.ValidationTable);
            // Same handling as ConvertDataTypeField, applied to a segment's field instead of a
            // composite's subfield.
            if (segmentField.InstancesPropertiesList.Any())
            {
                var baseFieldDefinition = baseSpecificationDefinition.GetField(dataType);
                if (InstancesPropertiesOnlyChangeTableInFirstField(baseFieldDefinition.FieldReferences.First(), segmentField.Name, segmentField.InstancesPropertiesList))
                {
                    var instanceValidationTable = segmentField.InstancesPropertiesList.First().ValidationTable;
                    validationTable = GetTableID(instanceValidationTable);
                }
                else
                {
                    // The copy is added to the shared definition, so a later field with the same
                    // base type gets the next free suffix.
                    var baseFieldDefinitionWithInstances = CreateBaseFieldDefinitionInstance(baseSpecificationDefinition, baseFieldDefinition, segmentField.Name, segmentField.InstancesPropertiesList);
                    dataType = baseFieldDefinitionWithInstances.DataType;
                    baseSpecificationDefinition.AddField(baseFieldDefinitionWithInstances);
                }
            }

            return new BaseFieldLink
            {
                Name = segmentField.Name,
                DataType = dataType,
                Table = validationTable,
                Description = segmentField.Notes,
                Usage = GetFieldUsage(segmentField.Required),
                Length = GetFieldLength(segmentField.MaxLen),
                MinLength = GetFieldMinLength(segmentField.MinLen),
                Max = GetFieldMaxOccurrences(segmentField.MaxOccurs),
                Min = segmentField.MinOccurs
            };
        }

        public BaseFieldDefinition CreateBaseFieldDefinitionInstance(BaseSpecificationDefinition baseSpecificationDefinition, BaseFieldDefinition baseFieldDefinition, string parentFieldName, List<SSD.InstancesProperties> instancesProperties)
        {
            int i = 1;
            // Finds the first free suffix: if "XX-1" and "XX-2" are already registered, the loop
            // stops at i = 3 and the copy is named "XX-3".
            while (baseSpecificationDefinition.ContainsField($"{baseFieldDefinition.DataType}-{i}"))
            {
                i++;
            }

            return new BaseFieldDefinition
            {
                DataType = $"{baseFieldDefinition.DataType}-{i}",
                Name = baseFieldDefinition.Name,
                Length = baseFieldDefinition.Length,
                Table = baseFieldDefinition.Table,
                Description = baseFieldDefinition.Description,
                FieldReferences = baseFieldDefinition.FieldReferences.Select(dataTypeField => CreateBaseFieldLinkInstance(dataTypeField, parentFieldName, instancesProperties)).ToList()
            };
        }

        public BaseFieldLink CreateBaseFieldLinkInstance(BaseFieldLink baseFieldLink, string parentFieldName, List<SSD.InstancesProperties> instancesPropertiesList)
        {
            var usage = baseFieldLink.Usage;
            var table = baseFieldLink.Table;

            // Instance properties are matched by "parent.subfield" name, e.g. parent "A" with
            // subfield "B" matches an entry whose Field is "A.B"; with no match, usage and table
            // stay as on the base link.
            var instanceProperties = instancesPropertiesList.Find(instance => instance.Field == $"{parentFieldName}.{baseFieldLink.Name}");
            if (instanceProperties != null)
            {
                // A null Required leaves the base usage; "1" sets Required and any other non-null
                // value sets Optional.
                if (instanceProperties.Required != null)
                {
                    usage = GetFieldUsage(instanceProperties.Required);
                }

                // A null ValidationTable leaves the base link's table unchanged.
                if (instanceProperties.ValidationTable != null)
                {
                    table = GetTableID(instanceProperties.ValidationTable);
                }
            }

            return new BaseFieldLink
            {
                Name = baseFieldLink.Name,
                DataType = baseFieldLink.DataType,
                Table = table,
                Description = baseFieldLink.Description,
                Usage = usage,
                Length = baseFieldLink.Length,
                MinLength = baseFieldLink.MinLength,
                Max = baseFieldLink.Max,
                Min = baseFieldLink.Min
            };
        }

        public BaseMessageDefinition ConvertMessage(SSD.Message message)
        {
            // Each top-level message field becomes a segment or a group link; groups recurse into
            // their own nested fields.
            return new BaseMessageDefinition { MsgStructID = message.Name, Description = message.Notes, SegmentGroupOrSegmentReferences = message.MessageFields.Select(ConvertMessageField).ToList() };
        }

        public BaseSegmentGroupOrSegmentLink ConvertMessageField(SSD.MessageField messageField)
        {
            // Only the exact string "Segment" yields a segment link; every other SymphType,
            // including null, is treated as a segment group.
            if (messageField.SymphType == "Segment")
            {
                return new BaseSegmentGroupOrSegmentLink { SegmentReference = ConvertMessageFieldToBaseSegmentLink(messageField) };
            }
            else
            {
                return new BaseSegmentGroupOrSegmentLink { SegmentGroupReference = ConvertMessageFieldToBaseSegmentGroupLink(messageField) };
            }
        }

        private BaseTable CreateBaseTable(SSD.ValidationTable validationTable, string id, BaseTableType type)
        {
            return new BaseTable { Id = id, Type = type, Entries = validationTable.VTEntries.Select(ConvertVTEntry).ToList() };
        }

        private BaseTableEntry ConvertVTEntry(SSD.VTEntry vtEntry)
        {
            return new BaseTableEntry { Value = vtEntry.Value, Description = vtEntry.Comment };
        }

        private BaseFieldDefinition CreateBasicSSDFieldDefinition(string basicType)
        {
            return new BaseFieldDefinition { Name = basicType, DataType = basicType, BasicType = GetBasicType(basicType) };
        }

        private BaseSegmentGroupLink ConvertMessageFieldToBaseSegmentGroupLink(SSD.MessageField messageField)
        {
            // Recurses through ConvertMessageField for nested fields, so groups can nest to any
            // depth.
            return new BaseSegmentGroupLink { Name = messageField.Name, Min = messageField.MinOccurs, Max = GetFieldMaxOccurrences(messageField.MaxOccurs), Usage = GetFieldUsage(messageField.Required), SegmentGroupOrSegmentReferences = messageField.MessageFields.Select(ConvertMessageField).ToList() };
        }

        private BaseSegmentLink ConvertMessageFieldToBaseSegmentLink(SSD.MessageField messageField)
        {
            return new BaseSegmentLink { Name = messageField.Name, Min = messageField.MinOccurs, Max = GetFieldMaxOccurrences(messageField.MaxOccurs), Usage = GetFieldUsage(messageField.Required) };
        }

        private bool ContainsInstancesProperties(SSD.CompositeDataType compositeDataType)
        {
            // True when at least one subfield has any instance property; this splits composites
            // into the two passes of the main conversion.
            return compositeDataType.Fields.Any(dataTypeField => dataTypeField.InstancesPropertiesList.Any());
        }

        private BaseFieldLink CreateArrayTypeFieldLink(SSD.ArrayType arrayType, int index)
        {
            return new BaseFieldLink
            {
                Name = $"Value{index}",
                DataType = arrayType.Type,
                Usage = index == 1 ? BaseUsageType.Required : BaseUsageType.Optional,
            };
        }

        private bool InstancesPropertiesOnlyChangeTableInFirstField(BaseFieldLink firstField, string parentFieldName, List<SSD.InstancesProperties> instancesProperties)
        {
            // Callers only get here after checking InstancesPropertiesList.Any(), so First() has
            // an element.
            var instancesProperty = instancesProperties.First();
            var appliesToFirstField = instancesProperty.Field == $"{parentFieldName}.{firstField.Name}";

            // More than one override, or one aimed at a subfield other than the first, can't be
            // expressed by changing the link's table alone.
            if (instancesProperties.Count > 1 || !appliesToFirstField)
            {
                return false;
            }

            // An override whose Required maps to a different usage than the first subfield already
            // has needs a copy; a null Required, or one that maps to the same usage, passes.
            if (instancesProperty.Required != null && GetFieldUsage(instancesProperty.Required) != firstField.Usage)
            {
                return false;
            }

            // Reaching here means at most the table of the first subfield differs, which the
            // caller applies to the link itself.
            return true;
        }

        private BaseBasicDataType GetBasicType(string baseType)
        {
            // Values are compared by exact string, case-sensitive; unlisted names, including
            // primitive type names, fall to Text.
            switch (baseType)
            {
                case BASIC_SHORT:
                    return BaseBasicDataType.Integer;
                case BASIC_FLOAT:
                    return BaseBasicDataType.Integer;
                case BASIC_LONG:
                    return BaseBasicDataType.Integer;
                case BASIC_DOUBLE:
                    return BaseBasicDataType.Integer;
                case BASIC_BINARY:
                    return BaseBasicDataType.Integer;
                case BASIC_BINARY_HEX:
                    return BaseBasicDataType.Text;
                case BASIC_BINARY_MIME:
                    return BaseBasicDataType.Text;
                case BASIC_BINARY_UU:
                    return BaseBasicDataType.Text;
                case BASIC_HIPAA_LONG:
                    return BaseBasicDataType.Integer;
                case BASIC_HIPAA_DOUBLE:
                    return BaseBasicDataType.Integer;
                case BASIC_QUOTED_STRING:
                    return BaseBasicDataType.Text;
                case BASIC_STRING:
                    return BaseBasicDataType.Text;
                default:
                    return BaseBasicDataType.Text;
            }
        }

        private string GetTableID(string validationTableId)
        {
            return StringUtil.RemovePrefix(validationTableId, HL7_TABLE_PREFIX);
        }

        private static string GetFieldMaxOccurrences(string fieldMaxOccurrences)
        {
            // Exact match on "Infinite" only; other values, including null, are passed through as
            // they are.
            if (fieldMaxOccurrences == "Infinite")
            {
                return "*";
            }
            else
            {
                return fieldMaxOccurrences;
            }
        }

        private static BaseUsageType GetFieldUsage(string required)
        {
            // Only the string "1" means required; "0", null, an empty string or any other value
            // gives Optional.
            if (required == "1")
            {
                return BaseUsageType.Required;
            }
            else
            {
                return BaseUsageType.Optional;
            }
        }

        private int GetFieldLength(string maxLength)
        {
            // "NoMax" maps to 0; other values go to int.Parse, which throws FormatException for
            // non-numeric text and ArgumentNullException for null.
            if (maxLength == "NoMax")
            {
                return 0;
            }
            else
            {
                return int.Parse(maxLength);
            }
        }

        private int GetFieldMinLength(string minLength)
        {
            // No sentinel here, so every MinLen must parse as an int or int.Parse throws.
            return int.Parse(minLength);
        }
    }
}
