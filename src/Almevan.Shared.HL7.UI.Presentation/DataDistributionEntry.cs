/*
 * Holds one row of distribution values as a string array with one slot per field, and gives rows
 * value equality so they can be compared and hashed by content. The copy constructor duplicates
 * the array so that a copy can be filled without changing its source.
 */
namespace Almevan.Shared.HL7.UI.Presentation
{
    public class DataDistributionEntry
    {
        #region - Constructor -
        public DataDistributionEntry()
        {
        }

        /// <summary>
        /// Slots start as null, and callers fill them by index.
        /// </summary>
        public DataDistributionEntry(int size)
        {
            Values = new string[size];
        }

        /// <summary>
        /// A null source, or a source whose Values is null, leaves Values null. Copying the array
        /// is enough because strings are immutable.
        /// </summary>
        public DataDistributionEntry(DataDistributionEntry copy)
        {
            if (copy != null && copy.Values != null)
            {
                Values = new string[copy.Values.Length];

                for (int i = 0; i < copy.Values.Length; i++)
                {
                    Values[i] = copy.Values[i];
                }
            }
        }
        #endregion

        public string[] Values { get; set; }

        public override bool Equals(object obj)
        {
            var entry = obj as DataDistributionEntry;

            if (entry == null)
            {
                return false;
            }

            // The entries are unequal when exactly one side has a null array.
            if ((this.Values != null) != (entry.Values != null))
            {
                return false;
            }

            if (this.Values != null)
            {
                if (this.Values.Length != entry.Values.Length)
                {
                    return false;
                }

                for (int i = 0; i < this.Values.Length; i++)
                {
                    if (!Shared.Util.StringUtil.Compare(this.Values[i], entry.Values[i]))
                    {
                        return false;
                    }
                }
            }

            return true;
        }

        /// <summary>
        /// XORs each value's hash into a seed of 1, hashing null as an empty string. The order of
        /// values therefore does not change the result, and two identical values cancel out, so
        /// ["a","a"] hashes to 1.
        /// </summary>
        public override int GetHashCode()
        {
            var hash = 1;

            if (Values != null)
            {
                foreach (var value in Values)
                {
                    string val = value == null ? string.Empty : value;

                    hash ^= val.GetHashCode();
                }
            }

            return hash;
        }
    }
}
