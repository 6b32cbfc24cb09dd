/*
 * Maps DataflowSegmentItemPropertyType values to two localized strings from the shared resources,
 * a display label and a default value, by appending the member name to a key prefix. The pair-list
 * overloads start from the full enum, an explicit list or EnumUtil.GetAllExcept, and all end in
 * the same name/value projection.
 */
using System.Collections.Generic;
using System.Linq;
using Almevan.Shared.Resources;
using Almevan.Shared.Util;

namespace Almevan.Shared {

    public static class DataflowSegmentItemPropertyTypeUtil {

        public static string GetDisplayName(this DataflowSegmentItemPropertyType type) {
            return ResourceUtil.GetResource(Resource.ResourceManager, "lblDataflowSegmentItemPropertyType_" + type.ToString());
        }

        public static string GetDefaultValue(this DataflowSegmentItemPropertyType type) {
            // This key differs from the display-name key only by the DefaultValue_ segment, so
            // each member needs both resource entries.
            return ResourceUtil.GetResource(Resource.ResourceManager, "lblDataflowSegmentItemPropertyType_DefaultValue_" + type.ToString());
        }

        public static List<KeyValuePair<string, DataflowSegmentItemPropertyType>> GetKVPs() {
            return GetKVPs(EnumUtil.GetAll<DataflowSegmentItemPropertyType>().ToArray());
        }

        public static List<KeyValuePair<string, DataflowSegmentItemPropertyType>> GetKVPs(params DataflowSegmentItemPropertyType[] values) {
            return values.Select(entry => new KeyValuePair<string, DataflowSegmentItemPropertyType>(GetDisplayName(entry), entry)).ToList();
        }

        public static List<KeyValuePair<string, DataflowSegmentItemPropertyType>> GetKVPsExcept(params DataflowSegmentItemPropertyType[] values) {
            return GetKVPs(EnumUtil.GetAllExcept(values).ToArray());
        }
    }
}
