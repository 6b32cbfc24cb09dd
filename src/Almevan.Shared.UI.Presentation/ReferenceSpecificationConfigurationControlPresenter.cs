/*
 * Lets the user pick a reference specification from a tree of library specifications and writes
 * the chosen id into the configuration model that the view holds. RegisterView must be called
 * first: it stores the view and subscribes three view events, and UnregisterView detaches them.
 * DisplayData hands the model to the view, builds the tree for the model's specification type and
 * then selects the node whose id matches the model's reference id. A tree selection, or a document
 * picked in the open dialog, then sets ReferenceSpecificationId on that same model, while the
 * view's property-change notifications are raised again through this presenter's own event.
 */
using System;
using System.ComponentModel;
using System.Resources;
using System.Windows.Forms;
using Almevan.ServerAdapter;
using Almevan.Shared.Util;

namespace Almevan.Shared.UI.Presentation
{
    /// <summary>
    /// Presenter of the control that chooses the reference specification in the options: the specifications of the
    /// library are shown in a tree; the one selected (or browsed to) becomes the reference.
    /// </summary>
    public class ReferenceSpecificationConfigurationControlPresenter : PresenterBase
    {
        #region Variables

        private IReferenceSpecificationConfigurationControlView _view;
        private ResourceManager _resourceManager;

        #endregion

        #region Events

        /// <summary>
        /// Occurs when the reference specification configuration changes.
        /// </summary>
        public event EventHandler<PropertyChangedEventArgs> ReferenceSpecificationConfiguration_PropertyChanged;

        #endregion

        #region Methods

        /// <summary>
        /// Any exception here is reported as a dialog through ManageException instead of reaching
        /// the caller.
        /// </summary>
        public void RegisterView(IReferenceSpecificationConfigurationControlView view, ResourceManager resourceManager)
        {
            try
            {
                base.RegisterView(view, resourceManager);
                _view = view;
                _resourceManager = resourceManager;

                // Each call adds the handlers again, so pairing every RegisterView with an
                // UnregisterView keeps a single subscription per event.
                _view.ReferenceSpecificationConfiguration_PropertyChanged += View_ReferenceSpecificationConfiguration_PropertyChanged;
                _view.BrowseLocalLibrary_Clicked += View_BrowseLocalLibrary_Clicked;
                _view.DocumentSelectionTree_SelectionChanged += View_DocumentSelectionTree_SelectionChanged;
            }
            catch (Exception ex)
            {
                ManageException(ErrorType.Dialog, ex);
            }
        }

        public void UnregisterView()
        {
            // The null check lets UnregisterView run before RegisterView, or run twice, without
            // failing.
            if (_view != null)
            {
                _view.ReferenceSpecificationConfiguration_PropertyChanged -= View_ReferenceSpecificationConfiguration_PropertyChanged;
                _view.BrowseLocalLibrary_Clicked -= View_BrowseLocalLibrary_Clicked;
                _view.DocumentSelectionTree_SelectionChanged -= View_DocumentSelectionTree_SelectionChanged;
            }
        }

        /// <summary>
        /// Shows the configuration and the specifications of the library, the reference one selected.
        /// </summary>
        /// <param name="data">The configuration.</param>
        public void DisplayData(BaseReferenceSpecificationConfigurationModel data)
        {
            try
            {
                // The model goes to the view first because SetReferenceSpecification reads it back
                // from the view, so later selections update this same instance.
                _view.ReferenceSpecificationConfiguration = data;

                // If CreateTree throws, the catch below hides the icon, so it never stays on
                // screen.
                _view.ShowLoadingIcon();
                // With no model the tree is built for HL7 packages; otherwise it is built for the
                // model's specification type.
                _view.DocumentSelectionTree.CreateTree(DocumentLibraryUtil.ReuseOrGetLibrary(), null, data != null ? data.SpecificationType : DocumentPackageType.HL7);
                _view.HideLoadingIcon();

                // Selection must come after the tree is built, because the node is searched for
                // among the tree's root nodes.
                SelectSpecification(data != null ? data.ReferenceSpecificationId : null);
            }
            catch (Exception ex)
            {
                _view.HideLoadingIcon();
                ManageException(ErrorType.Dialog, ex);
            }
        }

        private void SelectSpecification(string specificationId)
        {
            // When no node has the id, the current selection is left as it is.
            TreeNode node = DocumentSelectionTreeModel.GetElementById(_view.DocumentSelectionTree.RootNodes, specificationId);
            if (node != null)
            {
                _view.SelectedSpecificationNode = node;
            }
        }

        private void SetReferenceSpecification(string specificationId)
        {
            BaseReferenceSpecificationConfigurationModel data = _view.ReferenceSpecificationConfiguration;
            // A missing model or an empty id changes nothing, so an empty id never clears an
            // existing reference.
            if (data != null && !string.IsNullOrEmpty(specificationId))
            {
                data.ReferenceSpecificationId = specificationId;
            }
        }

        #endregion

        #region Handlers

        /// <summary>
        /// The original sender and arguments are passed on, so listeners see the same property name
        /// that the view reported.
        /// </summary>
        private void View_ReferenceSpecificationConfiguration_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (ReferenceSpecificationConfiguration_PropertyChanged != null)
            {
                ReferenceSpecificationConfiguration_PropertyChanged(sender, e);
            }
        }

        private void View_DocumentSelectionTree_SelectionChanged(object sender, TreeViewEventArgs e)
        {
            try
            {
                // Only nodes tagged with LibraryEntryTreeTag carry a specification id; nodes with
                // another tag or with none are ignored.
                LibraryEntryTreeTag tag = e != null && e.Node != null ? e.Node.Tag as LibraryEntryTreeTag : null;
                if (tag != null)
                {
                    SetReferenceSpecification(tag.Id);
                }
            }
            catch (Exception ex)
            {
                ManageException(ErrorType.Dialog, ex);
            }
        }

        private void View_BrowseLocalLibrary_Clicked(object sender, EventArgs e)
        {
            try
            {
                OpenDialogResult result = _view.ShowOpenDialog(string.Empty, DocumentPackageType.Specification, OpenDialogType.LibraryOnly);
                if (result != null && result.OpenEntry != null && result.OpenEntry.LibraryFile != null && result.OpenEntry.LibraryFile.LibraryDocument != null)
                {
                    // The model is updated before the tree, so a document that has no node in the
                    // tree still becomes the reference while the tree selection stays unchanged.
                    SetReferenceSpecification(result.OpenEntry.LibraryFile.LibraryDocument.Id);
                    SelectSpecification(result.OpenEntry.LibraryFile.LibraryDocument.Id);
                }
            }
            catch (Exception ex)
            {
                ManageException(ErrorType.Dialog, ex);
            }
        }

        #endregion
    }
}
