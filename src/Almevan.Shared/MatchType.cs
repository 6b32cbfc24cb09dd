/*
 * Match outcomes with explicit values: AllMatch 0, NoMatch 1 and ParitalMatch 2.
 */
namespace Almevan.Shared
{
    public enum MatchType
    {
        AllMatch = 0,
        NoMatch = 1,
        ParitalMatch = 2
    }
}
