using System;
using System.Collections.Generic;

namespace Almevan.Shared.UI.Presentation
{
    /// <summary>
    /// Compares two texts character by character (longest common subsequence) and gives the spans that match,
    /// that were replaced, and that only one text holds.
    /// </summary>
    public static class DiffUtil
    {
        #region Constants

        /// <summary>
        /// Size of the comparison table above which the fast level does not look for matches inside the changed part.
        /// </summary>
        private const long FAST_MAXIMUM_CELLS = 4000000;

        #endregion

        #region Methods

        /// <summary>
        /// Compares the texts.
        /// </summary>
        /// <param name="source">The first text.</param>
        /// <param name="destination">The second text.</param>
        /// <param name="level">How thoroughly: the fast level gives up on large changed parts (shown as replaced).</param>
        /// <returns>The spans, in the order of the texts.</returns>
        public static List<DiffResultEntry> CompareStrings(string source, string destination, DiffLevel level)
        {
            source = source ?? string.Empty;
            destination = destination ?? string.Empty;
            List<DiffResultEntry> result = new List<DiffResultEntry>();

            // Common prefix and suffix need no table
            int prefix = 0;
            while (prefix < source.Length && prefix < destination.Length && source[prefix] == destination[prefix])
            {
                prefix++;
            }

            int suffix = 0;
            while (suffix < source.Length - prefix && suffix < destination.Length - prefix
                   && source[source.Length - 1 - suffix] == destination[destination.Length - 1 - suffix])
            {
                suffix++;
            }

            Add(result, DiffResultEntryStatus.Match, 0, 0, prefix);

            int sourceLength = source.Length - prefix - suffix;
            int destinationLength = destination.Length - prefix - suffix;

            if (level == DiffLevel.Fast && (long)sourceLength * destinationLength > FAST_MAXIMUM_CELLS)
            {
                AddChange(result, prefix, prefix, sourceLength, destinationLength);
            }
            else
            {
                CompareMiddle(result, source, destination, prefix, sourceLength, destinationLength);
            }

            Add(result, DiffResultEntryStatus.Match, source.Length - suffix, destination.Length - suffix, suffix);

            return result;
        }

        private static void CompareMiddle(List<DiffResultEntry> result, string source, string destination, int offset, int sourceLength, int destinationLength)
        {
            // lengths[i, j]: longest common subsequence of source[i..] and destination[j..]
            int[,] lengths = new int[sourceLength + 1, destinationLength + 1];
            for (int i = sourceLength - 1; i >= 0; i--)
            {
                for (int j = destinationLength - 1; j >= 0; j--)
                {
                    lengths[i, j] = source[offset + i] == destination[offset + j]
                        ? lengths[i + 1, j + 1] + 1
                        : Math.Max(lengths[i + 1, j], lengths[i, j + 1]);
                }
            }

            int s = 0;
            int d = 0;
            int changeSource = 0;
            int changeDestination = 0;

            while (s < sourceLength || d < destinationLength)
            {
                if (s < sourceLength && d < destinationLength && source[offset + s] == destination[offset + d])
                {
                    AddChange(result, offset + s - changeSource, offset + d - changeDestination, changeSource, changeDestination);
                    changeSource = 0;
                    changeDestination = 0;
                    Add(result, DiffResultEntryStatus.Match, offset + s, offset + d, 1);
                    s++;
                    d++;
                }
                else if (d >= destinationLength || (s < sourceLength && lengths[s + 1, d] >= lengths[s, d + 1]))
                {
                    changeSource++;
                    s++;
                }
                else
                {
                    changeDestination++;
                    d++;
                }
            }

            AddChange(result, offset + s - changeSource, offset + d - changeDestination, changeSource, changeDestination);
        }

        /// <summary>
        /// Adds a changed part: what both texts hold there is replaced, the rest only one text holds.
        /// </summary>
        private static void AddChange(List<DiffResultEntry> result, int sourceIndex, int destinationIndex, int sourceLength, int destinationLength)
        {
            int replaced = Math.Min(sourceLength, destinationLength);

            Add(result, DiffResultEntryStatus.Replace, sourceIndex, destinationIndex, replaced);
            Add(result, DiffResultEntryStatus.SourceAdded, sourceIndex + replaced, destinationIndex + replaced, sourceLength - replaced);
            Add(result, DiffResultEntryStatus.DestinationAdded, sourceIndex + replaced, destinationIndex + replaced, destinationLength - replaced);
        }

        /// <summary>
        /// Adds a span, joined to the previous one when it has the same status and follows it.
        /// </summary>
        private static void Add(List<DiffResultEntry> result, DiffResultEntryStatus status, int sourceIndex, int destinationIndex, int length)
        {
            if (length <= 0)
            {
                return;
            }

            DiffResultEntry last = result.Count > 0 ? result[result.Count - 1] : null;
            if (last != null && last.Status == status && status == DiffResultEntryStatus.Match
                && last.SourceIndex + last.Length == sourceIndex && last.DestinationIndex + last.Length == destinationIndex)
            {
                last.Length += length;
            }
            else
            {
                result.Add(new DiffResultEntry(status, sourceIndex, destinationIndex, length));
            }
        }

        #endregion
    }
}
