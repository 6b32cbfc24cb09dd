/*
 * Holds the state of a find-and-replace session: FindReplaceContext keeps the search options, the
 * list of FindMatch hits and the selected one, and each FindMatch records a page index, a
 * start/end character range and group values. After a replacement, SetReplaceText resizes the
 * match's range to the new text. OffsetIndex moves both ends of a range by the same amount, which
 * keeps a match aligned when text before it grows or shrinks.
 */
using System.Collections.Generic;
using Almevan.Shared.Util;

namespace Almevan.Shared.UI.Presentation
{
    public class FindMatch
    {
        /// <summary>
        /// Group values given to the constructor; null until supplied there or created by the
        /// GroupValues getter.
        /// </summary>
        protected Dictionary<string, string> _groupValues;

        #region Constructors

        public FindMatch()
        {
        }

        public FindMatch(int pageIndex, int indexStart, int indexEnd, Dictionary<string, string> groupValues)
        {
            PageIndex = pageIndex;
            IndexStart = indexStart;
            IndexEnd = indexEnd;
            _groupValues = groupValues;
        }

        #endregion

        #region Properties

        public int PageIndex { get; set; }
        public virtual int IndexStart { get; set; }
        public virtual int IndexEnd { get; set; }
        public bool HasBeenReplaced { get; set; }
        public string ReplacedBy { get; set; }

        /// <summary>
        /// Never negative: a range with IndexEnd before IndexStart, e.g. start 10 and end 7,
        /// reports 0 rather than -3.
        /// </summary>
        public int Length
        {
            get
            {
                var length = (IndexEnd - IndexStart);
                if (length < 0)
                {
                    return 0;
                }

                return length;
            }
        }

        public Dictionary<string, string> GroupValues
        {
            get
            {
                // Created on first read, so callers always get a dictionary they can add to, even
                // after the parameterless constructor.
                if (_groupValues == null)
                {
                    _groupValues = new Dictionary<string, string>();
                }
                return _groupValues;
            }
        }

        #endregion

        #region Methods

        /// <summary>
        /// Marks the match replaced and sets its end to start plus the new text length, e.g. start
        /// 5 with "abc" gives end 8; null or empty text leaves a zero-length match at start.
        /// </summary>
        public virtual void SetReplaceText(string newText)
        {
            ReplacedBy = newText;
            IndexEnd = IndexStart + (!string.IsNullOrEmpty(newText) ? newText.Length : 0);
            HasBeenReplaced = true;
        }

        /// <summary>
        /// Shifts the whole range without changing Length; a negative offset moves it left.
        /// </summary>
        public virtual void OffsetIndex(int offset)
        {
            IndexStart = IndexStart + offset;
            IndexEnd = IndexEnd + offset;
        }

        #endregion
    }

    public class FindReplaceContext
    {

        #region Constructors

        public FindReplaceContext()
        {
            // Starts with an empty match list so hits can be added at once.
            FindIndexes = new List<FindMatch>();
        }

        public FindReplaceContext(string findWhat, bool caseSensitive, bool searchUp, bool useRegex)
            : this()
        {
            FindWhat = findWhat;
            FindCaseSensitive = caseSensitive;
            FindSearchUp = searchUp;
            FindUseRegex = useRegex;
        }

        #endregion

        #region Properties

        public List<FindMatch> FindIndexes { get; set; }
        public FindMatch SelectedFind { get; set; }
        public int FindIndexUsed { get; set; }
        public string FindWhat { get; set; }
        public bool FindCaseSensitive { get; set; }
        public bool FindUseRegex { get; set; }
        public bool FindSearchUp { get; set; }
        #endregion

        #region Methods

        #region Methods

        /// <summary>
        /// Clears only the selection; FindIndexes and the search options are kept.
        /// </summary>
        public virtual void ResetSelectedFind()
        {
            SelectedFind = null;
        }

        #endregion

        #endregion
    }
}
