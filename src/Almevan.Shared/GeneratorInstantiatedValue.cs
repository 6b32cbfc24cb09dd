/*
 * Pairs a generated string value with the list of variable values behind it. The list is created
 * only when first read, so ContainsVariableValue can answer without creating it.
 */
using System.Collections.Generic;

namespace Almevan.Shared
{

    public class GeneratorInstantiatedValue
    {

        #region FIELDS

        private List<object> _variableValues;

        #endregion


        #region CONSTRUCTORS

        public GeneratorInstantiatedValue() { }
        public GeneratorInstantiatedValue(string value)
        {
            Value = value;
        }

        #endregion


        #region PROPERTIES

        public string Value { get; set; }

        public List<object> VariableValues { get { if (_variableValues == null) { _variableValues = new List<object>(); } return _variableValues; } }
        public bool ContainsVariableValue { get { return _variableValues != null && VariableValues.Count > 0; } }

        #endregion


        #region METHODS

        public List<string> GetStringVariableValues()
        {
            var result = new List<string>();
            if (ContainsVariableValue)
            {
                foreach (var value in VariableValues)
                {
                    // Null entries become empty strings, so the result keeps one entry per
                    // variable value, in the same order.
                    result.Add(value != null ? value.ToString() : string.Empty);
                }
            }
            return result;
        }

        #endregion

    }

}
