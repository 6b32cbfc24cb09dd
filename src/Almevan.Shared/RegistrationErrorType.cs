/*
 * License registration error kinds, followed by the two license types; LicenseNotFound and Trial
 * are the defaults, zero, of their enums.
 */
namespace Almevan.Shared
{
    public enum RegistrationErrorType
    {
        LicenseNotFound,
        Corrupted,
        WrongMachineId,
        Expired,
        ServerMismatch,
        EmailMissing,
        EnterKeyManually,
        UnauthorizedConnector,
        UpgradeExpired,
        ConsentRequired,
        ContactServerFailed,
        LICENSE_INVALID
    }

    public enum LicenseType
    {
        Trial,
        Perpetual
    }
}
