/*
 * Maps EntryPropertyType members to resource strings and label/member pairs. GetValue reads
 * "namEntryPropertyType_" plus the member name, and GetDisplayName reads the "lbl" form. These
 * members are the keys that the step and rule wrappers pass to Data.
 */
using System.Collections.Generic;
using System.Linq;
using Almevan.Connectors.Mirth.UI.Presentation.Resources;
using Almevan.Shared.Util;

namespace Almevan.Connectors.Mirth.UI.Presentation
{
    public static class EntryPropertyTypeUtil
    {
        public static string GetValue(this EntryPropertyType type)
        {
            return ResourceUtil.GetResource(Resource.ResourceManager, "namEntryPropertyType_" + type);
        }

        public static string GetDisplayName(this EntryPropertyType type)
        {
            return ResourceUtil.GetResource(Resource.ResourceManager, "lblEntryPropertyType_" + type);
        }

        public static List<KeyValuePair<string, EntryPropertyType>> GetKVPs()
        {
            // Returns a new list on each call, with one pair per member, keyed by the display
            // label.
            return EnumUtil.GetAll<EntryPropertyType>().Select(entry => new KeyValuePair<string, EntryPropertyType>(entry.GetDisplayName(), entry)).ToList();
        }
    }
}
