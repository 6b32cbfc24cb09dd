/*
 * Pairs a folder member with a role and stores that role as one XML attribute through the base
 * class's value read and write hooks. The written text is the enum name, which ReadValue parses
 * back, with Guest passed as the fallback.
 */
using Almevan.Shared.Util;
using System.Xml;

namespace Almevan.Shared
{
    /// <summary>
    /// A permission given to a user or group on a folder of the library server: its role.
    /// </summary>
    public class PermissionEntry : FolderMemberEntry
    {
        #region CONSTANTS

        public const string XML_ATTRIBUTE_ROLE = "Role";

        #endregion


        #region CONSTRUCTORS

        public PermissionEntry()
        {
        }

        public PermissionEntry(IMember member, RoleType role)
            : base(member)
        {
            Role = role;
        }

        #endregion


        #region PROPERTIES

        public RoleType Role { get; set; }

        #endregion


        #region METHODS

        /// <summary>
        /// Only the role attribute is read here; the member part goes through the base class.
        /// </summary>
        protected override void ReadValue(XmlReader reader)
        {
            Role = EnumUtil.TryParse(reader[XML_ATTRIBUTE_ROLE], RoleType.Guest);
        }

        protected override void WriteValue(XmlWriter writer)
        {
            writer.WriteAttributeString(XML_ATTRIBUTE_ROLE, Role.ToString());
        }

        #endregion
    }
}
