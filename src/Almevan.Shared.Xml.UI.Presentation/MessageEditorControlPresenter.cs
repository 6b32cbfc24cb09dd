/*
 * Runs the XML message editor. RegisterView must come first: it subscribes to the view's events
 * and then loads the default profile from the application settings. The first display gets a
 * message list presenter and a validation presenter from the view, and later displays reuse both.
 * Two entries are tracked: _openEntry, the file the message was read from or last saved to, and
 * _profileEntry, the profile loaded last. Opening a file reads it into a message, records it as
 * recent and displays it. Saving writes the first displayed message to _openEntry, or asks for a
 * path first. Attribute edits change the selected element in place, then refresh the list,
 * reselect the element and rebuild the detail model. Closing the parent form raises Closed with
 * the first displayed message.
 */
using System;
using System.Resources;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Text;
using System.Xml;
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
        #region Constants

        /// <summary>
        /// Every attribute added through AddAttribute starts with this name and an empty value.
        /// </summary>
        private const string NEW_ATTRIBUTE_NAME = "NewAttribute";

        #endregion

        #region Members

        private IMessageEditorControlView _view;
        private ResourceManager _resourceManager;
        /// <summary>
        /// Null until the first call to DisplayData(List, SpecificationDefinitionXml) creates it
        /// through the view, which is why the public accessors test it before use.
        /// </summary>
        private MessageListControlPresenter _messageListPresenter;
        /// <summary>
        /// Created together with _messageListPresenter, so it is set whenever the list presenter
        /// is.
        /// </summary>
        private MessageValidationControlPresenter _messageValidationPresenter;
        /// <summary>
        /// Null after New, and also before any file is opened or saved; in that case Save goes
        /// through the Save As dialog.
        /// </summary>
        private OpenSaveEntry _openEntry;
        /// <summary>
        /// Null until a profile loads successfully, which keeps the "set as default profile" menu
        /// entry disabled.
        /// </summary>
        private OpenSaveEntry _profileEntry;

        #endregion

        #region Public methods

        /// <summary>
        /// Registers the view of the presenter.
        /// </summary>
        public void RegisterView(IMessageEditorControlView view, ResourceManager resourceManager)
        {
            try
            {
                // The base registration sets IsViewRegistered; fields are kept and handlers
                // attached only when it succeeded.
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
                    _view.AddAttribute_Clicked += View_AddAttribute_Clicked;
                    _view.DeleteAttribute_Clicked += View_DeleteAttribute_Clicked;
                    _view.DeleteAttributes_Clicked += View_DeleteAttributes_Clicked;
                    _view.ViewType_Clicked += View_ViewType_Clicked;
                    _view.MessageElement_PropertyChanged += View_MessageElement_PropertyChanged;
                    // Runs after the subscriptions. If a default profile exists, LoadProfile calls
                    // DisplayData, which already creates the message list and validation
                    // presenters through the view at this point.
                    LoadDefaultProfile();
                }
            }
            catch (Exception ex)
            {
                // Failures while registering are reported, not thrown, and this includes a default
                // profile that cannot be loaded.
                ManageException(ErrorType.ErrorTechnical, ex);
            }
        }

        /// <summary>
        /// Unregisters the view of the presenter.
        /// </summary>
        public void UnregisterView()
        {
            // Unregistering before registering, or a second time, leaves the view alone and only
            // clears the field.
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
                _view.AddAttribute_Clicked -= View_AddAttribute_Clicked;
                _view.DeleteAttribute_Clicked -= View_DeleteAttribute_Clicked;
                _view.DeleteAttributes_Clicked -= View_DeleteAttributes_Clicked;
                _view.ViewType_Clicked -= View_ViewType_Clicked;
                _view.MessageElement_PropertyChanged -= View_MessageElement_PropertyChanged;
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
            // Stored on the view so that later opens from the Open dialog or the recent files
            // reuse the same variables through _view.Variables.
            _view.Variables = variables;
            // Clears the detail tab first, so it does not keep showing an element of the
            // previously displayed message.
            _view.MessageElement = null;
            // A null message shows an empty list. The profile is read back from the view, so the
            // current one stays in force.
            DisplayData(message != null ? new List<IMessage> { message } : new List<IMessage>(), _view.SpecificationDefinition);
        }

        /// <summary>
        /// Opens the message of a file, with the variables that can be inserted in its values.
        /// </summary>
        public void OpenFile(OpenSaveEntry openEntry, List<string> variables)
        {
            Message message;
            try
            {
                // The file is read before any state changes, so a failed read leaves _openEntry
                // and the recent files as they were.
                message = XmlMessageReader.ReadMessageFromPath(openEntry.LocalFullName);
            }
            catch (XmlException ex)
            {
                // A malformed file: the user is told why it cannot be opened (as the search and filter does); it is not listed as recent.
                string text = string.Format("- {0}: {1}", openEntry.DisplayFullName, ex.Message);
                // Only XmlException is handled here. Other exceptions go to the caller, whose
                // event handlers pass them to ManageException.
                _view.ShowError(new ErrorMessage(ErrorType.Message, ResourceUtil.GetResource(_resourceManager, "ttlMessageEditorControl_Open"), text, ex));
                return;
            }
            // Set only after a successful read, so a later Save writes back to this file.
            _openEntry = openEntry;
            // Recorded under the XML type and the current library path, the same key
            // View_RecentFiles_Needed reads back.
            RecentlyOpenedFiles.AddRecentFile(DocumentPackageType.Xml, openEntry, Adapter.Instance.CurrentLibraryPath);
            DisplayData(message, variables);
        }

        /// <summary>
        /// Returns the identifiers of the expanded nodes of the message list.
        /// </summary>
        public Dictionary<string, List<string>> GetExpandedNodes()
        {
            // Returns null, not an empty dictionary, while no message has been displayed yet.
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
            // Unlike GetExpandedNodes, this returns an empty list, not null, before the list
            // exists.
            return _messageListPresenter != null ? _messageListPresenter.GetSelectedMessageElements() : new List<MessageElement>();
        }

        /// <summary>
        /// Shows messages with the profile they are validated against.
        /// </summary>
        public void DisplayData(List<IMessage> messages, SpecificationDefinitionXml specificationDefinition)
        {
            // The view holds the current profile. New, the menu entries, ViewType and
            // RefreshValidation all read it from there.
            _view.SpecificationDefinition = specificationDefinition;

            // Only the first display creates the two child presenters and subscribes to the list,
            // so the handlers are attached once.
            if (_messageListPresenter == null)
            {
                _messageListPresenter = _view.ShowMessageList();
                _messageListPresenter.Element_SelectionChanged += MessageListPresenter_Element_SelectionChanged;
                _messageListPresenter.Actions_Needed += MessageListPresenter_Actions_Needed;
                _messageValidationPresenter = _view.ShowMessageValidation();
            }

            // The list gets the profile before the messages, so they are displayed against it.
            _messageListPresenter.UpdateSpecificationDefinition(specificationDefinition);
            // Null is passed where the search and filter passes, for each message, the elements to
            // highlight.
            _messageListPresenter.DisplayData(messages, null);

            // Without a profile, the validation presenter is not called.
            if (specificationDefinition != null)
            {
                _messageValidationPresenter.ValidateMessages(messages, specificationDefinition);
            }
        }

        private void View_BrowseProfile_Clicked(object sender, EventArgs e)
        {
            try
            {
                // Lets the user pick a single profile package.
                OpenDialogResult result = _view.ShowOpenDialog(ResourceUtil.GetResource(_resourceManager, "ttlMessageEditorControl_OpenProfile"), DocumentPackageType.XmlSpecification, OpenDialogType.Single);

                // Cancelling gives a null result or a null entry, and then nothing changes.
                if (result != null && result.OpenEntry != null)
                {
                    LoadProfile(result.OpenEntry);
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
                // The view's list is filled in place; the view reads it after raising the event.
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
                // Anything other than a non-empty string in the event is ignored.
                string filename = e.Object as string;
                if (!string.IsNullOrEmpty(filename))
                {
                    // The file name is turned into an entry and opened with the variables already
                    // on the view.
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
                // Dropping the entry makes the next Save act like Save As.
                _openEntry = null;
                // The list is emptied, but the current profile stays.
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
                // A message read from or saved to a file is written back there; otherwise the user
                // is asked for a path.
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
            // Only the first displayed message goes to the listeners, and it is null if nothing
            // was ever displayed.
            IMessage message = _messageListPresenter != null ? _messageListPresenter.GetDisplayedMessages().FirstOrDefault() : null;
            Closed?.Invoke(this, new ObjectEventArgs(message));
        }
        #endregion

        #region Private methods

        /// <summary>
        /// Validates the messages against a profile and shows its name.
        /// </summary>
        private void LoadProfile(OpenSaveEntry profileEntry)
        {
            // Loaded first, so a failed load leaves _profileEntry and the shown profile name
            // unchanged.
            SpecificationDefinitionXml specificationDefinition = SpecificationDefinitionUtil.LoadSpecificationDefinitionPackage(profileEntry.LocalFullName);
            _profileEntry = profileEntry;
            _view.SpecificationName = profileEntry.DisplayName;
            // Redisplays the messages already shown, or none, so that they are validated against
            // the new profile.
            DisplayData(_messageListPresenter != null ? _messageListPresenter.GetDisplayedMessages() : new List<IMessage>(), specificationDefinition);
        }

        /// <summary>
        /// Loads the profile set as default (Set as default profile), when there is one.
        /// </summary>
        private void LoadDefaultProfile()
        {
            // A library profile is kept by its id, as the XML tools' options keep it; a profile in no library by its path.
            string profile = ApplicationContext.Instance.AppSettings.GetAppSettingsEntry<string>(AppSettingType.ReferenceSpecificationXmlId);
            // The setting is first looked up as a library document id. If that gives no entry, a
            // non-empty setting is taken as a file name; an empty setting loads nothing.
            OpenSaveEntry profileEntry = DocumentLibraryUtil.Instance.GetOpenSaveEntry(DocumentLibraryUtil.GetLibraryDocumentById(profile))
                ?? (!string.IsNullOrEmpty(profile) ? DocumentLibraryUtil.GetOpenSaveEntryFromFileName(profile) : null);
            if (profileEntry != null)
            {
                LoadProfile(profileEntry);
            }
        }

        /// <summary>
        /// Null when the detail tab shows no element.
        /// </summary>
        private MessageElement SelectedElement
        {
            get { return _view.MessageElement != null ? _view.MessageElement.Element : null; }
        }

        private void MessageListPresenter_Element_SelectionChanged(object sender, EventArgs e)
        {
            // With several elements selected, only the first goes to the detail tab.
            MessageElement element = _messageListPresenter.GetSelectedMessageElements().FirstOrDefault();
            // Compared by reference, so the detail model is rebuilt only when a different element
            // becomes selected.
            if (element != SelectedElement)
            {
                _view.MessageElement = element != null ? new MessageElementModel(element) : null;
            }
        }

        /// <summary>
        /// The message list's menu: a new attribute on the selected element, the validation run again, the profile set as default.
        /// </summary>
        private void MessageListPresenter_Actions_Needed(object sender, MessageListActionsNeededEventArgs e)
        {
            // Enabled only when exactly one element is selected, which the entry carries as its
            // Value. For example, two selected elements give a disabled entry with the first
            // element as its value.
            e.Actions.Add(new MenuEntry { DisplayName = ResourceUtil.GetResource(_resourceManager, "lblMessageEditorControl_NewAttribute"), GroupID = 1, Enabled = e.SelectedElements.Count == 1, Value = e.SelectedElements.FirstOrDefault(), EventHandler = NewAttribute });
            // Enabled only when the view holds a profile to validate against.
            e.Actions.Add(new MenuEntry { DisplayName = ResourceUtil.GetResource(_resourceManager, "lblMessageEditorControl_RefreshValidation"), GroupID = 2, Enabled = _view.SpecificationDefinition != null, EventHandler = RefreshValidation });
            // Enabled only after a profile has been loaded.
            e.Actions.Add(new MenuEntry { DisplayName = ResourceUtil.GetResource(_resourceManager, "lblMessageEditorControl_SetAsDefaultProfile"), GroupID = 2, Enabled = _profileEntry != null, EventHandler = SetAsDefaultProfile });
        }

        private void NewAttribute(MenuEntryEventArgs e)
        {
            try
            {
                // The element stored in the menu entry; a null value makes AddAttribute do
                // nothing.
                AddAttribute(e.MenuEntry.Value as MessageElement);
            }
            catch (Exception ex)
            {
                ManageException(ErrorType.ErrorTechnical, ex);
            }
        }

        private void RefreshValidation(MenuEntryEventArgs e)
        {
            try
            {
                // Validates the messages as they are now, so edits made since the last validation
                // are taken into account.
                _messageValidationPresenter.ValidateMessages(_messageListPresenter.GetDisplayedMessages(), _view.SpecificationDefinition);
            }
            catch (Exception ex)
            {
                ManageException(ErrorType.ErrorTechnical, ex);
            }
        }

        private void SetAsDefaultProfile(MenuEntryEventArgs e)
        {
            // Stores a library profile by its document id and any other profile by its local path,
            // the two forms LoadDefaultProfile reads back.
            ApplicationContext.Instance.AppSettings.SetAppSettingsEntry(AppSettingType.ReferenceSpecificationXmlId, _profileEntry.UseLibrary ? _profileEntry.LibraryFile.LibraryDocument.Id : _profileEntry.LocalFullName);
        }

        /// <summary>
        /// Adds an attribute to an element (renamed and valued in the detail tab), then shows it in the detail and the list.
        /// </summary>
        private void AddAttribute(MessageElement element)
        {
            if (element != null)
            {
                // The attribute is added to the element's own collection; the displayed message
                // holds the same element.
                element.Attributes.Add(new MessageAttribute(null, NEW_ATTRIBUTE_NAME, string.Empty));
                ShowElementChanges(element);
            }
        }

        /// <summary>
        /// Shows the messages again with the element selected, and its attributes in the detail tab.
        /// </summary>
        private void ShowElementChanges(MessageElement element)
        {
            // Redraws the list first so it shows the change, then reselects the element.
            _messageListPresenter.RefreshDisplayedMessages();
            _messageListPresenter.SelectMessageElements(new List<MessageElement> { element });
            // Rebuilt here even when the element is unchanged, because
            // MessageListPresenter_Element_SelectionChanged skips an element equal to
            // SelectedElement and would leave the detail tab with the old attributes.
            _view.MessageElement = new MessageElementModel(element);
        }

        private void View_AddAttribute_Clicked(object sender, EventArgs e)
        {
            try
            {
                // Uses the element of the detail tab, not the selection in the list.
                AddAttribute(SelectedElement);
            }
            catch (Exception ex)
            {
                ManageException(ErrorType.ErrorTechnical, ex);
            }
        }

        private void View_DeleteAttribute_Clicked(object sender, ObjectEventArgs e)
        {
            try
            {
                MessageElement element = SelectedElement;
                // Remove returns false when the object is not one of this element's attributes,
                // and then nothing is redrawn.
                if (element != null && element.Attributes.Remove(e.Object as MessageAttribute))
                {
                    ShowElementChanges(element);
                }
            }
            catch (Exception ex)
            {
                ManageException(ErrorType.ErrorTechnical, ex);
            }
        }

        private void View_DeleteAttributes_Clicked(object sender, EventArgs e)
        {
            try
            {
                MessageElement element = SelectedElement;
                if (element != null)
                {
                    // Removes every attribute of the element, then refreshes the list and the
                    // detail tab like a single deletion.
                    element.Attributes.Clear();
                    ShowElementChanges(element);
                }
            }
            catch (Exception ex)
            {
                ManageException(ErrorType.ErrorTechnical, ex);
            }
        }

        private void View_MessageElement_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            try
            {
                // The detail tab edits the element directly, so only the list has to be redrawn.
                _messageListPresenter.RefreshDisplayedMessages();
            }
            catch (Exception ex)
            {
                ManageException(ErrorType.ErrorTechnical, ex);
            }
        }

        /// <summary>
        /// Opens the profile (read-only) on the type of the element.
        /// </summary>
        private void View_ViewType_Clicked(object sender, ObjectEventArgs e)
        {
            try
            {
                MessageElement element = e.Object as MessageElement;
                SpecificationDefinitionXml specificationDefinition = _view.SpecificationDefinition;
                // Does nothing without an element or a profile.
                if (element != null && specificationDefinition != null)
                {
                    ProfileEditorControlPresenter presenter = _view.ShowProfileEditor();
                    presenter.DisplayData(specificationDefinition, true);
                    // Schemas that are not loaded are skipped. The first schema whose lookup
                    // yields an item wins, so the order of Schemas decides which schema is shown
                    // when several define the type. The element definition found with it is not
                    // used.
                    foreach (SpecificationSchemaReference schemaReference in specificationDefinition.Schemas.Where(entry => entry.SpecificationSchema != null))
                    {
                        Element definition;
                        Item item;
                        element.FindDefinition(schemaReference.SpecificationSchema, out definition, out item);
                        if (item != null)
                        {
                            presenter.ShowItemEditor(item, schemaReference.SpecificationSchema);
                            break;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                ManageException(ErrorType.ErrorTechnical, ex);
            }
        }

        private void SaveAs()
        {
            // Asks for an XML file to save to; cancelling changes nothing.
            SaveDialogResult result = _view.ShowSaveDialog(ResourceUtil.GetResource(_resourceManager, "ttlMessageEditorControl_SaveAs"), DocumentPackageType.Xml);

            if (result != null && result.SaveEntry != null)
            {
                // Set before writing, so later Save clicks go to this file.
                _openEntry = result.SaveEntry;
                Save(_openEntry);
                // Listed as recent only after Save returns without an exception.
                RecentlyOpenedFiles.AddRecentFile(DocumentPackageType.Xml, _openEntry, Adapter.Instance.CurrentLibraryPath);
            }
        }

        private void Save(OpenSaveEntry saveEntry)
        {
            // Only the first displayed message is written, and only when it is a Message;
            // otherwise nothing is saved.
            Message message = _messageListPresenter != null ? _messageListPresenter.GetDisplayedMessages().FirstOrDefault() as Message : null;

            if (message != null)
            {
                XmlMessageWriter.WriteMessage(saveEntry.LocalFullName, message, true, true);

                // The file is written to its local path first, then imported into the library or
                // replaced there when the entry belongs to a library.
                if (saveEntry.UseLibrary)
                {
                    DocumentLibraryUtil.Instance.ImportOrReplaceDocument(saveEntry);
                }
            }
        }

        #endregion
    }
}
