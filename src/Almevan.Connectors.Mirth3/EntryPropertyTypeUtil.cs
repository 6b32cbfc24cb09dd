/*
 * Gives EntryPropertyType values their resource strings, keyed by a prefix and the member name,
 * and builds a label-to-value list for display.
 */
using Almevan.Connectors.Mirth3.Resources;
using Almevan.Shared.Util;
using System.Collections.Generic;
using System.Linq;

namespace Almevan.Connectors.Mirth3
{
    public static class EntryPropertyTypeUtil
    {
        public static string GetValue(this EntryPropertyType type)
        {
            return ResourceUtil.GetResource(Resource.ResourceManager, "namEntryPropertyType_" + type.ToString());
        }

        public static string GetDisplayName(this EntryPropertyType type)
        {
            return ResourceUtil.GetResource(Resource.ResourceManager, "lblEntryPropertyType_" + type.ToString());
        }

        public static List<KeyValuePair<string, EntryPropertyType>> GetKVPs()
        {
            return EnumUtil.GetAll<EntryPropertyType>().Select((entry) =>
            {
                // GetDisplayName is called once per value, so each entry holds whatever the
                // resource lookup returned when the list was built.
                return new KeyValuePair<string, EntryPropertyType>(GetDisplayName(entry), entry);
            }).ToList();
        }
    }
}
