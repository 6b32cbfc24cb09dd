/*
 * Converts HL7 specification filter data between two parallel model families: the Base-prefixed
 * types used on the connector side and the Simple types with SpecificationFilterType.
 * GetExportFilterTypes asks an exporter connector which filter kinds it supports and maps each one
 * through ConvertBaseSpecificationFilterType. ConvertBaseSimpleSpecificationFilter and
 * ConvertSimpleSpecificationFilter rebuild a whole filter in either direction. They walk its four
 * collections (messages, segments, data types, tables) and pass each item through a private
 * per-item converter. All members are static and keep no state, so calls may happen in any order.
 */
namespace Almevan.Connectors.HL7.Util
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using Almevan.Shared.HL7;
    using Almevan.Shared.HL7.Comparison;
    using Almevan.Connectors.Util;

    /// <summary>
    /// Provides conversion methods for specification filters.
    /// </summary>
    public class FilterUtil
    {
        #region Methods

        /// <summary>
        /// Get the types of <see cref="SpecificationFilterType"/> supported by the export connector.
        /// </summary>
        /// <param name="connector">The <see cref="ISpecificationDefinitionExporterConnector"/>.</param>
        /// <returns>A list of supported <see cref="SpecificationFilterType"/>.</returns>
        public static List<SpecificationFilterType> GetExportFilterTypes(ISpecificationDefinitionExporterConnector connector)
        {
            // A null connector gets an empty list rather than null, so callers can enumerate the
            // result without a null check.
            if (connector != null)
            {
                List<BaseSpecificationFilterType> baseSpecificationFilterTypes = connector.GetExportFilterTypes();
                // A connector that reports null is treated the same as one that supports no filter
                // kinds.
                if (baseSpecificationFilterTypes == null)
                {
                    return new List<SpecificationFilterType>();
                }
                // Each value is mapped on its own and the order is kept. For example, [Segment,
                // Table] becomes [Segment, Table], and any unrecognised value becomes Message.
                return baseSpecificationFilterTypes.Select(p => ConvertBaseSpecificationFilterType(p)).ToList();
            }
            return new List<SpecificationFilterType>();
        }

        /// <summary>
        /// Converts a <see cref="BaseSpecificationFilterType"/> to a <see cref="SpecificationFilterType"/>.
        /// </summary>
        /// <param name="baseSpecificationFilterType">A base specification filter type.</param>
        /// <returns>A <see cref="SpecificationFilterType"/>.</returns>
        public static SpecificationFilterType ConvertBaseSpecificationFilterType(BaseSpecificationFilterType baseSpecificationFilterType)
        {
            // The four named values map one to one. Any other value, such as an integer cast to
            // the enum, falls to the default and becomes Message instead of throwing, so an
            // unsupported kind cannot be told apart from Message afterwards.
            switch (baseSpecificationFilterType)
            {
                case BaseSpecificationFilterType.Message:
                    return SpecificationFilterType.Message;
                case BaseSpecificationFilterType.Segment:
                    return SpecificationFilterType.Segment;
                case BaseSpecificationFilterType.DataType:
                    return SpecificationFilterType.DataType;
                case BaseSpecificationFilterType.Table:
                    return SpecificationFilterType.Table;
                default:
                    return SpecificationFilterType.Message;
            }
        }

        /// <summary>
        /// Converts a <see cref="SpecificationFilterType"/> to a <see cref="BaseSpecificationFilterType"/>.
        /// </summary>
        /// <param name="specificationFilterType">A specification filter type.</param>
        /// <returns>A <see cref="BaseSpecificationFilterType"/>.</returns>
        public static BaseSpecificationFilterType ConvertSpecificationFilterType(SpecificationFilterType specificationFilterType)
        {
            // This mirrors ConvertBaseSpecificationFilterType, with the same Message fallback.
            // Passing any of the four named values through both methods returns the value you
            // started with.
            switch (specificationFilterType)
            {
                case SpecificationFilterType.Message:
                    return BaseSpecificationFilterType.Message;
                case SpecificationFilterType.Segment:
                    return BaseSpecificationFilterType.Segment;
                case SpecificationFilterType.DataType:
                    return BaseSpecificationFilterType.DataType;
                case SpecificationFilterType.Table:
                    return BaseSpecificationFilterType.Table;
                default:
                    return BaseSpecificationFilterType.Message;
            }
        }

        /// <summary>
        /// Converts a <see cref="BaseSimpleSpecificationFilter"/> to a <see cref="SimpleSpecificationFilter"/>.
        /// </summary>
        /// <param name="baseSimpleSpecificationFilter">A <see cref="BaseSimpleSpecificationFilter"/>.</param>
        /// <returns>A <see cref="SimpleSpecificationFilter"/>.</returns>
        public static SimpleSpecificationFilter ConvertBaseSimpleSpecificationFilter(BaseSimpleSpecificationFilter baseSimpleSpecificationFilter)
        {
            // A null filter converts to null, not to an empty filter, so callers must still check
            // the result.
            if (baseSimpleSpecificationFilter != null)
            {
                var simpleSpecificationFilter = new SimpleSpecificationFilter();

                // Messages
                foreach (KeyValuePair<string, BaseSimpleMessageFilter> kvp in baseSimpleSpecificationFilter.Messages)
                {
                    // The variable holds the converted SimpleMessageFilter, not a base object.
                    // Accessing the item throws NullReferenceException if a dictionary value is
                    // null.
                    SimpleMessageFilter baseSimpleMessageFilter = ConvertBaseSimpleMessageFilter(kvp.Value);
                    // The new entry is keyed by the converted item's MsgStructID rather than
                    // kvp.Key, so the result is keyed by that field even where a source key
                    // differed from it.
                    simpleSpecificationFilter.Messages.Add(baseSimpleMessageFilter.MsgStructID, baseSimpleMessageFilter);
                }

                // Segments
                foreach (KeyValuePair<string, BaseSimpleSegmentFilter> kvp in baseSimpleSpecificationFilter.Segments)
                {
                    // Segment items keep Selected, Name and LongName.
                    SimpleSegmentFilter simpleSegmentFilter = ConvertBaseSimpleSegmentFilter(kvp.Value);
                    // Segments are re-keyed by the item's Name.
                    simpleSpecificationFilter.Segments.Add(simpleSegmentFilter.Name, simpleSegmentFilter);
                }

                // DataTypes
                foreach (KeyValuePair<string, BaseSimpleDataTypeFilter> kvp in baseSimpleSpecificationFilter.DataTypes)
                {
                    // Data type items keep Selected, DataType and Name.
                    SimpleDataTypeFilter simpleDataTypeFilter = ConvertBaseSimpleDataTypeFilter(kvp.Value);
                    // Data types are keyed by the DataType field, not by Name.
                    simpleSpecificationFilter.DataTypes.Add(simpleDataTypeFilter.DataType, simpleDataTypeFilter);
                }

                // Tables
                foreach (KeyValuePair<string, BaseSimpleTableFilter> kvp in baseSimpleSpecificationFilter.Tables)
                {
                    // Table items also have their Type translated, in
                    // ConvertBaseSimpleTableFilter.
                    SimpleTableFilter simpleTableFilter = ConvertBaseSimpleTableFilter(kvp.Value);
                    // Tables are re-keyed by the item's Id.
                    simpleSpecificationFilter.Tables.Add(simpleTableFilter.Id, simpleTableFilter);
                }

                // The returned filter holds newly created item objects, so later changes to a
                // source item's Selected flag do not reach it.
                return simpleSpecificationFilter;
            }
            return null;
        }

        /// <summary>
        /// Copies exactly four properties: Selected, MsgStructID, MsgType and EventDesc. A property
        /// added to either class is not carried over unless it is added here and in
        /// ConvertSimpleMessageFilter.
        /// </summary>
        private static SimpleMessageFilter ConvertBaseSimpleMessageFilter(BaseSimpleMessageFilter baseSimpleMessageFilter)
        {
            var simpleMessageFilter = new SimpleMessageFilter();
            simpleMessageFilter.Selected = baseSimpleMessageFilter.Selected;
            simpleMessageFilter.MsgStructID = baseSimpleMessageFilter.MsgStructID;
            simpleMessageFilter.MsgType = baseSimpleMessageFilter.MsgType;
            simpleMessageFilter.EventDesc = baseSimpleMessageFilter.EventDesc;
            return simpleMessageFilter;
        }

        /// <summary>
        /// Copies Selected, Name and LongName. Name matters most, because the caller uses it as the
        /// dictionary key.
        /// </summary>
        private static SimpleSegmentFilter ConvertBaseSimpleSegmentFilter(BaseSimpleSegmentFilter baseSimpleSegmentFilter)
        {
            var simpleSegmentFilter = new SimpleSegmentFilter();
            simpleSegmentFilter.Selected = baseSimpleSegmentFilter.Selected;
            simpleSegmentFilter.Name = baseSimpleSegmentFilter.Name;
            simpleSegmentFilter.LongName = baseSimpleSegmentFilter.LongName;
            return simpleSegmentFilter;
        }

        /// <summary>
        /// Copies Selected, DataType and Name. The caller keys on DataType.
        /// </summary>
        private static SimpleDataTypeFilter ConvertBaseSimpleDataTypeFilter(BaseSimpleDataTypeFilter baseSimpleDataTypeFilter)
        {
            var simpleDataTypeFilter = new SimpleDataTypeFilter();
            simpleDataTypeFilter.Selected = baseSimpleDataTypeFilter.Selected;
            simpleDataTypeFilter.DataType = baseSimpleDataTypeFilter.DataType;
            simpleDataTypeFilter.Name = baseSimpleDataTypeFilter.Name;
            return simpleDataTypeFilter;
        }

        /// <summary>
        /// Same pattern as the other item converters, except that the table type comes from a
        /// different enum family.
        /// </summary>
        private static SimpleTableFilter ConvertBaseSimpleTableFilter(BaseSimpleTableFilter baseSimpleTableFilter)
        {
            var simpleTableFilter = new SimpleTableFilter();
            simpleTableFilter.Selected = baseSimpleTableFilter.Selected;
            simpleTableFilter.Id = baseSimpleTableFilter.Id;
            // Type is the only field not copied directly. TableLibraryUtil maps the base table
            // type to its counterpart, and ConvertSimpleTableFilter uses the matching reverse
            // call.
            simpleTableFilter.Type = TableLibraryUtil.ConvertBaseTableType(baseSimpleTableFilter.Type);
            simpleTableFilter.Name = baseSimpleTableFilter.Name;
            return simpleTableFilter;
        }

        /// <summary>
        /// Converts a <see cref="SimpleSpecificationFilter"/> to a <see cref="BaseSimpleSpecificationFilter"/>.
        /// </summary>
        /// <param name="simpleSpecificationFilter">A <see cref="SimpleSpecificationFilter"/>.</param>
        /// <returns>A <see cref="BaseSimpleSpecificationFilter"/>.</returns>
        public static BaseSimpleSpecificationFilter ConvertSimpleSpecificationFilter(SimpleSpecificationFilter simpleSpecificationFilter)
        {
            // Same null rule as the opposite direction: null in, null out.
            if (simpleSpecificationFilter != null)
            {
                var baseSimpleSpecificationFilter = new BaseSimpleSpecificationFilter();

                // Messages
                foreach (KeyValuePair<string, SimpleMessageFilter> kvp in simpleSpecificationFilter.Messages)
                {
                    BaseSimpleMessageFilter baseSimpleMessageFilter = ConvertSimpleMessageFilter(kvp.Value);
                    // Keyed by the converted MsgStructID, matching the key used by
                    // ConvertBaseSimpleSpecificationFilter. A filter converted one way and back
                    // therefore ends up with the same keys.
                    baseSimpleSpecificationFilter.Messages.Add(baseSimpleMessageFilter.MsgStructID, baseSimpleMessageFilter);
                }

                // Segments
                foreach (KeyValuePair<string, SimpleSegmentFilter> kvp in simpleSpecificationFilter.Segments)
                {
                    BaseSimpleSegmentFilter baseSimpleSegmentFilter = ConvertSimpleSegmentFilter(kvp.Value);
                    // Segments are keyed by Name, as in the opposite direction.
                    baseSimpleSpecificationFilter.Segments.Add(baseSimpleSegmentFilter.Name, baseSimpleSegmentFilter);
                }

                // DataTypes
                foreach (KeyValuePair<string, SimpleDataTypeFilter> kvp in simpleSpecificationFilter.DataTypes)
                {
                    BaseSimpleDataTypeFilter baseSimpleDataTypeFilter = ConvertSimpleDataTypeFilter(kvp.Value);
                    // Data types are keyed by their DataType value, as in the opposite direction.
                    baseSimpleSpecificationFilter.DataTypes.Add(baseSimpleDataTypeFilter.DataType, baseSimpleDataTypeFilter);
                }

                // Tables
                foreach (KeyValuePair<string, SimpleTableFilter> kvp in simpleSpecificationFilter.Tables)
                {
                    BaseSimpleTableFilter baseSimpleTableFilter = ConvertSimpleTableFilter(kvp.Value);
                    // Tables are keyed by Id, as in the opposite direction.
                    baseSimpleSpecificationFilter.Tables.Add(baseSimpleTableFilter.Id, baseSimpleTableFilter);
                }

                // As with the opposite conversion, the result shares no item objects with the
                // input.
                return baseSimpleSpecificationFilter;
            }
            return null;
        }

        /// <summary>
        /// Reverse of ConvertBaseSimpleMessageFilter, with the same four properties. Keep both
        /// lists in step so round trips lose nothing.
        /// </summary>
        private static BaseSimpleMessageFilter ConvertSimpleMessageFilter(SimpleMessageFilter simpleMessageFilter)
        {
            var baseSimpleMessageFilter = new BaseSimpleMessageFilter();
            baseSimpleMessageFilter.Selected = simpleMessageFilter.Selected;
            baseSimpleMessageFilter.MsgStructID = simpleMessageFilter.MsgStructID;
            baseSimpleMessageFilter.MsgType = simpleMessageFilter.MsgType;
            baseSimpleMessageFilter.EventDesc = simpleMessageFilter.EventDesc;
            return baseSimpleMessageFilter;
        }

        /// <summary>
        /// Reverse of ConvertBaseSimpleSegmentFilter.
        /// </summary>
        private static BaseSimpleSegmentFilter ConvertSimpleSegmentFilter(SimpleSegmentFilter simpleSegmentFilter)
        {
            var baseSimpleSegmentFilter = new BaseSimpleSegmentFilter();
            baseSimpleSegmentFilter.Selected = simpleSegmentFilter.Selected;
            baseSimpleSegmentFilter.Name = simpleSegmentFilter.Name;
            baseSimpleSegmentFilter.LongName = simpleSegmentFilter.LongName;
            return baseSimpleSegmentFilter;
        }

        /// <summary>
        /// Reverse of ConvertBaseSimpleDataTypeFilter.
        /// </summary>
        private static BaseSimpleDataTypeFilter ConvertSimpleDataTypeFilter(SimpleDataTypeFilter simpleDataTypeFilter)
        {
            var baseSimpleDataTypeFilter = new BaseSimpleDataTypeFilter();
            baseSimpleDataTypeFilter.Selected = simpleDataTypeFilter.Selected;
            baseSimpleDataTypeFilter.DataType = simpleDataTypeFilter.DataType;
            baseSimpleDataTypeFilter.Name = simpleDataTypeFilter.Name;
            return baseSimpleDataTypeFilter;
        }

        /// <summary>
        /// Reverse of ConvertBaseSimpleTableFilter. Only Type needs translating.
        /// </summary>
        private static BaseSimpleTableFilter ConvertSimpleTableFilter(SimpleTableFilter simpleTableFilter)
        {
            var baseSimpleTableFilter = new BaseSimpleTableFilter();
            baseSimpleTableFilter.Selected = simpleTableFilter.Selected;
            baseSimpleTableFilter.Id = simpleTableFilter.Id;
            // TableLibraryUtil.ConvertTableType is the inverse counterpart of the
            // ConvertBaseTableType call used when importing.
            baseSimpleTableFilter.Type = TableLibraryUtil.ConvertTableType(simpleTableFilter.Type);
            baseSimpleTableFilter.Name = simpleTableFilter.Name;
            return baseSimpleTableFilter;
        }

        #endregion Methods
    }
}
