/*
 * Drives the dialog that edits a dataflow segment's information. RegisterView calls the base
 * registration and, only when the view is then registered, subscribes five handlers (three
 * document buttons, Ok, Cancel), initializes the display and binds the segment model.
 * UnregisterView detaches the same five handlers. The overrides give the base presenter the
 * segment's document list, event args built from the model, and the call that closes this
 * particular dialog.
 */
using System;
using System.ComponentModel;
using System.Resources;
using Almevan.Shared;
using Almevan.Shared.UI.Presentation;

namespace Almevan.AssetManagement.Shared.Presentation
{
    /// <summary>
    /// Presenter of the dialog that edits the information of a dataflow segment (its name, type and documents).
    /// The dialog edits a copy; Ok sends it back through <see cref="Information_Edited"/>.
    /// </summary>
    public class EditDataflowSegmentPresenter : BaseEditDataflowPartPresenter<IEditDataflowSegmentView, EditDataflowSegmentEventArgs>
    {
        #region Fields

        /// <summary>
        /// The model shown in the view; edits change it in place, and the same instance is sent in
        /// the edited event args.
        /// </summary>
        private readonly DataflowSegmentInformationModel _data;

        #endregion

        #region Constructors

        public EditDataflowSegmentPresenter(DataflowSegmentInformationModel data)
            : base("ttlEditDataflowSegment_AddDocument")
        {
            _data = data;
        }

        #endregion

        #region Properties

        /// <summary>
        /// Gives the base presenter this segment's document list, so document handling there acts
        /// on the model in the dialog.
        /// </summary>
        protected override BindingList<OpenSaveEntry> Documents
        {
            get { return _data.Documents; }
        }

        #endregion

        #region Methods

        /// <summary>
        /// Wraps the model instance itself, so the receiver sees every edit made in the dialog.
        /// </summary>
        protected override EditDataflowSegmentEventArgs CreateEditedEventArgs()
        {
            return new EditDataflowSegmentEventArgs(_data);
        }

        protected override void CloseView()
        {
            _view.CloseEditDataflowSegment();
        }

        public void RegisterView(IEditDataflowSegmentView view, ResourceManager resourceManager)
        {
            try
            {
                base.RegisterView(view, resourceManager);
                // Handlers and binding are set only when the base registration succeeded.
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
                // Allows teardown of a view that was never registered; the empty catch keeps
                // teardown from throwing.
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

        #endregion
    }
}
