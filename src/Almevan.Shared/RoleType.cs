/*
 * Access roles marked for data-contract serialization, with explicit values Guest 0, Manager 1 and
 * Contributor 2.
 */
using System.Runtime.Serialization;

namespace Almevan.Shared
{
    [DataContract]
    public enum RoleType
    {
        [EnumMember]
        Guest = 0,
        [EnumMember]
        Manager = 1,
        [EnumMember]
        Contributor = 2
    }
}
