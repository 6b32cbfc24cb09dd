/*
 * Holds the settings of one find-and-replace request over a specification, together with its
 * result entries and queries on which entries are selected. The entry list is created on first
 * read. The selection properties are recomputed from the entries' Selected flags each time they
 * are read.
 */
using System.Collections.Generic;
using System.Linq;
using Almevan.Shared;
using Almevan.Shared.HL7.Specification;

namespace Almevan.Conformance.Shared.Presentation
{
	public class FindAndReplaceModel
	{
		private CxBindingList<FindAndReplaceEntryModel> _findAndReplaceEntryList;

		public FindAndReplaceModel(SpecificationDefinition specificationDefinition)
		{
			SpecificationDefinition = specificationDefinition;
		}

		/// <summary>
		/// Chains to the specification-only constructor, then records the search kind, current
		/// object and read-only flag.
		/// </summary>
		public FindAndReplaceModel(SpecificationDefinition specificationDefinition, FindAndReplaceType type, FindObjectType currentObjectType, string currentObject,
			bool isReadOnly) : this(specificationDefinition)
		{
			Type = type;
			CurrentObjectType = currentObjectType;
			CurrentObject = currentObject;
			IsReadOnly = isReadOnly;
		}

		public SpecificationDefinition SpecificationDefinition { get; set; }

		public FindAndReplaceType Type { get; set; }

		public FindObjectType CurrentObjectType { get; set; }

		public string CurrentObject { get; set; }

		public bool IsReadOnly { get; set; }

		public CxBindingList<FindAndReplaceEntryModel> FindAndReplaceEntries
		{
			get
			{
				if (_findAndReplaceEntryList == null)
				{
					_findAndReplaceEntryList = new CxBindingList<FindAndReplaceEntryModel>();
				}

				return _findAndReplaceEntryList;
			}
		}

		/// <summary>
		/// A new list is built on each read.
		/// </summary>
		public List<FindAndReplaceEntryModel> SelectedEntries
		{
			get { return FindAndReplaceEntries.Where(entry => entry.Selected).ToList(); }
		}

		/// <summary>
		/// An empty list is never all selected but is always all unselected. With mixed selections,
		/// both properties are false.
		/// </summary>
		public bool IsAllEntriesSelected
		{
			get { return FindAndReplaceEntries.Count > 0 && FindAndReplaceEntries.All(entry => entry.Selected); }
		}

		public bool IsAllEntriesUnselected
		{
			get { return FindAndReplaceEntries.Count == 0 || FindAndReplaceEntries.All(entry => !entry.Selected); }
		}
	}
}
