using System.Runtime.Serialization;

namespace Almevan.Shared.HL7.WebService.Interface
{
    /// <summary>
    /// Result of <see cref="IHL7Service.GetServerLicense"/>: the licence of the service.
    /// </summary>
    [DataContract]
    public class GetServerLicenseResult
    {
        [DataMember]
        public ServerLicense ServerLicense { get; set; }
    }
}
