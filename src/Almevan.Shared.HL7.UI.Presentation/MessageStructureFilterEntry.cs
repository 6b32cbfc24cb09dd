/*
 * Pairs a message structure filter type with an enabled flag. The constants hold the names of the
 * properties below as strings, for code that refers to them by name. DisplayName is looked up from
 * the type on every read, so it follows changes to MessageStructureFilterType.
 */
namespace Almevan.Shared.HL7.UI.Presentation
{
    public class MessageStructureFilterEntry
    {
        #region - Constants -
        public const string PROPERTY_ENABLED = "Enabled";
        public const string PROPERTY_MESSAGE_STRUCTURE_FILTER_TYPE = "MessageStructureFilterType";
        public const string PROPERTY_DISPLAY_NAME = "DisplayName";
        #endregion

        #region - Constructor -
        public MessageStructureFilterEntry(bool enabled, MessageStructureFilterType type)
        {
            Enabled = enabled;
            MessageStructureFilterType = type;
        }
        #endregion

        #region - Properties -
        public bool Enabled { get; set; }

        public MessageStructureFilterType MessageStructureFilterType { get; set; }

        public string DisplayName
        {
            get
            {
                return MessageStructureFilterTypeUtil.GetDisplayName(MessageStructureFilterType);
            }
        }
        #endregion
    }
}
