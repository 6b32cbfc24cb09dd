/*
 * Extension helpers that test bits in a MessageGenerationOptions flag set, plus a shortcut for the
 * GenerateValueOnEmptyField option.
 */
using Almevan.Shared.Util;

namespace Almevan.Shared.HL7
{
    public static class MessageGenerationOptionsUtil
    {
        public static bool IsFlagEnabled(this MessageGenerationOptions options, MessageGenerationOptions flagToCheck)
        {
            // Every bit of flagToCheck must be set in options, so a combined flag passes only when
            // all of its parts are on, and a zero flag always passes.
            return (options & flagToCheck) == flagToCheck;
        }

        public static bool GenerateValueOnEmptyFieldEnabled(this MessageGenerationOptions options)
        {
            return options.IsFlagEnabled(MessageGenerationOptions.GenerateValueOnEmptyField);
        }
    }

}
