/*
 * Kinds of group membership: owners, members, managers, custom groups and roles.
 */
namespace Almevan.Shared
{
    public enum GroupType
    {
        Owners,
        Members,
        Managers,
        CustomGroup,
        Role
    }
}
