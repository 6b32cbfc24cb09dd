/*
 * Connects a log data distribution view to its model. It subscribes to the view's button events,
 * and each click sets a display mode on the view and then rebuilds the rows through
 * RefreshEntries. In chart and table modes the rows come from GetMostUsedValues, which ranks value
 * combinations by count, keeps the top ones and folds the rest into an Others row. Report mode
 * lists raw entries or distinct keys instead. Clicks on a row become filter entries passed to
 * AddDataFilter subscribers, and RegisterView must run first because every path reads state held
 * on the registered view.
 */
namespace Almevan.Shared.HL7.UI.Presentation
{
    using Almevan.Shared;
    using Almevan.Shared.HL7;
    using Almevan.Shared.UI;
    using Almevan.Shared.UI.Presentation;
    using Almevan.Shared.Util;
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Resources;
    using System.Windows.Forms;

    /// <summary>
    /// Implements the log data distribution control presenter.
    /// </summary>
    public class LogDataDistributionControlPresenter : PresenterBase
    {
        #region Private properties

        /// <summary>
        /// Assigned only after the base class accepts the view. The view holds all display state
        /// that the handlers read and write: the model, show type, distribution type and current
        /// rows.
        /// </summary>
        private ILogDataDistributionControlView _view;

        /// <summary>
        /// Supplies the empty-value and Others labels. GetMostUsedValues writes these texts into
        /// rows, and View_AddDataFilter_Clicked recognises clicks on those rows by comparing
        /// against the same texts, so both must read them from this one manager.
        /// </summary>
        private ResourceManager _resourceManager;

        #endregion

        #region Events

        /// <summary>
        /// Represents the event that is raised when the add data filter has been clicked.
        /// </summary>
        public event EventHandler<ObjectEventArgs> AddDataFilter;

        #endregion
        #region Methods

        /// <summary>
        /// Registers the specified view to the presenter.
        /// </summary>
        /// <param name="view">Specifies the application view.</param>
        public void RegisterView(ILogDataDistributionControlView view, ResourceManager resourceManager)
        {
            try
            {
                // The base class decides whether the view is accepted. Handlers are wired only
                // when IsViewRegistered is true, so a rejected view leaves this presenter without
                // a view.
                base.RegisterView(view, resourceManager);

                if (base.IsViewRegistered)
                {
                    _view = view;
                    _resourceManager = resourceManager;

                    // Every event subscribed here has a matching unsubscription in UnregisterView.
                    // Adding a handler means adding both lines, or the view keeps a reference to
                    // this presenter.
                    _view.ShowAll_Clicked += this.View_ShowAll_Clicked;
                    _view.ShowSubset_Clicked += this.View_ShowSubset_Clicked;
                    _view.DataDistributionChartView_Clicked += this.View_ChartView_Clicked;
                    _view.DataDistributionTableView_Clicked += this.View_DataDistributionTableView_Clicked;
                    _view.ReportView_Clicked += this.View_ReportView_Clicked;
                    _view.CopyToClipboard_Clicked += this.View_CopyToClipboard_Clicked;
                    _view.AddDataFilter_Clicked += this.View_AddDataFilter_Clicked;
                }
            }
            catch (Exception ex)
            {
                base.ManageException(ErrorType.Fatal, ex);
            }
        }

        /// <summary>
        /// Unregisters the view from the presenter.
        /// </summary>
        public void UnregisterView()
        {
            try
            {
                // Guards against unregistering when RegisterView never stored a view. Errors while
                // detaching are swallowed silently, unlike the other methods, which report them
                // through ManageException.
                if (_view != null)
                {
                    _view.ShowAll_Clicked -= this.View_ShowAll_Clicked;
                    _view.ShowSubset_Clicked -= this.View_ShowSubset_Clicked;
                    _view.DataDistributionChartView_Clicked -= this.View_ChartView_Clicked;
                    _view.DataDistributionTableView_Clicked -= this.View_DataDistributionTableView_Clicked;
                    _view.ReportView_Clicked -= this.View_ReportView_Clicked;
                    _view.CopyToClipboard_Clicked -= this.View_CopyToClipboard_Clicked;
                    _view.AddDataFilter_Clicked -= this.View_AddDataFilter_Clicked;
                }
            }
            catch
            {
            }
        }
        /// <summary>
        /// Displays data distibution
        /// </summary>        
        public void DisplayData(LogDataDistributionModel distribution)
        {
            try
            {
                _view.DataDistributionModel = distribution;

                // The chart shows a single field only, so a model with two or more fields switches
                // chart mode to table before rows are built. Table and report modes are left as
                // they are.
                if (_view.DataDistributionModel.Fields.Count > 1 && _view.DataDistributionType == LogDataDistributionType.DataDistributionChart)
                {
                    _view.DataDistributionType = LogDataDistributionType.DataDistributionTable;
                }

                // Rebuilds the rows for the current show and distribution types. Each handler
                // below follows the same pattern: set one mode, then call this.
                RefreshEntries();
            }
            catch (Exception ex)
            {
                base.ManageException(ErrorType.Fatal, ex);
            }
        }

        #endregion
        #region Events handlers

        /// <summary>
        /// Handles the ShowAll_Clicked event of the view object.
        /// </summary>
        /// <param name="sender">Specifies the sender that has raised the event.</param>
        /// <param name="e">Specifies the data associated to the event.</param>
        private void View_ShowAll_Clicked(object sender, EventArgs e)
        {
            try
            {
                // Show all gives every distinct value its own row, because RefreshEntries passes
                // the full key count as the row limit.
                _view.ShowType = ShowType.All;
                RefreshEntries();
            }
            catch (Exception ex)
            {
                base.ManageException(ErrorType.Fatal, ex);
            }
        }

        /// <summary>
        /// Handles the ShowSubset_Clicked event of the view object.
        /// </summary>
        /// <param name="sender">Specifies the sender that has raised the event.</param>
        /// <param name="e">Specifies the data associated to the event.</param>
        private void View_ShowSubset_Clicked(object sender, EventArgs e)
        {
            try
            {
                // Subset caps the list at about eight rows plus an Others row; see RefreshEntries
                // and GetMostUsedValues.
                _view.ShowType = ShowType.Subset;
                RefreshEntries();
            }
            catch (Exception ex)
            {
                base.ManageException(ErrorType.Fatal, ex);
            }
        }

        /// <summary>
        /// Handles the ChartView_Clicked event of the view object.
        /// </summary>
        /// <param name="sender">Specifies the sender that has raised the event.</param>
        /// <param name="e">Specifies the data associated to the event.</param>
        private void View_ChartView_Clicked(object sender, EventArgs e)
        {
            try
            {
                // Chart mode can be selected here even when the model has several fields; only
                // DisplayData forces table mode for multi-field models.
                _view.DataDistributionType = LogDataDistributionType.DataDistributionChart;
                RefreshEntries();
            }
            catch (Exception ex)
            {
                base.ManageException(ErrorType.Fatal, ex);
            }
        }

        /// <summary>
        /// Handles the DataDistributionTableView_Clicked event of the view object.
        /// </summary>
        /// <param name="sender">Specifies the sender that has raised the event.</param>
        /// <param name="e">Specifies the data associated to the event.</param>
        private void View_DataDistributionTableView_Clicked(object sender, EventArgs e)
        {
            try
            {
                _view.DataDistributionType = LogDataDistributionType.DataDistributionTable;
                RefreshEntries();
            }
            catch (Exception ex)
            {
                base.ManageException(ErrorType.Fatal, ex);
            }
        }

        /// <summary>
        /// Handles the ReportView_Clicked event of the view object.
        /// </summary>
        /// <param name="sender">Specifies the sender that has raised the event.</param>
        /// <param name="e">Specifies the data associated to the event.</param>
        private void View_ReportView_Clicked(object sender, EventArgs e)
        {
            try
            {
                _view.DataDistributionType = LogDataDistributionType.Report;
                RefreshEntries();
            }
            catch (Exception ex)
            {
                base.ManageException(ErrorType.Fatal, ex);
            }
        }

        /// <summary>
        /// Handles the CopyToClipboard_Clicked event of the view object.
        /// </summary>
        /// <param name="sender">Specifies the sender that has raised the event.</param>
        /// <param name="e">Specifies the data associated to the event.</param>
        private void View_CopyToClipboard_Clicked(object sender, EventArgs e)
        {
            try
            {
                // Copying is only done for the chart. In table or report mode the click does
                // nothing.
                if (_view.DataDistributionType == LogDataDistributionType.DataDistributionChart)
                {
                    _view.CopyChartToClipboard();
                }
            }
            catch (Exception ex)
            {
                base.ManageException(ErrorType.Fatal, ex);
            }
        }

        /// <summary>
        /// Handles the AddDataFilter_Clicked event of the view object.
        /// </summary>
        /// <param name="sender">Specifies the sender that has raised the event.</param>
        /// <param name="e">Specifies the data associated to the event.</param>
        private void View_AddDataFilter_Clicked(object sender, DataDistributionRetrieveSelectionFromPositionEventArgs e)
        {
            try
            {
                // These are the texts GetMostUsedValues puts into rows for blank values and for
                // the folded remainder, so the clicked content is classified by matching them. A
                // real value whose text equals one of these labels is handled as the label.
                var emptyValueName = ResourceUtil.GetResource(_resourceManager, "lblEmptyValue");
                var otherValueName = ResourceUtil.GetResource(_resourceManager, "lblDataDistributionOthers");

                // Clicking the empty-value row yields one filter that matches logs whose value at
                // this segment, field, component and subcomponent is empty.
                if (e.Content == emptyValueName)
                {
                    var logDataFilterEntry = new LogDataFilterEntryModel
                    {
                        CreationHandled = true,
                        Enabled = true,
                        Segment = e.HL7Field.Segment,
                        Field = e.HL7Field.Field.ToString(),
                        Component = e.HL7Field.Component.ToString(),
                        SubComponent = e.HL7Field.SubComponent.ToString(),
                        OperationType = FilterOperationType.Empty
                    };

                    OnAddDataFilter(this, new ObjectEventArgs(new List<LogDataFilterEntryModel>() { logDataFilterEntry }));
                }
                else if (e.Content == otherValueName)
                {
                    // Locates the clicked column among the model's fields. If the field is not
                    // found, no filter is raised.
                    var fieldIndex = _view.DataDistributionModel.Fields.IndexOf(e.DataDistributionField);
                    if (fieldIndex >= 0)
                    {
                        var logDataFilterEntries = new List<LogDataFilterEntryModel>();
                        // Collects the distinct values shown in that column across the rows
                        // currently displayed, using an empty string for rows too short to have
                        // the column. The Others label is itself among them, because the Others
                        // row is displayed too.
                        var otherValues = _view.DataDistributionEntries.Select(entry => fieldIndex < entry.Values.Count ?
                                                                              entry.Values[fieldIndex] : string.Empty)
                                                                              .Distinct().ToList();

                        // If blanks have their own row, the Others filter must exclude empty
                        // fields with an IsNot Empty entry.
                        if (otherValues.Contains(emptyValueName))
                        {
                            logDataFilterEntries.Add(new LogDataFilterEntryModel
                            {
                                CreationHandled = true,
                                Enabled = true,
                                Segment = e.HL7Field.Segment,
                                Field = e.HL7Field.Field.ToString(),
                                Component = e.HL7Field.Component.ToString(),
                                SubComponent = e.HL7Field.SubComponent.ToString(),
                                IsType = FilterIsType.IsNot,
                                OperationType = FilterOperationType.Empty
                            });
                        }



                        // The remaining named values are excluded with one IsNot In filter whose
                        // criteria are the values joined by commas. Example: rows A, B, the empty
                        // label and Others give IsNot Empty plus IsNot In with criteria "A,B",
                        // which together match what the Others row counted.
                        var noEmptyValues = otherValues.Where(entry => !string.IsNullOrEmpty(entry) &&
                                                              entry != emptyValueName && entry != otherValueName).ToArray();
                        if (noEmptyValues.Length > 0)
                        {
                            logDataFilterEntries.Add(new LogDataFilterEntryModel
                            {
                                CreationHandled = true,
                                Enabled = true,
                                Segment = e.HL7Field.Segment,
                                Field = e.HL7Field.Field.ToString(),
                                Component = e.HL7Field.Component.ToString(),
                                SubComponent = e.HL7Field.SubComponent.ToString(),
                                IsType = FilterIsType.IsNot,
                                OperationType = FilterOperationType.In,
                                Criteria = string.Join(",", noEmptyValues)
                            });
                        }

                        // Raised even if neither filter was added; in that case subscribers
                        // receive an empty list.
                        OnAddDataFilter(this, new ObjectEventArgs(logDataFilterEntries));
                    }
                }
                else
                {
                    // Any other row value becomes a filter whose criteria is the clicked text.
                    // IsType and OperationType keep the defaults of LogDataFilterEntryModel.
                    var logDataFilterEntry = new LogDataFilterEntryModel
                    {
                        CreationHandled = true,
                        Enabled = true,
                        Segment = e.HL7Field.Segment,
                        Field = e.HL7Field.Field.ToString(),
                        Component = e.HL7Field.Component.ToString(),
                        SubComponent = e.HL7Field.SubComponent.ToString(),
                        Criteria = e.Content
                    };

                    OnAddDataFilter(this, new ObjectEventArgs(new List<LogDataFilterEntryModel>() { logDataFilterEntry }));
                }
            }
            catch (Exception ex)
            {
                base.ManageException(ErrorType.Fatal, ex);
            }
        }

        /// <summary>
        /// Raises AddDataFilter with the list of LogDataFilterEntryModel objects as the event data.
        /// Nothing happens when there are no subscribers.
        /// </summary>
        protected void OnAddDataFilter(object sender, ObjectEventArgs e)
        {
            if (AddDataFilter != null)
            {
                AddDataFilter(sender, e);
            }
        }

        /// <summary>
        /// Refreshes entries.
        /// </summary>
        private void RefreshEntries()
        {
            // Exceptions are not caught here. They propagate to the handler or to DisplayData,
            // whichever called this, and are reported there.
            _view.ShowLoadingIcon();

            if (_view.DataDistributionType == LogDataDistributionType.Report)
            {
                if (_view.ShowType == ShowType.All)
                {
                    // In report mode, Show all lists every raw entry from the model, while Subset
                    // lists each distinct value combination once, taken from the dictionary keys.
                    _view.ReportEntries = _view.DataDistributionModel.Entries;
                }
                else
                {
                    _view.ReportEntries = _view.DataDistributionModel.Dictionary.Keys.ToList();
                }
            }
            else
            {
                if (_view.ShowType == ShowType.All)
                {
                    // Passing the dictionary size as the limit shows every combination separately,
                    // so GetMostUsedValues finds nothing left to sum and adds no Others row.
                    _view.DataDistributionEntries = GetMostUsedValues(_view.DataDistributionModel.Dictionary.Count,
                                                                      _view.DataDistributionModel.Dictionary,
                                                                      _view.DataDistributionModel.Content,
                                                                      _view.DataDistributionModel.TotalCount);
                }
                else
                {
                    // Eight top rows. GetMostUsedValues may widen this to nine or ten, depending
                    // on the focused value and the key count.
                    _view.DataDistributionEntries = GetMostUsedValues(8,
                                                                      _view.DataDistributionModel.Dictionary,
                                                                      _view.DataDistributionModel.Content,
                                                                      _view.DataDistributionModel.TotalCount);
                }
            }


            _view.HideLoadingIcon();
        }

        /// <summary>
        /// Gets most used values.
        /// </summary>
        /// <param name="iteration">Specifies the number of elements to view separately.</param>
        /// <param name="dictionary">Specifies the dictionary that contains the global distribution of data.</param>
        /// <param name="currentKey">Specifies the value that the user wants to focus on.</param>
        /// <param name="totalCount">Specifies the total number of logs.</param>
        /// <returns>an enumeration of log data distribution entry model.</returns>
        private List<LogDataDistributionEntryModel> GetMostUsedValues(int iteration, Dictionary<DataDistributionEntry, int> dictionary, string currentKey, int totalCount)
        {
            // This list is returned as it stands if an exception occurs, so callers may receive a
            // partial list.
            List<LogDataDistributionEntryModel> DataDistributionEntries = new List<LogDataDistributionEntryModel>();

            try
            {
                string emptyValueName = ResourceUtil.GetResource(_resourceManager, "lblEmptyValue");

                // A non-null empty focus value is renamed to the empty label so that it compares
                // with row values, which show blanks as that label. Null means no single value is
                // in focus.
                if (currentKey != null && string.IsNullOrEmpty(currentKey))
                {
                    currentKey = emptyValueName;
                }

                // Ranks combinations by count, highest first, and copies them into a new
                // dictionary. Positions are then read with ElementAt, so the ranking is taken from
                // the dictionary's enumeration order.
                Dictionary<DataDistributionEntry, int> sortedDictionary = (from key in dictionary
                                                                           orderby key.Value descending
                                                                           select key).ToDictionary(p => p.Key, p => p.Value);

                var hasCurrentKey = false;

                // Example: with a limit of eight and exactly ten combinations, the limit becomes
                // ten. All ten rows are shown rather than eight rows and an Others row covering
                // two. With Show all the limit equals the count, so this never applies.
                if (sortedDictionary.Count == iteration + 2)
                {
                    //should not split in two elements if the difference is only one.
                    iteration = 10;
                }

                for (int index = 0; index < iteration; index++)
                {
                    if (index < sortedDictionary.Count)
                    {
                        var keyValue = sortedDictionary.ElementAt(index);

                        // Percent is the share of totalCount times 100; for example, 25 of 200
                        // logs gives 12.5. Because the division is done in double, a zero
                        // totalCount yields infinity or NaN instead of throwing.
                        var logDataDistributionEntry = new LogDataDistributionEntryModel
                        {
                            Count = keyValue.Value,
                            Percent = ((double)keyValue.Value / (double)totalCount) * 100
                        };

                        var value = string.Empty;
                        // Blank values are shown as the empty label. After the loop, value holds
                        // the last converted value, which for a single-field row is its only
                        // value.
                        foreach (var item in keyValue.Key.Values)
                        {
                            value = !string.IsNullOrEmpty(item) ? item : emptyValueName;
                            logDataDistributionEntry.Values.Add(value);
                        }

                        DataDistributionEntries.Add(logDataDistributionEntry);

                        // The focused value counts as displayed when there is no focus, when rows
                        // span several fields, or when this single-field row's value equals it.
                        if (currentKey == null || keyValue.Key.Values.Length > 1 || currentKey.Equals(value))
                        {
                            hasCurrentKey = true;
                        }
                    }
                }

                if (hasCurrentKey)
                {
                    // When the focused value is already among the top rows, the next-ranked
                    // combination is shown too. The limit grows by one so that combination is not
                    // also counted in Others. Example: with a limit of eight, nine rows are shown
                    // and Others sums from the tenth onward.
                    if (iteration < sortedDictionary.Count)
                    {
                        var data = sortedDictionary.ElementAt(iteration);
                        var logDataDistributionEntry = new LogDataDistributionEntryModel
                        {
                            Count = data.Value,
                            Percent = ((double)data.Value / (double)totalCount) * 100
                        };

                        foreach (var item in data.Key.Values)
                        {
                            logDataDistributionEntry.Values.Add(!string.IsNullOrEmpty(item) ? item : emptyValueName);
                        }

                        DataDistributionEntries.Add(logDataDistributionEntry);
                        iteration++;
                    }
                }
                else
                {
                    // Otherwise the focused value gets its own row after the top rows. The lookup
                    // matches only if DataDistributionEntry compares equal by its values, and
                    // removing the key keeps its count out of the Others sum.
                    DataDistributionEntry currentElement = new DataDistributionEntry { Values = new string[] { currentKey } };

                    if (!string.IsNullOrEmpty(currentKey) && sortedDictionary.ContainsKey(currentElement))
                    {
                        int value = sortedDictionary[currentElement];

                        var logDataDistributionEntry = new LogDataDistributionEntryModel
                        {
                            Count = value,
                            Percent = ((double)value / (double)totalCount) * 100
                        };

                        logDataDistributionEntry.Values.Add(currentKey);

                        DataDistributionEntries.Add(logDataDistributionEntry);
                        sortedDictionary.Remove(currentElement);
                    }
                }

                // Sums the counts of every combination ranked at or past the limit. If none
                // remain, no Others row is added.
                int subSum = 0;
                for (int index = iteration; index < sortedDictionary.Count; index++)
                {
                    subSum = subSum + sortedDictionary.ElementAt(index).Value;
                }

                if (subSum > 0)
                {
                    var logDataDistributionEntry = new LogDataDistributionEntryModel
                    {
                        Count = subSum,
                        Percent = ((double)subSum / (double)totalCount) * 100
                    };

                    // The Others row carries a single value, the label that
                    // View_AddDataFilter_Clicked checks for.
                    logDataDistributionEntry.Values.Add(ResourceUtil.GetResource(_resourceManager, "lblDataDistributionOthers"));

                    DataDistributionEntries.Add(logDataDistributionEntry);
                }
            }
            catch (Exception ex)
            {
                base.ManageException(ErrorType.Fatal, ex);
            }

            return DataDistributionEntries;
        }

        #endregion
    }
}
