/*
 * Gives each ReverseEngineeringStep two localized strings, a title and a label, read from keys
 * with the prefix "ttlReverseEngineeringStep_" or "lblReverseEngineeringStep_" followed by the
 * member name.
 */
using Almevan.Shared.HL7.Resources;
using Almevan.Shared.Util;
namespace Almevan.Shared.HL7
{
    public static class ReverseEngineeringStepUtil
    {
        public static string GetTitle(this ReverseEngineeringStep type)
        {
            return ResourceUtil.GetResource(Resource.ResourceManager, "ttlReverseEngineeringStep_" + type);
        }

        public static string GetDisplayName(this ReverseEngineeringStep type)
        {
            return ResourceUtil.GetResource(Resource.ResourceManager, "lblReverseEngineeringStep_" + type);
        }
    }
}
