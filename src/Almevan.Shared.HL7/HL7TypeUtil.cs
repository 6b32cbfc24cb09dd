/*
 * Looks up the localized label of an HL7Type under the key "lblHL7Type_" plus the member's name.
 */
using Almevan.Shared.HL7.Resources;
using Almevan.Shared.Util;
namespace Almevan.Shared.HL7
{
    public static class HL7TypeUtil
    {
        public static string GetDisplayName(this HL7Type type)
        {
            return ResourceUtil.GetResource(Resource.ResourceManager, "lblHL7Type_" + type);
        }
    }
}
