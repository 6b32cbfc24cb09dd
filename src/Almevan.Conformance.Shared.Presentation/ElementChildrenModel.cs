/*
 * Presents the direct children of one selected specification tree node (message, segment group,
 * segment or field) as an editable list of entry models, each with a 1-based sequence. The
 * constructor reads the node's child links and wraps each in a tree tag resolved against
 * SpecificationDefinition. It adds each tag to a BindingList whose ListChanged handler hooks every
 * entry's Data_Changed. When an entry changes, the edit is written back into the node's
 * definition: a sequence change reorders the children, a segment rename is propagated, and the
 * definition is stored in the specification. Data_Changed is then raised. The Enabled flags and
 * lookup lists tell a grid which columns and choices apply to the node kind.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using Almevan.Shared;
using Almevan.Shared.HL7.Specification;
using Almevan.Shared.HL7.UI.Presentation;

namespace Almevan.Conformance.Shared.Presentation
{
    /// <summary>
    /// Implements ICustomColumnModel, so custom columns come from CustomColumns and their per-row
    /// values from CustomColumnsEntries.
    /// </summary>
    public class ElementChildrenModel : ICustomColumnModel
    {
		/// <summary>
		/// The selected tree tag; its runtime type chooses how children are built, which columns
		/// are enabled and how edits are written back. Null gives an empty list and every Enabled
		/// flag false.
		/// </summary>
		private object _element;
		private BindingList<ElementChildrenEntryModel> _elementChildrenEntryList;
		private List<CustomColumn> _customColumns;
		/// <summary>
		/// Read through UsageTypeToHide, whose getter replaces a null here with an empty set, so
		/// readers never get null.
		/// </summary>
		private HashSet<UsageType> _usageTypeToHide;

		/// <summary>
		/// Forwarded for every entry change, including cancelled ones, before any write-back
		/// happens.
		/// </summary>
		public event EventHandler<DataChangedEventArgs> EntryData_Changed;
		/// <summary>
		/// Raised after a non-cancelled entry edit has been written back, and on every list change.
		/// </summary>
		public event EventHandler<DataChangedEventArgs> Data_Changed;

		public ElementChildrenModel()
		{
			_elementChildrenEntryList = new BindingList<ElementChildrenEntryModel>();
			// Subscribing here, before the other constructor adds entries, means each Add raises
			// ListChanged, which hooks that entry's Data_Changed.
			_elementChildrenEntryList.ListChanged += ElementChildrenEntryList_ListChanged;
		}

        /// <summary>
        /// SpecificationDefinition is assigned before the children are built because GetSegment and
        /// GetField look definitions up through it; with a null specification the tags are created
        /// without definitions.
        /// </summary>
        public ElementChildrenModel(object element, LibraryDocument libraryDocument, SpecificationDefinition specificationDefinition, bool isReadOnly) : this()
		{
			_element = element;
			LibraryDocument = libraryDocument;
			SpecificationDefinition = specificationDefinition;

			IsReadOnly = isReadOnly;

			if (_element != null)
			{
				if (_element is MessageTreeTag)
				{
					MessageTreeTag messageTreeTag = _element as MessageTreeTag;

					if (messageTreeTag != null && messageTreeTag.MessageDefinition != null)
					{
						// The message's own segment reference, when present, is entry 1, so the
						// group-or-segment links after it start at sequence 2. Example: a segment
						// reference plus three links gives sequences 1, 2, 3, 4.
						if (messageTreeTag.MessageDefinition.ContainsSegmentReference)
						{
							_elementChildrenEntryList.Add(new ElementChildrenEntryModel(1, GetSegment(messageTreeTag.MessageDefinition.SegmentReference), isReadOnly));
						}

						if (messageTreeTag.MessageDefinition.ContainsSegmentGroupOrSegmentReferences)
						{
							for (int i = 0; i < messageTreeTag.MessageDefinition.SegmentGroupOrSegmentReferences.Count; i++)
							{
								SegmentGroupOrSegmentLink childLink = messageTreeTag.MessageDefinition.SegmentGroupOrSegmentReferences[i];

								// A link that is neither a segment nor a group reference adds no
								// entry, but its index still counts, so the next sequence number
								// is skipped.
								if (childLink.IsSegmentReference)
								{
									_elementChildrenEntryList.Add(new ElementChildrenEntryModel(i + (messageTreeTag.MessageDefinition.ContainsSegmentReference ? 2 : 1), GetSegment(childLink.SegmentReference), isReadOnly));
								}
								else if (childLink.IsSegmentGroupReference)
								{
									_elementChildrenEntryList.Add(new ElementChildrenEntryModel(i + (messageTreeTag.MessageDefinition.ContainsSegmentReference ? 2 : 1), GetSegmentGroup(childLink.SegmentGroupReference), isReadOnly));
								}
							}
						}
					}
				}
				else if (_element is SegmentGroupTreeTag)
				{
					SegmentGroupTreeTag segmentGroupTreeTag = _element as SegmentGroupTreeTag;

					if (segmentGroupTreeTag != null && segmentGroupTreeTag.SegmentGroupLink != null)
					{
						if (segmentGroupTreeTag.SegmentGroupLink.ContainsSegmentGroupOrSegmentReferences)
						{
							for (int i = 0; i < segmentGroupTreeTag.SegmentGroupLink.SegmentGroupOrSegmentReferences.Count; i++)
							{
								SegmentGroupOrSegmentLink childLink = segmentGroupTreeTag.SegmentGroupLink.SegmentGroupOrSegmentReferences[i];

								if (childLink.IsSegmentReference)
								{
									_elementChildrenEntryList.Add(new ElementChildrenEntryModel(i + 1, GetSegment(childLink.SegmentReference), isReadOnly));
								}
								else if (childLink.IsSegmentGroupReference)
								{
									_elementChildrenEntryList.Add(new ElementChildrenEntryModel(i + 1, GetSegmentGroup(childLink.SegmentGroupReference), isReadOnly));
								}
							}
						}
					}
				}
				else if (_element is SegmentTreeTag)
				{
					SegmentTreeTag segmentTreeTag = _element as SegmentTreeTag;

                    if (segmentTreeTag != null && segmentTreeTag.SegmentDefinition != null && segmentTreeTag.SegmentDefinition.FieldReferences != null)
					{
						// Fields are numbered from 1 in FieldReferences order and each is tagged
						// as FieldType.Field.
						for (int i = 0; i < segmentTreeTag.SegmentDefinition.FieldReferences.Count; i++)
						{
							FieldLink fieldLink = segmentTreeTag.SegmentDefinition.FieldReferences[i];

							_elementChildrenEntryList.Add(new ElementChildrenEntryModel(i + 1, GetField(fieldLink, FieldType.Field), isReadOnly));
						}
					}
				}
				else if (_element is FieldTreeTag)
				{
					FieldTreeTag fieldTreeTag = _element as FieldTreeTag;

                    if (fieldTreeTag != null && fieldTreeTag.FieldDefinition != null && fieldTreeTag.FieldDefinition.FieldReferences != null)
					{
						// Children of a component are subcomponents; children of any other field
						// type are components.
						FieldType fieldTreeTagType = FieldType.Component;

						if (fieldTreeTag.FieldType == FieldType.Component)
						{
							fieldTreeTagType = FieldType.SubComponent;
						}

						for (int i = 0; i < fieldTreeTag.FieldDefinition.FieldReferences.Count; i++)
						{
							FieldLink fieldLink = fieldTreeTag.FieldDefinition.FieldReferences[i];

							_elementChildrenEntryList.Add(new ElementChildrenEntryModel(i + 1, GetField(fieldLink, fieldTreeTagType), isReadOnly));
						}
					}
				}
			}
		}

		/// <summary>
		/// Mirrors an entry edit back into the selected node. Cancelled edits, a null element or a
		/// null specification reach only EntryData_Changed.
		/// </summary>
		void ElementChildrenEntry_Data_Changed(object sender, DataChangedEventArgs e)
		{
			OnEntryData_Changed(sender, e);

			if (!e.Cancelled && _element != null && SpecificationDefinition != null)
			{
				ElementChildrenEntryModel entryModel = e.Entity as ElementChildrenEntryModel;

				if (entryModel != null)
				{
					// Temporarily unbind update entry to avoir recursive entry update
					entryModel.Data_Changed -= ElementChildrenEntry_Data_Changed;

					if (_element is MessageTreeTag)
					{
						MessageTreeTag messageTreeTag = _element as MessageTreeTag;

						if (messageTreeTag != null && messageTreeTag.MessageDefinition != null)
						{
							if (e.PropertyName == BindableUtil.GetPropertyName<ElementChildrenEntryModel>(p => p.Sequence))
							{
								// The upper bound counts the leading segment reference plus the
								// links. Example: with a segment reference and 3 links,
								// maxSequence is 4, so a typed 0 becomes 1 and a 9 becomes 4.
								int maxSequence = (messageTreeTag.MessageDefinition.ContainsSegmentReference ? 1 : 0) +
								                  (messageTreeTag.MessageDefinition.ContainsSegmentGroupOrSegmentReferences ? messageTreeTag.MessageDefinition.SegmentGroupOrSegmentReferences.Count : 0);
								entryModel.Sequence = entryModel.Sequence <= 0 ? 1 : entryModel.Sequence > maxSequence ? maxSequence : entryModel.Sequence;
								
								SegmentGroupOrSegmentLink segmentGroupOrSegmentLink;

								// A fresh link is built around the entry's element link, holding
								// either the group or the segment reference, and is placed at the
								// new position.
								if (!entryModel.IsSegment)
								{
									segmentGroupOrSegmentLink = new SegmentGroupOrSegmentLink{
										SegmentGroupReference = entryModel.GetElementLink() as SegmentGroupLink
									};
								}
								else
								{
									segmentGroupOrSegmentLink = new SegmentGroupOrSegmentLink{
										SegmentReference = entryModel.GetElementLink() as SegmentLink
									};
								}

								List<SegmentGroupOrSegmentLink> segmentGroupOrSegmentLinks = messageTreeTag.MessageDefinition.GetChildrenList();

								// Moving removes at the old 1-based position, then inserts at the
								// new one. Example: OldSequence 1 and Sequence 3 on A,B,C,D
								// removes A, giving B,C,D, and then inserts at index 2, giving
								// B,C,A,D.
								segmentGroupOrSegmentLinks.RemoveAt(entryModel.OldSequence - 1);
								segmentGroupOrSegmentLinks.Insert(entryModel.Sequence - 1, segmentGroupOrSegmentLink);

								// The reordered list is written back as a whole.
								messageTreeTag.MessageDefinition.UpdateChildrenList(segmentGroupOrSegmentLinks);
							}

							// A rename is propagated only when both names are non-empty and
							// differ.
							if (!string.IsNullOrEmpty(entryModel.OldSegmentName) &&
                                !string.IsNullOrEmpty(entryModel.SegmentName) &&
								entryModel.OldSegmentName != entryModel.SegmentName)
							{
								// Segments is rebuilt keyed by each segment's current Name so the
								// renamed segment sits under its new key before references are
								// renamed; ToDictionary throws if two segments now share a name.
								SpecificationDefinition.Segments = SpecificationDefinition.Segments.Values.ToDictionary(p => p.Name, p => p);
								SpecificationDefinition.UpdateSegmentReferenceName(entryModel.OldSegmentName, entryModel.SegmentName);
							}
						}
					}
					else if (_element is SegmentGroupTreeTag)
					{
						SegmentGroupTreeTag segmentGroupTreeTag = _element as SegmentGroupTreeTag;

						if (segmentGroupTreeTag != null && segmentGroupTreeTag.SegmentGroupLink != null)
						{
							if (e.PropertyName == BindableUtil.GetPropertyName<ElementChildrenEntryModel>(p => p.Sequence))
							{
								List<SegmentGroupOrSegmentLink> segmentGroupOrSegmentLinks = segmentGroupTreeTag.SegmentGroupLink.GetChildrenList();

								// Here the bound is simply the child count. Example: with 5
								// children, a sequence of 8 becomes 5.
								entryModel.Sequence = entryModel.Sequence <= 0 ? 1 : entryModel.Sequence > segmentGroupOrSegmentLinks.Count ? segmentGroupOrSegmentLinks.Count : entryModel.Sequence;

								SegmentGroupOrSegmentLink segmentGroupOrSegmentLink;

								if (!entryModel.IsSegment)
								{
									segmentGroupOrSegmentLink = new SegmentGroupOrSegmentLink{
										SegmentGroupReference = entryModel.GetElementLink() as SegmentGroupLink
									};
								}
								else
								{
									segmentGroupOrSegmentLink = new SegmentGroupOrSegmentLink{
										SegmentReference = entryModel.GetElementLink() as SegmentLink
									};
								}

								segmentGroupOrSegmentLinks.RemoveAt(entryModel.OldSequence - 1);
								segmentGroupOrSegmentLinks.Insert(entryModel.Sequence - 1, segmentGroupOrSegmentLink);

								segmentGroupTreeTag.SegmentGroupLink.UpdateChildrenList(segmentGroupOrSegmentLinks);
							}

							if (!string.IsNullOrEmpty(entryModel.OldSegmentName) && 
                                !string.IsNullOrEmpty(entryModel.SegmentName) && 
								entryModel.OldSegmentName != entryModel.SegmentName)
							{
								SpecificationDefinition.Segments = SpecificationDefinition.Segments.Values.ToDictionary(p => p.Name, p => p);
								SpecificationDefinition.UpdateSegmentReferenceName(entryModel.OldSegmentName, entryModel.SegmentName);
							}
						}
					}
					else if (_element is SegmentTreeTag)
					{
						SegmentTreeTag segmentTreeTag = _element as SegmentTreeTag;

                        if(segmentTreeTag != null && segmentTreeTag.SegmentDefinition != null)
                        {
							if (e.PropertyName == BindableUtil.GetPropertyName<ElementChildrenEntryModel>(p => p.Sequence))
							{
								List<FieldLink> fieldLinks = segmentTreeTag.SegmentDefinition.GetChildrenList();

								entryModel.Sequence = entryModel.Sequence <= 0 ? 1 : entryModel.Sequence > fieldLinks.Count ? fieldLinks.Count : entryModel.Sequence;

								fieldLinks.RemoveAt(entryModel.OldSequence - 1);
								// Field children are reordered with the entry's FieldLink itself,
								// without a wrapping link.
								fieldLinks.Insert(entryModel.Sequence - 1, entryModel.GetElementLink() as FieldLink);

								segmentTreeTag.SegmentDefinition.UpdateChildrenList(fieldLinks);
							}

							// Runs for every non-cancelled edit, not only reorders, storing the
							// edited segment definition under its Name.
							SpecificationDefinition.Segments[segmentTreeTag.SegmentDefinition.Name] = segmentTreeTag.SegmentDefinition;
						}
					}
					else if (_element is FieldTreeTag)
					{
						FieldTreeTag fieldTreeTag = _element as FieldTreeTag;

                        if(fieldTreeTag != null && fieldTreeTag.FieldDefinition != null)
                        {
							if (e.PropertyName == BindableUtil.GetPropertyName<ElementChildrenEntryModel>(p => p.Sequence))
							{
								List<FieldLink> fieldLinks = fieldTreeTag.FieldDefinition.GetChildrenList();

								entryModel.Sequence = entryModel.Sequence <= 0 ? 1 : entryModel.Sequence > fieldLinks.Count ? fieldLinks.Count : entryModel.Sequence;

								fieldLinks.RemoveAt(entryModel.OldSequence - 1);
								fieldLinks.Insert(entryModel.Sequence - 1, entryModel.GetElementLink() as FieldLink);

								fieldTreeTag.FieldDefinition.UpdateChildrenList(fieldLinks);
							}

							// Field definitions are keyed by DataType, the same key GetField uses
							// to look them up.
							SpecificationDefinition.Fields[fieldTreeTag.FieldDefinition.DataType] = fieldTreeTag.FieldDefinition;
						}
					}

					// Raised while the entry is still unhooked, so handlers that change the entry
					// do not re-enter this method.
					OnData_Changed(sender, e);

					// Re-bind update entry
					entryModel.Data_Changed += ElementChildrenEntry_Data_Changed;
				}
			}
		}

		/// <summary>
		/// Any list change re-hooks every entry. Removing before adding means an entry that is
		/// already hooked is not hooked a second time.
		/// </summary>
		void ElementChildrenEntryList_ListChanged(object sender, ListChangedEventArgs e)

		{
			if (_elementChildrenEntryList != null)
			{
				foreach (ElementChildrenEntryModel entryModel in _elementChildrenEntryList)
				{
					entryModel.Data_Changed -= ElementChildrenEntry_Data_Changed;
					entryModel.Data_Changed += ElementChildrenEntry_Data_Changed;
				}
			}

			// Listeners get the string "ElementChildrenEntries" as sender and null event args.
			OnData_Changed("ElementChildrenEntries", null);
		}

		public bool IsReadOnly { get; set; }

		public string ElementTitle{ get; set; }

		public LibraryDocument LibraryDocument { get; private set; }

		public SpecificationDefinition SpecificationDefinition { get; set; }

		public object Element{
            get { return _element; }
        }

        /// <summary>
        /// The Enabled flags depend only on the element's runtime type; length, data type and table
        /// apply when the children are fields, that is under segment and field nodes.
        /// </summary>
        public bool LengthEnabled
        {
			get { return _element is SegmentTreeTag || _element is FieldTreeTag; }
		}

		public bool DataTypeEnabled
        {
			get { return _element is SegmentTreeTag || _element is FieldTreeTag; }
		}

		/// <summary>
		/// Max applies under message, group and segment nodes.
		/// </summary>
		public bool MaxEnabled
        {
			get { return _element is MessageTreeTag || _element is SegmentGroupTreeTag || _element is SegmentTreeTag; }
		}

		/// <summary>
		/// Group and segment id apply only where children can be segments or groups: message and
		/// group nodes.
		/// </summary>
		public bool IsGroupEnabled
        {
			get { return _element is MessageTreeTag || _element is SegmentGroupTreeTag; }
		}

		public bool TableEnabled
        {
			get { return _element is SegmentTreeTag || _element is FieldTreeTag; }
		}

		public bool SegmentIdEnabled
        {
			get { return _element is MessageTreeTag || _element is SegmentGroupTreeTag; }
		}

		public BindingList<ElementChildrenEntryModel> ElementChildrenEntries
		{
			get { return _elementChildrenEntryList; }
			// The new list's entries and its ListChanged are hooked; removing before adding avoids
			// a double subscription when the same list is assigned again. A null list is stored
			// without hooks.
			set
			{
				_elementChildrenEntryList = value;

				if (_elementChildrenEntryList != null)
				{
					foreach (ElementChildrenEntryModel entryModel in _elementChildrenEntryList)
					{
						entryModel.Data_Changed -= ElementChildrenEntry_Data_Changed;
						entryModel.Data_Changed += ElementChildrenEntry_Data_Changed;
					}

					_elementChildrenEntryList.ListChanged -= ElementChildrenEntryList_ListChanged;
					_elementChildrenEntryList.ListChanged += ElementChildrenEntryList_ListChanged;
				}
			}
		}

		public HashSet<UsageType> UsageTypeToHide
		{
			get
			{
				if (_usageTypeToHide == null)
				{
					_usageTypeToHide = new HashSet<UsageType>();
				}

				return _usageTypeToHide;
			}

			set { _usageTypeToHide = value; }
		}

		/// <summary>
		/// Offers positions 1 to the entry count, with key and value the same; an empty or null
		/// entry list gives an empty result.
		/// </summary>
		public List<KeyValuePair<string, string>> GetSequences()
		{
			List<KeyValuePair<string, string>> sequences = new List<KeyValuePair<string, string>>();

			if (_elementChildrenEntryList != null)
			{
				for (int i = 0; i < _elementChildrenEntryList.Count; i++)
				{
					sequences.Add(new KeyValuePair<string, string>((i + 1).ToString(), (i + 1).ToString()));
				}
			}

			return sequences;
		}

		/// <summary>
		/// Key is the display text (DataType alone when valueOnly, otherwise DataType - Name) and
		/// value is the DataType; order follows the Fields dictionary's enumeration.
		/// </summary>
		public List<KeyValuePair<string, string>> GetDataTypes(bool valueOnly)
		{
			if (SpecificationDefinition != null && SpecificationDefinition.Fields != null)
			{
				return SpecificationDefinition.Fields.Values
				                                     .Select(p => new KeyValuePair<string, string>(valueOnly ? p.DataType : p.DataType + " - " + p.Name, p.DataType))
				                                     .ToList();
			}

			return new List<KeyValuePair<string, string>>();
		}

		public List<KeyValuePair<string, string>> GetTables(bool valueOnly)
		{
			List<KeyValuePair<string, string>> tables = new List<KeyValuePair<string, string>>();

			// The empty first pair gives a blank choice ahead of the real tables.
			tables.Add(new KeyValuePair<string, string>(string.Empty, string.Empty));

			// Tables are listed only when both TableLibrary and Tables are set, sorted by
			// dictionary key, with the table Id as value.
			if (SpecificationDefinition != null && SpecificationDefinition.TableLibrary != null && SpecificationDefinition.Tables != null)
			{
				IEnumerable<Almevan.Shared.Table.TableMetadata> tableMetaList = SpecificationDefinition.Tables.OrderBy(t => t.Key).Select(t => t.Value);
				tables.AddRange(tableMetaList.Select(p => new KeyValuePair<string, string>(valueOnly ? p.Id : p.Id + " - " + p.Name, p.Id)));
			}

			return tables;
		}

		private void OnEntryData_Changed(object sender, DataChangedEventArgs e)
		{
			if (EntryData_Changed != null)
			{
				EntryData_Changed(sender, e);
			}
		}

		private void OnData_Changed(object sender, DataChangedEventArgs e)
		{
			if (Data_Changed != null)
			{
				Data_Changed(sender, e);
			}
		}

		/// <summary>
		/// Group tags need no lookup in the specification; the link is wrapped directly.
		/// </summary>
		private SegmentGroupTreeTag GetSegmentGroup(SegmentGroupLink segmentGroupLink)
		{
			return new SegmentGroupTreeTag(segmentGroupLink);
		}

		/// <summary>
		/// Resolves the segment definition by the link's Name; without a specification the tag
		/// carries a null definition.
		/// </summary>
		private SegmentTreeTag GetSegment(SegmentLink segmentLink)
		{
			SegmentDefinition segmentDefinition = null;

			if (SpecificationDefinition != null)
			{
				segmentDefinition = SpecificationDefinition.GetSegment(segmentLink.Name);
			}

			return new SegmentTreeTag(segmentLink, segmentDefinition);
		}

		/// <summary>
		/// Resolves the field definition by the link's DataType; without a specification the tag
		/// carries a null definition.
		/// </summary>
		private FieldTreeTag GetField(FieldLink fieldLink, FieldType fieldType)
		{
			FieldDefinition fieldDefinition = null;

			if (SpecificationDefinition != null)
			{
				fieldDefinition = SpecificationDefinition.GetField(fieldLink.DataType);
			}

			return new FieldTreeTag(fieldLink, fieldDefinition, fieldType);
		}

		/// <summary>
		/// Null when no specification is set.
		/// </summary>
		public Almevan.Shared.Table.TableLibrary TableLibrary
		{
			get
			{
				if (SpecificationDefinition == null)
				{
					return null;
				}

				return SpecificationDefinition.TableLibrary;
			}
		}

		public List<CustomColumn> CustomColumns
		{
			get
			{
				if (_customColumns == null)
				{
					_customColumns = new List<CustomColumn>();
				}

				return _customColumns;
			}
			set { _customColumns = value; }
		}

		/// <summary>
		/// Builds a new list on each read, keeping only visible columns, ordered by Sequence.
		/// </summary>
		public List<CustomColumn> VisibleCustomColumns
		{
			get { return CustomColumns.Where(c => c.Visible).OrderBy(c => c.Sequence).ToList(); }
		}

		/// <summary>
		/// Copies the current entries into a new list on each read, so adding to or removing from
		/// the result leaves ElementChildrenEntries unchanged.
		/// </summary>
		public List<ICustomColumnEntryModel> CustomColumnsEntries
		{
			get
			{
				List<ICustomColumnEntryModel> entries = new List<ICustomColumnEntryModel>();

				foreach (var entriesModel in ElementChildrenEntries)
				{
					entries.Add(entriesModel);
				}

				return entries;
			}
		}
	}
}
