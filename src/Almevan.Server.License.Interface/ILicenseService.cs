/*
 * Defines the WCF contract for a license server, with version, activation and contact operations
 * that can each return a typed ServerFault, plus an enum of failure categories sent as a data
 * contract.
 */
using System.Runtime.Serialization;
using System.ServiceModel;

namespace Almevan.Server.License.Interface
{
    /// <summary>
    /// The contract namespace is part of the wire format, so clients must use the same string to
    /// match these operations.
    /// </summary>
    [ServiceContract(Namespace = "Almevan.Server.License.Interface")]
    public interface ILicenseService
    {
        [OperationContract]
        [FaultContract(typeof(ServerFault))]
        string GetVersion();

        [OperationContract]
        [FaultContract(typeof(ServerFault))]
        ActivateResult Activate(ActivateParam param);

        [OperationContract]
        [FaultContract(typeof(ServerFault))]
        ContactResult Contact(ContactParam param);
    }

    /// <summary>
    /// Because the enum is a data contract, values travel by member name, and only members marked
    /// EnumMember can be serialized.
    /// </summary>
    [DataContract()]
    public enum ServerExceptionType
    {
        [EnumMember()]
        Other,
        [EnumMember()]
        Redirect,
        [EnumMember()]
        UnreachableServer,
        [EnumMember()]
        Database,
        [EnumMember()]
        Expired,
        [EnumMember()]
        UpdateNeeded,
        [EnumMember()]
        Corrupted,
        [EnumMember()]
        InvalidRequest,
        [EnumMember()]
        NewLicenseKey,
        [EnumMember()]
        EnterKeyManually,
        [EnumMember()]
        UnauthorizedConnector,
        [EnumMember()]
        UpgradeExpired,
        [EnumMember()]
        GeneralError,
        [EnumMember()]
        DatabaseError,
        [EnumMember()]
        CommunicationError,
        [EnumMember()]
        LicenseContactMaximumReached,
        [EnumMember()]
        UnidentifiableDevice
    }
}
