/*
 * Keeps a map from each table value to the messages it was seen in. It parses this map from a text
 * form and writes it back out with ToString. AddMessage grows the map without duplicates, and
 * GetFieldStructure reads an entry by its position. ToString sorts keys and messages, so for input
 * that parses, a parse followed by ToString gives a normalized, sorted version of that input.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Almevan.Shared.HL7
{
    /// <summary>
    /// Structure for Table values
    /// Format schemat: Value[Message1,Message2,Message3];Value2[Message2]
    /// </summary>
    public class ReverseEngineeringTableValueStructure
    {

        /// <summary>
        /// Key is the table value and the list holds message names. It is only reached through
        /// Structure, which recreates it if it is null.
        /// </summary>
        private Dictionary<string, List<string>> _structure;

        /// <summary>
        /// Create empty structure
        /// </summary>
        public ReverseEngineeringTableValueStructure()
        {
            _structure = new Dictionary<string, List<string>>();
        }

        /// <summary>
        /// Create strucure from input string
        /// </summary>
        /// <param name="structure">Structure in format: Value[Message1,Message2,Message3];Value2[Message2]</param>
        public ReverseEngineeringTableValueStructure(string structure)
            : this()
        {
            if (!string.IsNullOrEmpty(structure))
            {
                foreach (var valData in structure.Split(';'))
                {
                    // An entry without '[' gives -1, and an entry starting with '[' has an empty
                    // value. Both fail the idx > 0 test and are skipped silently.
                    int idx = valData.IndexOf('[');
                    if (idx > 0 && idx < valData.Length)
                    {
                        var value = valData.Substring(0, idx);
                        // Dictionary.Add throws ArgumentException when the same value appears
                        // twice, for example "A[x];A[y]".
                        _structure.Add(value, new List<string>());
                        // For "A[m1,m2]" the text after '[' is "m1,m2]". Trimming gives "m1,m2",
                        // which is then split into m1 and m2. "A[]" gives one empty-string
                        // message.
                        foreach (var message in valData.Substring(idx + 1).Trim(new[] { '[', ']' }).Split(','))
                        {
                            _structure[value].Add(message);
                        }
                    }
                }
            }
        }

        public Dictionary<string, List<string>> Structure
        {
            get
            {
                if (_structure == null)
                    _structure = new Dictionary<string, List<string>>();
                return _structure;
            }
        }

        /// <summary>
        /// The position follows the dictionary's enumeration order. An index out of range returns
        /// its own number as the key with an empty list, so index 5 on three entries gives ("5",
        /// []).
        /// </summary>
        public KeyValuePair<string, List<string>> GetFieldStructure(int indexField)
        {
            if (indexField >= 0 && Structure.Count > indexField)
            {
                return Structure.ElementAt(indexField);
            }
            return new KeyValuePair<string, List<string>>(indexField.ToString(), new List<string>());
        }

        /// <summary>
        /// Returns true if either the field or the message was newly added, and false for an empty
        /// field, a null message or a message already there. An empty message is accepted.
        /// </summary>
        public bool AddMessage(string field, string message)
        {
            var res = false;
            if (!string.IsNullOrEmpty(field) && message != null)
            {
                if (!Structure.ContainsKey(field))
                {
                    Structure.Add(field, new List<string>());
                    res = true;
                }
                if (!Structure[field].Contains(message))
                {
                    Structure[field].Add(message);
                    res = true;
                }
            }
            return res;
        }

        public override string ToString()
        {
            var str = new System.Text.StringBuilder();
            // Keys and messages are sorted with the default string comparer, so {B:[y,x], A:[z]}
            // produces "A[z];B[x,y]".
            foreach (var key in Structure.Keys.OrderBy(p => p))
            {
                var valArray = String.Join(",", Structure[key].OrderBy(p => p).ToArray());
                // The ';' separator goes in only once the builder already holds text, so the first
                // entry has no leading separator.
                str.AppendFormat("{0}{1}[{2}]", str.Length > 0 ? ";" : String.Empty, key, valArray);
            }
            return str.ToString();
        }
    }
}
