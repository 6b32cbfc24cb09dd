using System.Collections.Generic;

namespace Almevan.Shared.HL7
{
    /// <summary>
    /// Look-ups in dictionaries.
    /// </summary>
    public static class DictionaryUtil
    {
        /// <summary>
        /// Gets the value of the key, or the default value of its type when the dictionary is null or lacks the key.
        /// </summary>
        public static TValue GetValueOrDefault<TKey, TValue>(IDictionary<TKey, TValue> dictionary, TKey key)
        {
            return dictionary != null && key != null && dictionary.TryGetValue(key, out TValue value) ? value : default(TValue);
        }
    }
}
