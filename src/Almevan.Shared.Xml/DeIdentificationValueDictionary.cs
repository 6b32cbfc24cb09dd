/*
 * Keeps replacement values per variable name so de-identification can hand them out again. Values
 * holds each variable's replacement list, and Correspondances maps an identifier's original value
 * to an index in that list. A private counter per variable acts as the read cursor for other
 * variables. AddValue fills the lists, ResetVariableUsage rewinds the cursors, ContainsValue
 * checks and RetrieveValue reads.
 */
namespace Almevan.Shared.Xml
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Xml.Serialization;

    public class DeIdentificationValueDictionary
    {
        /// <summary>
        /// Per variable, maps an original value to an index into that variable's Values list; only
        /// variables first added with isId true get an entry.
        /// </summary>
        private Dictionary<string, Dictionary<string, int>> _correspondances;
        private Dictionary<string, List<object>> _values;
        /// <summary>
        /// Per variable, the next Values index for non-identifier reads; AddValue and every
        /// successful read, identifier reads included, also increment it.
        /// </summary>
        private Dictionary<string, int> _variableUsages;

        public Dictionary<string, Dictionary<string, int>> Correspondances
        {
            get
            {
                if (this._correspondances == null)
                {
                    this._correspondances = new Dictionary<string, Dictionary<string, int>>();
                }

                return this._correspondances;
            }
            set
            {
                this._correspondances = value;
            }
        }

        public Dictionary<string, List<object>> Values
        {
            get
            {
                if (this._values == null)
                {
                    this._values = new Dictionary<string, List<object>>();
                }

                return this._values;
            }
            set
            {
                this._values = value;
            }
        }

        private Dictionary<string, int> VariableUsages
        {
            get
            {
                if (this._variableUsages == null)
                {
                    this._variableUsages = new Dictionary<string, int>();
                }

                return _variableUsages;
            }
        }

        /// <summary>
        /// Rebuilds the counters as one zero per Values key. AddValue leaves each counter equal to
        /// its list length (two adds give counter 2 and Count 2), so sequential reads find nothing
        /// until this runs.
        /// </summary>
        public void ResetVariableUsage()
        {
            this._variableUsages = this.Values.ToDictionary(p => p.Key, p => 0);
        }

        public bool ContainsValue(string variableName, bool isId, string originalValue)
        {
            // A null counter map, as on an instance loaded from storage, is rewound so that
            // sequential reads start at index 0.
            if (this._variableUsages == null)
            {
                this.ResetVariableUsage();
            }

            if (this.Values.ContainsKey(variableName) && this.VariableUsages.ContainsKey(variableName))
            {
                if (isId)
                {
                    if (this.Correspondances.ContainsKey(variableName)
                        && this.Correspondances[variableName].ContainsKey(originalValue)
                        && this.Correspondances[variableName][originalValue] >= 0
                        && this.Values[variableName].Count > this.Correspondances[variableName][originalValue]
                    )
                    {
                        return true;
                    }
                }
                else if (this.VariableUsages[variableName] >= 0
                    && this.Values[variableName].Count > this.VariableUsages[variableName]
                )
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Returns String.Empty whenever ContainsValue would be false. Identifier reads repeat the
        /// same mapped index. Other reads consume values, so with values A, B and counter 0,
        /// successive calls yield A, B, then String.Empty.
        /// </summary>
        public object RetrieveValue(string variableName, bool isId, string originalValue)
        {
            object value = String.Empty;

            // There is no lazy rewind here: with a null counter map the getter creates an empty
            // one and this check fails.
            if (this.Values.ContainsKey(variableName) && this.VariableUsages.ContainsKey(variableName))
            {
                if (isId)
                {
                    if (this.Correspondances.ContainsKey(variableName)
                        && this.Correspondances[variableName].ContainsKey(originalValue)
                        && this.Correspondances[variableName][originalValue] >= 0
                        && this.Values[variableName].Count > this.Correspondances[variableName][originalValue]
                    )
                    {
                        value = this.Values[variableName][this.Correspondances[variableName][originalValue]];
                        this.VariableUsages[variableName]++;
                    }
                }
                else if (this.VariableUsages[variableName] >= 0 && this.Values[variableName].Count > this.VariableUsages[variableName])
                {
                    value = this.Values[variableName][this.VariableUsages[variableName]];
                    this.VariableUsages[variableName]++;
                }
            }

            return value;
        }

        public void AddValue(string variableName, object newValue, bool isId, string originalValue)
        {
            if (!this.Values.ContainsKey(variableName))
            {
                this.Values.Add(variableName, new List<object>());
                this.VariableUsages.Add(variableName, 0);
                // Correspondances exists for a variable only if its first add had isId true, and
                // the lookup below relies on that.
                if (isId)
                {
                    this.Correspondances.Add(variableName, new Dictionary<string, int>());
                }
            }

            this.Values[variableName].Add(newValue);
            this.VariableUsages[variableName]++;

            // Only an original value's first appearance is mapped; adding X and then Y for 'a'
            // keeps both values but maps 'a' to 0.
            if (isId && !this.Correspondances[variableName].ContainsKey(originalValue))
            {
                this.Correspondances[variableName].Add(originalValue, (this.Values[variableName].Count - 1));
            }
        }
    }
}
