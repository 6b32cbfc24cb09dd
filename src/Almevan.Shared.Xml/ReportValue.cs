/*
 * Holds one report row: the field values read from a message and a pointer to that message.
 * Equality and hashing use FieldValues only, so rows from different messages with the same values
 * count as equal.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Almevan.Shared.Xml
{
    public class ReportValue
    {
        public MessagePointer MessagePointer { get; set; }

        public List<String> FieldValues { get; set; }

        public override Boolean Equals(Object obj)
        {
            return (obj is ReportValue) && Equals((ReportValue)obj);
        }

        public Boolean Equals(ReportValue obj)
        {
            if (obj == null)
            {
                return false;
            }
            // Values are compared in order; a null FieldValues on either side makes the two
            // unequal.
            return FieldValues != null && obj.FieldValues != null && FieldValues.SequenceEqual(obj.FieldValues);
        }

        /// <summary>
        /// XORs the hashes of the values, with null counting as an empty string. Order does not
        /// matter, so ["a","b"] and ["b","a"] share a hash even though Equals tells them apart;
        /// equal rows always get equal hashes.
        /// </summary>
        public override Int32 GetHashCode()
        {
            var hash = 1;
            if (FieldValues != null)
            {
                foreach (var fieldValue in FieldValues)
                {
                    var value = fieldValue ?? String.Empty;
                    hash ^= value.GetHashCode();
                }
            }
            return hash;
        }
    }
}
