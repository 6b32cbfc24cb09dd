/*
 * Extension methods that test, set and clear bits in a DeIdentificationOptions flag value. Each
 * returns a new value and leaves the argument untouched, because enums are value types.
 */
using Almevan.Shared.Util;
namespace Almevan.Shared.HL7
{
    public static class DeIdentificationOptionsUtil
    {
        public static bool IsFlagEnabled(this DeIdentificationOptions options, DeIdentificationOptions flagToCheck)
        {
            // A multi-bit flag counts as enabled only when all of its bits are present in options.
            return (options & flagToCheck) == flagToCheck;
        }
        public static DeIdentificationOptions SetFlagEnabled(this DeIdentificationOptions options, DeIdentificationOptions flagToSet)
        {
            return options.IsFlagEnabled(flagToSet) ? options : options | flagToSet;
        }
        public static DeIdentificationOptions SetFlagDisabled(this DeIdentificationOptions options, DeIdentificationOptions flagToSet)
        {
            // XOR clears the bits only after the check has confirmed that all of them are set. If
            // any bit of flagToSet is missing, the value comes back unchanged.
            return !options.IsFlagEnabled(flagToSet) ? options : options ^ flagToSet;
        }
    }
}
