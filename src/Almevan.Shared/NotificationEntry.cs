using Almevan.Shared.Util;
using System.Xml;

namespace Almevan.Shared
{
    /// <summary>
    /// A notification a user or group gets on the changes of a folder of the library server: the kind of change (alert).
    /// </summary>
    public class NotificationEntry : FolderMemberEntry
    {
        #region CONSTANTS

        public const string XML_ATTRIBUTE_ALERT = "Alert";

        #endregion


        #region CONSTRUCTORS

        public NotificationEntry()
        {
        }

        public NotificationEntry(IMember member, AlertType alert)
            : base(member)
        {
            Alert = alert;
        }

        #endregion


        #region PROPERTIES

        public AlertType Alert { get; set; }

        #endregion


        #region METHODS

        protected override void ReadValue(XmlReader reader)
        {
            Alert = EnumUtil.TryParse(reader[XML_ATTRIBUTE_ALERT], AlertType.Modification);
        }

        protected override void WriteValue(XmlWriter writer)
        {
            writer.WriteAttributeString(XML_ATTRIBUTE_ALERT, Alert.ToString());
        }

        #endregion
    }
}
