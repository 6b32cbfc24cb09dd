/*
 * Connects the gap analysis result view with its filter panel, the log filter selector and the row
 * context menus. RegisterView must run first: it stores the view and resource manager, subscribes
 * to the view's events, and opens the filter panel, whose presenter it keeps and subscribes to as
 * well. DisplayData then prepares the model, fills the filter panel, computes the comparison,
 * hands the model to the view, filters each grid and sets which columns are visible. The
 * Actions_Needed handlers build a context menu for each clicked cell. Each MenuEntry carries one
 * shared GapAnalysisResultActionArgs, and its GroupID keeps related items together. UnregisterView
 * removes the same subscriptions again.
 */
using Almevan.Report.GapAnalysis;
using Almevan.Shared;
using Almevan.Shared.Comparison;
using Almevan.Shared.HL7;
using Almevan.Shared.HL7.Specification;
using Almevan.Shared.HL7.UI.Presentation;
using Almevan.Shared.UI.Presentation;
using Almevan.Shared.Util;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Resources;

namespace Almevan.Conformance.Shared.Presentation
{
	public partial class GapAnalysisResultControlPresenter : PresenterBase
	{
		/// <summary>
		/// Set only by RegisterView. Most members use it without a null check, so they rely on
		/// registration having happened first.
		/// </summary>
		private IGapAnalysisResultControlView _view;
		/// <summary>
		/// Supplies the wait message and every menu label. DisplayData does nothing while this is
		/// null.
		/// </summary>
		private ResourceManager _resourceManager;
		/// <summary>
		/// Comes from the view's ShowGapAnalysisFilter during registration. Its events drive
		/// attribute selection, element checks and the expanded panel.
		/// </summary>
		private GapAnalysisFilterControlPresenter _gapAnalysisFilterPresenter;
		/// <summary>
		/// Holds the selector opened by the most recent View_Filter_Clicked; each click replaces
		/// it. UnregisterView detaches handlers from this instance only.
		/// </summary>
		private LogFilterSelectorControlPresenter _logFilterSelectorPresenter;
		private LogFilterSelectorControlPresenter _logFilterSelectorControlPresenterLeft;
		private LogFilterSelectorControlPresenter _logFilterSelectorControlPresenterRight;
		private LogFilterSelectionModel _logFilterSelectionLeft;
		private LogFilterSelectionModel _logFilterSelectionRight;
		private ProfileEditorControlPresenter _profileEditorControlPresenterLeft;
		private ProfileEditorControlPresenter _profileEditorControlPresenterRight;
		private LibraryEditorPresenter _libraryEditorPresenterLeft;
		private LibraryEditorPresenter _libraryEditorPresenterRight;
		private TableEditorPresenter _tableEditorPresenterLeft;
		private TableEditorPresenter _tableEditorPresenterRight;

		public event EventHandler<LogFilterSelectionEventArgs> FilterSelectionChanged;
		public event EventHandler<EventArgs> Close_Clicked;
		public event EventHandler<GapAnalysisElementsSelectionChangedEventArgs> Elements_SelectionChanged;
		public event EventHandler<EventArgs> Attributes_SelectionChanged;
		public event EventHandler<LockLibraryDocumentEventArgs> LockDocument_Required;
		public event EventHandler<EventArgs> DifferenceFilters_SelectionChanged;
		public event EventHandler<EventArgs> FilterElement_CheckedChanged;

		/// <summary>
		/// The base registration comes first, so IsViewRegistered is true before any handler can
		/// run DisplayData. If a step throws, ManageException records it with ErrorType.Admin, and
		/// the subscriptions made before that step stay attached.
		/// </summary>
		public void RegisterView(IGapAnalysisResultControlView view, ResourceManager resourceManager)
		{
			try
			{
				base.RegisterView((IBaseView)view, resourceManager);
				_view = view;
				_resourceManager = resourceManager;
				_view.Filter_Clicked += new EventHandler<EventArgs>(View_Filter_Clicked);
				_view.Close_Clicked += new EventHandler<EventArgs>(View_Close_Clicked);
				_view.Modification_Requested += new EventHandler<GapAnalysisModificationEventArgs>(View_Modification_Requested);
				_view.ExpandedPanel_Changed += new EventHandler<ObjectEventArgs>(View_ExpandedPanel_Changed);
				_view.Difference_FilterClicked += new EventHandler<ObjectEventArgs>(View_Difference_FilterClicked);
				_view.TriggerEventEntry_Actions_Needed += new EventHandler<GapAnalysisResultActionsNeededEventArgs>(View_TriggerEventEntry_Actions_Needed);
				_view.SegmentEntry_Actions_Needed += new EventHandler<GapAnalysisResultActionsNeededEventArgs>(View_SegmentEntry_Actions_Needed);
				_view.FieldEntry_Actions_Needed += new EventHandler<GapAnalysisResultActionsNeededEventArgs>(View_FieldEntry_Actions_Needed);
				_view.TableEntry_Actions_Needed += new EventHandler<GapAnalysisResultActionsNeededEventArgs>(View_TableEntry_Actions_Needed);
				_view.TriggerEventTask_Actions_Needed += new EventHandler<GridViewActionsNeededEventArgs>(View_TriggerEventTask_Actions_Needed);
				_view.SegmentTask_Actions_Needed += new EventHandler<GridViewActionsNeededEventArgs>(View_SegmentTask_Actions_Needed);
				_view.FieldTask_Actions_Needed += new EventHandler<GridViewActionsNeededEventArgs>(View_FieldTask_Actions_Needed);
				_view.TableTask_Actions_Needed += new EventHandler<GridViewActionsNeededEventArgs>(View_TableTask_Actions_Needed);
				// This needs _view to be assigned already, and the returned presenter must exist
				// before its events are subscribed.
				_gapAnalysisFilterPresenter = _view.ShowGapAnalysisFilter();
				_gapAnalysisFilterPresenter.GapAnalysisFilter_DataChanged += new EventHandler<GapAnalysisFilterChangedEventArgs>(GapAnalysisFilterPresenter_GapAnalysisFilter_DataChanged);
				_gapAnalysisFilterPresenter.Elements_SelectionChanged += new EventHandler<GapAnalysisElementsSelectionChangedEventArgs>(GapAnalysisFilterPresenter_Elements_SelectionChanged);
				_gapAnalysisFilterPresenter.Attributes_SelectionChanged += new EventHandler<GapAnalysisAttributesSelectionChangedEventArgs>(GapAnalysisFilterPresenter_Attributes_SelectionChanged);
				_gapAnalysisFilterPresenter.ExpandedPanel_Changed += new EventHandler<ObjectEventArgs>(GapAnalysisFilterPresenter_ExpandedPanel_Changed);
				_gapAnalysisFilterPresenter.FilterElement_CheckedChanged += new EventHandler<EventArgs>(GapAnalysisFilterPresenter_FilterElement_CheckedChanged);
			}
			catch (Exception ex)
			{
				base.ManageException(ErrorType.Admin, ex);
			}
		}

		/// <summary>
		/// Subtracting a newly built delegate removes the earlier subscription, because delegates
		/// with the same target and method compare equal. The null checks let this run before
		/// registration or more than once. Any exception is swallowed without being reported.
		/// </summary>
		public void UnregisterView()
		{
			try
			{
				if (_view != null)
				{
					_view.Filter_Clicked -= new EventHandler<EventArgs>(View_Filter_Clicked);
					_view.Close_Clicked -= new EventHandler<EventArgs>(View_Close_Clicked);
					_view.Modification_Requested -= new EventHandler<GapAnalysisModificationEventArgs>(View_Modification_Requested);
					_view.ExpandedPanel_Changed -= new EventHandler<ObjectEventArgs>(View_ExpandedPanel_Changed);
					_view.Difference_FilterClicked -= new EventHandler<ObjectEventArgs>(View_Difference_FilterClicked);
					_view.TriggerEventEntry_Actions_Needed -= new EventHandler<GapAnalysisResultActionsNeededEventArgs>(View_TriggerEventEntry_Actions_Needed);
					_view.SegmentEntry_Actions_Needed -= new EventHandler<GapAnalysisResultActionsNeededEventArgs>(View_SegmentEntry_Actions_Needed);
					_view.FieldEntry_Actions_Needed -= new EventHandler<GapAnalysisResultActionsNeededEventArgs>(View_FieldEntry_Actions_Needed);
					_view.TableEntry_Actions_Needed -= new EventHandler<GapAnalysisResultActionsNeededEventArgs>(View_TableEntry_Actions_Needed);
					_view.TriggerEventTask_Actions_Needed -= new EventHandler<GridViewActionsNeededEventArgs>(View_TriggerEventTask_Actions_Needed);
					_view.SegmentTask_Actions_Needed -= new EventHandler<GridViewActionsNeededEventArgs>(View_SegmentTask_Actions_Needed);
					_view.FieldTask_Actions_Needed -= new EventHandler<GridViewActionsNeededEventArgs>(View_FieldTask_Actions_Needed);
					_view.TableTask_Actions_Needed -= new EventHandler<GridViewActionsNeededEventArgs>(View_TableTask_Actions_Needed);
				}
				if (_gapAnalysisFilterPresenter != null)
				{
					_gapAnalysisFilterPresenter.GapAnalysisFilter_DataChanged -= new EventHandler<GapAnalysisFilterChangedEventArgs>(GapAnalysisFilterPresenter_GapAnalysisFilter_DataChanged);
					_gapAnalysisFilterPresenter.Elements_SelectionChanged -= new EventHandler<GapAnalysisElementsSelectionChangedEventArgs>(GapAnalysisFilterPresenter_Elements_SelectionChanged);
					_gapAnalysisFilterPresenter.Attributes_SelectionChanged -= new EventHandler<GapAnalysisAttributesSelectionChangedEventArgs>(GapAnalysisFilterPresenter_Attributes_SelectionChanged);
					_gapAnalysisFilterPresenter.ExpandedPanel_Changed -= new EventHandler<ObjectEventArgs>(GapAnalysisFilterPresenter_ExpandedPanel_Changed);
					_gapAnalysisFilterPresenter.FilterElement_CheckedChanged -= new EventHandler<EventArgs>(GapAnalysisFilterPresenter_FilterElement_CheckedChanged);
				}
				// This presenter exists only after the filter button has been clicked at least
				// once.
				if (_logFilterSelectorPresenter != null)
				{
					_logFilterSelectorPresenter.Loading_Step -= new EventHandler<LoadingProgressEventArgs>(LogFilterSelectorPresenter_Loading_Step);
					_logFilterSelectorPresenter.Cancel_Clicked -= new EventHandler<EventArgs>(LogFilterSelectorPresenter_Cancel_Clicked);
					_logFilterSelectorPresenter.Next_Clicked -= new EventHandler<LogFilterSelectionEventArgs>(LogFilterSelectorPresenter_Next_Clicked);
					_logFilterSelectorPresenter.Closed -= new EventHandler<EventArgs>(LogFilterSelectorPresenter_Closed);
				}
			}
			catch
			{
			}
		}

		/// <summary>
		/// Silently does nothing when the model is null, no view is registered, or no resource
		/// manager is known. The steps run in a fixed order: prepare the specification filter, show
		/// the wait icon, fill the filter panel, compute the comparison, give the model to the
		/// view, filter the grids, set column visibility, and hide the icon.
		/// </summary>
		public void DisplayData(GapAnalysisModel model)
		{
			try
			{
				if (model != null && base.IsViewRegistered && _resourceManager != null)
				{
					// Runs before DisplayGapAnalysisFilterData, because that call reads
					// model.GapAnalysisFilter.
					model.CreateOrLoadSpecificationFilter();
					string resource = ResourceUtil.GetResource(_resourceManager, "msgGapAnalysisComparing");
					_view.ShowWaitIcon(resource);
					DisplayGapAnalysisFilterData(model.GapAnalysisFilter, model.LeftSpecificationName, model.RightSpecificationName, model.GapAnalysisOptions);
					ComputeProfileComparisonData(model);
					// Assigned before ApplyFilters and SyncColumnsWithAttributes, because both
					// read their data from _view.GapAnalysisData rather than from the model
					// parameter.
					_view.GapAnalysisData = model;
					ApplyFilters();
					// In sync mode, each grid's visible columns come from the filter's selected
					// attributes. Otherwise the saved column sets are restored, and a null set
					// leaves that grid's current visibility unchanged.
					if (_view.GapAnalysisData.SyncColumnsWithAttributes)
					{
						SyncColumnsWithAttributes(SpecificationFilterType.Message);
						SyncColumnsWithAttributes(SpecificationFilterType.Segment);
						SyncColumnsWithAttributes(SpecificationFilterType.DataType);
						SyncColumnsWithAttributes(SpecificationFilterType.Table);
					}
					else
					{
						if (model.TriggerEventVisibleColumns != null)
						{
							_view.SetColumnsVisibility(SpecificationFilterType.Message, model.TriggerEventVisibleColumns);
						}
						if (model.SegmentVisibleColumns != null)
						{
							_view.SetColumnsVisibility(SpecificationFilterType.Segment, model.SegmentVisibleColumns);
						}
						if (model.FieldVisibleColumns != null)
						{
							_view.SetColumnsVisibility(SpecificationFilterType.DataType, model.FieldVisibleColumns);
						}
						if (model.TableVisibleColumns != null)
						{
							_view.SetColumnsVisibility(SpecificationFilterType.Table, model.TableVisibleColumns);
						}
					}
					_view.HideWaitIcon();
				}
			}
			catch (Exception ex)
			{
				base.ManageException(ErrorType.Admin, ex);
			}
		}

		public void UpdateSpecificationStatus()
		{
			try
			{
				_view.UpdateSpecificationStatus();
			}
			catch (Exception ex)
			{
				base.ManageException(ErrorType.Admin, ex);
			}
		}

		/// <summary>
		/// Reads the view's current visible column sets in the order trigger event, segment, field,
		/// table. There is no try block here, so an exception, such as one from an unregistered
		/// view, goes back to the caller.
		/// </summary>
		public Almevan.Report.GapAnalysis.ReportColumnSelection GetReportColumnSelection()
		{
			return new Almevan.Report.GapAnalysis.ReportColumnSelection(_view.TriggerEventVisibleColumns, _view.SegmentVisibleColumns, _view.FieldVisibleColumns, _view.TableVisibleColumns);
		}

		public void CloseLogFilterSelection()
		{
			try
			{
				_view.CloseLogFilterSelector();
			}
			catch (Exception ex)
			{
				base.ManageException(ErrorType.Admin, ex);
			}
		}

		/// <summary>
		/// Filters the four grids in a fixed order. All four calls share one try block, so a
		/// failure on one grid skips the grids after it.
		/// </summary>
		public void ApplyFilters()
		{
			try
			{
				ApplyFilters(GapAnalysisDifferenceGridType.TriggerEvent);
				ApplyFilters(GapAnalysisDifferenceGridType.Segment);
				ApplyFilters(GapAnalysisDifferenceGridType.Field);
				ApplyFilters(GapAnalysisDifferenceGridType.Table);
			}
			catch (Exception ex)
			{
				base.ManageException(ErrorType.Admin, ex);
			}
		}

		/// <summary>
		/// Builds one set of column names from the EnumValue of each selected attribute. Segment
		/// merges three attribute lists, DataType merges two and Table merges two. The HashSet
		/// removes repeated names. For example, if segment attributes give "Name" and "Usage" and
		/// link attributes give "Usage" and "Repeatable", the view shows Name, Usage and
		/// Repeatable.
		/// </summary>
		public void SyncColumnsWithAttributes(SpecificationFilterType specificationFilterType)
		{
			try
			{
				HashSet<string> columns = null;
				switch (specificationFilterType)
				{
				case SpecificationFilterType.Message:
					columns = new HashSet<string>(from entry in _view.GapAnalysisData.GapAnalysisFilter.MessageAttributes
					select entry.EnumValue);
					break;
				case SpecificationFilterType.Segment:
					columns = new HashSet<string>(from entry in _view.GapAnalysisData.GapAnalysisFilter.SegmentAttributes.Union(_view.GapAnalysisData.GapAnalysisFilter.SegmentGroupLinkAttributes).Union(_view.GapAnalysisData.GapAnalysisFilter.SegmentLinkAttributes)
					select entry.EnumValue);
					break;
				case SpecificationFilterType.DataType:
					columns = new HashSet<string>(from entry in _view.GapAnalysisData.GapAnalysisFilter.DataTypeAttributes.Union(_view.GapAnalysisData.GapAnalysisFilter.FieldLinkAttributes)
					select entry.EnumValue);
					break;
				case SpecificationFilterType.Table:
					columns = new HashSet<string>(from entry in _view.GapAnalysisData.GapAnalysisFilter.TableAttributes.Union(_view.GapAnalysisData.GapAnalysisFilter.TableEntryAttributes)
					select entry.EnumValue);
					break;
				}
				// Filter types not listed in the switch leave columns null, so the view is not
				// changed for them.
				if (columns != null)
				{
					_view.SetColumnsVisibility(specificationFilterType, columns);
				}
			}
			catch (Exception ex)
			{
				base.ManageException(ErrorType.Admin, ex);
			}
		}

		/// <summary>
		/// Opens the log filter selector on a new model built from the view's current data. Message
		/// edition is turned off on that new object, not on the view's model.
		/// </summary>
		private void View_Filter_Clicked(object sender, EventArgs e)
		{
			try
			{
				GapAnalysisModel gapAnalysisModel = new GapAnalysisModel(_view.GapAnalysisData);
				gapAnalysisModel.MessageEditionEnabled = false;
				_logFilterSelectorPresenter = _view.ShowLogFilterSelector();
				_logFilterSelectorPresenter.DisplayData(gapAnalysisModel, true);
				_logFilterSelectorPresenter.SetNavigationVisibility(true, false, true);
				// Handlers are attached only after DisplayData, so events raised during that call
				// do not reach this presenter.
				_logFilterSelectorPresenter.Loading_Step += new EventHandler<LoadingProgressEventArgs>(LogFilterSelectorPresenter_Loading_Step);
				_logFilterSelectorPresenter.Cancel_Clicked += new EventHandler<EventArgs>(LogFilterSelectorPresenter_Cancel_Clicked);
				_logFilterSelectorPresenter.Next_Clicked += new EventHandler<LogFilterSelectionEventArgs>(LogFilterSelectorPresenter_Next_Clicked);
				_logFilterSelectorPresenter.Closed += new EventHandler<EventArgs>(LogFilterSelectorPresenter_Closed);
			}
			catch (Exception ex)
			{
				base.ManageException(ErrorType.Admin, ex);
			}
		}

		/// <summary>
		/// Hands the close request to OnClose_Clicked with the original sender and arguments.
		/// </summary>
		private void View_Close_Clicked(object sender, EventArgs e)
		{
			OnClose_Clicked(sender, e);
		}

		/// <summary>
		/// Passes the modification request to PerformModification, and any exception goes to
		/// ManageException.
		/// </summary>
		private void View_Modification_Requested(object sender, GapAnalysisModificationEventArgs e)
		{
			try
			{
				PerformModification(e);
			}
			catch (Exception ex)
			{
				base.ManageException(ErrorType.Admin, ex);
			}
		}

		/// <summary>
		/// The panel id is parsed as a grid type, and TriggerEvent is used if it cannot be parsed.
		/// It is then mapped to a filter type, so the filter panel shows the matching attribute
		/// tab.
		/// </summary>
		private void View_ExpandedPanel_Changed(object sender, ObjectEventArgs e)
		{
			try
			{
				GapAnalysisDifferenceGridType specFilterType = EnumUtil.TryParse<GapAnalysisDifferenceGridType>(e.Object, GapAnalysisDifferenceGridType.TriggerEvent);
				_gapAnalysisFilterPresenter.SetAttributeTabVisible(GapAnalysisDifferenceGridTypeToSpecificationFilterType(specFilterType));
			}
			catch (Exception ex)
			{
				base.ManageException(ErrorType.Admin, ex);
			}
		}

		private void View_Difference_FilterClicked(object sender, ObjectEventArgs e)
		{
			try
			{
				// This is a direct cast, so e.Object must be a boxed
				// GapAnalysisDifferenceGridType. Any other value throws, and the catch below
				// reports it.
				ShowGapAnalysisDifferenceFilter((GapAnalysisDifferenceGridType)e.Object);
			}
			catch (Exception ex)
			{
				base.ManageException(ErrorType.Admin, ex);
			}
		}

		/// <summary>
		/// Rows that are not TriggerEventComparisonEntry get no actions. Every entry added here
		/// shares one action args value holding the grid type, side, entry and column. Hide items
		/// use group 1 and definition items use group 2.
		/// </summary>
		private void View_TriggerEventEntry_Actions_Needed(object sender, GapAnalysisResultActionsNeededEventArgs e)
		{
			try
			{
				if (!(e.DataBoundItem is TriggerEventComparisonEntry triggerEventComparisonEntry))
				{
					return;
				}
				GapAnalysisResultActionArgs value = new GapAnalysisResultActionArgs(GapAnalysisDifferenceGridType.TriggerEvent, e.GapAnalysisSide, triggerEventComparisonEntry, e.ColumnName);
				// The hide label is formatted with MsgStructID, so it is offered only when that id
				// is non-empty.
				if (!string.IsNullOrEmpty(triggerEventComparisonEntry.MsgStructID))
				{
					string displayName = string.Format(ResourceUtil.GetResource(_resourceManager, "lblGapAnalysisResultControl_MenuEntry_HideTriggerEventDifference"), triggerEventComparisonEntry.MsgStructID);
					e.Actions.Add(new MenuEntry
					{
						DisplayName = displayName,
						GroupID = 1,
						Value = value,
						EventHandler = HideTriggerEventDifference
					});
				}
				// The left side needs only the first message definition. The right side also needs
				// a loaded QueryLibraryDocument. MessageDifference is used without a null check.
				if ((e.GapAnalysisSide == GapAnalysisSide.Left && triggerEventComparisonEntry.MessageDifference.MessageDefinition1 != null) || (e.GapAnalysisSide == GapAnalysisSide.Right && _view.GapAnalysisData.QueryLibraryDocument != null && triggerEventComparisonEntry.MessageDifference.MessageDefinition2 != null))
				{
					string displayName = ResourceUtil.GetResource(_resourceManager, "lblGapAnalysisResultControl_MenuEntry_ViewTriggerEventDefinition");
					e.Actions.Add(new MenuEntry
					{
						DisplayName = displayName,
						GroupID = 2,
						Value = value,
						EventHandler = ViewTriggerEventDefinition
					});
				}
			}
			catch (Exception ex)
			{
				base.ManageException(ErrorType.Admin, ex);
			}
		}

		private void View_SegmentEntry_Actions_Needed(object sender, GapAnalysisResultActionsNeededEventArgs e)
		{
			try
			{
				// Rows that are not SegmentComparisonEntry get no actions.
				if (!(e.DataBoundItem is SegmentComparisonEntry segmentComparisonEntry))
				{
					return;
				}
				GapAnalysisResultActionArgs value = new GapAnalysisResultActionArgs(GapAnalysisDifferenceGridType.Segment, e.GapAnalysisSide, segmentComparisonEntry, e.ColumnName);
				// The hide label is formatted with both EventId and Name, so both must be
				// non-empty.
				if (!string.IsNullOrEmpty(segmentComparisonEntry.EventId) && !string.IsNullOrEmpty(segmentComparisonEntry.Name))
				{
					string displayName = string.Format(ResourceUtil.GetResource(_resourceManager, "lblGapAnalysisResultControl_MenuEntry_HideSegmentDifference"), segmentComparisonEntry.EventId, segmentComparisonEntry.Name);
					e.Actions.Add(new MenuEntry
					{
						DisplayName = displayName,
						GroupID = 1,
						Value = value,
						EventHandler = HideSegmentDifference
					});
				}
				// A side counts as linked if either its segment link or its segment group link is
				// present on that side. Either difference object may be null.
				bool hasLeftLink = (segmentComparisonEntry.SegmentLinkDifference != null && segmentComparisonEntry.SegmentLinkDifference.SegmentLink1 != null) || (segmentComparisonEntry.SegmentGroupDifference != null && segmentComparisonEntry.SegmentGroupDifference.SegmentGroupLink1 != null);
				bool hasRightLink = (segmentComparisonEntry.SegmentLinkDifference != null && segmentComparisonEntry.SegmentLinkDifference.SegmentLink2 != null) || (segmentComparisonEntry.SegmentGroupDifference != null && segmentComparisonEntry.SegmentGroupDifference.SegmentGroupLink2 != null);
				// If the clicked side has no link, only the hide action is offered.
				if ((e.GapAnalysisSide == GapAnalysisSide.Left && hasLeftLink) || (e.GapAnalysisSide == GapAnalysisSide.Right && hasRightLink))
				{
					// Examples are offered only for the Usage column of a segment link difference
					// that has a presence or property difference, and only when the clicked side's
					// specification contains reverse engineering source files. For example, a
					// right-side Usage cell whose usage differs, with such files in the query
					// specification, gets ViewExamples.
					if (e.ColumnName == "Usage" && segmentComparisonEntry.IsSegmentLinkDifference && (segmentComparisonEntry.IsPresenceDifference || segmentComparisonEntry.IsPropertyDifferent(e.ColumnName)) && ((e.GapAnalysisSide == GapAnalysisSide.Left && _view.GapAnalysisData.ReferenceSpecificationDefinition.ContainsReverseEngineeringSourceFiles) || (e.GapAnalysisSide == GapAnalysisSide.Right && _view.GapAnalysisData.QuerySpecificationDefinition.ContainsReverseEngineeringSourceFiles)))
					{
						string displayName = ResourceUtil.GetResource(_resourceManager, "lblGapAnalysisResultControl_MenuEntry_ViewExamples");
						e.Actions.Add(new MenuEntry
						{
							DisplayName = displayName,
							GroupID = 2,
							Value = value,
							EventHandler = ViewExamples
						});
					}
					// A left-side definition is always available here. A right-side definition
					// needs the query library document to be loaded.
					if (e.GapAnalysisSide == GapAnalysisSide.Left || _view.GapAnalysisData.QueryLibraryDocument != null)
					{
						string displayName = ResourceUtil.GetResource(_resourceManager, "lblGapAnalysisResultControl_MenuEntry_ViewSegmentDefinition");
						e.Actions.Add(new MenuEntry
						{
							DisplayName = displayName,
							GroupID = 2,
							Value = value,
							EventHandler = ViewSegmentDefinition
						});
					}
				}
			}
			catch (Exception ex)
			{
				base.ManageException(ErrorType.Admin, ex);
			}
		}

		private void View_FieldEntry_Actions_Needed(object sender, GapAnalysisResultActionsNeededEventArgs e)
		{
			try
			{
				// Rows that are not FieldComparisonEntry get no actions.
				if (!(e.DataBoundItem is FieldComparisonEntry fieldComparisonEntry))
				{
					return;
				}
				GapAnalysisResultActionArgs value = new GapAnalysisResultActionArgs(GapAnalysisDifferenceGridType.Field, e.GapAnalysisSide, fieldComparisonEntry, e.ColumnName);
				// With CompareFieldByPosition enabled, the hide label uses the entry's Position;
				// otherwise it uses Name. For example, position "3" with the flag set gives the
				// label "3", even if Name is empty.
				string fieldLabel = (Almevan.Shared.HL7.GapAnalysisOptionsUtil.IsFlagEnabled(_view.GapAnalysisData.GapAnalysisOptions, GapAnalysisOptions.CompareFieldByPosition) ? fieldComparisonEntry.Position : fieldComparisonEntry.Name);
				if (!string.IsNullOrEmpty(fieldLabel))
				{
					string displayName = string.Format(ResourceUtil.GetResource(_resourceManager, "lblGapAnalysisResultControl_MenuEntry_HideFieldDifference"), fieldLabel);
					e.Actions.Add(new MenuEntry
					{
						DisplayName = displayName,
						GroupID = 1,
						Value = value,
						EventHandler = HideFieldDifference
					});
				}
				// Only the Entries column of a field that has a table difference can open the
				// entry differences.
				if (e.ColumnName == "Entries" && fieldComparisonEntry.FieldTableDifference != null)
				{
					string displayName = ResourceUtil.GetResource(_resourceManager, "lblGapAnalysisResultControl_MenuEntry_ShowFieldEntriesDifferences");
					e.Actions.Add(new MenuEntry
					{
						DisplayName = displayName,
						GroupID = 3,
						Value = value,
						EventHandler = ShowFieldEntriesDifferences
					});
				}
				// FieldLinkDifference is used without a null check. The inner actions need a field
				// link on the clicked side.
				if ((e.GapAnalysisSide == GapAnalysisSide.Left && fieldComparisonEntry.FieldLinkDifference.FieldLink1 != null) || (e.GapAnalysisSide == GapAnalysisSide.Right && fieldComparisonEntry.FieldLinkDifference.FieldLink2 != null))
				{
					// Examples are offered only for entries of FieldType.Field, and only in the
					// Usage or Length column. That cell must show a presence or property
					// difference, and the clicked side's specification must contain reverse
					// engineering source files.
					if (fieldComparisonEntry.FieldType == Almevan.Shared.HL7.Specification.FieldType.Field && (e.ColumnName == "Usage" || e.ColumnName == "Length") && (fieldComparisonEntry.IsPresenceDifference || fieldComparisonEntry.IsPropertyDifferent(e.ColumnName)) && ((e.GapAnalysisSide == GapAnalysisSide.Left && _view.GapAnalysisData.ReferenceSpecificationDefinition.ContainsReverseEngineeringSourceFiles) || (e.GapAnalysisSide == GapAnalysisSide.Right && _view.GapAnalysisData.QuerySpecificationDefinition.ContainsReverseEngineeringSourceFiles)))
					{
						string displayName = ResourceUtil.GetResource(_resourceManager, "lblGapAnalysisResultControl_MenuEntry_ViewExamples");
						e.Actions.Add(new MenuEntry
						{
							DisplayName = displayName,
							GroupID = 3,
							Value = value,
							EventHandler = ViewExamples
						});
					}
					// For entries that are not FieldType.Field, comparing in messages needs the
					// clicked property to differ and a tooltip to exist for that column. Length
					// and Usage each get their own group 2 action, and other columns get none.
					if (fieldComparisonEntry.FieldType != Almevan.Shared.HL7.Specification.FieldType.Field && fieldComparisonEntry.IsPropertyDifferent(e.ColumnName) && fieldComparisonEntry.PropertyToolTips.ContainsKey(e.ColumnName))
					{
						if (e.ColumnName == "Length")
						{
							string displayName = ResourceUtil.GetResource(_resourceManager, "lblGapAnalysisResultControl_MenuEntry_CompareLengthDifferenceInMessages");
							e.Actions.Add(new MenuEntry
							{
								DisplayName = displayName,
								GroupID = 2,
								Value = value,
								EventHandler = CompareLengthDifferenceInMessages
							});
						}
						else if (e.ColumnName == "Usage")
						{
							string displayName = ResourceUtil.GetResource(_resourceManager, "lblGapAnalysisResultControl_MenuEntry_CompareUsageDifferenceInMessages");
							e.Actions.Add(new MenuEntry
							{
								DisplayName = displayName,
								GroupID = 2,
								Value = value,
								EventHandler = CompareUsageDifferenceInMessages
							});
						}
					}
					// As with segments, the right side needs the query library document before the
					// field definition can be viewed.
					if (e.GapAnalysisSide == GapAnalysisSide.Left || _view.GapAnalysisData.QueryLibraryDocument != null)
					{
						string displayName = ResourceUtil.GetResource(_resourceManager, "lblGapAnalysisResultControl_MenuEntry_ViewFieldDefinition");
						e.Actions.Add(new MenuEntry
						{
							DisplayName = displayName,
							GroupID = 3,
							Value = value,
							EventHandler = ViewFieldDefinition
						});
					}
				}
			}
			catch (Exception ex)
			{
				base.ManageException(ErrorType.Admin, ex);
			}
		}
	}
}
