/*
 * Cancelable event data for document version management: carries the version-management model, a
 * selected version and, in the three-argument form, a second selected version. Cancel, inherited
 * from CancelEventArgs, lets a handler signal that the action should not go ahead.
 */
using System.ComponentModel;

namespace Almevan.Shared.UI.Presentation
{
    public class ManageDocumentVersionEventArgs : CancelEventArgs
    {
        #region Constructors

        public ManageDocumentVersionEventArgs()
        {
        }

        public ManageDocumentVersionEventArgs(ManageDocumentVersionModel manageDocumentVersion, DocumentVersion selectedDocumentVersion)
        {
            ManageDocumentVersion = manageDocumentVersion;
            SelectedDocumentVersion = selectedDocumentVersion;
        }

        /// <summary>
        /// Chains to the two-version constructor; OtherSelectedDocumentVersion stays null unless
        /// this overload or the setter supplies it.
        /// </summary>
        public ManageDocumentVersionEventArgs(ManageDocumentVersionModel manageDocumentVersion, DocumentVersion selectedDocumentVersion, DocumentVersion otherSelectedDocumentVersion) : this(manageDocumentVersion, selectedDocumentVersion)
        {
            OtherSelectedDocumentVersion = otherSelectedDocumentVersion;
        }

        #endregion

        #region Properties

        public ManageDocumentVersionModel ManageDocumentVersion { get; set; }
        public DocumentVersion SelectedDocumentVersion { get; set; }
        public DocumentVersion OtherSelectedDocumentVersion { get; set; }

        #endregion
    }
}
