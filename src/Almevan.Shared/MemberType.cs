/*
 * Whether a member is a single user or a group.
 */
namespace Almevan.Shared
{
  public enum MemberType
  {
    User,
    Group
  }
}
