/*
 * Reads the string for a LibraryDocumentPropertyType from the resources under a key prefixed nam
 * instead of the lbl prefix used for display names elsewhere.
 */
using Almevan.Shared.Resources;
using Almevan.Shared.Util;

namespace Almevan.Shared {

    public static class LibraryDocumentPropertyTypeUtil {

        public static string GetValue(this LibraryDocumentPropertyType type) {
            return ResourceUtil.GetResource(Almevan.Shared.Resources.Resource.ResourceManager, "namLibraryDocumentPropertyType_" + type.ToString());
        }
    }
}
