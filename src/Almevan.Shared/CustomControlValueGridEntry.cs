/*
 * Stores one grid row as a map from column name to cell text; the dictionary is created only when
 * the property is read or set, or a value is set.
 */
using System.Collections.Generic;
using Newtonsoft.Json;

namespace Almevan.Shared
{
    /// <summary>
    /// A row of a custom control grid value: the value of each custom column by column name.
    /// </summary>
    public class CustomControlValueGridEntry : ICustomColumnEntryModel
    {
        #region Fields

        private Dictionary<string, string> _customPropertyValues;

        #endregion

        #region Constructors

        public CustomControlValueGridEntry() { }

        /// <summary>
        /// The dictionary is copied; strings are immutable, so the two rows are independent.
        /// </summary>
        public CustomControlValueGridEntry(CustomControlValueGridEntry copy)
        {
            if (copy != null && copy._customPropertyValues != null)
            {
                CustomPropertyValues = new Dictionary<string, string>(copy._customPropertyValues);
            }
        }

        #endregion

        #region Properties

        [JsonProperty]
        public Dictionary<string, string> CustomPropertyValues
        {
            get
            {
                if (_customPropertyValues == null)
                {
                    _customPropertyValues = new Dictionary<string, string>();
                }
                return _customPropertyValues;
            }
            set { _customPropertyValues = value; }
        }

        #endregion

        #region Methods

        /// <summary>
        /// Returns an empty string for a null key, a missing dictionary or an absent column, and
        /// never creates the dictionary, so reading a row does not change it.
        /// </summary>
        public string GetCustomPropertyValue(string key)
        {
            string value;
            return key != null && _customPropertyValues != null && _customPropertyValues.TryGetValue(key, out value) ? value : string.Empty;
        }

        /// <summary>
        /// Overwrites any value already stored for the key; a null key makes Dictionary throw
        /// ArgumentNullException.
        /// </summary>
        public void SetCustomPropertyValue(string key, string value)
        {
            CustomPropertyValues[key] = value;
        }

        #endregion
    }
}
