/*
 * Checks whether a string has one of a fixed set of compact date, date-time or time layouts. Each
 * method parses with the invariant culture and throws away the parsed value, so only the success
 * flag is returned. The three methods share no state.
 */
using System;
using System.Globalization;

namespace Almevan.Shared.HL7.Util
{
    public static class HL7DateTimeUtil
    {
        public static bool IsValidDate(string value)
        {
            // Only these exact lengths match (4, 6 or 8 digits). Null, empty or otherwise shaped
            // input gives false instead of an exception.
            string[] dateFormats = new[] { "yyyy", "yyyyMM", "yyyyMMdd" };
            return DateTime.TryParseExact(value, dateFormats, CultureInfo.InvariantCulture, DateTimeStyles.None, out DateTime _);
        }

        public static bool IsValidDateTime(string value)
        {
            // Each precision from year down to fractional seconds appears twice, once bare and
            // once followed by a zone-offset specifier. A value must match one entry in full.
            string[] dateTimeFormats = new[] { "yyyy",
                                               "yyyyzzzz",
                                               "yyyyMM",
                                               "yyyyMMzzzz",
                                               "yyyyMMdd",
                                               "yyyyMMddzzzz",
                                               "yyyyMMddHH",
                                               "yyyyMMddHHzzzz",
                                               "yyyyMMddHHmm",
                                               "yyyyMMddHHmmzzzz",
                                               "yyyyMMddHHmmss",
                                               "yyyyMMddHHmmsszzzz",
                                               "yyyyMMddHHmmss.FFFF",
                                               "yyyyMMddHHmmss.FFFFzzzz" };
            // With DateTimeStyles.None, leading or trailing whitespace makes the parse fail.
            return DateTime.TryParseExact(value, dateTimeFormats, CultureInfo.InvariantCulture, DateTimeStyles.None, out DateTime _);
        }

        public static bool IsValidTime(string value)
        {
            // A time is still parsed into a DateTime, so the date part is ignored. HH limits hours
            // to 00 through 23.
            string[] timeFormats = new[] { "HH",
                                           "HHzzzz",
                                           "HHmm",
                                           "HHmmzzzz",
                                           "HHmmss",
                                           "HHmmsszzzz",
                                           "HHmmss.FFFF",
                                           "HHmmss.FFFFzzzz" };
            return DateTime.TryParseExact(value, timeFormats, CultureInfo.InvariantCulture, DateTimeStyles.None, out DateTime _);
        }
    }
}
