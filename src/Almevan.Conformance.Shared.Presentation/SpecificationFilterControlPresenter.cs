/*
 * Coordinates a specification filter panel built from four element sub-presenters, one each for
 * messages, segments, data types and tables, which the view creates when it is registered.
 * DisplayData hands the model to the sub-presenters whose types it lists, shows them, and sets the
 * view's apply, export and import-mode state, including import-mode captions for the first listed
 * type. When a sub-presenter reports a selection change, the shared SimpleSpecificationFilter is
 * updated through the SpecificationDefinition hierarchy. Selecting cascades downward. Deselecting
 * gathers everything reachable from the deselected items, drops whatever remaining selections
 * still reach, and deselects the rest. Apply copies the view's import options into the model and
 * raises SpecificationFilter_DataChanged. RegisterView must precede DisplayData, because the
 * sub-presenters are created only there.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Resources;
using Almevan.Shared;
using Almevan.Shared.UI.Presentation;
using Almevan.Conformance.Shared.Presentation;
using System.Collections.Generic;
using Almevan.Shared.HL7.Specification;
using Almevan.Shared.HL7;
using Almevan.Shared.HL7.Comparison;
using Almevan.Shared.Util;

namespace Almevan.Conformance.Shared.Presentation
{
    public class SpecificationFilterControlPresenter : PresenterBase
    {
        #region event

        /// <summary>
        /// Event permitting to warn the next step that all the filters are loaded and
        /// the user has clicked on apply.
        /// </summary>
        public event EventHandler<SimpleSpecificationFilterChangedEventArgs> SpecificationFilter_DataChanged;

        #endregion event

        #region member

        /// <summary>
        /// Assigned only after base registration succeeds; every later method reads the current
        /// filter model from it through SpecificationFilter.
        /// </summary>
        private ISpecificationFilterControlView _view;
        /// <summary>
        /// Kept for DisplayData, which looks up the localized import-mode captions through it.
        /// </summary>
        private ResourceManager _resourceManager;
        /// <summary>
        /// The four element presenters are created by the view in RegisterView and all share one
        /// selection-changed handler, which tells them apart through the FilterType of each
        /// reported filter.
        /// </summary>
        private SpecificationFilterElementControlPresenter _messageFilterElementPresenter;
        private SpecificationFilterElementControlPresenter _segmentFilterElementPresenter;
        private SpecificationFilterElementControlPresenter _dataTypeFilterElementPresenter;
        private SpecificationFilterElementControlPresenter _tableFilterElementPresenter;

        #endregion member

        #region public method

        /// <summary>
        /// Register the view to present
        /// </summary>
        /// <param name="view">the new view to present</param>
        public void RegisterView(ISpecificationFilterControlView view, ResourceManager resourceManager)
        {
            // Any failure while wiring the view or its sub-presenters goes to ManageException as
            // an Error instead of propagating to the caller.
            try
            {
                base.RegisterView(view, resourceManager);
                // Wiring happens only if the base class accepted the view; otherwise the fields
                // stay unset and the later methods have nothing to work with.
                if (base.IsViewRegistered)
                {
                    this._view = view;
                    this._resourceManager = resourceManager;

                    this._view.Apply_Clicked += View_Apply_Clicked;

                    // Each sub-presenter is created and subscribed in turn; the order here fixes
                    // only the order of the ShowSpecificationFilterElementControl calls on the
                    // view.
                    _messageFilterElementPresenter = _view.ShowSpecificationFilterElementControl(
                        SpecificationFilterType.Message);
                    _messageFilterElementPresenter.SpecificationFilterElement_SelectionChanged +=
                        SpecificationFilterElementControlPresenter_SpecificationFilterElement_SelectionChanged;

                    _segmentFilterElementPresenter = _view.ShowSpecificationFilterElementControl(
                        SpecificationFilterType.Segment);
                    _segmentFilterElementPresenter.SpecificationFilterElement_SelectionChanged +=
                        SpecificationFilterElementControlPresenter_SpecificationFilterElement_SelectionChanged;

                    _dataTypeFilterElementPresenter = _view.ShowSpecificationFilterElementControl(
                        SpecificationFilterType.DataType);
                    _dataTypeFilterElementPresenter.SpecificationFilterElement_SelectionChanged +=
                        SpecificationFilterElementControlPresenter_SpecificationFilterElement_SelectionChanged;

                    _tableFilterElementPresenter = _view.ShowSpecificationFilterElementControl(
                        SpecificationFilterType.Table);
                    _tableFilterElementPresenter.SpecificationFilterElement_SelectionChanged +=
                        SpecificationFilterElementControlPresenter_SpecificationFilterElement_SelectionChanged;
                }
            }
            catch (Exception ex)
            {
                base.ManageException(ErrorType.Error, ex);
            }
        }

        /// <summary>
        /// unregister the view to present
        /// </summary>
        [SuppressMessage("Sonar.CodeSmell", "S2486:Generic exceptions should not be ignored", Justification = "We ignore it when cleaning the view")]
        public void UnregisterView()
        {
            try
            {
                // Each handler is detached only if its source was assigned, so this can run after
                // a RegisterView that failed partway or never ran.
                if (_view != null)
                {
                    _view.Apply_Clicked -= View_Apply_Clicked;
                }
                if (_messageFilterElementPresenter != null)
                {
                    _messageFilterElementPresenter.SpecificationFilterElement_SelectionChanged -=
                        SpecificationFilterElementControlPresenter_SpecificationFilterElement_SelectionChanged;
                }
                if (_segmentFilterElementPresenter != null)
                {
                    _segmentFilterElementPresenter.SpecificationFilterElement_SelectionChanged -=
                        SpecificationFilterElementControlPresenter_SpecificationFilterElement_SelectionChanged;
                }
                if (_dataTypeFilterElementPresenter != null)
                {
                    _dataTypeFilterElementPresenter.SpecificationFilterElement_SelectionChanged -=
                        SpecificationFilterElementControlPresenter_SpecificationFilterElement_SelectionChanged;
                }
                if (_tableFilterElementPresenter != null)
                {
                    _tableFilterElementPresenter.SpecificationFilterElement_SelectionChanged -=
                        SpecificationFilterElementControlPresenter_SpecificationFilterElement_SelectionChanged;
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Display the approriate sepcification filter element according to the input data
        /// </summary>
        /// <param name="data"></param>
        public void DisplayData(SimpleSpecificationFilterModel data)
        {
            try
            {
                // A null model skips the sub-presenter updates entirely; only the types listed in
                // SpecificationFilterTypes are populated and made visible, and the visibility of
                // unlisted types is left as the view already has it.
                if (data != null)
                {
                    if (data.SpecificationFilterTypes.Contains(SpecificationFilterType.Message))
                    {
                        _messageFilterElementPresenter.DisplayData(data, SpecificationFilterType.Message);
                        _view.SetFilterElementVisibility(SpecificationFilterType.Message, true);
                    }
                    if (data.SpecificationFilterTypes.Contains(SpecificationFilterType.Segment))
                    {
                        _segmentFilterElementPresenter.DisplayData(data, SpecificationFilterType.Segment);
                        _view.SetFilterElementVisibility(SpecificationFilterType.Segment, true);
                    }
                    if (data.SpecificationFilterTypes.Contains(SpecificationFilterType.DataType))
                    {
                        _dataTypeFilterElementPresenter.DisplayData(data, SpecificationFilterType.DataType);
                        _view.SetFilterElementVisibility(SpecificationFilterType.DataType, true);
                    }
                    if (data.SpecificationFilterTypes.Contains(SpecificationFilterType.Table))
                    {
                        _tableFilterElementPresenter.DisplayData(data, SpecificationFilterType.Table);
                        _view.SetFilterElementVisibility(SpecificationFilterType.Table, true);
                    }
                }
                // The view keeps the model itself; the selection handler and the Apply handler
                // both read and modify this same instance later.
                _view.SpecificationFilter = data;
                // In import mode Apply starts disabled; ProcessMenuAccessibility enables it once a
                // selection change leaves at least one element selected.
                _view.ApplyEnabled = !data.ImportModeEnabled;
                _view.ExportOptionsEnabled = data.ExportOptionsEnabled;
                _view.ImportModeEnabled = data.ImportModeEnabled;
                // The first listed filter type drives the captions below. For example, types
                // [Segment, Table] select Segment, and an empty or null list falls back to
                // Message.
                _view.SelectedFilterType = data != null && data.SpecificationFilterTypes != null && data.SpecificationFilterTypes.Count > 0 ?
                    data.SpecificationFilterTypes[0] :
                    SpecificationFilterType.Message;
                // Each case loads the three import-mode captions (import missing, replace all,
                // keep all) from resource keys suffixed with the type name, so the wording matches
                // the kind of element being imported.
                switch (_view.SelectedFilterType)
                {
                    case SpecificationFilterType.Message:
                        _view.ImportMode_ImportMissingText = ResourceUtil.GetResource(_resourceManager, "lblSpecificationFilterControl_ImportMode_ImportMissing_Message");
                        _view.ImportMode_ReplaceAllText = ResourceUtil.GetResource(_resourceManager, "lblSpecificationFilterControl_ImportMode_ReplaceAll_Message");
                        _view.ImportMode_KeepAllText = ResourceUtil.GetResource(_resourceManager, "lblSpecificationFilterControl_ImportMode_KeepAll_Message");
                        break;
                    case SpecificationFilterType.Segment:
                        _view.ImportMode_ImportMissingText = ResourceUtil.GetResource(_resourceManager, "lblSpecificationFilterControl_ImportMode_ImportMissing_Segment");
                        _view.ImportMode_ReplaceAllText = ResourceUtil.GetResource(_resourceManager, "lblSpecificationFilterControl_ImportMode_ReplaceAll_Segment");
                        _view.ImportMode_KeepAllText = ResourceUtil.GetResource(_resourceManager, "lblSpecificationFilterControl_ImportMode_KeepAll_Segment");
                        break;
                    case SpecificationFilterType.DataType:
                        _view.ImportMode_ImportMissingText = ResourceUtil.GetResource(_resourceManager, "lblSpecificationFilterControl_ImportMode_ImportMissing_DataType");
                        _view.ImportMode_ReplaceAllText = ResourceUtil.GetResource(_resourceManager, "lblSpecificationFilterControl_ImportMode_ReplaceAll_DataType");
                        _view.ImportMode_KeepAllText = ResourceUtil.GetResource(_resourceManager, "lblSpecificationFilterControl_ImportMode_KeepAll_DataType");
                        break;
                    case SpecificationFilterType.Table:
                        _view.ImportMode_ImportMissingText = ResourceUtil.GetResource(_resourceManager, "lblSpecificationFilterControl_ImportMode_ImportMissing_Table");
                        _view.ImportMode_ReplaceAllText = ResourceUtil.GetResource(_resourceManager, "lblSpecificationFilterControl_ImportMode_ReplaceAll_Table");
                        _view.ImportMode_KeepAllText = ResourceUtil.GetResource(_resourceManager, "lblSpecificationFilterControl_ImportMode_KeepAll_Table");
                        break;
                }
            }
            catch (Exception ex)
            {
                base.ManageException(ErrorType.Error, ex);
            }
        }

        #endregion public method

        #region private method

        /// <summary>
        /// Warn the whole system that the filters are updated
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void View_Apply_Clicked(object sender, EventArgs e)
        {
            try
            {
                // The import mode and export description chosen in the view are written into the
                // model before it is published, so subscribers receive them on the same object as
                // the selections.
                if (_view.SpecificationFilter != null)
                {
                    _view.SpecificationFilter.ImportMode = _view.ImportMode;
                    _view.SpecificationFilter.ExportDescription = _view.ExportDescription;
                }
                // The event is raised even when the view holds no model, in which case the
                // arguments carry null; the original sender is forwarded as is.
                SimpleSpecificationFilterChangedEventArgs eventArgs = new SimpleSpecificationFilterChangedEventArgs(_view.SpecificationFilter);
                OnSpecificationFilter_DataChanged(sender, eventArgs);
            }
            catch (Exception ex)
            {
                base.ManageException(ErrorType.Error, ex);
            }
        }

        /// <summary>
        /// Manage the dependencies between check box between this control
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void SpecificationFilterElementControlPresenter_SpecificationFilterElement_SelectionChanged(object sender,
            SpecificationFilterElementChangedEventArgs e)
        {
            // If there is no event data, no filter list, no model or no definition, nothing is
            // cascaded or refreshed, but the Apply button state is still recomputed at the end.
            if (e != null
                && e.Filters != null
                && _view.SpecificationFilter != null
                && _view.SpecificationFilter.SpecificationDefinition != null)
            {
                SimpleSpecificationFilter simpleSpecificationFilter = _view.SpecificationFilter.SimpleSpecificationFilter;

                // Selection cascades downward through the SimpleSpecificationFilter, one call per
                // reported filter. Only message, segment and data type filters trigger a cascade;
                // a table filter matches no case and changes nothing else.
                if (e.Selected)
                {
                    foreach (SimpleFilter filter in e.Filters)
                    {
                        switch (filter.FilterType)
                        {
                            case SpecificationFilterType.Message:
                                SimpleMessageFilter simpleMessageFilter = filter as SimpleMessageFilter;
                                simpleSpecificationFilter.CascadeMessageSelection(simpleMessageFilter.MsgStructID);
                                break;

                            case SpecificationFilterType.Segment:
                                SimpleSegmentFilter simpleSegmentFilter = filter as SimpleSegmentFilter;
                                simpleSpecificationFilter.CascadeSegmentSelection(simpleSegmentFilter.Name);
                                break;

                            case SpecificationFilterType.DataType:
                                SimpleDataTypeFilter simpleDataTypeFilter = filter as SimpleDataTypeFilter;
                                simpleSpecificationFilter.CascadeDataTypeSelection(simpleDataTypeFilter.DataType);
                                break;
                        }
                    }
                }
                else
                {
                    // These three sets collect the segments, data types and tables reachable from
                    // the deselected items. They start as candidates for deselection and shrink as
                    // the cleaning passes find them still in use.
                    HashSet<string> usedSegments = new HashSet<string>();
                    HashSet<string> usedDataTypes = new HashSet<string>();
                    HashSet<string> usedTables = new HashSet<string>();
                    
                    // A deselected message contributes its segments and everything below them. A
                    // deselected segment or data type contributes only its data types and tables,
                    // so it never adds segment names.
                    foreach (SimpleFilter filter in e.Filters)
                    {
                        switch (filter.FilterType)
                        {
                            case SpecificationFilterType.Message:
                                SimpleMessageFilter simpleMessageFilter = filter as SimpleMessageFilter;
                                GetElementUsedWithMessage(
                                    simpleMessageFilter.MsgStructID,
                                    simpleSpecificationFilter.SpecificationDefinition,
                                    ref usedSegments,
                                    ref usedDataTypes,
                                    ref usedTables);
                                break;

                            case SpecificationFilterType.Segment:
                                SimpleSegmentFilter simpleSegmentFilter = filter as SimpleSegmentFilter;
                                GetElementUsedWithSegment(
                                    simpleSegmentFilter.Name,
                                    simpleSpecificationFilter.SpecificationDefinition,
                                    ref usedDataTypes,
                                    ref usedTables);
                                break;

                            case SpecificationFilterType.DataType:
                                SimpleDataTypeFilter simpleDataTypeFilter = filter as SimpleDataTypeFilter;
                                GetElementUsedWithDataType(
                                    simpleDataTypeFilter.DataType,
                                    simpleSpecificationFilter.SpecificationDefinition,
                                    ref usedDataTypes,
                                    ref usedTables);
                                break;
                        }
                    }

                    // If the deselected items reach nothing, the cleaning and deselection passes
                    // are skipped. This happens, for example, when only tables are deselected or a
                    // data type's definition is final.
                    if(usedSegments.Count > 0 || usedDataTypes.Count > 0 || usedTables.Count > 0)
                    {
                        // Messages are cleaned first. Each segment a still-selected message uses
                        // is removed from the candidates together with its data types and tables,
                        // so the segment passes below only see segments that no remaining message
                        // needs.
                        foreach (SimpleMessageFilter filter in simpleSpecificationFilter.GetSelectedMessages())
                        {
                            CleanMessageSelection(filter.MsgStructID, 
                                simpleSpecificationFilter.SpecificationDefinition, 
                                ref usedSegments,
                                ref usedDataTypes,
                                ref usedTables);
                        }

                        // A selected segment that is still a candidate is skipped here because it
                        // is going to be deselected itself; only segments outside the candidate
                        // set protect their data types and tables.
                        foreach (SimpleSegmentFilter filter in simpleSpecificationFilter.GetSelectedSegments())
                        {
                            if (!usedSegments.Contains(filter.Name))
                            {
                                CleanSegmentSelection(filter.Name, 
                                    simpleSpecificationFilter.SpecificationDefinition,
                                    ref usedDataTypes,
                                    ref usedTables);
                            }
                        }

                        // Likewise, only selected data types that are not candidates themselves
                        // protect their nested data types and tables.
                        foreach (SimpleDataTypeFilter filter in simpleSpecificationFilter.GetSelectedDataTypes())
                        {
                            if (!usedDataTypes.Contains(filter.DataType))
                            {
                                CleanDataTypeSelection(filter.DataType, 
                                    simpleSpecificationFilter.SpecificationDefinition,
                                    ref usedDataTypes,
                                    ref usedTables);
                            }
                        }

                        // Whatever survives the cleaning passes is reached only through deselected
                        // items and is switched off by name. For example, deselecting message A
                        // with segments S1 and S2 while a selected message B also uses S1 removes
                        // S1 and its descendants, so only S2 and what only S2 reaches get
                        // deselected.
                        foreach (string messagesHash in usedSegments)
                        {
                            simpleSpecificationFilter.ChangeSelectionSegmentFilter(messagesHash, false);
                        }

                        foreach (string segmentsHash in usedDataTypes)
                        {
                            simpleSpecificationFilter.ChangeSelectionDataTypeFilter(segmentsHash, false);
                        }

                        foreach (string fieldsHash in usedTables)
                        {
                            simpleSpecificationFilter.ChangeSelectionTableFilter(fieldsHash, false);
                        }
                    }
                }

                // Update all the presenter in the view
                if (_segmentFilterElementPresenter != null)
                {
                    // Both branches change the SimpleSpecificationFilter directly rather than
                    // through these presenters, so each one is asked to re-read its selection from
                    // the model; the message presenter is not refreshed here.
                    _segmentFilterElementPresenter.UpdateSelection();
                }
                if (_dataTypeFilterElementPresenter != null)
                {
                    _dataTypeFilterElementPresenter.UpdateSelection();
                }
                if (_tableFilterElementPresenter != null)
                {
                    _tableFilterElementPresenter.UpdateSelection();
                }
            }

            // Runs after every selection change, including ignored ones, because the Apply state
            // in import mode depends on whether anything is selected.
            ProcessMenuAccessibility();
        }

        /// <summary>
        /// warn everyone of the apply button is clicked
        /// </summary>
        /// <param name="sender"></param>
        private void OnSpecificationFilter_DataChanged(object sender, SimpleSpecificationFilterChangedEventArgs e)
        {
            // Raising is skipped when there are no subscribers, which would otherwise be a call on
            // a null delegate.
            if (SpecificationFilter_DataChanged != null)
            {
                SpecificationFilter_DataChanged(sender, e);
            }
        }

        /// <summary>
        /// Enable the apply button according to the current selection
        /// </summary>
        private void ProcessMenuAccessibility()
        {
            // Apply Filter
            _view.ApplyEnabled = _view.SpecificationFilter != null
                && (!_view.SpecificationFilter.ImportModeEnabled
                || (_view.SpecificationFilter.SimpleSpecificationFilter != null
                && _view.SpecificationFilter.SimpleSpecificationFilter.ContainsSelectedElement));
        }      

        /// <summary>
        /// Adds each segment of the message's structure to usedSegments and descends into its
        /// fields. A message the definition does not know yields an empty list, so nothing is
        /// added.
        /// </summary>
        private void GetElementUsedWithMessage(string message, 
            SpecificationDefinition specificationDefinition,
            ref HashSet<string> usedSegments,
            ref HashSet<string> usedDataTypes,
            ref HashSet<string> usedTables)
        {
            MessageDefinition messageDefinition = specificationDefinition.GetMessage(message);
            foreach (SegmentLink segment in messageDefinition != null ? 
                messageDefinition.GetAllSegmentLink() : 
                new List<SegmentLink>())
            {
                // A segment is added before it is descended into, so a segment that appears
                // several times in one message, or in several deselected messages, is walked only
                // once.
                if (!usedSegments.Contains(segment.Name))
                {
                    usedSegments.Add(segment.Name);
                    GetElementUsedWithSegment(segment.Name, 
                        specificationDefinition,
                        ref usedDataTypes,
                        ref usedTables);
                }
            }
        }

        /// <summary>
        /// For every field of the segment, records the field's data type and, when the field names
        /// one, its table. Each newly seen data type is expanded further through
        /// GetElementUsedWithDataType.
        /// </summary>
        private void GetElementUsedWithSegment(string segment,
            SpecificationDefinition specificationDefinition,
            ref HashSet<string> usedDataTypes,
            ref HashSet<string> usedTables)
        {
            SegmentDefinition segmentDef = specificationDefinition.GetSegment(segment);
            // An unknown segment, or one without field references, adds nothing.
            if(segmentDef != null && segmentDef.FieldReferences != null)
            {
                foreach(FieldLink field in segmentDef.FieldReferences)
                {
                    if (!usedDataTypes.Contains(field.DataType))
                    {
                        usedDataTypes.Add(field.DataType);
                        GetElementUsedWithDataType(field.DataType,
                            specificationDefinition,
                            ref usedDataTypes,
                            ref usedTables);
                    }

                    // Fields with no table name add no table. A table is recorded whether or not
                    // the data type was seen before, because it belongs to the field link and not
                    // to the data type.
                    if(!string.IsNullOrEmpty(field.Table) && 
                        !usedTables.Contains(field.Table))
                    {
                        usedTables.Add(field.Table);
                    }
                }
            }
        }

        /// <summary>
        /// Expands a composite data type into the data types and tables of its components,
        /// following nested components recursively.
        /// </summary>
        private void GetElementUsedWithDataType(string dataType,
            SpecificationDefinition specificationDefinition,
            ref HashSet<string> usedDataTypes,
            ref HashSet<string> usedTables)
        {
            FieldDefinition fieldDef = specificationDefinition.GetField(dataType);
            // Definitions marked final, and unknown data types, have no components to follow, so
            // the recursion stops there.
            if (fieldDef != null && !fieldDef.IsFinal)
            {
                foreach (FieldLink field in fieldDef.FieldReferences)
                {
                    // Each data type is added before it is expanded, so a data type that refers
                    // back to itself directly or through others is expanded once and the recursion
                    // ends.
                    if (!usedDataTypes.Contains(field.DataType))
                    {
                        usedDataTypes.Add(field.DataType);
                        GetElementUsedWithDataType(field.DataType,
                            specificationDefinition,
                            ref usedDataTypes,
                            ref usedTables);
                    }

                    if (!string.IsNullOrEmpty(field.Table) &&
                        !usedTables.Contains(field.Table))
                    {
                        usedTables.Add(field.Table);
                    }
                }
            }
        }

        /// <summary>
        /// Mirrors GetElementUsedWithMessage but removes entries instead of adding them. A segment
        /// of this still-selected message that is a candidate is taken out, along with its data
        /// types and tables.
        /// </summary>
        private void CleanMessageSelection(string message,
            SpecificationDefinition specificationDefinition,
            ref HashSet<string> potentalSegmentsToRemove,
            ref HashSet<string> potentialDataTypesToRemove,
            ref HashSet<string> potentialTablesToRemove)
        {
            MessageDefinition messageDefinition = specificationDefinition.GetMessage(message);
            foreach (SegmentLink segment in messageDefinition != null ?
                messageDefinition.GetAllSegmentLink() :
                new List<SegmentLink>())
            {
                // Only segments still in the candidate set are descended into. A segment already
                // removed by an earlier message has had its descendants cleaned at that time.
                if (potentalSegmentsToRemove.Contains(segment.Name))
                {
                    potentalSegmentsToRemove.Remove(segment.Name);
                    CleanSegmentSelection(segment.Name,
                        specificationDefinition,
                        ref potentialDataTypesToRemove,
                        ref potentialTablesToRemove);
                }
            }
        }

        /// <summary>
        /// Removes from the candidate sets the data types and tables this segment's fields use,
        /// because a segment that stays selected still needs them.
        /// </summary>
        private void CleanSegmentSelection(string segment,
            SpecificationDefinition specificationDefinition,            
            ref HashSet<string> potentialDataTypesToRemove,
            ref HashSet<string> potentialTablesToRemove)
        {
            SegmentDefinition segmentDef = specificationDefinition.GetSegment(segment);
            if (segmentDef != null && segmentDef.FieldReferences != null)
            {
                foreach (FieldLink field in segmentDef.FieldReferences)
                {
                    // Removal happens before recursion, which both marks the data type as kept and
                    // stops repeated or cyclic descent; a data type that is not a candidate is not
                    // descended into.
                    if (potentialDataTypesToRemove.Contains(field.DataType))
                    {
                        potentialDataTypesToRemove.Remove(field.DataType);
                        CleanDataTypeSelection(field.DataType,
                            specificationDefinition,
                            ref potentialDataTypesToRemove,
                            ref potentialTablesToRemove);
                    }

                    if (!string.IsNullOrEmpty(field.Table) &&
                        potentialTablesToRemove.Contains(field.Table))
                    {
                        potentialTablesToRemove.Remove(field.Table);
                    }
                }
            }
        }

        /// <summary>
        /// Removes the components of a kept data type from the candidates, recursing into nested
        /// composite types; final or unknown definitions stop the descent.
        /// </summary>
        private void CleanDataTypeSelection(string dataType,
            SpecificationDefinition specificationDefinition,
            ref HashSet<string> potentialDataTypesToRemove,
            ref HashSet<string> potentialTablesToRemove)
        {
            FieldDefinition fieldDef = specificationDefinition.GetField(dataType);
            if (fieldDef != null && !fieldDef.IsFinal)
            {
                foreach (FieldLink field in fieldDef.FieldReferences)
                {
                    if (potentialDataTypesToRemove.Contains(field.DataType))
                    {
                        potentialDataTypesToRemove.Remove(field.DataType);
                        CleanDataTypeSelection(field.DataType,
                            specificationDefinition,
                            ref potentialDataTypesToRemove,
                            ref potentialTablesToRemove);
                    }

                    // As with segments, a table is kept whenever any field link of a kept data
                    // type names it, regardless of whether that link's data type was still a
                    // candidate.
                    if (!string.IsNullOrEmpty(field.Table) &&
                        potentialTablesToRemove.Contains(field.Table))
                    {
                        potentialTablesToRemove.Remove(field.Table);
                    }
                }
            }
        }

        #endregion private method
    }
}
