/*
 * Version parts in order, Major 0 through Revision 3, then AnyVersion as 4.
 */
namespace Almevan.Shared
{
    public enum VersionLevel
    {
        Major, Minor, Build, Revision,
        AnyVersion
    }
}
