/*
 * Extension methods that test, set and clear bits in a GapAnalysisOptions flag value, returning a
 * new value each time.
 */
using Almevan.Shared.Util;
namespace Almevan.Shared.HL7
{
    public static class GapAnalysisOptionsUtil
    {
        public static bool IsFlagEnabled(this GapAnalysisOptions options, GapAnalysisOptions flagToCheck)
        {
            // Returns true only when every bit of flagToCheck is set, so a flag value of zero
            // always counts as enabled.
            return (options & flagToCheck) == flagToCheck;
        }
        public static GapAnalysisOptions SetFlagEnabled(this GapAnalysisOptions options, GapAnalysisOptions flagToSet)
        {
            return options.IsFlagEnabled(flagToSet) ? options : options | flagToSet;
        }
        public static GapAnalysisOptions SetFlagDisabled(this GapAnalysisOptions options, GapAnalysisOptions flagToSet)
        {
            // XOR is used only after the check, so it clears bits and never sets them. A partly
            // set multi-bit flag is returned unchanged.
            return !options.IsFlagEnabled(flagToSet) ? options : options ^ flagToSet;
        }
    }
}
