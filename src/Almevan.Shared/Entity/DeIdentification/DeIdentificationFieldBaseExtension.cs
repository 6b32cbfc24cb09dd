/*
 * Finds a field name that no existing field uses, by adding a numeric suffix.
 */
using System.Collections.Generic;
using System.Linq;

namespace Almevan.Shared.Entity.DeIdentification
{
    public static class DeIdentificationFieldBaseExtension
    {
        private const string DUPLICATE_NAME_FORMAT = "{0}_{1}";
        
        /// <summary>
        /// A suffix is always added, even if desiredName itself is free: with "Age_1" and "Age_2"
        /// taken, "Age" gives "Age_3". Matching uses EqualName, so it trims and ignores case. A
        /// null list returns desiredName unchanged.
        /// </summary>
        public static string GetAvailableName(this List<DeIdentificationFieldBase> deIdentificationFields, string desiredName)
        {
            if (deIdentificationFields != null)
            {
                var index = 1;
                while (deIdentificationFields.Any(field => field.EqualName(string.Format(DUPLICATE_NAME_FORMAT, desiredName, index))))
                {
                    index++;
                }

                return string.Format(DUPLICATE_NAME_FORMAT, desiredName, index);
            }

            return desiredName;
        }
    }
}
