using System;
using Almevan.Shared.HL7.WebService.Interface;

namespace Almevan.Shared.HL7.UI.Presentation
{
    /// <summary>
    /// Statistics of the HL7 web service shown to the user: calls, messages received, messages in error,
    /// distinct identifiers replaced and the start of the service.
    /// </summary>
    public class WebServiceStatisticsModel
    {
        /// <summary>
        /// Creates the statistics of the answer of the web service.
        /// </summary>
        /// <param name="statistics">Answer of the web service.</param>
        public WebServiceStatisticsModel(GetStatisticsResult statistics)
        {
            Statistics = statistics;
            NbCalls = statistics.NbCalls;
            NbMessageReceived = statistics.NbMessageReceived;
            NbMessageError = statistics.NbMessageError;
            NbDistinctIds = statistics.NbDistinctIds;
            StartTime = statistics.StartTime;
        }

        /// <summary>
        /// Gets the answer of the web service.
        /// </summary>
        public GetStatisticsResult Statistics { get; private set; }

        public long NbCalls { get; set; }

        public long NbMessageReceived { get; set; }

        public long NbMessageError { get; set; }

        public long NbDistinctIds { get; set; }

        public DateTime StartTime { get; set; }
    }
}
