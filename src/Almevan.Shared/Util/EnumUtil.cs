/*
 * Parses strings into enum values and toggles bits in flag enums. It keeps per-type dictionaries,
 * filled on first use, that map strings to boxed enum values. Each dictionary holds one of three
 * kinds of key: member names, the results of a GetValue extension method, or the results of a
 * GetDisplayName extension method; Description requests share the display-name cache. GetValues
 * builds and caches these maps, and the TryParse and Exists methods look strings up in them. Flag
 * enums are parsed separately through Enum.Parse.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace Almevan.Shared.Util
{
    public static class EnumUtil
    {
        #region Flags

        /// <summary>
        /// Caches whether each type carries [Flags], so the attribute is read once per type. The
        /// lazily created dictionaries are not locked themselves; callers marked Synchronized
        /// serialize access to them.
        /// </summary>
        private static Dictionary<Type, bool> _flagsOrNot;
        private static Dictionary<Type, bool> FlagsOrNot
        {
            get
            {
                if (_flagsOrNot == null)
                {
                    _flagsOrNot = new Dictionary<Type, bool>();
                }
                return _flagsOrNot;
            }
        }

        #endregion

        #region Parsing

        /// <summary>
        /// Maps each enum type to a dictionary from member name (aliases included) to boxed value.
        /// </summary>
        private static Dictionary<Type, Dictionary<string, object>> _enumEnums;

        /// <summary>
        /// Maps each enum type to a dictionary from GetValue extension result to boxed value.
        /// </summary>
        private static Dictionary<Type, Dictionary<string, object>> _enumValues;

        /// <summary>
        /// Maps each enum type to a dictionary from GetDisplayName extension result to boxed value;
        /// Description requests use this cache as well.
        /// </summary>
        private static Dictionary<Type, Dictionary<string, object>> _enumDisplayNames;

        private static Dictionary<Type, Dictionary<string, object>> EnumEnums
        {
            get
            {
                if (_enumEnums == null)
                {
                    _enumEnums = new Dictionary<Type, Dictionary<string, object>>();
                }
                return _enumEnums;
            }
        }

        private static Dictionary<Type, Dictionary<string, object>> EnumValues
        {
            get
            {
                if (_enumValues == null)
                {
                    _enumValues = new Dictionary<Type, Dictionary<string, object>>();
                }
                return _enumValues;
            }
        }

        private static Dictionary<Type, Dictionary<string, object>> EnumDisplayNames
        {
            get
            {
                if (_enumDisplayNames == null)
                {
                    _enumDisplayNames = new Dictionary<Type, Dictionary<string, object>>();
                }
                return _enumDisplayNames;
            }
        }

        /// <summary>
        /// On a static method, Synchronized locks on the EnumUtil type, so all synchronized members
        /// here run one at a time. Lookup is by exact, case-sensitive member name, and the [Flags]
        /// path is not used here, so "A, B" falls back to defaultValue.
        /// </summary>
        [MethodImpl(MethodImplOptions.Synchronized)]
        public static object TryParse(Type enumType, object value, object defaultValue)
        {
            if (value != null && enumType != null)
            {
                var enumEntry = value.ToString();
                var enumValues = GetValues(enumType, ParseEnumType.Enum);
                // ToString may return null or empty, and ContainsKey throws on a null key, so both
                // cases return the default.
                if (string.IsNullOrEmpty(enumEntry) || !enumValues.ContainsKey(enumEntry))
                {
                    return defaultValue;
                }
                return enumValues[enumEntry];
            }
            return defaultValue;
        }

        [MethodImpl(MethodImplOptions.Synchronized)]
        public static T TryParse<T>(object value, T defaultValue)
        {
            if (value == null)
            {
                return defaultValue;
            }
            return TryParse(value.ToString(), defaultValue);
        }

        [MethodImpl(MethodImplOptions.Synchronized)]
        public static T TryParse<T>(this string value, T defaultValue)
        {
            return TryParse(value, defaultValue, ParseEnumType.Enum);
        }

        [MethodImpl(MethodImplOptions.Synchronized)]
        public static T TryParse<T>(this string value, T defaultValue, ParseEnumType parseEnumType)
        {
            if (string.IsNullOrEmpty(value))
            {
                return defaultValue;
            }

            // Flag enums skip the chosen parseEnumType and always parse member names or numbers
            // through Enum.Parse.
            if (IsFlagsEnum(typeof(T)))
            {
                return ParseFlagsEnum(value, defaultValue);
            }

            // Keys are matched case-sensitively. Example: with ParseEnumType.Value, the string
            // produced by a member's GetValue returns that member.
            var enumValues = GetValues(typeof(T), parseEnumType);
            if (!enumValues.ContainsKey(value))
            {
                return defaultValue;
            }
            return (T)enumValues[value];
        }

        #endregion

        #region Get All and Exist

        /// <summary>
        /// Returns one element per member field in Enum.GetValues order, so aliases can appear more
        /// than once.
        /// </summary>
        public static List<T> GetAll<T>()
        {
            var values = System.Enum.GetValues(typeof(T));

            return CollectionUtil.GetListFromEnumerator<T>(values.GetEnumerator());
        }

        /// <summary>
        /// Returns the cache keys for the chosen kind; for Enum this means every member name,
        /// aliases included.
        /// </summary>
        public static List<string> GetAll(Type enumType, ParseEnumType parseEnumType)
        {
            return GetValues(enumType, parseEnumType).Keys.ToList();
        }

        public static bool Exists<T>(object value)
        {
            return value != null && Exists<T>(value.ToString());
        }

        /// <summary>
        /// Checks member names only, case-sensitively, regardless of GetValue or display names.
        /// </summary>
        public static bool Exists<T>(string value)
        {
            return !string.IsNullOrEmpty(value) && GetValues(typeof(T), ParseEnumType.Enum).Any(entry => entry.Key == value);
        }


        /// <summary>
        /// LINQ Except also removes duplicates, so alias values appear at most once in the result.
        /// </summary>
        public static List<T> GetAllExcept<T>(params T[] types)
        {
            return GetAll<T>().Except(types).ToList();
        }

        #endregion

        #region Flags

        /// <summary>
        /// This method is used to check whether the given flag is enabled or not.
        /// </summary>
        /// <typeparam name="T">The bit-masked Flag type of T</typeparam>
        /// <param name="options">current options</param>
        /// <param name="flagToCheck">flag to check</param>
        /// <returns>true if flag in options is turned on otherwise false.</returns>
        public static bool IsFlagEnabled<T>(this T options, T flagToCheck)
        where T : struct
        {
            // T must be an enum whose underlying type is int, because (int)(object) unboxing
            // throws InvalidCastException for any other type. Every bit of flagToCheck must be
            // set: with options 0b0110 and flag 0b0100 the result is true, and a zero flag is
            // always reported as enabled.
            return (((int)(object)options & (int)(object)flagToCheck) == (int)(object)flagToCheck);
        }

        /// <summary>
        /// This method sets a flag in the options if it was not currently set and 
        /// returns the new set bit-masked Flag of T
        /// </summary>
        /// <typeparam name="T">The bit-masked Flag type of T</typeparam>
        /// <param name="options">the current bit-masked Flag</param>
        /// <param name="flagToSet">The flag to add to the options</param>
        /// <returns>the new bit-masked flag set to T</returns>
        public static T SetFlagEnabled<T>(this T options, T flagToSet)
        where T : struct
        {
            if (EnumUtil.IsFlagEnabled<T>(options, flagToSet))
                return options;

            // Example: 0b0001 | 0b0100 gives 0b0101. The check above only skips work when the bits
            // are already present.
            return (T)(object)((int)(object)options | (int)(object)flagToSet);
        }

        /// <summary>
        /// This flag unsets the flag in the options if it was currently set and 
        /// returns the new unset bit-masked Flag of T
        /// </summary>
        /// <typeparam name="T">The bit-masked Flag type of T</typeparam>
        /// <param name="options">the current bit-masked Flag</param>
        /// <param name="flagToSet">The flag to remove from the options</param>
        /// <returns>the new bit-masked flag without flag</returns>
        public static T SetFlagDisabled<T>(this T options, T flagToSet)
        where T : struct
        {
            // XOR clears the bits only because the check confirmed they are all set. A partly set
            // composite flag, such as options 0b0011 with flag 0b0110, is returned unchanged.
            if (EnumUtil.IsFlagEnabled<T>(options, flagToSet))
                return (T)(object)((int)(object)options ^ (int)(object)flagToSet);

            return options;
        }

        #endregion

        #region Common Use

        /// <summary>
        /// Tries to parses the value.
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="value">The string value.</param>
        /// <param name="defaultValue">The default value.</param>
        /// <returns></returns>
        public static T TryParseIgnoreCase<T>(string value, T defaultValue) where T : struct
        {
            // Enum.TryParse with ignoreCase also accepts comma lists and numeric strings,
            // including numbers that match no defined member.
            T val;
            if (!Enum.TryParse(value, true, out val))
            {
                return defaultValue;
            }
            return val;
        }

        #endregion

        #region Helper

        [MethodImpl(MethodImplOptions.Synchronized)]
        private static bool IsFlagsEnum(Type enumType)
        {
            // The inherit argument is false, so only the attribute on the type itself counts.
            if (!FlagsOrNot.ContainsKey(enumType))
            {
                FlagsOrNot[enumType] = enumType.GetCustomAttributes(typeof(FlagsAttribute), false).Any();
            }

            return FlagsOrNot[enumType];
        }

        [MethodImpl(MethodImplOptions.Synchronized)]
        private static Dictionary<string, object> GetValues(Type enumType, ParseEnumType parseEnumType)
        {
            // Description is read from the display names (the default branch below): fill them under that name
            if (parseEnumType == ParseEnumType.Description)
            {
                parseEnumType = ParseEnumType.DisplayName;
            }
            // A map is built only when the cache for the requested kind has no entry for this
            // type; later calls return the cached dictionary.
            if ((parseEnumType == ParseEnumType.Enum && !EnumEnums.ContainsKey(enumType))
                    || (parseEnumType == ParseEnumType.Value && !EnumValues.ContainsKey(enumType))
                    || (parseEnumType == ParseEnumType.DisplayName && !EnumDisplayNames.ContainsKey(enumType)))
            {
                var dictEntry = new Dictionary<string, object>();

                // At most one of the two lookups runs, chosen by kind. When the method is not
                // found, the member-name loop below fills the map, so the Value or DisplayName
                // cache then holds member names.
                MethodInfo extensionValueGetMethod = parseEnumType == ParseEnumType.Value ? ExtensionUtil.GetExtensionMethod(enumType.Assembly, enumType, "GetValue") : null;
                MethodInfo extensionDisplayNameGetMethod = parseEnumType == ParseEnumType.DisplayName ? ExtensionUtil.GetExtensionMethod(enumType.Assembly, enumType, "GetDisplayName") : null;

                foreach (object enumVal in Enum.GetValues(enumType))
                {
                    if (extensionValueGetMethod != null)
                    {
                        try
                        {
                            // The enum value is passed as the method argument; the first Invoke
                            // argument is the target, which a static method does not use.
                            var value = extensionValueGetMethod.Invoke(enumVal, new[] { enumVal });
                            // A null result falls back to the member name. Add throws on a
                            // duplicate key, and the catch then skips that member, so the first
                            // member with a given string wins.
                            dictEntry.Add(value != null ? value.ToString() : enumVal.ToString(), enumVal);
                            continue;
                        }
                        catch
                        {
                            continue;
                        }
                    }

                    if (extensionDisplayNameGetMethod != null)
                    {
                        try
                        {
                            var displayName = extensionDisplayNameGetMethod.Invoke(enumVal, new[] { enumVal });
                            dictEntry.Add(displayName != null ? displayName.ToString() : enumVal.ToString(), enumVal);
                            continue;
                        }
                        catch
                        {
                            continue;
                        }
                    }
                    // Every name of the value: an alias shares it with another name (and ToString gives only one of them)
                    foreach (FieldInfo field in enumType.GetFields(BindingFlags.Public | BindingFlags.Static).Where(p => p.GetValue(null).Equals(enumVal)))
                    {
                        // Indexer assignment, unlike Add, tolerates a name being written again
                        // when an aliased value appears more than once in GetValues.
                        dictEntry[field.Name] = enumVal;
                    }
                }

                // The map is stored under the kind it was built for, which for Description is the
                // DisplayName slot.
                switch (parseEnumType)
                {
                    case ParseEnumType.Enum:
                        EnumEnums[enumType] = dictEntry;
                        break;
                    case ParseEnumType.Value:
                        EnumValues[enumType] = dictEntry;
                        break;
                    case ParseEnumType.DisplayName:
                        EnumDisplayNames[enumType] = dictEntry;
                        break;
                }
                return dictEntry;
            }

            // default covers DisplayName, including Description requests remapped above.
            switch (parseEnumType)
            {
                case ParseEnumType.Value:
                    return EnumValues[enumType];
                case ParseEnumType.Enum:
                    return EnumEnums[enumType];
                default:
                    return EnumDisplayNames[enumType];
            }
        }

        private static T ParseFlagsEnum<T>(string value, T defaultValue)
        {
            // Enum.Parse handles member names, comma-separated lists such as "Read, Write", and
            // numbers. It is case-sensitive.
            try
            {
                // It is is Enum.Parse that would do the parsing magic, no need to override it. 
                return (T)Enum.Parse(typeof(T), value);
            }
            catch (ArgumentException)
            {
                // On failure the string is filtered down to its tokens that are defined member
                // names, then parsed again. Example: "Read, Bogus" becomes "Read".
                if (!string.IsNullOrEmpty(value))
                {
                    IEnumerable<string> values = from entry in value.Split(',') select entry.Trim() into token where !(string.IsNullOrEmpty(token)) && Enum.IsDefined(typeof(T), token) select token;
                    // If no token survives, the joined string is empty, Enum.Parse throws again,
                    // and this check fails, so the recursion ends with defaultValue.
                    return ParseFlagsEnum(string.Join(", ", values.ToArray()), defaultValue);
                }
            }
            return defaultValue;
        }

        #endregion
    }
}
