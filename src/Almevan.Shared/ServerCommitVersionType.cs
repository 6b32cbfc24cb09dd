/*
 * Version step choices for a server commit; Minor, not None, is the default, zero.
 */
namespace Almevan.Shared
{
    public enum ServerCommitVersionType
    {
        Minor,
        Major,
        None,
        MinorVersion,
        New
    }
}
