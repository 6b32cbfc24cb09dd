/*
 * Looks up the localized display name of an ImportExtraContentEntryType under
 * lblImportExtraContentEntryType_ plus the member name.
 */
using Almevan.Shared.Resources;
using Almevan.Shared.Util;

namespace Almevan.Shared {

    public static class ImportExtraContentEntryTypeUtil {

        public static string GetDisplayName(this ImportExtraContentEntryType type) {
            return ResourceUtil.GetResource(Resource.ResourceManager, "lblImportExtraContentEntryType_" + type.ToString());
        }
    }
}
