/*
 * Holds a list of specification filters and sorts it by kind. It also keeps four lazily created,
 * string-keyed dictionaries of message, segment, data type and table filters, with helpers that
 * count or test their selected entries. The typed lists are rebuilt from Filters on every read.
 * The dictionaries are filled only by callers, and this class never copies entries from Filters
 * into them, so the two views can differ.
 */
using System.Collections.Generic;
using System.Linq;

namespace Almevan.Connectors.HL7 
{
    public class BaseSimpleSpecificationFilter
    {
        /// <summary>
        /// Backing stores for the keyed dictionaries below; each stays null until its property is
        /// first read.
        /// </summary>
        private Dictionary<string, BaseSimpleMessageFilter> _messages;
        private Dictionary<string, BaseSimpleSegmentFilter> _segments;
        private Dictionary<string, BaseSimpleDataTypeFilter> _dataTypes;
        private Dictionary<string, BaseSimpleTableFilter> _tables;

        /// <summary>
        /// Leaves Filters null; the typed list properties then return empty lists instead of
        /// throwing.
        /// </summary>
        public BaseSimpleSpecificationFilter()
        {
        }

        /// <summary>
        /// Stores the caller's list reference itself, so later changes the caller makes to that
        /// list show up in the typed views.
        /// </summary>
        public BaseSimpleSpecificationFilter(List<BaseSimpleFilter> filters)
        {
            Filters = filters;
        }

        public List<BaseSimpleFilter> Filters { get; set; }

        public List<BaseSimpleMessageFilter> MessageFilters
        {
            get
            {
                // A new list is built on each read by testing every entry's runtime type. Adding
                // to or removing from the returned list leaves Filters unchanged. Null entries
                // fail the is test and are skipped, and a null Filters yields an empty list.
                List<BaseSimpleMessageFilter> result = new List<BaseSimpleMessageFilter>();
                if (Filters != null)
                {
                    foreach (BaseSimpleFilter filter in Filters)
                    {
                        if (filter is BaseSimpleMessageFilter)
                        {
                            result.Add((BaseSimpleMessageFilter) filter);
                        }
                    }
                }
                return result;
            }
        }

        public List<BaseSimpleSegmentFilter> SegmentFilters
        {
            get
            {
                // Same scan as MessageFilters, keeping only segment filters; the result is a fresh
                // copy on each read.
                List<BaseSimpleSegmentFilter> result = new List<BaseSimpleSegmentFilter>();
                if (Filters != null)
                {
                    foreach (BaseSimpleFilter filter in Filters)
                    {
                        if (filter is BaseSimpleSegmentFilter)
                        {
                            result.Add((BaseSimpleSegmentFilter) filter);
                        }
                    }
                }
                return result;
            }
        }

        public List<BaseSimpleDataTypeFilter> DatatypeFilters
        {
            get
            {
                // Same scan, keeping only data type filters.
                List<BaseSimpleDataTypeFilter> result = new List<BaseSimpleDataTypeFilter>();
                if (Filters != null)
                {
                    foreach (BaseSimpleFilter filter in Filters)
                    {
                        if (filter is BaseSimpleDataTypeFilter)
                        {
                            result.Add((BaseSimpleDataTypeFilter) filter);
                        }
                    }
                }
                return result;
            }
        }

        public List<BaseSimpleTableFilter> TableFilters
        {
            get
            {
                // Same scan, keeping only table filters.
                List<BaseSimpleTableFilter> result = new List<BaseSimpleTableFilter>();
                if (Filters != null)
                {
                    foreach (BaseSimpleFilter filter in Filters)
                    {
                        if (filter is BaseSimpleTableFilter)
                        {
                            result.Add((BaseSimpleTableFilter) filter);
                        }
                    }
                }
                return result;
            }
        }

        #region Filters by key

        /// <summary>
        /// Gets the message filters by message structure id.
        /// </summary>
        public Dictionary<string, BaseSimpleMessageFilter> Messages
        {
            // Created on first read and then reused, so callers fill it through this property.
            // Keys use the default string comparer, which is ordinal and case-sensitive, so
            // differently cased ids are distinct entries.
            get { return _messages ?? (_messages = new Dictionary<string, BaseSimpleMessageFilter>()); }
        }

        /// <summary>
        /// Gets the segment filters by segment name.
        /// </summary>
        public Dictionary<string, BaseSimpleSegmentFilter> Segments
        {
            get { return _segments ?? (_segments = new Dictionary<string, BaseSimpleSegmentFilter>()); }
        }

        /// <summary>
        /// Gets the data type filters by data type.
        /// </summary>
        public Dictionary<string, BaseSimpleDataTypeFilter> DataTypes
        {
            get { return _dataTypes ?? (_dataTypes = new Dictionary<string, BaseSimpleDataTypeFilter>()); }
        }

        /// <summary>
        /// Gets the table filters by table id.
        /// </summary>
        public Dictionary<string, BaseSimpleTableFilter> Tables
        {
            get { return _tables ?? (_tables = new Dictionary<string, BaseSimpleTableFilter>()); }
        }

        /// <summary>
        /// Gets the number of selected message filters.
        /// </summary>
        public int SelectedMessageCount
        {
            // Counts entries whose filter has Selected set; for example, three entries with two
            // selected give 2. Reading Messages creates an empty dictionary if needed, so the
            // count is then 0. A null value stored in the dictionary would throw here.
            get { return Messages.Count(p => p.Value.Selected); }
        }

        /// <summary>
        /// Gets the number of selected segment filters.
        /// </summary>
        public int SelectedSegmentCount
        {
            get { return Segments.Count(p => p.Value.Selected); }
        }

        /// <summary>
        /// Gets the number of selected data type filters.
        /// </summary>
        public int SelectedDataTypeCount
        {
            get { return DataTypes.Count(p => p.Value.Selected); }
        }

        /// <summary>
        /// Gets the number of selected table filters.
        /// </summary>
        public int SelectedTableCount
        {
            get { return Tables.Count(p => p.Value.Selected); }
        }

        /// <summary>
        /// Indicates whether the message structure is selected.
        /// </summary>
        public bool ContainsSelectedMessageFilter(string msgStructID)
        {
            // The empty check comes first because Dictionary throws on a null key.
            // Short-circuiting keeps the indexer from running on a missing key, which would throw
            // KeyNotFoundException. The result is true only when the key is present and its filter
            // is selected.
            return !string.IsNullOrEmpty(msgStructID) && Messages.ContainsKey(msgStructID) && Messages[msgStructID].Selected;
        }

        /// <summary>
        /// Indicates whether the segment is selected.
        /// </summary>
        public bool ContainsSelectedSegmentFilter(string name)
        {
            // Same guarded lookup as ContainsSelectedMessageFilter, keyed by segment name.
            return !string.IsNullOrEmpty(name) && Segments.ContainsKey(name) && Segments[name].Selected;
        }

        /// <summary>
        /// Indicates whether the data type is selected.
        /// </summary>
        public bool ContainsSelectedDataTypeFilter(string dataType)
        {
            // Same guarded lookup, keyed by data type.
            return !string.IsNullOrEmpty(dataType) && DataTypes.ContainsKey(dataType) && DataTypes[dataType].Selected;
        }

        /// <summary>
        /// Indicates whether the table is selected.
        /// </summary>
        public bool ContainsSelectedTableFilter(string id)
        {
            // Same guarded lookup, keyed by table id.
            return !string.IsNullOrEmpty(id) && Tables.ContainsKey(id) && Tables[id].Selected;
        }

        #endregion
    }
}
