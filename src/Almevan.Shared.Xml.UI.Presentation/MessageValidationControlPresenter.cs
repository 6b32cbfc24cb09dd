/*
 * Validates XML messages against a profile and hands the errors to the view as a grid model.
 * RegisterView wires the view's error-selection event and gives the view an empty model.
 * ValidateMessages writes each message to a temporary file and runs one validator over them all,
 * then replaces the view's model when a view is registered. Selections in the view are re-raised
 * through this presenter's own event, so a caller sees them only after RegisterView.
 */
using System;
using System.Resources;
using System.Collections.Generic;
using System.IO;
using Almevan.Shared.UI.Presentation;

namespace Almevan.Shared.Xml.UI.Presentation
{
    /// <summary>
    /// Presenter of the XML message validation control: validates messages against a profile and lists the errors.
    /// </summary>
    public class MessageValidationControlPresenter : PresenterBase
    {
        #region Members

        private IMessageValidationControlView _view;
        private ResourceManager _resourceManager;

        #endregion

        #region Public methods

        /// <summary>
        /// Registers the view of the presenter.
        /// </summary>
        public void RegisterView(IMessageValidationControlView view, ResourceManager resourceManager)
        {
            try
            {
                base.RegisterView(view, resourceManager);

                if (IsViewRegistered)
                {
                    _view = view;
                    _resourceManager = resourceManager;
                    _view.Validation_SelectionChanged += View_Validation_SelectionChanged;
                    // Gives the grid a model before the first validation, so it starts as an empty
                    // error list.
                    _view.MessageValidation = new MessageValidationModel();
                }
            }
            catch (Exception ex)
            {
                ManageException(ErrorType.ErrorTechnical, ex);
            }
        }

        /// <summary>
        /// Unregisters the view of the presenter.
        /// </summary>
        public void UnregisterView()
        {
            if (_view != null)
            {
                _view.Validation_SelectionChanged -= View_Validation_SelectionChanged;
            }

            // Cleared even when no view was set; ValidateMessages then still returns errors but
            // updates no grid.
            _view = null;
        }

        /// <summary>
        /// Raised when the user selects an error.
        /// </summary>
        public event EventHandler<ObjectEventArgs> Validation_SelectionChanged;

        /// <summary>
        /// Validates the messages against the profile and shows their errors; returns the errors.
        /// </summary>
        public List<XmlMessageValidationError> ValidateMessages(List<IMessage> messages, SpecificationDefinitionXml specificationDefinition)
        {
            List<XmlMessageValidationError> errors = new List<XmlMessageValidationError>();
            SpecificationDefinitionValidator validator = new SpecificationDefinitionValidator();

            // A null list validates nothing and yields an empty error list. Each message gets its
            // own temporary file path.
            foreach (IMessage message in messages ?? new List<IMessage>())
            {
                string path = Path.GetTempFileName();

                try
                {
                    message.GetXmlDocumentWithNamespaces().Document.Save(path);
                    // The same list goes to the validator for every message, so after the loop it
                    // holds what the validator left there across all messages.
                    validator.Validate(path, specificationDefinition, ref errors);
                }
                finally
                {
                    // Runs even when saving or validating throws, so the temporary file is
                    // removed. The exception still reaches the caller, since nothing catches it.
                    File.Delete(path);
                }
            }

            MessageValidationModel model = new MessageValidationModel();

            foreach (XmlMessageValidationError error in errors)
            {
                model.Entries.Add(new MessageValidationEntryModel(error));
            }

            if (_view != null)
            {
                _view.MessageValidation = model;
            }

            return errors;
        }

        private void View_Validation_SelectionChanged(object sender, ObjectEventArgs e)
        {
            // Re-raised with this presenter as the sender; with no subscribers nothing happens.
            Validation_SelectionChanged?.Invoke(this, e);
        }
        #endregion
    }
}
