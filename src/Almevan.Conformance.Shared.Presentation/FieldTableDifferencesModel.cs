using System;
using System.Collections.Generic;
using System.Linq;
using Almevan.Shared;
using Almevan.Shared.HL7;
using Almevan.Shared.HL7.Comparison;
using Almevan.Shared.HL7.Specification;
using Almevan.Shared.Table;

namespace Almevan.Conformance.Shared.Presentation
{
    public class FieldTableDifferencesModel
    {
		#region Constructors

		/// <summary>
		/// Initializes a new instance of the <see cref="FieldTableDifferencesModel"/> class.
		/// The default constructor to initialize default values.
		/// </summary>
        public FieldTableDifferencesModel()
        {
        }

		/// <summary>
		/// Initializes a new instance of the <see cref="FieldTableDifferencesModel"/> class.
		/// </summary>
        public FieldTableDifferencesModel(FieldComparisonEntry fieldComparisonEntry,
			LibraryDocument libraryDocument1, SpecificationDefinition specificationDefinition1,
			LibraryDocument libraryDocument2, SpecificationDefinition specificationDefinition2)
		{
            this.FieldComparisonEntry = fieldComparisonEntry;

            this.LibraryDocument1 = libraryDocument1;
            this.LibraryDocument2 = libraryDocument2;

            this.SpecificationDefinition1 = specificationDefinition1;
            this.SpecificationDefinition2 = specificationDefinition2;
		}

		#endregion

		#region Properties

		/// <summary>
		/// Gets or sets the field comparison entry.
		/// </summary>
		/// <value>The field comparison entry.</value>
		public FieldComparisonEntry FieldComparisonEntry { get; set; }

		/// <summary>
		/// Gets or sets the entries for the table in table 1 for values not in table 2.
		/// </summary>
		/// <value>The table entries1.</value>
		public List<FieldTableDifferenceEntry> TableEntries1 { get; set; }

		/// <summary>
		/// Gets or sets the entries for the table in table 2 for values not in table 1.
		/// </summary>
		/// <value>The table entries2.</value>
		public List<FieldTableDifferenceEntry> TableEntries2 { get; set; }

		/// <summary>
		/// Gets or sets the library document.
		/// </summary>
		/// <value>The library document.</value>
		public LibraryDocument LibraryDocument1 { get; set; }

		/// <summary>
		/// Gets or sets the library document.
		/// </summary>
		/// <value>The library document.</value>
		public LibraryDocument LibraryDocument2 { get; set; }

		/// <summary>
		/// Gets or sets the specification definition.
		/// </summary>
		/// <value>The specification definition.</value>
		public SpecificationDefinition SpecificationDefinition1 { get; set; }

		/// <summary>
		/// Gets or sets the specification definition.
		/// </summary>
		/// <value>The specification definition.</value>
		public SpecificationDefinition SpecificationDefinition2 { get; set; }

		#endregion

		#region Methods

		/// <summary>
		/// Lists the different entries.
		/// </summary>
		public void ListDifferentEntries()
		{
			if (this.FieldComparisonEntry != null && 
				this.FieldComparisonEntry.FieldTableDifference != null && 
				this.FieldComparisonEntry.FieldTableDifference.EntryDifferences != null)
			{
				this.TableEntries1 = new List<FieldTableDifferenceEntry>();
				this.TableEntries2 = new List<FieldTableDifferenceEntry>();

				foreach (TableEntryDifference entry in this.FieldComparisonEntry.FieldTableDifference.EntryDifferences)
				{
					if (entry.TableEntry1 != null && entry.TableEntry2 == null)
					{
						this.TableEntries1.Add(new FieldTableDifferenceEntry(entry.TableEntry1.Value));
					}
					else if (entry.TableEntry2 != null && entry.TableEntry1 == null)
					{
						this.TableEntries2.Add(new FieldTableDifferenceEntry(entry.TableEntry2.Value));
					}
				}

				this.SortEntries();
			}
		}

		/// <summary>
		/// Lists all entries.
		/// </summary>
		public void ListAllEntries()
		{
			if ((this.FieldComparisonEntry != null) && 
				(this.FieldComparisonEntry.FieldTableDifference != null) && 
				(this.FieldComparisonEntry.FieldTableDifference.Table1 != null) && 
				(this.FieldComparisonEntry.FieldTableDifference.Table2 != null) && 
				!String.IsNullOrEmpty(this.FieldComparisonEntry.FieldTableDifference.Field))
			{
				this.TableEntries1 = new List<FieldTableDifferenceEntry>();
				this.TableEntries2 = new List<FieldTableDifferenceEntry>();

				foreach (TableEntry entry in this.GetTableEntryForField(this.FieldComparisonEntry.FieldTableDifference.Table1,
					this.FieldComparisonEntry.FieldTableDifference.Field))
				{
					this.TableEntries1.Add(new FieldTableDifferenceEntry(entry.Value));
				}

                foreach (TableEntry entry in this.GetTableEntryForField(this.FieldComparisonEntry.FieldTableDifference.Table2,
                    this.FieldComparisonEntry.FieldTableDifference.Field))
				{
					this.TableEntries2.Add(new FieldTableDifferenceEntry(entry.Value));
				}

				this.SortEntries();
			}
		}

		/// <summary>
		/// Sorts the Different entries.
		/// </summary>
		private void SortEntries()
		{
			if (this.TableEntries1 != null)
			{
				this.TableEntries1 = this.TableEntries1.OrderBy(p => p.Value).ToList();
			}

			if (this.TableEntries2 != null)
			{
				this.TableEntries2 = this.TableEntries2.OrderBy(p => p.Value).ToList();
			}
		}

		/// <summary>
		/// Gets the table entry for field.
		/// </summary>
		/// <param name="table">The table.</param>
		/// <param name="field">The field.</param>
		/// <returns>a list of matching table entries.</returns>
		private List<TableEntry> GetTableEntryForField(Table table, string field)
		{
			var entries = new List<TableEntry>();

			var reverseEngineeringTableValueStructure = (table != null) && !String.IsNullOrEmpty(table.CountStructure) ?
				new ReverseEngineeringTableValueStructure(table.CountStructure) : null;

			if (table != null && table.Entries != null)
			{
				foreach (var entry in table.Entries)
				{
					if (!string.IsNullOrEmpty(entry.Count) && (reverseEngineeringTableValueStructure != null))
					{
						var reverseEngineeringTableValueCount = new ReverseEngineeringTableValueCount(reverseEngineeringTableValueStructure, entry.Count);
						if (reverseEngineeringTableValueCount.HasFieldCount(field))
						{
							entries.Add(entry);
						}
					}
					else
					{
						entries.Add(entry);
					}
				}
			}

			return entries;
		}
		#endregion
	}
}
