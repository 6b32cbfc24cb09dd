using System;
using System.Collections.Generic;
using Almevan.Shared.Util;

namespace Almevan.Shared.Xml.UI.Presentation {

    /// <summary>
    /// minOccurs and maxOccurs - http://www.w3.org/TR/xmlschema-0/#Occurrence
    /// </summary>
    public static class OccursUtil {
        #region Fields
        public const String VALUE_UNBOUNDED = "unbounded";
        public const String VALUE_0 = "0";
        public const String VALUE_1 = "1";
        public const String VALUE_2 = "2";
        public const String VALUE_3 = "3";
        public const String VALUE_4 = "4";
        #endregion

        public static List<String> GetBaseValues() {
            return new List<String>() { VALUE_UNBOUNDED, VALUE_0, VALUE_1, VALUE_2, VALUE_3, VALUE_4 };
        }

        public static Boolean IsValid(String value) {
            if (String.IsNullOrEmpty(value) == true) {
                return true; // Is Valid
            }

            if (VALUE_UNBOUNDED.Equals(value, StringComparison.InvariantCultureIgnoreCase) == true) {
                return true; // Is Valid
            }

            return FormatUtil.TryParseInt(value, -1) >= 0; // Positive integer = Is Valid
        }

        public static Boolean IsMinOccursValid(String value, String maxValue) {
            if (String.IsNullOrEmpty(value) == true) {
                value = VALUE_1; // Default value
            }

            if (String.IsNullOrEmpty(maxValue) == true) {
                maxValue = VALUE_1; // Default value
            }

            if (IsValid(value) == false) {
                return false; // Is not valid
            }

            if (value.Equals(VALUE_UNBOUNDED, StringComparison.InvariantCultureIgnoreCase) == true) {
                return maxValue.Equals(VALUE_UNBOUNDED, StringComparison.InvariantCultureIgnoreCase) == true; // Is Valid
            }

            if (maxValue.Equals(VALUE_UNBOUNDED, StringComparison.InvariantCultureIgnoreCase) == true) {
                return true; // Is Valid
            }

            int minOccurs = FormatUtil.TryParseInt(value, 0);
            int maxOccurs = FormatUtil.TryParseInt(maxValue, 1);
            return minOccurs <= maxOccurs; // MinOccurs less than or equal to MaxOccurs = Is Valid, MinOccurs greater than MaxOccurs = Is not Valid
        }

        public static Boolean IsMaxOccursValid(String value, String minValue) {
            if (String.IsNullOrEmpty(value) == true) {
                value = VALUE_1; // Default value
            }

            if (String.IsNullOrEmpty(minValue) == true) {
                minValue = VALUE_1; // Default value
            }

            if (IsValid(value) == false) {
                return false; // Is not valid
            }

            if (minValue.Equals(VALUE_UNBOUNDED, StringComparison.InvariantCultureIgnoreCase) == true) {
                return value.Equals(VALUE_UNBOUNDED, StringComparison.InvariantCultureIgnoreCase) == true; // Is Valid
            }

            if (value.Equals(VALUE_UNBOUNDED, StringComparison.InvariantCultureIgnoreCase) == true) {
                return true; // Is Valid
            }

            int maxOccurs = FormatUtil.TryParseInt(value, 1);
            int minOccurs = FormatUtil.TryParseInt(minValue, 0);
            return maxOccurs >= minOccurs; // MaxOccurs greater than or equal to MinOccurs = Is Valid, MaxOccurs less than MinOccurs = Is not Valid
        }
    }
}
