/*
 * The two sort directions, ascending and descending, for ordering log data.
 */
namespace Almevan.Shared.HL7
{
    public enum LogDataOrderType
    {
        Ascending,
        Descending
    }
}
