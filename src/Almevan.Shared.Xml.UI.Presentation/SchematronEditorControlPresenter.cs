/*
 * Edits the Schematron library of a profile through a tree, with one node per part and each node's
 * Tag holding the part itself. DisplayData builds _editedLibrary from the profile's library, and
 * ShowNodes draws it. Every change (add, paste, delete, import) first edits the lists of
 * _editedLibrary, sets _isModified and then rebuilds the whole tree, selecting the changed part.
 * Selecting a node shows its part in a detail presenter, whose edits also set _isModified. On OK,
 * or on Yes when closing, Apply gives the edited Schematrons to the profile's library and raises
 * Applied, except in read-only mode.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Resources;
using System.Windows.Forms;
using System.Xml.Serialization;
using Almevan.ServerAdapter;
using Almevan.Shared;
using Almevan.Shared.UI.Presentation;
using Almevan.Shared.Util;

namespace Almevan.Shared.Xml.UI.Presentation
{
    /// <summary>
    /// Presenter of the Schematron editor: the Schematron library of an XML profile (Schematrons, their phases, patterns,
    /// rules and rule entries), edited on a copy that OK applies to the profile.
    /// </summary>
    public class SchematronEditorControlPresenter : PresenterBase
    {
        #region Members

        private ISchematronEditorControlView _view;
        private ResourceManager _resourceManager;
        private SchematronDetailControlPresenter _schematronDetailPresenter;
        private SearchResultsControlPresenter _searchResultsPresenter;
        /// <summary>
        /// The library of the profile. It receives the edited Schematrons only in Apply.
        /// </summary>
        private SchematronLibrary _schematronLibrary;
        /// <summary>
        /// The library every edit works on, built in DisplayData from _schematronLibrary. Export
        /// writes this one, whether its changes were applied or not.
        /// </summary>
        private SchematronLibrary _editedLibrary;
        /// <summary>
        /// The part last cut or copied, held by reference. A cut part stays where it is until it is
        /// pasted.
        /// </summary>
        private object _clipboard;
        private bool _isCut;
        private bool _isReadOnly;
        /// <summary>
        /// Set by every change and cleared by Apply and Cancel; it decides whether closing asks the
        /// user.
        /// </summary>
        private bool _isModified;

        #endregion

        #region Events

        /// <summary>
        /// Raised when the edited Schematrons are applied to the profile (OK, or Yes to the close question).
        /// </summary>
        public event EventHandler<EventArgs> Applied;

        #endregion

        #region Public methods

        /// <summary>
        /// Registers the view of the presenter.
        /// </summary>
        public void RegisterView(ISchematronEditorControlView view, ResourceManager resourceManager)
        {
            try
            {
                base.RegisterView(view, resourceManager);

                // The view and the handlers are set only when the base class accepted the view.
                if (IsViewRegistered)
                {
                    _view = view;
                    _resourceManager = resourceManager;
                    _view.Element_SelectionChanged += View_Element_SelectionChanged;
                    _view.Actions_Needed += View_Actions_Needed;
                    _view.Search_Clicked += View_Search_Clicked;
                    _view.Search_Closed += View_Search_Closed;
                    _view.OK_Clicked += View_OK_Clicked;
                    _view.Cancel_Clicked += View_Cancel_Clicked;
                    _view.ParentForm_Closing += View_ParentForm_Closing;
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
            // Unhooks the same handlers RegisterView added; the null check lets it run without a
            // registered view.
            if (_view != null)
            {
                _view.Element_SelectionChanged -= View_Element_SelectionChanged;
                _view.Actions_Needed -= View_Actions_Needed;
                _view.Search_Clicked -= View_Search_Clicked;
                _view.Search_Closed -= View_Search_Closed;
                _view.OK_Clicked -= View_OK_Clicked;
                _view.Cancel_Clicked -= View_Cancel_Clicked;
                _view.ParentForm_Closing -= View_ParentForm_Closing;
            }

            _view = null;
        }

        /// <summary>
        /// Shows a Schematron library, one root node per Schematron.
        /// </summary>
        public void DisplayData(SchematronLibraryModel data)
        {
            DisplayData(data, false);
        }

        /// <summary>
        /// Shows a copy of a Schematron library, to be edited unless read-only.
        /// </summary>
        public void DisplayData(SchematronLibraryModel data, bool isReadOnly)
        {
            // Keeps the given library so that Apply can write back into it, and starts a fresh
            // edited library, which drops the edits of any previous call.
            _schematronLibrary = data.SchematronLibrary;
            _isReadOnly = isReadOnly;
            _editedLibrary = new SchematronLibrary(_schematronLibrary);
            ShowNodes(null);
        }

        #endregion

        #region Private methods

        /// <summary>
        /// Shows the edited library, then selects the node of a part.
        /// </summary>
        private void ShowNodes(object selectedEntity)
        {
            // The tree is rebuilt from the edited library, so after each change it mirrors the
            // current lists.
            _view.SchematronLibrary = new SchematronLibraryModel(_editedLibrary);

            foreach (Schematron schematron in _editedLibrary.Schematrons)
            {
                _view.AddRootNode(CreateNode(schematron));
            }

            // The nodes are new after each rebuild, so the part is found again through the
            // reference in its Tag. Passing null selects nothing.
            BaseNode node = FindNode(selectedEntity);
            if (node != null)
            {
                node.Select();
            }
        }

        private BaseNode CreateNode(object entity)
        {
            // Builds the subtree recursively. A rule entry ends the recursion, because GetChildren
            // returns an empty list for it.
            BaseNode node = new BaseNode { Text = GetText(entity), Tag = entity };
            foreach (object child in GetChildren(entity))
            {
                node.AddChild(CreateNode(child));
            }
            return node;
        }

        private BaseNode FindNode(object entity)
        {
            // Tag and entity are compared as object references, so a copy of a part with equal
            // values is not found.
            return entity != null ? BaseNodeUtil.GetNodes(_view.RootNodes).FirstOrDefault(node => node.Tag == entity) : null;
        }

        private static string GetText(object entity)
        {
            // The label is the first non-empty candidate: a Schematron with an empty Title and the
            // Id "S1" shows "S1". Any other type is read as a rule entry, whose "Type Test" text
            // always holds at least the space, so it is never empty.
            IEnumerable<string> texts = entity is Schematron ? new[] { ((Schematron)entity).Title, ((Schematron)entity).Id }
                : entity is SchematronPhase ? new[] { ((SchematronPhase)entity).Id }
                : entity is SchematronPattern ? new[] { ((SchematronPattern)entity).Title, ((SchematronPattern)entity).Name, ((SchematronPattern)entity).Id }
                : entity is SchematronRule ? new[] { ((SchematronRule)entity).Id, ((SchematronRule)entity).Context }
                : new[] { string.Format("{0} {1}", ((SchematronRuleEntry)entity).Type, ((SchematronRuleEntry)entity).Test) };
            return texts.FirstOrDefault(text => !string.IsNullOrEmpty(text)) ?? string.Empty;
        }

        /// <summary>
        /// The list holding the children of a part (the Schematrons of the library for none).
        /// </summary>
        private IList GetChildren(object parent)
        {
            // A null parent stands for the library itself. A rule entry, the lowest part, gets a
            // new empty list, so adding to that list changes nothing in the library.
            return parent == null ? _editedLibrary.Schematrons
                : parent is Schematron ? ((Schematron)parent).Phases
                : parent is SchematronPhase ? ((SchematronPhase)parent).Patterns
                : parent is SchematronPattern ? ((SchematronPattern)parent).Rules
                : parent is SchematronRule ? ((SchematronRule)parent).Entries
                : (IList)new List<object>();
        }

        private static Type GetChildType(object parent)
        {
            // Follows the same levels as GetChildren and gives the kind of part each level holds,
            // with null below a rule entry. GetPasteList uses it to test whether the clipboard
            // fits under the selection.
            return parent == null ? typeof(Schematron)
                : parent is Schematron ? typeof(SchematronPhase)
                : parent is SchematronPhase ? typeof(SchematronPattern)
                : parent is SchematronPattern ? typeof(SchematronRule)
                : parent is SchematronRule ? typeof(SchematronRuleEntry)
                : null;
        }

        /// <summary>
        /// The list holding a part: the children of the part of its parent node.
        /// </summary>
        private IList GetParentList(object entity)
        {
            BaseNode node = FindNode(entity);
            // A root node has no parent, so its list is the library's Schematrons. A part without
            // a node gives null.
            return node != null ? GetChildren(node.Parent != null ? node.Parent.Tag : null) : null;
        }

        private object SelectedEntity
        {
            // The part of the first selected node, or null when nothing is selected.
            get { return _view.SelectedNodes.Select(node => node.Tag).FirstOrDefault(); }
        }

        private void View_Element_SelectionChanged(object sender, EventArgs e)
        {
            try
            {
                object entity = SelectedEntity;

                if (entity != null)
                {
                    // The detail control is created and subscribed only once; later selections
                    // only change what it shows.
                    if (_schematronDetailPresenter == null)
                    {
                        _schematronDetailPresenter = _view.ShowSchematronDetail();
                        _schematronDetailPresenter.SchematronDetail_Changed += SchematronDetailPresenter_SchematronDetail_Changed;
                    }

                    // Read-only mode is passed on, so the detail control also blocks edits.
                    _schematronDetailPresenter.DisplayData(new SchematronDetailModel(entity), _isReadOnly);
                }
            }
            catch (Exception ex)
            {
                ManageException(ErrorType.ErrorTechnical, ex);
            }
        }

        private void SchematronDetailPresenter_SchematronDetail_Changed(object sender, PropertyChangedEventArgs e)
        {
            // Any edit in the detail control counts as a change, to be applied or dropped on
            // closing.
            _isModified = true;
        }

        /// <summary>
        /// The tree menu: create a Schematron, add the next part under the selected one, cut/copy/paste/delete, import/export.
        /// </summary>
        private void View_Actions_Needed(object sender, ActionsNeededEventArgs e)
        {
            object selected = SelectedEntity;
            bool enabled = !_isReadOnly;
            // The add entry offers the next level down from the selected part. With nothing
            // selected, or a rule entry selected, only "create Schematron" is offered.
            string addKey = selected is Schematron ? "lblSchematronEditorControl_MenuEntry_AddPhase"
                : selected is SchematronPhase ? "lblSchematronEditorControl_MenuEntry_AddPattern"
                : selected is SchematronPattern ? "lblSchematronEditorControl_MenuEntry_AddRule"
                : selected is SchematronRule ? "lblSchematronEditorControl_MenuEntry_AddRuleEntry"
                : null;

            // Group IDs split the menu into add (0), clipboard and delete (1), and file (2).
            e.Actions.Add(CreateMenuEntry("lblSchematronEditorControl_MenuEntry_CreateNewSchematron", 0, enabled, null, AddPart));
            if (addKey != null)
            {
                e.Actions.Add(CreateMenuEntry(addKey, 0, enabled, selected, AddPart));
            }
            e.Actions.Add(CreateMenuEntry("lblSchematronEditorControl_MenuEntry_Cut", 1, enabled && selected != null, selected, Cut));
            // Copy stays enabled in read-only mode, since it only sets the clipboard.
            e.Actions.Add(CreateMenuEntry("lblSchematronEditorControl_MenuEntry_Copy", 1, selected != null, selected, Copy));
            // Paste is enabled only when GetPasteList finds a list for the clipboard part next to
            // or under the selection.
            e.Actions.Add(CreateMenuEntry("lblSchematronEditorControl_MenuEntry_Paste", 1, enabled && GetPasteList(selected) != null, selected, Paste));
            e.Actions.Add(CreateMenuEntry("lblSchematronEditorControl_MenuEntry_Delete", 1, enabled && selected != null, selected, Delete));
            e.Actions.Add(CreateMenuEntry("lblSchematronEditorControl_MenuEntry_ImportSchematrons", 2, enabled, null, ImportSchematrons));
            // Export is enabled by the edited library's ContainsSchematron.
            e.Actions.Add(CreateMenuEntry("lblSchematronEditorControl_MenuEntry_ExportSchematrons", 2, _editedLibrary.ContainsSchematron, null, ExportSchematrons));
        }

        private MenuEntry CreateMenuEntry(string key, int groupID, bool enabled, object value, MenuEntryEventHandler eventHandler)
        {
            return new MenuEntry { DisplayName = ResourceUtil.GetResource(_resourceManager, key), GroupID = groupID, Enabled = enabled, Value = value, EventHandler = eventHandler };
        }

        /// <summary>
        /// Adds a new part, named as the resources say, under the part of the entry (a new Schematron for none).
        /// </summary>
        private void AddPart(MenuEntryEventArgs e)
        {
            try
            {
                object parent = e.MenuEntry.Value;
                // The kind of the new part follows the parent's kind, and the last branch covers a
                // rule parent, which gets an Assert entry. New Schematrons get a unique id, while
                // phases and rules take the resource name as is.
                object part = parent == null ? new Schematron { Id = GetUniqueSchematronId(ResourceUtil.GetResource(_resourceManager, "lblSchematronEditorControl_NewSchematron")) }
                    : parent is Schematron ? new SchematronPhase { Id = ResourceUtil.GetResource(_resourceManager, "lblSchematronEditorControl_NewSchematronPhase") }
                    : parent is SchematronPhase ? new SchematronPattern(ResourceUtil.GetResource(_resourceManager, "lblSchematronEditorControl_NewSchematronPattern"))
                    : parent is SchematronPattern ? new SchematronRule { Id = ResourceUtil.GetResource(_resourceManager, "lblSchematronEditorControl_NewSchematronRule") }
                    : (object)new SchematronRuleEntry { Type = SchematronRuleEntryType.Assert };
                // The model is changed first, and the tree is then rebuilt with the new part
                // selected.
                GetChildren(parent).Add(part);
                _isModified = true;
                ShowNodes(part);
            }
            catch (Exception ex)
            {
                ManageException(ErrorType.ErrorTechnical, ex);
            }
        }

        /// <summary>
        /// A Schematron id not used yet (each Schematron is saved in the profile under its id).
        /// </summary>
        private string GetUniqueSchematronId(string id)
        {
            string uniqueId = id;
            // The number is appended to the base id, not to the last try. With "S" and "S1" taken,
            // the loop tries "S", then "S1", then "S2", and returns "S2".
            for (int index = 1; _editedLibrary.Schematrons.Any(schematron => schematron.Id == uniqueId); index++)
            {
                uniqueId = id + index;
            }
            return uniqueId;
        }

        private void Cut(MenuEntryEventArgs e)
        {
            // Only the reference is kept; the part leaves its list when it is pasted.
            _clipboard = e.MenuEntry.Value;
            _isCut = true;
        }

        private void Copy(MenuEntryEventArgs e)
        {
            _clipboard = e.MenuEntry.Value;
            // The copy is made at paste time, so edits made after Copy appear in the pasted copy.
            _isCut = false;
        }

        /// <summary>
        /// The list the part of the clipboard goes into: the children of the selected part, or the list holding the
        /// selected part when the clipboard holds a part of its kind (null when it fits neither).
        /// </summary>
        private IList GetPasteList(object selected)
        {
            if (_clipboard == null)
            {
                return null;
            }
            // Suppose the clipboard holds a rule: a selected pattern gives that pattern's Rules,
            // another selected rule gives the Rules of its pattern, and a selected phase gives
            // null. With nothing selected, only a Schematron fits, and it goes into the library's
            // list.
            if (GetChildType(selected) == _clipboard.GetType())
            {
                return GetChildren(selected);
            }
            return selected != null && selected.GetType() == _clipboard.GetType() ? GetParentList(selected) : null;
        }

        private void Paste(MenuEntryEventArgs e)
        {
            try
            {
                IList list = GetPasteList(e.MenuEntry.Value);
                object part = _clipboard;

                if (list != null)
                {
                    if (_isCut)
                    {
                        // The cut part leaves the list of its node before it is added to the
                        // target. Cutting and pasting into the same list moves the part to the
                        // end.
                        IList parentList = GetParentList(part);
                        if (parentList != null)
                        {
                            parentList.Remove(part);
                        }
                        // The clipboard is cleared so that the moved part cannot be pasted a
                        // second time; Paste is then disabled.
                        _clipboard = null;
                    }
                    else
                    {
                        // A copy is made with the type's copy constructor, and a copied Schematron
                        // gets a unique id. The clipboard keeps the original, so the same part can
                        // be pasted again.
                        part = part is Schematron ? new Schematron((Schematron)part) { Id = GetUniqueSchematronId(((Schematron)part).Id) }
                            : part is SchematronPhase ? new SchematronPhase((SchematronPhase)part)
                            : part is SchematronPattern ? new SchematronPattern((SchematronPattern)part)
                            : part is SchematronRule ? new SchematronRule((SchematronRule)part)
                            : (object)new SchematronRuleEntry((SchematronRuleEntry)part);
                    }
                    list.Add(part);
                    _isModified = true;
                    ShowNodes(part);
                }
            }
            catch (Exception ex)
            {
                ManageException(ErrorType.ErrorTechnical, ex);
            }
        }

        /// <summary>
        /// Deletes the selected parts (with the parts below them) once the user agrees.
        /// </summary>
        private void Delete(MenuEntryEventArgs e)
        {
            try
            {
                List<BaseNode> selectedNodes = _view.SelectedNodes;
                // The question gives the number of nodes reached from the selection, each counted
                // once, and how many of those are rule entries.
                List<BaseNode> nodes = BaseNodeUtil.GetNodes(selectedNodes).Distinct().ToList();
                string title = ResourceUtil.GetResource(_resourceManager, "ttlSchematronEditorControl_DeleteNodes");
                string message = string.Format(ResourceUtil.GetResource(_resourceManager, "lblSchematronEditorControl_DeleteNodes"), nodes.Count, nodes.Count(node => node.Tag is SchematronRuleEntry));

                if (_view.ShowQuestion(new QuestionMessage(title, message, MessageBoxButton.YesNo)) == DialogResult.Yes)
                {
                    // Only the selected nodes are removed from their parents' lists, and the parts
                    // below them go with them. The part of a root node leaves the library's
                    // Schematrons.
                    foreach (BaseNode node in selectedNodes)
                    {
                        GetChildren(node.Parent != null ? node.Parent.Tag : null).Remove(node.Tag);
                    }
                    _isModified = true;
                    // Nothing is selected after the delete, because the selected parts are gone.
                    ShowNodes(null);
                }
            }
            catch (Exception ex)
            {
                ManageException(ErrorType.ErrorTechnical, ex);
            }
        }

        /// <summary>
        /// Adds the Schematrons of a file the user picks (a Schematron library exported before).
        /// </summary>
        private void ImportSchematrons(MenuEntryEventArgs e)
        {
            // The title is read before the try so that the error message below can use it.
            string title = ResourceUtil.GetResource(_resourceManager, "ttlSchematronEditorControl_ImportSchematrons");
            try
            {
                OpenDialogResult result = _view.ShowOpenDialog(title, DocumentPackageType.Xml, OpenDialogType.Single);

                if (result != null && result.OpenEntry != null)
                {
                    SchematronLibrary importedLibrary;
                    using (Stream stream = File.OpenRead(result.OpenEntry.LocalFullName))
                    {
                        importedLibrary = stream.GetObjectFromStream<SchematronLibrary>();
                    }
                    foreach (Schematron schematron in importedLibrary.Schematrons)
                    {
                        // Ids are made unique against the Schematrons already there: importing the
                        // same file twice gives "S" and then "S1".
                        schematron.Id = GetUniqueSchematronId(schematron.Id);
                        _editedLibrary.Schematrons.Add(schematron);
                    }
                    _isModified = true;
                    // Selects the first imported Schematron; a file with none selects nothing.
                    ShowNodes(importedLibrary.Schematrons.FirstOrDefault());
                }
            }
            catch (InvalidOperationException ex)
            {
                // Not a Schematron library: the user is told why, in the reader's words.
                _view.ShowError(new ErrorMessage(ErrorType.Message, title, ex.InnerException != null ? ex.InnerException.Message : ex.Message, ex));
            }
            catch (Exception ex)
            {
                ManageException(ErrorType.ErrorTechnical, ex);
            }
        }

        /// <summary>
        /// Writes the Schematrons edited to a file the user picks.
        /// </summary>
        private void ExportSchematrons(MenuEntryEventArgs e)
        {
            try
            {
                SaveDialogResult result = _view.ShowSaveDialog(ResourceUtil.GetResource(_resourceManager, "lblSchematronEditorControl_MenuEntry_ExportSchematrons"), DocumentPackageType.Xml);

                if (result != null && result.SaveEntry != null)
                {
                    using (Stream stream = File.Create(result.SaveEntry.LocalFullName))
                    {
                        // Writes the edited library with XmlSerializer, so changes not yet applied
                        // are exported too. ImportSchematrons can read this file back.
                        new XmlSerializer(typeof(SchematronLibrary)).Serialize(stream, _editedLibrary);
                    }
                    // When the user chose the document library, the saved file is also stored
                    // there.
                    if (result.SaveEntry.UseLibrary)
                    {
                        DocumentLibraryUtil.Instance.ImportOrReplaceDocument(result.SaveEntry);
                    }
                }
            }
            catch (Exception ex)
            {
                ManageException(ErrorType.ErrorTechnical, ex);
            }
        }

        private void View_Search_Clicked(object sender, SearchStringEventArgs e)
        {
            try
            {
                // The search results presenter is created and subscribed only once; later searches
                // only refresh its results.
                if (_searchResultsPresenter == null)
                {
                    _searchResultsPresenter = _view.ShowSearchResultsControl();
                    _searchResultsPresenter.SearchResult_Clicked += SearchResults_SearchResult_Clicked;
                }
                // Searches the tree's nodes, not the library, and wraps each hit so that a click
                // can select its node.
                _searchResultsPresenter.DisplayData(BaseNodeUtil.Find(_view.RootNodes, e.SearchValue).Select(node => new SearchSchematronResultEntry(node)).ToList());
            }
            catch (Exception ex)
            {
                ManageException(ErrorType.ErrorTechnical, ex);
            }
        }

        private void SearchResults_SearchResult_Clicked(object sender, ObjectEventArgs e)
        {
            SearchSchematronResultEntry entry = e.Object as SearchSchematronResultEntry;
            if (entry != null)
            {
                entry.BaseNode.Select();
            }
        }

        private void View_Search_Closed(object sender, EventArgs e)
        {
            _view.HideSearchResultsControl();
            // Dropping the presenter makes the next search open and subscribe a new one.
            _searchResultsPresenter = null;
        }

        private void View_OK_Clicked(object sender, EventArgs e)
        {
            // Apply clears _isModified, so a close that follows OK does not ask again.
            Apply();
        }

        private void View_Cancel_Clicked(object sender, EventArgs e)
        {
            // Cancel drops the changes only by clearing the flag, so closing does not ask; the
            // profile's library is left as it was.
            _isModified = false;
        }

        /// <summary>
        /// Closing with changes not applied: asks whether to apply them (Yes), drop them (No) or stay (Cancel).
        /// </summary>
        private void View_ParentForm_Closing(object sender, CancelEventArgs e)
        {
            try
            {
                if (_isModified)
                {
                    string title = ResourceUtil.GetResource(_resourceManager, "ttlSchematronEditorControl_CloseWithoutSaving");
                    string message = ResourceUtil.GetResource(_resourceManager, "lblSchematronEditorControl_CloseWithoutSaving");
                    DialogResult result = _view.ShowQuestion(new QuestionMessage(title, message, MessageBoxButton.YesNoCancel));
                    if (result == DialogResult.Yes)
                    {
                        Apply();
                    }
                    // Only Cancel keeps the form open. No closes it without applying.
                    e.Cancel = result == DialogResult.Cancel;
                }
            }
            catch (Exception ex)
            {
                ManageException(ErrorType.ErrorTechnical, ex);
            }
        }

        /// <summary>
        /// Puts the edited Schematrons in the profile's library.
        /// </summary>
        private void Apply()
        {
            // Edits made in read-only mode are never applied. The flag is cleared first, so a
            // later close does not ask again.
            bool isModified = _isModified && !_isReadOnly;
            _isModified = false;
            if (isModified)
            {
                // The profile's library takes the edited Schematrons list, and Applied is raised
                // only when changes were put in.
                _schematronLibrary.Schematrons = _editedLibrary.Schematrons;
                Applied?.Invoke(this, EventArgs.Empty);
            }
        }

        #endregion
    }
}
