/*
 * Carries the outcome of setting the service licence key: a success flag and an error message,
 * both sent as data members.
 */
using System.Runtime.Serialization;

namespace Almevan.Shared.HL7.WebService.Interface
{
    /// <summary>
    /// Result of <see cref="IHL7Service.SetServerLicense"/>.
    /// </summary>
    [DataContract]
    public class SetServerLicenseResult
    {
        [DataMember]
        public bool Succeeded { get; set; }

        [DataMember]
        public string ErrorMessage { get; set; }
    }
}
