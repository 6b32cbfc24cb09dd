/*
 * Shows the items of a schema as a working copy, lets the user add items and edit their
 * attributes, and writes the copy back to the schema only on request. DisplayData builds a second
 * schema holding a new Item made from each original item, and the view shows that copy. Selecting
 * a node opens a detail presenter on the chosen item, and search results come from a separate
 * results presenter. Adding an item or changing attributes sets a modified flag. OK, or Yes to the
 * question asked on closing, runs Apply, which swaps the copy's list into the real schema and
 * raises Applied.
 */
using System;
using System.ComponentModel;
using System.Linq;
using System.Resources;
using System.Windows.Forms;
using Almevan.Shared.UI.Presentation;
using Almevan.Shared.Util;

namespace Almevan.Shared.Xml.UI.Presentation
{
    /// <summary>
    /// Presenter of the item editor: the items (types) of a schema, edited on a copy that OK applies to the schema.
    /// </summary>
    public class ItemEditorControlPresenter : BaseEditorControlPresenter
    {
        #region Members

        private IItemEditorControlView _view;
        private ResourceManager _resourceManager;
        /// <summary>
        /// The schema passed to DisplayData. Apply is the only code here that writes to it.
        /// </summary>
        private SpecificationSchema _specificationSchema;
        /// <summary>
        /// The working copy that the view, the detail presenter and AddItem change.
        /// </summary>
        private SpecificationSchema _editedSchema;
        /// <summary>
        /// Created on the first selection of an item and reused after that. Its
        /// AttributeEntries_Changed handler is attached only once, at creation.
        /// </summary>
        private SpecificationDefinitionDetailControlPresenter _detailPresenter;
        /// <summary>
        /// Created on the first search and set back to null when the search panel closes, so the
        /// next search shows the control again.
        /// </summary>
        private SearchResultsControlPresenter _searchResultsPresenter;
        private bool _isReadOnly;
        /// <summary>
        /// Set by AddItem and by attribute changes. Cleared by Cancel and by Apply.
        /// </summary>
        private bool _isModified;

        #endregion

        #region Events

        /// <summary>
        /// Raised when the edited items are applied to the schema (OK, or Yes to the close question).
        /// </summary>
        public event EventHandler<EventArgs> Applied;

        #endregion

        #region Public methods

        /// <summary>
        /// Registers the view of the presenter.
        /// </summary>
        public void RegisterView(IItemEditorControlView view, ResourceManager resourceManager)
        {
            try
            {
                // Handlers are attached only if the base class has accepted the view, so a
                // rejected view never receives presenter events.
                base.RegisterView(view, resourceManager);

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
            // The null check lets this method run safely before RegisterView or a second time.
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
        /// Shows the items of a schema.
        /// </summary>
        public void DisplayData(ItemsModel data)
        {
            // The single-argument overload always opens the items as editable.
            DisplayData(data, false);
        }

        /// <summary>
        /// Shows a copy of the items of a schema, to be edited unless read-only.
        /// </summary>
        public void DisplayData(ItemsModel data, bool isReadOnly)
        {
            // DisplayData needs a registered view and non-null data, because it dereferences both.
            _specificationSchema = data.SpecificationSchema;
            _isReadOnly = isReadOnly;
            // Keeps the schema's name and puts a new Item made from each original in a new list.
            // Adding an item to the copy therefore does not change the schema's list before Apply.
            _editedSchema = new SpecificationSchema(_specificationSchema.Name) { Items = _specificationSchema.Items.Select(item => new Item(item)).ToList() };
            _view.Items = new ItemsModel(_editedSchema);
        }

        /// <summary>
        /// Selects the item of a name.
        /// </summary>
        public void SelectItem(string name)
        {
            // A null or empty name leaves the selection as it is.
            if (!string.IsNullOrEmpty(name))
            {
                _view.SelectNodeFromText(name);
            }
        }

        #endregion

        #region Private methods

        private void View_Element_SelectionChanged(object sender, EventArgs e)
        {
            try
            {
                // Takes the first selected node whose Tag is an Item. If the selection holds no
                // Item nodes, nothing is shown.
                Item item = _view.SelectedNodes.Select(node => node.Tag).OfType<Item>().FirstOrDefault();
                if (item != null)
                {
                    if (_detailPresenter == null)
                    {
                        _detailPresenter = _view.ShowSpecificationDefinitionDetailControl();
                        _detailPresenter.AttributeEntries_Changed += DetailPresenter_AttributeEntries_Changed;
                    }
                    // Passes the read-only flag on so that the detail control can block attribute
                    // edits too. Its attributes are those of the copied item.
                    _detailPresenter.DisplayData(new SpecificationDefinitionDetailModel(item, item, _editedSchema), new AttributeEntriesModel(item.Attributes), _isReadOnly);
                }
            }
            catch (Exception ex)
            {
                ManageException(ErrorType.ErrorTechnical, ex);
            }
        }

        private void DetailPresenter_AttributeEntries_Changed(object sender, EventArgs e)
        {
            _isModified = true;
        }

        private void View_Actions_Needed(object sender, ActionsNeededEventArgs e)
        {
            // The Add entry is always offered, but it is disabled in read-only mode. Choosing it
            // calls AddItem.
            e.Actions.Add(new MenuEntry { DisplayName = ResourceUtil.GetResource(_resourceManager, "lblItemEditorControl_MenuEntry_AddItem"), Enabled = !_isReadOnly, EventHandler = AddItem });
        }

        /// <summary>
        /// Asks the name of a new item and adds it to the items.
        /// </summary>
        private void AddItem(MenuEntryEventArgs e)
        {
            try
            {
                CreateElementDialogResult result = _view.ShowCreateElementDialog(new CreateElementDialogArgs(), ResourceUtil.GetResource(_resourceManager, "ttlItemEditorControl_CreateNewItem"));
                // The item is added only when the dialog returns OK with a non-empty name. A null
                // result or Cancel does nothing.
                if (result != null && result.DialogResult == DialogResult.OK && !string.IsNullOrEmpty(result.Name))
                {
                    Item item = new Item { Name = result.Name };
                    _editedSchema.Items.Add(item);
                    // The node is tagged with the new Item so that selecting it leads
                    // View_Element_SelectionChanged to this item.
                    _view.AddRootNode(new BaseNode { Text = item.Name, Tag = item }, null);
                    _view.SelectNodeFromText(item.Name);
                    _isModified = true;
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
                if (_searchResultsPresenter == null)
                {
                    _searchResultsPresenter = _view.ShowSearchResultsControl();
                    _searchResultsPresenter.SearchResult_Clicked += SearchResults_SearchResult_Clicked;
                }
                // Wraps each node that matches the search text in a result entry. The list
                // replaces the previous results.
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
                // Selects the matching tree node.
                entry.BaseNode.Select();
            }
        }

        private void View_Search_Closed(object sender, EventArgs e)
        {
            _view.HideSearchResultsControl();
            _searchResultsPresenter = null;
        }

        private void View_OK_Clicked(object sender, EventArgs e)
        {
            Apply();
        }

        private void View_Cancel_Clicked(object sender, EventArgs e)
        {
            // Only the flag is cleared. The edited copy remains but is not applied, so closing
            // afterwards asks no question.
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
                    string title = ResourceUtil.GetResource(_resourceManager, "ttlItemEditorControl_CloseWithoutSaving");
                    string message = ResourceUtil.GetResource(_resourceManager, "lblItemEditorControl_CloseWithoutSaving");
                    // For example, Yes applies the changes and closing continues, and No closes
                    // without applying. Cancel sets e.Cancel to true and keeps the form open.
                    DialogResult result = _view.ShowQuestion(new QuestionMessage(title, message, MessageBoxButton.YesNoCancel));
                    if (result == DialogResult.Yes)
                    {
                        Apply();
                    }
                    e.Cancel = result == DialogResult.Cancel;
                }
            }
            catch (Exception ex)
            {
                ManageException(ErrorType.ErrorTechnical, ex);
            }
        }

        /// <summary>
        /// Puts the edited items in the schema.
        /// </summary>
        private void Apply()
        {
            // In read-only mode the flag is still cleared, but nothing is applied. Clearing the
            // flag first also makes a second OK with no new change do nothing.
            bool isModified = _isModified && !_isReadOnly;
            _isModified = false;
            if (isModified)
            {
                // Assigns the copy's list object itself, so after Apply the schema and the edited
                // copy share one list. Later additions go into it directly.
                _specificationSchema.Items = _editedSchema.Items;
                Applied?.Invoke(this, EventArgs.Empty);
            }
        }

        #endregion
    }
}
