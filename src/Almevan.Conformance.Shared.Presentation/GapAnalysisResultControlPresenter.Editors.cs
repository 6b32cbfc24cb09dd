/*
 * Builds the comparison data and secondary editors that the gap analysis result presenter opens
 * for its two sides, where Left reads the reference specification and Right the query
 * specification. Each side keeps one lazily created presenter per editor kind in fields, so a
 * repeat call reuses the open window and only redisplays data. Log filtering loads a side's source
 * files once through GetOpenEntryFiles, which drops entries whose file is missing; later calls
 * only refresh the filters. The field comparison merges both sides' per-position component
 * properties into a single model whose entries are flagged against the combined maxima.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using System.Resources;

using Almevan.Shared;
using Almevan.Shared.HL7;
using Almevan.Shared.HL7.Specification;
using Almevan.Shared.HL7.UI.Presentation;
using Almevan.Shared.UI.Presentation;
using Almevan.ServerAdapter;
using Almevan.Shared.UI;
using Almevan.Shared.Util;


namespace Almevan.Conformance.Shared.Presentation
{
    public partial class GapAnalysisResultControlPresenter : PresenterBase
    {
        /// <summary>
        /// Returns null unless the entry and both specification definitions are present. Otherwise
        /// the model holds one entry per component key found at the entry's position on either
        /// side: reference keys come first, then keys found only in the query, each group in
        /// dictionary enumeration order.
        /// </summary>
        private FieldLengthAndUsageComparisonModel GetFieldLengthAndUsageComparison(FieldComparisonEntry fieldComparisonEntry)
        {           
            if (fieldComparisonEntry != null && _view.GapAnalysisData.ReferenceSpecificationDefinition != null
                                             && _view.GapAnalysisData.QuerySpecificationDefinition != null)
            {
                FieldLengthAndUsageComparisonModel model = new FieldLengthAndUsageComparisonModel();
                model.FieldPosition = fieldComparisonEntry.Position;
                // Entries are queued as delegates rather than built at once because their "is
                // maximum" flags compare against model.MaxLength and model.MaxUsage, which keep
                // growing as later keys are read. The lambdas read the model only when invoked, so
                // the flags see the final values. Built inline, an early key could be marked as
                // the maximum even when a later key exceeds it.
                List<Func<FieldLengthAndUsageComparisonEntryModel>> pendingEntries = new List<Func<FieldLengthAndUsageComparisonEntryModel>>();
                
                // A side without reverse-engineering properties yields null, which the code below
                // treats differently from a dictionary lacking the key: with null, the other
                // side's key counts as present and FieldLink defaults are used.
                Dictionary<string, ReverseEngineeringComponentProperty> referenceProperties = _view.GapAnalysisData.ReferenceSpecificationDefinition.ContainsReverseEngineeringComponentProperties ?
                                                                                                    _view.GapAnalysisData.ReferenceSpecificationDefinition.ReverseEngineeringComponentProperties.GetPropertiesByPosition(fieldComparisonEntry.Position) : null;
                Dictionary<string, ReverseEngineeringComponentProperty> queryProperties = _view.GapAnalysisData.QuerySpecificationDefinition.ContainsReverseEngineeringComponentProperties ?
                                                                                                    _view.GapAnalysisData.QuerySpecificationDefinition.ReverseEngineeringComponentProperties.GetPropertiesByPosition(fieldComparisonEntry.Position) : null;
                if (referenceProperties != null)
                {
                    foreach (KeyValuePair<string, ReverseEngineeringComponentProperty> referenceProperty in referenceProperties)
                    {
                        // True when the query has this key, or when the query side has no property
                        // data at all.
                        bool queryContainsProperty = (queryProperties == null || queryProperties.ContainsKey(referenceProperty.Key));
                        
                        // Always true inside this loop, since the key comes from
                        // referenceProperties, so the reference length and usage are always read
                        // from the dictionary.
                        bool referenceExistingKeyWithMaxLength = (referenceProperties != null && referenceProperties.ContainsKey(referenceProperty.Key));
                        FieldLink tempFieldLink = new FieldLink();
                        int referenceMaxLength = referenceExistingKeyWithMaxLength ?
                                                    referenceProperties[referenceProperty.Key].Length : tempFieldLink.Length;

                        bool queryExistingKeyWithMaxLength = (queryProperties != null && queryProperties.ContainsKey(referenceProperty.Key));
                        // A query dictionary lacking the key reports length 0, while a missing
                        // query dictionary falls back to a default FieldLink's length. Example:
                        // reference A has length 10 and the query has properties but no A, so
                        // queryMaxLength is 0 and the running maximum becomes at least 10.
                        int queryMaxLength = queryExistingKeyWithMaxLength ?
                                                    queryProperties[referenceProperty.Key].Length : (queryProperties != null ? 0 : tempFieldLink.Length);

                        bool referenceExistingKeyWithMaxUsage = (referenceProperties != null && referenceProperties.ContainsKey(referenceProperty.Key));
                        UsageType referenceMaxUsage = referenceExistingKeyWithMaxUsage ?
                                                referenceProperties[referenceProperty.Key].Usage : tempFieldLink.Usage;

                        bool queryExistingKeyWithMaxUsage = (queryProperties != null && queryProperties.ContainsKey(referenceProperty.Key));
                        // Same fallback scheme for usage: UsageType.O when the query has
                        // properties but not this key, and the default FieldLink usage when it has
                        // none.
                        UsageType queryMaxUsage = queryExistingKeyWithMaxUsage ?
                                                queryProperties[referenceProperty.Key].Usage : (queryProperties != null ? UsageType.O : tempFieldLink.Usage);

                        // Running maximum over every key on both sides, starting from the model's
                        // initial value; MaxUsage is folded pairwise the same way through
                        // GetSimplestUsage.
                        model.MaxLength = Math.Max(model.MaxLength, Math.Max(referenceMaxLength, queryMaxLength));
                        model.MaxUsage = UsageTypeUtil.GetSimplestUsage(model.MaxUsage, UsageTypeUtil.GetSimplestUsage(referenceMaxUsage, queryMaxUsage));

                        // The foreach variable and the loop locals are fresh per iteration, so
                        // each lambda keeps its own key and values; only model is shared across
                        // them.
                        pendingEntries.Add(() => new FieldLengthAndUsageComparisonEntryModel(referenceProperty.Key, true, queryContainsProperty,
                                                                                  referenceMaxLength, queryMaxLength,
                                                                                  referenceMaxLength == model.MaxLength, queryMaxLength == model.MaxLength,
                                                                                  referenceMaxUsage, queryMaxUsage, 
                                                                                  referenceMaxUsage == model.MaxUsage, queryMaxUsage == model.MaxUsage));
                    }
                }

                if (queryProperties != null)
                {
                    foreach (KeyValuePair<string, ReverseEngineeringComponentProperty> queryProperty in queryProperties)
                    {
                        // Keys already handled in the first loop are skipped, so each key yields
                        // exactly one entry.
                        if (referenceProperties == null || !referenceProperties.ContainsKey(queryProperty.Key))
                        {
                            // Given the condition above, this is true only when the reference side
                            // has no property data.
                            bool referenceContainsProperty = (referenceProperties == null || referenceProperties.ContainsKey(queryProperty.Key));

                            FieldLink tempFieldLink = new FieldLink();

                            bool referenceExistingKeyWithMaxLength = (referenceProperties != null && referenceProperties.ContainsKey(queryProperty.Key));
                            // Mirrors the first loop: length 0 and UsageType.O when the reference
                            // has properties but lacks the key, FieldLink defaults when it has
                            // none. Example: reference {A: 10}, query {A: 20, B: 5}. B gets
                            // reference length 0 and query length 5, MaxLength stays 20, and only
                            // A's query length is flagged as the maximum.
                            int referenceMaxLength = referenceExistingKeyWithMaxLength ?
                                                        referenceProperties[queryProperty.Key].Length : (referenceProperties != null ? 0 : tempFieldLink.Length);

                            bool queryExistingKeyWithMaxLength = (queryProperties != null && queryProperties.ContainsKey(queryProperty.Key));
                            int queryMaxLength = queryExistingKeyWithMaxLength ?
                                                        queryProperties[queryProperty.Key].Length : tempFieldLink.Length;

                            bool referenceExistingKeyWithMaxUsage = (referenceProperties != null && referenceProperties.ContainsKey(queryProperty.Key));
                            UsageType referenceMaxUsage = referenceExistingKeyWithMaxUsage ?
                                                    referenceProperties[queryProperty.Key].Usage : (referenceProperties != null ? UsageType.O : tempFieldLink.Usage);

                            bool queryExistingKeyWithMaxUsage = (queryProperties != null && queryProperties.ContainsKey(queryProperty.Key));
                            UsageType queryMaxUsage = queryExistingKeyWithMaxUsage ?
                                                    queryProperties[queryProperty.Key].Usage : tempFieldLink.Usage;

                            model.MaxLength = Math.Max(model.MaxLength, Math.Max(referenceMaxLength, queryMaxLength));
                            model.MaxUsage = UsageTypeUtil.GetSimplestUsage(model.MaxUsage, UsageTypeUtil.GetSimplestUsage(referenceMaxUsage, queryMaxUsage));

                            pendingEntries.Add(() => new FieldLengthAndUsageComparisonEntryModel(queryProperty.Key, referenceContainsProperty, true,
                                                                                      referenceMaxLength, queryMaxLength,
                                                                                      referenceMaxLength == model.MaxLength, queryMaxLength == model.MaxLength,
                                                                                      referenceMaxUsage, queryMaxUsage,
                                                                                      referenceMaxUsage == model.MaxUsage, queryMaxUsage == model.MaxUsage));
                        }
                    } 
                }

                // Runs only after both loops, so every flag compares against the final maxima.
                foreach (Func<FieldLengthAndUsageComparisonEntryModel> createEntry in pendingEntries)
                {
                    model.Entries.Add(createEntry());
                }

                return model;
            }

            return null;
        }

        /// <summary>
        /// Opens or refreshes the log filter selector for one side. repaired is true whenever that
        /// side's selection model already existed; in that case only the filters are pushed to the
        /// presenter. On first use the presenter is wired to loading steps and given the full data.
        /// </summary>
        private void OpenLogFilterSelectorControl(GapAnalysisSide side, List<LogDataFilterEntryModel> dataFilters)
        {
            bool repaired = false;
            LogFilterSelectorControlPresenter logFilterSelectorControlPresenter = null;
            LogFilterSelectionModel logFilterSelectionModel = null;

            // Both branches run in parallel, each with its own model, presenter and Closed
            // handler; they differ only in which specification they read.
            if (side == GapAnalysisSide.Left)
            {
                if (_logFilterSelectionLeft == null)
                {
                    // The selection model is built from the current gap analysis data only once
                    // per side, so the source files are downloaded and checked only on the first
                    // call.
                    _logFilterSelectionLeft = new GapAnalysisModel(_view.GapAnalysisData);
                    _logFilterSelectionLeft.LogDataFilter = new LogDataFilterModel();

                    if (_logFilterSelectionLeft.ReferenceSpecificationDefinition != null && _logFilterSelectionLeft.ReferenceSpecificationDefinition.ContainsReverseEngineeringSourceFiles)
                    {
                        _logFilterSelectionLeft.ResetMessagesAndMessagePointers();
                        _logFilterSelectionLeft.FileMessages = GetOpenEntryFiles(_logFilterSelectionLeft.ReferenceSpecificationDefinition.ReverseEngineeringSourceFiles);
                    }
                }
                else
                {
                    repaired = true;
                }

                // No selector is shown when the side has no usable source files, and an existing
                // presenter is kept rather than replaced.
                if (_logFilterSelectorControlPresenterLeft == null && _logFilterSelectionLeft.FileMessages.Count > 0)
                {
                    _logFilterSelectorControlPresenterLeft = _view.ShowLogFilterSelectorControl();
                    _logFilterSelectorControlPresenterLeft.Closed += LogFilterSelectorControlPresenterLeft_Closed;
                }
                
                logFilterSelectionModel = _logFilterSelectionLeft;
                logFilterSelectorControlPresenter = _logFilterSelectorControlPresenterLeft;
            }
            else
            {
                if (_logFilterSelectionRight == null)
                {
                    _logFilterSelectionRight = new GapAnalysisModel(_view.GapAnalysisData);
                    _logFilterSelectionRight.LogDataFilter = new LogDataFilterModel();

                    if (_logFilterSelectionRight.QuerySpecificationDefinition != null && _logFilterSelectionRight.QuerySpecificationDefinition.ContainsReverseEngineeringSourceFiles)
                    {
                        _logFilterSelectionRight.ResetMessagesAndMessagePointers();
                        _logFilterSelectionRight.FileMessages = GetOpenEntryFiles(_logFilterSelectionRight.QuerySpecificationDefinition.ReverseEngineeringSourceFiles);
                    }
                }
                else
                {
                    repaired = true;
                }

                if (_logFilterSelectorControlPresenterRight == null && _logFilterSelectionRight.FileMessages.Count > 0)
                {
                    _logFilterSelectorControlPresenterRight = _view.ShowLogFilterSelectorControl();
                    _logFilterSelectorControlPresenterRight.Closed += LogFilterSelectorControlPresenterRight_Closed;
                }

                logFilterSelectionModel = _logFilterSelectionRight;
                logFilterSelectorControlPresenter = _logFilterSelectorControlPresenterRight;
            }

            // When either condition fails, the call ends after the model is set up and nothing is
            // displayed.
            if (logFilterSelectorControlPresenter != null && logFilterSelectionModel.FileMessages.Count > 0)
            {
                // The caller's filters replace the previous ones on every call, first or repeated.
                logFilterSelectionModel.LogDataFilter.ResetDataFilters(dataFilters);
                logFilterSelectionModel.LowMemoryUsageModeEnabled = true;
                logFilterSelectionModel.DisableLogTabSelection = true;

                // Subscribing only on the first pass keeps LogFilterSelectorPresenter_Loading_Step
                // from being attached again on each refresh, which would run it once per extra
                // subscription.
                if (!repaired)
                {
                    logFilterSelectorControlPresenter.Loading_Step += LogFilterSelectorPresenter_Loading_Step;
                    logFilterSelectorControlPresenter.SetNavigationVisibility(false, false, false);

                    logFilterSelectorControlPresenter.DisplayData(logFilterSelectionModel, true);
                }
                else
                {
                    logFilterSelectorControlPresenter.UpdateDataFilter(logFilterSelectionModel);
                }
            }
        }

        /// <summary>
        /// Makes sure each source file is present locally and returns the remaining entries as
        /// dictionary keys with null message lists. An entry whose file cannot be downloaded or
        /// found is removed from the passed list itself, here a specification's source file list,
        /// so that list afterwards holds only usable files.
        /// </summary>
        private Dictionary<OpenSaveEntry, List<string>> GetOpenEntryFiles(List<OpenSaveEntry> openEntries)
        {
            _view.ShowLoadingIcon();

            bool sourceNotFound = false;
            // Iterates over a copy because entries are removed from openEntries inside the loop;
            // removing from the list being enumerated would make List<T> throw
            // InvalidOperationException.
            foreach (var openEntry in new List<OpenSaveEntry>(openEntries))
            {
                // Only entries without a local path are downloaded. A failed download is logged
                // and flagged instead of stopping the loop, and the entry is then dropped by the
                // check below if no file exists.
                if (string.IsNullOrEmpty(openEntry.LocalFullName))
                {
                    try
                    {
                        LibraryUtil.DownloadLibraryDocument(openEntry);
                    }
                    catch (Exception e)
                    {
                        sourceNotFound = true;
                        ErrorUtil.LogError(e);
                    }
                }

                // An entry counts as usable only if UsableFullName is set and the file exists on
                // disk at this moment.
                if (string.IsNullOrEmpty(openEntry.UsableFullName) || !File.Exists(openEntry.UsableFullName))
                {
                    sourceNotFound = true;
                    openEntries.Remove(openEntry);
                }
            }

            _view.HideLoadingIcon();

            // A single warning covers all missing files and appears after the loading icon is
            // hidden.
            if (sourceNotFound)
            {
                string title = ResourceUtil.GetResource(_resourceManager, "ttlGapAnalysisResultControl_LoadSourceFile_NotFound");
                string message = ResourceUtil.GetResource(_resourceManager, "lblGapAnalysisResultControl_LoadSourceFile_NotFound");
                _view.ShowWarning(new WarningMessage(title, message));
            }

            // ToDictionary throws ArgumentException if the same entry appears twice in the list.
            return openEntries.ToDictionary(p => p, p => (List<string>)null);
        }

        /// <summary>
        /// Shows the side's specification in a read-only profile editor, created once per side. The
        /// restrictions on templates, XML schema export, imports and editing are applied only when
        /// the presenter is created. Every call redisplays the side's current library document and
        /// specification.
        /// </summary>
        private ProfileEditorControlPresenter OpenProfileEditor(GapAnalysisSide side)
        {
            ProfileEditorControlPresenter profileEditorPresenter = null;

            try
            {
                string title = ResourceUtil.GetResource(_resourceManager, "lblProfileEditorFormTitle");
                Library library = DocumentLibraryUtil.ReuseOrGetLibrary();
                LibraryDocument libraryDocument = (side == GapAnalysisSide.Left ? _view.GapAnalysisData.ReferenceLibraryDocument : _view.GapAnalysisData.QueryLibraryDocument);
                SpecificationDefinition specificationDefinition = (side == GapAnalysisSide.Left ? _view.GapAnalysisData.ReferenceSpecificationDefinition : _view.GapAnalysisData.QuerySpecificationDefinition);

                if (side == GapAnalysisSide.Left)
                {
                    if (_profileEditorControlPresenterLeft == null)
                    {
                        _profileEditorControlPresenterLeft = _view.ShowProfileEditor(title);
                        _profileEditorControlPresenterLeft.Closed += ProfileEditorControlPresenterLeft_Closed;
                        _profileEditorControlPresenterLeft.CustomTemplateEnabled = false;
                        _profileEditorControlPresenterLeft.ExportSpecificationXmlSchemaEnabled = false;
                        _profileEditorControlPresenterLeft.ImportElementEnabled = false;
                        _profileEditorControlPresenterLeft.IsReadOnly = true;
                    }

                    profileEditorPresenter = _profileEditorControlPresenterLeft;
                }
                else
                {
                    if (_profileEditorControlPresenterRight == null)
                    {
                        _profileEditorControlPresenterRight = _view.ShowProfileEditor(title);
                        _profileEditorControlPresenterRight.Closed += ProfileEditorControlPresenterRight_Closed;
                        _profileEditorControlPresenterRight.CustomTemplateEnabled = false;
                        _profileEditorControlPresenterRight.ExportSpecificationXmlSchemaEnabled = false;
                        _profileEditorControlPresenterRight.ImportElementEnabled = false;
                        _profileEditorControlPresenterRight.IsReadOnly = true;
                    }

                    profileEditorPresenter = _profileEditorControlPresenterRight;
                }

                profileEditorPresenter.DisplayData(library, libraryDocument, specificationDefinition, null);
            }
            catch (GenericException genericException)
            {
                // Only GenericException is caught, and it is shown as an error built from its
                // Title and Message. The method then returns whatever presenter was assigned,
                // which is null if the failure came before the assignment.
                string resourceName = genericException.Title;
                string resourceDescription = genericException.Message;

                _view.ShowError(new ErrorMessage(ErrorType.Custom, resourceName, resourceDescription, null));
            }

            return profileEditorPresenter;
        }

        /// <summary>
        /// Reuses one library editor per side and reloads it on every call with the side's document
        /// and specification, opening on the Segment tab. Unlike the profile editor, this method
        /// does not catch exceptions.
        /// </summary>
        private LibraryEditorPresenter OpenLibraryEditor(GapAnalysisSide side)
        {
            LibraryDocument libraryDocument = (side == GapAnalysisSide.Left ? _view.GapAnalysisData.ReferenceLibraryDocument : _view.GapAnalysisData.QueryLibraryDocument);
            SpecificationDefinition specificationDefinition = (side == GapAnalysisSide.Left ? _view.GapAnalysisData.ReferenceSpecificationDefinition : _view.GapAnalysisData.QuerySpecificationDefinition);

            LibraryEditorPresenter libraryEditorPresenter = null;
            if (side == GapAnalysisSide.Left)
            {
                if (_libraryEditorPresenterLeft == null)
                {
                    _libraryEditorPresenterLeft = _view.ShowLibraryEditor();
                    _libraryEditorPresenterLeft.Closed += LibraryEditorPresenterLeft_Closed;
                }

                libraryEditorPresenter = _libraryEditorPresenterLeft;
            }
            else
            {
                if (_libraryEditorPresenterRight == null)
                {
                    _libraryEditorPresenterRight = _view.ShowLibraryEditor();
                    _libraryEditorPresenterRight.Closed += LibraryEditorPresenterRight_Closed;
                }

                libraryEditorPresenter = _libraryEditorPresenterRight;
            }

            LibraryEditorModel libraryEditorModel = new LibraryEditorModel(TabLibrary.Segment, libraryDocument, specificationDefinition, false, false, true);
            libraryEditorPresenter.DisplayData(libraryEditorModel);

            return libraryEditorPresenter;
        }

        /// <summary>
        /// Uses the same per-side reuse as the library editor. The side's specification definition
        /// must not be null, because its TableLibrary is read to build the model.
        /// </summary>
        private TableEditorPresenter OpenTableEditor(GapAnalysisSide side)
        {
            LibraryDocument libraryDocument = (side == GapAnalysisSide.Left ? _view.GapAnalysisData.ReferenceLibraryDocument : _view.GapAnalysisData.QueryLibraryDocument);
            SpecificationDefinition specificationDefinition = (side == GapAnalysisSide.Left ? _view.GapAnalysisData.ReferenceSpecificationDefinition : _view.GapAnalysisData.QuerySpecificationDefinition);

            TableEditorPresenter tableEditorPresenter = null;
            if (side == GapAnalysisSide.Left)
            {
                if (_tableEditorPresenterLeft == null)
                {
                    _tableEditorPresenterLeft = _view.ShowTableEditor();
                    _tableEditorPresenterLeft.Closed += TableEditorPresenterLeft_Closed;
                }

                tableEditorPresenter = _tableEditorPresenterLeft;
            }
            else
            {
                if (_tableEditorPresenterRight == null)
                {
                    _tableEditorPresenterRight = _view.ShowTableEditor();
                    _tableEditorPresenterRight.Closed += TableEditorPresenterRight_Closed;
                }

                tableEditorPresenter = _tableEditorPresenterRight;
            }

            TableEditorModel tableEditorModel = new TableEditorModel(specificationDefinition.TableLibrary, libraryDocument, false, true);
            tableEditorPresenter.DisplayData(tableEditorModel);

            return tableEditorPresenter;
        }

        /// <summary>
        /// Null arguments, null menu entries and entries whose Value is not a
        /// GapAnalysisModificationEventArgs are ignored without any feedback.
        /// </summary>
        private void MenuEntry_PerformAction(MenuEntryEventArgs e)
        {
            if (e != null && e.MenuEntry != null)
            {
                GapAnalysisModificationEventArgs modificationArgs = e.MenuEntry.Value as GapAnalysisModificationEventArgs;

                if (modificationArgs != null)
                {
                    PerformModification(modificationArgs);
                }
            }
        }
    }
}
