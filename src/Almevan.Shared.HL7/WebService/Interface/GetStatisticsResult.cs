using System;
using System.Runtime.Serialization;

namespace Almevan.Shared.HL7.WebService.Interface
{
    /// <summary>
    /// Result of <see cref="IHL7Service.GetStatistics"/>: the calls the service answered, the messages it received and
    /// rejected, the distinct identifiers it replaced and when it started.
    /// </summary>
    [DataContract]
    public class GetStatisticsResult
    {
        [DataMember]
        public long NbCalls { get; set; }

        [DataMember]
        public long NbMessageReceived { get; set; }

        [DataMember]
        public long NbMessageError { get; set; }

        [DataMember]
        public long NbDistinctIds { get; set; }

        [DataMember]
        public DateTime StartTime { get; set; }
    }
}
