using System.Runtime.Serialization;

namespace Almevan.Shared.HL7.WebService.Interface
{
    /// <summary>
    /// Parameter of <see cref="IHL7Service.GetServerLicense"/>.
    /// </summary>
    [DataContract]
    public class GetServerLicenseParam
    {
    }
}
