/*
 * Extension helpers that test, set and clear bits in a DeIdentificationOptions flags value and
 * return the resulting value.
 */
namespace Almevan.Shared.Xml
{
    public  static class DeIdentificationOptionsUtil
    {
        public static bool IsFlagEnabled(this DeIdentificationOptions options, DeIdentificationOptions flagToCheck) {
            // True only when every bit of flagToCheck is set; a zero flag always passes.
            return (options & flagToCheck) == flagToCheck;
        }

        public static DeIdentificationOptions SetFlagEnabled(this DeIdentificationOptions options, DeIdentificationOptions flagToSet) {
            if (options.IsFlagEnabled(flagToSet)) {
                return options;
            }

            return options | flagToSet;
        }

        public static DeIdentificationOptions SetFlagDisabled(this DeIdentificationOptions options, DeIdentificationOptions flagToSet) {
            if (!options.IsFlagEnabled(flagToSet)) {
                return options;
            }

            // XOR clears the bits only because the check above proved all of them are set: options
            // 0101 with flag 0100 gives 0001. A multi-bit flag that is only partly set comes back
            // unchanged.
            return options ^ flagToSet;
        }
    }
}
