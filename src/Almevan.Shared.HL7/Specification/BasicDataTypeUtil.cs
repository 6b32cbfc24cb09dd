/*
 * Looks up a localized label for a BasicDataType under the resource key "lblBasicDataType_" plus
 * the member name.
 */
using Almevan.Shared.HL7.Resources;
using Almevan.Shared.Util;

namespace Almevan.Shared.HL7.Specification
{
    public static class BasicDataTypeUtil
    {
        public static string GetDisplayName(this BasicDataType type) =>
            ResourceUtil.GetResource(Resource.ResourceManager, "lblBasicDataType_" + type);
    }
}
