/*
 * Exposes one field link from a comparison as a row whose string properties fall back to empty
 * text when the entry has no link, next to the FieldLinkDifference that pairs this link (as
 * FieldLink1 or FieldLink2) with its counterpart. Edits flow two ways: ModifyFieldLink changes
 * this entry's own link and re-compares it against the counterpart, while the left-to-right and
 * right-to-left methods copy an attribute from one side of the pair to the other. Before such a
 * copy, any data type or table the value refers to is first copied into the receiving
 * specification. FieldComparisonCollection holds these entries in a BindingList together with the
 * custom column settings.
 */
using Almevan.Shared.HL7.Comparison;
using Almevan.Shared.Comparison;
using Almevan.Shared.Table;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using Almevan.Shared.HL7.Specification;

namespace Almevan.Shared.HL7
{
    public class FieldComparisonEntry : BaseComparisonEntry
    {
        private FieldLink _fieldLink;
        /// <summary>
        /// Dotted position text; FieldType counts its parts.
        /// </summary>
        private string _position;
        /// <summary>
        /// Kept and returned as given, even when there is no field link.
        /// </summary>
        private string _entries;

        public const string PROPERTY_USAGE = "Usage";
        public const string PROPERTY_LENGTH = "Length";        

        public FieldComparisonEntry(FieldLink fieldLink, string position, string entries, FieldLinkDifference fieldLinkDifference)
        {
            _fieldLink = fieldLink;
            _position = position;
            _entries = entries;
            FieldLinkDifference = fieldLinkDifference;
        }

        /// <summary>
        /// Null for a field with no counterpart; IsPresenceDifference, FieldTableDifference and the
        /// copy methods then report nothing or do nothing.
        /// </summary>
        public FieldLinkDifference FieldLinkDifference { get; set; }
        public FieldTableDifference FieldTableDifference
        {
            get
            {
                if (FieldLinkDifference == null)
                {
                    return null;
                }
                return FieldLinkDifference.FieldTableDifference;
            }
        }
        /// <summary>
        /// Empty when either the position or the link is missing, so FieldType then sees a single
        /// part and reports Field.
        /// </summary>
        public string Position
        {
            get
            {
                if (_position == null || _fieldLink == null)
                {
                    return string.Empty;
                }
                return _position;
            }
        }

        public string Name
        {
            get
            {
                if (_fieldLink == null)
                {
                    return string.Empty;
                }
                return _fieldLink.Name;
            }
        }

        public string Usage
        {
            get
            {
                if (_fieldLink == null)
                {
                    return string.Empty;
                }
                return _fieldLink.Usage.ToString();
            }
        }

        public string DataType
        {
            get
            {
                if (_fieldLink == null)
                {
                    return string.Empty;
                }
                return _fieldLink.DataType;
            }
        }

        public string Length
        {
            get
            {
                if (_fieldLink == null)
                {
                    return string.Empty;
                }
                return _fieldLink.Length.ToString();
            }
        }

        public string Table
        {
            get
            {
                if (_fieldLink == null)
                {
                    return string.Empty;
                }
                return _fieldLink.Table;
            }
        }

        public string Description
        {
            get
            {
                if (_fieldLink == null)
                {
                    return string.Empty;
                }
                return _fieldLink.Description;
            }
        }

        public string Min
        {
            get
            {
                if (_fieldLink == null)
                {
                    return string.Empty;
                }
                return _fieldLink.Min;
            }
        }

        public string Max
        {
            get
            {
                if (_fieldLink == null)
                {
                    return string.Empty;
                }
                return _fieldLink.Max;
            }
        }

        public string Entries
        {
            get
            {
                return _entries;
            }
        }

        /// <summary>
        /// Returns null rather than an empty dictionary when there is no link, unlike the string
        /// properties above.
        /// </summary>
        public override Dictionary<string, string> CustomPropertyValues
        {
            get
            {
                if (_fieldLink == null)
                {
                    return null;
                }
                return _fieldLink.CustomPropertyValues;
            }
        }

        /// <summary>
        /// True only when a difference exists and at least one of its entries marks the field as
        /// present on just one side.
        /// </summary>
        public bool IsPresenceDifference
        {
            get
            {
                if (FieldLinkDifference != null && FieldLinkDifference.DifferenceExists)
                {
                    return FieldLinkDifference.Differences.Any(p => p.Attribute == DifferenceAttributeType.PresenceInReference || p.Attribute == DifferenceAttributeType.PresenceInCompared);
                }
                return false;
            }
        }

        /// <summary>
        /// Counts dot-separated parts: "A.1" has two parts and is a Field, "A.1.2" has three and is
        /// a Component, "A.1.2.3" has four and is a SubComponent.
        /// </summary>
        public FieldType FieldType
        {
            get
            {
                string[] positionComponents = Position.Split('.');
                switch(positionComponents.Length)
                {
                    case 3:
                        return FieldType.Component;
                    default:
                        return positionComponents.Length > 3 ? FieldType.SubComponent : FieldType.Field;
                }
            }
        }

        public bool IsFieldLinkEquals(FieldLink fieldLink)
        {
            return fieldLink == _fieldLink;
        }

        /// <summary>
        /// Returns true when, after the change, this link no longer differs from its counterpart in
        /// the one attribute that was changed; returns false when there is no link to change.
        /// </summary>
        public bool ModifyFieldLink(DifferenceAttributeType attribute, string value, bool ignoreCase, bool useFuzzyMatch)
        {
            if (_fieldLink != null)
            {
                _fieldLink.Change(attribute, value);
                // The counterpart is whichever side of the pair is not this entry's own link.
                FieldLink otherFieldLink = FieldLinkDifference != null ? (FieldLinkDifference.FieldLink1 != _fieldLink ? FieldLinkDifference.FieldLink1 : FieldLinkDifference.FieldLink2) : null;
                return !_fieldLink.Compare(otherFieldLink, new HashSet<DifferenceAttributeType>() { attribute }, ignoreCase, useFuzzyMatch).Any();
            }
            return false;
        }

        /// <summary>
        /// Copies the attribute from FieldLink1 onto FieldLink2; specificationDefinition is the one
        /// that receives missing data types and tables, taken from otherSpecificationDefinition.
        /// Nothing happens unless both links exist.
        /// </summary>
        public void ModifyFieldLinkLeftToRight(DifferenceAttributeType attribute, SpecificationDefinition specificationDefinition, SpecificationDefinition otherSpecificationDefinition,
                bool compareFieldByPosition, bool isCustomTemplateCompared)
        {
            if (FieldLinkDifference != null && FieldLinkDifference.FieldLink1 != null && FieldLinkDifference.FieldLink2 != null)
            {
                // Imports run before Change so that the data type and table named by the copied
                // value already exist in the receiving specification.
                ImportMissingDataType(attribute, FieldLinkDifference.FieldLink1.DataType, specificationDefinition, otherSpecificationDefinition);
                ImportMissingTable(attribute, FieldLinkDifference.FieldLink1.Table, specificationDefinition, otherSpecificationDefinition);
                FieldLinkDifference.FieldLink2.Change(attribute, FieldLinkDifference.FieldLink1, compareFieldByPosition, isCustomTemplateCompared);
            }
        }

        /// <summary>
        /// Mirror of the left-to-right copy: FieldLink2's value goes onto FieldLink1, so callers
        /// pass the specification owning FieldLink1 as specificationDefinition.
        /// </summary>
        public void ModifyFieldLinkRightToLeft(DifferenceAttributeType attribute, SpecificationDefinition specificationDefinition, SpecificationDefinition otherSpecificationDefinition,
                bool compareFieldByPosition, bool isCustomTemplateCompared)
        {
            if (FieldLinkDifference != null && FieldLinkDifference.FieldLink1 != null && FieldLinkDifference.FieldLink2 != null)
            {
                ImportMissingDataType(attribute, FieldLinkDifference.FieldLink2.DataType, specificationDefinition, otherSpecificationDefinition);
                ImportMissingTable(attribute, FieldLinkDifference.FieldLink2.Table, specificationDefinition, otherSpecificationDefinition);
                FieldLinkDifference.FieldLink1.Change(attribute, FieldLinkDifference.FieldLink2, compareFieldByPosition, isCustomTemplateCompared);
            }
        }

        private void ImportMissingDataType(DifferenceAttributeType attribute, string dataType, SpecificationDefinition specificationDefinition, SpecificationDefinition otherSpecificationDefinition)
        {
            // A null attribute triggers the import just as DataType does.
            if (attribute == null || attribute == DifferenceAttributeType.DataType)
            {
                ImportMissingDataType(dataType, specificationDefinition, otherSpecificationDefinition);
            }
        }

        /// <summary>
        /// Copies a data type missing from the target and then, recursively, every data type its
        /// field references name; the recursion stops at types the target already contains or the
        /// source does not have.
        /// </summary>
        private void ImportMissingDataType(string dataType, SpecificationDefinition specificationDefinition, SpecificationDefinition otherSpecificationDefinition)
        {
            if (!specificationDefinition.ContainsField(dataType))
            {
                FieldDefinition missingFieldDefinition = otherSpecificationDefinition.GetField(dataType);
                if (missingFieldDefinition != null)
                {
                    // A new FieldDefinition is built from the source one, and that copy is what
                    // gets added.
                    FieldDefinition field = new FieldDefinition(missingFieldDefinition);
                    specificationDefinition.AddField(field);
                    if (field.FieldReferences != null)
                    {
                        foreach (FieldLink fieldLink in field.FieldReferences)
                        {
                            ImportMissingDataType(fieldLink.DataType, specificationDefinition, otherSpecificationDefinition);
                        }
                    }
                }
            }
        }

        private void ImportMissingTable(DifferenceAttributeType attribute, string tableId, SpecificationDefinition specificationDefinition, SpecificationDefinition otherSpecificationDefinition)
        {
            // Skips an empty or null table id; a null attribute or Table triggers the import.
            if (!string.IsNullOrEmpty(tableId) && (attribute == null || attribute == DifferenceAttributeType.Table))
            {
                if (!specificationDefinition.ContainsTable(tableId))
                {
                    TableMetadata table = otherSpecificationDefinition.GetTableMetadataById(tableId);
                    // A metadata entry without a loaded Table is skipped, so nothing is added for
                    // it.
                    if (table != null && table.Table != null)
                    {
                        Almevan.Shared.Table.Table newTable = new Almevan.Shared.Table.Table(table.Table);
                        specificationDefinition.AddTable(newTable);
                    }
                }
            }
        }   
    }

    /// <summary>
    /// Row source for the field comparison grid: the entries plus the custom columns that the
    /// ICustomColumnModel interface exposes.
    /// </summary>
    public class FieldComparisonCollection : ICustomColumnModel, IDisposable
    {
        private TableLibrary _tableLibrary;

        public FieldComparisonCollection(TableLibrary tableLibrary)
        {
            // A BindingList is used so that bound views see entries being added, removed or
            // cleared.
            FieldComparisonEntries = new BindingList<FieldComparisonEntry>();
            CustomColumns = new List<CustomColumn>();
            _tableLibrary = tableLibrary;
        }

        public BindingList<FieldComparisonEntry> FieldComparisonEntries { get; private set; }

        public TableLibrary TableLibrary
        {
            get
            {
                return _tableLibrary;
            }
        }

        public List<CustomColumn> CustomColumns { get; set; }

        public List<CustomColumn> VisibleCustomColumns
        {
            get
            {
                // Builds a new list on each read, holding only visible columns in ascending
                // Sequence order.
                return CustomColumns.Where(c => c.Visible).OrderBy(c => c.Sequence).ToList();
            }
        }

        public List<ICustomColumnEntryModel> CustomColumnsEntries
        {
            get
            {
                // Copies the entries into a new list typed as the column interface; later changes
                // to FieldComparisonEntries are not reflected in a list already returned.
                List<ICustomColumnEntryModel> entries = new List<ICustomColumnEntryModel>();
                foreach (FieldComparisonEntry entry in FieldComparisonEntries)
                {
                    entries.Add(entry);
                }
                return entries;
            }
        }

        public void Dispose()
        {
            // Empties both lists and swallows any exception, so disposing never throws.
            try
            {
                FieldComparisonEntries.Clear();
                CustomColumns.Clear();
            }
            catch { }
        }
    }
}
