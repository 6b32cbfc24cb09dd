using Almevan.Shared.HL7.Resources;
using Almevan.Shared.Util;

namespace Almevan.Shared.HL7.Util
{
    /// <summary>
    /// Display of the options to split the result files of a process.
    /// </summary>
    public static class SplitResultsOptionsUtil
    {
        /// <summary>
        /// Gets the name of the option shown to the user.
        /// </summary>
        public static string GetDisplayName(SplitResultsOptions option)
        {
            return ResourceUtil.GetResource(Resource.ResourceManager, "lblSplitResultsOptions_" + option);
        }
    }
}
