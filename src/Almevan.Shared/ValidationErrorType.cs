/*
 * Reasons validation can fail: expired, invalid, unknown, or a missing email.
 */
namespace Almevan.Shared
{
    public enum ValidationErrorType
    {
        Expired,
        Invalid,
        Unknown,
        EmailMissing,
    }
}
