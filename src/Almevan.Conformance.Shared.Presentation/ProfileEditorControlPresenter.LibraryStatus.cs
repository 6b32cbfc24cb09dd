using System;
using System.Windows.Forms;
using Almevan.Shared.HL7.UI.Presentation;
using Almevan.Shared.UI.Presentation;

namespace Almevan.Conformance.Shared.Presentation
{
    /// <summary>
    /// Tells the document library when the editor locks or unlocks its profile, so that the library shows the lock.
    /// </summary>
    public partial class ProfileEditorControlPresenter
    {
        #region Events

        public event EventHandler<UpdateLibraryDocumentStatusEventArgs> UpdateLibraryDocumentStatus_Required;

        #endregion

        #region Methods

        private void OnUpdateLibraryDocumentStatus_Required(TreeNode specificationNode, bool hasChanged)
        {
            if (UpdateLibraryDocumentStatus_Required != null && specificationNode != null && specificationNode.Tag is SpecificationTreeTag tag && tag.LibraryDocument != null)
            {
                UpdateLibraryDocumentStatus_Required(this, new UpdateLibraryDocumentStatusEventArgs(tag.LibraryDocument, hasChanged));
            }
        }

        #endregion
    }
}
