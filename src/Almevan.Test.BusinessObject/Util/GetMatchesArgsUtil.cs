/*
 * Adds an extension method that searches the Script text of a JsScript for a pattern. The private
 * helper returns null when the value is null or empty or nothing matches, and AddIfNotNull drops
 * that null, so the result holds zero or one entry. In regex mode, the match collection travels
 * with the entry; otherwise a plain substring test decides.
 */
using Almevan.Shared;
using Almevan.Shared.Util;

namespace Almevan.Test.BusinessObject.Util
{
    public static class GetMatchesArgsUtil
    {
        #region Public Methods

        public static System.Collections.Generic.IEnumerable<ObjectPropertyMatchPatternArgs> GetMatchesArgs(this JsScript script, string pattern, bool useRegex)
        {
            var matchesArgs = new System.Collections.Generic.List<ObjectPropertyMatchPatternArgs>();

            matchesArgs.AddIfNotNull(GetMatchesArgs(script, nameof(JsScript.Script), script.Script, pattern, useRegex));

            return matchesArgs;
        }

        #endregion Public Methods

        #region Private Methods

        /// <summary>
        /// The object and property name passed in identify where the hit was found; here they are
        /// the script and "Script".
        /// </summary>
        private static ObjectPropertyMatchPatternArgs GetMatchesArgs(object theObject, string propertyName, string value, string pattern, bool useRegex)
        {
            if (!string.IsNullOrEmpty(value))
            {
                if (useRegex)
                {
                    var matches = System.Text.RegularExpressions.Regex.Matches(value, pattern);
                    if (matches.Count > 0)
                    {
                        return new ObjectPropertyMatchPatternArgs(theObject, propertyName, matches);
                    }
                }
                else
                {
                    if (value.Contains(pattern))
                    {
                        return new ObjectPropertyMatchPatternArgs(theObject, propertyName);
                    }
                }
            }

            return null;
        }

        #endregion Private Methods
    }
}
