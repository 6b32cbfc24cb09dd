/*
 * Drives a dialog for choosing an HL7 message. When the view is registered, it loads the HL7
 * documents from the server library, picks a default specification and fills a trigger-event list
 * through a child presenter. Changing the specification reloads that list. Ok asks the child
 * presenter to select its current event, and that selection builds a message template and its HL7
 * text, raises Message_Selected and closes the view. RegisterView must run before any handler,
 * because every handler uses the stored view.
 */
using Almevan.ServerAdapter;
using Almevan.ServerAdapter.HL7;
using Adapter = Almevan.ServerAdapter.HL7.Adapter;
using Almevan.Shared;
using Almevan.Shared.HL7.Specification;
using Almevan.Shared.HL7.Util;
using Almevan.Shared.UI.Presentation;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Resources;

namespace Almevan.Shared.HL7.UI.Presentation
{
    public class SelectMessagePresenter : PresenterBase
    {
        #region Members
        private ISelectMessageView _view = null;
        private ResourceManager _resourceManager = null;
        private TriggerEventListControlPresenter _triggerEventListControlPresenter = null;
        private string _selectedSpecificationId;
        #endregion

        #region Constructor
        public SelectMessagePresenter(string selectedSpecificationId)
        {
            // A null or empty id falls back to the context's reference specification id, which
            // RegisterView later uses to choose the default document.
            _selectedSpecificationId = !string.IsNullOrEmpty(selectedSpecificationId) ? selectedSpecificationId : Context.Instance.ReferenceSpecificationId;
        }
        #endregion

        #region Public functions
        public void RegisterView(ISelectMessageView view, ResourceManager resourceManager)
        {
            try
            {
                base.RegisterView(view, resourceManager);

                _view = view;
                _resourceManager = resourceManager;

                _view.SpecificationDefinition_SelectionChanged += new EventHandler<EventArgs>(View_SpecificationDefinition_SelectionChanged);
                _view.Ok_Clicked += new EventHandler<EventArgs>(View_Ok_Clicked);
                _view.Cancel_Clicked += new EventHandler<EventArgs>(View_Cancel_Clicked);

                // The child presenter comes from the view; its TriggerEvent_Selected event is the
                // only path that produces a selected message.
                _triggerEventListControlPresenter = _view.ShowTriggerEventListControl();
                _triggerEventListControlPresenter.TriggerEvent_Selected += new EventHandler<TriggerEventSelectionEventArgs>(TriggerEventListControlPresenter_TriggerEvent_Selected);

                List<LibraryDocument> libraryDocumentList = LoadLibraryDocuments();

                _view.Specifications = libraryDocumentList;

                // The first document is the default, or null when the list is empty.
                LibraryDocument libraryDocument = libraryDocumentList != null && libraryDocumentList.Count > 0 ? libraryDocumentList[0] : null;

                if (!string.IsNullOrEmpty(_selectedSpecificationId) && libraryDocumentList != null)
                {
                    // If no document carries the preferred id, FirstOrDefault returns null and the
                    // first document stays selected.
                    LibraryDocument defaultSelectedSpecification = libraryDocumentList.FirstOrDefault(p => p.Id == _selectedSpecificationId);
                    libraryDocument = (defaultSelectedSpecification != null) ? defaultSelectedSpecification : libraryDocument;
                }

                //If the SelectedSpecification don't change we don't load the triggers. 
                //Only when DisplayData is called by the view in SelectedSpecification_SelectionChanged event
                if (_view.SelectedSpecification != libraryDocument)
                {
                    _view.SelectedSpecification = libraryDocument;
                }
                else
                {
                    // Assigning an equal document would raise no selection change, so the triggers
                    // are loaded directly here.
                    LoadTriggerEvent();
                }
            }
            catch (Exception ex)
            {
                base.ManageException(ErrorType.ErrorTechnical, ex);
            }
        }
        #endregion

        #region Events handlers
        public event EventHandler<SelectMessageEventArgs> Message_Selected;

        private void View_SpecificationDefinition_SelectionChanged(object sender, EventArgs e)
        {
            try
            {
                LoadTriggerEvent();
            }
            catch (Exception ex)
            {
                base.ManageException(ErrorType.ErrorTechnical, ex);
            }
        }

        private void View_Ok_Clicked(object sender, EventArgs e)
        {
            try
            {
                // Ok only forwards to the child presenter, which reports back through
                // TriggerEvent_Selected.
                if (_triggerEventListControlPresenter != null)
                {
                    _triggerEventListControlPresenter.SelectCurrentTriggerEvent();
                }
            }
            catch (Exception ex)
            {
                base.ManageException(ErrorType.ErrorTechnical, ex);
            }
        }

        private void View_Cancel_Clicked(object sender, EventArgs e)
        {
            try
            {
                _view.CloseSelectMessage();
            }
            catch (Exception ex)
            {
                base.ManageException(ErrorType.ErrorTechnical, ex);
            }
        }

        private void TriggerEventListControlPresenter_TriggerEvent_Selected(object sender, TriggerEventSelectionEventArgs e)
        {
            try
            {
                // An event missing its specification or trigger event is ignored, and the dialog
                // stays open.
                if (e != null && e.SpecificationDefinition != null && e.TriggerEvent != null)
                {
                    // The template is built with the shared context configuration and then written
                    // as HL7 text against the same specification definition.
                    Shared.HL7.Message.Message message = SpecificationDefinitionUtil.GenerateMessageTemplateFromSpecification(e.TriggerEvent, e.SpecificationDefinition, Context.Instance.GenerateMessageTemplateConfiguration);
                    string messageString = HL7MessageWriter.WriteHL7Message(message, e.SpecificationDefinition);

                    OnMessage_Selected(this, new SelectMessageEventArgs(e.SpecificationDefinition, e.TriggerEvent, message, messageString));

                    // The view closes only after the Message_Selected subscribers have run.
                    _view.CloseSelectMessage();
                }
            }
            catch (Exception ex)
            {
                base.ManageException(ErrorType.ErrorTechnical, ex);
            }
        }
        protected void OnMessage_Selected(object sender, SelectMessageEventArgs e)
        {
            // With no subscribers nothing is raised; the event always carries this presenter as
            // sender, whatever sender is passed in.
            if (Message_Selected != null)
            {
                Message_Selected(this, e);
            }
        }
        #endregion

        #region Private functions
        private List<LibraryDocument> LoadLibraryDocuments()
        {
            // Starting with an empty list means a null library or a caught exception yields an
            // empty list rather than null.
            List<LibraryDocument> libraryDocumentList = new List<LibraryDocument>();

            try
            {
                _view.ShowLoadingIcon();

                Library library = Adapter.Instance.GetLibrary();
                _view.HideLoadingIcon();

                if (library != null)
                {
                    // Only documents of the HL7 package type are offered.
                    libraryDocumentList = library.GetAllLibraryDocuments().Where(p => p.Type == DocumentPackageType.HL7).ToList();
                }
            }
            catch (Exception ex)
            {
                base.ManageException(ErrorType.ErrorTechnical, ex);
            }

            return libraryDocumentList;
        }

        private void LoadTriggerEvent()
        {
            try
            {
                // With no selected specification nothing is loaded, and the Ok state is left
                // unchanged.
                if (_view.SelectedSpecification != null)
                {
                    _view.ShowLoadingIcon();
                    DisplayTriggerEvent(DocumentLibraryHL7Util.GetSpecificationDefinition(_view.SelectedSpecification.Id));
                    _view.HideLoadingIcon();
                }
            }
            catch (GenericException ex)
            {
                _view.HideLoadingIcon();
                _view.ShowError(new ErrorMessage(ErrorType.ErrorFunctional, ex.Title, ex.Message, null));
            }
            catch (Exception ex)
            {
                base.ManageException(ErrorType.ErrorTechnical, ex);
            }
        }

        private void DisplayTriggerEvent(SpecificationDefinition specificationDefinition)
        {
            if (_triggerEventListControlPresenter != null)
            {
                _triggerEventListControlPresenter.DisplayData(specificationDefinition);
            }

            // Ok is enabled only when the definition has at least one message; for example, a null
            // definition or an empty Messages list disables it.
            _view.OkEnabled = specificationDefinition != null && specificationDefinition.Messages != null && specificationDefinition.Messages.Count > 0;
        }
        #endregion
    }
}
