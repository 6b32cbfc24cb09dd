/*
 * Holds selectable filters for every message, segment, data type and table of one HL7
 * specification, keyed by the specification's own keys. Selection changes go through the
 * ChangeSelection methods, which report whether anything changed. The Cascade methods use that
 * report to walk from a message down to its segments, from segments and data types to their data
 * types, and to the referenced tables. The cascade only ever selects and never deselects. Three
 * flags are not kept on the object but read from and saved to the shared application settings, so
 * every instance sees the same values.
 */
using System.Collections.Generic;
using System.Linq;

using Almevan.Shared.HL7.Specification;
using Almevan.Shared.Table;


namespace Almevan.Shared.HL7.Comparison
{
    public class SimpleSpecificationFilter
    {
        #region Constructors

        public SimpleSpecificationFilter()
        {
        }

        /// <summary>
        /// Creates one filter per entry in each of the four specification collections, all with the
        /// same initial selection. The specification's Fields collection feeds the DataTypes
        /// dictionary. With a null specification all four dictionaries stay empty.
        /// </summary>
        public SimpleSpecificationFilter(LibraryDocument libraryDocument, HL7.Specification.SpecificationDefinition specificationDefinition, bool selectElement)
        {
            LibraryDocument = libraryDocument;
            SpecificationDefinition = specificationDefinition;

            if (SpecificationDefinition != null)
            {
                foreach (var messageDefinition in SpecificationDefinition.Messages)
                    Messages.Add(messageDefinition.Key, new SimpleMessageFilter(messageDefinition.Value, selectElement));

                foreach (var segmentDefinition in SpecificationDefinition.Segments)
                    Segments.Add(segmentDefinition.Key, new SimpleSegmentFilter(segmentDefinition.Value, selectElement));

                foreach (var fieldDefinition in SpecificationDefinition.Fields)
                    DataTypes.Add(fieldDefinition.Key, new SimpleDataTypeFilter(fieldDefinition.Value, selectElement));

                foreach (var tableDefinition in SpecificationDefinition.Tables)
                    Tables.Add(tableDefinition.Key, new SimpleTableFilter(tableDefinition.Value, selectElement));
            }
        }

        /// <summary>
        /// LibraryDocument and SpecificationDefinition are shared by reference. The four filter
        /// dictionaries are rebuilt with copied filters, so selection changes on the copy leave the
        /// source untouched. The backing fields are read directly, so a dictionary the source never
        /// created stays null instead of being created empty. ExportDescription and ImportMode are
        /// not copied.
        /// </summary>
        public SimpleSpecificationFilter(SimpleSpecificationFilter copy)
        {
            if (copy != null)
            {
                LibraryDocument = copy.LibraryDocument;
                SpecificationDefinition = copy.SpecificationDefinition;

                if (copy._messages != null)
                {
                    _messages = new Dictionary<string, SimpleMessageFilter>();
                    foreach (var messageDefinition in copy._messages)
                        _messages.Add(messageDefinition.Key, new SimpleMessageFilter(messageDefinition.Value));
                }

                if (copy._segments != null)
                {
                    _segments = new Dictionary<string, SimpleSegmentFilter>();
                    foreach (var segmentDefinition in copy._segments)
                        _segments.Add(segmentDefinition.Key, new SimpleSegmentFilter(segmentDefinition.Value));
                }

                if (copy._dataTypes != null)
                {
                    _dataTypes = new Dictionary<string, SimpleDataTypeFilter>();
                    foreach (var dataType in copy._dataTypes)
                        _dataTypes.Add(dataType.Key, new SimpleDataTypeFilter(dataType.Value));
                }

                if (copy._tables != null)
                {
                    _tables = new Dictionary<string, SimpleTableFilter>();
                    foreach (var tableDefinition in copy._tables)
                        _tables.Add(tableDefinition.Key, new SimpleTableFilter(tableDefinition.Value));
                }
            }
        }
        #endregion Constructors

        #region Public Properties

        public LibraryDocument LibraryDocument { get; set; }

        public HL7.Specification.SpecificationDefinition SpecificationDefinition { get; set; }

        public bool ExportDescription { get; set; } = false;

        public ImportElementMode ImportMode { get; set; }

        /// <summary>
        /// Reads and writes the shared application settings, not this object. Each set saves the
        /// settings at once, so the change applies to every instance and persists.
        /// </summary>
        public bool IncludeComponentsAndSubComponentsInSegmentTable
        {
            get => ApplicationContext.Instance.AppSettings.GetAppSettingsEntry<bool>(AppSettingType.SpecificationFilterIncludeComponentsAndSubComponentsInSegmentTable, false, false);
            set
            {
                ApplicationContext.Instance.AppSettings.SetAppSettingsEntry(AppSettingType.SpecificationFilterIncludeComponentsAndSubComponentsInSegmentTable, value);
                ApplicationContext.Instance.SaveAppSettings();
            }
        }
        
        public bool ExcludeIgnoredElements
        {
            get => ApplicationContext.Instance.AppSettings.GetAppSettingsEntry<bool>(AppSettingType.SpecificationFilterExcludeIgnoredElements, false, false);
            set
            {
                ApplicationContext.Instance.AppSettings.SetAppSettingsEntry(AppSettingType.SpecificationFilterExcludeIgnoredElements, value);
                ApplicationContext.Instance.SaveAppSettings();
            }
        }

        public bool AppendExtraContentColumnsToMainGrid
        {
            get => ApplicationContext.Instance.AppSettings.GetAppSettingsEntry<bool>(AppSettingType.SpecificationFilterAppendExtraContentColumnsToMainGrid, false, false);
            set
            {
                ApplicationContext.Instance.AppSettings.SetAppSettingsEntry(AppSettingType.SpecificationFilterAppendExtraContentColumnsToMainGrid, value);
                ApplicationContext.Instance.SaveAppSettings();
            }
        }

        /// <summary>
        /// Checks messages, then segments, then data types, then tables, and returns at the first
        /// selected filter. It is false when all four are empty. Reading the dictionaries through
        /// their getters creates any that are still null.
        /// </summary>
        public bool ContainsSelectedElement
        {
            get
            {
                foreach (var message in Messages)
                    if (message.Value.Selected)
                        return true;

                foreach (var segment in Segments)
                    if (segment.Value.Selected)
                        return true;

                foreach (var dataType in DataTypes)
                    if (dataType.Value.Selected)
                        return true;

                foreach (var table in Tables)
                    if (table.Value.Selected)
                        return true;

                return false;
            }
        }

        /// <summary>
        /// Created empty on first read. Assigning null is allowed, and the next read replaces it
        /// with a new empty dictionary.
        /// </summary>
        public Dictionary<string, SimpleMessageFilter> Messages
        {
            get { return _messages ?? (_messages = new Dictionary<string, SimpleMessageFilter>()); }
            set { _messages = value; }
        }

        public Dictionary<string, SimpleSegmentFilter> Segments
        {
            get { return _segments ?? (_segments = new Dictionary<string, SimpleSegmentFilter>()); }
            set { _segments = value; }
        }

        public Dictionary<string, SimpleDataTypeFilter> DataTypes
        {
            get { return _dataTypes ?? (_dataTypes = new Dictionary<string, SimpleDataTypeFilter>()); }
            set { _dataTypes = value; }
        }

        public Dictionary<string, SimpleTableFilter> Tables
        {
            get { return _tables ?? (_tables = new Dictionary<string, SimpleTableFilter>()); }
            set { _tables = value; }
        }

        #endregion

        #region Public Methods

        /// <summary>
        /// False for a null or empty id, for an id with no filter, and for an unselected filter.
        /// </summary>
        public bool ContainsSelectedMessageFilter(string msgStructID)
        {
            return (string.IsNullOrEmpty(msgStructID) == false && Messages.ContainsKey(msgStructID)) && Messages[msgStructID].Selected;
        }

        public bool ContainsSelectedSegmentFilter(string name)
        {
            return (string.IsNullOrEmpty(name) == false && Segments.ContainsKey(name)) && Segments[name].Selected;
        }

        public bool ContainsSelectedDataTypeFilter(string dataType)
        {
            return (string.IsNullOrEmpty(dataType) == false && DataTypes.ContainsKey(dataType) && DataTypes[dataType].Selected);
        }

        public bool ContainsSelectedTableFilter(string id)
        {
            return (string.IsNullOrEmpty(id) == false && Tables.ContainsKey(id) && Tables[id].Selected);
        }

        /// <summary>
        /// Change message fitler selection, return true if message filter has been modified.
        /// </summary>
        public bool ChangeSelectionMessageFilter(string msgStructID, bool selected)
        {
            // Returns false both for an unknown id and when the filter already has the requested
            // state. The cascades rely on this second case to stop revisiting elements.
            if ((string.IsNullOrEmpty(msgStructID) == false && Messages.ContainsKey(msgStructID)) && Messages[msgStructID].Selected != selected)
            {
                Messages[msgStructID].Selected = selected;
                return true;
            }

            return false;
        }

        /// <summary>
        /// Change selection of the segment filter, return true if the segment filter has been modified.
        /// </summary>
        public bool ChangeSelectionSegmentFilter(string name, bool selected)
        {
            if ((string.IsNullOrEmpty(name) == false && Segments.ContainsKey(name)) && Segments[name].Selected != selected)
            {
                Segments[name].Selected = selected;
                return true;
            }
            return false;
        }

        /// <summary>
        /// Change selection of the data type filter, return true if the data type filter has been modified.
        /// </summary>
        public bool ChangeSelectionDataTypeFilter(string dataType, bool selected)
        {
            if ((string.IsNullOrEmpty(dataType) == false && DataTypes.ContainsKey(dataType)) && DataTypes[dataType].Selected != selected)
            {
                DataTypes[dataType].Selected = selected;
                return true;
            }
            return false;
        }

        /// <summary>
        /// Change selection of the table filter, return true if the table filter has been modified.
        /// </summary>
        public bool ChangeSelectionTableFilter(string id, bool selected)
        {
            if ((string.IsNullOrEmpty(id) == false && Tables.ContainsKey(id)) && Tables[id].Selected != selected)
            {
                Tables[id].Selected = selected;
                return true;
            }
            return false;
        }

        /// <summary>
        /// The result is a new list in dictionary enumeration order, but it holds the same filter
        /// objects, so changing Selected on an item changes this filter.
        /// </summary>
        public List<SimpleMessageFilter> GetSelectedMessages()
        {
            return Messages.Where(p => p.Value.Selected).Select(p => p.Value).ToList();
        }

        public List<SimpleSegmentFilter> GetSelectedSegments()
        {
            return Segments.Where(p => p.Value.Selected).Select(p => p.Value).ToList();
        }

        public List<SimpleDataTypeFilter> GetSelectedDataTypes()
        {
            return DataTypes.Where(p => p.Value.Selected).Select(p => p.Value).ToList();
        }

        public List<SimpleTableFilter> GetSelectedTables()
        {
            return Tables.Where(p => p.Value.Selected).Select(p => p.Value).ToList();
        }

        /// <summary>
        /// Selects every segment linked from the message. Only segments that were not yet selected
        /// are cascaded further. For example, if PID is already selected, its data types are not
        /// walked again. With no specification, or a message id it does not know, nothing happens.
        /// </summary>
        public void CascadeMessageSelection(string message)
        {
            var messageDefinition = SpecificationDefinition?.GetMessage(message);
            foreach (var segmentLink in (messageDefinition?.GetAllSegmentLink() ?? new List<SegmentLink>()))
            {
                if (ChangeSelectionSegmentFilter(segmentLink.Name, true))
                    CascadeSegmentSelection(segmentLink.Name);
            }
        }

        public void CascadeSegmentSelection(string segment)
        {
            var segmentDefinition = SpecificationDefinition?.GetSegment(segment);
            if (segmentDefinition is not null)
            {
                if (segmentDefinition.FieldReferences is not null)
                {
                    foreach (var fieldLink in segmentDefinition.FieldReferences)
                    {
                        // A data type is expanded only when this call switched it from unselected
                        // to selected. A data type reached a second time, even through a cycle of
                        // references, is not walked again, and one without a filter entry is never
                        // expanded.
                        if (ChangeSelectionDataTypeFilter(fieldLink.DataType, true))
                            CascadeDataTypeSelection(fieldLink.DataType);
                        // Tables are leaves: selecting one never triggers further cascading, and
                        // its return value is not needed.
                        if (!string.IsNullOrEmpty(fieldLink.Table))
                            ChangeSelectionTableFilter(fieldLink.Table, true);
                    }
                }
            }
        }

        /// <summary>
        /// Works like the segment cascade, but follows the field references of a composite data
        /// type's definition. The recursion depth is therefore bounded by the number of distinct
        /// data types.
        /// </summary>
        public void CascadeDataTypeSelection(string dataType)
        {
            var dataTypeDefinition = SpecificationDefinition?.GetField(dataType);

            if (dataTypeDefinition is not null)
            {
                if (dataTypeDefinition.FieldReferences is not null)
                {
                    foreach (var fieldLink in dataTypeDefinition.FieldReferences)
                    {
                        if (ChangeSelectionDataTypeFilter(fieldLink.DataType, true))
                            CascadeDataTypeSelection(fieldLink.DataType);
                        if (!string.IsNullOrEmpty(fieldLink.Table))
                            ChangeSelectionTableFilter(fieldLink.Table, true);
                    }
                }
            }
        }

        #endregion Public Methods

        #region Private Fields

        /// <summary>
        /// Backing fields for the four dictionaries. They stay null until the public getter, the
        /// specification constructor or the copy constructor creates them.
        /// </summary>
        private Dictionary<string, SimpleMessageFilter> _messages;
        private Dictionary<string, SimpleSegmentFilter> _segments;
        private Dictionary<string, SimpleDataTypeFilter> _dataTypes;
        private Dictionary<string, SimpleTableFilter> _tables;

        #endregion
    }
}
