/*
 * Supplies localized display names for DataflowSegmentType values and a list pairing each name
 * with its value.
 */
using System.Collections.Generic;
using System.Linq;
using Almevan.Shared.Resources;
using Almevan.Shared.Util;

namespace Almevan.Shared {

    public static class DataflowSegmentTypeUtil {

        public static string GetDisplayName(this DataflowSegmentType type) {
            return ResourceUtil.GetResource(Resource.ResourceManager, "lblDataflowSegmentType_" + type.ToString());
        }

        public static List<KeyValuePair<string, DataflowSegmentType>> GetKVPs() {
            // No overload takes a subset, so the list covers what EnumUtil.GetAll yields, in that
            // order.
            return EnumUtil.GetAll<DataflowSegmentType>().Select(entry => new KeyValuePair<string, DataflowSegmentType>(GetDisplayName(entry), entry)).ToList();
        }
    }
}
