/*
 * Turns HL7MessageDifferenceSide members into localized labels and builds label/value pair lists
 * from them. Each list is built from all members, from chosen members, or from all members except
 * some, and every entry gets its label through GetDisplayName.
 */
using System.Collections.Generic;
using System.Linq;
using Almevan.Shared.HL7.Resources;
using Almevan.Shared.Util;
namespace Almevan.Shared.HL7
{
    public static class HL7MessageDifferenceSideUtil
    {
        public static string GetDisplayName(this HL7MessageDifferenceSide type)
        {
            // The resource key is the prefix plus the member's name, so a member named X is looked
            // up under "lblHL7MessageDifferenceSide_X".
            return ResourceUtil.GetResource(Resource.ResourceManager, "lblHL7MessageDifferenceSide_" + type);
        }

        public static List<KeyValuePair<string, HL7MessageDifferenceSide>> GetKeyValuePairs()
        {
            return EnumUtil.GetAll<HL7MessageDifferenceSide>().Select(entry => new KeyValuePair<string, HL7MessageDifferenceSide>(GetDisplayName(entry), entry)).ToList();
        }

        public static List<KeyValuePair<string, HL7MessageDifferenceSide>> GetKeyValuePairs(params HL7MessageDifferenceSide[] types)
        {
            // Keeps the order of the arguments, including any repeats. An empty call returns an
            // empty list.
            return types.Select(entry => new KeyValuePair<string, HL7MessageDifferenceSide>(GetDisplayName(entry), entry)).ToList();
        }
        
        public static List<KeyValuePair<string, HL7MessageDifferenceSide>> GetKeyValuePairsExcept(params HL7MessageDifferenceSide[] types)
        {
            // Except is a set operation, so the members left over also lose any duplicates.
            // Passing no arguments yields every member.
            return EnumUtil.GetAll<HL7MessageDifferenceSide>().Except(types).Select(entry => new KeyValuePair<string, HL7MessageDifferenceSide>(GetDisplayName(entry), entry)).ToList();
        }

    }
}
