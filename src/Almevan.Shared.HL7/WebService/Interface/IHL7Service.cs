using System.ServiceModel;
using Almevan.Shared.HL7.Specification;

namespace Almevan.Shared.HL7.WebService.Interface
{
    /// <summary>
    /// Contract of the HL7 validation web service: its reference profile, its statistics and its licence.
    /// </summary>
    [ServiceContract(Namespace = "Almevan.Shared.HL7.WebService.Interface")]
    public interface IHL7Service
    {
        /// <summary>
        /// Sets the profile the service validates messages against.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(ServiceFault))]
        void SetReferenceSpecificationDefinition(SpecificationPackage specificationPackage);

        /// <summary>
        /// Restores the default settings of the service.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(ServiceFault))]
        void ResetToDefault();

        /// <summary>
        /// Gets the statistics of the service.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(ServiceFault))]
        GetStatisticsResult GetStatistics();

        /// <summary>
        /// Sets the licence key of the service.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(ServiceFault))]
        SetServerLicenseResult SetServerLicense(SetServerLicenseParam param);

        /// <summary>
        /// Gets the licence of the service.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(ServiceFault))]
        GetServerLicenseResult GetServerLicense(GetServerLicenseParam param);
    }
}
