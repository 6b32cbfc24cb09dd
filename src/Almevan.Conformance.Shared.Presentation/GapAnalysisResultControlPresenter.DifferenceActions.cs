/*
 * Builds the context menu actions of the gap analysis result grids, and handles filtering and
 * progress display for GapAnalysisResultControlPresenter. For a single selected pair of left and
 * right comparison entries, CreateDifferenceActions fills up to two profile-update menu entries,
 * one per side. These hold copy actions for each differing attribute, or add actions for a whole
 * trigger event, table or table entry. Every action carries a GapAnalysisModificationEventArgs and
 * is routed to MenuEntry_PerformAction. The difference filters set on the view's GapAnalysisData
 * are turned into sets of visible row indexes by ApplyFilters, which runs the recursive AND/OR
 * check of ApplyFilter over both entry lists in parallel. Progress updates are marshalled to the
 * view's thread before they are shown.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using Almevan.ServerAdapter;
using Almevan.Shared;
using Almevan.Shared.Comparison;
using Almevan.Shared.HL7;
using Almevan.Shared.HL7.Specification;
using Almevan.Shared.HL7.UI.Presentation;
using Almevan.Shared.Table;
using Almevan.Shared.UI.Presentation;
using Almevan.Shared.Util;

namespace Almevan.Conformance.Shared.Presentation {

	public partial class GapAnalysisResultControlPresenter : PresenterBase {

		#region Methods
		/// <summary>
		/// Each pair is the left entry as Key and the right entry as Value, taken from the same
		/// grid row. Actions are offered only when exactly one row is selected; otherwise nothing
		/// is added, and the request is cancelled unless e already held actions.
		/// </summary>
		private void CreateDifferenceActions(GapAnalysisDifferenceGridType gridType, List<KeyValuePair<BaseComparisonEntry, BaseComparisonEntry>> selectedEntries, ActionsNeededEventArgs e) {
            if (selectedEntries.Count == 1) {
                BaseComparisonEntry leftEntry = selectedEntries[0].Key;
                BaseComparisonEntry rightEntry = selectedEntries[0].Value;
                // The row qualifies through the left entry alone; the right entry's own flags are
                // not checked.
                if (leftEntry.IsDifferent || leftEntry.PropertyDifferences.Count > 0) {
                    // leftLibrary is used below without a null check, while rightLibrary may be
                    // null.
                    var leftLibrary = _view.GapAnalysisData.ReferenceLibraryDocument;
                    var rightLibrary = _view.GapAnalysisData.QueryLibraryDocument;
                    var leftSpecificationDefinition = _view.GapAnalysisData.ReferenceSpecificationDefinition;
                    var rightSpecificationDefinition = _view.GapAnalysisData.QuerySpecificationDefinition;
                    string updateName = ResourceUtil.GetResource(_resourceManager, "lblGapAnalysisResultControlUpdateProfile");
                    string setValueName = ResourceUtil.GetResource(_resourceManager, "lblGapAnalysisResultControlSetAttributeValue");
                    // Parent entry for actions that change the left specification. It is disabled
                    // when that document is read-only or locked by another user, but its child
                    // actions are still added.
                    MenuEntry leftManager = new MenuEntry() {
                        Enabled = !leftLibrary.IsReadOnlyOrLockedByOther(),
                        DisplayName = string.Format(updateName, _view.GapAnalysisData.LeftSpecificationName)
                    };
                    // A missing right library disables the right-side parent, just like a
                    // read-only or locked one.
                    MenuEntry rightManager = new MenuEntry() {
                        Enabled = rightLibrary != null ? !rightLibrary.IsReadOnlyOrLockedByOther() : false,
                        DisplayName = string.Format(updateName, _view.GapAnalysisData.RightSpecificationName)
                    };
                    // Attribute-level differences take priority: when there are any, no
                    // add-element actions are offered, even if the entry is also marked as
                    // different.
                    if (leftEntry.PropertyDifferences.Count > 0) {
                        Dictionary<DifferenceAttributeType, string> difDico = null;
                        List<CustomColumn> cusCols = null;
                        // Property names listed here never get copy actions for this grid type.
                        var readOnlyProperties = new HashSet<string>();

                        // For each grid type, difDico maps attribute types to display names,
                        // merging the element's own attributes with those of its link. cusCols
                        // holds the custom columns defined in the filter model for that grid.
                        switch (gridType) {
                            case GapAnalysisDifferenceGridType.TriggerEvent:
                                difDico = MessageDefinition.GetGapAnalysisDifferenceAttributeDictionary();
                                // Trigger events have no custom columns, so cusCols stays null and
                                // any custom-valued difference gets an empty name and empty
                                // values.
                                foreach (string readOnlyProperty in TRIGGER_EVENT_READ_ONLY_PROPERTIES) { readOnlyProperties.Add(readOnlyProperty); }
                                break;
                            case GapAnalysisDifferenceGridType.Segment:
                                difDico = SegmentDefinition.GetGapAnalysisDifferenceAttributeDictionary();
                                // Dictionary.Add throws if the link dictionary repeats a key that
                                // the definition dictionary already has.
                                foreach (var pair in SegmentLink.GetGapAnalysisDifferenceAttributeDictionary()) {
                                    difDico.Add(pair.Key, pair.Value);
                                }
                                cusCols = _view.GapAnalysisData.GapAnalysisFilter.GetCustomColumns(SpecificationDefinitionCustomControlType.MessageCustomControls);
                                foreach (string readOnlyProperty in SEGMENT_READ_ONLY_PROPERTIES) { readOnlyProperties.Add(readOnlyProperty); }
                                break;
                            case GapAnalysisDifferenceGridType.Field:
                                difDico = FieldDefinition.GetGapAnalysisDifferenceAttributeDictionary();
                                foreach (var pair in FieldLink.GetGapAnalysisDifferenceAttributeDictionary(_view.GapAnalysisData.GapAnalysisOptions)) {
                                    difDico.Add(pair.Key, pair.Value);
                                }
                                cusCols = _view.GapAnalysisData.GapAnalysisFilter.GetCustomColumns(SpecificationDefinitionCustomControlType.FieldCustomControls);
                                foreach (string readOnlyProperty in FIELD_READ_ONLY_PROPERTIES) { readOnlyProperties.Add(readOnlyProperty); }
                                // Field names are offered for copying only when fields are
                                // compared by position; otherwise Name is read-only.
                                if (!_view.GapAnalysisData.CompareFieldByPosition) { readOnlyProperties.Add("Name"); }
                                break;
                            case GapAnalysisDifferenceGridType.Table:
                                difDico = Table.GetGapAnalysisDifferenceAttributeDictionary();
                                foreach (var pair in TableEntry.GetGapAnalysisDifferenceAttributeDictionary()) {
                                    difDico.Add(pair.Key, pair.Value);
                                }
                                cusCols = _view.GapAnalysisData.GapAnalysisFilter.GetCustomColumns(SpecificationDefinitionCustomControlType.TableCustomControls);
                                foreach (string readOnlyProperty in TABLE_READ_ONLY_PROPERTIES) { readOnlyProperties.Add(readOnlyProperty); }
                                break;
                        }

                        // A deferred LINQ query: it is enumerated once by the loop and again by
                        // Count below, each time filtering PropertyDifferences anew.
                        var differences = leftEntry.PropertyDifferences.Where(property => !readOnlyProperties.Contains(property));
                        foreach (string property in differences) {
                            // Each difference string is parsed into an attribute type. Custom
                            // values are looked up among the custom columns by name; the others
                            // are read by reflection from the property whose name is the
                            // attribute's EnumValue.
                            var attributeType = DifferenceAttributeType.Read(property);
                            string displayName = string.Empty;
                            string leftValue = string.Empty;
                            string rightValue = string.Empty;

                            if (attributeType.IsCustomValue) {
                                if (cusCols != null) {
                                    // A custom attribute with no matching column keeps empty
                                    // display name and values, but still gets an action.
                                    var cusCol = cusCols.FirstOrDefault(entry => entry.Name == attributeType.EnumValue);
                                    if (cusCol != null) {
                                        displayName = cusCol.DisplayName;
                                        leftValue = leftEntry.GetCustomPropertyValue(cusCol.Name);
                                        rightValue = rightEntry.GetCustomPropertyValue(cusCol.Name);
                                    }
                                }
                            } else if (difDico.ContainsKey(attributeType)) {
                                displayName = difDico[attributeType];
                                // The PropertyInfo comes from the left entry's runtime type and is
                                // applied to the right entry too, so both entries must be of a
                                // type that has that property. Values that are not strings become
                                // null through the as cast.
                                var property1 = leftEntry.GetType().GetProperty(attributeType.EnumValue);
                                if (property1 != null) {
                                    leftValue = property1.GetValue(leftEntry, null) as string;
                                    rightValue = property1.GetValue(rightEntry, null) as string;
                                }
                            }

                            // Null values are shown as empty text in the action labels.
                            leftValue = string.IsNullOrEmpty(leftValue) ? string.Empty : leftValue;
                            rightValue = string.IsNullOrEmpty(rightValue) ? string.Empty : rightValue;
                            // Copy action placed under the left parent: ModificationType
                            // RightToLeft, with the left entry, library and definition as the
                            // target and the right ones as the source.
                            var eventArgs = new GapAnalysisModificationEventArgs() {
                                ModificationType = GapAnalysisModificationType.RightToLeft,
                                ComparisonEntry = leftEntry,
                                OtherComparisonEntry = rightEntry,
                                DifferenceAttributeType = attributeType,
                                GridType = gridType,
                                LibraryDocument = leftLibrary,
                                SpecificationDefinition = leftSpecificationDefinition,
                                OtherLibraryDocument = rightLibrary,
                                OtherSpecificationDefinition = rightSpecificationDefinition
                            };
                            // The label shows the attribute display name and the value that would
                            // be written, which is the right-hand value. Example: a differing
                            // length of 10 on the right and 20 on the left shows 10 here and 20 in
                            // the mirrored right action.
                            var leftAction = new MenuEntry() {
                                Enabled = true,
                                DisplayName = string.Format(setValueName, displayName, rightValue),
                                Value = eventArgs,
                                EventHandler = MenuEntry_PerformAction
                            };
                            leftManager.MenuEntries.Add(leftAction);

                            // Mirror of the action above for the right parent: LeftToRight, with
                            // the right side as target and the left side as source.
                            eventArgs = new GapAnalysisModificationEventArgs() {
                                ModificationType = GapAnalysisModificationType.LeftToRight,
                                ComparisonEntry = rightEntry,
                                OtherComparisonEntry = leftEntry,
                                DifferenceAttributeType = attributeType,
                                GridType = gridType,
                                LibraryDocument = rightLibrary,
                                SpecificationDefinition = rightSpecificationDefinition,
                                OtherLibraryDocument = leftLibrary,
                                OtherSpecificationDefinition = leftSpecificationDefinition
                            };
                            var rightAction = new MenuEntry() {
                                Enabled = true,
                                DisplayName = string.Format(setValueName, displayName, leftValue),
                                Value = eventArgs,
                                EventHandler = MenuEntry_PerformAction
                            };
                            rightManager.MenuEntries.Add(rightAction);
                        }

                        // With two or more editable differences, a bulk action is added per side.
                        // Its event args carry no DifferenceAttributeType, unlike the
                        // per-attribute ones.
                        if (differences.Count() > 1) {
                            string setValuesName = ResourceUtil.GetResource(_resourceManager, "lblGapAnalysisResultControlSetAttributeValues");
                            var eventArgs = new GapAnalysisModificationEventArgs() {
                                ModificationType = GapAnalysisModificationType.RightToLeft,
                                ComparisonEntry = leftEntry,
                                OtherComparisonEntry = rightEntry,
                                GridType = gridType,
                                LibraryDocument = leftLibrary,
                                SpecificationDefinition = leftSpecificationDefinition,
                                OtherLibraryDocument = rightLibrary,
                                OtherSpecificationDefinition = rightSpecificationDefinition
                            };
                            // The bulk label names the source specification: the right
                            // specification's name for the action that updates the left side.
                            var leftAction = new MenuEntry() {
                                Enabled = true,
                                DisplayName = string.Format(setValuesName, _view.GapAnalysisData.RightSpecificationName),
                                Value = eventArgs,
                                EventHandler = MenuEntry_PerformAction
                            };
                            leftManager.MenuEntries.Add(leftAction);

                            eventArgs = new GapAnalysisModificationEventArgs() {
                                ModificationType = GapAnalysisModificationType.LeftToRight,
                                ComparisonEntry = rightEntry,
                                OtherComparisonEntry = leftEntry,
                                GridType = gridType,
                                LibraryDocument = rightLibrary,
                                SpecificationDefinition = rightSpecificationDefinition,
                                OtherLibraryDocument = leftLibrary,
                                OtherSpecificationDefinition = leftSpecificationDefinition
                            };
                            // Mirror of the bulk action: it updates the right side, and its label
                            // names the left specification.
                            var rightAction = new MenuEntry() {
                                Enabled = true,
                                DisplayName = string.Format(setValuesName, _view.GapAnalysisData.LeftSpecificationName),
                                Value = eventArgs,
                                EventHandler = MenuEntry_PerformAction
                            };
                            rightManager.MenuEntries.Add(rightAction);
                        }

                    } else if (leftEntry.IsDifferent) {
                        // Reached when the entry is different but has no attribute differences.
                        // Only trigger event and table grids get add actions; segment and field
                        // rows get none.
                        if (gridType == GapAnalysisDifferenceGridType.TriggerEvent) {
                            var triggerEventComparisonEntry = leftEntry as TriggerEventComparisonEntry;
                            if (triggerEventComparisonEntry != null) {
                                // The definition to add is MessageDefinition1 when present,
                                // otherwise MessageDefinition2. When both are null, no action is
                                // created.
                                var messageDefinition = triggerEventComparisonEntry.MessageDifference.MessageDefinition1 != null ? triggerEventComparisonEntry.MessageDifference.MessageDefinition1 : triggerEventComparisonEntry.MessageDifference.MessageDefinition2;
                                // A present MessageDefinition1 gives RightToLeft, which places the
                                // action under the left parent and names the left specification.
                                // Otherwise the action is LeftToRight under the right parent.
                                var modificationType = triggerEventComparisonEntry.MessageDifference.MessageDefinition1 != null ? GapAnalysisModificationType.RightToLeft : GapAnalysisModificationType.LeftToRight;
                                string actionName = ResourceUtil.GetResource(_resourceManager, "lblGapAnalysisResultControlAddTriggerEvent");
                                if (messageDefinition != null) {
                                    var eventArgs = new GapAnalysisModificationEventArgs() {
                                        ModificationType = modificationType,
                                        ComparisonEntry = (modificationType == GapAnalysisModificationType.RightToLeft ? leftEntry : rightEntry),
                                        OtherComparisonEntry = (modificationType == GapAnalysisModificationType.RightToLeft ? rightEntry : leftEntry),
                                        DifferenceAttributeType = null,
                                        GridType = gridType,
                                        LibraryDocument = (modificationType == GapAnalysisModificationType.RightToLeft ? leftLibrary : rightLibrary),
                                        SpecificationDefinition = (modificationType == GapAnalysisModificationType.RightToLeft ? leftSpecificationDefinition : rightSpecificationDefinition),
                                        OtherLibraryDocument = (modificationType == GapAnalysisModificationType.RightToLeft ? rightLibrary : leftLibrary),
                                        OtherSpecificationDefinition = (modificationType == GapAnalysisModificationType.RightToLeft ? rightSpecificationDefinition : leftSpecificationDefinition)
                                    };
                                    // The label is formatted with the message structure id and the
                                    // name of the specification that would receive it.
                                    var action = new MenuEntry() {
                                        Enabled = true,
                                        DisplayName = string.Format(actionName, messageDefinition.MsgStructID, modificationType == GapAnalysisModificationType.RightToLeft ? _view.GapAnalysisData.LeftSpecificationName : _view.GapAnalysisData.RightSpecificationName),
                                        Value = eventArgs,
                                        EventHandler = MenuEntry_PerformAction
                                    };
                                    if (modificationType == GapAnalysisModificationType.RightToLeft) {
                                        leftManager.MenuEntries.Add(action);
                                    } else {
                                        rightManager.MenuEntries.Add(action);
                                    }
                                }
                            }
                        } else if (gridType == GapAnalysisDifferenceGridType.Table) {
                            // Table rows may stand for a missing table entry or a whole missing
                            // table; both cases are read from TableEntryDifference.
                            var tableComparisonEntry = leftEntry as TableComparisonEntry;
                            if (tableComparisonEntry != null) {
                                // Each of table and tableEntry takes the first side's object when
                                // present, otherwise the second side's.
                                var table = tableComparisonEntry.TableEntryDifference.Table1 != null ? tableComparisonEntry.TableEntryDifference.Table1 : tableComparisonEntry.TableEntryDifference.Table2;
                                var tableEntry = tableComparisonEntry.TableEntryDifference.TableEntry1 != null ? tableComparisonEntry.TableEntryDifference.TableEntry1 : tableComparisonEntry.TableEntryDifference.TableEntry2;
                                // RightToLeft only when the first side has both the table and the
                                // entry. Example: Table1 and Table2 present but TableEntry1 null
                                // gives LeftToRight, with TableEntry2 as the entry shown.
                                var modificationType = tableComparisonEntry.TableEntryDifference.Table1 != null && tableComparisonEntry.TableEntryDifference.TableEntry1 != null ? GapAnalysisModificationType.RightToLeft : GapAnalysisModificationType.LeftToRight;
                                // A table missing on either side also gets an action that adds the
                                // whole table, in addition to the entry action.
                                var isNewTable = tableComparisonEntry.TableEntryDifference.Table1 == null || tableComparisonEntry.TableEntryDifference.Table2 == null;
                                string actionName = ResourceUtil.GetResource(_resourceManager, "lblGapAnalysisResultControlAddTable");
                                string actionTableEntryName = ResourceUtil.GetResource(_resourceManager, "lblGapAnalysisResultControlAddTableEntry");
                                if (table != null) {
                                    // The entry action targets the Value attribute; its target and
                                    // source are swapped by modificationType just as for trigger
                                    // events.
                                    var eventArgs = new GapAnalysisModificationEventArgs() {
                                        ModificationType = modificationType,
                                        ComparisonEntry = (modificationType == GapAnalysisModificationType.RightToLeft ? leftEntry : rightEntry),
                                        OtherComparisonEntry = (modificationType == GapAnalysisModificationType.RightToLeft ? rightEntry : leftEntry),
                                        DifferenceAttributeType = DifferenceAttributeType.Value,
                                        GridType = gridType,
                                        LibraryDocument = (modificationType == GapAnalysisModificationType.RightToLeft ? leftLibrary : rightLibrary),
                                        SpecificationDefinition = (modificationType == GapAnalysisModificationType.RightToLeft ? leftSpecificationDefinition : rightSpecificationDefinition),
                                        OtherLibraryDocument = (modificationType == GapAnalysisModificationType.RightToLeft ? rightLibrary : leftLibrary),
                                        OtherSpecificationDefinition = (modificationType == GapAnalysisModificationType.RightToLeft ? rightSpecificationDefinition : leftSpecificationDefinition)
                                    };
                                    // The label is formatted with the entry's Value and the table
                                    // Id.
                                    var action = new MenuEntry() {
                                        Enabled = true,
                                        DisplayName = string.Format(actionTableEntryName, tableEntry.Value, table.Id),
                                        Value = eventArgs,
                                        EventHandler = MenuEntry_PerformAction
                                    };
                                    if (modificationType == GapAnalysisModificationType.RightToLeft) {
                                        leftManager.MenuEntries.Add(action);
                                    } else {
                                        rightManager.MenuEntries.Add(action);
                                    }

                                    // The table action is built from copies of the entry action's
                                    // args and menu entry, then has its DifferenceAttributeType
                                    // cleared to null. This null is the only field in the args
                                    // that sets it apart from the entry action.
                                    if (isNewTable) {
                                        var newEventArgs = new GapAnalysisModificationEventArgs(eventArgs);
                                        var newAction = new MenuEntry(action);
                                        newEventArgs.DifferenceAttributeType = null;
                                        newAction.Value = newEventArgs;
                                        newAction.DisplayName = string.Format(actionName, table.Id, modificationType == GapAnalysisModificationType.RightToLeft ? _view.GapAnalysisData.LeftSpecificationName : _view.GapAnalysisData.RightSpecificationName);
                                        if (modificationType == GapAnalysisModificationType.RightToLeft) {
                                            leftManager.MenuEntries.Add(newAction);
                                        } else {
                                            rightManager.MenuEntries.Add(newAction);
                                        }
                                    }

                                }
                            }
                        }
                    }

                    // A parent menu is offered only when it received at least one child action.
                    if (leftManager.MenuEntries.Count > 0) { e.Actions.Add(leftManager); }
                    if (rightManager.MenuEntries.Count > 0) { e.Actions.Add(rightManager); }
                }
            }

            // Cancelling lets the caller skip showing an empty menu. The check counts every action
            // in e, including any the caller added before this call.
            if (e.Actions.Count == 0) {
                e.Cancel = true;
            }
        }

        /// <summary>
        /// Inverse of GapAnalysisDifferenceGridTypeToSpecificationFilterType: Message maps to
        /// TriggerEvent and DataType maps to Field. Any other filter type throws
        /// NotImplementedException.
        /// </summary>
        private GapAnalysisDifferenceGridType SpecificationFilterTypeToGapAnalysisDifferenceGridType(SpecificationFilterType specificationFilterType) {
            switch (specificationFilterType) {
                case SpecificationFilterType.Message:
                    return GapAnalysisDifferenceGridType.TriggerEvent;
                case SpecificationFilterType.Segment:
                    return GapAnalysisDifferenceGridType.Segment;
                case SpecificationFilterType.DataType:
                    return GapAnalysisDifferenceGridType.Field;
                case SpecificationFilterType.Table:
                    return GapAnalysisDifferenceGridType.Table;
                default:
                    throw new NotImplementedException();
            }
        }

        /// <summary>
        /// Message and DataType are the filter types of the trigger event and field grids. Any
        /// other grid type throws NotImplementedException.
        /// </summary>
        private SpecificationFilterType GapAnalysisDifferenceGridTypeToSpecificationFilterType(GapAnalysisDifferenceGridType gapAnalysisDifferenceGridType) {
            switch (gapAnalysisDifferenceGridType) {
                case GapAnalysisDifferenceGridType.TriggerEvent:
                    return SpecificationFilterType.Message;
                case GapAnalysisDifferenceGridType.Segment:
                    return SpecificationFilterType.Segment;
                case GapAnalysisDifferenceGridType.Field:
                    return SpecificationFilterType.DataType;
                case GapAnalysisDifferenceGridType.Table:
                    return SpecificationFilterType.Table;
                default:
                    throw new NotImplementedException();
            }
        }

        /// <summary>
        /// Any exception raised while updating the view goes to ManageException, so progress
        /// reporting never propagates an error to the loader.
        /// </summary>
        private void UpdateMessageLoadingStatus(LoadingProgressEventArgs progress) {
            try {
                // When called off the view's thread, it re-invokes itself on that thread with the
                // same progress and returns, so the view is only touched from its own thread.
                if (_view.InvokeMethodRequired) {
                    _view.InvokeMethod(new DelegateUpdateMessageLoadingStatus(UpdateMessageLoadingStatus), progress);
                    return;
                }
                if (progress != null) {
                    string unknownMessageNumber = ResourceUtil.GetResource(_resourceManager, "msgLoadingHL7MessageLogUnknownNumber");
                    // A TotalElement of int.MaxValue stands for an unknown count and is shown with
                    // the unknown-number text rather than the number.
                    string progresStr = String.Format(ResourceUtil.GetResource(_resourceManager, "msgLoadingHL7MessageLog"), progress.IndexCurrentElement, progress.TotalElement < int.MaxValue ? progress.TotalElement.ToString() : unknownMessageNumber);
                    // Example with TotalElement 3: index 1 shows the icon, index 2 updates it, and
                    // index 3 updates and hides it. With TotalElement 1, the first call shows it,
                    // and the check below hides it at once.
                    if (progress.IndexCurrentElement == 1) {
                        _view.ShowProgressIcon(progresStr, progress.TotalElement);
                    } else if (progress.IndexCurrentElement < progress.TotalElement) {
                        _view.UpdateProgressIcon(progresStr, progress.IndexCurrentElement, progress.TotalElement);
                    } else {
                        _view.UpdateProgressIcon(progresStr, progress.IndexCurrentElement, progress.TotalElement);
                        _view.HideProgressIcon();
                    }

                    // A second hide covers loads flagged Finished before reaching the total, such
                    // as those with an unknown count that never reach int.MaxValue.
                    if (progress.Finished ||
                        progress.IndexCurrentElement == progress.TotalElement) {
                        _view.HideProgressIcon();
                    }
                }
            } catch (Exception ex) {
                ManageException(ex);
            }
        }

        /// <summary>
        /// Opens the difference filter dialog for one grid, giving it both specifications and the
        /// view's live filter list for that grid type.
        /// </summary>
        private void ShowGapAnalysisDifferenceFilter(GapAnalysisDifferenceGridType gridType) {
            // The dialog title comes from a resource key built from the grid type's enum name, so
            // renaming an enum member needs a matching resource.
            string localiseGridType = ResourceUtil.GetResource(_resourceManager, "ttlGapAnalysisDifferenceGridType_GapAnalysisResultControl_" + gridType.ToString());
            GapAnalysisDifferenceFilterControlPresenter presenter = _view.ShowGapAnalysisDifferenceFilter(localiseGridType);
            List<GapAnalysisDifferenceFilterEntry> filters = null;
            switch (gridType) {
                case GapAnalysisDifferenceGridType.TriggerEvent:
                    filters = _view.GapAnalysisData.TriggerEventDifferenceFilters;
                    break;
                case GapAnalysisDifferenceGridType.Segment:
                    filters = _view.GapAnalysisData.SegmentDifferenceFilters;
                    break;
                case GapAnalysisDifferenceGridType.Field:
                    filters = _view.GapAnalysisData.FieldDifferenceFilters;
                    break;
                case GapAnalysisDifferenceGridType.Table:
                    filters = _view.GapAnalysisData.TableDifferenceFilters;
                    break;
            }
            // The filter list is passed as the same list object held by GapAnalysisData, not a
            // copy.
            presenter.DisplayData(_view.GapAnalysisData.ReferenceLibraryDocument, _view.GapAnalysisData.ReferenceSpecificationDefinition, _view.GapAnalysisData.QueryLibraryDocument, _view.GapAnalysisData.QuerySpecificationDefinition, gridType, filters);
            // A handler is subscribed on every call; each call gets its own presenter from the
            // view.
            presenter.Closed += GapAnalysisDifferenceFilterControlPresenter_Closed;
        }

        /// <summary>
        /// Recomputes the visible rows of one grid from its filter list, then refreshes that grid.
        /// No filters gives a null index set in place of an empty one.
        /// </summary>
        private void ApplyFilters(GapAnalysisDifferenceGridType gridType) {
            DataFilterGrouping dataFilterGrouping;
            switch (gridType) {
                case GapAnalysisDifferenceGridType.TriggerEvent:
                    dataFilterGrouping = DataFilterGrouping.GetDataFilterGrouping(_view.GapAnalysisData.TriggerEventDifferenceFilters.Cast<FilterBase>());
                    // Row indexes come from pairing the left and right entry lists of
                    // GapAnalysisDifferences1 and GapAnalysisDifferences2 position by position.
                    _view.GapAnalysisData.FilteredTriggerEventEntryIndexes = dataFilterGrouping.ContainsFilters ? CreateFilteredEntryIndexes(_view.GapAnalysisData.GapAnalysisDifferences1.TriggerEventComparisonsModel.TriggerEventComparisonEntries, _view.GapAnalysisData.GapAnalysisDifferences2.TriggerEventComparisonsModel.TriggerEventComparisonEntries, dataFilterGrouping) : null;
                    break;
                case GapAnalysisDifferenceGridType.Segment:
                    dataFilterGrouping = DataFilterGrouping.GetDataFilterGrouping(_view.GapAnalysisData.SegmentDifferenceFilters.Cast<FilterBase>());
                    _view.GapAnalysisData.FilteredSegmentEntryIndexes = dataFilterGrouping.ContainsFilters ? CreateFilteredEntryIndexes(_view.GapAnalysisData.GapAnalysisDifferences1.SegmentComparisonsModel.SegmentComparisonEntries, _view.GapAnalysisData.GapAnalysisDifferences2.SegmentComparisonsModel.SegmentComparisonEntries, dataFilterGrouping) : null;
                    break;
                case GapAnalysisDifferenceGridType.Field:
                    dataFilterGrouping = DataFilterGrouping.GetDataFilterGrouping(_view.GapAnalysisData.FieldDifferenceFilters.Cast<FilterBase>());
                    _view.GapAnalysisData.FilteredFieldEntryIndexes = dataFilterGrouping.ContainsFilters ? CreateFilteredEntryIndexes(_view.GapAnalysisData.GapAnalysisDifferences1.FieldComparisonsModel.FieldComparisonEntries, _view.GapAnalysisData.GapAnalysisDifferences2.FieldComparisonsModel.FieldComparisonEntries, dataFilterGrouping) : null;
                    break;
                case GapAnalysisDifferenceGridType.Table:
                    dataFilterGrouping = DataFilterGrouping.GetDataFilterGrouping(_view.GapAnalysisData.TableDifferenceFilters.Cast<FilterBase>());
                    _view.GapAnalysisData.FilteredTableEntryIndexes = dataFilterGrouping.ContainsFilters ? CreateFilteredEntryIndexes(_view.GapAnalysisData.GapAnalysisDifferences1.TableComparisonsModel.TableComparisonEntries, _view.GapAnalysisData.GapAnalysisDifferences2.TableComparisonsModel.TableComparisonEntries, dataFilterGrouping) : null;
                    break;
            }
            // The refresh runs even when the filtered index set did not change.
            _view.RefreshGrid(gridType);
        }

        /// <summary>
        /// Returns the indexes of the rows whose left and right entries satisfy the filters. The
        /// two lists are walked by the same index, so entitiesB must be at least as long as
        /// entitiesA.
        /// </summary>
        private HashSet<int> CreateFilteredEntryIndexes(IList entitiesA, IList entitiesB, DataFilterGrouping filters) {
            var result = new HashSet<int>();
            for (int i = 0; i < entitiesA.Count; i++) {
                var leftEntry = entitiesA[i] as BaseComparisonEntry;
                // Items that are not BaseComparisonEntry become null here and are passed on to the
                // filter check as null.
                var rightEntry = entitiesB[i] as BaseComparisonEntry;
                if (ApplyFilter(leftEntry, rightEntry, filters)) {
                    result.Add(i);
                }
            }
            return result;
        }

        /// <summary>
        /// Evaluates a filter grouping recursively against one row. Each plain filter tests the
        /// entry on its chosen side against the other side, and nested groupings recurse. The
        /// result is the value of the last entry evaluated, and an empty grouping returns true.
        /// </summary>
        private static bool ApplyFilter(BaseComparisonEntry leftEntry, BaseComparisonEntry rightEntry, DataFilterGrouping filters) {
            bool match = true;
            int i;
            // Writes And back into the grouping when no operator is set. This changes the grouping
            // object itself, so later rows see And directly.
            filters.OperatorType = filters.OperatorType == OperatorType.None ? OperatorType.And : filters.OperatorType;
            for (i = 0; i < filters.Entries.Count; i++) {
                var entry = filters.Entries[i];
                if (entry.Filter is GapAnalysisDifferenceFilterEntry) {
                    var filterEntry = entry.Filter as GapAnalysisDifferenceFilterEntry;
                    // Each filter picks its own side, so one grouping can mix conditions on left
                    // and right entries.
                    var filteredEntry = filterEntry.GapAnalysisSide == GapAnalysisSide.Left ? leftEntry : rightEntry;
                    var otherEntry = filterEntry.GapAnalysisSide == GapAnalysisSide.Left ? rightEntry : leftEntry;
                    match = ValidateComparisonEntry(filteredEntry, otherEntry, filterEntry);
                    // Short-circuits: Or stops at the first match, And at the first failure.
                    // Example: And over true, false, true stops at the second entry and returns
                    // false.
                    if (filters.OperatorType == OperatorType.Or && match) break;
                    if (filters.OperatorType == OperatorType.And && !match) break;

                } else if (entry.Grouping != null) {
                    // A nested grouping counts as a single entry of the parent, with the same
                    // short-circuit rule; entries holding neither a filter nor a grouping leave
                    // match unchanged.
                    match = ApplyFilter(leftEntry, rightEntry, entry.Grouping);
                    if (filters.OperatorType == OperatorType.Or && match || filters.OperatorType == OperatorType.And && !match) break;
                }

            }
            // With no break, this is the outcome of the last entry checked, which for Or with all
            // entries failing is false.
            return match;
        }
        #endregion Methods
    }
}
