using System.Collections.Generic;

namespace Almevan.Shared.HL7.Util
{
    /// <summary>
    /// The values generated for each variable of a message generator, by original value, so that the same original value
    /// is replaced by the same generated value throughout a generation.
    /// </summary>
    public class MessageGeneratorValueDictionary
    {
        private readonly Dictionary<string, Dictionary<string, object>> _values = new Dictionary<string, Dictionary<string, object>>();

        /// <summary>
        /// Whether a value was generated for the original value with the variable.
        /// </summary>
        public bool ContainsValue(string variableId, string originalValue)
        {
            return _values.TryGetValue(variableId ?? string.Empty, out Dictionary<string, object> values) && values.ContainsKey(originalValue ?? string.Empty);
        }

        /// <summary>
        /// Gets the value generated for the original value with the variable, null when there is none.
        /// </summary>
        public object GetValue(string variableId, string originalValue)
        {
            return _values.TryGetValue(variableId ?? string.Empty, out Dictionary<string, object> values) && values.TryGetValue(originalValue ?? string.Empty, out object value) ? value : null;
        }

        /// <summary>
        /// Sets the value generated for the original value with the variable.
        /// </summary>
        public void ReplaceValue(string variableId, string originalValue, object generatedValue)
        {
            if (!_values.TryGetValue(variableId ?? string.Empty, out Dictionary<string, object> values))
            {
                values = new Dictionary<string, object>();
                _values[variableId ?? string.Empty] = values;
            }
            values[originalValue ?? string.Empty] = generatedValue;
        }

        /// <summary>
        /// Forgets all the values generated.
        /// </summary>
        public void ResetValues()
        {
            _values.Clear();
        }
    }
}
