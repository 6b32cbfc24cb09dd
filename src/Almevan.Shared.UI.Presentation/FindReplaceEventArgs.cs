/*
 * Event data carrying a find or replace request with its options; GetReplaceByUpdated produces the
 * replacement text to use for one match.
 */
using System;
using System.Collections.Generic;
using Almevan.Shared.Util;

namespace Almevan.Shared.UI.Presentation
{
    public class FindReplaceEventArgs : EventArgs
    {
        #region Constructors
        public FindReplaceEventArgs()
        {
        }

        public FindReplaceEventArgs(string findWhat, bool caseSensitive, bool searchUp, bool useRegex)
        {
            FindWhat = findWhat;
            CaseSensitive = caseSensitive;
            SearchUp = searchUp;
            UseRegex = useRegex;
        }

        /// <summary>
        /// Chains to the find-only constructor, which sets the options, so only ReplaceBy is added
        /// here.
        /// </summary>
        public FindReplaceEventArgs(string findWhat, string replaceBy, bool caseSensitive, bool searchUp, bool useRegex) : this(findWhat, caseSensitive, searchUp, useRegex)
        {
            ReplaceBy = replaceBy;
        }

        #endregion

        #region Properties

        public string FindWhat { get; set; }
        public string ReplaceBy { get; set; }
        public bool CaseSensitive { get; set; }
        public bool SearchUp { get; set; }
        public bool UseRegex { get; set; }

        #endregion

        #region Methods

        /// <summary>
        /// Without regex mode ReplaceBy is returned as typed; with it,
        /// RegexUtil.ReplaceWithGroupValues receives ReplaceBy and the given group values, such as
        /// a FindMatch's GroupValues.
        /// </summary>
        public string GetReplaceByUpdated(Dictionary<string, string> groupValues)
        {
            if (!UseRegex)
            {
                return ReplaceBy;
            }

            return RegexUtil.ReplaceWithGroupValues(ReplaceBy, groupValues);
        }

        #endregion
    }
}
