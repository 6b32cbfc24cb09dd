/*
 * Builds localized labels for OperatorType values from a resource key prefix plus the enum's name.
 * It returns label/value pairs for all values, a chosen subset, or all but some. The sequences are
 * lazy, so labels are looked up again on every enumeration.
 */
using System.Collections.Generic;
using System.Linq;
using Almevan.Shared.Resources;
using Almevan.Shared.Util;

namespace Almevan.Shared
{
    public static class OperatorTypeUtil
    {
        public static string GetDisplayName(this OperatorType value)
        {
            return Resource.ResourceManager.GetResource("lblOperatorType_" + value);
        }

        public static IEnumerable<KeyValuePair<string, OperatorType>> GetKeyValuePairs()
        {
            return EnumUtil.GetAll<OperatorType>().Select(entry => new KeyValuePair<string, OperatorType>(GetDisplayName(entry), entry));
        }

        public static IEnumerable<KeyValuePair<string, OperatorType>> GetKeyValuePairs(params OperatorType[] array)
        {
            // Keeps the caller's order and duplicates. The array is read only when the result is
            // enumerated.
            return array.Select(entry => new KeyValuePair<string, OperatorType>(GetDisplayName(entry), entry));
        }

        public static IEnumerable<KeyValuePair<string, OperatorType>> GetKeyValuePairsExcept(params OperatorType[] array)
        {
            // Except treats the values as a set, dropping duplicates and ignoring excluded values
            // that are absent.
            return EnumUtil.GetAll<OperatorType>().Except(array).Select(entry => new KeyValuePair<string, OperatorType>(GetDisplayName(entry), entry));
        }
    }
}
