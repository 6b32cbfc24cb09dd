/*
 * Edits either a permission or a notification entry in a dialog that pairs a folder tree with
 * folder settings. At registration the model passed to the constructor is pushed into the view and
 * the tree is built from the library. Each tree selection then sets the model's SelectedFolder by
 * matching folder paths. On OK the presenter checks the model: a folder must be chosen, and for
 * notifications no matching notification may already exist. If the check passes, it raises Closed
 * with the model and closes the view; otherwise it shows a warning and keeps the dialog open.
 * Cancel closes the view and raises Closed with empty args.
 */
using System;
using System.Linq;
using System.Resources;
using System.Windows.Forms;

using Almevan.Server.Interface;
using Almevan.ServerAdapter;

using InformationMessage = Almevan.Shared.UI.Presentation.InformationMessage;
using Almevan.Shared.Util;

namespace Almevan.Shared.UI.Presentation
{
    #region EditPermissionNotificationPresenter

    public class EditPermissionNotificationPresenter : PresenterBase
    {
        #region Events

        public event EventHandler<ObjectEventArgs> Closed;

        #endregion // Events
        #region Private members

        private IEditPermissionNotificationView _view;
        private ResourceManager _resourceManager;
        /// <summary>
        /// Only one of these two models is set, depending on which constructor was used; the other
        /// stays null.
        /// </summary>
        private EditPermissionModel _editPermissionData;
        private EditNotificationModel _editNotificationData;

        #endregion // Private members

        #region Public methods

        public EditPermissionNotificationPresenter(EditPermissionModel editPermissionData)
        {
            this._editPermissionData = editPermissionData;
        }

        public EditPermissionNotificationPresenter(EditNotificationModel editNotificationData)
        {
            this._editNotificationData = editNotificationData;
        }

        /// <summary>
        /// Register the EditPermissionNotification view
        /// </summary>
        /// <param name="view">The EditPermissionNotification view</param>
        public void RegisterView(IEditPermissionNotificationView view, ResourceManager resourceManager)
        {
            try
            {
                base.RegisterView((IBaseView)view, resourceManager);

                if (this.IsViewRegistered)
                {
                    this._resourceManager = resourceManager;

                    this._view = view;

                    this._view.Ok_Clicked += new EventHandler<EventArgs>(View_Ok_Clicked);
                    this._view.Cancel_Clicked += new EventHandler<EventArgs>(View_Cancel_Clicked);
                    this._view.SelectedNode_Changed += new EventHandler<ObjectEventArgs>(View_SelectedNode_Changed);

                    // Runs before the tree is built, so a selection event raised during CreateTree
                    // can already find the model on the view.
                    this.DisplayData();

                    // The tree is filled from the adapter's library, and its node selections come
                    // back through View_SelectedNode_Changed.
                    _view.DocumentSelectionTree.CreateTree(Almevan.ServerAdapter.Adapter.Instance.ReuseOrGetLibrary());
                }
            }
            catch (Exception ex)
            {
                this.ManageException(ErrorType.Show, ex);
            }
        }

        /// <summary>
        /// Unregister the EditPermissionNotification view
        /// </summary>
        public void UnregisterView()
        {
            try
            {
                if (this._view != null)
                {
                    this._view.Ok_Clicked -= new EventHandler<EventArgs>(View_Ok_Clicked);
                    this._view.Cancel_Clicked -= new EventHandler<EventArgs>(View_Cancel_Clicked);
                    this._view.SelectedNode_Changed -= new EventHandler<ObjectEventArgs>(View_SelectedNode_Changed);
                }
            }
            catch { }
        }

        #endregion // Public methods

        #region View events

        /// <summary>
        /// Respond when "Ok" button is already clicked
        /// </summary>
        private void View_Ok_Clicked(object sender, EventArgs e)
        {
            try
            {
                // The view's models decide the path: a permission model takes precedence, and if
                // neither is set, OK does nothing.
                if (_view.EditPermissionModel != null)
                {
                    ManageEditPermissionOkClicked(_view.EditPermissionModel);
                }
                else if (_view.EditNotificationModel != null)
                {
                    ManageEditNotificationOkClicked(_view.EditNotificationModel);
                }
            }
            catch (Exception ex)
            {
                this.ManageException(ErrorType.Show, ex);
            }
        }

        /// <summary>
        /// Respond when "Cancel" button is already clicked
        /// </summary>
        private void View_Cancel_Clicked(object sender, EventArgs e)
        {
            try
            {
                // Unlike OK, the view is closed before Closed is raised. ObjectEventArgs.Empty
                // carries no model, which tells subscribers nothing was accepted.
                this._view.Close();
                this.OnClosed(ObjectEventArgs.Empty);
            }
            catch (Exception ex)
            {
                this.ManageException(ErrorType.Show, ex);
            }
        }

        /// <summary>
        /// Maps a tree selection onto the model's folder settings. Nodes whose tag is not a
        /// FolderTreeTag are ignored and leave the previous SelectedFolder in place. The match
        /// compares the node's root-and-name path with each entry's full folder path for equality,
        /// and the first match wins. With no match SelectedFolder becomes null, so the next OK
        /// shows the warning.
        /// </summary>
        private void View_SelectedNode_Changed(object sender, ObjectEventArgs e)
        {
            try
            {
                FolderTreeTag folderTag = e.Object as FolderTreeTag;
                if(folderTag != null)
                {
                    string selectedFolderPath = folderTag.LibraryFolder.GetRootNameAndName();
                    if (_view.EditPermissionModel != null)
                    {
                        // Set selected folder settings
                        _view.EditPermissionModel.SelectedFolder = _view.EditPermissionModel.AvailableFolderSettings.FirstOrDefault(entry => entry.GetFullFolderPath() == selectedFolderPath);
                    }
                    else if (_view.EditNotificationModel != null)
                    {
                        // Set selected folder settings
                        _view.EditNotificationModel.SelectedFolder = _view.EditNotificationModel.AvailableFolderSettings.FirstOrDefault(entry => entry.GetFullFolderPath() == selectedFolderPath);
                    }
                }
            }
            catch (Exception ex)
            {
                this.ManageException(ErrorType.Show, ex);
            }
        }
        #endregion // View events

        #region Protected methods

        /// <summary>
        /// Raises Closed with this presenter as sender; subscribers get either a model wrapped in
        /// ObjectEventArgs or ObjectEventArgs.Empty.
        /// </summary>
        protected void OnClosed(ObjectEventArgs e)
        {
            if (this.Closed != null)
            {
                Closed.Invoke(this, e);
            }
        }

        #endregion

        #region Private methods

        /// <summary>
        /// Both checks run, but only one model is ever non-null because each constructor sets just
        /// one.
        /// </summary>
        private void DisplayData()
        {
            try
            {
                if (this._editPermissionData != null)
                {
                    // Set Edit permission dats
                    this._view.EditPermissionModel = this._editPermissionData;
                }
                if(this._editNotificationData != null)
                {
                    // Set Edit notification data
                    this._view.EditNotificationModel = this._editNotificationData;
                }
            }
            catch (Exception ex)
            {
                this.ManageException(ErrorType.Show, ex);
            }
        }

        /// <summary>
        /// A permission is accepted as soon as a folder is selected. Closed is raised before the
        /// view closes, so subscribers handle the model while the dialog is still open. Without a
        /// folder, a title and text are read from the resource manager and shown as a warning, and
        /// the dialog stays open for another try.
        /// </summary>
        private void ManageEditPermissionOkClicked(EditPermissionModel editPermission)
        {
            if (editPermission.SelectedFolder != null)
            {
                OnClosed(new ObjectEventArgs(editPermission));
                this._view.Close();
            }
            else
            {
                string ttl = ResourceUtil.GetResource(this._resourceManager, "ttlEditPermissionNotificationControlPermissionForUserAlreadyExists");
                string lbl = ResourceUtil.GetResource(this._resourceManager, "lblEditPermissionNotificationControlPermissionForUserAlreadyExists");
                var warning = new WarningMessage(ttl, lbl);
                _view.ShowWarning(warning);
            }
        }

        private void ManageEditNotificationOkClicked(EditNotificationModel editNotification)
        {
            // Accepted only when a folder is selected and none of its notifications has both the
            // same Alert and an equal Member as the entry being edited. Example: if the folder
            // holds a notification for alert A and member M, choosing A for M shows the warning,
            // while choosing another alert for M is accepted.
            if (editNotification.SelectedFolder != null
                && editNotification.SelectedFolder.Notifications.Any(notification => ((notification.Alert == editNotification.SelectedAlert)
                                                                                    && (notification.Member).Equals(editNotification.NotificationEntry.Member))) == false)
            {
                OnClosed(new ObjectEventArgs(editNotification));
                this._view.Close();
            }
            else
            {
                // Reached both when no folder is selected and when a matching notification exists;
                // one warning covers both cases.
                string ttl = ResourceUtil.GetResource(this._resourceManager, "ttlEditPermissionNotificationControlNotificationForUserAlreadyExists");
                string lbl = ResourceUtil.GetResource(this._resourceManager, "lblEditPermissionNotificationControlNotificationForUserAlreadyExists");
                var warning = new WarningMessage(ttl, lbl);
                _view.ShowWarning(warning);
            }
        }
        #endregion // Private methods
    }

    #endregion // EditPermissionNotificationPresenter
}
