using System;
using System.Resources;
using Almevan.Shared;
using Almevan.Shared.UI.Presentation;
using Almevan.Shared.Util;

namespace Almevan.AssetManagement.Shared.Presentation
{
    /// <summary>
    /// Presenter of the dialog that edits the information of a dataflow segment (its name, type and documents).
    /// The dialog edits a copy; Ok sends it back through <see cref="Information_Edited"/>.
    /// </summary>
    public class EditDataflowSegmentPresenter : PresenterBase
    {
        #region Fields

        private IEditDataflowSegmentView _view;
        private ResourceManager _resourceManager;
        private readonly DataflowSegmentInformationModel _data;

        #endregion

        #region Events

        /// <summary>
        /// Triggered when the edition is confirmed.
        /// </summary>
        public event EventHandler<EditDataflowSegmentEventArgs> Information_Edited;

        #endregion

        #region Constructors

        public EditDataflowSegmentPresenter(DataflowSegmentInformationModel data)
        {
            _data = data;
        }

        #endregion

        #region Methods

        public void RegisterView(IEditDataflowSegmentView view, ResourceManager resourceManager)
        {
            try
            {
                base.RegisterView(view, resourceManager);
                if (IsViewRegistered)
                {
                    _view = view;
                    _resourceManager = resourceManager;
                    _view.AddDocument_Clicked += View_AddDocument_Clicked;
                    _view.DeleteDocument_Clicked += View_DeleteDocument_Clicked;
                    _view.DeleteDocuments_Clicked += View_DeleteDocuments_Clicked;
                    _view.Ok_Clicked += View_Ok_Clicked;
                    _view.Cancel_Clicked += View_Cancel_Clicked;
                    _view.InitializeDisplay();
                    _view.DataflowSegmentInformation = _data;
                }
            }
            catch (Exception ex)
            {
                ManageException(ErrorType.Unexpected, ex);
            }
        }

        public void UnregisterView()
        {
            try
            {
                if (_view != null)
                {
                    _view.AddDocument_Clicked -= View_AddDocument_Clicked;
                    _view.DeleteDocument_Clicked -= View_DeleteDocument_Clicked;
                    _view.DeleteDocuments_Clicked -= View_DeleteDocuments_Clicked;
                    _view.Ok_Clicked -= View_Ok_Clicked;
                    _view.Cancel_Clicked -= View_Cancel_Clicked;
                }
            }
            catch
            {
            }
        }

        private void View_AddDocument_Clicked(object sender, EventArgs e)
        {
            try
            {
                var title = ResourceUtil.GetResource(_resourceManager, "ttlEditDataflowSegment_AddDocument");
                var result = _view.ShowOpenDialog(title, DocumentPackageType.Generic, OpenDialogType.Generic);
                if (result != null && result.OpenEntry != null && _data.Documents != null)
                {
                    _data.Documents.Add(result.OpenEntry);
                }
            }
            catch (Exception ex)
            {
                ManageException(ErrorType.Unexpected, ex);
            }
        }

        private void View_DeleteDocument_Clicked(object sender, ObjectEventArgs e)
        {
            try
            {
                if (e != null && e.Object is OpenSaveEntry && _data.Documents != null)
                {
                    _data.Documents.Remove(e.Object as OpenSaveEntry);
                }
            }
            catch (Exception ex)
            {
                ManageException(ErrorType.Unexpected, ex);
            }
        }

        private void View_DeleteDocuments_Clicked(object sender, EventArgs e)
        {
            try
            {
                if (_data.Documents != null)
                {
                    _data.Documents.Clear();
                }
            }
            catch (Exception ex)
            {
                ManageException(ErrorType.Unexpected, ex);
            }
        }

        private void View_Ok_Clicked(object sender, EventArgs e)
        {
            try
            {
                if (Information_Edited != null)
                {
                    Information_Edited(this, new EditDataflowSegmentEventArgs(_data));
                }
                _view.CloseEditDataflowSegment();
            }
            catch (Exception ex)
            {
                ManageException(ErrorType.Unexpected, ex);
            }
        }

        private void View_Cancel_Clicked(object sender, EventArgs e)
        {
            try
            {
                _view.CloseEditDataflowSegment();
            }
            catch (Exception ex)
            {
                ManageException(ErrorType.Unexpected, ex);
            }
        }

        #endregion
    }
}
