
namespace Almevan.Shared.Xml.UI.Presentation
{
    /// <summary>
    /// The text to find and to replace in XML messages.
    /// </summary>
    public class MessageFindReplaceModel
    {
        #region Properties

        /// <summary>
        /// The text to find.
        /// </summary>
        public string Find { get; set; }

        /// <summary>
        /// The replacement text.
        /// </summary>
        public string Replace { get; set; }

        /// <summary>
        /// Whether the case must match.
        /// </summary>
        public bool MatchCase { get; set; }

        /// <summary>
        /// Where to search.
        /// </summary>
        public MessageFindReplaceSourceType SourceType { get; set; }

        #endregion
    }
}
