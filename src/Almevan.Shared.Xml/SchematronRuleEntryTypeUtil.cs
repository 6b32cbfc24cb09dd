/*
 * Gives each SchematronRuleEntryType member a localized label keyed by
 * "lblSchematronRuleEntryType_" plus its name. It lists every member as label-to-value pairs in
 * the order EnumUtil.GetAll yields them.
 */
using Almevan.Shared.Util;
using Almevan.Shared.Xml.Resources;
using System.Collections.Generic;
using System.Linq;

namespace Almevan.Shared.Xml
{
    public static class SchematronRuleEntryTypeUtil
    {
        public static string GetDisplayName(this SchematronRuleEntryType type) {
            return ResourceUtil.GetResource(Resource.ResourceManager, "lblSchematronRuleEntryType_" + type.ToString());
        }

        public static List<KeyValuePair<string, SchematronRuleEntryType>> GetKVPs() {
            return (from entry in EnumUtil.GetAll<SchematronRuleEntryType>()
                    select new KeyValuePair<string, SchematronRuleEntryType>(entry.GetDisplayName(), entry)).ToList();

        }
    }
}
