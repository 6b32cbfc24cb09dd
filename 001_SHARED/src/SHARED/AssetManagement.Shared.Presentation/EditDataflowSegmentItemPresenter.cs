using System;
using System.Linq;
using System.Resources;
using Almevan.Shared;
using Almevan.Shared.UI.Presentation;
using Almevan.Shared.Util;

namespace Almevan.AssetManagement.Shared.Presentation
{
    /// <summary>
    /// Presenter of the dialog that edits the information of a dataflow segment item (its connection type, properties and documents).
    /// The dialog edits a copy; Ok sends it back through <see cref="Information_Edited"/>.
    /// </summary>
    public class EditDataflowSegmentItemPresenter : PresenterBase
    {
        #region Fields

        private IEditDataflowSegmentItemView _view;
        private ResourceManager _resourceManager;
        private readonly DataflowSegmentItemInformationModel _data;

        #endregion

        #region Events

        /// <summary>
        /// Triggered when the edition is confirmed.
        /// </summary>
        public event EventHandler<EditDataflowSegmentItemEventArgs> Information_Edited;

        #endregion

        #region Constructors

        public EditDataflowSegmentItemPresenter(DataflowSegmentItemInformationModel data)
        {
            _data = data;
        }

        #endregion

        #region Methods

        public void RegisterView(IEditDataflowSegmentItemView view, ResourceManager resourceManager)
        {
            try
            {
                base.RegisterView(view, resourceManager);
                if (IsViewRegistered)
                {
                    _view = view;
                    _resourceManager = resourceManager;
                    _view.AddProperty_Clicked += View_AddProperty_Clicked;
                    _view.DeleteProperty_Clicked += View_DeleteProperty_Clicked;
                    _view.DeleteProperties_Clicked += View_DeleteProperties_Clicked;
                    _view.AddDocument_Clicked += View_AddDocument_Clicked;
                    _view.DeleteDocument_Clicked += View_DeleteDocument_Clicked;
                    _view.DeleteDocuments_Clicked += View_DeleteDocuments_Clicked;
                    _view.Ok_Clicked += View_Ok_Clicked;
                    _view.Cancel_Clicked += View_Cancel_Clicked;
                    _view.InitializeDisplay();
                    _view.DataflowSegmentItemInformation = _data;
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
                    _view.AddProperty_Clicked -= View_AddProperty_Clicked;
                    _view.DeleteProperty_Clicked -= View_DeleteProperty_Clicked;
                    _view.DeleteProperties_Clicked -= View_DeleteProperties_Clicked;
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

        private void View_AddProperty_Clicked(object sender, EventArgs e)
        {
            try
            {
                if (_data.Item != null)
                {
                    var unusedTypes = DataflowSegmentItemPropertyTypeUtil.GetKVPsExcept(_data.Item.Properties.Keys.ToArray());
                    if (unusedTypes.Count > 0)
                    {
                        var key = unusedTypes[0].Value;
                        var properties = _data.Properties;
                        _data.Item.SetProperty(key, key.GetDefaultValue());
                        properties.Add(new DataflowSegmentItemPropertyModel(_data.Item, key));
                    }
                }
            }
            catch (Exception ex)
            {
                ManageException(ErrorType.Unexpected, ex);
            }
        }

        private void View_DeleteProperty_Clicked(object sender, ObjectEventArgs e)
        {
            try
            {
                var property = e != null ? e.Object as DataflowSegmentItemPropertyModel : null;
                if (property != null && _data.Item != null)
                {
                    _data.Item.Properties.Remove(property.Key);
                    _data.Properties.Remove(property);
                }
            }
            catch (Exception ex)
            {
                ManageException(ErrorType.Unexpected, ex);
            }
        }

        private void View_DeleteProperties_Clicked(object sender, EventArgs e)
        {
            try
            {
                if (_data.Item != null)
                {
                    _data.Item.Properties.Clear();
                    _data.Properties.Clear();
                }
            }
            catch (Exception ex)
            {
                ManageException(ErrorType.Unexpected, ex);
            }
        }

        private void View_AddDocument_Clicked(object sender, EventArgs e)
        {
            try
            {
                var title = ResourceUtil.GetResource(_resourceManager, "ttlEditDataflowSegmentItem_AddDocument");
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
                    Information_Edited(this, new EditDataflowSegmentItemEventArgs(_data));
                }
                _view.CloseEditDataflowSegmentItem();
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
                _view.CloseEditDataflowSegmentItem();
            }
            catch (Exception ex)
            {
                ManageException(ErrorType.Unexpected, ex);
            }
        }

        #endregion
    }
}
