/*
 * Holds one pattern match: a start and end index into the searched input plus a map of group names
 * to captured text. Length is derived from the two indexes, and the group map is created on first
 * read when none was supplied.
 */
using System.Collections.Generic;
namespace Almevan.Shared
{
    public class FindPatternResult
    {
        //*******************************************
        //***   Constructors / Initializations    ***
        //*******************************************
        #region Constructors / Initializations

        public FindPatternResult()
        {
        }
        public FindPatternResult(int indexStart, int indexEnd, Dictionary<string, string> groupValues)
        {
            IndexStart = indexStart;
            IndexEnd = indexEnd;
            // Keeps the caller's dictionary itself, so later changes made through either reference
            // are seen by both.
            _groupValues = groupValues;
        }
        #endregion
        //**************************
        //***   Properties   ***
        //**************************
        #region Properties

        public int IndexStart { get; set; }

        public int IndexEnd { get; set; }

        /// <summary>
        /// Clamped to zero when the end lies before the start: start 2 and end 7 give 5, while
        /// start 5 and end 3 give 0 instead of -2.
        /// </summary>
        public int Length
        {
            get
            {
                int length = IndexEnd - IndexStart;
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
                if (_groupValues == null)
                {
                    _groupValues = new Dictionary<string, string>();
                }
                return this._groupValues;
            }
        }

        #endregion Properties

        #region class_members

        private Dictionary<string, string> _groupValues;

        #endregion
    }
}
