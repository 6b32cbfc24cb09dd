using System.Runtime.Serialization;

namespace Almevan.Shared.HL7.WebService.Interface
{
    /// <summary>
    /// Result of <see cref="IHL7Service.GetStatistics"/>.
    /// </summary>
    [DataContract]
    public class GetStatisticsResult
    {
    }
}
