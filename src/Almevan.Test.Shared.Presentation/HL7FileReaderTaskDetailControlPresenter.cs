/*
 * Presents an HL7 file-reader task detail model through a view interface and lets the user edit
 * it. Once RegisterView succeeds, the presenter listens to the view's property-change event and to
 * its two browse-button events. The browse handlers show an open-file or select-folder dialog and
 * write the chosen path and library flag onto the model the view currently holds. Each property
 * change from the view is re-raised as HL7FileReaderTaskDetail_DataChanged, carrying that model.
 * RegisterView must therefore come before DisplayData, and UnregisterView detaches the same three
 * handlers.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Resources;
using Almevan.Shared;
using Almevan.Shared.UI.Presentation;
using Almevan.Shared.Util;

namespace Almevan.Test.Shared.Presentation
{
    public class HL7FileReaderTaskDetailControlPresenter : PresenterBase
    {
        #region Private Fields

        /// <summary>
        /// Stored only after the base class reports the view as registered, and stays null until
        /// then; UnregisterView checks for null before detaching.
        /// </summary>
        private IHL7FileReaderTaskDetailControlView _view;
        private ResourceManager _resourceManager;

        #endregion Private Fields

        #region Events

        /// <summary>
        /// Raised with the view's current model as the event object each time the view reports a
        /// property change.
        /// </summary>
        public event EventHandler<ObjectEventArgs> HL7FileReaderTaskDetail_DataChanged;

        #endregion Events

        #region Public Methods

        public void RegisterView(IHL7FileReaderTaskDetailControlView view, ResourceManager resourceManager)
        {
            try
            {
                // The base call sets IsViewRegistered, and the fields and subscriptions below are
                // assigned only when it succeeds. A rejected view therefore leaves _view unchanged
                // and no handlers attached.
                base.RegisterView(view, resourceManager);

                if (this.IsViewRegistered)
                {
                    this._view = view;
                    this._resourceManager = resourceManager;
                    this._view.HL7FileReaderTaskDetail_PropertyChanged += View_HL7FileReaderTaskDetail_PropertyChanged;
                    this._view.BrowseFilename_Clicked += View_BrowseFilename_Clicked;
                    this._view.BrowseDirectory_Clicked += View_BrowseDirectory_Clicked;
                }
            }
            catch (Exception ex)
            {
                // Any failure during registration is reported as a blocking error instead of
                // reaching the caller.
                base.ManageException(ErrorType.Blocking, ex);
            }
        }

        public void UnregisterView()
        {
            try
            {
                // Guards against the case where registration never stored a view; any exception
                // while detaching is swallowed.
                if (this._view != null)
                {
                    this._view.HL7FileReaderTaskDetail_PropertyChanged -= View_HL7FileReaderTaskDetail_PropertyChanged;
                    this._view.BrowseFilename_Clicked -= View_BrowseFilename_Clicked;
                    this._view.BrowseDirectory_Clicked -= View_BrowseDirectory_Clicked;
                }
            }
            catch { }
        }

        public void DisplayData(HL7FileReaderTaskDetailModel data)
        {
            try
            {
                // Without a registered view this assignment throws a null reference, which is
                // caught below and reported as blocking.
                this._view.HL7FileReaderTaskDetail = data;
            }
            catch (Exception ex)
            {
                base.ManageException(ErrorType.Blocking, ex);
            }
        }

        #endregion Public Methods

        #region Private Methods

        private void View_HL7FileReaderTaskDetail_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            this.OnHL7FileReaderTaskDetail_DataChanged();
        }

        private void View_BrowseFilename_Clicked(object sender, EventArgs e)
        {
            try
            {
                string title = ResourceUtil.GetResource(this._resourceManager, "ttlHL7FileReaderTaskDetailControl_BrowseFilename");
                // All is always offered, and XML is added only when that module is enabled; the
                // set makes repeated additions harmless.
                HashSet<DocumentPackageType> lstExtension = new HashSet<DocumentPackageType>() { DocumentPackageType.All };

                if (ApplicationContext.Instance.IsModuleEnabled_Xml)
                {
                    lstExtension.Add(DocumentPackageType.XML);
                }

                var args = this._view.ShowOpenDialog(title, lstExtension, OpenDialogType.Default);

                // A null result or a result without an entry leaves the model untouched.
                if (args != null && args.OpenEntry != null)
                {
                    // These assignments go to the model object the view holds, so the view's own
                    // model carries the chosen library flag and full file name.
                    this._view.HL7FileReaderTaskDetail.UseLibrary = args.OpenEntry.UseLibrary;
                    this._view.HL7FileReaderTaskDetail.Filename = args.OpenEntry.DisplayFullName;
                }
            }
            catch (Exception ex)
            {
                base.ManageException(ErrorType.Blocking, ex);
            }
        }

        private void View_BrowseDirectory_Clicked(object sender, EventArgs e)
        {
            try
            {
                string title = ResourceUtil.GetResource(this._resourceManager, "ttlHL7FileReaderTaskDetailControl_BrowseDirectoryPath");
                var args = this._view.ShowSelectFolderDialog(title);

                if (args != null && args.OpenEntry != null)
                {
                    this._view.HL7FileReaderTaskDetail.UseLibrary = args.OpenEntry.UseLibrary;
                    // The folder picker records the directory name rather than a full file name,
                    // and leaves Filename as it was.
                    this._view.HL7FileReaderTaskDetail.DirectoryPath = args.OpenEntry.DisplayDirectoryName;
                }
            }
            catch (Exception ex)
            {
                base.ManageException(ErrorType.Blocking, ex);
            }
        }

        protected void OnHL7FileReaderTaskDetail_DataChanged()
        {
            // The null check skips raising the event when no handler is subscribed.
            if (this.HL7FileReaderTaskDetail_DataChanged != null)
                this.HL7FileReaderTaskDetail_DataChanged(this, new ObjectEventArgs(this._view.HL7FileReaderTaskDetail));
        }

        #endregion Private Methods
    }
}
