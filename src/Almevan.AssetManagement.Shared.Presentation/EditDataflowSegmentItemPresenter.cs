/*
 * Drives the dialog that edits a segment item. It holds one item information model, and its
 * overrides give the base presenter that model's document list, the event args built from it and
 * the call that closes this dialog. RegisterView must be called first: it calls the base
 * registration, and only when that leaves IsViewRegistered true does it subscribe to the view's
 * eight button events, initialize the display and bind the model. UnregisterView detaches the same
 * eight handlers. Each property edit changes both the item's property dictionary and the model's
 * Properties collection, so the two stay in step.
 */
using System;
using System.ComponentModel;
using System.Linq;
using System.Resources;
using Almevan.Shared;
using Almevan.Shared.UI.Presentation;

namespace Almevan.AssetManagement.Shared.Presentation
{
    /// <summary>
    /// Presenter of the dialog that edits the information of a dataflow segment item (its connection type, properties and documents).
    /// The dialog edits a copy; Ok sends it back through <see cref="Information_Edited"/>.
    /// </summary>
    public class EditDataflowSegmentItemPresenter : BaseEditDataflowPartPresenter<IEditDataflowSegmentItemView, EditDataflowSegmentItemEventArgs>
    {
        #region Fields

        /// <summary>
        /// The model the view is bound to; the handlers change it in place, and
        /// CreateEditedEventArgs sends this same instance.
        /// </summary>
        private readonly DataflowSegmentItemInformationModel _data;

        #endregion

        #region Constructors

        public EditDataflowSegmentItemPresenter(DataflowSegmentItemInformationModel data)
            : base("ttlEditDataflowSegmentItem_AddDocument")
        {
            _data = data;
        }

        #endregion

        #region Properties

        /// <summary>
        /// Gives the base presenter this item's document list, so document handling there works on
        /// the model shown in the dialog.
        /// </summary>
        protected override BindingList<OpenSaveEntry> Documents
        {
            get { return _data.Documents; }
        }

        #endregion

        #region Methods

        /// <summary>
        /// Wraps the model instance itself, so the receiver gets every edit made in the dialog.
        /// </summary>
        protected override EditDataflowSegmentItemEventArgs CreateEditedEventArgs()
        {
            return new EditDataflowSegmentItemEventArgs(_data);
        }

        protected override void CloseView()
        {
            _view.CloseEditDataflowSegmentItem();
        }

        public void RegisterView(IEditDataflowSegmentItemView view, ResourceManager resourceManager)
        {
            try
            {
                base.RegisterView(view, resourceManager);
                // Handlers, display setup and binding happen only when the base registration
                // succeeded; otherwise the view is left unbound.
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
                // Allows teardown of a view that was never registered; the empty catch keeps
                // teardown from throwing.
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
                // With no item there is nothing to put a property on, so the click is ignored.
                if (_data.Item != null)
                {
                    // Gets the property types the item does not have yet. The first entry returned
                    // is added with its default value; when every type is already used, the list
                    // is empty and the click does nothing.
                    var unusedTypes = DataflowSegmentItemPropertyTypeUtil.GetKVPsExcept(_data.Item.Properties.Keys.ToArray());
                    if (unusedTypes.Count > 0)
                    {
                        var key = unusedTypes[0].Value;
                        var properties = _data.Properties;
                        // The value is set on the item before the row model is created, because
                        // the row model is built from the item and the key.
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
                // A null event args, or an object that is not a property model, is ignored.
                var property = e != null ? e.Object as DataflowSegmentItemPropertyModel : null;
                if (property != null && _data.Item != null)
                {
                    // The key is removed from the item and the row from the collection, so the
                    // dictionary and the displayed list keep the same entries.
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
                    // Both stores are cleared together for the same reason as single deletes.
                    _data.Item.Properties.Clear();
                    _data.Properties.Clear();
                }
            }
            catch (Exception ex)
            {
                ManageException(ErrorType.Unexpected, ex);
            }
        }

        #endregion
    }
}
