/*
 * Collects every value seen for each table id, together with the field and message it occurred in.
 * Each table maps to a pair: a ReverseEngineeringTableValueStructure recording the field
 * identifiers and messages seen, and a dictionary from value to ReverseEngineeringTableValueCount.
 * AddValue keeps the two in step by aligning the current value's counts with the structure
 * whenever the structure gains an entry or the value is new, and only then adding the count.
 */
using System.Collections.Generic;
using System.Linq;

namespace Almevan.Shared.HL7
{
    public class ReverseEngineeringTableValues
    {
        /// <summary>
        /// The pair's key is the structure shared by the table; its value maps each observed value
        /// to that value's counts.
        /// </summary>
        private Dictionary<string, KeyValuePair<ReverseEngineeringTableValueStructure, Dictionary<string, ReverseEngineeringTableValueCount>>> _tableValues;

        private Dictionary<string, KeyValuePair<ReverseEngineeringTableValueStructure, Dictionary<string, ReverseEngineeringTableValueCount>>> TableValues
        {
            get
            {
                // Recreates the dictionary if it is null, so callers can index it without
                // checking.
                if (_tableValues == null)
                {
                    _tableValues = new Dictionary<string, KeyValuePair<ReverseEngineeringTableValueStructure, Dictionary<string, ReverseEngineeringTableValueCount>>>();
                }
                return _tableValues;
            }
        }

        public ReverseEngineeringTableValues()
        {
            _tableValues = new Dictionary<string, KeyValuePair<ReverseEngineeringTableValueStructure, Dictionary<string, ReverseEngineeringTableValueCount>>>();
        }

        public bool ContainsTable(string tableId)
        {
            return !string.IsNullOrEmpty(tableId) && TableValues.ContainsKey(tableId);
        }

        public ReverseEngineeringTableValueStructure GetTableValueStructure(string tableId)
        {
            if (!ContainsTable(tableId))
                return null;

            return TableValues[tableId].Key;
        }

        public Dictionary<string, ReverseEngineeringTableValueCount> GetTableValueCount(string tableId)
        {
            if (!ContainsTable(tableId))
                return null;

            return TableValues[tableId].Value;
        }

        public Dictionary<string, int> GetTableMaxLengthEntry()
        {
            // Returns the longest non-empty value per table. Tables with no values are left out,
            // and a table whose values are all empty maps to 0; values "M", "F" and "UN" give 2.
            var list = new Dictionary<string, int>();
            foreach (var pair in TableValues)
            {
                if (pair.Value.Value.Count > 0)
                {
                    var pairList = pair.Value.Value.Where(x => !string.IsNullOrEmpty(x.Key)).ToList();
                    var max = pairList.Any() ? pairList.Max(x => x.Key.Length) : 0;
                    list.Add(pair.Key, max);
                }
            }

            return list;
        }

        public void AddValue(string tableId, string message, string segment, int field, int? component, int? subComponent, string value, int count)
        {
            // The call does nothing if any required argument is missing or field is negative;
            // message may be empty but not null.
            if (!string.IsNullOrEmpty(tableId) && message != null && !string.IsNullOrEmpty(segment) && field >= 0 && value != null)
            {
                // Zero-based indices are written one-based, so segment "PID", field 2 and
                // component 0 give "PID.3.1". A subcomponent is appended only when a component is
                // present.
                var fieldIdentifier = string.Format("{0}.{1}", segment, field + 1);
                if (component.HasValue)
                {
                    fieldIdentifier = string.Format("{0}.{1}", fieldIdentifier, component.Value + 1);
                    if (subComponent.HasValue)
                    {
                        fieldIdentifier = string.Format("{0}.{1}", fieldIdentifier, subComponent.Value + 1);
                    }
                }

                if (!TableValues.ContainsKey(tableId))
                {
                    TableValues.Add(tableId, new KeyValuePair<ReverseEngineeringTableValueStructure, Dictionary<string, ReverseEngineeringTableValueCount>>(new ReverseEngineeringTableValueStructure(), new Dictionary<string, ReverseEngineeringTableValueCount>()));
                }

                // structureChanged records whether AddMessage reported a change to the table
                // structure.
                var structureChanged = TableValues[tableId].Key.AddMessage(fieldIdentifier, message);
                if (!TableValues[tableId].Value.ContainsKey(value))
                {
                    TableValues[tableId].Value.Add(value, new ReverseEngineeringTableValueCount());
                    structureChanged = true;
                }

                // Only the current value is aligned with the grown structure; other values of the
                // table get the new entries the next time they are added.
                if (structureChanged)
                {
                    TableValues[tableId].Value[value].UpdateStructure(TableValues[tableId].Key);
                }

                // Adds count under this field identifier and message for the value.
                TableValues[tableId].Value[value].AddCount(fieldIdentifier, message, count);
            }
        }
    }
}
