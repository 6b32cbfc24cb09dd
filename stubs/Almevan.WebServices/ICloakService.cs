// Stand-in for the contract of the maker's Cloak de-identification web service (no registry serves it): one contract
// under the wire name and namespace of both client declarations of ICloakService (Almevan.Cloak.Shared.Presentation for HL7, Almevan.CloakXml.Shared.Presentation for XML), holding
// the operations of both, with the same operation and parameter names.
namespace Almevan.WebServices
{
    using System.ServiceModel;
    using Almevan.Shared;
    using Almevan.Shared.HL7.Specification;
    using Almevan.Shared.HL7.WebService.Interface;

    /// <summary>
    /// Contract of the Cloak web service as the HL7 Cloak and the XML de-identification window call it.
    /// </summary>
    [ServiceContract(Name = "ICloakService", Namespace = "Almevan.Cloak.WebService.Interface")]
    public interface ICloakService
    {
        #region Methods

        /// <summary>
        /// Sets the profile the service reads messages with.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(ServiceFault))]
        void SetReferenceSpecificationDefinition(SpecificationPackage specificationPackage);

        /// <summary>
        /// Sets the rules the service de-identifies HL7 messages with.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(ServiceFault))]
        void SetHL7DeIdentificationSettings(Almevan.Shared.HL7.DeIdentificationSettings deIdentificationSettings);

        /// <summary>
        /// Sets the regular expressions the service splits HL7 messages and segments with.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(ServiceFault))]
        void SetHL7MessageReaderDelimiters(string messageBeginningDelimiterRegex, string messageEndingDelimiterRegex, string segmentEndingDelimiterRegex);

        /// <summary>
        /// Sets the rules the service de-identifies XML messages with.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(ServiceFault))]
        void SetXmlDeIdentificationSettings(Almevan.Shared.Xml.DeIdentificationSettings deIdentificationSettings);

        /// <summary>
        /// Restores the default settings of the service.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(ServiceFault))]
        void ResetToDefault();

        /// <summary>
        /// Clears the cache of the identifiers the service has replaced.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(ServiceFault))]
        void ClearCache();

        /// <summary>
        /// Gets the statistics of the service.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(ServiceFault))]
        GetStatisticsResult GetStatistics();

        #endregion
    }
}
