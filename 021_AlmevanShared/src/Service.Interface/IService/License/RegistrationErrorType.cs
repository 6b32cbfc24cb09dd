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
    }

    public enum LicenseType
    {
        Trial,
        Perpetual
    }
}
