/*
 * Turns CriteriaType values into localized display names, read from the shared resources under
 * keys of the form lblCriteriaType_ plus the member name.
 */
using System.Collections.Generic;
using System.Linq;
using Almevan.Shared.Resources;
using Almevan.Shared.Util;

namespace Almevan.Shared {

    public static class CriteriaTypeUtil {

        public static string GetDisplayName(this CriteriaType type) {
            return ResourceUtil.GetResource(Resource.ResourceManager, "lblCriteriaType_" + type.ToString());
        }

        public static List<KeyValuePair<string, CriteriaType>> GetKVPs() {
            return GetKVPs(EnumUtil.GetAll<CriteriaType>().ToArray());
        }

        public static List<KeyValuePair<string, CriteriaType>> GetKVPs(params CriteriaType[] criteriaTypes) {
             // Each pair holds the display name and then the value, in the order of the input
             // array; the parameterless overload passes every value EnumUtil.GetAll returns.
             return criteriaTypes.Select(entry => new KeyValuePair<string, CriteriaType>(GetDisplayName(entry), entry)).ToList();
        }
    }
}
