using System.Runtime.Serialization;

namespace Almevan.Shared.HL7.WebService.Interface
{
    /// <summary>
    /// Parameter of <see cref="IHL7Service.SetServerLicense"/>: the licence key to set.
    /// </summary>
    [DataContract]
    public class SetServerLicenseParam
    {
        public SetServerLicenseParam()
        {
        }

        public SetServerLicenseParam(string licenseKey)
        {
            LicenseKey = licenseKey;
        }

        [DataMember]
        public string LicenseKey { get; set; }
    }
}
