/*
 * Turns AttributeUse enum values into localized display text from the shared resource table. It
 * also builds text-to-value pair lists for every member, for a chosen set, or for all but some,
 * and each list goes through the params overload.
 */
using System.Collections.Generic;
using System.Linq;
using Almevan.Shared.Util;
using Almevan.Shared.Xml.Resources;

namespace Almevan.Shared.Xml
{
    public static class AttributeUseUtil {
        public static string GetValue(this AttributeUse type) {
            // The resource key is the fixed prefix followed by the member's name, so each member
            // needs a matching resource entry.
            return ResourceUtil.GetResource(Resource.ResourceManager, "namAttributeUse_" + type.ToString());
        }

        public static List<KeyValuePair<string, AttributeUse>> GetKVPs() {
            return GetKVPs(EnumUtil.GetAll<AttributeUse>().ToArray());
        }

        /// <summary>
        /// Pairs keep the order of the input array, and duplicates in it give duplicate pairs.
        /// </summary>
        public static List<KeyValuePair<string, AttributeUse>> GetKVPs(params AttributeUse[] values) {
            return (from entry in values
                    select new KeyValuePair<string, AttributeUse>(entry.GetValue(), entry)).ToList();

        }

        public static List<KeyValuePair<string, AttributeUse>> GetKVPsExcept(params AttributeUse[] values) {
            return GetKVPs(EnumUtil.GetAll<AttributeUse>().Except(values).ToArray());

        }
    }
}
