namespace Almevan.Shared.Xml.UI.Presentation
{
    /// <summary>
    /// One row of the XML message validation grid: an error of the XSD or Schematron validation.
    /// </summary>
    public class MessageValidationEntryModel
    {
        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="MessageValidationEntryModel"/> class.
        /// </summary>
        public MessageValidationEntryModel(XmlMessageValidationError error)
        {
            Error = error;
        }

        #endregion

        #region Properties

        /// <summary>
        /// The validation error shown by the row.
        /// </summary>
        public XmlMessageValidationError Error { get; private set; }

        /// <summary>
        /// The message of the error, as the grid's message cell shows it (plain text: the cell renders markup only
        /// in a text that starts with &lt;html&gt;).
        /// </summary>
        public string HtmlMessage => Error.Message ?? string.Empty;

        /// <summary>
        /// The tool tip of the row: the message and the place of the error.
        /// </summary>
        public string ToolTipText => string.IsNullOrEmpty(Error.XPath) ? Error.Message : Error.Message + "\n" + Error.XPath;

        /// <summary>
        /// The XPath of the element in error.
        /// </summary>
        public string XPath => Error.XPath;

        #endregion
    }
}
