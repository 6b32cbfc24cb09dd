/*
 * Drives a filter-editing dialog for gap-analysis difference grids. It subscribes to the view's
 * events, keeps the editable filter list in the view's model, and reports the result through the
 * Closed event. DisplayData must follow RegisterView, since every handler and most helpers read
 * _view and its model. Users add, clear or load template filters and switch advanced mode, and the
 * view asks this class for column names and for the value lists offered as criteria. OK, Cancel or
 * closing the window all end in CloseGapAnalysisDifferenceFilter, which hands back the converted
 * filters when _saveOnQuit is set and null otherwise.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Resources;
using System.Windows.Forms;
using Almevan.Shared;
using Almevan.Shared.HL7.Specification;
using Almevan.Shared.UI;
using Almevan.Shared.UI.Presentation;
using Almevan.Shared.Util;

namespace Almevan.Conformance.Shared.Presentation
{
    public class GapAnalysisDifferenceFilterControlPresenter : PresenterBase
    {
        /// <summary>
        /// Built lazily by DefaultTemplates and then kept for the life of the process and shared by
        /// every instance. The outer key is the grid type, the inner key is a template Id, and the
        /// value is the template with its entries.
        /// </summary>
        static private Dictionary<GapAnalysisDifferenceGridType, Dictionary<string,GapAnalysisDifferenceFilters>> _defaultTemplates;

        #region Variables and properties

        private IGapAnalysisDifferenceFilterControlView _view;
        private ResourceManager _resourceManager;
        /// <summary>
        /// Decides whether CloseGapAnalysisDifferenceFilter returns the edited filters or null. OK
        /// sets it to true and Cancel to false; otherwise the unsaved-changes question sets it.
        /// When the model is not dirty, closing the window leaves it at its starting value of
        /// false.
        /// </summary>
        private bool _saveOnQuit;

        /// <summary>
        /// The first read fills only the Segment and Field sets, and TriggerEvent and Table get no
        /// entry. Any lookup must therefore check ContainsKey first, as the callers below do.
        /// </summary>
        static private Dictionary<GapAnalysisDifferenceGridType, Dictionary<string, GapAnalysisDifferenceFilters>> DefaultTemplates
        {
            get
            {
                if (_defaultTemplates == null)
                {
                    _defaultTemplates = new Dictionary<GapAnalysisDifferenceGridType, Dictionary<string, GapAnalysisDifferenceFilters>>();
                    _defaultTemplates[GapAnalysisDifferenceGridType.Segment] = CreateDefaultTemplatesForSegment();
                    _defaultTemplates[GapAnalysisDifferenceGridType.Field] = CreateDefaultTemplatesForField();
                }

                return _defaultTemplates;
            }
        }
        #endregion Variables and properties

        #region Events

        /// <summary>
        /// Raised once per dialog session with the grid type and either the filter list to keep or
        /// null when nothing is to be saved.
        /// </summary>
        public event EventHandler<GapAnalysisDifferenceFilterClosedEventArgs> Closed;

        #endregion Events

        #region Public method

        /// <summary>
        /// Base registration runs first. Fields are stored and handlers attached only if it reports
        /// the view as registered, so a refused view leaves _view unset.
        /// </summary>
        public void RegisterView(IGapAnalysisDifferenceFilterControlView view, ResourceManager resourceManager)
        {
            try
            {
                base.RegisterView(view, resourceManager);

                if (IsViewRegistered)
                {
                    _view = view;
                    _resourceManager = resourceManager;

                    // Nine handlers are attached here, and UnregisterView detaches the same nine,
                    // so a new view event must be added in both places.
                    _view.ParentForm_Closing += View_ParentForm_Closing;
                    _view.ParentForm_Closed += View_ParentForm_Closed;
                    _view.AddFilter_Clicked += View_AddFilter_Clicked;
                    _view.DeleteAllFilters_Clicked += View_DeleteAllFilters_Clicked;
                    _view.DefaultTemplate_Selected += View_DefaultTemplate_Selected;
                    _view.OK_Clicked += View_OK_Clicked;
                    _view.Cancel_Clicked += View_Cancel_Clicked;
                    _view.AdvancedMode_Clicked += View_AdvancedMode_Clicked;
                    _view.CriteriaDataDomain_Needed += View_CriteriaDataDomain_Needed;
                }
            }
            catch (Exception ex)
            {
                ManageException(ErrorType.Display, ex);
            }
        }

        /// <summary>
        /// Detaches everything RegisterView attached. Any exception here is swallowed rather than
        /// passed to ManageException.
        /// </summary>
        public void UnregisterView()
        {
            try
            {
                if (_view != null)
                {
                    _view.ParentForm_Closing -= View_ParentForm_Closing;
                    _view.ParentForm_Closed -= View_ParentForm_Closed;
                    _view.AddFilter_Clicked -= View_AddFilter_Clicked;
                    _view.DeleteAllFilters_Clicked -= View_DeleteAllFilters_Clicked;
                    _view.DefaultTemplate_Selected -= View_DefaultTemplate_Selected;
                    _view.OK_Clicked -= View_OK_Clicked;
                    _view.Cancel_Clicked -= View_Cancel_Clicked;
                    _view.AdvancedMode_Clicked -= View_AdvancedMode_Clicked;
                    _view.CriteriaDataDomain_Needed -= View_CriteriaDataDomain_Needed;
                }
            }
            catch
            { }
        }

        /// <summary>
        /// Builds a fresh model from both documents, both specifications, the grid type and the
        /// current filters, replacing any earlier model on the view. The template list and advanced
        /// mode are then derived from that model, so the assignment order matters.
        /// </summary>
        public void DisplayData(LibraryDocument leftLibraryDocument, SpecificationDefinition leftSpecification,
                                LibraryDocument rightLibraryDocument, SpecificationDefinition rightSpecification,
                                GapAnalysisDifferenceGridType gridType, IEnumerable<GapAnalysisDifferenceFilterEntry> filters)
        {
            try
            {
                _view.GapAnalysisDifferenceFilterModel = new GapAnalysisDifferenceFilterModel(leftLibraryDocument, leftSpecification, rightLibraryDocument, rightSpecification, gridType, filters);
                _view.DefaultTemplates = GetDefaultTemplatesFor(gridType);
                // Advanced mode opens if the user last chose it (stored in Context) or if any
                // incoming filter already uses advanced settings; otherwise the view starts in
                // basic mode.
                _view.AdvancedMode = Context.Instance.GapAnalysisDifferenceFilterAdvancedMode || _view.GapAnalysisDifferenceFilterModel.FiltersContainsAdvancedSettings;
            }
            catch (Exception ex)
            {
                ManageException(ErrorType.Display, ex);
            }
        }

        /// <summary>
        /// Pairs a display label with each side for the side picker, always Left first, then Right.
        /// Labels are the library document names when a model and that document exist, otherwise
        /// the enum names. For example, with no right document the list is (left name, Left),
        /// ("Right", Right).
        /// </summary>
        public List<KeyValuePair<string, GapAnalysisSide>> GetGapAnalysisSideKeyValuePairs()
        {
            List<KeyValuePair<string, GapAnalysisSide>> result = new List<KeyValuePair<string, GapAnalysisSide>>();

            string leftDocumentName = GapAnalysisSide.Left.ToString();
            string rightDocumentName = GapAnalysisSide.Right.ToString();

            if (_view != null && _view.GapAnalysisDifferenceFilterModel != null)
            {
                if (_view.GapAnalysisDifferenceFilterModel.LeftLibraryDocument != null)
                {
                    leftDocumentName = _view.GapAnalysisDifferenceFilterModel.LeftLibraryDocument.Name;
                }
                if (_view.GapAnalysisDifferenceFilterModel.RightLibraryDocument != null)
                {
                    rightDocumentName = _view.GapAnalysisDifferenceFilterModel.RightLibraryDocument.Name;
                }
            }

            result.Add(new KeyValuePair<string, GapAnalysisSide>(leftDocumentName, GapAnalysisSide.Left));
            result.Add(new KeyValuePair<string, GapAnalysisSide>(rightDocumentName, GapAnalysisSide.Right));

            return result;
        }

        /// <summary>
        /// Each pair maps a column header label (Key) to the property name a filter entry stores
        /// (Value). Any grid type outside the four cases returns null. The segment, field and table
        /// lists read the current model's custom columns, so a model must be displayed first.
        /// </summary>
        public List<KeyValuePair<string, string>> GetPropertyNames(GapAnalysisDifferenceGridType gridType)
        {
            List<KeyValuePair<string, string>> result = null;

            switch (gridType)
            {
                case GapAnalysisDifferenceGridType.TriggerEvent:
                    {
                        result = GetPropertyNamesForTriggerEvent();
                        break;
                    }
                case GapAnalysisDifferenceGridType.Segment:
                    {
                        result = GetPropertyNamesForSegment();
                        break;
                    }
                case GapAnalysisDifferenceGridType.Field:
                    {
                        result = GetPropertyNamesForField();
                        break;
                    }
                case GapAnalysisDifferenceGridType.Table:
                    {
                        result = GetPropertyNamesForTable();
                        break;
                    }
            }

            return result;
        }

        #endregion Public method

        #region Event handler

        /// <summary>
        /// Runs only when the window closes by means other than OK or Cancel, since those remove
        /// this handler before closing. With no unsaved edits nothing is asked and _saveOnQuit
        /// keeps its value.
        /// </summary>
        private void View_ParentForm_Closing(object sender, CancelEventArgs e)
        {
            try
            {
                //Display a warning message if there are unsaved modifications
                if (_view.GapAnalysisDifferenceFilterModel.IsDirty)
                {
                    string title = ResourceUtil.GetResource(_resourceManager, "ttlGapAnalysisDifferenceFilterCloseWithoutSaving");
                    string message = ResourceUtil.GetResource(_resourceManager, "lblGapAnalysisDifferenceFilterCloseWithoutSaving");
                    QuestionMessage questionMessage = new QuestionMessage(title, message, MessageBoxButton.YesNoCancel);

                    DialogResult result = _view.ShowQuestion(questionMessage);
                    // Yes saves on close, No discards, and Cancel keeps the window open. On
                    // Cancel, _saveOnQuit becomes false, but the close is stopped, so the value is
                    // not used yet.
                    _saveOnQuit = result == DialogResult.Yes;
                    e.Cancel = result == DialogResult.Cancel;
                }
            }
            catch (Exception ex)
            {
                ManageException(ErrorType.Display, ex);
            }
        }

        /// <summary>
        /// Turns a window close that got past the Closing question into the Closed event, using the
        /// _saveOnQuit chosen there.
        /// </summary>
        private void View_ParentForm_Closed(object sender, EventArgs e)
        {
            try
            {
                CloseGapAnalysisDifferenceFilter();
            }
            catch (Exception ex)
            {
                ManageException(ErrorType.Display, ex);
            }
        }

        private void View_AddFilter_Clicked(object sender, EventArgs e)
        {
            try
            {
                // The first filter has no joining operator, and each later one is joined with And;
                // for example, adding to a list of two gives And.
                OperatorType operatorType = _view.GapAnalysisDifferenceFilterModel.Filters.Count == 0 ? OperatorType.None : OperatorType.And;
                // Defaults to the first column of the grid: "EventId" for segments, "Position" for
                // fields, "TableId" for tables and "MsgStructID" for trigger events.
                string propertyName = GetPropertyNames(_view.GapAnalysisDifferenceFilterModel.GridType).First().Value;

                // A new filter starts enabled on the left side as "is like", wrapped in its own
                // pair of parentheses, with the criteria left for the user to fill in.
                GapAnalysisDifferenceFilterEntryModel filter = new GapAnalysisDifferenceFilterEntryModel()
                {
                    Enabled = true,
                    GridType = _view.GapAnalysisDifferenceFilterModel.GridType,
                    OperatorType = operatorType,
                    GapAnalysisSide = GapAnalysisSide.Left,
                    PropertyName = propertyName,
                    IsType = FilterIsType.Is,
                    OperationType = GapAnalysisFilterOperationTypeWrapper.LIKE,
                    OpeningParentheses = "(",
                    ClosingParentheses = ")"
                };
                _view.GapAnalysisDifferenceFilterModel.Filters.Add(filter);
            }
            catch (Exception ex)
            {
                ManageException(ErrorType.Display, ex);
            }
        }

        /// <summary>
        /// Clears the list only after the user answers Yes; any other answer leaves it unchanged.
        /// </summary>
        private void View_DeleteAllFilters_Clicked(object sender, EventArgs e)
        {
            try
            {
                string title = ResourceUtil.GetResource(_resourceManager, "ttlGapAnalysisDifferenceFilterDeleteAllFilters");
                string message = ResourceUtil.GetResource(_resourceManager, "lblGapAnalysisDifferenceFilterDeleteAllFilters");
                QuestionMessage questionMessage = new QuestionMessage(title, message, MessageBoxButton.YesNo);

                if (_view.ShowQuestion(questionMessage) == DialogResult.Yes)
                {
                    _view.GapAnalysisDifferenceFilterModel.Filters.Clear();
                }
            }
            catch (Exception ex)
            {
                ManageException(ErrorType.Display, ex);
            }
        }

        private void View_DefaultTemplate_Selected(object sender, ObjectEventArgs e)
        {
            try
            {
                // The view passes the selected template Id, which is the Value side of the pairs
                // from GetDefaultTemplatesFor. A null, empty or unknown Id, or a grid type without
                // templates, does nothing.
                string selectedKey = e.Object as string;
                if (!string.IsNullOrEmpty(selectedKey) && DefaultTemplates.ContainsKey(_view.GapAnalysisDifferenceFilterModel.GridType) && DefaultTemplates[_view.GapAnalysisDifferenceFilterModel.GridType].ContainsKey(selectedKey))
                {
                    // Passes the template's entries, not the template object; LoadFilters may
                    // still ask before replacing existing filters.
                    LoadFilters(DefaultTemplates[_view.GapAnalysisDifferenceFilterModel.GridType][selectedKey].GapAnalysisDifferenceFilterEntries);
                }
            }
            catch (Exception ex)
            {
                ManageException(ErrorType.Display, ex);
            }
        }

        /// <summary>
        /// Forces _saveOnQuit before closing, so the filters are returned whether or not anything
        /// changed.
        /// </summary>
        private void View_OK_Clicked(object sender, EventArgs e)
        {
            try
            {
                _saveOnQuit = true;
                CloseGapAnalysisDifferenceFilter();
            }
            catch (Exception ex)
            {
                ManageException(ErrorType.Display, ex);
            }
        }

        /// <summary>
        /// Discards even unsaved edits: no question is asked, and Closed carries null filters.
        /// </summary>
        private void View_Cancel_Clicked(object sender, EventArgs e)
        {
            try
            {
                _saveOnQuit = false;
                CloseGapAnalysisDifferenceFilter();
            }
            catch (Exception ex)
            {
                ManageException(ErrorType.Display, ex);
            }
        }

        /// <summary>
        /// Switching from basic to advanced mode is immediate. Leaving advanced mode while some
        /// filter uses advanced settings asks first. Yes resets every filter to its basic form, and
        /// No keeps both the mode and the filters unchanged.
        /// </summary>
        private void View_AdvancedMode_Clicked(object sender, EventArgs e)
        {
            try
            {
                bool result = true;
                if (_view.AdvancedMode && _view.GapAnalysisDifferenceFilterModel.FiltersContainsAdvancedSettings)
                {
                    string title = ResourceUtil.GetResource(_resourceManager, "ttlGapAnalysisDifferenceFilterToggleAdvancedMode");
                    string message = ResourceUtil.GetResource(_resourceManager, "lblGapAnalysisDifferenceFilterToggleAdvancedMode");

                    QuestionMessage questionMessage = new QuestionMessage(title, message, MessageBoxButton.YesNo);

                    result = _view.ShowQuestion(questionMessage) == DialogResult.Yes;

                    if(result)
                    {
                        foreach (GapAnalysisDifferenceFilterEntryModel model in _view.GapAnalysisDifferenceFilterModel.Filters)
                        {
                           model.ResetToBasicFilter();
                        }
                    }
                }

                if(result)
                {
                    _view.AdvancedMode = !_view.AdvancedMode;
                    // Stored in Context so that the next DisplayData opens in the same mode.
                    Context.Instance.GapAnalysisDifferenceFilterAdvancedMode = _view.AdvancedMode;
                }
            }
            catch( Exception ex )
            {
                ManageException(ErrorType.Display, ex);
            }
        }

        /// <summary>
        /// Supplies the list of allowed criteria values for one filter row. Rows whose operation is
        /// Like, or whose filter is not a GapAnalysisDifferenceFilterEntry, get nothing. So do
        /// properties with no known value list.
        /// </summary>
        private void View_CriteriaDataDomain_Needed(object sender, FilterCriteriaDataDomainNeededEventArgs e)
        {
            try
            {
                if (e.CurrentFilter is GapAnalysisDifferenceFilterEntry && !((GapAnalysisDifferenceFilterEntry)e.CurrentFilter).OperationType.Equals( FilterOperationType.Like ))
                {
                    GapAnalysisDifferenceFilterEntry filter = (GapAnalysisDifferenceFilterEntry)e.CurrentFilter;

                    // Built-in names are checked first and for every grid type, so a custom column
                    // named Usage, DataType or Table gets the built-in list, not its own.
                    if (filter.PropertyName == "Usage")
                    {
                        ManageCriteriaDataDomainNeededForUsage(e);
                    }
                    else if (filter.PropertyName == "DataType")
                    {
                        ManageCriteriaDataDomainNeededForDataType(filter, e);
                    }
                    else if (filter.PropertyName == "Table")
                    {
                        ManageCriteriaDataDomainNeededForTable(filter, e);
                    }
                    else if (filter.GridType == GapAnalysisDifferenceGridType.Segment && _view.GapAnalysisDifferenceFilterModel.SegmentCustomColumns.ContainsKey(filter.PropertyName))
                    {
                        ManageCriteriaDataDomainNeededForCustomColumn(filter, _view.GapAnalysisDifferenceFilterModel.SegmentCustomColumns[filter.PropertyName], e);
                    }
                    else if( filter.GridType == GapAnalysisDifferenceGridType.Field && _view.GapAnalysisDifferenceFilterModel.FieldCustomColumns.ContainsKey(filter.PropertyName))
                    {
                        ManageCriteriaDataDomainNeededForCustomColumn(filter, _view.GapAnalysisDifferenceFilterModel.FieldCustomColumns[filter.PropertyName], e);
                    }
                    else if (filter.GridType == GapAnalysisDifferenceGridType.Table && _view.GapAnalysisDifferenceFilterModel.TableCustomColumns.ContainsKey(filter.PropertyName))
                    {
                        ManageCriteriaDataDomainNeededForCustomColumn(filter, _view.GapAnalysisDifferenceFilterModel.TableCustomColumns[filter.PropertyName], e);
                    }
                }
            }
            catch( Exception ex )
            {
                ManageException(ErrorType.Display, ex);
            }
        }

        /// <summary>
        /// Does nothing when no one listens to Closed.
        /// </summary>
        protected void OnClosed(object sender, GapAnalysisDifferenceFilterClosedEventArgs e)
        {
            if (Closed != null)
            {
                Closed(sender, e);
            }
        }

        #endregion Event handler

        #region Private methods

        /// <summary>
        /// Converts each entry model back to a filter entry only when saving, keeping the on-screen
        /// order. Closed is raised before the form closes, so listeners receive the result while
        /// the view still exists.
        /// </summary>
        private void CloseGapAnalysisDifferenceFilter()
        {
            List<GapAnalysisDifferenceFilterEntry> filters = _saveOnQuit ? _view.GapAnalysisDifferenceFilterModel.Filters.Select(entry => entry.GetObjectFromModel()).ToList() : null;
            OnClosed(this, new GapAnalysisDifferenceFilterClosedEventArgs(_view.GapAnalysisDifferenceFilterModel.GridType, filters));
            // Closed by OK or Cancel: the question on unsaved changes is for the window closed without them.
            _view.ParentForm_Closing -= View_ParentForm_Closing;
            // Removing the Closed handler as well keeps the form's own close from calling this
            // method again and raising Closed a second time.
            _view.ParentForm_Closed -= View_ParentForm_Closed;
            _view.CloseForm();
        }

        /// <summary>
        /// Trigger event columns are fixed, and no custom columns are added for this grid.
        /// </summary>
        private List<KeyValuePair<string, string>> GetPropertyNamesForTriggerEvent()
        {
            return new List<KeyValuePair<string, string>>()
            {
                new KeyValuePair<string, string>("MSG STRUCT", "MsgStructID"),
                new KeyValuePair<string, string>("EVENT", "TriggerEvent"),
                new KeyValuePair<string, string>("NAME", "EventDesc")
            };
        }

        /// <summary>
        /// Fixed columns come first, then the model's segment custom columns.
        /// </summary>
        private List<KeyValuePair<string, string>> GetPropertyNamesForSegment()
        {
            List<KeyValuePair<string, string>> results = new List<KeyValuePair<string, string>>();
            results.Add(new KeyValuePair<string, string>("EVENT", "EventId"));
            results.Add(new KeyValuePair<string, string>("SEGMENT", "Name"));
            results.Add(new KeyValuePair<string, string>("SEQ", "Position"));
            results.Add(new KeyValuePair<string, string>("OPT", "Usage"));
            results.Add(new KeyValuePair<string, string>("RPT/#", "Max"));

            AddCustomColumns(_view.GapAnalysisDifferenceFilterModel.SegmentCustomColumns, ref results);
            return results;
        }

        /// <summary>
        /// Usage, DataType and Table sit among the fixed field columns because
        /// View_CriteriaDataDomain_Needed offers value lists for them; custom columns follow.
        /// </summary>
        private List<KeyValuePair<string, string>> GetPropertyNamesForField()
        {
            List<KeyValuePair<string, string>> results = new List<KeyValuePair<string, string>>();
            results.Add(new KeyValuePair<string, string>("FIELD", "Position"));
            results.Add(new KeyValuePair<string, string>("NAME", "Name"));
            results.Add(new KeyValuePair<string, string>("OPT", "Usage"));
            results.Add(new KeyValuePair<string, string>("RPT/#", "Max"));
            results.Add(new KeyValuePair<string, string>("LEN", "Length"));
            results.Add(new KeyValuePair<string, string>("DT", "DataType"));
            results.Add(new KeyValuePair<string, string>("TABLE", "Table"));
            results.Add(new KeyValuePair<string, string>("DATA", "Entries"));

            AddCustomColumns(_view.GapAnalysisDifferenceFilterModel.FieldCustomColumns, ref results);
            return results;
        }

        private List<KeyValuePair<string, string>> GetPropertyNamesForTable()
        {
            List<KeyValuePair<string, string>> results = new List<KeyValuePair<string, string>>();
            results.Add(new KeyValuePair<string, string>("TBL #", "TableId"));
            results.Add(new KeyValuePair<string, string>("LABEL", "Description"));
            results.Add(new KeyValuePair<string, string>("VALUE", "Value"));
            results.Add(new KeyValuePair<string, string>("COMMENT", "Comment"));

            AddCustomColumns(_view.GapAnalysisDifferenceFilterModel.TableCustomColumns, ref results);
            return results;
        }

        /// <summary>
        /// Appends one pair per custom column in the dictionary's enumeration order, with the
        /// header upper-cased; for example, display name "Site Code" with name "SiteCode" gives
        /// ("SITE CODE", "SiteCode").
        /// </summary>
        private void AddCustomColumns( Dictionary<string, CustomColumn> customColumns, ref List<KeyValuePair<string, string>> results )
        {
            foreach( CustomColumn customColumn in customColumns.Values )
            {
                results.Add(new KeyValuePair<string, string>(customColumn.DisplayName.ToUpper(), customColumn.Name));
            }
        }

        /// <summary>
        /// Every value list here uses Key for display and Value for the stored criteria.
        /// </summary>
        private void ManageCriteriaDataDomainNeededForUsage(FilterCriteriaDataDomainNeededEventArgs e)
        {
            e.DisplayMember = "Key";
            e.ValueMember = "Value";
            e.DataDomain = UsageTypeUtil.GetValues(false);
        }

        /// <summary>
        /// Data types come from the specification of the filter's own side, so left and right
        /// filters may offer different lists.
        /// </summary>
        private void ManageCriteriaDataDomainNeededForDataType(GapAnalysisDifferenceFilterEntry filter, FilterCriteriaDataDomainNeededEventArgs e)
        {
            SpecificationDefinition specificationDefinition = filter.GapAnalysisSide == GapAnalysisSide.Left ? _view.GapAnalysisDifferenceFilterModel.LeftSpecificationDefinition : _view.GapAnalysisDifferenceFilterModel.RightSpecificationDefinition;

            e.DisplayMember = "Key";
            e.ValueMember = "Value";
            e.DataDomain = specificationDefinition.GetDataTypes(false);
        }

        /// <summary>
        /// Uses the same side rule as data types, offering that specification's tables.
        /// </summary>
        private void ManageCriteriaDataDomainNeededForTable(GapAnalysisDifferenceFilterEntry filter, FilterCriteriaDataDomainNeededEventArgs e)
        {
            SpecificationDefinition specificationDefinition = filter.GapAnalysisSide == GapAnalysisSide.Left ? _view.GapAnalysisDifferenceFilterModel.LeftSpecificationDefinition : _view.GapAnalysisDifferenceFilterModel.RightSpecificationDefinition;

            e.DisplayMember = "Key";
            e.ValueMember = "Value";
            e.DataDomain = specificationDefinition.GetTables(false);
        }

        /// <summary>
        /// A null column, or a column of another type, leaves the event untouched. ComboBox columns
        /// offer their own possible values. TableEntries columns offer the entries of the table
        /// matching the column's TableId in the filter side's specification, shown by long name and
        /// stored by value, or nothing if that table is not found.
        /// </summary>
        private void ManageCriteriaDataDomainNeededForCustomColumn(GapAnalysisDifferenceFilterEntry filter, CustomColumn customColumn, FilterCriteriaDataDomainNeededEventArgs e)
        {
            if (customColumn != null)
            {
                if (customColumn.Type == CustomColumnType.ComboBox)
                {
                    e.DisplayMember = "Key";
                    e.ValueMember = "Value";
                    e.DataDomain = customColumn.PossibleValues;
                }
                else if (customColumn.Type == CustomColumnType.TableEntries)
                {
                    Almevan.Shared.Table.TableMetadata tableMetadata = filter.GapAnalysisSide == GapAnalysisSide.Left ? _view.GapAnalysisDifferenceFilterModel.LeftSpecificationDefinition.GetTableMetadataById(customColumn.TableId) : _view.GapAnalysisDifferenceFilterModel.RightSpecificationDefinition.GetTableMetadataById(customColumn.TableId);
                    Almevan.Shared.Table.Table table = tableMetadata != null ? tableMetadata.Table : null;
                    if (table != null)
                    {
                        e.DisplayMember = "Key";
                        e.ValueMember = "Value";
                        // Select is deferred, so the entries are read when the view enumerates the
                        // data domain.
                        e.DataDomain = table.Entries.Select(entry => new KeyValuePair<string, string>(entry.LongName, entry.Value));
                    }
                }
            }
        }

        /// <summary>
        /// Returns (template name, template Id) pairs for the view's template picker. Grid types
        /// without templates get an empty list, not null.
        /// </summary>
        private List<KeyValuePair<string, string>> GetDefaultTemplatesFor(GapAnalysisDifferenceGridType gridType)
        {
            List<KeyValuePair<string, string>> results = new List<KeyValuePair<string, string>>();

            if (DefaultTemplates.ContainsKey(gridType))
            {
                foreach (KeyValuePair<string, GapAnalysisDifferenceFilters> item in DefaultTemplates[gridType])
                {
                    results.Add(new KeyValuePair<string, string>(item.Value.Name, item.Key));
                }
            }

            return results;
        }

        /// <summary>
        /// Both segment templates hold two entries joined by And. One matches segments whose left
        /// usage is O and right usage is R, and the other the reverse. Each is stored under its Id,
        /// so a repeated Id would replace the earlier template.
        /// </summary>
        static private Dictionary<string, GapAnalysisDifferenceFilters> CreateDefaultTemplatesForSegment( )
        {
            Dictionary<string, GapAnalysisDifferenceFilters> defaultTemplates = new Dictionary<string, GapAnalysisDifferenceFilters>();

            GapAnalysisDifferenceFilters gapAnalysisDifferenceFilters = new GapAnalysisDifferenceFilters
            {
                Id = "ACD2467C-8594-4f6d-A841-800F40D8CDB0",
                Name = "Segments - OPT O vs. R"
            };
            gapAnalysisDifferenceFilters.GapAnalysisDifferenceFilterEntries.Add(new GapAnalysisDifferenceFilterEntry
            {
                GridType = GapAnalysisDifferenceGridType.Segment,
                Enabled = true,
                OpeningParentheses = "(",
                OperatorType = OperatorType.None,
                GapAnalysisSide = GapAnalysisSide.Left,
                PropertyName = "Usage",
                IsType = FilterIsType.Is,
                OperationType = FilterOperationType.Equals,
                Criteria = "O",
                ClosingParentheses = ")"
            });
            gapAnalysisDifferenceFilters.GapAnalysisDifferenceFilterEntries.Add(new GapAnalysisDifferenceFilterEntry
            {
                GridType = GapAnalysisDifferenceGridType.Segment,
                Enabled = true,
                OpeningParentheses = "(",
                OperatorType = OperatorType.And,
                GapAnalysisSide = GapAnalysisSide.Right,
                PropertyName = "Usage",
                IsType = FilterIsType.Is,
                OperationType = FilterOperationType.Equals,
                Criteria = "R",
                ClosingParentheses = ")"
            });
            defaultTemplates[gapAnalysisDifferenceFilters.Id] = gapAnalysisDifferenceFilters;

            gapAnalysisDifferenceFilters = new GapAnalysisDifferenceFilters
            {
                Id = "25C7F43C-BC8D-454d-A3E5-577633707804",
                Name = "Segments - OPT R vs. O"
            };
            gapAnalysisDifferenceFilters.GapAnalysisDifferenceFilterEntries.Add(new GapAnalysisDifferenceFilterEntry
            {
                GridType = GapAnalysisDifferenceGridType.Segment,
                Enabled = true,
                OpeningParentheses = "(",
                OperatorType = OperatorType.None,
                GapAnalysisSide = GapAnalysisSide.Left,
                PropertyName = "Usage",
                IsType = FilterIsType.Is,
                OperationType = FilterOperationType.Equals,
                Criteria = "R",
                ClosingParentheses = ")"
            });
            gapAnalysisDifferenceFilters.GapAnalysisDifferenceFilterEntries.Add(new GapAnalysisDifferenceFilterEntry
            {
                GridType = GapAnalysisDifferenceGridType.Segment,
                Enabled = true,
                OpeningParentheses = "(",
                OperatorType = OperatorType.And,
                GapAnalysisSide = GapAnalysisSide.Right,
                PropertyName = "Usage",
                IsType = FilterIsType.Is,
                OperationType = FilterOperationType.Equals,
                Criteria = "O",
                ClosingParentheses = ")"
            });
            defaultTemplates[gapAnalysisDifferenceFilters.Id] = gapAnalysisDifferenceFilters;

            return defaultTemplates;
        }

        /// <summary>
        /// Builds the same pair of templates as for segments, this time for the field grid.
        /// </summary>
        static private Dictionary<string, GapAnalysisDifferenceFilters> CreateDefaultTemplatesForField()
        {
            Dictionary<string, GapAnalysisDifferenceFilters> defaultTemplates = new Dictionary<string, GapAnalysisDifferenceFilters>();

            GapAnalysisDifferenceFilters gapAnalysisDifferenceFilters = new GapAnalysisDifferenceFilters
            {
                Id = "170A9BFA-C31C-49e2-9294-BEBCE41E680F",
                Name = "Fields - OPT O vs. R"
            };
            gapAnalysisDifferenceFilters.GapAnalysisDifferenceFilterEntries.Add(new GapAnalysisDifferenceFilterEntry
            {
                GridType = GapAnalysisDifferenceGridType.Field,
                Enabled = true,
                OpeningParentheses = "(",
                OperatorType = OperatorType.None,
                GapAnalysisSide = GapAnalysisSide.Left,
                PropertyName = "Usage",
                IsType = FilterIsType.Is,
                OperationType = FilterOperationType.Equals,
                Criteria = "O",
                ClosingParentheses = ")"
            });
            gapAnalysisDifferenceFilters.GapAnalysisDifferenceFilterEntries.Add(new GapAnalysisDifferenceFilterEntry
            {
                GridType = GapAnalysisDifferenceGridType.Field,
                Enabled = true,
                OpeningParentheses = "(",
                OperatorType = OperatorType.And,
                GapAnalysisSide = GapAnalysisSide.Right,
                PropertyName = "Usage",
                IsType = FilterIsType.Is,
                OperationType = FilterOperationType.Equals,
                Criteria = "R",
                ClosingParentheses = ")"
            });
            defaultTemplates[gapAnalysisDifferenceFilters.Id] = gapAnalysisDifferenceFilters;

            gapAnalysisDifferenceFilters = new GapAnalysisDifferenceFilters
            {
                Id = "62D3EAF2-EFE3-4c8f-9008-A48B209EAD88",
                Name = "Fields - OPT R vs. O"
            };
            gapAnalysisDifferenceFilters.GapAnalysisDifferenceFilterEntries.Add(new GapAnalysisDifferenceFilterEntry
            {
                GridType = GapAnalysisDifferenceGridType.Field,
                Enabled = true,
                OpeningParentheses = "(",
                OperatorType = OperatorType.None,
                GapAnalysisSide = GapAnalysisSide.Left,
                PropertyName = "Usage",
                IsType = FilterIsType.Is,
                OperationType = FilterOperationType.Equals,
                Criteria = "R",
                ClosingParentheses = ")"
            });
            gapAnalysisDifferenceFilters.GapAnalysisDifferenceFilterEntries.Add(new GapAnalysisDifferenceFilterEntry
            {
                GridType = GapAnalysisDifferenceGridType.Field,
                Enabled = true,
                OpeningParentheses = "(",
                OperatorType = OperatorType.And,
                GapAnalysisSide = GapAnalysisSide.Right,
                PropertyName = "Usage",
                IsType = FilterIsType.Is,
                OperationType = FilterOperationType.Equals,
                Criteria = "O",
                ClosingParentheses = ")"
            });
            defaultTemplates[gapAnalysisDifferenceFilters.Id] = gapAnalysisDifferenceFilters;

            return defaultTemplates;
        }

        /// <summary>
        /// Loads template entries into the editor, and an empty template does nothing. With
        /// existing filters the user chooses: Yes replaces them and No appends. For example, 3
        /// existing and 2 new filters give 2 after Yes and 5 after No.
        /// </summary>
        private void LoadFilters(List<GapAnalysisDifferenceFilterEntry> newFilters)
        {
            if (newFilters.Count > 0)
            {
                bool result = true;

                //Ask to overwrite existing filters
                if(_view.GapAnalysisDifferenceFilterModel.Filters.Count > 0 )
                {
                    string title = ResourceUtil.GetResource(_resourceManager, "ttlGapAnalysisOverwriteExistingFilters");
                    string message = ResourceUtil.GetResource(_resourceManager, "lblGapAnalysisOverwriteExistingFilters");

                    QuestionMessage questionMessage = new QuestionMessage(title, message, MessageBoxButton.YesNo);

                    result = _view.ShowQuestion(questionMessage) == DialogResult.Yes;
                }

                //Clear filters (if required)
                if (result)
                {
                    _view.GapAnalysisDifferenceFilterModel.Filters.Clear();
                }

                //Load filters
                List<GapAnalysisDifferenceFilterEntryModel> filters = newFilters.Select(entry => new GapAnalysisDifferenceFilterEntryModel(entry)).ToList();
                // In basic mode, importing any entry with advanced settings switches the view to
                // advanced mode. The notice before the switch is shown until the user ticks the
                // message box's don't-ask-again box, whose state is saved in Context. Only the
                // view's mode changes here; the stored advanced-mode setting in Context is left as
                // it was.
                if (!_view.AdvancedMode)
                {
                    if (filters.Any(entry => entry.ContainsAdvancedSettings))
                    {
                        if (!Context.Instance.AnswerOnImportGapAnalysisDifferenceAdvancedFilters)
                        {
                            string title = ResourceUtil.GetResource(_resourceManager, "ttlGapAnalysisImportAdvancedFilters");
                            string message = ResourceUtil.GetResource(_resourceManager, "lblGapAnalysisImportAdvancedFilters");

                            QuestionMessage questionMessage = new QuestionMessage(title, message, MessageBoxButton.OK, false, true);
                            _view.ShowQuestion(questionMessage);
                            Context.Instance.AnswerOnImportGapAnalysisDifferenceAdvancedFilters = Almevan.Shared.UI.MessageBox.DontAskMeAgain;
                        }

                        _view.AdvancedMode = true;
                    }
                }
                // Added after any mode switch, in template order.
                _view.GapAnalysisDifferenceFilterModel.Filters.AddRange(filters);
            }
        }
        #endregion Private methods
    }
}
