/*
 * Names the error kinds a server fault can carry. Several members have near-identical names, such
 * as UnreachableServer and ServerUnreachable, and each stays a separate value.
 */
namespace Almevan.Server.Interface
{
    /// <summary>
    /// Error types of the faults sent by the library server.
    /// </summary>
    public enum ServerExceptionType
    {
        /// <summary>
        /// As the first member it equals 0, which makes it the default value.
        /// </summary>
        Other,
        CommunicationError,
        CommunicationException,
        ServerUnreachable,
        UnreachableServer,
        UrlChanged,
        ClientUpdateRequired,
        SessionExpired,
        SessionHaveExpired,
        BadSessionID,
        UnidentifiableDevice,
        Unauthorized,
        UnauthorizedUser,
        AccessDenied,
        DocumentAccess,
        ElementNotFound,
        ElementLockedError,
        ElementOutOfDateError,
        DocumentIsLocked,
        DocumentAlreadyLockedError,
        POBDocumentAlreadyExists
    }
}
