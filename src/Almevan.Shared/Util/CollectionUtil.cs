using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace Almevan.Shared.Util
{
    public static class CollectionUtil
    {
        public static List<T> GetListFromEnumerator<T>(this IEnumerator enumerator)
        {
            List<T> valuesList = new List<T>();
            enumerator.Reset();
            while (enumerator.MoveNext())
            {
                valuesList.Add((T)enumerator.Current);
            }
            return valuesList;
        }

        public static Dictionary<TKey, TValue> GetDictionary<TKey, TValue, TElement>(this IEnumerable<TElement> elements, Func<TElement, TKey> keyGetter, Func<TElement, TValue> valueGetter)
        {
            var dictionary = new Dictionary<TKey, TValue>();
            foreach (TElement element in elements)
            {
                var key = keyGetter(element);
                var value = valueGetter(element);
                if (key != null)
                {
                    dictionary[key] = value;
                }
            }
            return dictionary;
        }

        public static bool CompareSimilar(this List<List<string>> valuesList, List<List<string>> otherValuesList)
        {
            bool atLeastOneMatch = false;
            if (valuesList != null && otherValuesList != null)
            {
                for (var i = 0; i < valuesList.Count; i++)
                {
                    var values = valuesList[i];
                    bool found = false;
                    for (var j = 0; !found && j < otherValuesList.Count; j++)
                    {
                        var otherValues = otherValuesList[j];
                        if (values.Count != otherValues.Count)
                        {
                            // Breaking early in the event where the other list contains less values compared to the original (i.e. two arrays without a parent)
                            return false;
                        }
                        var match = CompareMatch(values, otherValues);
                        if (match == MatchType.ParitalMatch)
                        {
                            // Breaking early in the event where the other list contains less values compared to the original (i.e. contains empty placeholders)
                            return false;
                        }
                        if (match == MatchType.AllMatch)
                        {
                            // Found
                            otherValuesList.Remove(otherValues);
                            found = true;
                            atLeastOneMatch = true;
                        }
                    }
                }
            }
            return atLeastOneMatch;
        }

        public static MatchType CompareMatch(List<string> values, List<string> otherValues)
        {
            if (values == null && otherValues == null)
            {
                return MatchType.AllMatch;
            }
            if (values != null && otherValues != null && values.Count == otherValues.Count)
            {
                if (values.Count == 0)
                {
                    return MatchType.AllMatch;
                }
                bool atLeastOneMatch = false;
                for (var j = 0; j < values.Count; j++)
                {
                    var value = values[j];
                    var otherValue = otherValues[j];
                    if ((value == null && otherValue == null) || (value != null && value.Equals(otherValue)))
                    {
                        if (j > 0 && !atLeastOneMatch)
                        {
                            return MatchType.ParitalMatch; // Some of the first values are not matched. Break immediately
                        }
                        atLeastOneMatch = true;
                        continue; // Found a match
                    }
                    // Not a match
                    if (atLeastOneMatch)
                    {
                        // Already found a match and the next fields didn't match
                        return MatchType.ParitalMatch;
                    }
                }
                return atLeastOneMatch ? MatchType.AllMatch : MatchType.NoMatch;
            }
            return MatchType.NoMatch;
        }

        public static bool IsNullOrEmpty(this ICollection values)
        {
            return values == null || values.Count == 0;
        }

        /// <summary>
        /// Returns the value of the key, or the default value when the dictionary does not hold the key.
        /// </summary>
        public static TValue GetValueOrDefault<TKey, TValue>(this IDictionary<TKey, TValue> dictionary, TKey key, TValue defaultValue = default(TValue))
        {
            TValue value;
            return dictionary != null && key != null && dictionary.TryGetValue(key, out value) ? value : defaultValue;
        }

        /// <summary>
        /// Returns the entries of the dictionary as a list of key/value pairs (e.g. a data source with Key and Value members).
        /// </summary>
        public static List<KeyValuePair<TKey, TValue>> ToKVPs<TKey, TValue>(this IDictionary<TKey, TValue> dictionary)
        {
            return dictionary != null ? dictionary.ToList() : new List<KeyValuePair<TKey, TValue>>();
        }

        /// <summary>
        /// Adds the entries of the other dictionary to the dictionary; a key it already holds takes the other's value.
        /// </summary>
        public static void MergeWith<TKey, TValue>(this IDictionary<TKey, TValue> dictionary, IDictionary<TKey, TValue> other)
        {
            if (dictionary != null && other != null)
            {
                foreach (KeyValuePair<TKey, TValue> entry in other)
                {
                    dictionary[entry.Key] = entry.Value;
                }
            }
        }
    }
}
