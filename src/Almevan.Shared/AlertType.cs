/*
 * Kinds of change an alert reports, marked as data-contract enum members.
 */
using System.Runtime.Serialization;

namespace Almevan.Shared
{
    [DataContract]
    public enum AlertType
    {
        [EnumMember]
        Modification = 0,
        [EnumMember]
        Creation = 1,
        [EnumMember]
        Deletion = 2
    }
}
