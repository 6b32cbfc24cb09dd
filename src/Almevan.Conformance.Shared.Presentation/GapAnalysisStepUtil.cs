/*
 * Localized text lookups for two gap-analysis enums. A step's title comes from a
 * "ttlGapAnalysisStep_" resource and a difference grid type's label from a
 * "lblGapAnalysisDifferenceGridType_" resource, each keyed by the enum member's name.
 */
using Almevan.Shared;
using Almevan.Shared.Util;

namespace Almevan.Conformance.Shared.Presentation
{
    public static class GapAnalysisStepUtil
    {
        public static string GetTitle(this GapAnalysisStep type)
        {
            return ResourceUtil.GetResource(Resources.Resource.ResourceManager, "ttlGapAnalysisStep_" + type.ToString());
        }
    }

    public static class GapAnalysisDifferenceGridTypeUtil
    {
        public static string GetDisplayName(this GapAnalysisDifferenceGridType type)
        {
            return ResourceUtil.GetResource(Resources.Resource.ResourceManager, "lblGapAnalysisDifferenceGridType_" + type.ToString());
        }
    }
}
