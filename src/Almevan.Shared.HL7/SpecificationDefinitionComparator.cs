/*
 * Compares two specification definitions (a reference side and a compared side) and collects every
 * gap it finds in one SpecificationDifference. The seven-argument constructor runs the whole
 * comparison at once: messages, then segments, then data types, then tables. For each kind, items
 * in the reference are matched by key to the compared side, and then items found only on the
 * compared side are reported. Inside a message, segment or data type, the ordered child lists
 * (segment and group references, field links, table entries) are aligned by name and occurrence,
 * and this yields presence, attribute and position differences. The filter on
 * SpecificationDifference chooses which items and attributes take part. The Options flags switch
 * on case-insensitive matching, fuzzy matching, strict usage and field matching by position.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using Almevan.Shared.Comparison;
using Almevan.Shared.HL7.Comparison;
using Almevan.Shared.HL7.Specification;
using Almevan.Shared.Table;
using Almevan.Shared.Util;

namespace Almevan.Shared.HL7
{
    /// <summary>
    /// Each instance holds one pair of library documents and specifications. Results are read back
    /// from SpecificationDifference after construction or after calls to the public Compare
    /// methods.
    /// </summary>
    public class SpecificationDefinitionComparator
    {
        /// <summary>
        /// Members with no suffix or suffix 1 belong to the reference side; "other" members and
        /// suffix 2 belong to the compared side. Items present only in the reference produce
        /// PresenceInReference, and items present only in the compared side produce
        /// PresenceInCompared.
        /// </summary>
        private LibraryDocument _libraryDocument;
		private LibraryDocument _otherLibraryDocument;
        private SpecificationDefinition _specDefinition;
        private SpecificationDefinition _otherSpecDefinition;
        private SpecificationDifference _specificationDifference;

		/// <summary>
		/// Only stores the inputs and prepares an empty SpecificationDifference; it runs no
		/// comparison. Options stays unset unless assigned afterwards. The specifications and
		/// documents are copied onto the difference only when both specifications are non-null. A
		/// null filter is kept as null, and the public Compare methods then fall back to each
		/// type's default attribute list and build their own item filters.
		/// </summary>
		public SpecificationDefinitionComparator(LibraryDocument libraryDocument1, SpecificationDefinition specDefinition, LibraryDocument libraryDocument2, SpecificationDefinition otherSpecDefinition, GapAnalysisFilter gapAnalysisFilter)
		{
			this._libraryDocument = libraryDocument1;
			this._otherLibraryDocument = libraryDocument2;
			this._specDefinition = specDefinition;
			this._otherSpecDefinition = otherSpecDefinition;
			// The assignment goes through the property setter, so the lazily created default
			// difference and its default filter are never used by this constructor.
			this.SpecificationDifference = new SpecificationDifference();
			this.SpecificationDifference.GapAnalysisFilter = gapAnalysisFilter;
			if (this._specDefinition != null && this._otherSpecDefinition != null)
			{
				this.SpecificationDifference.LibraryDocument1 = libraryDocument1;
				this.SpecificationDifference.LibraryDocument2 = libraryDocument2;
				this.SpecificationDifference.Specification1 = this._specDefinition;
				this.SpecificationDifference.Specification2 = this._otherSpecDefinition;
			}
		}

        /// <summary>
        /// Runs the full comparison inside the constructor. CompareMessages and the other batch
        /// loops call the filter without a null check, so when both specifications are present the
        /// filter must not be null.
        /// </summary>
        public SpecificationDefinitionComparator(LibraryDocument libraryDocument1, SpecificationDefinition specDefinition, LibraryDocument libraryDocument2, SpecificationDefinition otherSpecDefinition, GapAnalysisFilter gapAnalysisFilter, ComparisonSendingSystemType sendingSystemType, GapAnalysisOptions options)
        {
            this._libraryDocument = libraryDocument1;
			this._otherLibraryDocument = libraryDocument2;
            this._specDefinition = specDefinition;
            this._otherSpecDefinition = otherSpecDefinition;
			// Options must be assigned before the comparison starts, because every comparison step
			// reads its flags (case, fuzzy, strict usage, by position).
			this.Options = options;
            this.CompareSpecifications(gapAnalysisFilter, sendingSystemType);
        }

        public SpecificationDefinition SpecificationDefinition
        {
            get { return _specDefinition;  }
        }

		public SpecificationDefinition OtherSpecificationDefinition
        {
            get { return _otherSpecDefinition; }
        }

        /// <summary>
        /// Creates the difference on first read when none has been assigned, giving it a fresh
        /// default filter. After that first read, the null-filter fallbacks in the Compare methods
        /// apply only if a null filter is assigned explicitly, for example through the
        /// five-argument constructor.
        /// </summary>
        public SpecificationDifference SpecificationDifference
        {
            get
            {
                if (this._specificationDifference == null)
                {
                    this._specificationDifference = new SpecificationDifference();
                    this._specificationDifference.GapAnalysisFilter = new GapAnalysisFilter();
                }
                return this._specificationDifference;
            }
            set { this._specificationDifference = value; }
        }

        public GapAnalysisOptions Options { get; set; }

        /// <summary>
        /// Quick structural equality test that checks names only and never attributes. Each message
        /// becomes a list: its top-level segment reference name (if any), then the name of every
        /// segment or group reference in order. The two lists must match element by element. Groups
        /// are then compared pairwise in order by the private overload, which recurses through
        /// nested groups. For example, [MSH, PID, G1] against [MSH, PID, G1] returns true only if
        /// both G1 groups also hold the same names. Any exception gives false.
        /// </summary>
        public static bool RapidCompare(MessageDefinition messageDefinition, MessageDefinition otherMessageDefinition)
        {
            try
            {
                List<string> sourceList = new List<string>();
                List<string> targetList = new List<string>();
                IEnumerable<SegmentGroupLink> sourceSegmentGroupList = null;
                IEnumerable<SegmentGroupLink> targetSegmentGroupList = null;

                if (messageDefinition.ContainsSegmentReference)
                {
                    sourceList.Add(messageDefinition.SegmentReference.Name);
                }

                if (otherMessageDefinition.ContainsSegmentReference)
                {
                    targetList.Add(otherMessageDefinition.SegmentReference.Name);
                }

                if (messageDefinition.ContainsSegmentGroupOrSegmentReferences)
                {
                    // An entry that is neither a segment nor a group adds an empty string, so
                    // positions in the two name lists stay aligned.
                    sourceList.AddRange(messageDefinition.SegmentGroupOrSegmentReferences.Select(p => p.IsSegmentReference ? p.SegmentReference.Name : p.IsSegmentGroupReference ? p.SegmentGroupReference.Name : string.Empty));
                    sourceSegmentGroupList = messageDefinition.SegmentGroupOrSegmentReferences.Where(p => p.IsSegmentGroupReference).Select(p => p.SegmentGroupReference);
                }

                if (otherMessageDefinition.ContainsSegmentGroupOrSegmentReferences)
                {
                    targetList.AddRange(otherMessageDefinition.SegmentGroupOrSegmentReferences.Select(p => p.IsSegmentReference ? p.SegmentReference.Name : p.IsSegmentGroupReference ? p.SegmentGroupReference.Name : string.Empty));
                    targetSegmentGroupList = otherMessageDefinition.SegmentGroupOrSegmentReferences.Where(p => p.IsSegmentGroupReference).Select(p => p.SegmentGroupReference);
                }

                // SequenceEqual uses default string equality, so names differing only in case
                // count as different here.
                if (!sourceList.SequenceEqual(targetList))
                {
                    return false;
                }

                // When the reference side has no group references, equal name lists are enough to
                // return true. The recursive group step happens only when the reference side has a
                // group list.
                if (sourceSegmentGroupList != null)
                {
                    if (sourceSegmentGroupList.Count() != targetSegmentGroupList.Count())
                    {
                        return false;
                    }

                    // Count() and ElementAt re-run the LINQ queries on each pass. The count check
                    // just before guarantees that ElementAt stays in range on both sides.
                    for (int c = 0; c < sourceSegmentGroupList.Count(); c++)
                    {
                        if (!RapidCompare(sourceSegmentGroupList.ElementAt(c), targetSegmentGroupList.ElementAt(c)))
                        {
                            return false;
                        }
                    }
                }

                return true;
            }
            catch
            {
                // Failures are swallowed on purpose, so the caller gets a plain "not equal" answer
                // instead of an exception.
                return false;
            }
        }

        /// <summary>
        /// Compares two message definitions when at least one of them is present; it returns null
        /// when both are null. Presence differences cover a one-sided message, and
        /// MessageDefinition.Compare covers the attributes. The child references of both sides are
        /// then aligned through CompareSegmentGroupOrSegments. considerSimilar is passed down
        /// unchanged to the child alignment. The result is returned even when it holds no
        /// differences; the batch loop decides whether to keep it.
        /// </summary>
        public MessageDifference CompareMessage(MessageDefinition message, MessageDefinition otherMessage, bool considerSimilar)
        {
            if (message != null || otherMessage != null)
            {
                // The filter's MessageAttributes set is used as is, without a copy. It is only
                // passed to Compare and membership-tested here, never modified.
                HashSet<DifferenceAttributeType> attributeList = this.SpecificationDifference.GapAnalysisFilter != null ? this.SpecificationDifference.GapAnalysisFilter.MessageAttributes : MessageDefinition.GetDifferenceAttributeList();
                MessageDifference messageDifference = new MessageDifference(message != null ? message.MsgType : otherMessage.MsgType, message != null ? message.EventType : otherMessage.EventType);
                messageDifference.MessageDefinition1 = message;
                messageDifference.MessageDefinition2 = otherMessage;

                // The reference list is created even when message is null, so the child walk then
                // sees an empty reference list.
                List<SegmentGroupOrSegmentLink> sourceSegmentOrSegmentGroupReferences = new List<SegmentGroupOrSegmentLink>();
                // Stays null when the compared message is absent. CompareSegmentGroupOrSegments
                // then has nothing to match against, and every reference child becomes a one-sided
                // entry.
                List<SegmentGroupOrSegmentLink> otherSegmentOrSegmentGroupReferences = null;

                if (message != null && message.ContainsSegmentReference)
                {
                    sourceSegmentOrSegmentGroupReferences.Add(new SegmentGroupOrSegmentLink() { SegmentReference = message.SegmentReference });
                }

                if (message != null && message.ContainsSegmentGroupOrSegmentReferences)
                {
                    sourceSegmentOrSegmentGroupReferences.AddRange(message.SegmentGroupOrSegmentReferences);
                }

                // The message exists only in the reference. A difference is recorded only when the
                // attribute set allows PresenceInReference, and it carries the reference
                // MsgStructID.
                if (otherMessage == null)
                {
                    if (attributeList.Contains(DifferenceAttributeType.PresenceInReference))
                    {
                        messageDifference.Differences = new List<Difference>();
                        messageDifference.Differences.Add(new Difference(DifferenceAttributeType.PresenceInReference, message.MsgStructID, null));
                    }
                }
                else if (message == null)
                {
                    if (attributeList.Contains(DifferenceAttributeType.PresenceInCompared))
                    {
                        messageDifference.Differences = new List<Difference>();
                        messageDifference.Differences.Add(new Difference(DifferenceAttributeType.PresenceInCompared, null, otherMessage.MsgStructID));
                    }

                    otherSegmentOrSegmentGroupReferences = new List<SegmentGroupOrSegmentLink>();
                    if (otherMessage.ContainsSegmentReference)
                    {
                        otherSegmentOrSegmentGroupReferences.Add(new SegmentGroupOrSegmentLink() { SegmentReference = otherMessage.SegmentReference });
                    }

                    if (otherMessage.ContainsSegmentGroupOrSegmentReferences)
                    {
                        otherSegmentOrSegmentGroupReferences.AddRange(otherMessage.SegmentGroupOrSegmentReferences);
                    }
                }
                else
                {
                    // Both messages exist, so attribute differences come from
                    // MessageDefinition.Compare with the case and fuzzy flags. An empty or null
                    // result leaves Differences unset.
                    List<Difference> differences = message.Compare(otherMessage, attributeList, GapAnalysisOptionsUtil.IsFlagEnabled(this.Options, GapAnalysisOptions.CompareIgnoreCase), GapAnalysisOptionsUtil.IsFlagEnabled(this.Options, GapAnalysisOptions.UseFuzzyMatching));
                    if (differences != null && differences.Count > 0)
                    {
                        messageDifference.Differences = differences;
                    }

                    otherSegmentOrSegmentGroupReferences = new List<SegmentGroupOrSegmentLink>();
                    if (otherMessage.ContainsSegmentReference)
                    {
                        otherSegmentOrSegmentGroupReferences.Add(new SegmentGroupOrSegmentLink() { SegmentReference = otherMessage.SegmentReference });
                    }

                    if (otherMessage.ContainsSegmentGroupOrSegmentReferences)
                    {
                        otherSegmentOrSegmentGroupReferences.AddRange(otherMessage.SegmentGroupOrSegmentReferences);
                    }
                }

                MessageFilter messageFilter = null;
                // With a filter, the message filter is looked up by the reference MsgStructID.
                // When the reference message is missing it stays null, and segment-level entries
                // are then not reported, though group entries still are.
                if (this.SpecificationDifference.GapAnalysisFilter != null)
                {
                    messageFilter = message != null ? this.SpecificationDifference.GapAnalysisFilter.GetMessageFilter(message.MsgStructID) : null;
                }
                else
                {
                    // Without a filter, a message filter is built that admits every segment link
                    // found in either message. Each name is added once, and the description is the
                    // segment's long name from the matching specification, or empty when that
                    // specification does not define the segment.
                    if (message != null)
                    {
                        messageFilter = new MessageFilter()
                        {
                            Name = message.MsgStructID,
                            Description = message.EventDesc,
                            SegmentLinkFilters = new List<SegmentLinkFilter>()
                        };

                        foreach (SegmentLink segmentLink in message.GetAllSegmentLink())
                        {
                            if (!messageFilter.ContainsSegmentLinkFilter(segmentLink.Name))
                            {
                                SegmentDefinition segmentDefinition = this.SpecificationDefinition.GetSegment(segmentLink.Name);
                                messageFilter.SegmentLinkFilters.Add(new SegmentLinkFilter()
                                {
                                    Name = segmentLink.Name,
                                    Description = segmentDefinition != null ? segmentDefinition.LongName : string.Empty
                                });
                            }
                        }
                    }

                    if (otherMessage != null)
                    {
                        // When the reference message is absent, the built filter takes its name
                        // and description from the compared message instead.
                        if (messageFilter == null)
                        {
                            messageFilter = new MessageFilter()
                            {
                                Name = otherMessage.MsgStructID,
                                Description = otherMessage.EventDesc,
                                SegmentLinkFilters = new List<SegmentLinkFilter>()
                            };
                        }

                        foreach (SegmentLink segmentLink in otherMessage.GetAllSegmentLink())
                        {
                            if (!messageFilter.ContainsSegmentLinkFilter(segmentLink.Name))
                            {
                                SegmentDefinition segmentDefinition = this.OtherSpecificationDefinition.GetSegment(segmentLink.Name);
                                messageFilter.SegmentLinkFilters.Add(new SegmentLinkFilter()
                                {
                                    Name = segmentLink.Name,
                                    Description = segmentDefinition != null ? segmentDefinition.LongName : string.Empty
                                });
                            }
                        }
                    }
                }

                // The child list is assigned only when non-empty, so a message with no child gaps
                // keeps SegmentGroupOrSegmentDifferences unset, which the batch loops test for.
                List<SegmentGroupOrSegmentDifference> segmentGroupOrSegmentDifferences = this.CompareSegmentGroupOrSegments(sourceSegmentOrSegmentGroupReferences, otherSegmentOrSegmentGroupReferences, messageFilter, considerSimilar);
                if (segmentGroupOrSegmentDifferences != null && segmentGroupOrSegmentDifferences.Count > 0)
                {
                    messageDifference.SegmentGroupOrSegmentDifferences = segmentGroupOrSegmentDifferences;
                }

                return messageDifference;
            }

            return null;
        }

        /// <summary>
        /// Same three-case pattern as CompareMessage, keyed by segment name, with
        /// SegmentDefinition.Compare for the attributes. The segment's field references are then
        /// aligned by CompareFields, using a segment filter. Returns null only when both segments
        /// are null.
        /// </summary>
        public SegmentDifference CompareSegment(SegmentDefinition segment, SegmentDefinition otherSegment, bool considerSimilar)
        {
            if (segment != null || otherSegment != null)
            {
                HashSet<DifferenceAttributeType> attributeList = this.SpecificationDifference.GapAnalysisFilter != null ? this.SpecificationDifference.GapAnalysisFilter.SegmentAttributes : SegmentDefinition.GetDifferenceAttributeList();
                SegmentDifference segmentDifference = new SegmentDifference(segment != null ? segment.Name : otherSegment.Name);
                segmentDifference.SegmentDefinition1 = segment;
                segmentDifference.SegmentDefinition2 = otherSegment;

                if (otherSegment == null)
                {
                    if (attributeList.Contains(DifferenceAttributeType.PresenceInReference))
                    {
                        segmentDifference.Differences = new List<Difference>();
                        segmentDifference.Differences.Add(new Difference(DifferenceAttributeType.PresenceInReference, segment.Name, null));
                    }
                }
                else if (segment == null)
                {
                    if (attributeList.Contains(DifferenceAttributeType.PresenceInCompared))
                    {
                        segmentDifference.Differences = new List<Difference>();
                        segmentDifference.Differences.Add(new Difference(DifferenceAttributeType.PresenceInCompared, null, otherSegment.Name));
                    }
                }
                else
                {
                    List<Difference> differences = segment.Compare(otherSegment, attributeList, GapAnalysisOptionsUtil.IsFlagEnabled(this.Options, GapAnalysisOptions.CompareIgnoreCase), GapAnalysisOptionsUtil.IsFlagEnabled(this.Options, GapAnalysisOptions.UseFuzzyMatching));
                    if (differences != null && differences.Count > 0)
                    {
                        segmentDifference.Differences = differences;
                    }
                }

                SegmentFilter segmentFilter = null;
                if (this.SpecificationDifference.GapAnalysisFilter != null)
                {
                    // With a filter, the segment filter is found by the reference segment name.
                    // For a segment present only on the compared side it stays null. CompareFields
                    // then admits no positions, so only the presence difference remains.
                    segmentFilter = segment != null ? this.SpecificationDifference.GapAnalysisFilter.GetSegmentFilter(segment.Name) : null;
                }
                else
                {
                    if (segment != null)
                    {
                        // Without a filter, the built filter admits field positions by zero-based
                        // index. A position present on either side is admitted once, and its
                        // description comes from whichever segment added it first (the reference).
                        segmentFilter = new SegmentFilter()
                        {
                            Name = segment.Name,
                            Description = segment.LongName,
                            FieldLinkFilters = new List<FieldLinkFilter>()
                        };

                        if (segment.FieldReferences != null)
                        {
                            for (int c = 0; c < segment.FieldReferences.Count; c++)
                            {
                                if (!segmentFilter.ContainsFieldLinkFilter(c))
                                {
                                    segmentFilter.FieldLinkFilters.Add(new FieldLinkFilter()
                                    {
                                        Position = c,
                                        Description = segment.FieldReferences[c].Name
                                    });
                                }
                            }
                        }
                    }

                    if (otherSegment != null)
                    {
                        // The segment filter is named after the compared segment only when the
                        // reference segment is missing.
                        if (segmentFilter == null)
                        {
                            segmentFilter = new SegmentFilter()
                            {
                                Name = otherSegment.Name,
                                Description = otherSegment.LongName,
                                FieldLinkFilters = new List<FieldLinkFilter>()
                            };
                        }

                        if (otherSegment.FieldReferences != null)
                        {
                            for (int c = 0; c < otherSegment.FieldReferences.Count; c++)
                            {
                                if (!segmentFilter.ContainsFieldLinkFilter(c))
                                {
                                    segmentFilter.FieldLinkFilters.Add(new FieldLinkFilter()
                                    {
                                        Position = c,
                                        Description = otherSegment.FieldReferences[c].Name
                                    });
                                }
                            }
                        }
                    }
                }

                // The segment filter is passed in the segment-filter slot, with the data-type slot
                // null. CompareFields checks both slots, so either one can admit positions.
                List<FieldLinkDifference> fieldLinkDifferences = this.CompareFields(segment != null ? segment.FieldReferences : null, otherSegment != null ? otherSegment.FieldReferences : null, null, segmentFilter, considerSimilar);
                if (fieldLinkDifferences != null && fieldLinkDifferences.Count > 0)
                {
                    segmentDifference.FieldLinkDifferences = fieldLinkDifferences;
                }

                return segmentDifference;
            }

            return null;
        }

        /// <summary>
        /// Compares two field definitions treated as data types, keyed by their DataType value,
        /// with the same three cases as CompareSegment. The components in FieldReferences are then
        /// aligned by CompareFields, using a data-type filter. Returns null when both are null.
        /// </summary>
        public DataTypeDifference CompareDataType(FieldDefinition field, FieldDefinition otherField, bool considerSimilar)
        {
            if (field != null || otherField != null)
            {
                HashSet<DifferenceAttributeType> attributeList = this.SpecificationDifference.GapAnalysisFilter != null ? this.SpecificationDifference.GapAnalysisFilter.DataTypeAttributes : FieldDefinition.GetDifferenceAttributeList();
                // The difference is named by DataType, while the presence differences below carry
                // the field's Name.
                DataTypeDifference dataTypeDifference = new DataTypeDifference(field != null ? field.DataType : otherField.DataType);
                dataTypeDifference.FieldDefinition1 = field;
                dataTypeDifference.FieldDefinition2 = otherField;

                if (otherField == null)
                {
                    if (attributeList.Contains(DifferenceAttributeType.PresenceInReference))
                    {
                        dataTypeDifference.Differences = new List<Difference>();
                        dataTypeDifference.Differences.Add(new Difference(DifferenceAttributeType.PresenceInReference, field.Name, null));
                    }
                }
                else if (field == null)
                {
                    if (attributeList.Contains(DifferenceAttributeType.PresenceInCompared))
                    {
                        dataTypeDifference.Differences = new List<Difference>();
                        dataTypeDifference.Differences.Add(new Difference(DifferenceAttributeType.PresenceInCompared, null, otherField.Name));
                    }
                }
                else
                {
                    List<Difference> differences = field.Compare(otherField, attributeList, GapAnalysisOptionsUtil.IsFlagEnabled(this.Options, GapAnalysisOptions.CompareIgnoreCase), GapAnalysisOptionsUtil.IsFlagEnabled(this.Options, GapAnalysisOptions.UseFuzzyMatching));
                    if (differences != null && differences.Count > 0)
                    {
                        dataTypeDifference.Differences = differences;
                    }
                }

                DataTypeFilter dataTypeFilter = null;
                if (this.SpecificationDifference.GapAnalysisFilter != null)
                {
                    dataTypeFilter = field != null ? this.SpecificationDifference.GapAnalysisFilter.GetDataTypeFilter(field.DataType) : null;
                }
                else
                {
                    // Without a filter, a data-type filter is built whose Name is the data type
                    // and whose Description is the field name. It admits component positions from
                    // either side by zero-based index, the same way as the segment version.
                    if (field != null)
                    {
                        dataTypeFilter = new DataTypeFilter()
                        {
                            Name = field.DataType,
                            Description = field.Name,
                            FieldLinkFilters = new List<FieldLinkFilter>()
                        };

                        if (field.FieldReferences != null)
                        {
                            for (int c = 0; c < field.FieldReferences.Count; c++)
                            {
                                if (!dataTypeFilter.ContainsFieldLinkFilter(c))
                                {
                                    dataTypeFilter.FieldLinkFilters.Add(new FieldLinkFilter()
                                    {
                                        Position = c,
                                        Description = field.FieldReferences[c].Name
                                    });
                                }
                            }
                        }
                    }

                    if (otherField != null)
                    {
                        if (dataTypeFilter == null)
                        {
                            dataTypeFilter = new DataTypeFilter()
                            {
                                Name = otherField.DataType,
                                Description = otherField.Name,
                                FieldLinkFilters = new List<FieldLinkFilter>()
                            };
                        }

                        if (otherField.FieldReferences != null)
                        {
                            for (int c = 0; c < otherField.FieldReferences.Count; c++)
                            {
                                if (!dataTypeFilter.ContainsFieldLinkFilter(c))
                                {
                                    dataTypeFilter.FieldLinkFilters.Add(new FieldLinkFilter()
                                    {
                                        Position = c,
                                        Description = otherField.FieldReferences[c].Name
                                    });
                                }
                            }
                        }
                    }
                }

                // The data-type filter goes in the first filter slot and the segment slot is null.
                // CompareFields prefers the data-type filter's positions when it counts added
                // fields.
                List<FieldLinkDifference> fieldLinkDifferences = this.CompareFields(field != null ? field.FieldReferences : null, otherField != null ? otherField.FieldReferences : null, dataTypeFilter, null, considerSimilar);
                if (fieldLinkDifferences != null && fieldLinkDifferences.Count > 0)
                {
                    dataTypeDifference.FieldLinkDifferences = fieldLinkDifferences;
                }

                return dataTypeDifference;
            }

            return null;
        }

		/// <summary>
		/// Compares two tables identified by Id: presence for a one-sided table, and Table.Compare
		/// for the attributes when both exist. Entries are compared too when no filter is set or
		/// when the filter's TableAttributes include Entries. Returns null when both tables are
		/// null.
		/// </summary>
		public TableDifference CompareTable(Table.Table table, Table.Table otherTable)
		{
            if (table != null || otherTable != null)
			{
				HashSet<DifferenceAttributeType> attributeList = this.SpecificationDifference.GapAnalysisFilter != null ? this.SpecificationDifference.GapAnalysisFilter.TableAttributes : Table.Table.GetDifferenceAttributeList();
                TableDifference tableDifference = new TableDifference(table != null ? table.Id : otherTable.Id);
                tableDifference.Table1 = table;
                tableDifference.Table2 = otherTable;

				if (otherTable == null)
				{
					if (attributeList.Contains(DifferenceAttributeType.PresenceInReference))
					{
						tableDifference.Differences = new List<Difference>();
						tableDifference.Differences.Add(new Difference(DifferenceAttributeType.PresenceInReference, table.Id, null));
					}
				}
				else if (table == null)
				{
					if (attributeList.Contains(DifferenceAttributeType.PresenceInCompared))
					{
						tableDifference.Differences = new List<Difference>();
						tableDifference.Differences.Add(new Difference(DifferenceAttributeType.PresenceInCompared, null, otherTable.Id));
					}
				}
				else
				{
                    List<Difference> differences = table.Compare(otherTable, attributeList, GapAnalysisOptionsUtil.IsFlagEnabled(this.Options, GapAnalysisOptions.CompareIgnoreCase), GapAnalysisOptionsUtil.IsFlagEnabled(this.Options, GapAnalysisOptions.UseFuzzyMatching));
					if (differences != null && differences.Count > 0)
					{
                        tableDifference.Differences = differences;
					}
				}

                if (this.SpecificationDifference.GapAnalysisFilter == null || this.SpecificationDifference.GapAnalysisFilter.TableAttributes.Contains(DifferenceAttributeType.Entries))
                {
                    // Entries are sorted by value, with null treated as empty, into new lists. The
                    // sort places equal values next to each other, which the stop-early scan in
                    // CompareTableEntries relies on. Because these are copies, removing matched
                    // entries during the comparison leaves the tables' own Entries untouched.
                    List<TableEntry> tableEntries = table != null && table.Entries != null ? table.Entries.OrderBy(p => p.Value != null ? p.Value : string.Empty).ToList() : null;
                    List<TableEntry> otherTableEntries = otherTable != null && otherTable.Entries != null ? otherTable.Entries.OrderBy(p => p.Value != null ? p.Value : string.Empty).ToList() : null;
                    HashSet<DifferenceAttributeType> tableEntryAttributeList = this.SpecificationDifference.GapAnalysisFilter != null ? this.SpecificationDifference.GapAnalysisFilter.TableEntryAttributes : TableEntry.GetDifferenceAttributeList();

                    // Uses the overload that drops the first-differing-entry outputs, because
                    // table differences do not store them.
                    List<TableEntryDifference> tableEntryDifferences = this.CompareTableEntries(table, otherTable, tableEntries, otherTableEntries, tableEntryAttributeList);
                    if (tableEntryDifferences != null && tableEntryDifferences.Count > 0)
                    {
                        tableDifference.EntryDifferences = tableEntryDifferences;
                    }
                }

                return tableDifference;
			}

			return null;
        }

        /// <summary>
        /// Group version of RapidCompare. A group has no single top-level segment reference, so
        /// only its reference list builds the name sequence. Nested groups recurse pairwise by
        /// order, and any exception yields false.
        /// </summary>
        private static bool RapidCompare(SegmentGroupLink gr, SegmentGroupLink otherGroup)
        {
            try
            {
                List<string> sourceList = new List<string>();
                List<string> targetList = new List<string>();
                IEnumerable<SegmentGroupLink> sourceSegmentGroupList = null;
                IEnumerable<SegmentGroupLink> targetSegmentGroupList = null;

                if (gr.ContainsSegmentGroupOrSegmentReferences)
                {
                    sourceList.AddRange(gr.SegmentGroupOrSegmentReferences.Select(p => p.IsSegmentReference ? p.SegmentReference.Name : p.IsSegmentGroupReference ? p.SegmentGroupReference.Name : string.Empty));
                    sourceSegmentGroupList = gr.SegmentGroupOrSegmentReferences.Where(p => p.IsSegmentGroupReference).Select(p => p.SegmentGroupReference);
                }

                if (otherGroup.ContainsSegmentGroupOrSegmentReferences)
                {
                    targetList.AddRange(otherGroup.SegmentGroupOrSegmentReferences.Select(p => p.IsSegmentReference ? p.SegmentReference.Name : p.IsSegmentGroupReference ? p.SegmentGroupReference.Name : string.Empty));
                    targetSegmentGroupList = otherGroup.SegmentGroupOrSegmentReferences.Where(p => p.IsSegmentGroupReference).Select(p => p.SegmentGroupReference);
                }

                if (!sourceList.SequenceEqual(targetList))
                {
                    return false;
                }

                if (sourceSegmentGroupList != null)
                {
                    if (sourceSegmentGroupList.Count() != targetSegmentGroupList.Count())
                    {
                        return false;
                    }

                    for (int c = 0; c < sourceSegmentGroupList.Count(); c++)
                    {
                        if (!RapidCompare(sourceSegmentGroupList.ElementAt(c), targetSegmentGroupList.ElementAt(c)))
                        {
                            return false;
                        }
                    }
                }

                return true;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// Starts from a fresh SpecificationDifference, so any earlier result is replaced. It
        /// records the filter and the sending-system type, which CompareFields reads to decide on
        /// length checks. When either specification is null, only those settings are stored and
        /// nothing is compared.
        /// </summary>
        private void CompareSpecifications(GapAnalysisFilter gapAnalysisFilter, ComparisonSendingSystemType sendingSystemType)
        {
            this.SpecificationDifference = new SpecificationDifference();
            this.SpecificationDifference.GapAnalysisFilter = gapAnalysisFilter;
			this.SpecificationDifference.SendingSystemType = sendingSystemType;

            if (this._specDefinition != null && this._otherSpecDefinition != null)
            {
				this.SpecificationDifference.LibraryDocument1 = this._libraryDocument;
				this.SpecificationDifference.LibraryDocument2 = this._otherLibraryDocument;
                this.SpecificationDifference.Specification1 = this._specDefinition;
                this.SpecificationDifference.Specification2 = this._otherSpecDefinition;

                // The four passes are independent of one another. Each one reads the shared filter
                // and Options and appends to its own list on SpecificationDifference.
                this.CompareMessages();
                this.CompareSegments();
                this.CompareDataTypes();
                this.CompareTables();
            }
        }

        /// <summary>
        /// Two passes over the message dictionaries. The first pass compares each filtered
        /// reference message with the compared message under the same key. A missing compared
        /// message turns into a PresenceInReference entry. The second pass reports filtered
        /// compared messages whose key was not handled in the first pass. considerSimilar is always
        /// false here. A result is kept only when it has its own differences or child differences.
        /// </summary>
        private void CompareMessages()
        {
            List<string> treatedKeys = new List<string>();

            if (this._specDefinition.Messages != null)
            {
                foreach (KeyValuePair<string, MessageDefinition> keyPair in this._specDefinition.Messages)
                {
                    // Only keys admitted by the filter are recorded as handled. The second pass
                    // re-checks the same filter, so a key rejected here is rejected there as well.
                    if (this.SpecificationDifference.GapAnalysisFilter.ContainsMessageFilter(keyPair.Key))
                    {
                        treatedKeys.Add(keyPair.Key);
                        MessageDifference messageDifference = this.CompareMessage(keyPair.Value, this._otherSpecDefinition.GetMessage(keyPair.Key), false);
                        if (messageDifference != null)
                        {
                            if ((messageDifference.Differences != null && messageDifference.Differences.Count > 0) || (messageDifference.SegmentGroupOrSegmentDifferences != null && messageDifference.SegmentGroupOrSegmentDifferences.Count > 0))
                            {
                                this.SpecificationDifference.MessageDifferences.Add(messageDifference);
                            }
                        }
                    }
                }
            }

            if (this._otherSpecDefinition.Messages != null)
            {
                foreach (KeyValuePair<string, MessageDefinition> keyPair in this._otherSpecDefinition.Messages)
                {
                    // treatedKeys is a List, so each Contains check is a linear scan over the keys
                    // handled so far.
                    if (!treatedKeys.Contains(keyPair.Key) && this.SpecificationDifference.GapAnalysisFilter.ContainsMessageFilter(keyPair.Key))
                    {
                        MessageDifference messageDifference = this.CompareMessage(null, keyPair.Value, false);
                        if (messageDifference != null)
                        {
                            if ((messageDifference.Differences != null && messageDifference.Differences.Count > 0) || (messageDifference.SegmentGroupOrSegmentDifferences != null && messageDifference.SegmentGroupOrSegmentDifferences.Count > 0))
                            {
                                this.SpecificationDifference.MessageDifferences.Add(messageDifference);
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Same two-pass scheme as CompareMessages, applied to the segment dictionaries. A segment
        /// is kept when it has its own differences or field-link differences.
        /// </summary>
        private void CompareSegments()
        {
            List<string> treatedKeys = new List<string>();

            if (this._specDefinition.Segments != null)
            {
                foreach (KeyValuePair<string, SegmentDefinition> keyPair in this._specDefinition.Segments)
                {
                    if (this.SpecificationDifference.GapAnalysisFilter.ContainsSegmentFilter(keyPair.Key))
                    {
                        treatedKeys.Add(keyPair.Key);
                        SegmentDifference segmentDifference = this.CompareSegment(keyPair.Value, this._otherSpecDefinition.GetSegment(keyPair.Key), false);
                        if (segmentDifference != null)
                        {
                            if ((segmentDifference.Differences != null && segmentDifference.Differences.Count > 0) || (segmentDifference.FieldLinkDifferences != null && segmentDifference.FieldLinkDifferences.Count > 0))
                            {
                                this.SpecificationDifference.SegmentDifferences.Add(segmentDifference);
                            }
                        }
                    }
                }
            }

            if (this._otherSpecDefinition.Segments != null)
            {
                foreach (KeyValuePair<string, SegmentDefinition> keyPair in this._otherSpecDefinition.Segments)
                {
                    if (!treatedKeys.Contains(keyPair.Key) && this.SpecificationDifference.GapAnalysisFilter.ContainsSegmentFilter(keyPair.Key))
                    {
                        SegmentDifference segmentDifference = this.CompareSegment(null, keyPair.Value, false);
                        if (segmentDifference != null)
                        {
                            if ((segmentDifference.Differences != null && segmentDifference.Differences.Count > 0) || (segmentDifference.FieldLinkDifferences != null && segmentDifference.FieldLinkDifferences.Count > 0))
                            {
                                this.SpecificationDifference.SegmentDifferences.Add(segmentDifference);
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Same two-pass scheme for the field (data type) dictionaries, keyed by data type and
        /// filtered with ContainsDataTypeFilter.
        /// </summary>
        private void CompareDataTypes()
        {
            List<string> treatedKeys = new List<string>();

            if (this._specDefinition.Fields != null)
            {
                foreach (KeyValuePair<string, FieldDefinition> keyPair in this._specDefinition.Fields)
                {
                    if (this.SpecificationDifference.GapAnalysisFilter.ContainsDataTypeFilter(keyPair.Key))
                    {
                        treatedKeys.Add(keyPair.Key);
                        DataTypeDifference dataTypeDifference = this.CompareDataType(keyPair.Value, this._otherSpecDefinition.GetField(keyPair.Key), false);
                        if (dataTypeDifference != null)
                        {
                            if ((dataTypeDifference.Differences != null && dataTypeDifference.Differences.Count > 0) || (dataTypeDifference.FieldLinkDifferences != null && dataTypeDifference.FieldLinkDifferences.Count > 0))
                            {
                                this.SpecificationDifference.DataTypeDifferences.Add(dataTypeDifference);
                            }
                        }
                    }
                }
            }

            if (this._otherSpecDefinition.Fields != null)
            {
                foreach (KeyValuePair<string, FieldDefinition> keyPair in this._otherSpecDefinition.Fields)
                {
                    if (!treatedKeys.Contains(keyPair.Key) && this.SpecificationDifference.GapAnalysisFilter.ContainsDataTypeFilter(keyPair.Key))
                    {
                        DataTypeDifference dataTypeDifference = this.CompareDataType(null, keyPair.Value, false);
                        if (dataTypeDifference != null)
                        {
                            if ((dataTypeDifference.Differences != null && dataTypeDifference.Differences.Count > 0) || (dataTypeDifference.FieldLinkDifferences != null && dataTypeDifference.FieldLinkDifferences.Count > 0))
                            {
                                this.SpecificationDifference.DataTypeDifferences.Add(dataTypeDifference);
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Compares tables in two passes, like the other kinds, and in the same loops gathers the
        /// tables used for per-field entry comparison. That gathering happens only when the
        /// filter's FieldLinkAttributes include Entries. It depends only on the field-table
        /// filters, not on whether the table itself passes the table filter.
        /// </summary>
        private void CompareTables()
        {
			List<string> treatedKeys = new List<string>();
			bool compareFieldTables = this.SpecificationDifference.GapAnalysisFilter.FieldLinkAttributes.Contains(DifferenceAttributeType.Entries);
			Dictionary<Table.Table, List<FieldTableFilter>> fieldTableFilterByTable = new Dictionary<Table.Table, List<FieldTableFilter>>();
			Dictionary<Table.Table, List<FieldTableFilter>> otherFieldTableFilterByTable = new Dictionary<Table.Table, List<FieldTableFilter>>();

			Dictionary<string, TableMetadata> tableMetadataByIdDictionary = this._specDefinition.GetAllTableMetadata();
			if (tableMetadataByIdDictionary != null)
			{
				// Iterating in key order makes TableDifferences list reference-side tables by id,
				// followed by compared-only tables by id.
				foreach (KeyValuePair<string, TableMetadata> keyPair in tableMetadataByIdDictionary.OrderBy(p => p.Key))
				{
					if (this.SpecificationDifference.GapAnalysisFilter.ContainsTableFilter(keyPair.Key))
					{
						TableMetadata otherTableMetadata = this._otherSpecDefinition.GetTableMetadataById(keyPair.Key);

						treatedKeys.Add(keyPair.Key);
						TableDifference tableDifference = this.CompareTable(keyPair.Value.Table, otherTableMetadata != null ? otherTableMetadata.Table : null);
						if (tableDifference != null)
						{
                            if ((tableDifference.Differences != null && tableDifference.Differences.Count > 0) || (tableDifference.EntryDifferences != null && tableDifference.EntryDifferences.Count > 0))
							{
								this.SpecificationDifference.TableDifferences.Add(tableDifference);
							}
						}
					}

					// Side 1 uses the FieldTableFilter1 lookups and side 2 uses FieldTableFilter2.
					// Tables with no Table object are skipped, so the dictionaries never get a
					// null key.
					if (compareFieldTables && this.SpecificationDifference.GapAnalysisFilter.ContainsFieldTableFilter1(keyPair.Key) && keyPair.Value.Table != null)
					{
						fieldTableFilterByTable.Add(keyPair.Value.Table, this.SpecificationDifference.GapAnalysisFilter.GetFieldTableFilter1(keyPair.Key));
					}
				}
			}

            Dictionary<string, TableMetadata> otherTableMetadataByIdDictionary = this._otherSpecDefinition.GetAllTableMetadata();
            if (otherTableMetadataByIdDictionary != null)
            {
                foreach (KeyValuePair<string, TableMetadata> keyPair in otherTableMetadataByIdDictionary.OrderBy(p => p.Key))
                {
                    // Compared-only tables are those admitted by the filter whose id was not
                    // handled in the reference pass.
                    if (this.SpecificationDifference.GapAnalysisFilter.ContainsTableFilter(keyPair.Key) && !treatedKeys.Contains(keyPair.Key))
                    {
                        TableDifference tableDifference = this.CompareTable(null, keyPair.Value.Table);
                        if (tableDifference != null)
                        {
                            if ((tableDifference.Differences != null && tableDifference.Differences.Count > 0) || (tableDifference.EntryDifferences != null && tableDifference.EntryDifferences.Count > 0))
                            {
                                this.SpecificationDifference.TableDifferences.Add(tableDifference);
                            }
                        }
                    }

                    if (compareFieldTables && this.SpecificationDifference.GapAnalysisFilter.ContainsFieldTableFilter2(keyPair.Key) && keyPair.Value.Table != null)
                    {
                        otherFieldTableFilterByTable.Add(keyPair.Value.Table, this.SpecificationDifference.GapAnalysisFilter.GetFieldTableFilter2(keyPair.Key));
                    }
                }
            }

            // FieldTableDifferences is assigned only in this case; otherwise the property is left
            // as SpecificationDifference created it.
            if (compareFieldTables)
            {
                this.SpecificationDifference.FieldTableDifferences = this.CompareFieldTable(fieldTableFilterByTable, otherFieldTableFilterByTable);
            }
        }

        /// <summary>
        /// Aligns two ordered lists of segment and group references and returns the differences
        /// sorted by position. The reference list is walked in order. Each item is matched to the
        /// n-th occurrence of its name on the compared side, where n counts that name so far in the
        /// reference. Compared items whose names appear later in the reference are passed over.
        /// Matched compared indexes are recorded. After the walk, unmatched compared items are
        /// reported as PresenceInCompared. Groups recurse into their children.
        /// </summary>
        private List<SegmentGroupOrSegmentDifference> CompareSegmentGroupOrSegments(List<SegmentGroupOrSegmentLink> pairs, List<SegmentGroupOrSegmentLink> otherPairs, MessageFilter messageFilter, bool considerSimilar)
        {
            List<SegmentGroupOrSegmentDifference> differences = new List<SegmentGroupOrSegmentDifference>();
            // Zero-based indexes into otherPairs that are already matched. It drives both the
            // compared-only pass and the fallback position used when a match fails.
            List<int> alreadyTreatedOtherPair = new List<int>();
            // Despite its name, this counts reference-side occurrences of each name. That count is
            // the occurrence number asked of GetSegmentLink: the second PID in the reference seeks
            // the second eligible PID on the compared side.
            Dictionary<string, int> alreadyTreatedOtherPairGroupOrSegmentName = new Dictionary<string, int>();

            if (pairs != null)
            {
                // otherPosition carries over between iterations. When a lookup fails it is set to
                // -1 and then replaced by the highest compared index matched so far, if there is
                // one. nbSkippedLine counts reference items with no match, for the position
                // arithmetic.
                int otherPosition = 0;
                int nbSkippedLine = 0;

                for (int i = 0; i < pairs.Count; i++)
                {
                    // With a filter, fresh copies are made on every iteration, because Usage and
                    // Name may be removed for one pair only. The copy keeps those removals out of
                    // later pairs and out of the filter's own sets.
                    HashSet<DifferenceAttributeType> segmentLinkAttributeList = this.SpecificationDifference.GapAnalysisFilter != null ? new HashSet<DifferenceAttributeType>(this.SpecificationDifference.GapAnalysisFilter.SegmentLinkAttributes) : SegmentLink.GetDifferenceAttributeList();
					HashSet<DifferenceAttributeType> segmentGroupLinkAttributeList = this.SpecificationDifference.GapAnalysisFilter != null ? new HashSet<DifferenceAttributeType>(this.SpecificationDifference.GapAnalysisFilter.SegmentGroupLinkAttributes) : SegmentGroupLink.GetDifferenceAttributeList();

					SegmentGroupOrSegmentLink pair = pairs[i];
                    if (pair.IsSegmentReference)
                    {
                        SegmentLink sourceSegmentLink = pair.SegmentReference;
                        SegmentLink otherSegmentLink = null;
                        SegmentLinkDifference segmentLinkDifference = new SegmentLinkDifference(sourceSegmentLink.Name, i);
                        segmentLinkDifference.SegmentLink1 = sourceSegmentLink;
                        segmentLinkDifference.SegmentDefinition1 = this.SpecificationDefinition.GetSegment(sourceSegmentLink.Name);

                        if (!alreadyTreatedOtherPairGroupOrSegmentName.ContainsKey(sourceSegmentLink.Name))
                        {
                            alreadyTreatedOtherPairGroupOrSegmentName.Add(sourceSegmentLink.Name, 0);
                        }

                        alreadyTreatedOtherPairGroupOrSegmentName[sourceSegmentLink.Name]++;

                        if (otherPairs != null)
                        {
                            // The avoid list holds the names of segment references after i in the
                            // reference. Example: reference [MSH, EVN, PID] and compared [MSH,
                            // PID, EVN]. For EVN the avoid list is [PID], so the compared PID at
                            // index 1 is skipped and EVN matches at index 2. PID later matches at
                            // index 1.
                            otherSegmentLink = GetSegmentLink(otherPairs, sourceSegmentLink.Name, alreadyTreatedOtherPairGroupOrSegmentName[sourceSegmentLink.Name], GetSegmentLinkName(pairs, i + 1), out otherPosition, considerSimilar);
                            segmentLinkDifference.SegmentLink2 = otherSegmentLink;
                            segmentLinkDifference.SegmentDefinition2 = otherSegmentLink != null ? this.OtherSpecificationDefinition.GetSegment(otherSegmentLink.Name) : null;

                            if (otherPosition >= 0)
                            {
                                alreadyTreatedOtherPair.Add(otherPosition);
                            }
                            else if (alreadyTreatedOtherPair.Count > 0)
                            {
                                otherPosition = alreadyTreatedOtherPair.OrderByDescending(p => p).First() ;
                            }
                        }

                        // When either side is marked Ignored, or the segment is outside the
                        // message filter, nothing is reported for this item. It still took part in
                        // matching above, and it still counts as skipped below when unmatched.
                        if (!sourceSegmentLink.Ignored && (otherSegmentLink == null || !otherSegmentLink.Ignored))
                        {
                            if (messageFilter != null && messageFilter.ContainsSegmentLinkFilter(pair.SegmentReference.Name))
                            {
                                if (otherSegmentLink == null)
                                {
                                    // Each unmatched reference item is counted, so later reference
                                    // indexes are adjusted before they are compared with
                                    // compared-side indexes.
                                    nbSkippedLine++;

                                    if (segmentLinkAttributeList.Contains(DifferenceAttributeType.PresenceInReference))
                                    {
                                        segmentLinkDifference.Differences = new List<Difference>();
                                        segmentLinkDifference.Differences.Add(new Difference(DifferenceAttributeType.PresenceInReference, (i + 1).ToString(), null));
                                    }
                                }
                                else
                                {
                                    // Unless strict usage comparison is on, usages that
                                    // UsageTypeUtil treats as similar are not reported as a Usage
                                    // difference for this pair.
                                    if (!GapAnalysisOptionsUtil.IsFlagEnabled(this.Options, GapAnalysisOptions.UseStrictUsageComparison) && UsageTypeUtil.IsSimilarUsage(sourceSegmentLink.Usage, otherSegmentLink.Usage))
                                    {
                                        segmentLinkAttributeList.Remove(DifferenceAttributeType.Usage);
                                    }

                                    // The pattern strips everything from the first "(" to the last
                                    // ")", so "PID(1)" and "PID(2)" both become "PID" and no Name
                                    // difference is reported.
                                    if (considerSimilar && Regex.Replace(sourceSegmentLink.Name, @"\(.*\)", string.Empty) == Regex.Replace(otherSegmentLink.Name, @"\(.*\)", string.Empty))
                                    {
                                        segmentLinkAttributeList.Remove(DifferenceAttributeType.Name);
                                    }

                                    List<Difference> sourceSegmentLinkDifferences = sourceSegmentLink.Compare(otherSegmentLink, segmentLinkAttributeList, GapAnalysisOptionsUtil.IsFlagEnabled(this.Options, GapAnalysisOptions.CompareIgnoreCase), GapAnalysisOptionsUtil.IsFlagEnabled(this.Options, GapAnalysisOptions.UseFuzzyMatching));
                                    if (sourceSegmentLinkDifferences != null && sourceSegmentLinkDifferences.Count > 0)
                                    {
                                        segmentLinkDifference.Differences = sourceSegmentLinkDifferences;
                                    }

                                    // Position check: reference index minus unmatched reference
                                    // items, against compared index minus compared items placed
                                    // before it that the reference lacks. Using the MSH/EVN/PID
                                    // example: for EVN, 1−0 = 1 against 2−0 = 2, so the Position
                                    // difference is "2" vs "3". For PID, 2−0 = 2 against 1−0 = 1,
                                    // so it is "3" vs "2". Reported positions are one-based.
                                    int nbSkippedSource = i - nbSkippedLine;
                                    // The arguments are swapped on purpose: the compared list is
                                    // counted against the reference names.
                                    int nbSkippedTarget = otherPosition - this.GetAddedSegmentGroupOrSegment(otherPairs, pairs, otherPosition, considerSimilar);
                                    if (nbSkippedSource != nbSkippedTarget)
                                    {
                                        if (segmentLinkAttributeList.Contains(DifferenceAttributeType.Position))
                                        {
                                            if (segmentLinkDifference.Differences == null)
                                            {
                                                segmentLinkDifference.Differences = new List<Difference>();
                                            }

                                            segmentLinkDifference.Differences.Add(new Difference(DifferenceAttributeType.Position, (i + 1).ToString(), (otherPosition + 1).ToString()));
                                        }
                                    }
                                }

                                if (segmentLinkDifference.Differences != null && segmentLinkDifference.Differences.Count > 0)
                                {
                                    differences.Add(new SegmentGroupOrSegmentDifference() { SegmentLinkDifference = segmentLinkDifference });
                                }

                                // Skips the unmatched counter below, because this branch has
                                // already counted it.
                                continue;
                            }
                        }

                        if (otherSegmentLink == null)
                        {
                            nbSkippedLine++;
                        }
                    }
                    else if (pair.IsSegmentGroupReference)
                    {
                        // Groups follow the segment logic but always report, with no
                        // message-filter check. Group lookup ignores case and ignores
                        // considerSimilar.
                        SegmentGroupLink sourceGroup = pair.SegmentGroupReference;
                        SegmentGroupLink otherGroup = null;
                        SegmentGroupDifference groupDifference = new SegmentGroupDifference(sourceGroup.Name, i);
                        groupDifference.SegmentGroupLink1 = sourceGroup;

                        if (!alreadyTreatedOtherPairGroupOrSegmentName.ContainsKey(sourceGroup.Name))
                        {
                            alreadyTreatedOtherPairGroupOrSegmentName.Add(sourceGroup.Name, 0);
                        }

                        alreadyTreatedOtherPairGroupOrSegmentName[sourceGroup.Name]++;

                        if (otherPairs != null)
                        {
                            otherGroup = GetSegmentGroupLink(otherPairs, sourceGroup.Name, alreadyTreatedOtherPairGroupOrSegmentName[sourceGroup.Name], GetSegmentGroupLinkName(pairs, i + 1), out otherPosition);
                            groupDifference.SegmentGroupLink2 = otherGroup;

                            if (otherPosition >= 0)
                            {
                                alreadyTreatedOtherPair.Add(otherPosition);
                            }
                            else if (alreadyTreatedOtherPair.Count > 0)
                            {
                                otherPosition = alreadyTreatedOtherPair.OrderByDescending(p => p).First() ;
                            }
                        }

                        if (!sourceGroup.Ignored && (otherGroup == null || !otherGroup.Ignored))
                        {
                            // An unmatched group counts as skipped. Only when PresenceInReference
                            // is enabled is it reported, and its children are then walked against
                            // null so that each of them is reported as missing as well.
                            if (otherGroup == null)
                            {
                                nbSkippedLine++;

                                if (segmentGroupLinkAttributeList.Contains(DifferenceAttributeType.PresenceInReference))
                                {
                                    groupDifference.Differences = new List<Difference>();
                                    groupDifference.Differences.Add(new Difference(DifferenceAttributeType.PresenceInReference, (i + 1).ToString(), null));

                                    List<SegmentGroupOrSegmentDifference> segmentGroupOrSegmentDifferences = this.CompareSegmentGroupOrSegments(sourceGroup.SegmentGroupOrSegmentReferences, null, messageFilter, considerSimilar);
                                    if (segmentGroupOrSegmentDifferences != null && segmentGroupOrSegmentDifferences.Count > 0)
                                    {
                                        groupDifference.SegmentGroupOrSegmentDifferences = segmentGroupOrSegmentDifferences;
                                    }
                                }
                            }
                            else
                            {
                                List<Difference> sourceGroupDifferences = sourceGroup.Compare(otherGroup, segmentGroupLinkAttributeList, GapAnalysisOptionsUtil.IsFlagEnabled(this.Options, GapAnalysisOptions.CompareIgnoreCase), GapAnalysisOptionsUtil.IsFlagEnabled(this.Options, GapAnalysisOptions.UseFuzzyMatching));
                                if (sourceGroupDifferences != null && sourceGroupDifferences.Count > 0)
                                {
                                    groupDifference.Differences = sourceGroupDifferences;
                                }

                                int nbSkippedSource = i - nbSkippedLine;
                                int nbSkippedTarget = otherPosition - this.GetAddedSegmentGroupOrSegment(otherPairs, pairs, otherPosition, considerSimilar);
                                if (nbSkippedSource != nbSkippedTarget)
                                {
                                    if (segmentGroupLinkAttributeList.Contains(DifferenceAttributeType.Position))
                                    {
                                        if (groupDifference.Differences == null)
                                        {
                                            groupDifference.Differences = new List<Difference>();
                                        }

                                        groupDifference.Differences.Add(new Difference(DifferenceAttributeType.Position, (i + 1).ToString(), (otherPosition + 1).ToString()));
                                    }
                                }

                                // A matched group recurses on both child lists. Child positions
                                // restart at zero inside the group.
                                List<SegmentGroupOrSegmentDifference> segmentGroupOrSegmentDifferences = this.CompareSegmentGroupOrSegments(sourceGroup.SegmentGroupOrSegmentReferences, otherGroup.SegmentGroupOrSegmentReferences, messageFilter, considerSimilar);
                                if (segmentGroupOrSegmentDifferences != null && segmentGroupOrSegmentDifferences.Count > 0)
                                {
                                    groupDifference.SegmentGroupOrSegmentDifferences = segmentGroupOrSegmentDifferences;
                                }
                            }

                            // The group is kept when it has its own differences or nested
                            // differences, even if its attributes are all equal.
                            if ((groupDifference.Differences != null && groupDifference.Differences.Count > 0) || (groupDifference.SegmentGroupOrSegmentDifferences != null && groupDifference.SegmentGroupOrSegmentDifferences.Count > 0))
                            {
                                differences.Add(new SegmentGroupOrSegmentDifference() { SegmentGroupDifference = groupDifference });
                            }

                            continue;
                        }

                        if (otherGroup == null)
                        {
                            nbSkippedLine++;
                        }
                    }
                }
            }

            // Compared-only pass. It is skipped once as many compared indexes have been recorded
            // as the compared list holds.
            if (otherPairs != null && alreadyTreatedOtherPair.Count < otherPairs.Count)
            {
                HashSet<DifferenceAttributeType> segmentLinkAttributeList = this.SpecificationDifference.GapAnalysisFilter != null ? new HashSet<DifferenceAttributeType>(this.SpecificationDifference.GapAnalysisFilter.SegmentLinkAttributes) : SegmentLink.GetDifferenceAttributeList();
				HashSet<DifferenceAttributeType> segmentGroupLinkAttributeList = this.SpecificationDifference.GapAnalysisFilter != null ? new HashSet<DifferenceAttributeType>(this.SpecificationDifference.GapAnalysisFilter.SegmentGroupLinkAttributes) : SegmentGroupLink.GetDifferenceAttributeList();
				for (int c = 0; c < otherPairs.Count; c++)
                {
                    if (!alreadyTreatedOtherPair.Contains(c))
                    {
                        SegmentGroupOrSegmentLink pair = otherPairs[c];

                        if (pair.IsSegmentReference && !pair.SegmentReference.Ignored)
                        {
                            // A compared-only segment is reported only when the message filter
                            // admits its name and PresenceInCompared is enabled. Its position is
                            // its compared index, written one-based.
                            if (messageFilter != null && messageFilter.ContainsSegmentLinkFilter(pair.SegmentReference.Name) && segmentLinkAttributeList.Contains(DifferenceAttributeType.PresenceInCompared))
                            {
                                SegmentLinkDifference segmentLinkDifference = new SegmentLinkDifference(pair.SegmentReference.Name, c);
                                segmentLinkDifference.SegmentLink2 = pair.SegmentReference;
                                segmentLinkDifference.SegmentDefinition2 = OtherSpecificationDefinition.GetSegment(pair.SegmentReference.Name);
                                segmentLinkDifference.Differences = new List<Difference>();
                                segmentLinkDifference.Differences.Add(new Difference(DifferenceAttributeType.PresenceInCompared, null, (c + 1).ToString()));
                                differences.Add(new SegmentGroupOrSegmentDifference() { SegmentLinkDifference = segmentLinkDifference });
                            }
                        }
                        else if (pair.IsSegmentGroupReference && !pair.SegmentGroupReference.Ignored && segmentGroupLinkAttributeList.Contains(DifferenceAttributeType.PresenceInCompared))
                        {
                            // A compared-only group is always recorded once PresenceInCompared is
                            // enabled. Its children are walked with a null reference list, so they
                            // come back as compared-only too.
                            SegmentGroupDifference segmentGroupDifference = new SegmentGroupDifference(pair.SegmentGroupReference.Name, c);
                            segmentGroupDifference.SegmentGroupLink2 = pair.SegmentGroupReference;
                            segmentGroupDifference.Differences = new List<Difference>();
                            segmentGroupDifference.Differences.Add(new Difference(DifferenceAttributeType.PresenceInCompared, null, (c + 1).ToString()));

                            List<SegmentGroupOrSegmentDifference> segmentGroupOrSegmentDifferences = CompareSegmentGroupOrSegments(null, pair.SegmentGroupReference.SegmentGroupOrSegmentReferences, messageFilter, considerSimilar);
                            if (segmentGroupOrSegmentDifferences != null && segmentGroupOrSegmentDifferences.Count > 0)
                            {
                                segmentGroupDifference.SegmentGroupOrSegmentDifferences = segmentGroupOrSegmentDifferences;
                            }

                            differences.Add(new SegmentGroupOrSegmentDifference() { SegmentGroupDifference = segmentGroupDifference });
                        }
                    }
                }
            }

            // Reference-walk entries use reference indexes and compared-only entries use compared
            // indexes, so the sort interleaves both index spaces. OrderBy is stable, so on equal
            // positions the reference-walk entries stay first.
            differences = differences.OrderBy(r => r.SegmentLinkDifference != null ? r.SegmentLinkDifference.Position : r.SegmentGroupDifference.Position).ToList();

            return differences;
        }

        /// <summary>
        /// Aligns two ordered field-link lists, either components of a data type or fields of a
        /// segment, and returns the differences sorted by position. Only zero-based positions
        /// admitted by one of the two filters are examined; with both filters null, nothing is
        /// compared. Matching works by name occurrence, or index-to-index when
        /// CompareFieldByPosition is set. After matching, the length, usage, data type and table
        /// rules are applied. Unmatched compared fields at admitted positions become
        /// PresenceInCompared.
        /// </summary>
        private List<FieldLinkDifference> CompareFields(List<FieldLink> fieldList, List<FieldLink> otherFieldList, DataTypeFilter dataTypeFilter, SegmentFilter segmentFilter, bool considerSimilar)
        {
            List<FieldLinkDifference> differences = new List<FieldLinkDifference>();
            List<int> alreadyTreatedOtherField = new List<int>();
            Dictionary<string, int> alreadyTreatedOtherFieldNameWithDataType = new Dictionary<string, int>();

            if (fieldList != null)
            {
                int otherPosition = 0;
                int nbSkippedLine = 0;
				bool compareByPosition = GapAnalysisOptionsUtil.IsFlagEnabled(this.Options, GapAnalysisOptions.CompareFieldByPosition);

				for (int c = 0; c < fieldList.Count; c++)
                {
                    // The filter is tested by the reference index here, and by the compared index
                    // in the compared-only pass.
                    if ((dataTypeFilter != null && dataTypeFilter.ContainsFieldLinkFilter(c)) || (segmentFilter != null && segmentFilter.ContainsFieldLinkFilter(c)))
                    {
                        FieldLink sourceField = fieldList[c];
                        FieldLink otherField = null;
                        FieldLinkDifference fieldLinkDifference = new FieldLinkDifference(sourceField.Name, sourceField.DataType, c);
                        fieldLinkDifference.FieldLink1 = sourceField;
                        fieldLinkDifference.FieldDefinition1 = this.SpecificationDefinition.GetField(sourceField.DataType);

                        // Counts occurrences of this raw name on the reference side. The count is
                        // the occurrence number requested from the name-based lookup.
                        if (!alreadyTreatedOtherFieldNameWithDataType.ContainsKey(sourceField.Name))
                        {
                            alreadyTreatedOtherFieldNameWithDataType.Add(sourceField.Name, 0);
                        }

                        alreadyTreatedOtherFieldNameWithDataType[sourceField.Name]++;

                        if (otherFieldList != null)
                        {
							// In position mode, field c is paired with compared field c, or with
							// nothing when the compared list is shorter. otherPosition becomes c,
							// or -1.
							if (compareByPosition)
							{
								otherField = GetFieldLink(otherFieldList, c);

								if (otherField != null)
								{
									otherPosition = c;
								}
								else
								{
									otherPosition = -1;
								}
							}
							else
							{
								// Name-based lookup ignores case and surrounding spaces. The rest
								// of the reference list is passed so that compared fields reserved
								// for later same-named fields of another data type are passed
								// over.
								otherField = GetFieldLink(otherFieldList, sourceField.Name, sourceField.DataType, alreadyTreatedOtherFieldNameWithDataType[sourceField.Name], GetFieldLinkNameAndDataType(fieldList, c + 1), out otherPosition);
							}

							fieldLinkDifference.FieldLink2 = otherField;
                            fieldLinkDifference.FieldDefinition2 = otherField != null ? this.OtherSpecificationDefinition.GetField(otherField.DataType) : null;

                            // As in the segment walk, a failed match falls back to the highest
                            // compared index matched so far for the position arithmetic.
                            if (otherPosition >= 0)
                            {
                                alreadyTreatedOtherField.Add(otherPosition);
                            }
                            else if (alreadyTreatedOtherField.Count > 0)
                            {
                                otherPosition = alreadyTreatedOtherField.OrderByDescending(p => p).First();
                            }
                        }

                        if (!sourceField.Ignored && (otherField == null || !otherField.Ignored))
                        {
                            bool useGapAnalysisFilter = this.SpecificationDifference.GapAnalysisFilter != null;

                            // With a filter, a new copy is made per field, because the steps below
                            // remove attributes for this pair only.
                            HashSet<DifferenceAttributeType> attributeList = useGapAnalysisFilter ? new HashSet<DifferenceAttributeType>(this.SpecificationDifference.GapAnalysisFilter.FieldLinkAttributes) : FieldLink.GetDifferenceAttributeList();

                            if (otherField == null)
                            {
                                nbSkippedLine++;

                                if (attributeList.Contains(DifferenceAttributeType.PresenceInReference))
                                {
                                    fieldLinkDifference.Differences = new List<Difference>();
                                    fieldLinkDifference.Differences.Add(new Difference(DifferenceAttributeType.PresenceInReference, (c + 1).ToString(), null));
                                }
                            }
                            else
                            {
                                // When neither side names a table, Table is dropped, so an empty
                                // value against a null value is not reported.
                                if (string.IsNullOrEmpty(sourceField.Table) && string.IsNullOrEmpty(otherField.Table))
                                {
                                    attributeList.Remove(DifferenceAttributeType.Table);
                                }

                                // The length rules apply only when a filter is present.
                                // Sending-system values other than the three handled leave Length
                                // untouched.
                                if (useGapAnalysisFilter)
                                {
                                    switch (this.SpecificationDifference.SendingSystemType)
                                    {
                                        case ComparisonSendingSystemType.Specification1:
                                            // Specification1 sending: a length difference stays
                                            // only when the compared length is non-zero and
                                            // smaller than the reference. For example, 20 vs 10 is
                                            // kept, while 10 vs 20 and 20 vs 0 are dropped.
                                            if (otherField.Length == 0 || sourceField.Length <= otherField.Length)
                                            {
                                                attributeList.Remove(DifferenceAttributeType.Length);
                                            }

                                            break;

                                        case ComparisonSendingSystemType.Specification2:
                                            // Specification2 sending: the difference is dropped
                                            // when the reference length is zero or larger than the
                                            // compared length. For example, 20 vs 10 is dropped
                                            // and 10 vs 20 is kept.
                                            if (sourceField.Length == 0 || sourceField.Length > otherField.Length)
                                            {
                                                attributeList.Remove(DifferenceAttributeType.Length);
                                            }

                                            break;

                                        case ComparisonSendingSystemType.None:
                                            // With no sending system, lengths are never reported.
                                            attributeList.Remove(DifferenceAttributeType.Length);
                                            break;

                                        default:
                                            break;
                                    }
                                }

                                if (!GapAnalysisOptionsUtil.IsFlagEnabled(this.Options, GapAnalysisOptions.UseStrictUsageComparison) && UsageTypeUtil.IsSimilarUsage(sourceField.Usage, otherField.Usage))
                                {
                                    attributeList.Remove(DifferenceAttributeType.Usage);
                                }

                                // With considerSimilar, data types equal once the parenthesised
                                // text is stripped (for example "CE(1)" and "CE(2)") do not count
                                // as different.
                                if (considerSimilar && Regex.Replace(sourceField.DataType, @"\(.*\)", string.Empty) == Regex.Replace(otherField.DataType, @"\(.*\)", string.Empty))
                                {
                                    attributeList.Remove(DifferenceAttributeType.DataType);
                                }

                                // The table similarity test runs only when both sides name a
                                // table. The case where both are empty was already handled above.
                                if (considerSimilar && !string.IsNullOrEmpty(sourceField.Table) && !string.IsNullOrEmpty(otherField.Table) && Regex.Replace(sourceField.Table, @"\(.*\)", string.Empty) == Regex.Replace(otherField.Table, @"\(.*\)", string.Empty))
                                {
                                    attributeList.Remove(DifferenceAttributeType.Table);
                                }

                                List<Difference> sourceFieldDifferences = sourceField.Compare(otherField, attributeList, GapAnalysisOptionsUtil.IsFlagEnabled(this.Options, GapAnalysisOptions.CompareIgnoreCase), GapAnalysisOptionsUtil.IsFlagEnabled(this.Options, GapAnalysisOptions.UseFuzzyMatching));
                                if (sourceFieldDifferences != null && sourceFieldDifferences.Count > 0)
                                {
                                    fieldLinkDifference.Differences = sourceFieldDifferences;
                                }

                                int nbSkippedSource = c - nbSkippedLine;
								// In position mode nothing is subtracted on the compared side. In
								// name mode, compared fields before otherPosition that the
								// reference lacks are subtracted, counting only positions in the
								// data-type filter, or else in the segment filter.
								int nbSkippedTarget = otherPosition - (compareByPosition ? 0 : this.GetAddedField(otherFieldList, fieldList, otherPosition, dataTypeFilter != null ? dataTypeFilter.FieldLinkFilters : segmentFilter != null ? segmentFilter.FieldLinkFilters : null));
                                if (nbSkippedSource != nbSkippedTarget)
                                {
                                    if (attributeList.Contains(DifferenceAttributeType.Position))
                                    {
                                        if (fieldLinkDifference.Differences == null)
                                        {
                                            fieldLinkDifference.Differences = new List<Difference>();
                                        }

                                        fieldLinkDifference.Differences.Add(new Difference(DifferenceAttributeType.Position, (c + 1).ToString(), (otherPosition + 1).ToString()));
                                    }
                                }
                            }

                            if (fieldLinkDifference.Differences != null && fieldLinkDifference.Differences.Count > 0)
                            {
                                differences.Add(fieldLinkDifference);
                            }

                            continue;
                        }

                        if (otherField == null)
                        {
                            nbSkippedLine++;
                        }
                    }
                }
            }

            // The attribute set is copied but never changed in this pass. A compared field is
            // reported when its position is admitted, it was not matched, it is not Ignored and
            // PresenceInCompared is enabled.
            if (otherFieldList != null && alreadyTreatedOtherField.Count < otherFieldList.Count)
            {
                HashSet<DifferenceAttributeType> attributeList = this.SpecificationDifference.GapAnalysisFilter != null ? new HashSet<DifferenceAttributeType>(this.SpecificationDifference.GapAnalysisFilter.FieldLinkAttributes) : FieldLink.GetDifferenceAttributeList();
                for (int c = 0; c < otherFieldList.Count; c++)
                {
                    if ((dataTypeFilter != null && dataTypeFilter.ContainsFieldLinkFilter(c)) || (segmentFilter != null && segmentFilter.ContainsFieldLinkFilter(c)))
                    {
                        if (!alreadyTreatedOtherField.Contains(c))
                        {
                            FieldLink otherField = otherFieldList[c];
                            if (!otherField.Ignored && attributeList.Contains(DifferenceAttributeType.PresenceInCompared))
                            {
                                FieldLinkDifference fieldLinkDifference = new FieldLinkDifference(otherField.Name, otherField.DataType, c);
                                fieldLinkDifference.FieldLink2 = otherField;
                                fieldLinkDifference.FieldDefinition2 = OtherSpecificationDefinition.GetField(otherField.DataType);
                                fieldLinkDifference.Differences = new List<Difference>();
                                fieldLinkDifference.Differences.Add(new Difference(DifferenceAttributeType.PresenceInCompared, null, (c + 1).ToString()));
                                differences.Add(fieldLinkDifference);
                            }
                        }
                    }
                }
            }

            // Stable sort by position. Matched and reference-only entries carry reference indexes,
            // and compared-only entries carry compared indexes.
            differences = differences.OrderBy(r => r.Position).ToList();

            return differences;
        }

        /// <summary>
        /// Compares table entries per field-table filter. Each side's tables are split into entry
        /// lists per filter, and reference entries are matched against the compared entries under
        /// the same filter key. When the compared side lacks that key but holds a table whose Id
        /// equals the filter's TableId1, that table is used with no entries. A FieldTableDifference
        /// is added only when entry differences exist.
        /// </summary>
        private List<FieldTableDifference> CompareFieldTable(Dictionary<Table.Table, List<FieldTableFilter>> fieldTableFilterByTable, Dictionary<Table.Table, List<FieldTableFilter>> otherFieldTableFilterByTable)
        {
            List<FieldTableDifference> fieldTableDifferences = new List<FieldTableDifference>();

            HashSet<DifferenceAttributeType> attributeList = this.SpecificationDifference.GapAnalysisFilter != null ? this.SpecificationDifference.GapAnalysisFilter.FieldLinkAttributes : FieldLink.GetDifferenceAttributeList();
			// A copy is made because the presence attributes are removed from it below, and the
			// filter's own set must stay unchanged.
			HashSet<DifferenceAttributeType> tableEntryAttributeList = this.SpecificationDifference.GapAnalysisFilter != null ? new HashSet<DifferenceAttributeType>(this.SpecificationDifference.GapAnalysisFilter.TableEntryAttributes) : Table.TableEntry.GetDifferenceAttributeList();

            Dictionary<FieldTableFilter, KeyValuePair<Table.Table, List<TableEntry>>> sourceFieldTableFilter = new Dictionary<FieldTableFilter, KeyValuePair<Table.Table, List<TableEntry>>>();
            Dictionary<FieldTableFilter, KeyValuePair<Table.Table, List<TableEntry>>> otherSourceFieldTableFilter = new Dictionary<FieldTableFilter, KeyValuePair<Table.Table, List<TableEntry>>>();
            // If several tables yield the same filter key, the first table and entry list seen are
            // kept and later ones are ignored.
            foreach (KeyValuePair<Table.Table, List<FieldTableFilter>> fieldTableFilter in fieldTableFilterByTable)
            {
                foreach (KeyValuePair<FieldTableFilter, List<TableEntry>> keyPair in GetFieldTableEntries(fieldTableFilter.Key, fieldTableFilter.Value))
                {
                    if (!sourceFieldTableFilter.ContainsKey(keyPair.Key))
                    {
                        sourceFieldTableFilter.Add(keyPair.Key, new KeyValuePair<Table.Table, List<TableEntry>>(fieldTableFilter.Key, keyPair.Value));
                    }
                }
            }

            foreach (KeyValuePair<Table.Table, List<FieldTableFilter>> fieldTableFilter in otherFieldTableFilterByTable)
            {
                foreach (KeyValuePair<FieldTableFilter, List<TableEntry>> keyPair in GetFieldTableEntries(fieldTableFilter.Key, fieldTableFilter.Value))
                {
                    if (!otherSourceFieldTableFilter.ContainsKey(keyPair.Key))
                    {
                        otherSourceFieldTableFilter.Add(keyPair.Key, new KeyValuePair<Table.Table, List<TableEntry>>(fieldTableFilter.Key, keyPair.Value));
                    }
                }
            }

            // Entry presence follows the field-link attributes: when those exclude a presence
            // kind, missing entries of that kind are not reported either.
            if (!attributeList.Contains(DifferenceAttributeType.PresenceInReference))
            {
                tableEntryAttributeList.Remove(DifferenceAttributeType.PresenceInReference);
            }

            if (!attributeList.Contains(DifferenceAttributeType.PresenceInCompared))
            {
                tableEntryAttributeList.Remove(DifferenceAttributeType.PresenceInCompared);
            }

            foreach (KeyValuePair<FieldTableFilter, KeyValuePair<Table.Table, List<TableEntry>>> fieldTableFilter in sourceFieldTableFilter)
            {
                // A missing key yields a default pair whose Key is null, which the next two checks
                // test for.
                KeyValuePair<Table.Table, List<TableEntry>> otherFieldTableFilter = otherSourceFieldTableFilter.ContainsKey(fieldTableFilter.Key) ? otherSourceFieldTableFilter[fieldTableFilter.Key] : new KeyValuePair<Table.Table, List<TableEntry>>();

				// With null entries, every reference entry is reported as missing when
				// PresenceInReference is allowed. No compared-only entries come from this
				// fallback.
				if (otherFieldTableFilter.Key == null && otherFieldTableFilterByTable.Any(p => p.Key.Id == fieldTableFilter.Key.TableId1))
				{
                    otherFieldTableFilter = new KeyValuePair<Table.Table, List<TableEntry>>(otherFieldTableFilterByTable.FirstOrDefault(p => p.Key.Id == fieldTableFilter.Key.TableId1).Key, null);
				}

                if (otherFieldTableFilter.Key != null)
                {
                    // Both lists are sorted copies with null treated as empty, for the same
                    // run-based scan as in CompareTable. The removals inside CompareTableEntries
                    // affect only these copies.
                    List<TableEntry> tableEntries = fieldTableFilter.Value.Value != null ? fieldTableFilter.Value.Value.OrderBy(p => p.Value != null ? p.Value : string.Empty).ToList() : null;
                    List<TableEntry> otherTableEntries = otherFieldTableFilter.Value != null ? otherFieldTableFilter.Value.OrderBy(p => p.Value != null ? p.Value : string.Empty).ToList() : null;
                    string firstDifferentTableEntry;
                    string otherFirstDifferentTableEntry;

                    List<TableEntryDifference> tableEntryDifferences = CompareTableEntries(fieldTableFilter.Value.Key, otherFieldTableFilter.Key, tableEntries, otherTableEntries, tableEntryAttributeList, out firstDifferentTableEntry, out otherFirstDifferentTableEntry);
                    if (tableEntryDifferences != null && tableEntryDifferences.Count > 0)
                    {
                        // The difference records both table ids and the filter's Field. It also
                        // records the first reference value and the first compared value that were
                        // reported as one-sided.
                        FieldTableDifference fieldTableDifference = new FieldTableDifference(fieldTableFilter.Key.TableId1, fieldTableFilter.Key.TableId2, fieldTableFilter.Key.Field);
                        fieldTableDifference.Table1 = fieldTableFilter.Value.Key;
                        fieldTableDifference.Table2 = otherFieldTableFilter.Key;
                        fieldTableDifference.FirstDifferentTableEntry1 = firstDifferentTableEntry;
                        fieldTableDifference.FirstDifferentTableEntry2 = otherFirstDifferentTableEntry;
                        fieldTableDifference.EntryDifferences = tableEntryDifferences;
                        fieldTableDifferences.Add(fieldTableDifference);
                    }
                }
            }

            return fieldTableDifferences;
        }

        /// <summary>
        /// Splits a table's entries among field-table filters. An entry whose Count is set, in a
        /// table with a CountStructure, goes only to the filters for which the parsed count's
        /// HasFieldCount returns true for the filter's Field. Any other entry goes to every filter.
        /// A filter that receives no entries gets no key in the result.
        /// </summary>
        private Dictionary<FieldTableFilter, List<TableEntry>> GetFieldTableEntries(Table.Table table, List<FieldTableFilter> fieldTableFilters)
        {
            Dictionary<FieldTableFilter, List<TableEntry>> fieldTableEntries = new Dictionary<FieldTableFilter, List<TableEntry>>();

            // The structure is parsed once per table and reused for every entry.
            ReverseEngineeringTableValueStructure countStructure = table != null && !string.IsNullOrEmpty(table.CountStructure) ? new ReverseEngineeringTableValueStructure(table.CountStructure) : null;

            if (table != null && table.Entries != null)
            {
                foreach (TableEntry tableEntry in table.Entries)
                {
                    if (!string.IsNullOrEmpty(tableEntry.Count) && countStructure != null)
                    {
                        ReverseEngineeringTableValueCount field = new ReverseEngineeringTableValueCount(countStructure, tableEntry.Count);
                        foreach (FieldTableFilter fieldTableFilter in fieldTableFilters)
                        {
                            if (field.HasFieldCount(fieldTableFilter.Field))
                            {
                                if (!fieldTableEntries.ContainsKey(fieldTableFilter))
                                {
                                    fieldTableEntries.Add(fieldTableFilter, new List<TableEntry>());
                                }

                                fieldTableEntries[fieldTableFilter].Add(tableEntry);
                            }
                        }
                    }
                    else
                    {
						// Entries without a count, or tables without a structure, are shared by
						// all filters, so each filter compares the full entry list.
						foreach (FieldTableFilter fieldTableFilter in fieldTableFilters)
                        {
                            if (!fieldTableEntries.ContainsKey(fieldTableFilter))
                            {
                                fieldTableEntries.Add(fieldTableFilter, new List<TableEntry>());
                            }

                            fieldTableEntries[fieldTableFilter].Add(tableEntry);
                        }
                    }
                }
            }

            return fieldTableEntries;
        }

        /// <summary>
        /// Convenience overload for callers that do not need the first-differing values.
        /// </summary>
        private List<TableEntryDifference> CompareTableEntries(Table.Table table, Table.Table otherTable, List<TableEntry> tableEntries, List<TableEntry> otherTableEntries, HashSet<DifferenceAttributeType> tableEntryAttributes)
        {
            string firstDifferentTableEntry;
            string otherFirstDifferentTableEntry;

            return this.CompareTableEntries(table, otherTable, tableEntries, otherTableEntries, tableEntryAttributes, out firstDifferentTableEntry, out otherFirstDifferentTableEntry);
        }

        /// <summary>
        /// Matches entries by value. For each reference entry, the run of compared entries with an
        /// equal value (case flag, no fuzzy) is collected. With no candidate, PresenceInReference
        /// is recorded. Otherwise the first candidate with no attribute differences is consumed
        /// silently; failing that, the first candidate is consumed and its differences are
        /// reported. Consumed entries are removed from otherTableEntries, so the leftovers are the
        /// compared-only entries. Returns null when tableEntries is null and no compared-only entry
        /// is added.
        /// </summary>
        private List<TableEntryDifference> CompareTableEntries(Table.Table table, Table.Table otherTable, List<TableEntry> tableEntries, List<TableEntry> otherTableEntries, HashSet<DifferenceAttributeType> tableEntryAttributes, out string firstDifferentTableEntry, out string otherFirstDifferentTableEntry)
        {
            List<TableEntryDifference> tableEntryDifferences = null;
            firstDifferentTableEntry = null;
            otherFirstDifferentTableEntry = null;

            if (tableEntries != null)
            {
                tableEntryDifferences = new List<TableEntryDifference>();

                foreach (TableEntry tableEntry in tableEntries)
                {
                    TableEntryDifference tableEntryDifference = new TableEntryDifference(tableEntry.Value != null ? tableEntry.Value : string.Empty);
                    List<TableEntry> otherTableEntry = null;
                    if (otherTableEntries != null)
                    {
                        otherTableEntry = new List<TableEntry>();
                        bool stopLooking = false;
                        // The scan stops at the first non-equal value after a run of equal values.
                        // This finds every match only because both lists arrive sorted by value.
                        for (int i = 0; i < otherTableEntries.Count; i++)
                        {
                            if (StringUtil.Compare(otherTableEntries[i].Value, tableEntry.Value, GapAnalysisOptionsUtil.IsFlagEnabled(this.Options, GapAnalysisOptions.CompareIgnoreCase), false))
                            {
                                otherTableEntry.Add(otherTableEntries[i]);
                                stopLooking = true;
                            }
                            else if (stopLooking)
                            {
                                break;
                            }
                        }
                    }

                    // Only this branch sets firstDifferentTableEntry, so it holds the first
                    // reference value missing from the compared side, not the first entry with an
                    // attribute difference.
                    if (otherTableEntry == null || otherTableEntry.Count == 0)
                    {
                        if (tableEntryAttributes.Contains(DifferenceAttributeType.PresenceInReference))
                        {
                            tableEntryDifference.Differences = new List<Difference>();
                            tableEntryDifference.Differences.Add(new Difference(DifferenceAttributeType.PresenceInReference, tableEntry.Value != null ? tableEntry.Value : string.Empty, null));
                            tableEntryDifference.Table1 = table;
                            tableEntryDifference.Table2 = otherTable;
                            tableEntryDifference.TableEntry1 = tableEntry;
                            tableEntryDifference.TableEntry2 = null;

                            if (firstDifferentTableEntry == null)
                            {
                                firstDifferentTableEntry = tableEntry.Value != null ? tableEntry.Value : string.Empty;
                            }
                        }
                    }
                    else
                    {
                        List<KeyValuePair<TableEntry, List<Difference>>> potentialTableEntryDifferences = new List<KeyValuePair<TableEntry, List<Difference>>>();
                        foreach (TableEntry potentialOtherTableEntry in otherTableEntry)
                        {
                            potentialTableEntryDifferences.Add(new KeyValuePair<TableEntry, List<Difference>>(potentialOtherTableEntry, tableEntry.Compare(potentialOtherTableEntry, tableEntryAttributes, GapAnalysisOptionsUtil.IsFlagEnabled(this.Options, GapAnalysisOptions.CompareIgnoreCase), false)));
                        }

                        // A null result from Compare is not treated as a perfect match; only an
                        // empty difference list is. If every candidate returns null, the first
                        // candidate is consumed and no difference is recorded.
                        var bestPotentialTableEntryDifferences = potentialTableEntryDifferences.Where(e => e.Value != null && e.Value.Count <= 0);
                        if (bestPotentialTableEntryDifferences.Count() == 0 && potentialTableEntryDifferences.Count > 0)
                        {
                            tableEntryDifference.Differences = potentialTableEntryDifferences[0].Value;
                            tableEntryDifference.Table1 = table;
                            tableEntryDifference.Table2 = otherTable;
                            tableEntryDifference.TableEntry1 = tableEntry;
                            tableEntryDifference.TableEntry2 = potentialTableEntryDifferences[0].Key;
                            // Removing the consumed entry stops a later reference entry with the
                            // same value from matching it again. For example, two "A" entries on
                            // each side pair off one to one.
                            otherTableEntries.Remove(potentialTableEntryDifferences[0].Key);
                        }
                        else if (bestPotentialTableEntryDifferences.Count() > 0)
                        {
                            otherTableEntries.Remove(bestPotentialTableEntryDifferences.ElementAt(0).Key);
                        }
                    }

                    if (tableEntryDifference.Differences != null && tableEntryDifference.Differences.Count > 0)
                    {
                        tableEntryDifferences.Add(tableEntryDifference);
                    }
                }
            }

            // What remains in otherTableEntries here was never consumed, so each remaining entry
            // is reported as present only in the compared side, provided the attribute allows it.
            if (otherTableEntries != null && tableEntryAttributes.Contains(DifferenceAttributeType.PresenceInCompared))
            {
                foreach (TableEntry otherTableEntry in otherTableEntries)
                {
                    TableEntryDifference tableEntryDifference = new TableEntryDifference(otherTableEntry.Value);
                    tableEntryDifference.Differences = new List<Difference>();
                    tableEntryDifference.Differences.Add(new Difference(DifferenceAttributeType.PresenceInCompared, null, otherTableEntry.Value != null ? otherTableEntry.Value : string.Empty));
                    tableEntryDifference.Table1 = table;
                    tableEntryDifference.Table2 = otherTable;
                    tableEntryDifference.TableEntry1 = null;
                    tableEntryDifference.TableEntry2 = otherTableEntry;
                    if (otherFirstDifferentTableEntry == null)
                    {
                        otherFirstDifferentTableEntry = otherTableEntry.Value != null ? otherTableEntry.Value : string.Empty;
                    }

					if (tableEntryDifferences == null)
					{
						tableEntryDifferences = new List<TableEntryDifference>();
					}

					tableEntryDifferences.Add(tableEntryDifference);
                }
            }

            return tableEntryDifferences;
        }

        /// <summary>
        /// Returns the segment reference that is the n-th eligible occurrence of segmentName (n =
        /// segmentNameIteration, at least 1), and sets position to its index, or -1 when there is
        /// none. Group entries are passed over. An entry is eligible when its name is not in the
        /// avoid list. Names match exactly, or after parenthesis stripping when considerSimilar is
        /// set. A null avoid list matches nothing; the callers always pass a list.
        /// </summary>
        private SegmentLink GetSegmentLink(List<SegmentGroupOrSegmentLink> segmentGroupOrSegmentList, string segmentName, int segmentNameIteration, List<string> segmentToAvoid, out int position, bool considerSimilar)
        {
            position = -1;
            int segmentNameCount = 1;
            segmentNameIteration = segmentNameIteration < 1 ? 1 : segmentNameIteration;

            if (segmentGroupOrSegmentList != null)
            {
                if (segmentToAvoid != null && segmentToAvoid.Count > 0)
                {
                    // The current name is taken out of the avoid list, so later reference
                    // occurrences of the same segment do not block its own matches.
                    segmentToAvoid = segmentToAvoid.Where(s => considerSimilar ? Regex.Replace(s, @"\(.*\)", string.Empty) != Regex.Replace(segmentName, @"\(.*\)", string.Empty) : !s.Equals(segmentName)).ToList();
                }

                for (int i = 0; i < segmentGroupOrSegmentList.Count; i++)
                {
                    SegmentGroupOrSegmentLink segmentGroupOrSegment = segmentGroupOrSegmentList[i];
                    if (segmentGroupOrSegment.IsSegmentReference && segmentToAvoid != null && !segmentToAvoid.Where(s => considerSimilar ? Regex.Replace(s, @"\(.*\)", string.Empty) == Regex.Replace(segmentGroupOrSegment.SegmentReference.Name, @"\(.*\)", string.Empty) : s.Equals(segmentGroupOrSegment.SegmentReference.Name)).Any())
                    {
                        if (considerSimilar ? Regex.Replace(segmentGroupOrSegment.SegmentReference.Name, @"\(.*\)", string.Empty) == Regex.Replace(segmentName, @"\(.*\)", string.Empty) : segmentGroupOrSegment.SegmentReference.Name.Equals(segmentName))
                        {
                            // Earlier eligible occurrences are counted off first. For example,
                            // iteration 2 skips the first eligible match and returns the second.
                            if (segmentNameCount < segmentNameIteration)
                            {
                                segmentNameCount++;
                            }
                            else
                            {
                                position = i;
                                return segmentGroupOrSegment.SegmentReference;
                            }
                        }
                    }
                }
            }

            return null;
        }

        /// <summary>
        /// Collects the names of segment references at startIndex and after, skipping groups. A
        /// startIndex past the end gives an empty list, which then avoids nothing.
        /// </summary>
        private List<string> GetSegmentLinkName(List<SegmentGroupOrSegmentLink> pairs, int startIndex)
        {
            List<string> segmentLinks = new List<string>();

            if (pairs != null)
            {
                for (int i = 0; i < pairs.Count; i++)
                {
                    if (startIndex <= i)
                    {
                        if (pairs[i].IsSegmentReference)
                        {
                            segmentLinks.Add(pairs[i].SegmentReference.Name);
                        }
                    }
                }
            }

            return segmentLinks;
        }

        /// <summary>
        /// Group version of GetSegmentLink. Names and the avoid list are lowercased, so group
        /// matching ignores case. There is no parenthesis stripping. Position is -1 when no n-th
        /// eligible group exists.
        /// </summary>
        private SegmentGroupLink GetSegmentGroupLink(List<SegmentGroupOrSegmentLink> pairs, string segmentGroupName, int segmentGroupNameIteration, List<string> segmentGroupToAvoid, out int position)
        {
            position = -1;
            int segmentGroupNameCount = 1;
            segmentGroupNameIteration = segmentGroupNameIteration < 1 ? 1 : segmentGroupNameIteration;
            segmentGroupName = segmentGroupName.ToLower();

            if (pairs != null)
            {
                if (segmentGroupToAvoid != null && segmentGroupToAvoid.Count > 0)
                {
                    // Turns the avoid list into lowercase names without the current group name,
                    // just as the segment lookup drops the current name.
                    segmentGroupToAvoid = segmentGroupToAvoid.Select(s => new { Original = s, Lower = s.ToLower() }).Where(a => a.Lower != segmentGroupName).Select(a => a.Lower).ToList();
                }

                for (int i = 0; i < pairs.Count; i++)
                {
                    SegmentGroupOrSegmentLink pair = pairs[i].IsSegmentGroupReference ? pairs[i] : null;
                    if (pair != null && segmentGroupToAvoid != null && !segmentGroupToAvoid.Contains(pair.SegmentGroupReference.Name.ToLower()))
                    {
                        if (pair.SegmentGroupReference.Name.ToLower() == segmentGroupName)
                        {
                            if (segmentGroupNameCount < segmentGroupNameIteration)
                            {
                                segmentGroupNameCount++;
                            }
                            else
                            {
                                position = i;
                                return pair.SegmentGroupReference;
                            }
                        }
                    }
                }
            }

            return null;
        }

        private List<string> GetSegmentGroupLinkName(List<SegmentGroupOrSegmentLink> pairs, int startIndex)
        {
            List<string> segmentGroupLinks = new List<string>();

            if (pairs != null)
            {
                for (int i = 0; i < pairs.Count; i++)
                {
                    if (startIndex <= i)
                    {
                        if (pairs[i].IsSegmentGroupReference)
                        {
                            segmentGroupLinks.Add(pairs[i].SegmentGroupReference.Name);
                        }
                    }
                }
            }

            return segmentGroupLinks;
        }

        /// <summary>
        /// Index lookup for position mode. It returns null when the compared list is null or
        /// shorter than position + 1.
        /// </summary>
        private FieldLink GetFieldLink(List<FieldLink> fieldList, int position)
        {
			if (fieldList != null && fieldList.Count > position)
			{
                return fieldList[position];
			}

			return null;
        }

		/// <summary>
		/// Returns the n-th compared field whose trimmed, lowercased name equals fieldName (n =
		/// fieldNameIteration, at least 1), and sets position to its index, or -1 when there is
		/// none. A data type is excluded when a later reference field with the same name has a
		/// different data type. For example, if the current field is "code" of type ST and a later
		/// reference "code" is CE, compared "code" fields of type CE are passed over here.
		/// </summary>
		private FieldLink GetFieldLink(List<FieldLink> fieldList, string fieldName, string fieldDataType, int fieldNameIteration, List<KeyValuePair<string, string>> fieldToAvoid, out int position)
        {
            position = -1;
            int fieldNameCount = 1;
            fieldNameIteration = fieldNameIteration < 1 ? 1 : fieldNameIteration;
            fieldName = fieldName.ToLower().Trim();

            if (fieldList != null)
            {
                // Only the keys of this dictionary are used; it serves as a set of reserved data
                // types.
                Dictionary<string, object> fieldToAvoidByDataType = new Dictionary<string, object>();
                if (fieldToAvoid != null && fieldToAvoid.Count > 0)
                {
                    foreach (KeyValuePair<string, string> keyValuePair in fieldToAvoid)
                    {
                        if (keyValuePair.Key == fieldName && keyValuePair.Value != fieldDataType)
                        {
                            fieldToAvoidByDataType[keyValuePair.Value] = null;
                        }
                    }
                }

                for (int i = 0; i < fieldList.Count; i++)
                {
                    FieldLink field = fieldList[i];
                    string fieldTempName = field.Name.ToLower().Trim();

                    if (field != null && fieldToAvoid != null && fieldTempName.Equals(fieldName) && !fieldToAvoidByDataType.ContainsKey(field.DataType))
                    {
                        if (fieldNameCount < fieldNameIteration)
                        {
                            fieldNameCount++;
                        }
                        else
                        {
                            position = i;
                            return field;
                        }
                    }
                }
            }

            return null;
        }

        /// <summary>
        /// Builds the avoid list for the field lookup: trimmed, lowercased name with the data type,
        /// for each non-null field from startIndex on.
        /// </summary>
        private List<KeyValuePair<string, string>> GetFieldLinkNameAndDataType(List<FieldLink> fieldList, int startIndex)
        {
            List<KeyValuePair<string, string>> fieldLinks = new List<KeyValuePair<string, string>>();

            if (fieldList != null)
            {
                for (int i = 0; i < fieldList.Count; i++)
                {
                    if (startIndex <= i && fieldList[i] != null)
                    {
						fieldLinks.Add(new KeyValuePair<string, string>(fieldList[i].Name.ToLower().Trim(), fieldList[i].DataType));
                    }
                }
            }

            return fieldLinks;
        }

        /// <summary>
        /// Counts fields in the first list, before indexField, whose names the second list cannot
        /// account for. The caller passes the compared list first and the reference list second.
        /// Only positions listed in fieldLinkFilters count, and with no filters the result is 0.
        /// Names ignore case and surrounding spaces. Example: reference [A, B], compared [C, A],
        /// index 1 with position 0 admitted: C has no reference count, so the result is 1.
        /// </summary>
        private int GetAddedField(List<FieldLink> fieldList, List<FieldLink> otherFieldList, int indexField, List<FieldLinkFilter> fieldLinkFilters)
        {
            int nbAddedField = 0;

            // Returns 0 when either list is missing, the second list is empty, or indexField is 0.
            if (fieldList != null && otherFieldList != null && otherFieldList.Count > 0 && indexField > 0)
            {
                // Despite its name, this holds how many times each name occurs in the second list.
                // Each matching name from the first list uses up one count.
                Dictionary<string, int> otherFieldNameByDataType = new Dictionary<string, int>();
                foreach (FieldLink otherField in otherFieldList)
                {
                    string otherFieldTempName = otherField.Name.ToLower().Trim();
                    if (!otherFieldNameByDataType.ContainsKey(otherFieldTempName))
                    {
                        otherFieldNameByDataType.Add(otherFieldTempName, 1);
                    }
                    else
                    {
                        otherFieldNameByDataType[otherFieldTempName]++;
                    }
                }

                int index = 0;
                // The loop runs only when indexField lies inside the first list. Otherwise nothing
                // is counted and 0 is returned.
                while (indexField < fieldList.Count && index < indexField)
                {
                    if (fieldLinkFilters != null && fieldLinkFilters.Where(p => p.Position == index).Any())
                    {
                        string sourceFieldTempName = fieldList[index].Name.ToLower().Trim();
                        if (!otherFieldNameByDataType.ContainsKey(sourceFieldTempName))
                        {
                            otherFieldNameByDataType.Add(sourceFieldTempName, 0);
                            nbAddedField++;
                        }
                        else if (otherFieldNameByDataType[sourceFieldTempName] <= 0)
                        {
                            nbAddedField++;
                        }
                        else
                        {
                            otherFieldNameByDataType[sourceFieldTempName]--;
                        }
                    }

                    index++;
                }
            }

            return nbAddedField;
        }

        /// <summary>
        /// Counts items in the first list, before indexPair, that have no remaining same-named item
        /// in the second list. The caller passes the compared list first. Segments and groups share
        /// one name count. Segment names compare exactly, group names lowercased, and both after
        /// parenthesis stripping when considerSimilar is set. Returns 0 when indexPair is 0, either
        /// list is missing or empty, or indexPair is not below the first list's count.
        /// </summary>
        private int GetAddedSegmentGroupOrSegment(List<SegmentGroupOrSegmentLink> pairs, List<SegmentGroupOrSegmentLink> otherPairs, int indexPair, bool considerSimilar)
        {
            int nbAddedSegmentGroupOrSegment = 0;

            if (pairs != null && otherPairs != null && otherPairs.Count > 0 && indexPair > 0)
            {
                Dictionary<string, int> otherSegmentGroupOrSegmentListNameByCount = new Dictionary<string, int>();
                foreach (SegmentGroupOrSegmentLink otherSegmentGroupOrSegment in otherPairs)
                {
                    // The compared-side key is built with the same rules as the reference-side key
                    // below, so the two sides can be counted against each other.
                    string otherSegmentGroupOrSegmentTempName = otherSegmentGroupOrSegment.IsSegmentReference ? (considerSimilar ? Regex.Replace(otherSegmentGroupOrSegment.SegmentReference.Name, @"\(.*\)", string.Empty) : otherSegmentGroupOrSegment.SegmentReference.Name) : (considerSimilar ? Regex.Replace(otherSegmentGroupOrSegment.SegmentGroupReference.Name.ToLower(), @"\(.*\)", string.Empty) : otherSegmentGroupOrSegment.SegmentGroupReference.Name.ToLower());

                    if (!otherSegmentGroupOrSegmentListNameByCount.ContainsKey(otherSegmentGroupOrSegmentTempName))
                    {
                        otherSegmentGroupOrSegmentListNameByCount.Add(otherSegmentGroupOrSegmentTempName, 0);
                    }

                    otherSegmentGroupOrSegmentListNameByCount[otherSegmentGroupOrSegmentTempName]++;
                }

                // indexPair < pairs.Count does not change inside the loop, so the loop either
                // covers all items before indexPair or runs not at all.
                for (int i = 0; indexPair < pairs.Count && i < indexPair; i++)
                {
                    string sourceSegmentGroupOrSegmentTempName = pairs[i].IsSegmentReference ? pairs[i].SegmentReference.Name : pairs[i].SegmentGroupReference.Name.ToLower();
                    if (considerSimilar)
                    {
                        sourceSegmentGroupOrSegmentTempName = Regex.Replace(sourceSegmentGroupOrSegmentTempName, @"\(.*\)", string.Empty);
                    }

                    if (!otherSegmentGroupOrSegmentListNameByCount.ContainsKey(sourceSegmentGroupOrSegmentTempName))
                    {
                        otherSegmentGroupOrSegmentListNameByCount.Add(sourceSegmentGroupOrSegmentTempName, 0);
                    }

                    if (otherSegmentGroupOrSegmentListNameByCount[sourceSegmentGroupOrSegmentTempName] <= 0)
                    {
                        nbAddedSegmentGroupOrSegment++;
                    }
                    else
                    {
                        otherSegmentGroupOrSegmentListNameByCount[sourceSegmentGroupOrSegmentTempName]--;
                    }
                }
            }

            return nbAddedSegmentGroupOrSegment;
        }
    }
}
