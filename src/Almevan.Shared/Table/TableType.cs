/*
 * Table categories; All is zero, followed by HL7, user, local, preloaded and external.
 */
namespace Almevan.Shared.Table
{
    public enum TableType
    {
        All,
        HL7,
        User,
        Local,
        PreLoaded,
        External
    }
}
