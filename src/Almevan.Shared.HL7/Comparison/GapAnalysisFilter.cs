/*
 * Holds the filter settings used when two specifications are compared. It keeps dictionaries of
 * message, segment, data type, table and field-table filters, plus one set of difference attribute
 * types per element kind. Every public collection getter creates an empty collection on first
 * read, so the private fields may stay null while callers never get null back. The copy
 * constructor gives the new instance new filter objects and new attribute sets. Field-table
 * filters are also indexed by TableId1 and by TableId2 in two private lookups, which are built
 * from FieldTables when first needed and dropped whenever FieldTables is replaced.
 */
using Almevan.Shared.Comparison;
using System.Collections.Generic;

namespace Almevan.Shared.HL7.Comparison
{
    /// <summary>
    /// Contains filters to apply when specifications are compared
    /// </summary>
    public class GapAnalysisFilter
    {
        #region Internal properties
        /// <summary>
        /// Message filters keyed by the id passed to ContainsMessageFilter and GetMessageFilter.
        /// This stays null until Messages is read or set, or until the copy constructor fills it
        /// from a source that had one.
        /// </summary>
        private Dictionary<string, MessageFilter> _messages;

        private Dictionary<string, SegmentFilter> _segments;

        private Dictionary<string, DataTypeFilter> _dataTypes;

        private Dictionary<string, TableFilter> _tables;

        /// <summary>
        /// Field-table filters keyed by their own dictionary key. The TableId1 and TableId2 lookups
        /// are derived from this dictionary and are not stored anywhere else.
        /// </summary>
        private Dictionary<string, FieldTableFilter> _fieldTables;

        /// <summary>
        /// Lookup from TableId1 to every FieldTableFilter in FieldTables with that TableId1.
        /// DictFieldTables1 builds it, and the FieldTables setter resets it to null.
        /// </summary>
        private Dictionary<string, List<FieldTableFilter>> _dictFieldTables1;

        /// <summary>
        /// Lookup from TableId2 to every FieldTableFilter in FieldTables with that TableId2.
        /// DictFieldTables2 builds it, and the FieldTables setter resets it to null.
        /// </summary>
        private Dictionary<string, List<FieldTableFilter>> _dictFieldTables2;

        /// <summary>
        /// These attribute-type sets are private auto-properties that back the public properties of
        /// the same name without the underscore. Those public getters replace a null set with an
        /// empty one.
        /// </summary>
        private HashSet<DifferenceAttributeType> _messageAttributes { get; set; }

        private HashSet<DifferenceAttributeType> _segmentGroupLinkAttributes { get; set; }

        /// <summary>
        /// Without an access modifier this member defaults to private, like its neighbours.
        /// </summary>
        HashSet<DifferenceAttributeType> _segmentAttributes { get; set; }

        private HashSet<DifferenceAttributeType> _segmentLinkAttributes { get; set; }

        private HashSet<DifferenceAttributeType> _dataTypeAttributes { get; set; }

        private HashSet<DifferenceAttributeType> _fieldLinkAttributes { get; set; }

        private HashSet<DifferenceAttributeType> _tableAttributes { get; set; }

        private HashSet<DifferenceAttributeType> _tableEntryAttributes { get; set; }
        #endregion

        /// <summary>
        /// Create a new empty instance of <see cref="GapAnalysisFilter"/> class
        /// </summary>
        public GapAnalysisFilter()
        { }

        /// <summary>
        /// Create a new copy of the instance passed as parameter <see cref="GapAnalysisFilter"/> class
        /// </summary>
        /// <param name="copy">The instance to copy</param>
        public GapAnalysisFilter(GapAnalysisFilter copy)
        {
            // With a null argument, every field stays null and the result matches the
            // parameterless constructor. The getters then supply empty collections on first read.
            if (null != copy)
            {
                // A source field that is null stays null here rather than becoming an empty
                // dictionary. Either way the getters behave the same.
                if (null != copy._messages)
                {
                    this._messages = new Dictionary<string, MessageFilter>();
                    foreach (var kvp in copy._messages)
                    {
                        // Each value goes through MessageFilter's copy constructor, so the new
                        // dictionary holds new filter objects under the same string keys, not the
                        // source's instances.
                        this._messages.Add(kvp.Key, new MessageFilter(kvp.Value));
                    }
                }

                if (null != copy._segments)
                {
                    this._segments = new Dictionary<string, SegmentFilter>();
                    foreach (var kvp in copy._segments)
                    {
                        this._segments.Add(kvp.Key, new SegmentFilter(kvp.Value));
                    }
                }

                if (null != copy._dataTypes)
                {
                    this._dataTypes = new Dictionary<string, DataTypeFilter>();
                    foreach (var kvp in copy._dataTypes)
                    {
                        this._dataTypes.Add(kvp.Key, new DataTypeFilter(kvp.Value));
                    }
                }

                if (null != copy._tables)
                {
                    this._tables = new Dictionary<string, TableFilter>();
                    foreach (var kvp in copy._tables)
                    {
                        this._tables.Add(kvp.Key, new TableFilter(kvp.Value));
                    }
                }

                // Only the field-table dictionary is copied, not the two TableId lookups. Those
                // stay null and are rebuilt from the copied entries on the first field-table
                // lookup.
                if (null != copy._fieldTables)
                {
                    this._fieldTables = new Dictionary<string, FieldTableFilter>();
                    foreach (var kvp in copy._fieldTables)
                    {
                        this._fieldTables.Add(kvp.Key, new FieldTableFilter(kvp.Value));
                    }
                }

                // Each attribute set is rebuilt by adding the source's members one at a time. The
                // copy and the source can then change independently.
                if (null != copy._messageAttributes)
                {
                    this._messageAttributes = new HashSet<DifferenceAttributeType>();
                    foreach (var kvp in copy._messageAttributes)
                    {
                        this._messageAttributes.Add(kvp);
                    }
                }

                if (null != copy._segmentGroupLinkAttributes)
                {
                    this._segmentGroupLinkAttributes = new HashSet<DifferenceAttributeType>();
                    foreach (var kvp in copy._segmentGroupLinkAttributes)
                    {
                        this._segmentGroupLinkAttributes.Add(kvp);
                    }
                }

                if (null != copy._segmentAttributes)
                {
                    this._segmentAttributes = new HashSet<DifferenceAttributeType>();
                    foreach (var kvp in copy._segmentAttributes)
                    {
                        this._segmentAttributes.Add(kvp);
                    }
                }

                if (null != copy._segmentLinkAttributes)
                {
                    this._segmentLinkAttributes = new HashSet<DifferenceAttributeType>();
                    foreach (var kvp in copy._segmentLinkAttributes)
                    {
                        this._segmentLinkAttributes.Add(kvp);
                    }
                }

                if (null != copy._dataTypeAttributes)
                {
                    this._dataTypeAttributes = new HashSet<DifferenceAttributeType>();
                    foreach (var kvp in copy._dataTypeAttributes)
                    {
                        this._dataTypeAttributes.Add(kvp);
                    }
                }

                if (null != copy._fieldLinkAttributes)
                {
                    this._fieldLinkAttributes = new HashSet<DifferenceAttributeType>();
                    foreach (var kvp in copy._fieldLinkAttributes)
                    {
                        this._fieldLinkAttributes.Add(kvp);
                    }
                }

                if (null != copy._tableAttributes)
                {
                    this._tableAttributes = new HashSet<DifferenceAttributeType>();
                    foreach (var kvp in copy._tableAttributes)
                    {
                        this._tableAttributes.Add(kvp);
                    }
                }

                if (null != copy._tableEntryAttributes)
                {
                    this._tableEntryAttributes = new HashSet<DifferenceAttributeType>();
                    foreach (var kvp in copy._tableEntryAttributes)
                    {
                        this._tableEntryAttributes.Add(kvp);
                    }
                }
            }
        }

        #region Public properties
        /// <summary>
        /// Field-table filters keyed by their own key. The getter creates an empty dictionary when
        /// the field is null, and the setter keeps the caller's instance rather than a copy.
        /// </summary>
        public Dictionary<string, FieldTableFilter> FieldTables
        {
            get
            {
                if (null == _fieldTables)
                {
                    _fieldTables = new Dictionary<string, FieldTableFilter>();
                }
                return _fieldTables;
            }
            set
            {
                _fieldTables = value;
                // Resetting both lookups makes the next ContainsFieldTableFilter1/2 or
                // GetFieldTableFilter1/2 call rebuild them from the new dictionary. Adding entries
                // to the dictionary returned by the getter does not reset them.
                _dictFieldTables1 = null;
                _dictFieldTables2 = null;
            }
        }

        /// <summary>
        /// Same lazy pattern as the other attribute sets. Assigning null is allowed, and the next
        /// read returns a new empty set that is then kept.
        /// </summary>
        public HashSet<DifferenceAttributeType> MessageAttributes
        {
            get
            {
                if (null == _messageAttributes)
                {
                    _messageAttributes = new HashSet<DifferenceAttributeType>();
                }
                return _messageAttributes;
            }
            set
            {
                _messageAttributes = value;
            }
        }

        public HashSet<DifferenceAttributeType> SegmentGroupLinkAttributes
        {
            get
            {
                if (null == _segmentGroupLinkAttributes)
                {
                    _segmentGroupLinkAttributes = new HashSet<DifferenceAttributeType>();
                }
                return _segmentGroupLinkAttributes;
            }
            set
            {
                _segmentGroupLinkAttributes = value;
            }
        }

        public HashSet<DifferenceAttributeType> SegmentAttributes
        {
            get
            {
                if (null == _segmentAttributes)
                {
                    _segmentAttributes = new HashSet<DifferenceAttributeType>();
                }
                return _segmentAttributes;
            }
            set
            {
                _segmentAttributes = value;
            }
        }

        public HashSet<DifferenceAttributeType> SegmentLinkAttributes
        {
            get
            {
                if (null == _segmentLinkAttributes)
                {
                    _segmentLinkAttributes = new HashSet<DifferenceAttributeType>();
                }
                return _segmentLinkAttributes;
            }
            set
            {
                _segmentLinkAttributes = value;
            }
        }

        public HashSet<DifferenceAttributeType> DataTypeAttributes
        {
            get
            {
                if (null == _dataTypeAttributes)
                {
                    _dataTypeAttributes = new HashSet<DifferenceAttributeType>();
                }
                return _dataTypeAttributes;
            }
            set
            {
                _dataTypeAttributes = value;
            }
        }

        public HashSet<DifferenceAttributeType> FieldLinkAttributes
        {
            get
            {
                if (null == _fieldLinkAttributes)
                {
                    _fieldLinkAttributes = new HashSet<DifferenceAttributeType>();
                }
                return _fieldLinkAttributes;
            }
            set
            {
                _fieldLinkAttributes = value;
            }
        }

        public HashSet<DifferenceAttributeType> TableAttributes
        {
            get
            {
                if (null == _tableAttributes)
                {
                    _tableAttributes = new HashSet<DifferenceAttributeType>();
                }
                return _tableAttributes;
            }
            set
            {
                _tableAttributes = value;
            }
        }

        public HashSet<DifferenceAttributeType> TableEntryAttributes
        {
            get
            {
                if (null == _tableEntryAttributes)
                {
                    _tableEntryAttributes = new HashSet<DifferenceAttributeType>();
                }
                return _tableEntryAttributes;
            }
            set
            {
                _tableEntryAttributes = value;
            }
        }

        /// <summary>
        /// Fast access to <see cref="MessageFilter"/>
        /// </summary>
        public Dictionary<string, MessageFilter> Messages
        {
            // When the field is null, reading creates and keeps an empty dictionary. So even a
            // ContainsMessageFilter call on a new instance leaves a dictionary behind.
            get
            {
                if (null == _messages)
                {
                    _messages = new Dictionary<string, MessageFilter>();
                }
                return _messages;
            }
            set
            {
                // Stores the given dictionary itself. Later changes the caller makes to it are
                // seen by this filter, and the reverse.
                _messages = value;
            }
        }
        /// <summary>
        /// Fast access to <see cref="SegmentFilter"/>
        /// </summary>
        public Dictionary<string, SegmentFilter> Segments
        {
            get
            {
                if (null == _segments)
                {
                    _segments = new Dictionary<string, SegmentFilter>();
                }
                return _segments;
            }
            set
            {
                _segments = value;
            }
        }

        /// <summary>
        /// Fast access to <see cref="DataTypeFilter"/>
        /// </summary>
        public Dictionary<string, DataTypeFilter> DataTypes
        {
            get
            {
                if (null == _dataTypes)
                {
                    _dataTypes = new Dictionary<string, DataTypeFilter>();
                }
                return _dataTypes;
            }
            set
            {
                _dataTypes = value;
            }
        }

        /// <summary>
        /// Fast access to <see cref="TableFilter"/>
        /// </summary>
        public Dictionary<string, TableFilter> Tables
        {
            get
            {
                if (null == _tables)
                {
                    _tables = new Dictionary<string, TableFilter>();
                }
                return _tables;
            }
            set
            {
                _tables = value;
            }
        }

        /// <summary>
        /// Groups FieldTables entries by TableId1. For example, entries a (TableId1 "X", TableId2
        /// "Y"), b ("X", "Z") and c ("W", empty) give { "X": [a, b] }. Entry c is left out because
        /// it has an empty id.
        /// </summary>
        private Dictionary<string, List<FieldTableFilter>> DictFieldTables1
        {
            get
            {
                // The lookup is rebuilt when it is null or empty. A lookup that already has keys
                // is returned as is, without checking FieldTables for entries added since it was
                // built.
                if (null == _dictFieldTables1 || _dictFieldTables1.Count == 0)
                {
                    _dictFieldTables1 = new Dictionary<string, List<FieldTableFilter>>();

                    foreach (var kvp in FieldTables)
                    {
                        // Both ids must be non-empty, so a filter naming only one side never
                        // appears in either lookup. The same check in DictFieldTables2 makes both
                        // lookups hold the same entries.
                        if (!string.IsNullOrEmpty(kvp.Value.TableId1) && !string.IsNullOrEmpty(kvp.Value.TableId2))
                        {
                            if (!_dictFieldTables1.ContainsKey(kvp.Value.TableId1))
                            {
                                // The first filter seen for a TableId1 creates its list, and later
                                // ones with that id are appended. The list order follows the
                                // enumeration order of FieldTables.
                                _dictFieldTables1[kvp.Value.TableId1] = new List<FieldTableFilter>();
                            }
                            _dictFieldTables1[kvp.Value.TableId1].Add(kvp.Value);
                        }
                    }
                }

                return _dictFieldTables1;
            }
        }

        /// <summary>
        /// The same grouping as DictFieldTables1 but keyed by TableId2. In the example above it
        /// gives { "Y": [a], "Z": [b] }.
        /// </summary>
        private Dictionary<string, List<FieldTableFilter>> DictFieldTables2
        {
            get
            {
                // As with DictFieldTables1, a lookup that is null or has no keys is rebuilt from
                // FieldTables on each access.
                if (null == _dictFieldTables2 || _dictFieldTables2.Count == 0)
                {
                    _dictFieldTables2 = new Dictionary<string, List<FieldTableFilter>>();

                    foreach (var kvp in FieldTables)
                    {
                        if (!string.IsNullOrEmpty(kvp.Value.TableId1) && !string.IsNullOrEmpty(kvp.Value.TableId2))
                        {
                            if (!_dictFieldTables2.ContainsKey(kvp.Value.TableId2))
                            {
                                _dictFieldTables2[kvp.Value.TableId2] = new List<FieldTableFilter>();
                            }
                            _dictFieldTables2[kvp.Value.TableId2].Add(kvp.Value);
                        }
                    }
                }

                return _dictFieldTables2;
            }
        }
        #endregion

        #region Public methods

        /// <summary>
        /// returns true if for msgStructID a <see cref="MessageFilter"/> exists
        /// </summary>
        /// <param name="msgStructID">msgStructID which could exists in dictionary</param>
        public bool ContainsMessageFilter(string msgStructID)
        {
            // Goes through the Messages getter, so it never runs against a null dictionary. A null
            // msgStructID makes Dictionary.ContainsKey throw ArgumentNullException.
            return Messages.ContainsKey(msgStructID);
        }

        /// <summary>
        /// returns true if for name a <see cref="SegmentFilter"/> exists
        /// </summary>
        /// <param name="name">name which could exists in dictionary</param>
        public bool ContainsSegmentFilter(string name)
        {
            // Reads through the Segments getter, which creates the dictionary if needed. A null
            // name makes ContainsKey throw.
            return Segments.ContainsKey(name);
        }

        /// <summary>
        /// returns true if for dataType a <see cref="DataTypeFilter"/> exists
        /// </summary>
        /// <param name="dataType">dataType which could exists in dictionary</param>
        public bool ContainsDataTypeFilter(string dataType)
        {
            // Reads through the DataTypes getter, which creates the dictionary if needed. A null
            // dataType makes ContainsKey throw.
            return DataTypes.ContainsKey(dataType);
        }

        /// <summary>
        /// returns true if for id a <see cref="TableFilter"/> exists
        /// </summary>
        /// <param name="id">id which could exists in dictionary</param>
        public bool ContainsTableFilter(string id)
        {
            // Reads through the Tables getter, which creates the dictionary if needed. A null id
            // makes ContainsKey throw.
            return Tables.ContainsKey(id);
        }

        /// <summary>
        /// returns true if for id a <see cref="FieldTableFilter"/> exists
        /// </summary>
        /// <param name="id">id which could exists in dictionary</param>
        public bool ContainsFieldTableFilter1(string id)
        {
            // The id is matched against TableId1 values, not against the FieldTables keys. Reading
            // DictFieldTables1 may first rebuild that lookup.
            return DictFieldTables1.ContainsKey(id);
        }

        /// <summary>
        /// returns true if for id a <see cref="FieldTableFilter"/> exists
        /// </summary>
        /// <param name="id">id which could exists in dictionary</param>
        public bool ContainsFieldTableFilter2(string id)
        {
            // The id is matched against TableId2 values, not against the FieldTables keys. Reading
            // DictFieldTables2 may first rebuild that lookup.
            return DictFieldTables2.ContainsKey(id);
        }

        /// <summary>
        /// gets <see cref="MessageFilter"/> for msgStructID
        /// </summary>
        /// <param name="msgStructID">msgStructD for which <see cref="MessageFilter"/> is retrieved</param>
        /// <returns>the <see cref="MessageFilter"/> if it exists, null otherwise</returns>
        public MessageFilter GetMessageFilter(string msgStructID)
        {
            // The key check runs before the indexer, so a missing id returns null instead of
            // throwing KeyNotFoundException.
            if (ContainsMessageFilter(msgStructID))
            {
                return Messages[msgStructID];
            }
            return null;
        }

        /// <summary>
        /// gets <see cref="SegmentFilter"/> for name
        /// </summary>
        /// <param name="name">name for which <see cref="SegmentFilter"/> is retrieved</param>
        /// <returns>the <see cref="SegmentFilter"/> if it exists, null otherwise</returns>
        public SegmentFilter GetSegmentFilter(string name)
        {
            // Returns null when no SegmentFilter exists for the name, rather than letting the
            // indexer throw.
            if (ContainsSegmentFilter(name))
            {
                return Segments[name];
            }
            return null;
        }

        /// <summary>
        /// gets <see cref="DataTypeFilter"/> for dataType
        /// </summary>
        /// <param name="dataType">dataType for which <see cref="DataTypeFilter"/> is retrieved</param>
        /// <returns>the <see cref="DataTypeFilter"/> if it exists, null otherwise</returns>
        public DataTypeFilter GetDataTypeFilter(string dataType)
        {
            // Returns null when no DataTypeFilter exists for the data type, rather than letting
            // the indexer throw.
            if (ContainsDataTypeFilter(dataType))
            {
                return DataTypes[dataType];
            }
            return null;
        }

        /// <summary>
        /// gets <see cref="TableFilter"/> for id
        /// </summary>
        /// <param name="id">id for which <see cref="TableFilter"/> is retrieved</param>
        /// <returns>the <see cref="TableFilter"/> if it exists, null otherwise</returns>
        public TableFilter GetTableFilter(string id)
        {
            // Returns null when no TableFilter exists for the id, rather than letting the indexer
            // throw.
            if (ContainsTableFilter(id))
            {
                return Tables[id];
            }
            return null;
        }

        /// <summary>
        /// gets the <see cref="FieldTableFilter"/> list for id
        /// </summary>
        /// <param name="id">id for which <see cref="FieldTableFilter"/> is retrieved</param>
        /// <returns>the <see cref="FieldTableFilter"/> list if it exists, null otherwise</returns>
        public List<FieldTableFilter> GetFieldTableFilter1(string id)
        {
            // Checks the TableId1 lookup first so that a missing id returns null instead of
            // throwing.
            if (ContainsFieldTableFilter1(id))
            {
                // Returns the list object held by the lookup. Changing that list changes later
                // results until the lookup is rebuilt, and it does not change FieldTables.
                return DictFieldTables1[id];
            }
            return null;
        }

        /// <summary>
        /// gets the <see cref="FieldTableFilter"/> list for id
        /// </summary>
        /// <param name="id">id for which <see cref="FieldTableFilter"/> is retrieved</param>
        /// <returns>the <see cref="FieldTableFilter"/> list if it exists, null otherwise</returns>
        public List<FieldTableFilter> GetFieldTableFilter2(string id)
        {
            if (ContainsFieldTableFilter2(id))
            {
                // Returns the list held by the TableId2 lookup. Its filters are the same objects
                // stored in FieldTables, grouped by TableId2.
                return DictFieldTables2[id];
            }
            return null;
        }

        #endregion
    }
}
