/*
 * Lists usage codes; R is 0, so an unset UsageType reads as R, not NONE.
 */
using System;

namespace Almevan.Shared.HL7.Specification
{
    [Serializable]
    public enum UsageType
    {
        R,
        RE,
        O,
        C,
        CE,
        X,
        W,
        B,
        NONE
    }
}
