/*
 * Holds the carriage return that ends HL7 segments, and looks up a localized display label for
 * that default delimiter.
 */
using Almevan.Shared.Util;
using Almevan.Shared.HL7.Resources;

namespace Almevan.Shared.HL7
{
    public static class HL7Delimiter
    {
        public static string Segment = "\r";

        public static string GetDefaultHL7SegmentDelimiterDisplayValue()
        {
            return ResourceUtil.GetResource(Resource.ResourceManager, "lblDefaultHL7SegmentDelimiter");
        }
    }
}
