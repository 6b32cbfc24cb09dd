/*
 * Lists the kinds of difference found when comparing two HL7 messages, at segment, field,
 * component and sub-component level.
 */
namespace Almevan.Shared.HL7
{
    public enum HL7MessageDifferenceType
    {
        SegmentPresence = 0,
        SegmentPosition = 1,
        FieldPresence = 2,
        FieldValue = 3,
        FieldValuePosition = 4,
        FieldValueFormat = 5,
        ComponentPresence = 6,
        ComponentValue = 7,
        ComponentValuePosition = 8,
        ComponentValueFormat = 9,
        SubComponentPresence = 10,
        SubComponentValue = 11,
        SubComponentValuePosition = 12,
        SubComponentValueFormat = 13,
        /// <summary>
        /// These last three members have no explicit value, so they continue from 13 and become 14,
        /// 15 and 16.
        /// </summary>
        FieldValueInDifferentLocation,
        ComponentValueInDifferentLocation,
        SubComponentValueInDifferentLocation
    }
}
