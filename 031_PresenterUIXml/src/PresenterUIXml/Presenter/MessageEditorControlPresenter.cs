using System;
using System.Resources;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using Almevan.ServerAdapter;
using Almevan.Shared.UI.Presentation;
using Almevan.Shared.Util;
using Almevan.Shared.Xml.Util;

namespace Almevan.Shared.Xml.UI.Presentation
{
    /// <summary>
    /// Presenter of the XML message editor: messages, their validation against a profile and the selected element.
    /// </summary>
    public class MessageEditorControlPresenter : PresenterBase
    {
        #region Members

        private IMessageEditorControlView _view;
        private ResourceManager _resourceManager;
        private MessageListControlPresenter _messageListPresenter;
        private MessageValidationControlPresenter _messageValidationPresenter;
        private OpenSaveEntry _openEntry;

        #endregion

        #region Public methods

        /// <summary>
        /// Registers the view of the presenter.
        /// </summary>
        public void RegisterView(IMessageEditorControlView view, ResourceManager resourceManager)
        {
            try
            {
                base.RegisterView(view, resourceManager);

                if (IsViewRegistered)
                {
                    _view = view;
                    _resourceManager = resourceManager;
                    _view.ParentForm_Closing += View_ParentForm_Closing;
                    _view.BrowseProfile_Clicked += View_BrowseProfile_Clicked;
                    _view.RecentFiles_Needed += View_RecentFiles_Needed;
                    _view.RecentFile_Clicked += View_RecentFile_Clicked;
                    _view.New_Clicked += View_New_Clicked;
                    _view.Open_Clicked += View_Open_Clicked;
                    _view.Save_Clicked += View_Save_Clicked;
                    _view.SaveAs_Clicked += View_SaveAs_Clicked;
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
                _view.ParentForm_Closing -= View_ParentForm_Closing;
                _view.BrowseProfile_Clicked -= View_BrowseProfile_Clicked;
                _view.RecentFiles_Needed -= View_RecentFiles_Needed;
                _view.RecentFile_Clicked -= View_RecentFile_Clicked;
                _view.New_Clicked -= View_New_Clicked;
                _view.Open_Clicked -= View_Open_Clicked;
                _view.Save_Clicked -= View_Save_Clicked;
                _view.SaveAs_Clicked -= View_SaveAs_Clicked;
            }

            _view = null;
        }

        /// <summary>
        /// Raised when the editor is closed, with the edited message.
        /// </summary>
        public event EventHandler<ObjectEventArgs> Closed;

        /// <summary>
        /// Shows a message, with the variables that can be inserted in its values.
        /// </summary>
        public void DisplayData(IMessage message, List<string> variables)
        {
            _view.Variables = variables;
            DisplayData(message != null ? new List<IMessage> { message } : new List<IMessage>(), _view.SpecificationDefinition);
        }

        /// <summary>
        /// Opens the message of a file, with the variables that can be inserted in its values.
        /// </summary>
        public void OpenFile(OpenSaveEntry openEntry, List<string> variables)
        {
            _openEntry = openEntry;
            RecentlyOpenedFiles.AddRecentFile(DocumentPackageType.Xml, openEntry, Adapter.Instance.CurrentLibraryPath);
            DisplayData(XmlMessageReader.ReadMessageFromPath(openEntry.LocalFullName), variables);
        }

        /// <summary>
        /// Returns the identifiers of the expanded nodes of the message list.
        /// </summary>
        public Dictionary<string, List<string>> GetExpandedNodes()
        {
            return _messageListPresenter != null ? _messageListPresenter.GetExpandedNodes() : null;
        }

        /// <summary>
        /// Expands the nodes of the given identifiers in the message list.
        /// </summary>
        public void ExpandNodes(Dictionary<string, List<string>> nodeToExpandDictionary)
        {
            if (_messageListPresenter != null)
            {
                _messageListPresenter.ExpandNodes(nodeToExpandDictionary);
            }
        }

        /// <summary>
        /// Selects the given message elements in the message list.
        /// </summary>
        public void SelectMessageElements(List<MessageElement> messageElements)
        {
            if (_messageListPresenter != null)
            {
                _messageListPresenter.SelectMessageElements(messageElements);
            }
        }

        /// <summary>
        /// Returns the selected message elements of the message list.
        /// </summary>
        public List<MessageElement> GetSelectedMessageElements()
        {
            return _messageListPresenter != null ? _messageListPresenter.GetSelectedMessageElements() : new List<MessageElement>();
        }

        /// <summary>
        /// Shows messages with the profile they are validated against.
        /// </summary>
        public void DisplayData(List<IMessage> messages, SpecificationDefinitionXml specificationDefinition)
        {
            _view.SpecificationDefinition = specificationDefinition;

            if (_messageListPresenter == null)
            {
                _messageListPresenter = _view.ShowMessageList();
                _messageValidationPresenter = _view.ShowMessageValidation();
            }

            _messageListPresenter.UpdateSpecificationDefinition(specificationDefinition);
            _messageListPresenter.DisplayData(messages, null);

            if (specificationDefinition != null)
            {
                _messageValidationPresenter.ValidateMessages(messages, specificationDefinition);
            }
        }

        private void View_BrowseProfile_Clicked(object sender, EventArgs e)
        {
            try
            {
                OpenDialogResult result = _view.ShowOpenDialog(ResourceUtil.GetResource(_resourceManager, "ttlMessageEditorControl_OpenProfile"), DocumentPackageType.XmlSpecification, OpenDialogType.Single);

                if (result != null && result.OpenEntry != null)
                {
                    SpecificationDefinitionXml specificationDefinition = SpecificationDefinitionUtil.LoadSpecificationDefinitionPackage(result.OpenEntry.LocalFullName);
                    _view.SpecificationName = result.OpenEntry.DisplayName;
                    DisplayData(_messageListPresenter != null ? _messageListPresenter.GetDisplayedMessages() : new List<IMessage>(), specificationDefinition);
                }
            }
            catch (Exception ex)
            {
                ManageException(ErrorType.ErrorTechnical, ex);
            }
        }

        private void View_RecentFiles_Needed(object sender, RecentFilesNeededEventArgs e)
        {
            try
            {
                e.RecentFiles.AddRange(ApplicationContext.Instance.RecentFiles.GetFiles(DocumentPackageType.Xml, Adapter.Instance.CurrentLibraryPath));
            }
            catch (Exception ex)
            {
                ManageException(ErrorType.ErrorTechnical, ex);
            }
        }

        private void View_RecentFile_Clicked(object sender, ObjectEventArgs e)
        {
            try
            {
                string filename = e.Object as string;
                if (!string.IsNullOrEmpty(filename))
                {
                    OpenFile(DocumentLibraryUtil.GetOpenSaveEntryFromFileName(filename), _view.Variables);
                }
            }
            catch (Exception ex)
            {
                ManageException(ErrorType.ErrorTechnical, ex);
            }
        }

        private void View_New_Clicked(object sender, EventArgs e)
        {
            try
            {
                _openEntry = null;
                DisplayData(new List<IMessage>(), _view.SpecificationDefinition);
            }
            catch (Exception ex)
            {
                ManageException(ErrorType.ErrorTechnical, ex);
            }
        }

        private void View_Open_Clicked(object sender, EventArgs e)
        {
            try
            {
                OpenDialogResult result = _view.ShowOpenDialog(ResourceUtil.GetResource(_resourceManager, "ttlMessageEditorControl_Open"), DocumentPackageType.Xml, OpenDialogType.Single);

                if (result != null && result.OpenEntry != null)
                {
                    OpenFile(result.OpenEntry, _view.Variables);
                }
            }
            catch (Exception ex)
            {
                ManageException(ErrorType.ErrorTechnical, ex);
            }
        }

        private void View_Save_Clicked(object sender, EventArgs e)
        {
            try
            {
                if (_openEntry != null)
                {
                    Save(_openEntry);
                }
                else
                {
                    SaveAs();
                }
            }
            catch (Exception ex)
            {
                ManageException(ErrorType.ErrorTechnical, ex);
            }
        }

        private void View_SaveAs_Clicked(object sender, EventArgs e)
        {
            try
            {
                SaveAs();
            }
            catch (Exception ex)
            {
                ManageException(ErrorType.ErrorTechnical, ex);
            }
        }

        private void View_ParentForm_Closing(object sender, CancelEventArgs e)
        {
            IMessage message = _messageListPresenter != null ? _messageListPresenter.GetDisplayedMessages().FirstOrDefault() : null;
            Closed?.Invoke(this, new ObjectEventArgs(message));
        }
        #endregion

        #region Private methods

        private void SaveAs()
        {
            SaveDialogResult result = _view.ShowSaveDialog(ResourceUtil.GetResource(_resourceManager, "ttlMessageEditorControl_SaveAs"), DocumentPackageType.Xml);

            if (result != null && result.SaveEntry != null)
            {
                _openEntry = result.SaveEntry;
                Save(_openEntry);
                RecentlyOpenedFiles.AddRecentFile(DocumentPackageType.Xml, _openEntry, Adapter.Instance.CurrentLibraryPath);
            }
        }

        private void Save(OpenSaveEntry saveEntry)
        {
            Message message = _messageListPresenter != null ? _messageListPresenter.GetDisplayedMessages().FirstOrDefault() as Message : null;

            if (message != null)
            {
                XmlMessageWriter.WriteMessage(saveEntry.LocalFullName, message, true, true);

                if (saveEntry.UseLibrary)
                {
                    DocumentLibraryUtil.Instance.ImportOrReplaceDocument(saveEntry);
                }
            }
        }

        #endregion
    }
}
