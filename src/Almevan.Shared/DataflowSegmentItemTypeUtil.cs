/*
 * Looks up the localized display name of a DataflowSegmentItemType under the key
 * lblDataflowSegmentItemType_ plus the member name.
 */
using Almevan.Shared.Resources;
using Almevan.Shared.Util;

namespace Almevan.Shared {

    public static class DataflowSegmentItemTypeUtil {

        public static string GetDisplayName(this DataflowSegmentItemType type) {
            return ResourceUtil.GetResource(Resource.ResourceManager, "lblDataflowSegmentItemType_" + type.ToString());
        }
    }
}
