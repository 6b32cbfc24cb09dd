namespace Almevan.Cloak.WebService.Interface
{
    using System.ServiceModel;
    using Almevan.Shared;
    using Almevan.Shared.Xml;
    using GetStatisticsResult = Almevan.Shared.HL7.WebService.Interface.GetStatisticsResult;

    /// <summary>
    /// Contract of the Cloak de-identification web service: its XML de-identification rules, its cache and its statistics.
    /// </summary>
    [ServiceContract(Namespace = "Almevan.Cloak.WebService.Interface")]
    public interface ICloakService
    {
        #region Methods

        /// <summary>
        /// Sets the rules the service de-identifies XML messages with.
        /// </summary>
        /// <param name="deIdentificationSettings">The XML de-identification settings.</param>
        [OperationContract]
        [FaultContract(typeof(ServiceFault))]
        void SetXmlDeIdentificationSettings(DeIdentificationSettings deIdentificationSettings);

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
