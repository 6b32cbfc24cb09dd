/*
 * Maps InheritanceType enum values to localized labels from the shared resources. It builds
 * label-to-value pair lists for every value, for a given subset, or for all except some, and all
 * list overloads go through the params overload.
 */
using System.Collections.Generic;
using System.Linq;
using Almevan.Shared.Util;
using Almevan.Shared.Xml.Resources;

namespace Almevan.Shared.Xml
{
    public static class InheritanceTypeUtil
    {
        public static string GetDisplayName(this InheritanceType type) {
            // The resource key is "lblInheritanceType_" joined with the member name, so adding a
            // member needs a matching label entry.
            return ResourceUtil.GetResource(Resource.ResourceManager, "lblInheritanceType_" + type.ToString());
        }

        public static List<KeyValuePair<string, InheritanceType>> GetKVPs() {
            return GetKVPs(EnumUtil.GetAll<InheritanceType>().ToArray());
        }

        /// <summary>
        /// Pairs keep the input order, and duplicate inputs produce duplicate pairs.
        /// </summary>
        public static List<KeyValuePair<string, InheritanceType>> GetKVPs(params InheritanceType[] types) {
            return (from entry in types
                    select new KeyValuePair<string, InheritanceType>(entry.GetDisplayName(), entry)).ToList();

        }

        public static List<KeyValuePair<string, InheritanceType>> GetKVPsExcept(params InheritanceType[] types) {
            return GetKVPs(EnumUtil.GetAll<InheritanceType>().Except(types).ToArray());

        }
    }
}
