/*
 * Counts how often one table value occurred, grouped by field identifier and by message. It can be
 * built from a compact string in which fields are separated by ';' and per-message counts by ','.
 * The slots in that string follow the order of a ReverseEngineeringTableValueStructure.
 * UpdateStructure adds zero entries for every field and message of a structure, AddCount
 * increments entries, and ToString writes the same ';' and ',' shape with keys sorted.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Almevan.Shared.Util;

namespace Almevan.Shared.HL7
{
    public class ReverseEngineeringTableValueCount
    {
        /// <summary>
        /// The outer key is a field identifier, the inner key a message, and the value an
        /// occurrence count.
        /// </summary>
        private Dictionary<string, Dictionary<string, int>> _count;

        public ReverseEngineeringTableValueCount()
        {
            _count = new Dictionary<string, Dictionary<string, int>>();
        }

        public ReverseEngineeringTableValueCount(ReverseEngineeringTableValueStructure structure, string count)
            : this()
        {
            if (!string.IsNullOrEmpty(count) && structure != null)
            {
                // Given a structure whose two fields have messages [A,B] and [C], the string
                // "3,0;5" yields {A:3,B:0} for the first field and {C:5} for the second.
                var splitFields = count.Split(';');

                // The loop runs over the structure's fields, not the split parts: missing trailing
                // parts read as empty and extra parts are ignored.
                for (int i = 0; i < structure.Structure.Count; i++)
                {
                    var splitFieldStructure = structure.GetFieldStructure(i);
                    var splitMessages = splitFields.Length > i ?
                            splitFields[i] : string.Empty;

                    Dictionary<string, int> tableValueCountField = null;
                    // Reuses the inner dictionary when the structure yields a field key that has
                    // already been seen.
                    if (_count.ContainsKey(splitFieldStructure.Key))
                    {
                        tableValueCountField = _count[splitFieldStructure.Key];
                    }
                    else
                    {
                        tableValueCountField = new Dictionary<string, int>();

                        _count.Add(splitFieldStructure.Key, tableValueCountField);
                    }

                    var splitCount = !string.IsNullOrEmpty(splitMessages) ?
                        splitMessages.Split(',') : new string[0];
                    var subIndex = 0;
                    foreach (var message in splitFieldStructure.Value)
                    {
                        var splitInnerCount = splitCount.Length > subIndex ?
                            splitCount[subIndex] : string.Empty;
                        // An empty slot, as in "3,,2", adds no entry for that message, so the
                        // message is absent rather than 0.
                        if (!string.IsNullOrEmpty(splitInnerCount))
                        {
                            tableValueCountField.Add(message, FormatUtil.TryParseInt(splitInnerCount));
                        }

                        subIndex++;
                    }
                }
            }
        }

        public Dictionary<string, Dictionary<string, int>> Count
        {
            get
            {
                // Recreates the dictionary if it is null, so the helpers below can index Count
                // directly.
                if (_count == null)
                {
                    _count = new Dictionary<string, Dictionary<string, int>>();
                }

                return _count;
            }
        }

        public bool ContainsField(string field)
        {
            return !string.IsNullOrEmpty(field)
                && Count.ContainsKey(field)
                && Count[field] != null;
        }

        public bool HasFieldCount(string field)
        {
            // True only when some message count is positive; a field whose entries are all 0
            // reports no count.
            if (!string.IsNullOrEmpty(field))
            {
                if (Count.ContainsKey(field))
                {
                    var countField = Count[field];
                    if (countField != null)
                    {
                        foreach (var pair in countField)
                        {
                            if (pair.Value > 0)
                                return true;
                        }
                    }
                }
            }

            return false;
        }

        public int GetFieldCount(string field)
        {
            var count = 0;
            if (ContainsField(field))
            {
                foreach (var pair in Count[field])
                {
                    count += pair.Value;
                }
            }

            return count;
        }

        public int GetMessageCount(string field, string message)
        {
            // Returns 0 both for an unknown message and for an absent field.
            if (ContainsField(field) && message != null && Count[field].ContainsKey(message))
            {
                return Count[field][message];
            }

            return 0;
        }

        /// <summary>
        /// Adds missing fields and messages with count 0 and leaves existing counts untouched, so
        /// it can be called again as the structure grows.
        /// </summary>
        public void UpdateStructure(ReverseEngineeringTableValueStructure structure)
        {
            if (structure != null)
            {
                foreach (var pair in structure.Structure)
                {
                    if (!Count.ContainsKey(pair.Key))
                    {
                        Count[pair.Key] = new Dictionary<string, int>();
                    }

                    foreach (var message in pair.Value)
                    {
                        if (!Count[pair.Key].ContainsKey(message))
                        {
                            Count[pair.Key][message] = 0;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Creates the field and message entries on first use and then adds to them:
        /// AddCount("PID.3", "A", 2) called twice leaves 4.
        /// </summary>
        public void AddCount(string field, string message, int count)
        {
            if (!Count.ContainsKey(field))
            {
                Count[field] = new Dictionary<string, int>();
            }
            if (!Count[field].ContainsKey(message))
            {
                Count[field][message] = 0;
            }

            Count[field][message] += count;
        }

        public override string ToString()
        {
            var text = string.Empty;
            if (_count != null)
            {
                // Fields are sorted by key and messages by name, so the output does not depend on
                // insertion order.
                var keys = _count.Keys.OrderBy(p => p).ToList();
                var list = new string[keys.Count];
                for (int i = 0; i < keys.Count; i++)
                {
                    var key = keys[i];
                    // A field with no positive count becomes an empty part: X {A:0} and Y {C:1,
                    // B:2} give ";2,1".
                    if (HasFieldCount(key))
                    {
                        var subList = _count[key].OrderBy(m => m.Key).Select(m => m.Value.ToString());
                        list[i] = string.Join(",", subList.ToArray());
                    }
                    else
                    {
                        list[i] = string.Empty;
                    }
                }

                text = string.Join(";", list);
            }

            return text;
        }
    }
}
