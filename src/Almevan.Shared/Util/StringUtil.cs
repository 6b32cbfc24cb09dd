using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using Almevan.Shared;
using Almevan.Shared.Resources;
using System;

namespace Almevan.Shared.Util
{
    /// <summary>
    /// Utility containing various string manipulation functions
    /// </summary>
    public static class StringUtil
    {
        public const string STRING_EMPTY = "";
        public const string CARRIAGE_RETURN_CHARACTER_LINUX = "\r";
        public const string NEW_LINE_CHARACTER_LINUX = "\n";

        /// <summary>
        /// Splits a string into sub-strings and considers an escape character to allow the use of the split character within the string.
        /// The result of this function can be slightly different from inputString.Split(splitCharacter) if the inputString.Split(splitCharacter).Length > 1 and
        /// an escape character is found within the string.
        /// </summary>
        /// <param name="inputString">String to be split. Cannot be null</param>
        /// <param name="splitCharacter">Character at which to split the input string. Cannot be the escape character</param>
        /// <param name="escapeCharacter">Character that denotes that the split character should be escaped (kept) within a sub-string.</param>
        /// <returns>Returns the split string, if the escape character(s) are found in the middle of a split, the sub string will contain the espace character(s)</returns>
        public static string[] GetSplitStringWithEscapeCharacter(this string inputString, char splitCharacter, char escapeCharacter)
        {
            if (inputString == null)
            {
                throw new ArgumentException(ResourceUtil.GetResource(Resource.ResourceManager, "lblStringUtilGetSplitStringWithEscapeCharacterInvalidArgument"));
            }
            else if (inputString == string.Empty)
            {
                return new string[] { inputString };
            }

            string[] splitString = inputString.Split(splitCharacter);
            if (splitCharacter == escapeCharacter || splitString.Length == 1)
            {
                return splitString;
            }

            List<string> results = new List<string>();
            StringBuilder mergedString = new StringBuilder();
            bool canMerge = true;
            string mergePattern = string.Format("\\{0}[a-zA-Z0-9\\.\\+\\-]+\\{0}$", escapeCharacter, escapeCharacter);

            foreach (string item in splitString)
            {
                if (item.Length != 0 && item[item.Length - 1] == escapeCharacter && !Regex.IsMatch(item, mergePattern))
                {
                    mergedString.AppendFormat("{0}{1}", item, splitCharacter);
                    canMerge = false;
                }
                else
                {
                    if (canMerge)
                    {
                        results.Add(item);
                    }
                    else
                    {
                        results.Add(mergedString + item);
                        mergedString = new StringBuilder();
                        canMerge = true;
                    }
                }
            }

            if (!canMerge)
            {
                results.Add(mergedString.ToString(0, mergedString.Length - 1));
            }

            return results.ToArray();
        }

        public static string RemoveEscapeCharacter(string inputString, char escapeCharacter, List<char> delimiters)
        {
            var resultString = new StringBuilder(inputString);
            if (!string.IsNullOrEmpty(inputString) && inputString.Contains(escapeCharacter))
            {
                resultString = new StringBuilder();
                var splitString = inputString.Split(escapeCharacter);
                for (int i = 0; i < splitString.Length; i++)
                {
                    var item = splitString[i];
                    if (i > 0 && !string.IsNullOrEmpty(item) && delimiters.Contains(item[0]))
                    {
                        resultString.Append(escapeCharacter);
                    }

                    resultString.Append(item);
                }
            }


            return resultString.ToString();
        }

        /// <summary>
        /// Determines if a string is null or empty. This check also considers a string to be empty if it 
        /// contains "\"\"" or "''''" which is generally used as an escape comparator for csv/tabdelim
        /// </summary>
        /// <param name="value">value to check</param>
        /// <returns>true if the string is null or empty, otherwise false</returns>
        public static bool IsNullOrEmptyOrQuote(string value)
        {
            return string.IsNullOrEmpty(value) || value.Equals("\"\"") || value.Equals("''''");
        }

        /// <summary>
        /// Determines if a string is null or empty.
        /// </summary>
        public static bool IsNullOrEmpty(this string value)
        {
            return string.IsNullOrEmpty(value);
        }

        public static string Replace(this string input, string oldValue, string newValue, StringComparison option)
        {
            return Replace(input, oldValue, newValue, option, false);
        }

        public static string Replace(this string input, string oldValue, string newValue, StringComparison option, bool matchAllWordOnly)
        {
            bool replaced;
            return Replace(input, oldValue, newValue, option, matchAllWordOnly, out replaced);
        }
        public static string Replace(this string input, string oldValue, string newValue, StringComparison option, bool matchAllWordOnly, out bool replaced)
        {
            return Replace(input, oldValue, newValue, option, matchAllWordOnly, FindPatternType.Exclude, new List<FindPatternArgument>(), out replaced);
        }

        public static string Replace(this string input, string oldValue, string newValue, StringComparison option, bool matchAllWordOnly, FindPatternType findPatternType, List<FindPatternArgument> findPatterns, out bool replaced)
        {
            replaced = false;
            if (input == null)
                return null;

            if (string.IsNullOrEmpty(oldValue) || oldValue == newValue)
                return input;

            switch (option)
            {
                case StringComparison.CurrentCulture:
                case StringComparison.InvariantCulture:
                case StringComparison.Ordinal:
                    if (matchAllWordOnly || (findPatterns != null && findPatterns.Count > 0))
                        break;
                    var result = input.Replace(oldValue, newValue);
                    replaced = result != input;
                    return result;
                default:
                    break;
            }

            var pohReservedRanges = FindPatterns(input, findPatterns);

            newValue = newValue ?? string.Empty;
            int newIndex = 0, oldIndex = 0;
            int index = 0;
            string newString = input.ToUpper();
            string oldString = oldValue.ToUpper();
            int maxRemappedLength = input.Length / oldValue.Length * (newValue.Length - oldValue.Length);
            char[] newChars = new char[input.Length + Math.Max(0, maxRemappedLength)];
            bool caseSensitive = option == StringComparison.CurrentCulture || option == StringComparison.InvariantCulture || option == StringComparison.Ordinal;
            while ((index = (caseSensitive ? input : newString).IndexOf(caseSensitive ? oldValue : oldString, oldIndex, StringComparison.Ordinal)) != -1)
            {
                bool replace = true;

                if (pohReservedRanges.Count > 0)
                {
                    var endPosition = index + oldValue.Length - 1;
                    if (findPatternType == FindPatternType.Exclude)
                    {
                        replace = !pohReservedRanges.Any(p => (p.IndexStart <= index && p.IndexEnd >= index) || (p.IndexStart <= endPosition && p.IndexEnd >= endPosition));
                    }
                    else
                    {
                        replace = pohReservedRanges.Any(p => (p.IndexStart <= index && p.IndexEnd >= endPosition));
                    }
                }

                if (replace && matchAllWordOnly)
                {
                    bool isStandAloneWord = false;
                    bool beforchar = !(index > 0 && (newString[index - 1] >= 48 && newString[index - 1] <= 57 // numeric part
                                                        || newString[index - 1] >= 65 && newString[index - 1] <= 90) // characters part
                                                        );
                    bool afterchar = (newString.Length <= index + oldValue.Length) || !(newString[index + oldValue.Length] >= 48 && newString[index + oldValue.Length] <= 57
                                                                                        || newString[index + oldValue.Length] >= 65 && newString[index + oldValue.Length] <= 90);

                    isStandAloneWord = beforchar && afterchar;
                    replace = isStandAloneWord;

                }

                for (; oldIndex < index; oldIndex++)
                    newChars[newIndex++] = input[oldIndex];
                if (replace)
                {
                    replaced = true;
                    for (int i = 0; i < newValue.Length; i++)
                        newChars[newIndex++] = newValue[i];
                }
                else
                {
                    for (int i = index; i < index + oldValue.Length; i++)
                        newChars[newIndex++] = input[i];
                }
                oldIndex = index + oldValue.Length;
            }

            if (oldIndex == 0)
                return input;

            for (int i = oldIndex; i < input.Length; i++)
                newChars[newIndex++] = input[i];

            return new string(newChars, 0, newIndex);
        }

        /// <summary>
        /// Find provided pattern into input's string, this methods returns all indexes (start and end) that matched pattern.
        /// </summary>
        /// <param name="input">Input string to search in.</param>
        /// <param name="patterns">Pattern to find.</param>
        /// <returns>Returns all indexes (start and end) result that matched pattern. Result can contains overlapped regions.</returns>
        public static List<FindPatternResult> FindPatterns(string input, List<FindPatternArgument> patterns)
        {
            List<FindPatternResult> results = new List<FindPatternResult>();
            if (!string.IsNullOrEmpty(input) && patterns != null)
            {
                foreach (var pattern in patterns)
                {
                    Regex regex = null;
                    try
                    {
                        regex = new Regex(pattern.Pattern, pattern.CaseSensitive ? RegexOptions.None : RegexOptions.IgnoreCase);
                    }
                    catch (ArgumentException)
                    {
                        var captionError = ResourceUtil.GetResource(Resource.ResourceManager, "ttlStringUtil_InvalidRegexPattern");
                        var msgError = string.Format((ResourceUtil.GetResource(Resource.ResourceManager, "lblStringUtil_InvalidRegexPattern")), pattern.Pattern);
                        throw new GenericException(captionError, msgError);
                    }

                    if (regex != null)
                    {
                        var matches = regex.Matches(input);
                        if (matches != null)
                        {
                            var groupNames = RegexUtil.GetGroupNames(regex);
                            foreach (Match match in matches)
                            {
                                results.Add(new FindPatternResult(match.Index, match.Index + match.Length, RegexUtil.GetGroupValues(match, groupNames)));
                            }
                        }
                    }
                }
            }

            return results;
        }

        /// <summary>
        /// filter invalid format arguments
        /// </summary>
        /// <param name="format"></param>
        /// <param name="maxIndex">max argument index found on the string</param>
        public static List<FormatArgument> GetFormatArguments(string format, out int maxIndex)
        {
            Dictionary<int, FormatArgument> arguments = new Dictionary<int, FormatArgument>();

            maxIndex = -1;
            if (!string.IsNullOrEmpty(format))
            {
                var matches = Regex.Matches(format, @"(?<=\{)[^}]*(?=\})");
                foreach (Match match in matches)
                {
                    var matchValue = match.Value.Split(':');
                    var args = matchValue[0].Split(',');
                    var indexStr = args[0];
                    var alignmentStr = args.Length > 1 ? args[1] : "0";
                    var format1 = matchValue.Length > 1 ? matchValue[1] : string.Empty; // empty format is valid

                    var index = indexStr.TryParseInt();
                    var alignment = alignmentStr.TryParseInt();

                    FormatArgument formatArgument = new FormatArgument(index, alignment, format1);
                    if (!arguments.ContainsKey(index) || (formatArgument.ContainsFormat))
                        arguments[index] = formatArgument;
                    maxIndex = index > maxIndex ? index : maxIndex;
                }
            }

            return arguments.Values.ToList();
        }

        public static string AddMissingFormatArgument(string format, int maxArgumentIndex)
        {
            format = format ?? string.Empty;
            int maxIndex;
            GetFormatArguments(format, out maxIndex);

            for (int i = maxIndex + 1; i <= maxArgumentIndex; i++)
            {
                format += string.Format("{{{0}}}", i);
            }

            return format;
        }

        /// <summary>
        /// Remove it property if it exist
        /// </summary>
        /// <param name="format"></param>
        /// <param name="index"></param>
        /// <returns></returns>
        public static string RemoveFormatArgument(string format, int index)
        {
            if (!string.IsNullOrEmpty(format))
            {
                var matches = Regex.Matches(format, @"(?<=\{)[^}]*(?=\})");
                int charactersRemovedMatchIndex = 0;
                foreach (Match match in matches)
                {
                    var value = match.Value.Split(':')[0];
                    var argIndex = value.TryParseInt();
                    if (argIndex == index)
                    {
                        if (((match.Index - charactersRemovedMatchIndex) > 0) //Make sure arg doesn't have {},
                            && (((match.Index + match.Length) - charactersRemovedMatchIndex) + 1) <= format.Length) //Make sure index is valid before removing
                        {
                            format = format.Remove((match.Index - charactersRemovedMatchIndex) - 1, match.Length + 2);
                            charactersRemovedMatchIndex += match.Length + 2;
                        }
                    }
                }

                return format;
            }
            else
            {
                return string.Empty;
            }
        }

        public static string ReplaceFirstOccurrence(this string input, string oldValue, string newValue)
        {
            if (!string.IsNullOrEmpty(input) && !string.IsNullOrEmpty(oldValue))
            {
                var indexOldValue = input.IndexOf(oldValue);
                if (indexOldValue >= 0 && ((indexOldValue + oldValue.Length) <= input.Length))
                {
                    input = input.Remove(indexOldValue, oldValue.Length);
                    return string.IsNullOrEmpty(newValue) ? input : input.Insert(indexOldValue, newValue);
                }
            }

            return input;
        }

        public static string ReplaceLastOccurrence(this string input, string oldValue, string newValue)
        {
            if (!string.IsNullOrEmpty(input) && !string.IsNullOrEmpty(oldValue))
            {
                var indexOldValue = input.LastIndexOf(oldValue);
                if (indexOldValue >= 0 && ((indexOldValue + oldValue.Length) <= input.Length))
                {
                    input = input.Remove(indexOldValue, oldValue.Length);
                    return string.IsNullOrEmpty(newValue) ? input : input.Insert(indexOldValue, newValue);
                }
            }

            return input;
        }

        /// <summary>
        /// Find all index occurrence of a certain string patern in a inputted string
        /// </summary>
        /// <param name="inputString">strinput string to search indexes in</param>
        /// <param name="stringPatern">string patern to find in the inputted string</param>
        /// <returns>list of indexes</returns>
        public static List<int> AllIndexOf(string inputString, string stringPatern)
        {
            return AllIndexOf(inputString, stringPatern, false);
        }

        /// <summary>
        /// Find all index occurrence of a certain string patern in a inputted string
        /// </summary>
        /// <param name="inputString">strinput string to search indexes in</param>
        /// <param name="stringPatern">string patern to find in the inputted string</param>
        /// <param name="caseSensitive">ignore case option for search.</param>
        /// <returns>list of indexes</returns>
        public static List<int> AllIndexOf(string inputString, string stringPatern, bool caseSensitive)
        {
            List<int> indexes = new List<int>();
            if (string.IsNullOrEmpty(stringPatern))
            {
                throw new ArgumentException(ResourceUtil.GetResource(Resource.ResourceManager, "lblStringUtilAllIndefOfInvalidArgument"));
            }
            else
            {
                if (!string.IsNullOrEmpty(inputString))
                {
                    int length = inputString.Length;
                    if (!caseSensitive)
                    {
                        inputString = inputString.ToLower();
                        stringPatern = stringPatern.ToLower();
                    }

                    int index = inputString.IndexOf(stringPatern);
                    while ((index >= 0 && index < length) && !indexes.Contains(index))
                    {
                        indexes.Add(index);
                        int position = index + stringPatern.Length;
                        if (position < length)
                        {
                            index = inputString.IndexOf(stringPatern, position);
                        }
                        else
                        {
                            index = -1;
                        }
                    }
                }
            }

            return indexes;
        }

        /// <summary>
        /// Method to pad the given string so that it is atleast the provided length.
        /// If the given string already occupies atleast the provided length or the given 
        /// string is null, this method makes no change to the given string.
        /// If the given string (after removing whitespace) is not atleast the provided length,
        /// then this method appends character representation of zero padded by number 0, 1, 2…
        /// </summary>
        /// <param name="content">string that is to be modified with the padding.</param>
        /// <param name="totalLength">totalLength that the given string must be after appending character representation of zero padded by number 0, 1, 2… </param>
        /// <returns>the modified string</returns>
        public static string PadLeft(string content, int totalLength)
        {
            var modifiedString = new StringBuilder(content != null ? content : string.Empty);
            int appendNumber = 0;
            while (modifiedString.Length < totalLength)
            {
                modifiedString.Insert(0, appendNumber++);
            }
            return modifiedString.ToString();
        }

        /// <summary>
        /// Method to pad the given string so that it is atleast the provided length.
        /// If the given string already occupies atleast the provided length or the given 
        /// string is null, this method makes no change to the given string.
        /// If the given string (after removing whitespace) is not atleast the provided length,
        /// then this method appends character representation of zero padded by number 0, 1, 2…
        /// </summary>
        /// <param name="content">string that is to be modified with the padding.</param>
        /// <param name="totalLength">totalLength that the given string must be after appending character representation of zero padded by number 0, 1, 2… </param>
        /// <returns>the modified string</returns>
        public static string PadRight(string content, int totalLength)
        {
            var modifiedString = new StringBuilder(content != null ? content : string.Empty);
            int appendNumber = 0;
            while (modifiedString.Length < totalLength)
            {
                modifiedString.Append(appendNumber++);
            }
            return appendNumber > 0 ? modifiedString.ToString().Substring(0, totalLength) : modifiedString.ToString();
        }

        /// <summary>
        /// Method to pad the given string so that it is atleast the provided min length.
        /// If the given string already occupies atleast the provided min length or the given 
        /// string is null, this method makes no change to the given string.
        /// If the given string (after removing whitespace) is not atleast the provided min length,
        /// then this method appends provided character until the given strings length has met the min length.
        /// If the limitationMax paramater is <= 0, the content will not be cut.
        /// </summary>
        /// <param name="content">string that is to be modified with the padding.</param>
        /// <param name="limitationMin">Minimum length that the given string must be after appending. </param>
        /// <param name="limitationMax">Maximum length that the given string must be after appending (if -1, content is not cut). </param>
        /// <param name="padChar">character to be used to pad the given string to be atleast the provided min length</param>
        /// <returns>the modified string</returns>
        public static string PadOrCut(string content, int limitationMin, int limitationMax, char padChar)
        {
            var paddedString = new StringBuilder(content != null ? content : string.Empty);
            while (limitationMin > 0 && paddedString.Length < limitationMin)
            {
                paddedString.Append(padChar);
            }

            var paddedContent = paddedString.ToString();
            if (limitationMax > 0 && paddedContent.Length > limitationMax)
            {
                return paddedContent.Substring(0, limitationMax);
            }

            return paddedContent;
        }

        /// <summary>
        /// Searches the provided string with a provided compare method for a search term.
        /// This method ignores case and uses an ordinal comparison method to optimize
        /// the string comparison. String.Compare() uses special sorts based on language, and 
        /// are extensively more expensive.
        /// </summary>
        /// <param name="content">String to be searched for a given term</param>
        /// <param name="search">Term to find within the content</param>
        /// <returns>whether or not the given content contains the matching search term</returns>
        public static bool SearchMatch(string content, string search)
        {
            if (content != null)
            {
                // empty search term means return all matching content
                if (string.IsNullOrEmpty(search))
                {
                    return true;
                }
                else
                {
                    return Contains(content, search, StringComparison.OrdinalIgnoreCase);
                }
            }

            return false;
        }

        public static string FormatToCamelCase(string content)
        {
            return FormatToCamelCase(content, new char[] { ' ' });
        }

        public static string FormatToCamelCase(string content, char[] splitCharacters)
        {
            var sb = new StringBuilder();
            if (!string.IsNullOrEmpty(content))
            {
                var patterns = new StringBuilder();
                foreach (var sc in splitCharacters)
                {
                    patterns.Append(patterns.Length > 0 ? "|" : string.Empty).Append(Regex.Escape(sc.ToString()));
                }
                var matches = Regex.Matches(content, patterns.ToString());
                int startIndex = 0;
                foreach (Match match in matches)
                {
                    if (match.Index >= startIndex && startIndex < content.Length)
                    {
                        var partialContent = content.Substring(startIndex, match.Index - startIndex);
                        if (!string.IsNullOrEmpty(partialContent))
                        {
                            sb.Append(partialContent[0].ToString().ToUpper());
                            if (partialContent.Length > 1)
                            {
                                sb.Append(partialContent.Substring(1).ToLower());
                            }
                        }
                        sb.Append(match.Value);
                    }
                    startIndex = match.Index + match.Length;
                }

                if (startIndex < content.Length)
                {
                    var remainingContent = content.Substring(startIndex);
                    if (!string.IsNullOrEmpty(remainingContent))
                    {
                        sb.Append(remainingContent[0].ToString().ToUpper());
                        if (remainingContent.Length > 1)
                        {
                            sb.Append(remainingContent.Substring(1).ToLower());
                        }
                    }
                }
            }
            return sb.ToString();
        }

        /// <summary>
        /// Converts a string containing words separated by underscores (_) to a string
        /// in pascal case (e.g. "THIS is_A Pascal-STRING" outputs "This_Is_A_Pascal_String").
        /// </summary>
        /// <param name="input">The input string.</param>
        /// <returns>Returns the pascal case string.</returns>
        public static string ToPascalCaseWithUnderscore(string input)
        {
            if (input == null)
                return null;

            // Split the input string by anything that is not an alphanumeric character
            string nonAlnumPattern = "[^a-zA-Z0-9]";
            MatchCollection matches = Regex.Matches(input, nonAlnumPattern);
            StringBuilder sb = new StringBuilder();
            int startIndex = 0;
            foreach (Match match in matches)
            {
                int index = match.Index;

                // Extract one word and output it in pascal case
                if (index > startIndex && startIndex < input.Length)
                {
                    string partialContent = input.Substring(startIndex, index - startIndex);
                    if (!string.IsNullOrEmpty(partialContent))
                    {
                        sb.Append(partialContent[0].ToString().ToUpper());
                        if (partialContent.Length > 1)
                        {
                            sb.Append(partialContent.Substring(1).ToLower());
                        }
                    }

                    // Append an underscore character if the word is not the last in the string
                    // and there isn't already an underscore at the end
                    if ((sb.Length <= 0 || sb[sb.Length - 1] != '_') && index < (input.Length - 1))
                    {
                        sb.Append("_");
                    }
                }
                startIndex = index + match.Length;
            }

            if (startIndex < input.Length)
            {
                string remainingContent = input.Substring(startIndex);
                sb.Append(remainingContent[0].ToString().ToUpper());
                if (remainingContent.Length > 1)
                {
                    sb.Append(remainingContent.Substring(1).ToLower());
                }
            }

            return sb.ToString();
        }

        /// <summary>
        /// Determines if two strings' are equal.
        /// </summary>
        /// <param name="obj1">object 1</param>
        /// <param name="obj2">object 2</param>
        /// <returns>true if object 1 and object 2 compare</returns>
        public static bool Compare(this string obj1, string obj2)
        {
            if (obj1 == null && obj2 == null)
            {
                return true;
            }

            if ((obj1 == null && obj2 == string.Empty) || (obj2 == null && obj1 == string.Empty))
            {
                return true;
            }

            return obj1 == obj2;
        }

        /// <summary>
        /// Compare two string with a lot of comparison option.
        /// </summary>
        /// <param name="obj1">First string to compare</param>
        /// <param name="obj2">Second string to compare</param>
        /// <param name="ignoreCase">Ignore case comparison</param>
        /// <param name="fuzzyMatch">Fuzzy match case, use Jaro Winkler distance to determine if both string are similar</param>
        /// <param name="trimValues">Trim space characters (' ') before comparing values</param>
        /// <returns>True if both string pass all given conditions, otherwise returns false.</returns>
        public static bool Compare(this string obj1, string obj2, bool ignoreCase, bool fuzzyMatch, bool trimValues)
        {
            if (trimValues)
            {
                obj1 = (obj1 != null) ? obj1.Trim() : obj1;
                obj2 = (obj2 != null) ? obj2.Trim() : obj2;
            }

            if (!fuzzyMatch)
            {
                if (!ignoreCase)
                {
                    return Compare(obj1, obj2);
                }
                else
                {
                    return CompareIgnoreCase(obj1, obj2);
                }
            }
            else
            {
                return FuzzyMatch(obj1, obj2);
            }
        }

        /// <summary>
        /// Compare two string with a lot of comparison option.
        /// </summary>
        /// <param name="obj1">First string to compare</param>
        /// <param name="obj2">Second string to compare</param>
        /// <param name="ignoreCase">Ignore case comparison</param>
        /// <param name="fuzzyMatch">Fuzzy match case, use Jaro Winkler distance to determine if both string are similar</param>
        /// <returns>True if both string pass all given conditions, otherwise returns false.</returns>
        public static bool Compare(this string obj1, string obj2, bool ignoreCase, bool fuzzyMatch)
        {
            if (!fuzzyMatch)
            {
                if (!ignoreCase)
                {
                    return Compare(obj1, obj2);
                }
                else
                {
                    return CompareIgnoreCase(obj1, obj2);
                }
            }
            else
            {
                return FuzzyMatch(obj1, obj2);
            }
        }

        /// <summary>
        /// Determines if two strings' are equal regardless of case
        /// </summary>
        /// <param name="obj1">object 1</param>
        /// <param name="obj2">object 2</param>
        /// <returns>true if object 1 and object 2 compare</returns>
        public static bool CompareIgnoreCase(this string obj1, string obj2)
        {
            if (obj1 == null && obj2 == null)
            {
                return true;
            }

            if ((obj1 == null && obj2 == string.Empty) || (obj2 == null && obj1 == string.Empty))
            {
                return true;
            }

            return (string.Compare(obj1, obj2, true) == 0);
        }

        /// <summary>
        /// Converts the specified numerical value to its Base26 representation, and returns the result as a string.
        /// </summary>
        /// <param name="index">The numerical value that will be converted to Base26 and treated as ASCII character range [a-z] -> [0-25]</param>
        /// <returns>A string that represents the Base26 value of the specified numerical value</returns>
        public static string GetBase26(int index)
        {
            if (index > 0)
            {
                var numerator = index / 26;
                var remainder = index % 26; // 26 == 'z' - 'a'
                // important, if remainder is zero, it represents 'z' character, if numerator is not zero we must decrease it
                if (remainder == 0)
                {
                    remainder = 26;
                    numerator -= 1;
                }

                return GetBase26(numerator) + Char.ConvertFromUtf32(remainder + 64);
            }

            return string.Empty;
        }

        /// <summary>
        /// Encryptes the specified string
        /// </summary>
        /// <param name="toEncrypt">The string that will be encrypted</param>
        /// <returns>An encrypted version of the specified string</returns>
        public static string Encrypt(string toEncrypt)
        {
            return EncryptionUtil.Encrypt(toEncrypt);
        }

        /// <summary>
        /// Decryptes the specified string
        /// </summary>
        /// <param name="toDecrypt">The string that will be decrypted</param>
        /// <returns>A decrypted version of the specified string</returns>
        public static string Decrypt(string toDecrypt)
        {
            return EncryptionUtil.Decrypt(toDecrypt);
        }

        /// <summary>
        /// Determines whether the specified string is included within another string
        /// using the provided case sensitivity setting
        /// </summary>
        /// <param name="source">Source string</param>
        /// <param name="value">String value</param>
        /// <param name="stringComparison">Case sensitivity [CaseSensitive|IgnoreCase]</param>
        /// <returns>True if the source string contains the specified string, otherwise false</returns>		
        public static bool Contains(this string source, string value, StringComparison stringComparison)
        {
            return source.IndexOf(value, stringComparison) >= 0;
        }

        /// <summary>
        /// Helper method to generate an unique name given a base name and a list of existing names.
        /// This method will add a number at the end of the base name (separated by a space) until 
        /// its unique.
        /// E.g. BaseName 1, BaseName 2...
        /// </summary>
        /// <param name="baseName">Base name</param>
        /// <param name="existingNames">List of all existing names</param>
        /// <returns>A unique name given the provided base name and list of existing names</returns>
        public static string GetUniqueName(string baseName, IEnumerable<string> existingNames)
        {
            return GetUniqueName(baseName, "{0} {1}", existingNames);
        }

        /// <summary>
        /// Helper method to generate an unique name given a base name and a list of existing names.
        /// This method will add a number at the end of the base name (separated by a space) until 
        /// its unique.
        /// E.g. BaseName 1, BaseName 2...
        /// </summary>
        /// <param name="baseName">Base name</param>
        /// <param name="format">Name format</param>
        /// <param name="existingNames">List of all existing names</param>
        /// <returns>A unique name given the provided base name and list of existing names</returns>
        public static string GetUniqueName(string baseName, string format, IEnumerable<string> existingNames)
        {
            string baseNameCopy = baseName;
            int nameIndex = 0;

            while (existingNames.Contains(baseNameCopy))
            {
                baseNameCopy = string.Format(format, baseName, ++nameIndex);
            }

            return baseNameCopy;
        }

        /// <summary>
        /// Determines if the two given strings are "similar"
        /// corresponds to our treshold value.
        /// </summary>
        /// <param name="obj1">first string</param>
        /// <param name="obj2">second string</param>
        /// <returns>true if they are similar</returns>
        public static bool FuzzyMatch(string obj1, string obj2)
        {
            return FuzzyMatch(obj1, obj2, 0.9f);
        }


        /// <summary>
        /// Determines if the two given strings are "similar"
        /// corresponds to our treshold value.
        /// </summary>
        /// <param name="obj1">first string</param>
        /// <param name="obj2">second string</param>
        /// <param name="equivalentThreshold">equivalency threshold. value between 0 and 1. for instance, 
        /// if equivalentThreshold is .9, then both strings must be at least 90% similar</param>
        /// <returns>true if they are similar</returns>
        public static bool FuzzyMatch(string obj1, string obj2, float equivalentThreshold)
        {
            if ((obj1 == null || obj1 == string.Empty)
                 && (obj2 == null || obj2 == string.Empty))
            {
                return true;
            }

            if (obj1 == null || obj2 == null)
            {
                return false;
            }

            return (JaroWinklerDistance.Instance.GetDistance(obj1, obj2) > equivalentThreshold);
        }

        /// <summary>
        /// Merge lines of a text. It replaces the new line character with spaces and returns a resulting new string.
        /// </summary>
        /// <param name="text">String to merge lines</param>
        /// <returns>Merged lines in the text</returns>
        public static string MergeLines(string text)
        {
            if (String.IsNullOrEmpty(text))
                return String.Empty;

            return text.Replace('\n', ' ');
        }

        /// <summary>
        /// Inserts a new line character into given string (text)
        /// </summary>
        /// <param name="text">A string that needs to be break in lines</param>
        /// <param name="maxCharsInLine">A max number of chars in a line</param>
        /// <returns>A string with inserted '\n'</returns>
        public static string BreakLine(string text, int maxCharsInLine)
        {
            text = text ?? string.Empty;

            var splittedText = text.Split(' '); // The text will break on spaces
            List<string> lines = new List<string>();
            lines.Add(splittedText[0]);

            for (int i = 1; i < splittedText.Length; ++i)
            {
                // Trying to fit splittedText[i] into the last line + " "
                if (lines[lines.Count - 1].Length + 1 + splittedText[i].Length <= maxCharsInLine)
                { // Line is not reached its max
                    lines[lines.Count - 1] += " " + splittedText[i];
                }
                else
                { // Line reached its max
                    lines.Add(splittedText[i]);
                }
            }
            return string.Join('\n'.ToString(), lines.ToArray());
        }

        /// <summary>
        /// Returns a portion of a string upto the nth new line character.
        /// </summary>
        /// <param name="value">string value to scane</param>
        /// <param name="maxLines">ax lines to keeo</param>
        /// <returns>str portion upto nth newline</returns>
        public static string TruncateToMaxLines(string value, int maxLines)
        {
            if (String.IsNullOrEmpty(value))
            {
                return value;
            }

            int start = 0;
            int count = 0;

            // use environment new line in case we are dealing with os variants
            int len = Environment.NewLine.Length;

            while (start != -1 && count < maxLines)
            {
                start = value.IndexOf(Environment.NewLine, count == 0 ? 0 : start + len);
                if (start != -1)
                {
                    count++;
                }
            }

            if (start != -1)
            {
                return value.Substring(0, start);
            }

            return value;
        }

        /// <summary>
        /// It attempts to parse first name, last name and organization from email.
        /// </summary>
        /// <param name="email">email address</param>
        /// <param name="firstName">first name to fill</param>
        /// <param name="lastName">last name to fill</param>
        /// <param name="organization">organization to fill</param>
        public static void ExtractFirstNameLastNameAndOrganizationFromEmail(string email, ref string firstName, ref string lastName, ref string organization)
        {
            if (!string.IsNullOrEmpty(email) && email.Contains("@"))
            {
                var emailPortions = email.Split('@');
                if (string.IsNullOrEmpty(firstName) && string.IsNullOrEmpty(lastName))
                {
                    var firstLastName = emailPortions[0];
                    var namePortions = firstLastName.Contains(".") ? firstLastName.Split('.') : new string[] { firstLastName };
                    if (namePortions.Length == 2)
                    {
                        firstName = FormatToCamelCase(namePortions[0]);
                        lastName = FormatToCamelCase(namePortions[1]);
                    }
                }

                if (string.IsNullOrEmpty(organization))
                {
                    if (emailPortions.Length > 1 && emailPortions[1].Contains("."))
                    {
                        organization = FormatToCamelCase(emailPortions[1].Split('.')[0]);
                    }
                }
            }
        }

        /// <summary>
        /// It counts lines as done by Notepad editor (universal text file). Blank line is also counted as a line.
        /// </summary>
        /// <param name="value">line value</param>
        /// <returns>number of lines</returns>
        public static int LineCount(this string value)
        {
            int start = -1;
            int count = -1;

            do
            {
                start++;
                count = value.IndexOf(Environment.NewLine, count + 1);
            }
            while (count != -1);

            return start + 1;
        }

        /// <summary>
        /// It converts comma seperated values to list collection.
        /// </summary>
        /// <param name="values">comma seperated values</param>
        /// <returns>list collection containing string from csv</returns>
        public static T FromCSV<T>(this string value) where T : ICollection<string>, new()
        {
            T list = new T();

            if (!string.IsNullOrEmpty(value))
            {
                var items = value.Split(',');
                foreach (var item in items)
                {
                    list.Add(item.Trim());
                }
            }

            return list;
        }

        /// <summary>
        /// It converts a collection of string to comma seperated value. It creates a string with comma sperated values.
        /// </summary>
        /// <param name="values">collection of string</param>
        /// <returns>comma seperated value</returns>
        public static string ToCSV(this IEnumerable<string> values)
        {
            var valuesList = values != null ? values.ToArray() : new string[0];

            return string.Join(",", valuesList);
        }

        /// <summary>
        /// It returns the value, if the value is null, it returns customized default value.
        /// </summary>
        /// <param name="value">value to check</param>
        /// <param name="defaultValue">value to return if the value is null.</param>
        /// <returns>value or customized default value</returns>
        public static string GetValueOrDefault(this string value, string defaultValue)
        {
            return value != null ? value : defaultValue;
        }

        /// <summary>
        /// Remove the given prefix on given string
        /// </summary>
        /// <param name="value"></param>
        /// <param name="prefix"></param>
        /// <returns></returns>
        public static string RemovePrefix(this string value, string prefix)
        {
            if (!value.StartsWith(prefix))
            {
                return value;
            }

            return value.Substring(prefix.Length);
        }
    }
}
