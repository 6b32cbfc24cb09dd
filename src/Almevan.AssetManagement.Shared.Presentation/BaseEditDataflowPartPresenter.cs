using System;
using System.ComponentModel;
using System.Resources;
using Almevan.Shared;
using Almevan.Shared.UI.Presentation;
using Almevan.Shared.Util;

namespace Almevan.AssetManagement.Shared.Presentation
{
    /// <summary>
    /// Base of the presenters of the dialogs that edit the information of a part of a dataflow (a segment, an item of a segment):
    /// the documents attached to the part, Ok sending the edited copy back through <see cref="Information_Edited"/>, and Cancel.
    /// </summary>
    public abstract class BaseEditDataflowPartPresenter<TView, TEventArgs> : PresenterBase
        where TView : class, IBaseView
        where TEventArgs : EventArgs
    {
        #region Fields

        protected TView _view;
        protected ResourceManager _resourceManager;
        private readonly string _addDocumentTitleKey;

        #endregion

        #region Events

        /// <summary>
        /// Triggered when the edition is confirmed.
        /// </summary>
        public event EventHandler<TEventArgs> Information_Edited;

        #endregion

        #region Constructors

        /// <summary>
        /// A presenter whose dialog adding a document is titled with the given resource.
        /// </summary>
        protected BaseEditDataflowPartPresenter(string addDocumentTitleKey)
        {
            _addDocumentTitleKey = addDocumentTitleKey;
        }

        #endregion

        #region Properties

        /// <summary>
        /// The documents attached to the part edited.
        /// </summary>
        protected abstract BindingList<OpenSaveEntry> Documents { get; }

        #endregion

        #region Methods

        /// <summary>
        /// The arguments of <see cref="Information_Edited"/>: the edited copy.
        /// </summary>
        protected abstract TEventArgs CreateEditedEventArgs();

        /// <summary>
        /// Closes the dialog.
        /// </summary>
        protected abstract void CloseView();

        protected void View_AddDocument_Clicked(object sender, EventArgs e)
        {
            try
            {
                var title = ResourceUtil.GetResource(_resourceManager, _addDocumentTitleKey);
                var result = _view.ShowOpenDialog(title, DocumentPackageType.Generic, OpenDialogType.Generic);
                if (result != null && result.OpenEntry != null && Documents != null)
                {
                    Documents.Add(result.OpenEntry);
                }
            }
            catch (Exception ex)
            {
                ManageException(ErrorType.Unexpected, ex);
            }
        }

        protected void View_DeleteDocument_Clicked(object sender, ObjectEventArgs e)
        {
            try
            {
                if (e != null && e.Object is OpenSaveEntry && Documents != null)
                {
                    Documents.Remove(e.Object as OpenSaveEntry);
                }
            }
            catch (Exception ex)
            {
                ManageException(ErrorType.Unexpected, ex);
            }
        }

        protected void View_DeleteDocuments_Clicked(object sender, EventArgs e)
        {
            try
            {
                if (Documents != null)
                {
                    Documents.Clear();
                }
            }
            catch (Exception ex)
            {
                ManageException(ErrorType.Unexpected, ex);
            }
        }

        protected void View_Ok_Clicked(object sender, EventArgs e)
        {
            try
            {
                if (Information_Edited != null)
                {
                    Information_Edited(this, CreateEditedEventArgs());
                }
                CloseView();
            }
            catch (Exception ex)
            {
                ManageException(ErrorType.Unexpected, ex);
            }
        }

        protected void View_Cancel_Clicked(object sender, EventArgs e)
        {
            try
            {
                CloseView();
            }
            catch (Exception ex)
            {
                ManageException(ErrorType.Unexpected, ex);
            }
        }

        #endregion
    }
}
