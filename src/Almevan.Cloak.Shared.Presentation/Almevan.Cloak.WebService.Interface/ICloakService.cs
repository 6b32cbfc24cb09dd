namespace Almevan.Cloak.WebService.Interface
{
    using System.ServiceModel;
    using Almevan.Shared;
    using Almevan.Shared.HL7;
    using Almevan.Shared.HL7.Specification;
    using Almevan.Shared.HL7.WebService.Interface;

    /// <summary>
    /// Contract of the Cloak de-identification web service as the HL7 Cloak calls it: its reference profile,
    /// its HL7 de-identification rules and message delimiters, its cache and its statistics.
    /// </summary>
    [ServiceContract(Namespace = "Almevan.Cloak.WebService.Interface")]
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
        void SetHL7DeIdentificationSettings(DeIdentificationSettings deIdentificationSettings);

        /// <summary>
        /// Sets the regular expressions the service splits HL7 messages and segments with.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(ServiceFault))]
        void SetHL7MessageReaderDelimiters(string messageBeginningDelimiterRegex, string messageEndingDelimiterRegex, string segmentEndingDelimiterRegex);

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
