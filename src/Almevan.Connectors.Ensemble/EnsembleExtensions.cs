/*
 * Converts the eight usage codes of RequiredType into the same-named members of the HL7
 * BaseUsageType enum, one to one.
 */
using Almevan.Connectors.HL7;

namespace Almevan.Connectors.Ensemble
{
    public enum RequiredType
    {
        R,
        RE,
        O,
        C,
        CE,
        X,
        W,
        B
    }

    public static class EnsembleExtensions
    {
        /// <summary>
        /// Matches by member name, so RequiredType.CE gives BaseUsageType.CE; the mapping does not
        /// depend on the two enums' numeric values lining up.
        /// </summary>
        public static BaseUsageType ToBaseUsageType(this RequiredType requiredType)
        {
            switch (requiredType)
            {
                case RequiredType.R:
                    return BaseUsageType.R;
                case RequiredType.RE:
                    return BaseUsageType.RE;
                case RequiredType.O:
                    return BaseUsageType.O;
                case RequiredType.C:
                    return BaseUsageType.C;
                case RequiredType.CE:
                    return BaseUsageType.CE;
                case RequiredType.X:
                    return BaseUsageType.X;
                case RequiredType.W:
                    return BaseUsageType.W;
                case RequiredType.B:
                    return BaseUsageType.B;
                // Reached only by values cast from integers outside the eight members, such as
                // (RequiredType)8.
                default:
                    throw new System.ArgumentOutOfRangeException(nameof(requiredType), requiredType, null);
            }
        }
	}
}
