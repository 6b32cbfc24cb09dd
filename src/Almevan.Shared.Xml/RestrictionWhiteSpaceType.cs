/*
 * Looks up the localized text for a RestrictionWhiteSpaceType value, keyed by its fixed prefix
 * plus the member name.
 */
using Almevan.Shared.Util;
using Almevan.Shared.Xml.Resources;

namespace Almevan.Shared.Xml
{
    public static class RestrictionWhiteSpaceTypeUtil {
        public static string GetValue(this RestrictionWhiteSpaceType type) {
            return ResourceUtil.GetResource(Resource.ResourceManager, "namRestrictionWhiteSpaceType_" + type.ToString());
        }
    }
}
