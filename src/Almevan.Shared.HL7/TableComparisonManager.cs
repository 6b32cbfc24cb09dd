/*
 * Wraps one table entry from one side of a table comparison as a display row, and holds such rows
 * in a bindable collection with custom column settings. Each TableComparisonEntry points at a
 * table and entry that form one side of a shared TableEntryDifference, where 1 is the left side
 * and 2 is the right. Its methods find the opposite side by reference equality against
 * Table1/TableEntry1 and Table2/TableEntry2. A row can copy its entry to the side where it is
 * missing, edit one attribute and recheck it against the other side, or copy one attribute across.
 * The collection hands its rows out as ICustomColumnEntryModel for custom column display.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using Almevan.Shared.Comparison;
using Almevan.Shared.HL7.Comparison;
using Almevan.Shared.HL7.Specification;
using Almevan.Shared.Table;

namespace Almevan.Shared.HL7
{
    /// <summary>
    /// The display properties below return an empty string when either the table or the entry is
    /// null, so a row for an absent side shows blank cells.
    /// </summary>
    public class TableComparisonEntry : BaseComparisonEntry
    {
        private Table.Table _table;
        private TableEntry _tableEntry;
        public TableComparisonEntry(Table.Table table, TableEntry tableEntry, TableEntryDifference tableEntryDifference)
        {
            _tableEntry = tableEntry;
            _table = table;
            TableEntryDifference = tableEntryDifference;
        }

        public TableEntryDifference TableEntryDifference { get; set; }

        /// <summary>
        /// Formats the table as "Id - Name". For example, a table with Id "0001" and Name "Sex"
        /// gives "0001 - Sex".
        /// </summary>
        public string TableId
        {
            get { return _table != null && _tableEntry != null ? string.Format("{0} - {1}", _table.Id, _table.Name) : string.Empty; }
        }

        public string Name
        {
            get { return _table == null || _tableEntry == null ? string.Empty : _table.Name; }
        }

        public string Description
        {
            get { return _table == null || _tableEntry == null ? string.Empty : _tableEntry.Description; }
        }

        public string Value
        {
            get { return _table == null || _tableEntry == null ? string.Empty : _tableEntry.Value; }
        }

        public string Comment
        {
            get { return _table == null || _tableEntry == null ? string.Empty : _tableEntry.Comment; }
        }

        /// <summary>
        /// Needs only the entry and returns null, not an empty dictionary, when the entry is
        /// missing.
        /// </summary>
        public override Dictionary<string, string> CustomPropertyValues
        {
            get { return _tableEntry == null ? null : _tableEntry.CustomPropertyValues; }
        }

        /// <summary>
        /// True only when a difference exists and at least one recorded difference concerns
        /// presence, meaning the entry exists on one side only.
        /// </summary>
        public bool IsPresenceDifference
        {
            get { return TableEntryDifference != null && TableEntryDifference.DifferenceExists && TableEntryDifference.Differences.Any(p => p.Attribute == DifferenceAttributeType.PresenceInReference || p.Attribute == DifferenceAttributeType.PresenceInCompared); }
        }

        /// <summary>
        /// Points the given row at the counterpart of this row's entry. If this entry is
        /// TableEntry1 the target gets TableEntry2, and the reverse. If this entry matches neither
        /// side, the target's entry is left as it was. The target's table is filled in only when it
        /// has none, using the same opposite-side rule.
        /// </summary>
        public void TransferTableEntry(TableComparisonEntry tableComparisonEntry)
        {
            if (tableComparisonEntry != null && TableEntryDifference != null)
            {
                if (tableComparisonEntry._table == null)
                {
                    tableComparisonEntry._table = _table == TableEntryDifference.Table1 ? TableEntryDifference.Table2 : _table == TableEntryDifference.Table2 ? TableEntryDifference.Table1 : tableComparisonEntry._table;
                }

                tableComparisonEntry._tableEntry = _tableEntry == TableEntryDifference.TableEntry1 ? TableEntryDifference.TableEntry2 : _tableEntry == TableEntryDifference.TableEntry2 ? TableEntryDifference.TableEntry1 : tableComparisonEntry._tableEntry;
            }
        }

        /// <summary>
        /// Copies this row's entry to the opposite side. When that side has no table yet, it first
        /// finds the table in specificationDefinition or creates one there. Nothing happens if this
        /// entry is neither TableEntry1 nor TableEntry2. This row keeps pointing at its own entry
        /// afterward.
        /// </summary>
        public void AddEntryToOtherTable(SpecificationDefinition specificationDefinition)
        {
            if (TableEntryDifference != null)
            {
                // If the table entry pointed to on the left of the table comparison
                if (_tableEntry == TableEntryDifference.TableEntry1)
                {
                    // If we do not have a table on the right of the table comparison
                    if (TableEntryDifference.Table2 == null)
                    {
                        // If the table does not exist, create the table on the right of the table comparison
                        if (!specificationDefinition.ContainsTable(TableEntryDifference.Table1.Id))
                        {
                            // The new table copies only Id, Name and Type, with no entries. It is
                            // added to the specification so that later lookups by the same Id find
                            // it.
                            TableEntryDifference.Table2 = new Table.Table { Id = TableEntryDifference.Table1.Id, Name = TableEntryDifference.Table1.Name, Type = TableEntryDifference.Table1.Type };
                            specificationDefinition.AddTable(TableEntryDifference.Table2);
                        }
                        // Else get the table
                        else
                        {
                            var tableMetadata = specificationDefinition.GetTableMetadataById(TableEntryDifference.Table1.Id);
                            // If the lookup returns no metadata, Table2 stays null and the guard
                            // below skips adding the entry.
                            TableEntryDifference.Table2 = tableMetadata != null ? tableMetadata.Table : null;
                        }
                    }

                    if (TableEntryDifference.Table2 != null)
                    {
                        // Add new entry to the table on the right of the table comparison
                        if (TableEntryDifference.Table2.Entries == null)
                        {
                            TableEntryDifference.Table2.Entries = new List<TableEntry>();
                        }

                        // Storing the copy as TableEntry2 links both sides of the difference, so
                        // later left-to-right or right-to-left edits have a target.
                        TableEntryDifference.TableEntry2 = new TableEntry(_tableEntry);
                        TableEntryDifference.Table2.Entries.Add(TableEntryDifference.TableEntry2);
                    }
                }
                else if (_tableEntry == TableEntryDifference.TableEntry2)
                {
                    // If we do not have a table on the left of the table comparison
                    if (TableEntryDifference.Table1 == null)
                    {
                        // If the table does not exist, create the table on the left of the table comparison
                        if (!specificationDefinition.ContainsTable(TableEntryDifference.Table2.Id))
                        {
                            TableEntryDifference.Table1 = new Table.Table { Id = TableEntryDifference.Table2.Id, Name = TableEntryDifference.Table2.Name, Type = TableEntryDifference.Table2.Type };
                            specificationDefinition.AddTable(TableEntryDifference.Table1);
                        }
                        // Else get the table
                        else
                        {
                            var tableMetadata = specificationDefinition.GetTableMetadataById(TableEntryDifference.Table2.Id);
                            TableEntryDifference.Table1 = tableMetadata != null ? tableMetadata.Table : null;
                        }
                    }

                    if (TableEntryDifference.Table1 != null)
                    {
                        // Add new entry to the table on the left of the table comparison
                        if (TableEntryDifference.Table1.Entries == null)
                        {
                            TableEntryDifference.Table1.Entries = new List<TableEntry>();
                        }
                        TableEntryDifference.TableEntry1 = new TableEntry(_tableEntry);
                        TableEntryDifference.Table1.Entries.Add(TableEntryDifference.TableEntry1);
                    }
                }
            }
        }

        /// <summary>
        /// Writes value into one attribute of this row's entry, then compares only that attribute
        /// against the opposite entry. Returns true when no difference remains for that attribute.
        /// Returns false, and changes nothing, when the row has no entry.
        /// </summary>
        public bool ModifyTableEntry(DifferenceAttributeType attribute, string value, bool ignoreCase, bool useFuzzyMatch)
        {
            if (_tableEntry != null)
            {
                _tableEntry.Change(attribute, value);
                // The opposite entry is chosen by reference: TableEntry2 if this entry is
                // TableEntry1, otherwise TableEntry1. With no difference object, the comparison is
                // made against null.
                var tableEntryTemp = TableEntryDifference != null ? TableEntryDifference.TableEntry1 == _tableEntry ? TableEntryDifference.TableEntry2 : TableEntryDifference.TableEntry1 : null;
                return !_tableEntry.Compare(tableEntryTemp, new HashSet<DifferenceAttributeType> { attribute }, ignoreCase, useFuzzyMatch).Any();
            }

            return false;
        }

        /// <summary>
        /// Copies one attribute from the left entry into the right entry, passing
        /// isCustomTemplateCompared on to Change. It does nothing unless both entries exist.
        /// </summary>
        public void ModifyTableEntryLeftToRight(DifferenceAttributeType attribute, bool isCustomTemplateCompared)
        {
            if (TableEntryDifference != null && TableEntryDifference.TableEntry1 != null && TableEntryDifference.TableEntry2 != null)
            {
                TableEntryDifference.TableEntry2.Change(attribute, TableEntryDifference.TableEntry1, isCustomTemplateCompared);
            }
        }

        /// <summary>
        /// Mirror of ModifyTableEntryLeftToRight, overwriting the left entry from the right one.
        /// </summary>
        public void ModifyTableEntryRightToLeft(DifferenceAttributeType attribute, bool isCustomTemplateCompared)
        {
            if (TableEntryDifference != null && TableEntryDifference.TableEntry1 != null && TableEntryDifference.TableEntry2 != null)
            {
                TableEntryDifference.TableEntry1.Change(attribute, TableEntryDifference.TableEntry2, isCustomTemplateCompared);
            }
        }
    }

    /// <summary>
    /// Holds comparison rows in a BindingList for data binding, together with the custom column
    /// definitions and the TableLibrary given at construction.
    /// </summary>
    public class TableComparisonCollection : ICustomColumnModel, IDisposable
    {
        private TableLibrary _tableLibrary;

        public TableComparisonCollection(TableLibrary tableLibrary)
        {
            TableComparisonEntries = new BindingList<TableComparisonEntry>();
            CustomColumns = new List<CustomColumn>();
            _tableLibrary = tableLibrary;
        }

        public BindingList<TableComparisonEntry> TableComparisonEntries { get; private set; }

        public TableLibrary TableLibrary
        {
            get { return _tableLibrary; }
        }

        public List<CustomColumn> CustomColumns { get; set; }

        /// <summary>
        /// Builds a new list on each read, filtered to visible columns and sorted by Sequence. For
        /// example, visible columns with Sequence 3 and 1 plus a hidden one with 2 yield the order
        /// 1, 3.
        /// </summary>
        public List<CustomColumn> VisibleCustomColumns
        {
            get { return CustomColumns.Where(c => c.Visible).OrderBy(c => c.Sequence).ToList(); }
        }

        /// <summary>
        /// Returns a fresh snapshot list on each read, so adding to or removing from it does not
        /// change TableComparisonEntries.
        /// </summary>
        public List<ICustomColumnEntryModel> CustomColumnsEntries
        {
            get
            {
                var iCustomColumnEntryModels = new List<ICustomColumnEntryModel>();
                foreach (var tableComparisonEntry in TableComparisonEntries)
                {
                    iCustomColumnEntryModels.Add(tableComparisonEntry);
                }
                return iCustomColumnEntryModels;
            }
        }

        /// <summary>
        /// Empties both lists and swallows any exception. The TableLibrary reference is left
        /// untouched.
        /// </summary>
        public void Dispose()
        {
            try
            {
                TableComparisonEntries.Clear();
                CustomColumns.Clear();
            }
            catch (Exception ex)
            { }
        }
    }
}
