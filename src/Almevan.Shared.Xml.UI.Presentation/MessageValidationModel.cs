using System.ComponentModel;

namespace Almevan.Shared.Xml.UI.Presentation
{
    /// <summary>
    /// The errors shown by the XML message validation control.
    /// </summary>
    public class MessageValidationModel
    {
        #region Members

        private readonly BindingList<MessageValidationEntryModel> _entries = new BindingList<MessageValidationEntryModel>();

        #endregion

        #region Properties

        /// <summary>
        /// The validation errors, one row each.
        /// </summary>
        public BindingList<MessageValidationEntryModel> Entries => _entries;

        #endregion
    }
}
