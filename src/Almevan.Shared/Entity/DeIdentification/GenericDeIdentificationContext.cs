#region Using Directives

using System;
using System.Collections.Generic;
using System.Linq;

#endregion

namespace Almevan.Shared.Entity.DeIdentification
{
    /// <summary>
    /// Context that encapsulates all the intermediary state of the de-identification process
    /// Allows state to be stored across operations when required
    /// </summary>
    public class GenericDeIdentificationContext
    {
        private VariableContext _variableContext;

        public virtual PersistentDictionary<DeIdentificationFieldGroupIdentifierBase, DeIdentificationValueDictionary> ProcessedElements
        {
            get
            {
                if (_processedElements == null)
                {

                    _processedElements = new GenericPersistentDictionary(GenericPersistentDictionary.GetDefaultPath(), PersistentDictionarySaveFrequency.Never, new DeIdentificationValueDictionaryProvider());
                }
                return _processedElements;
            }
            set { _processedElements = value; }
        }
        protected PersistentDictionary<DeIdentificationFieldGroupIdentifierBase, DeIdentificationValueDictionary> _processedElements;

        public bool IsProcessedElementsInstantiated { get { return _processedElements != null; } }


        /// <summary>
        /// Internal object (ValueBag) that stores the list of variable values for the current iteration of the transformation
        /// </summary>
        public VariableContext VariableContext
        {
            get
            {
                if (_variableContext == null) { _variableContext = new VariableContext(); }
                return _variableContext;
            }
            set
            {
                _variableContext = value;
            }
        }

        /// <summary>
        /// A dictionary where keys represent old complex IDs and values new complex id.
        /// We could store @C1 => @C1.1 but storing the integer 1 => 1 is more efficient (less storage and easier equality comparison)
        /// </summary>
        public Dictionary<int, int> ProcessedComplexIdValue
        {
            get
            {
                if (_processedComplexIdValue == null) { _processedComplexIdValue = new Dictionary<int, int>(); }
                return _processedComplexIdValue;
            }
            set
            {
                _processedComplexIdValue = value;
            }
        }
        private Dictionary<int, int> _processedComplexIdValue;

        /// <summary>
        /// Returns the number of Ids (they can be repeated}
        /// </summary>
        /// <returns></returns>
        public int GetDistinctIdCount()
        {
            if (_processedElements == null)
            {
                return 0;
            }

            return ProcessedElements.Count;
        }
    }

    /// <summary>
    /// This is a dictionary that should be used to stored values associated with ID fields (no need to determine the type explicitly, it will recognize it's an ID field
    /// Values is a dictionary where keys represent variable names (variable names are not case sensitive: @Prenom == @prenom) and values a list of associated strings
    /// Each time a function requires a new value, it increments the index.
    /// 
    /// A correspondance key is only used for the variables that are ids
    /// </summary>
    public class DeIdentificationValueDictionary
    {
        /// <summary>
        /// Variables that are IDs can be defined in two distinct ways:
        ///  1) Cascade:        If they are IDs, they will come in predetermined order (order in which they were previously generated.
        ///  2) Correspondance: If they are IDs, instead of using the next value they will look up the value they previously had and return
        ///                     the corresponding random/static value
        /// </summary>
        public Dictionary<string, Dictionary<string, int>> Correspondances
        {
            get
            {
                if (_correspondances == null) { _correspondances = new Dictionary<string, Dictionary<string, int>>(); }
                return _correspondances;
            }
            set
            {
                _correspondances = value;
            }
        }

        private Dictionary<string, Dictionary<string, int>> _correspondances;

        /// <summary>
        /// Values of the variables
        /// </summary>
        public Dictionary<string, List<object>> Values
        {
            get
            {
                if (_values == null) { _values = new Dictionary<string, List<object>>(); }
                return _values;
            }
            set
            {
                _values = value;
            }
        }
        private Dictionary<string, List<object>> _values;

        /// <summary>
        /// How many times the variable value has been used
        /// </summary>
        private Dictionary<string, int> VariableUsages
        {
            get
            {
                if (_variableUsages == null) { _variableUsages = new Dictionary<string, int>(); }
                return _variableUsages;
            }
        }
        private Dictionary<string, int> _variableUsages;

        /// <summary>
        /// Reset the usage indexes  to retrieve the same variable values in the same order
        /// </summary>
        public void ResetVariableUsage()
        {
            _variableUsages = Values.ToDictionary(e => e.Key, e => 0);
        }

        /// <summary>
        /// Verify if there is already a next value we could return
        /// </summary>
        /// <param name="variableName"></param>
        /// <param name="isId"></param>
        /// <param name="originalValue"></param>
        /// <returns></returns>
        public bool ContainsValue(string variableName, bool isId, string originalValue)
        {
            if (_variableUsages == null) { ResetVariableUsage(); }

            //Standardize
            variableName = StandardizeVariableName(variableName);
            originalValue = originalValue ?? "";

            if (Values.ContainsKey(variableName) && VariableUsages.ContainsKey(variableName))
            {
                if (isId)
                {
                    if (Correspondances.ContainsKey(variableName) && Correspondances[variableName].ContainsKey(originalValue) && Correspondances[variableName][originalValue] >= 0 && Values[variableName].Count > Correspondances[variableName][originalValue])
                    {
                        return true;
                    }
                    else
                    {
                        return false;
                    }
                }
                else
                {
                    if (VariableUsages[variableName] >= 0 && Values[variableName].Count > VariableUsages[variableName])
                    {
                        return true;
                    }
                }
            }

            return false;
        }

        /// <summary>
        /// Retrieve the next available value.
        /// 
        /// If the variable you are retrieving is an Id and its original value is known, it returns the corresponding previously returned value.
        /// Otherwise it returns the next value for the variable.
        /// </summary>
        /// <param name="variableName"></param>
        /// <returns></returns>
        public object RetrieveValue(string variableName, bool isId, string originalValue)
        {
            //Standardize
            variableName = StandardizeVariableName(variableName);
            originalValue = originalValue ?? "";

            //By default return an empty string
			object value = string.Empty;
            if (Values.ContainsKey(variableName) && VariableUsages.ContainsKey(variableName))
            {
                if (isId)
                {
                    if (Correspondances.ContainsKey(variableName) && Correspondances[variableName].ContainsKey(originalValue) && Correspondances[variableName][originalValue] >= 0 && Values[variableName].Count > Correspondances[variableName][originalValue])
                    {
                        value = Values[variableName][Correspondances[variableName][originalValue]];
                        VariableUsages[variableName]++;
                    }
                }
                else
                {
                    if (VariableUsages[variableName] >= 0 && Values[variableName].Count > VariableUsages[variableName])
                    {
                        value = Values[variableName][VariableUsages[variableName]];
                        VariableUsages[variableName]++;
                    }
                }
            }

            return value;
        }

        /// <summary>
        /// Add a value to the variable
        /// OriginalValue is required for ID type fields
        /// </summary>
        /// <param name="variableName"></param>
        public void AddValue(string variableName, object newValue, bool isId, string originalValue)
        {
            //Stadardize the variable name
            variableName = StandardizeVariableName(variableName);
            originalValue = originalValue ?? "";

            //If the variable do not exists, add it
            if (!Values.ContainsKey(variableName))
            {
                Values.Add(variableName, new List<object>());
                VariableUsages.Add(variableName, 0);
                if (isId) { Correspondances.Add(variableName, new Dictionary<string, int>()); }
            }

            //Add the value
            Values[variableName].Add(newValue);
            VariableUsages[variableName]++;
            if (isId && !Correspondances[variableName].ContainsKey(originalValue))
            {
                Correspondances[variableName].Add(originalValue, Values[variableName].Count - 1);
            }
        }


        /// <summary>
        /// Standardize the name so @prenom and @PRENOM are the same variable
        /// </summary>
        /// <param name="variableName"></param>
        /// <returns></returns>
        private string StandardizeVariableName(string variableName)
        {
            return (variableName == null) ? "" : variableName.Trim().ToLowerInvariant();
        }
    }
}
