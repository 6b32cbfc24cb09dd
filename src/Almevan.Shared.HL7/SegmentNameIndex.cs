/*
 * Splits an HL7 segment name into letters and a trailing number, after dropping any text in
 * parentheses. It then ranks one numbered name against another with the same letters: equal,
 * before, after, or directly adjacent.
 */
using System.Text.RegularExpressions;
using Almevan.Shared.Util;

namespace Almevan.Shared.HL7
{
    /// <summary>
    /// This class allow to normalized (common format) segment name : ex : OBR
    /// and divide segment name into letter and number part
    /// </summary>
    public class SegmentNameIndex
    {

        /// <summary>
        /// Holds the name with every digit removed. It is never null once construction is done.
        /// </summary>
        private string _letterPart;
        /// <summary>
        /// -1 means that no number was given.
        /// </summary>
        private int _numberPart;

        public SegmentNameIndex(string segmentName)
        {
            if (!string.IsNullOrEmpty(segmentName))
            {
                // The pattern is greedy and removes everything from the first '(' to the last ')',
                // so "OBX2(Result)" becomes "OBX2".
                segmentName = Regex.Replace(segmentName, @"\(.*\)", string.Empty);
                // Digits are removed wherever they appear, so "A1B2" gives the letter part "AB"
                // and the number part "12".
                _letterPart = Regex.Replace(segmentName, "[0-9]", string.Empty);
                var numberPart = Regex.Replace(segmentName, "[^0-9]", string.Empty);
                // -1, the same marker used for an empty name, is passed as the default when
                // parsing.
                _numberPart = FormatUtil.TryParseInt(numberPart, -1);
            }
            else
            {
                _letterPart = string.Empty;
                _numberPart = -1;
            }
        }

        public string LetterPart
        {
            get
            {
                if (_letterPart == null)
                    return string.Empty;
                else
                    return _letterPart;
            }
        }

        public int NumberPart
        {
            get
            {
                return _numberPart;
            }
        }


        public bool ContainsNumber
        {
            get
            {
                // Zero counts as no number, so "OBX0" and "OBX" both return false.
                return _numberPart > 0;
            }
        }

        /// <summary>
        /// Analyse this segment name position from the other segment name
        /// </summary>
        /// <param name="otherSegmentName"></param>
        /// <returns></returns>
        public SegmentNameIndexPosition GetSegmentPosition(string otherSegmentName)
        {
            // The result describes this name relative to the other name. If either name has no
            // number above zero, or the letter parts differ, the result stays None.
            var segmentPosition = SegmentNameIndexPosition.None;
            if (ContainsNumber)
            {
                var otherSegmentNameIndex = new SegmentNameIndex(otherSegmentName);
                if (otherSegmentNameIndex.ContainsNumber && otherSegmentNameIndex.LetterPart == LetterPart)
                {
                    // Taking this as "OBX3": "OBX2" gives DirectlyFollow, "OBX1" gives Follow,
                    // "OBX4" gives DirectlyPrecede, "OBX6" gives Precede, "OBX3" gives Equal and
                    // "PID2" gives None.
                    if (otherSegmentNameIndex.NumberPart < NumberPart)
                    {
                        if (otherSegmentNameIndex.NumberPart != (NumberPart - 1))
                        {
                            segmentPosition = SegmentNameIndexPosition.Follow;
                        }
                        else
                        {
                            segmentPosition = SegmentNameIndexPosition.DirectlyFollow;
                        }
                    }
                    else if (otherSegmentNameIndex.NumberPart > NumberPart)
                    {
                        if (otherSegmentNameIndex.NumberPart != (NumberPart + 1))
                        {
                            segmentPosition = SegmentNameIndexPosition.Precede;
                        }
                        else
                        {
                            segmentPosition = SegmentNameIndexPosition.DirectlyPrecede;
                        }
                    }
                    else if (otherSegmentNameIndex.NumberPart == NumberPart)
                    {
                        segmentPosition = SegmentNameIndexPosition.Equal;
                    }
                }
            }
            return segmentPosition;
        }
    }
}
