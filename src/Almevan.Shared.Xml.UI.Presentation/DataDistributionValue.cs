/*
 * Represents one distribution row whose identity is its list of field values alone; Count and
 * Percent ride along but play no part in equality or hashing.
 */
using System.Collections.Generic;
using System.Linq;

namespace Almevan.Shared.Xml.UI.Presentation
{
    /// <summary>
    /// Class to encapsulate a single Data Distribution entry.
    /// </summary>
    public class DataDistributionValue
    {
        public List<string> FieldValues { get; set; }
        public int Count { get; set; }
        public int Percent { get; set; }

        #region Equality overrides

        public override bool Equals(object obj)
        {
            return obj is DataDistributionValue && Equals((DataDistributionValue)obj);
        }

        public bool Equals(DataDistributionValue obj)
        {
            if (obj == null) { return false; }
            // Both lists must be non-null and match element by element in the same order.
            return FieldValues != null
                   && obj.FieldValues != null
                   && FieldValues.SequenceEqual(obj.FieldValues);
        }

        public override int GetHashCode()
        {
            // XOR of element hashes ignores order, so ["a","b"] and ["b","a"] hash alike, and
            // repeats cancel out, so ["a","a"] hashes to 1.
            var hash = 1;
            if (FieldValues != null)
            {
                foreach (var fieldValue in FieldValues)
                {
                    var nonNullFieldValue = fieldValue ?? string.Empty;
                    hash ^= nonNullFieldValue.GetHashCode();
                }
            }
            return hash;
        }

        #endregion
    }
}
