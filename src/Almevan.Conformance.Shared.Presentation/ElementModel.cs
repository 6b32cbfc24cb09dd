/*
 * Presents one child element of an HL7 specification tree (a segment group, segment or field) for
 * editing, and writes entry edits back into the parent's definition. The constructor wraps the
 * element in a single ElementEntryModel held in a BindingList, and each list change hooks every
 * entry's Data_Changed to ElementEntry_Data_Changed. That handler first re-raises
 * EntryData_Changed. Then, depending on the parent tag's type, it moves the child to its new
 * sequence in the parent's reference list, carries segment renames into the specification or
 * stores the edited definition there, and finally raises Data_Changed. The Enabled properties and
 * the Get lists feed editor columns and drop-downs from the same parent tag and specification.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using Almevan.Shared;
using Almevan.Shared.HL7;
using Almevan.Shared.HL7.UI.Presentation;
using Almevan.Shared.HL7.Specification;
using Almevan.Shared.Util;
using Almevan.Shared.Table;

namespace Almevan.Conformance.Shared.Presentation
{
    /// <summary>
    /// Implements ICustomColumnModel by offering the entries as custom column rows through
    /// CustomColumnsEntries and the column set through CustomColumns.
    /// </summary>
    public class ElementModel : ICustomColumnModel
    {
        /// <summary>
        /// Tree tag whose children are being edited; its runtime type (message, segment group,
        /// segment or field tag) picks the write-back branch, the enabled columns and the sequence
        /// range.
        /// </summary>
        private readonly object _parent;
        /// <summary>
        /// Tree tag being edited; after construction it is read only by the validation-rule
        /// methods, which act only when it is a FieldTreeTag.
        /// </summary>
        private readonly object _element;
        /// <summary>
        /// Entries shown in the editor; the constructors make it non-null, but ElementEntries can
        /// replace it.
        /// </summary>
        private BindingList<ElementEntryModel> _elementEntryList;
        private List<Almevan.Shared.CustomColumn> _customColumns;

        /// <summary>
        /// Raised first for every entry change, before any write-back, and also for validation-rule
        /// changes.
        /// </summary>
        public event EventHandler<DataChangedEventArgs> EntryData_Changed;
        /// <summary>
        /// Raised after an entry change has been written back, and on any change to the entry list;
        /// in that second case the sender is the string "ElementEntries" and the event args are
        /// null.
        /// </summary>
        public event EventHandler<DataChangedEventArgs> Data_Changed;

        #region Constructors
        /// <summary>
        /// Creating the list and subscribing to ListChanged here means ElementEntryList_ListChanged
        /// hooks up each entry added later, including the one added by the other constructor.
        /// </summary>
        public ElementModel()
        {
            _elementEntryList = new BindingList<ElementEntryModel>();
            _elementEntryList.ListChanged += ElementEntryList_ListChanged;
        }

        /// <summary>
        /// SpecificationDefinition is assigned before the entry is built because GetSegment and
        /// GetField look up definitions in it; a null element, or an element of any other tag type,
        /// leaves the list empty.
        /// </summary>
        public ElementModel(object parent, object element, int sequence, LibraryDocument libraryDocument, SpecificationDefinition specificationDefinition, List<CustomColumn> customColumns, bool isReadOnly)
            : this()
        {
            _parent = parent;
            _element = element;
            LibraryDocument = libraryDocument;
            SpecificationDefinition = specificationDefinition;
            CustomColumns = customColumns;
            IsReadOnly = isReadOnly;

            if (element != null)
            {
                if (element is SegmentGroupTreeTag)
                {
                    // Group and segment elements get tags from the helpers below; the segment
                    // helper also fetches the segment's definition.
                    _elementEntryList.Add(new ElementEntryModel(sequence, GetSegmentGroup((element as SegmentGroupTreeTag).SegmentGroupLink), isReadOnly));
                }
                else if (element is SegmentTreeTag)
                {
                    _elementEntryList.Add(new ElementEntryModel(sequence, GetSegment((element as SegmentTreeTag).SegmentLink), isReadOnly));
                }
                else if (element is FieldTreeTag)
                {
                    FieldTreeTag tempTag = element as FieldTreeTag;
                    // The field type is inverted for the entry: a SegmentField tag becomes
                    // ReferencedField, and any other field type becomes SegmentField.
                    FieldType type = FieldType.SegmentField;
                    if (tempTag.FieldType == FieldType.SegmentField)
                    {
                        type = FieldType.ReferencedField;
                    }
                    _elementEntryList.Add(new ElementEntryModel(sequence, GetField((element as FieldTreeTag).FieldLink, type), isReadOnly));
                }
            }
        }
        #endregion

        #region Events
        /// <summary>
        /// Handles a change on one entry. EntryData_Changed is always raised. The write-back runs
        /// only when the change is not cancelled, a parent and a specification exist, and the
        /// changed entity is an ElementEntryModel. Calls from SetValidationRules, whose entity is a
        /// FieldTreeTag, therefore stop after the first event.
        /// </summary>
        private void ElementEntry_Data_Changed(object sender, DataChangedEventArgs e)
        {
            OnEntryData_Changed(sender, e);

            if (!e.Cancelled && _parent != null && SpecificationDefinition != null)
            {
                ElementEntryModel entry = e.Entity as ElementEntryModel;
                if (entry != null)
                {
                    // Unsubscribing during the write-back keeps the Sequence clamp below from
                    // re-entering this handler if setting it raises Data_Changed; the handler is
                    // attached again after Data_Changed is raised.
                    entry.Data_Changed -= ElementEntry_Data_Changed;

                    #region MsgTag
                    if (_parent is MessageTreeTag)
                    {
                        MessageTreeTag tag = _parent as MessageTreeTag;
                        if (tag != null && tag.MessageDefinition != null)
                        {
                            // Update the sequence of the children
                            if (e.PropertyName == "Sequence")
                            {
                                // Set to 1 when the rebuilt list starts with a segment reference,
                                // so the loop below skips the element that went into
                                // SegmentReference.
                                int offset = 0;

                                // Get the sequence offset from the message definition
                                int sequenceOffset = (tag.MessageDefinition.ContainsSegmentReference ? 1 : 0) + (tag.MessageDefinition.ContainsSegmentGroupOrSegmentReferences ? tag.MessageDefinition.SegmentGroupOrSegmentReferences.Count : 0);
                                // Clamps the requested position: 0 or less becomes 1, and anything
                                // above sequenceOffset + 1 becomes sequenceOffset. With a
                                // SegmentReference plus 3 references, sequenceOffset is 4, so 0
                                // gives 1, 9 gives 4 and 3 stays 3.
                                entry.Sequence = entry.Sequence <= 0 ? 1 : entry.Sequence > (sequenceOffset + 1) ? sequenceOffset : entry.Sequence;

                                SegmentGroupOrSegmentLink tempSegmentGroupOrSegmentLink;
                                // The moved child is wrapped as a group link or a segment link
                                // according to the entry, because the message holds both kinds in
                                // one mixed list.
                                if (!entry.IsSegment)
                                {
                                    tempSegmentGroupOrSegmentLink = new SegmentGroupOrSegmentLink { SegmentGroupReference = (SegmentGroupLink)entry.GetElementLink() };
                                }
                                else
                                {
                                    tempSegmentGroupOrSegmentLink = new SegmentGroupOrSegmentLink { SegmentReference = (SegmentLink)entry.GetElementLink() };
                                }

                                SegmentGroupOrSegmentLink movedLink = tempSegmentGroupOrSegmentLink;

                                // Flattens the message's children into one list with the
                                // SegmentReference first, matching the numbering from
                                // GetSequences, so OldSequence and Sequence index it directly.
                                List<SegmentGroupOrSegmentLink> tempData = new List<SegmentGroupOrSegmentLink>();
                                if (tag.MessageDefinition.ContainsSegmentReference)
                                {
                                    tempData.Add(new SegmentGroupOrSegmentLink { SegmentReference = tag.MessageDefinition.SegmentReference });
                                }

                                if (tag.MessageDefinition.ContainsSegmentGroupOrSegmentReferences)
                                {
                                    tempData.AddRange(tag.MessageDefinition.SegmentGroupOrSegmentReferences);
                                }

                                // Example: with children [S, A, B] and B moved from 3 to 1,
                                // removal gives [S, A] and insertion gives [B, S, A].
                                tempData.RemoveAt(entry.OldSequence - 1);
                                tempData.Insert(entry.Sequence - 1, movedLink);
                                // SegmentReference is cleared and set again only if the new first
                                // element is a segment, so a group moved to the front pushes the
                                // former leading segment into the reference list.
                                tag.MessageDefinition.SegmentReference = null;
                                if (tempData.Count > 0 && tempData[0].IsSegmentReference)
                                {
                                    // Only the first element can be a segment reference
                                    tag.MessageDefinition.SegmentReference = tempData[0].SegmentReference;
                                    offset = 1;
                                }

                                // The reference list is rebuilt from fresh link objects, each
                                // holding either the segment or the group reference; links that
                                // are neither are dropped. Continuing the example with B a
                                // segment, SegmentReference becomes B and the list becomes [S, A].
                                tag.MessageDefinition.SegmentGroupOrSegmentReferences = new List<SegmentGroupOrSegmentLink>();
                                for (int i = offset; i < tempData.Count; i++)
                                {
                                    SegmentGroupOrSegmentLink tempLink = tempData[i];
                                    if (tempLink.IsSegmentReference)
                                    {
                                        tag.MessageDefinition.SegmentGroupOrSegmentReferences.Add(new SegmentGroupOrSegmentLink { SegmentReference = tempLink.SegmentReference });
                                    }
                                    else if (tempLink.IsSegmentGroupReference)
                                    {
                                        tag.MessageDefinition.SegmentGroupOrSegmentReferences.Add(new SegmentGroupOrSegmentLink { SegmentGroupReference = tempLink.SegmentGroupReference });
                                    }
                                }
                            }

                            // Updating related specification
                            if (!string.IsNullOrEmpty(entry.OldSegmentName) && !string.IsNullOrEmpty(entry.SegmentName) && entry.OldSegmentName != entry.SegmentName)
                            {
                                // Re-keys the segment dictionary by each definition's current Name
                                // so the renamed segment is found under its new name; ToDictionary
                                // throws if two segments now share a name.
                                SpecificationDefinition.Segments = SpecificationDefinition.Segments.Values.ToDictionary(p => p.Name, p => p);
                                SpecificationDefinition.UpdateSegmentReferenceName(entry.OldSegmentName, entry.SegmentName);
                            }
                        }
                    }
                    #endregion
                    #region SgTag
                    else if (_parent is SegmentGroupTreeTag)
                    {
                        SegmentGroupTreeTag tag = _parent as SegmentGroupTreeTag;
                        if (tag != null && tag.SegmentGroupLink != null)
                        {
                            // Update the sequence of the children
                            if (e.PropertyName == "Sequence")
                            {
                                // Reorders the group's own list in place, then replaces it with a
                                // copy built from fresh links, as the message branch does.
                                List<SegmentGroupOrSegmentLink> segmentGroupDefinitions = tag.SegmentGroupLink.SegmentGroupOrSegmentReferences;

                                // Same clamp as the message branch, but against the group's
                                // reference count, which has no leading SegmentReference: with 3
                                // references, 7 becomes 3 and -1 becomes 1.
                                entry.Sequence = entry.Sequence <= 0 ? 1 : entry.Sequence > (segmentGroupDefinitions.Count + 1) ? segmentGroupDefinitions.Count : entry.Sequence;

                                SegmentGroupOrSegmentLink tempSegmentGroupOrSegmentLink;
                                if (!entry.IsSegment)
                                {
                                    // Uses as-casts here, unlike the message branch, so a link of
                                    // the other kind gives null instead of throwing.
                                    tempSegmentGroupOrSegmentLink = new SegmentGroupOrSegmentLink { SegmentGroupReference = entry.GetElementLink() as SegmentGroupLink };
                                }
                                else
                                {
                                    tempSegmentGroupOrSegmentLink = new SegmentGroupOrSegmentLink { SegmentReference = entry.GetElementLink() as SegmentLink };
                                }

                                SegmentGroupOrSegmentLink movedLink = tempSegmentGroupOrSegmentLink;

                                segmentGroupDefinitions.RemoveAt(entry.OldSequence - 1);
                                segmentGroupDefinitions.Insert(entry.Sequence - 1, movedLink);

                                tag.SegmentGroupLink.SegmentGroupOrSegmentReferences = new List<SegmentGroupOrSegmentLink>();
                                for (int i = 0; i < segmentGroupDefinitions.Count; i++)
                                {
                                    SegmentGroupOrSegmentLink tempLink = segmentGroupDefinitions[i];
                                    if (tempLink.IsSegmentReference)
                                    {
                                        tag.SegmentGroupLink.SegmentGroupOrSegmentReferences.Add(new SegmentGroupOrSegmentLink { SegmentReference = tempLink.SegmentReference });
                                    }
                                    else if (tempLink.IsSegmentGroupReference)
                                    {
                                        tag.SegmentGroupLink.SegmentGroupOrSegmentReferences.Add(new SegmentGroupOrSegmentLink { SegmentGroupReference = tempLink.SegmentGroupReference });
                                    }
                                }
                            }

                            // Updating related specification
                            if (!string.IsNullOrEmpty(entry.OldSegmentName) && !string.IsNullOrEmpty(entry.SegmentName) && entry.OldSegmentName != entry.SegmentName)
                            {
                                // Same rename handling as under a message parent.
                                SpecificationDefinition.Segments = SpecificationDefinition.Segments.Values.ToDictionary(p => p.Name, p => p);
                                SpecificationDefinition.UpdateSegmentReferenceName(entry.OldSegmentName, entry.SegmentName);
                            }
                        }
                    }
                    #endregion
                    #region SegTag
                    else if (_parent is SegmentTreeTag)
                    {
                        SegmentTreeTag tag = _parent as SegmentTreeTag;
                        if (tag != null && tag.SegmentDefinition != null)
                        {
                            // Update the sequence of the children
                            if (e.PropertyName == "Sequence")
                            {
                                // Field order lives in the segment definition's FieldReferences:
                                // the moved FieldLink is removed at its old position, inserted at
                                // the clamped new one, and the result is copied into a new list.
                                List<FieldLink> tempData = tag.SegmentDefinition.FieldReferences;

                                // Example with 5 fields: 0 becomes 1, 8 becomes 5 and 2 stays 2.
                                entry.Sequence = entry.Sequence <= 0 ? 1 : entry.Sequence > (tempData.Count + 1) ? tempData.Count : entry.Sequence;

                                tempData.RemoveAt(entry.OldSequence - 1);
                                tempData.Insert(entry.Sequence - 1, (FieldLink)entry.GetElementLink());

                                tag.SegmentDefinition.FieldReferences = new List<FieldLink>();
                                for (int i = 0; i < tempData.Count; i++)
                                {
                                    tag.SegmentDefinition.FieldReferences.Add(tempData[i]);
                                }
                            }

                            // Runs after every entry change, not only Sequence changes, and stores
                            // the segment definition under its Name so the specification holds the
                            // edited instance.
                            SpecificationDefinition.Segments[tag.SegmentDefinition.Name] = tag.SegmentDefinition;
                        }
                    }
                    #endregion
                    #region FldTag
                    else if (_parent is FieldTreeTag)
                    {
                        FieldTreeTag tag = _parent as FieldTreeTag;
                        if (tag != null && tag.FieldDefinition != null)
                        {
                            // Update the sequence of the children
                            if (e.PropertyName == "Sequence")
                            {
                                // Same reordering as the segment branch, applied to the field
                                // definition's own FieldReferences.
                                List<FieldLink> tempData = tag.FieldDefinition.FieldReferences;

                                entry.Sequence = entry.Sequence <= 0 ? 1 : entry.Sequence > (tempData.Count + 1) ? tempData.Count : entry.Sequence;

                                tempData.RemoveAt(entry.OldSequence - 1);
                                tempData.Insert(entry.Sequence - 1, (FieldLink)entry.GetElementLink());

                                tag.FieldDefinition.FieldReferences = new List<FieldLink>();
                                for (int i = 0; i < tempData.Count; i++)
                                {
                                    tag.FieldDefinition.FieldReferences.Add(tempData[i]);
                                }
                            }

                            // Stores the field definition under its DataType after every entry
                            // change, matching how GetField looks fields up by DataType.
                            SpecificationDefinition.Fields[tag.FieldDefinition.DataType] = tag.FieldDefinition;
                        }
                    }
                    #endregion

                    // Forwarded with the original sender and args only after the definitions are
                    // updated, so listeners see the new order.
                    OnData_Changed(sender, e);

                    entry.Data_Changed += ElementEntry_Data_Changed;
                }
            }
        }

        /// <summary>
        /// Any add, remove or reset hooks up every entry again; removing the handler before adding
        /// it leaves each entry with one subscription from this method, even though it runs on
        /// every list change.
        /// </summary>
        private void ElementEntryList_ListChanged(object sender, ListChangedEventArgs e)
        {
            if (_elementEntryList != null)
            {
                foreach (ElementEntryModel entry in _elementEntryList)
                {
                    // Subscribe to the entry changed event
                    entry.Data_Changed -= ElementEntry_Data_Changed;
                    entry.Data_Changed += ElementEntry_Data_Changed;
                }
            }

            // Data changed
            OnData_Changed("ElementEntries", null);
        }
        #endregion

        #region Properties
        /// <summary>
        /// Passed to each entry only at construction; changing it later does not reach existing
        /// entries.
        /// </summary>
        public bool IsReadOnly { get; set; }

        public LibraryDocument LibraryDocument { get; private set; }
        public SpecificationDefinition SpecificationDefinition { get; set; }

        /// <summary>
        /// The four Enabled flags depend only on the parent tag type: length, data type and table
        /// columns apply under segment and field parents, while the max column applies under
        /// message, segment group and segment parents.
        /// </summary>
        public bool LengthEnabled
        {
            get
            {
                return (_parent is SegmentTreeTag || _parent is FieldTreeTag);
            }
        }

        public bool DataTypeEnabled
        {
            get
            {
                return (_parent is SegmentTreeTag || _parent is FieldTreeTag);
            }
        }

        public bool MaxEnabled
        {
            get
            {
                return (_parent is MessageTreeTag || _parent is SegmentGroupTreeTag || _parent is SegmentTreeTag);
            }
        }

        public bool TableEnabled
        {
            get
            {
                return (_parent is SegmentTreeTag || _parent is FieldTreeTag);
            }
        }

        /// <summary>
        /// True only when the list holds exactly one entry and that entry is a segment.
        /// </summary>
        public bool SegmentIdEnabled
        {
            get
            {
                return (_elementEntryList != null && _elementEntryList.Count == 1 && _elementEntryList[0].IsSegment);
            }
        }

        /// <summary>
        /// The setter hooks up the new list's entries and its ListChanged event but raises no event
        /// itself; a null value is stored as it is.
        /// </summary>
        public BindingList<ElementEntryModel> ElementEntries
        {
            get
            {
                return _elementEntryList;
            }
            set
            {
                _elementEntryList = value;

                if (_elementEntryList != null)
                {
                    foreach (ElementEntryModel entry in _elementEntryList)
                    {
                        // Subscribe to the entry changed event
                        entry.Data_Changed -= ElementEntry_Data_Changed;
                        entry.Data_Changed += ElementEntry_Data_Changed;
                    }

                    // Subscribe to the list changed event
                    _elementEntryList.ListChanged -= ElementEntryList_ListChanged;
                    _elementEntryList.ListChanged += ElementEntryList_ListChanged;
                }
            }
        }

        /// <summary>
        /// False for a null or empty list.
        /// </summary>
        public bool ContainsElementEntry
        {
            get
            {
                return _elementEntryList != null && _elementEntryList.Count > 0;
            }
        }
        #endregion

        #region Methods
        /// <summary>
        /// Builds the choices for the sequence column: one pair per sibling, with the 1-based
        /// position as both text and value. A message with a SegmentReference and 3 other
        /// references gives "1" to "4". A null parent, an unknown parent type or missing
        /// definitions give an empty list.
        /// </summary>
        public List<KeyValuePair<string, string>> GetSequences()
        {
            List<KeyValuePair<string, string>> lstValues = new List<KeyValuePair<string, string>>();

            if (_parent != null)
            {
                int sequenceOffset = 0;

                if (_parent is MessageTreeTag)
                {
                    MessageTreeTag tag = _parent as MessageTreeTag;
                    if (tag != null && tag.MessageDefinition != null)
                    {
                        sequenceOffset = sequenceOffset + (tag.MessageDefinition.ContainsSegmentReference ? 1 : 0) + (tag.MessageDefinition.ContainsSegmentGroupOrSegmentReferences ? tag.MessageDefinition.SegmentGroupOrSegmentReferences.Count : 0);
                    }
                }
                else if (_parent is SegmentGroupTreeTag)
                {
                    SegmentGroupTreeTag tag = _parent as SegmentGroupTreeTag;
                    if (tag != null && tag.SegmentGroupLink != null && tag.SegmentGroupLink.ContainsSegmentGroupOrSegmentReferences)
                    {
                        sequenceOffset = tag.SegmentGroupLink.SegmentGroupOrSegmentReferences.Count;
                    }
                }
                else if (_parent is SegmentTreeTag)
                {
                    SegmentTreeTag tag = _parent as SegmentTreeTag;
                    if (tag != null && tag.SegmentDefinition != null && tag.SegmentDefinition.FieldReferences != null)
                    {
                        sequenceOffset = tag.SegmentDefinition.FieldReferences.Count;
                    }
                }
                else if (_parent is FieldTreeTag)
                {
                    FieldTreeTag tag = _parent as FieldTreeTag;
                    if (tag != null && tag.FieldDefinition != null && tag.FieldDefinition.FieldReferences != null)
                    {
                        sequenceOffset = tag.FieldDefinition.FieldReferences.Count;
                    }
                }

                for (int i = 0; i < sequenceOffset; i++)
                {
                    lstValues.Add(new KeyValuePair<string, string>((i + 1).ToString(), (i + 1).ToString()));
                }
            }

            return lstValues;
        }

        public List<KeyValuePair<string, string>> GetDataTypes(bool valueOnly)
        {
            if (SpecificationDefinition != null && SpecificationDefinition.Fields != null)
            {
                // Each field definition becomes a pair whose value is its DataType; the text is
                // the DataType alone, or "DataType - Name" when valueOnly is false, and the order
                // follows the dictionary's enumeration.
                return SpecificationDefinition.Fields.Values.Select(p => new KeyValuePair<string, string>((valueOnly ? p.DataType : p.DataType + " - " + p.Name), p.DataType)).ToList();
            }

            return new List<KeyValuePair<string, string>>();
        }

        public List<KeyValuePair<string, string>> GetTables(bool valueOnly)
        {
            List<KeyValuePair<string, string>> tables = new List<KeyValuePair<string, string>>();
            // The leading blank pair lets the editor offer no table at all.
            tables.Add(new KeyValuePair<string, string>(string.Empty, string.Empty));

            if (SpecificationDefinition != null && SpecificationDefinition.TableLibrary != null && SpecificationDefinition.Tables != null)
            {
                // Tables are sorted by dictionary key, and they appear only when both TableLibrary
                // and Tables are set.
                IEnumerable<TableMetadata> values = SpecificationDefinition.Tables.OrderBy(t => t.Key).Select(t => t.Value);

                tables.AddRange(values.Select(p => new KeyValuePair<string, string>((valueOnly ? p.Id : p.Id + " - " + p.Name), p.Id)));
            }

            return tables;
        }

        /// <summary>
        /// Returns the rules on the edited field's link, or null when the element is not a field
        /// tag or has no link.
        /// </summary>
        public List<HL7FieldValidationRule> GetValidationRules()
        {
            List<HL7FieldValidationRule> validationRules = null;
            var fieldTreeTag = _element as FieldTreeTag;
            if (fieldTreeTag?.FieldLink != null)
            {
                validationRules = fieldTreeTag.FieldLink.ValidationRules;
            }
            return validationRules;
        }

        public void SetValidationRules(List<HL7FieldValidationRule> validationRules)
        {
            // Lists that IsNullOrEmpty reports as empty are stored as null rather than as an empty
            // list.
            validationRules = validationRules.IsNullOrEmpty() ? null : validationRules;
            var fieldTreeTag = _element as FieldTreeTag;
            if (fieldTreeTag?.FieldLink != null)
            {
                fieldTreeTag.FieldLink.ValidationRules = validationRules;
                // Raised through the entry handler with the field tag as its entity, so only
                // EntryData_Changed fires; the parent write-back and Data_Changed are skipped
                // because the entity is not an ElementEntryModel.
                ElementEntry_Data_Changed(this, new DataChangedEventArgs(fieldTreeTag, "ValidationRules", null, validationRules));
            }
        }

        /// <summary>
        /// Both raisers check for subscribers first; with none, the change is not reported.
        /// </summary>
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

        private SegmentGroupTreeTag GetSegmentGroup(SegmentGroupLink segmentGroupLink)
        {
            return new SegmentGroupTreeTag(segmentGroupLink);
        }

        /// <summary>
        /// Looks the definition up by the link's Name; without a specification the tag gets a null
        /// segment definition.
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
        /// Fields are looked up by the link's DataType rather than by a name; without a
        /// specification the definition is null.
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
        #endregion

        /// <summary>
        /// Null when no specification is set.
        /// </summary>
        public TableLibrary TableLibrary
        {
            get { return SpecificationDefinition == null ? null : SpecificationDefinition.TableLibrary; }
        }

        /// <summary>
        /// Never returns null: a null value, including one passed to the constructor, is replaced
        /// by a new empty list on the next read.
        /// </summary>
        public List<CustomColumn> CustomColumns
        {
            get
            {
                if (this._customColumns == null)
                {
                    this._customColumns = new List<CustomColumn>();
                }
                return this._customColumns;
            }
            set { this._customColumns = value; }
        }

        /// <summary>
        /// Builds a new list on each read, holding only the visible columns ordered by Sequence.
        /// </summary>
        public List<CustomColumn> VisibleCustomColumns
        {
            get { return this.CustomColumns.Where(c => c.Visible).OrderBy(c => c.Sequence).ToList(); }
        }

        /// <summary>
        /// Offers the entries as custom column rows in list order, as a new list on each read, so
        /// adding to it does not change ElementEntries.
        /// </summary>
        public List<ICustomColumnEntryModel> CustomColumnsEntries
        {
            get
            {
                var visibleCustomColumns = new List<ICustomColumnEntryModel>();
                foreach (ElementEntryModel m in ElementEntries)
                {
                    visibleCustomColumns.Add(m);
                }
                return visibleCustomColumns;
            }
        }
    }
}
