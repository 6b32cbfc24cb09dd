using System.Collections.Generic;
using System.Text.RegularExpressions;

namespace Almevan.Shared.Util
{
    /// <summary>
    /// Regular expression helpers: group values of a match and their replacement in a "replace by" pattern.
    /// </summary>
    public static class RegexUtil
    {
        #region Public methods

        /// <summary>
        /// Returns the group names of the regex (numbered and named groups).
        /// </summary>
        public static string[] GetGroupNames(Regex regex)
        {
            return regex != null ? regex.GetGroupNames() : new string[0];
        }

        /// <summary>
        /// Returns the value of each group of the match, by group name.
        /// </summary>
        public static Dictionary<string, string> GetGroupValues(Match match, string[] groupNames)
        {
            Dictionary<string, string> result = new Dictionary<string, string>();
            if (match != null && groupNames != null)
            {
                foreach (string groupName in groupNames)
                {
                    var group = match.Groups[groupName];
                    result[groupName] = group.Success ? group.Value : string.Empty;
                }
            }
            return result;
        }

        /// <summary>
        /// Replaces the group references ($1, ${name}) of the pattern by the group values.
        /// </summary>
        public static string ReplaceWithGroupValues(string replaceBy, Dictionary<string, string> groupValues)
        {
            if (string.IsNullOrEmpty(replaceBy) || groupValues == null)
            {
                return replaceBy;
            }
            return Regex.Replace(replaceBy, @"\$\{(\w+)\}|\$(\d+)", match =>
            {
                string groupName = match.Groups[1].Success ? match.Groups[1].Value : match.Groups[2].Value;
                return groupValues.ContainsKey(groupName) ? groupValues[groupName] : match.Value;
            });
        }

        #endregion
    }
}
