using Almevan.Shared.HL7.Resources;
using Almevan.Shared.Util;

namespace Almevan.Shared.HL7.Util
{
    /// <summary>
    /// Display of boolean values in reports.
    /// </summary>
    public static class BooleanUtil
    {
        /// <summary>
        /// Gets "Yes" or "No" for the value.
        /// </summary>
        public static string ToYesNo(bool value)
        {
            return ResourceUtil.GetResource(Resource.ResourceManager, value ? "lblYes" : "lblNo");
        }
    }
}
