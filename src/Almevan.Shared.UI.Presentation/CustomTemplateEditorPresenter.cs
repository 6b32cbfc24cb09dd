/*
 * Edits the custom templates of one template type on a working list copied from the common
 * settings, and writes that list back to the settings only when OK is clicked. RegisterView wires
 * the view's events, loads the copies and calls DisplayCustomTemplates. That call cascades through
 * DisplayCustomControl, DisplayCustomColumns and DisplayCustomColumnValues, and each level
 * remembers what it shows in a field. The DataChanged handlers copy the view's models back into
 * those remembered objects, then call StoreCustomControl to put the custom control into the
 * selected template under the selected tab's name. RegisterView has to run before any handler,
 * because every handler reads _view and _customTemplates.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Resources;
using System.Windows.Forms;
using Almevan.Shared.Util;

namespace Almevan.Shared.UI.Presentation
{
    /// <summary>
    /// Presenter of the custom template editor: lists the custom templates of a type, creates, renames, copies and
    /// deletes them, shows and edits the custom controls of the selected one (a tab for each kind of custom control),
    /// and saves them in the common settings on OK.
    /// </summary>
    public class CustomTemplateEditorPresenter : PresenterBase
    {
        #region Variables

        /// <summary>
        /// Never null after the constructor; gives the template type, the title, the current
        /// template id, the custom control types and the table ids.
        /// </summary>
        private readonly CustomTemplateModel _data;
        /// <summary>
        /// Set by RegisterView; SelectedCustomTemplate and every handler read it.
        /// </summary>
        private ICustomTemplateEditorView _view;
        private ResourceManager _resourceManager;
        /// <summary>
        /// Working copies of the templates of the edited type, in the same order as the view's
        /// list, so the view's selected index points into this list.
        /// </summary>
        private List<CustomTemplate> _customTemplates;
        /// <summary>
        /// Custom control of the selected template for the selected tab; it can be a new one not
        /// yet in the template, and it is null when no template is selected or the tab has no name.
        /// </summary>
        private CustomControl _customControl;
        /// <summary>
        /// Grid whose columns are shown and receive the columns grid's edits; null disables the
        /// column detail.
        /// </summary>
        private CustomControlGrid _customControlGrid;
        /// <summary>
        /// Column whose possible values or table are shown; it is only ever one of the template's
        /// own columns, never one every grid of the kind has.
        /// </summary>
        private CustomColumn _customColumn;

        #endregion

        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="CustomTemplateEditorPresenter"/> class.
        /// </summary>
        /// <param name="data">The type of templates edited and the template selected.</param>
        public CustomTemplateEditorPresenter(CustomTemplateModel data)
        {
            // A null model is replaced by an empty one, so later reads of _data's members do not
            // fail on _data itself.
            _data = data ?? new CustomTemplateModel();
        }

        #endregion

        #region Properties

        private CustomTemplate SelectedCustomTemplate
        {
            get
            {
                // Example: with 3 templates, index -1 (nothing selected) or index 3 gives null,
                // which disables Rename, Copy and Delete and leaves no custom control to edit.
                int index = _view.SelectedCustomTemplateIndex;
                return index >= 0 && index < _customTemplates.Count ? _customTemplates[index] : null;
            }
        }

        #endregion

        #region Events

        /// <summary>
        /// Occurs when the templates were saved; gives the template selected.
        /// </summary>
        public event EventHandler<CustomTemplateEditorEventArgs> CustomTemplate_DataChanged;

        #endregion

        #region Methods

        public void RegisterView(ICustomTemplateEditorView view, ResourceManager resourceManager)
        {
            try
            {
                // The base class registers the view first, so its ManageException is ready before
                // anything below can fail.
                base.RegisterView(view, resourceManager);
                _view = view;
                _resourceManager = resourceManager;

                // Each subscription here is paired with a removal in UnregisterView; both lists
                // must change together.
                _view.Ok_Clicked += View_Ok_Clicked;
                _view.Cancel_Clicked += View_Cancel_Clicked;
                _view.New_Clicked += View_New_Clicked;
                _view.Rename_Clicked += View_Rename_Clicked;
                _view.Copy_Clicked += View_Copy_Clicked;
                _view.Delete_Clicked += View_Delete_Clicked;
                _view.Templates_SelectedIndexChanged += View_Templates_SelectedIndexChanged;
                _view.TabCustomControls_SelectedIndexChanged += View_TabCustomControls_SelectedIndexChanged;
                _view.CustomControls_SelectedIndexChanged += View_CustomControls_SelectedIndexChanged;
                _view.CustomColumns_SelectedIndexChanged += View_CustomColumns_SelectedIndexChanged;
                _view.CustomControls_AddClicked += View_CustomControls_AddClicked;
                _view.CustomControls_DeleteAllClicked += View_CustomControls_DeleteAllClicked;
                _view.CustomColumns_DeleteAllClicked += View_CustomColumns_DeleteAllClicked;
                _view.CustomColumnsPossibleValues_DeleteAllClicked += View_CustomColumnsPossibleValues_DeleteAllClicked;
                _view.CustomColumnsTableValues_ValueChanged += View_CustomColumnsTableValues_ValueChanged;
                _view.CustomControls_DataChanged += View_CustomControls_DataChanged;
                // The grid-level and entry-level DataChanged of each grid go to the same handler,
                // so a changed row and an edit inside a row are copied back the same way.
                _view.CustomControls_Entry_DataChanged += View_CustomControls_DataChanged;
                _view.CustomColumns_DataChanged += View_CustomColumns_DataChanged;
                _view.CustomColumns_Entry_DataChanged += View_CustomColumns_DataChanged;
                _view.CustomColumnsPossibleValues_DataChanged += View_CustomColumnsPossibleValues_DataChanged;
                _view.CustomColumnsPossibleValues_Entry_DataChanged += View_CustomColumnsPossibleValues_DataChanged;

                _view.CustomTemplate = _data;
                // An empty title in the model falls back to the edit title from the resources.
                _view.Title = !string.IsNullOrEmpty(_data.Title) ? _data.Title : ResourceUtil.GetResource(_resourceManager, "ttlCustomTemplateEditorEditTemplate");
                _view.TemplatesVisible = true;

                // The templates are edited on copies: nothing changes in the settings before OK
                _customTemplates = ApplicationContext.Instance.CommonSettings.GetCustomTemplateByType(_data.CustomTemplateType)
                                                                              .Select(entry => new CustomTemplate(entry))
                                                                              .ToList();
                // Called after the copies are loaded and before the tabs and the template list are
                // filled.
                _view.InitializeDisplay();

                if (_data.AllCustomControlTypes != null)
                {
                    _view.ShowCustomControlTypes(_data.AllCustomControlTypes);

                    // Picks the tab whose name matches the model's current type; with no match the
                    // view keeps its own default tab.
                    PossibleCustomControlType currentType = _data.AllCustomControlTypes.FirstOrDefault(entry => entry.Name == _data.CurrentCustomType);
                    if (currentType != null)
                    {
                        _view.SelectedCustomControlType = currentType;
                    }
                }

                // An id that is null or not found selects the first template instead.
                DisplayCustomTemplates(_data.CurrentTemplateId);
            }
            catch (Exception ex)
            {
                // Any failure while registering is shown in a dialog rather than thrown to the
                // caller.
                ManageException(ErrorType.Dialog, ex);
            }
        }

        public void UnregisterView()
        {
            // Guards a call made before RegisterView, or made twice after it.
            if (_view != null)
            {
                _view.Ok_Clicked -= View_Ok_Clicked;
                _view.Cancel_Clicked -= View_Cancel_Clicked;
                _view.New_Clicked -= View_New_Clicked;
                _view.Rename_Clicked -= View_Rename_Clicked;
                _view.Copy_Clicked -= View_Copy_Clicked;
                _view.Delete_Clicked -= View_Delete_Clicked;
                _view.Templates_SelectedIndexChanged -= View_Templates_SelectedIndexChanged;
                _view.TabCustomControls_SelectedIndexChanged -= View_TabCustomControls_SelectedIndexChanged;
                _view.CustomControls_SelectedIndexChanged -= View_CustomControls_SelectedIndexChanged;
                _view.CustomColumns_SelectedIndexChanged -= View_CustomColumns_SelectedIndexChanged;
                _view.CustomControls_AddClicked -= View_CustomControls_AddClicked;
                _view.CustomControls_DeleteAllClicked -= View_CustomControls_DeleteAllClicked;
                _view.CustomColumns_DeleteAllClicked -= View_CustomColumns_DeleteAllClicked;
                _view.CustomColumnsPossibleValues_DeleteAllClicked -= View_CustomColumnsPossibleValues_DeleteAllClicked;
                _view.CustomColumnsTableValues_ValueChanged -= View_CustomColumnsTableValues_ValueChanged;
                _view.CustomControls_DataChanged -= View_CustomControls_DataChanged;
                _view.CustomControls_Entry_DataChanged -= View_CustomControls_DataChanged;
                _view.CustomColumns_DataChanged -= View_CustomColumns_DataChanged;
                _view.CustomColumns_Entry_DataChanged -= View_CustomColumns_DataChanged;
                _view.CustomColumnsPossibleValues_DataChanged -= View_CustomColumnsPossibleValues_DataChanged;
                _view.CustomColumnsPossibleValues_Entry_DataChanged -= View_CustomColumnsPossibleValues_DataChanged;
            }
        }

        private void DisplayCustomTemplates(string selectedId)
        {
            // The view gets its own list, so adding to or removing from _customTemplates does not
            // reach the view until this runs again; both lists keep the same order, so indexes
            // still match.
            _view.CustomTemplates = new List<CustomTemplate>(_customTemplates);

            // Example: after a delete, null is passed, so the first remaining template is
            // selected; an empty list gives index -1.
            CustomTemplate selected = _customTemplates.FirstOrDefault(entry => entry.Id == selectedId) ?? _customTemplates.FirstOrDefault();
            _view.SelectedCustomTemplateIndex = selected != null ? _customTemplates.IndexOf(selected) : -1;

            // Both calls read the selection just set, so they must come after it.
            UpdateButtons();
            DisplayCustomControl();
        }

        private void UpdateButtons()
        {
            bool selected = SelectedCustomTemplate != null;
            _view.RenameEnabled = selected;
            _view.CopyEnabled = selected;
            _view.DeleteEnabled = selected;
        }

        /// <summary>
        /// Shows the custom control of the selected template for the kind of the selected tab: a list shows its controls
        /// (a grid control selected shows its columns), a grid shows the columns every grid of that kind has, then its own.
        /// </summary>
        private void DisplayCustomControl()
        {
            CustomTemplate template = SelectedCustomTemplate;
            PossibleCustomControlType type = _view.SelectedCustomControlType;
            CustomControl customControl = null;
            // A template that has no entry under the tab's name gets a fresh empty control of the
            // tab's type; with no template or no tab name the control stays null.
            if (template != null && !string.IsNullOrEmpty(type.Name) && !template.CustomControls.TryGetValue(type.Name, out customControl))
            {
                // Added to the template once something is stored in it
                customControl = new CustomControl(string.Empty, type.Type);
            }
            _customControl = customControl;

            // For a list tab, the controls grid is filled, and the columns shown follow the
            // control row already selected, but only when that row is a grid control; list
            // controls have no columns every grid has.
            if (customControl != null && type.Type == CustomControlType.List)
            {
                _view.CustomControlsEnabled = true;
                _view.CustomControls = new CustomControlTemplateModel(customControl.Controls);
                DisplayCustomColumns(_view.SelectedCustomControl != null ? _view.SelectedCustomControl.GetObjectFromModel() as CustomControlGrid : null, new List<CustomColumn>());
            }
            else
            {
                CustomControlGrid customControlGrid = null;
                if (customControl != null)
                {
                    // A grid tab keeps the template's columns in one unnamed grid inside the
                    // control; the lookup by empty name finds the grid added here on an earlier
                    // visit.
                    customControlGrid = customControl.Controls.OfType<CustomControlGrid>().FirstOrDefault(entry => entry.Name == string.Empty);
                    if (customControlGrid == null)
                    {
                        customControlGrid = new CustomControlGrid(string.Empty, new List<CustomColumn>());
                        // Added at once, so the column edits made next have a grid to go into.
                        customControl.Controls.Add(customControlGrid);
                    }
                }
                // The existing control, if any, gives the columns every grid of this kind has;
                // these are shown first.
                DisplayCustomColumns(customControlGrid, type.ExistingControl != null ? type.ExistingControl.GetCustomColumn(string.Empty) : new List<CustomColumn>());
                // A grid tab has no child controls, so the controls grid is emptied and disabled.
                _view.CustomControls = null;
                _view.CustomControlsEnabled = false;
            }
        }

        /// <summary>
        /// Shows the columns of a grid control, after the columns every grid of its kind has (read only).
        /// </summary>
        private void DisplayCustomColumns(CustomControlGrid customControlGrid, List<CustomColumn> existingColumns)
        {
            // Kept before the model is built, because DisplayCustomColumnValues and the columns
            // handlers read it.
            _customControlGrid = customControlGrid;
            CustomColumnTemplateModel customColumns = null;
            if (customControlGrid != null)
            {
                _view.CustomControlDetailTitle = ResourceUtil.GetResource(_resourceManager, "ttlCustomTemplateEditor_CustomControlDetail_Grid");
                // Example: 2 existing columns and 3 of the grid's own give 5 rows, and the count 2
                // lets the model mark the first two as existing.
                customColumns = new CustomColumnTemplateModel(existingColumns.Concat(customControlGrid.CustomColumns), existingColumns.Count);
                // Each display builds a new model, so the new-row handler is attached to that
                // model's entries.
                customColumns.Entries.AddingNew += CustomColumns_AddingNew;
            }
            _view.CustomControlDetailEnabled = customControlGrid != null;
            _view.CustomColumns = customColumns;
            // The values area follows whichever column the view now has selected; with no grid it
            // is cleared and disabled.
            DisplayCustomColumnValues(_view.SelectedCustomColumn);
        }

        /// <summary>
        /// Shows the possible values of a combo box column, or the table giving the values of a table entries column.
        /// </summary>
        private void DisplayCustomColumnValues(CustomColumnTemplateEntryModel entry)
        {
            // Only the template's own columns of a shown grid get values; an existing column, no
            // row or no grid gives null, which disables the sub detail.
            CustomColumn customColumn = _customControlGrid != null && entry != null && !entry.IsExistingColumn ? entry.GetObjectFromModel() : null;
            _customColumn = customColumn;
            bool comboBox = customColumn != null && customColumn.Type == CustomColumnType.ComboBox;
            bool tableEntries = customColumn != null && customColumn.Type == CustomColumnType.TableEntries;

            if (comboBox)
            {
                _view.SubCustomControlDetailTitle = ResourceUtil.GetResource(_resourceManager, "ttlCustomTemplateEditor_SubCustomControlDetail_Grid_ComboBox");
                // The new-row handler gives each added row a default key and value.
                CustomColumnTemplatePossibleValueModel possibleValues = new CustomColumnTemplatePossibleValueModel(customColumn.PossibleValues);
                possibleValues.PossibleValues.AddingNew += PossibleValues_AddingNew;
                _view.CustomColumnPossibleValues = possibleValues;
            }
            else if (tableEntries)
            {
                _view.SubCustomControlDetailTitle = ResourceUtil.GetResource(_resourceManager, "ttlCustomTemplateEditor_SubCustomControlDetail_Grid_TableEntries");
                // With no table ids in the model the list is empty; a column without a table
                // selects the empty string.
                _view.CustomColumnTableValues = _data.TableIds ?? new List<KeyValuePair<string, string>>();
                _view.SelectedCustomColumnTableValues = customColumn.TableId ?? string.Empty;
            }
            // Set after both branches, so a column of any other type, or no column, disables both
            // value editors.
            _view.CustomColumnPossibleValuesEnabled = comboBox;
            _view.CustomColumnTableValuesEnabled = tableEntries;
            _view.SubCustomControlDetailEnabled = comboBox || tableEntries;
        }

        /// <summary>
        /// Keeps the custom control shown in the selected template.
        /// </summary>
        private void StoreCustomControl()
        {
            CustomTemplate template = SelectedCustomTemplate;
            if (template != null && _customControl != null)
            {
                // The first store adds a fresh control to the template under the tab's name; later
                // stores replace the same entry.
                template.CustomControls[_view.SelectedCustomControlType.Name] = _customControl;
                template.LastUpdatedDate = DateTime.Now;
            }
        }

        /// <summary>
        /// Asks whether all the entries of a grid are deleted (when there is more than one).
        /// </summary>
        private bool ConfirmDeleteAll(int count, string resource)
        {
            // Example: a count of 0 returns false without asking, 1 returns true without asking,
            // and 3 shows the question built from "ttl" and "lbl" plus the resource name.
            return count > 0 && (count == 1 || _view.ShowQuestion(new QuestionMessage(ResourceUtil.GetResource(_resourceManager, "ttl" + resource),
                                                                                          ResourceUtil.GetResource(_resourceManager, "lbl" + resource),
                                                                                          MessageBoxButton.YesNo)) == DialogResult.Yes);
        }

        /// <summary>
        /// Asks for a name, then does the action with it.
        /// </summary>
        private void AskName(string titleResource, string name, Action<string> action)
        {
            NameCustomTemplatePresenter presenter = _view.ShowNameCustomTemplate();
            // The action runs only for a non-empty name, so closing the dialog without a name
            // changes nothing; failures are handled here because the action runs on the dialog's
            // event, not inside the caller's try.
            presenter.NameCustomTemplate_Selected += (sender, e) =>
            {
                try
                {
                    if (e != null && !string.IsNullOrEmpty(e.Name))
                    {
                        action(e.Name);
                    }
                }
                catch (Exception ex)
                {
                    ManageException(ErrorType.Dialog, ex);
                }
            };
            // The handler is attached before DisplayData shows the title and the proposed name.
            presenter.DisplayData(ResourceUtil.GetResource(_resourceManager, titleResource), name);
        }

        #endregion

        #region Handlers

        private void View_Templates_SelectedIndexChanged(object sender, EventArgs e)
        {
            try
            {
                // Edits on the previous template were already stored by the DataChanged handlers,
                // so only the display follows the new selection.
                UpdateButtons();
                DisplayCustomControl();
            }
            catch (Exception ex)
            {
                ManageException(ErrorType.Dialog, ex);
            }
        }

        private void View_TabCustomControls_SelectedIndexChanged(object sender, EventArgs e)
        {
            try
            {
                // The same template is redrawn for the kind of the new tab.
                DisplayCustomControl();
            }
            catch (Exception ex)
            {
                ManageException(ErrorType.Dialog, ex);
            }
        }

        private void View_CustomControls_SelectedIndexChanged(object sender, RowSelectionChangedEventArgs e)
        {
            try
            {
                // Only a grid control row has columns; any other row type, or no row, shows no
                // columns.
                CustomControlTemplateEntryModel entry = e != null ? e.SelectedItem as CustomControlTemplateEntryModel : null;
                DisplayCustomColumns(entry != null ? entry.GetObjectFromModel() as CustomControlGrid : null, new List<CustomColumn>());
            }
            catch (Exception ex)
            {
                ManageException(ErrorType.Dialog, ex);
            }
        }

        private void View_CustomColumns_SelectedIndexChanged(object sender, RowSelectionChangedEventArgs e)
        {
            try
            {
                DisplayCustomColumnValues(e != null ? e.SelectedItem as CustomColumnTemplateEntryModel : null);
            }
            catch (Exception ex)
            {
                ManageException(ErrorType.Dialog, ex);
            }
        }

        /// <summary>
        /// Adds a grid control at the end of the list, in a group of its name (the profile shows a control in its group).
        /// </summary>
        private void View_CustomControls_AddClicked(object sender, EventArgs e)
        {
            try
            {
                // CustomControls is null on a grid tab, so Add does nothing there.
                if (_view.CustomControls != null)
                {
                    // Example: with 2 rows the new grid gets Sequence 2 and the name formatted
                    // with 3, and its group has the same name.
                    int count = _view.CustomControls.Entries.Count;
                    string name = string.Format(ResourceUtil.GetResource(_resourceManager, "namCustomTemplateEditorNewCustomControlName"), count + 1);
                    CustomControlGrid customControlGrid = new CustomControlGrid
                    {
                        Sequence = count,
                        Group = name,
                        Name = name,
                        Visible = true,
                        Printed = true
                    };
                    // Only the view's model changes here; the controls DataChanged handler copies
                    // it into the custom control.
                    _view.CustomControls.Entries.Add(new CustomControlTemplateEntryModel(customControlGrid));
                }
            }
            catch (Exception ex)
            {
                ManageException(ErrorType.Dialog, ex);
            }
        }

        /// <summary>
        /// Gives the column the columns grid adds: a text column named after its place among the template's columns.
        /// </summary>
        private void CustomColumns_AddingNew(object sender, AddingNewEventArgs e)
        {
            // The handler is attached only to column models' entries, so the sender is that list.
            BindingList<CustomColumnTemplateEntryModel> entries = (BindingList<CustomColumnTemplateEntryModel>)sender;
            // Example: with existing columns plus own columns named with 1 and 3, number starts at
            // 3; that name is taken, so the loop moves on to 4.
            int number = entries.Count(entry => !entry.IsExistingColumn) + 1;
            string name = string.Format(ResourceUtil.GetResource(_resourceManager, "namCustomTemplateEditorNewCustomColumnName"), number);
            while (entries.Any(entry => entry.Name == name))
            {
                name = string.Format(ResourceUtil.GetResource(_resourceManager, "namCustomTemplateEditorNewCustomColumnName"), ++number);
            }
            // Its sequence is the row count, existing rows included, so it sorts after every row;
            // the false marks it as one of the template's own columns.
            e.NewObject = new CustomColumnTemplateEntryModel(new CustomColumn(entries.Count, name, name, CustomColumnType.Text, true, true), false);
        }

        /// <summary>
        /// Gives the possible value the possible values grid adds.
        /// </summary>
        private void PossibleValues_AddingNew(object sender, AddingNewEventArgs e)
        {
            // Every added row gets the same default pair from the resources, so adding twice gives
            // two equal rows until one is edited.
            e.NewObject = new CustomColumnTemplatePossibleValueEntryModel(new KeyValuePair<string, string>(ResourceUtil.GetResource(_resourceManager, "namCustomTemplateEditorNewCustomColumnPossibleValueKey"),
                                                                                                          ResourceUtil.GetResource(_resourceManager, "namCustomTemplateEditorNewCustomColumnPossibleValueValue")));
        }

        private void View_CustomControls_DeleteAllClicked(object sender, EventArgs e)
        {
            try
            {
                if (_view.CustomControls != null && ConfirmDeleteAll(_view.CustomControls.Entries.Count, "CustomTemplateEditorDeleteAllCustomControls"))
                {
                    // Only the view's model is cleared; the controls DataChanged handler carries
                    // the change into the template.
                    _view.CustomControls.Entries.Clear();
                }
            }
            catch (Exception ex)
            {
                ManageException(ErrorType.Dialog, ex);
            }
        }

        /// <summary>
        /// Deletes the template's columns (the columns every grid of the kind has stay).
        /// </summary>
        private void View_CustomColumns_DeleteAllClicked(object sender, EventArgs e)
        {
            try
            {
                // Only the template's own columns are taken, so the count asked about leaves out
                // the columns every grid of the kind has.
                List<CustomColumnTemplateEntryModel> entries = _view.CustomColumns != null ? _view.CustomColumns.Entries.Where(entry => !entry.IsExistingColumn).ToList() : new List<CustomColumnTemplateEntryModel>();
                if (ConfirmDeleteAll(entries.Count, "CustomTemplateEditorDeleteAllCustomColumns"))
                {
                    foreach (CustomColumnTemplateEntryModel entry in entries)
                    {
                        // Removed one at a time, so the existing rows stay in place.
                        _view.CustomColumns.Entries.Remove(entry);
                    }
                }
            }
            catch (Exception ex)
            {
                ManageException(ErrorType.Dialog, ex);
            }
        }

        private void View_CustomColumnsPossibleValues_DeleteAllClicked(object sender, EventArgs e)
        {
            try
            {
                if (_view.CustomColumnPossibleValues != null && ConfirmDeleteAll(_view.CustomColumnPossibleValues.PossibleValues.Count, "CustomTemplateEditorDeleteAllCustomColumnPossibleValues"))
                {
                    // Only the model is cleared; the possible values DataChanged handler writes
                    // the empty list to the column.
                    _view.CustomColumnPossibleValues.PossibleValues.Clear();
                }
            }
            catch (Exception ex)
            {
                ManageException(ErrorType.Dialog, ex);
            }
        }

        /// <summary>
        /// Keeps the table chosen for a table entries column.
        /// </summary>
        private void View_CustomColumnsTableValues_ValueChanged(object sender, EventArgs e)
        {
            try
            {
                // A table value change while another type of column, or none, is shown is ignored.
                if (_customColumn != null && _customColumn.Type == CustomColumnType.TableEntries)
                {
                    _customColumn.TableId = _view.SelectedCustomColumnTableValues;
                    StoreCustomControl();
                }
            }
            catch (Exception ex)
            {
                ManageException(ErrorType.Dialog, ex);
            }
        }

        /// <summary>
        /// Keeps the controls of a list in their sequence (a new type puts a new control in its place); the columns shown
        /// follow the control selected.
        /// </summary>
        private void View_CustomControls_DataChanged(object sender, EventArgs e)
        {
            try
            {
                if (_customControl != null && _view.CustomControls != null)
                {
                    // The whole list is rebuilt from the model, so additions, deletions and
                    // reordering all reach the custom control.
                    _customControl.Controls = _view.CustomControls.GetObjectFromModel();
                    StoreCustomControl();

                    CustomControlGrid selected = _view.SelectedCustomControl != null ? _view.SelectedCustomControl.GetObjectFromModel() as CustomControlGrid : null;
                    // Compared by reference; the columns are redrawn only when the selected
                    // control is not the grid already shown.
                    if (selected != _customControlGrid)
                    {
                        DisplayCustomColumns(selected, new List<CustomColumn>());
                    }
                }
            }
            catch (Exception ex)
            {
                ManageException(ErrorType.Dialog, ex);
            }
        }

        /// <summary>
        /// Keeps the template's columns of the grid in their sequence; the values shown follow the column selected and its type.
        /// </summary>
        private void View_CustomColumns_DataChanged(object sender, EventArgs e)
        {
            try
            {
                if (_customControlGrid != null && _view.CustomColumns != null)
                {
                    // Existing columns are filtered out, so they are never stored in the template,
                    // and the rest are kept in the order of their Sequence.
                    _customControlGrid.CustomColumns = _view.CustomColumns.Entries.Where(entry => !entry.IsExistingColumn).OrderBy(entry => entry.Sequence).Select(entry => entry.GetObjectFromModel()).ToList();
                    StoreCustomControl();

                    CustomColumnTemplateEntryModel selected = _view.SelectedCustomColumn;
                    DataChangedEventArgs changed = e as DataChangedEventArgs;
                    // The values are redrawn when another column is selected, or when a Type
                    // changed, for example from Text to ComboBox, which must enable the possible
                    // values.
                    if ((selected != null ? selected.GetObjectFromModel() : null) != _customColumn || (changed != null && changed.PropertyName == "Type"))
                    {
                        DisplayCustomColumnValues(selected);
                    }
                }
            }
            catch (Exception ex)
            {
                ManageException(ErrorType.Dialog, ex);
            }
        }

        private void View_CustomColumnsPossibleValues_DataChanged(object sender, EventArgs e)
        {
            try
            {
                if (_customColumn != null && _view.CustomColumnPossibleValues != null)
                {
                    // The column gets the whole edited list, then the control holding it is stored
                    // in the template.
                    _customColumn.PossibleValues = _view.CustomColumnPossibleValues.GetObjectFromModel();
                    StoreCustomControl();
                }
            }
            catch (Exception ex)
            {
                ManageException(ErrorType.Dialog, ex);
            }
        }

        private void View_New_Clicked(object sender, EventArgs e)
        {
            // The proposed name comes from the resources; the template gets a new GUID id and the
            // edited type, and only the working list changes until OK.
            AskName("ttlCustomTemplateEditorNewCustomTemplateName", ResourceUtil.GetResource(_resourceManager, "namCustomTemplateEditorNewCustomTemplateName"), name =>
            {
                CustomTemplate customTemplate = new CustomTemplate
                {
                    Id = Guid.NewGuid().ToString(),
                    Name = name,
                    Type = _data.CustomTemplateType,
                    LastUpdatedDate = DateTime.Now
                };
                _customTemplates.Add(customTemplate);
                // Redrawing by the new id selects the new template.
                DisplayCustomTemplates(customTemplate.Id);
            });
        }

        private void View_Rename_Clicked(object sender, EventArgs e)
        {
            CustomTemplate selected = SelectedCustomTemplate;
            if (selected != null)
            {
                AskName("ttlCustomTemplateEditorRenameCustomTemplateName", selected.Name, name =>
                {
                    // Renamed in place, so its id stays and the redraw keeps it selected.
                    selected.Name = name;
                    selected.LastUpdatedDate = DateTime.Now;
                    DisplayCustomTemplates(selected.Id);
                });
            }
        }

        private void View_Copy_Clicked(object sender, EventArgs e)
        {
            CustomTemplate selected = SelectedCustomTemplate;
            if (selected != null)
            {
                // The proposed name is the resource format filled with the source's name.
                string copyName = string.Format(ResourceUtil.GetResource(_resourceManager, "namCustomTemplateEditorCopyCustomTemplateName"), selected.Name);
                AskName("ttlCustomTemplateEditorCopyCustomTemplateName", copyName, name =>
                {
                    // The copy gets its own new id, so it and its source are separate entries in
                    // the list and in the settings.
                    CustomTemplate copy = new CustomTemplate(selected, name)
                    {
                        Id = Guid.NewGuid().ToString(),
                        LastUpdatedDate = DateTime.Now
                    };
                    _customTemplates.Add(copy);
                    DisplayCustomTemplates(copy.Id);
                });
            }
        }

        private void View_Delete_Clicked(object sender, EventArgs e)
        {
            try
            {
                CustomTemplate selected = SelectedCustomTemplate;
                if (selected != null)
                {
                    QuestionMessage question = new QuestionMessage(ResourceUtil.GetResource(_resourceManager, "ttlCustomTemplateEditorDeleteConfirmation"),
                                                                   ResourceUtil.GetResource(_resourceManager, "lblCustomTemplateEditorDeleteConfirmation"),
                                                                   MessageBoxButton.YesNo);
                    if (_view.ShowQuestion(question) == DialogResult.Yes)
                    {
                        // Removed from the working list only; the settings keep it until OK, and
                        // null selects the first remaining template.
                        _customTemplates.Remove(selected);
                        DisplayCustomTemplates(null);
                    }
                }
            }
            catch (Exception ex)
            {
                ManageException(ErrorType.Dialog, ex);
            }
        }

        /// <summary>
        /// Saves the templates of the type in the common settings and tells which one is selected.
        /// </summary>
        private void View_Ok_Clicked(object sender, EventArgs e)
        {
            try
            {
                CommonSettings commonSettings = ApplicationContext.Instance.CommonSettings;
                // Every template of this type in the settings is replaced by the working list;
                // templates of other types are left as they are, and deleted ones disappear.
                commonSettings.CustomTemplates.RemoveAll(entry => entry.Type == _data.CustomTemplateType);
                commonSettings.CustomTemplates.AddRange(_customTemplates);
                ApplicationContext.Instance.SaveCommonSettings();

                // Raised after saving and before closing; the selected template is null when the
                // list is empty.
                if (CustomTemplate_DataChanged != null)
                {
                    CustomTemplate_DataChanged(this, new CustomTemplateEditorEventArgs { SelectedCustomTemplate = SelectedCustomTemplate });
                }

                _view.CloseCustomTemplateEditor();
            }
            catch (Exception ex)
            {
                ManageException(ErrorType.Dialog, ex);
            }
        }

        private void View_Cancel_Clicked(object sender, EventArgs e)
        {
            // Closing without saving drops the working copies, since only OK writes them to the
            // settings.
            _view.CloseCustomTemplateEditor();
        }

        #endregion
    }
}
