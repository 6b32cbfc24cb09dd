/*
 * Options dialog for HL7 message gap analysis, built on WinForms and Telerik grids. It turns user
 * actions into events for a presenter and shows the presenter's models through data binding. The
 * presenter is passed to the constructor, but the view registers with it only on the first idle
 * cycle after loading, and unregisters when disposed. Assigning Config rebinds every settings
 * control and removes the tabs the config marks as unavailable. Assigning Identification or Filter
 * rebinds the matching grid. Each grid's dropdown editors are filled, at edit time, from the row's
 * own specification definition.
 */
#region USING DIRECTIVES

using System;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;
using Almevan.Shared.HL7.UI.Presentation;
using Almevan.Shared.UI;
using Almevan.Shared.UI.Presentation;
using Almevan.Shared.Util;
using Telerik.WinControls.Data;
using Telerik.WinControls.UI;
using Resource = Almevan.Shared.HL7.UI.Resources.Resource;
using System.Collections.Generic;
using Almevan.Shared.Table;
using Almevan.Shared.HL7;
using Almevan.Shared.HL7.Util;

#endregion

namespace Almevan.Shared.HL7.UI
{
	public partial class MessageGapAnalysisOption : BaseForm, IMessageGapAnalysisOptionView
	{
		/// <summary>
		/// These names are matched against grid column names, e.Column.Name and
		/// SortDescriptor.PropertyName. COLUMN_ENABLED is also used as the "Enabled" control
		/// property in the data bindings, so each value must equal the designer's column name.
		/// </summary>
		private const string COLUMN_ENABLED = "Enabled";
		private const string COLUMN_OPERATOR_TYPE = "OperatorType";
		private const string COLUMN_OPENING_PARENTHESES = "OpeningParentheses";
		private const string COLUMN_HL7_MESSAGE_DIFFERENCE_SIDE = "HL7MessageDifferenceSide";
		private const string COLUMN_SEGMENT = "Segment";
		private const string COLUMN_FIELD = "Field";
		private const string COLUMN_COMPONENT = "Component";
		private const string COLUMN_SUBCOMPONENT = "SubComponent";
		private const string COLUMN_ISTYPE = "IsType";
		private const string COLUMN_OPERATION_TYPE = "OperationType";
		private const string COLUMN_CRITERIA = "Criteria";
		private const string COLUMN_CLOSING_PARENTHESES = "ClosingParentheses";
		private const string COLUMN_DELETE = "Delete";

		/// <summary>
		/// Set once by the constructor. It is used after load to register this view and during
		/// Dispose to unregister it.
		/// </summary>
		private MessageGapAnalysisOptionPresenter _presenter;
		private MessageGapAnalysisConfigModel _config;
		private HL7MessageComparisonIdentificationModel _identification;
		private HL7MessageComparisonFilterModel _filter;
		private DocumentSelectionTreeModel _referenceDocumentSelectionTree;
		/// <summary>
		/// Set by the mouse-click handler so that the AfterSelect handler skips raising the node
		/// event a second time. It is cleared after each AfterSelect.
		/// </summary>
		private bool _isMouseSelection;

		public event EventHandler<EventArgs> ReferenceLibraryBrowse_Clicked;
		public event EventHandler<EventArgs> ReferenceLibrary_NodeMouseClick;
		public event EventHandler<EventArgs> AddIdentificationField_Clicked;
		public event EventHandler<EventArgs> DeleteAllIdentificationField_Clicked;
		public event EventHandler<EventArgs> AddHL7MessageComparisonFilterEntry_Clicked;
		public event EventHandler<EventArgs> DeleteAddHL7MessageComparisonFilterEntry_Clicked;
		public event EventHandler<EventArgs> Ok_Clicked;
		public event EventHandler<EventArgs> Cancel_Clicked;
		/// <summary>
		/// The ObjectEventArgs carries the requested DataFilteringMode value.
		/// </summary>
		public event EventHandler<ObjectEventArgs> DataFilteringMode_Changing;
		/// <summary>
		/// The ObjectEventArgs carries the Tag of the tab, which InitializeDisplay sets to a
		/// MessageComparisonOptionsSection.
		/// </summary>
		public event EventHandler<ObjectEventArgs> SelectedTabChanging;

		public MessageGapAnalysisOption(MessageGapAnalysisOptionPresenter presenter)
		{
			_presenter = presenter;
			// Designer controls must exist before InitializeDisplay tags the tab pages and fills
			// the grid's combo columns.
			InitializeComponent();
			InitializeDisplay();
			tabControlOption.SelectedIndex = 0;
		}

		protected override void OnLoad(EventArgs e)
		{
			base.OnLoad(e);
			// Registration is deferred to Application.Idle, so the presenter sees the view only
			// after the load message has been processed.
			Application.Idle += View_Load;
		}

		private void View_Load(object sender, EventArgs e)
		{
			// The handler unsubscribes itself first, so the presenter is registered exactly once
			// even though Idle fires repeatedly.
			Application.Idle -= View_Load;
			_presenter.RegisterView(this, Resource.ResourceManager);
		}


		#region UI Event

		private void btnOk_Click(object sender, EventArgs e)
		{
			OnOk_Clicked(sender, e);
		}

		private void btnCancel_Click(object sender, EventArgs e)
		{
			OnCancel_Clicked(sender, e);
		}

		private void btnReferenceLibraryBrowse_Click(object sender, EventArgs e)
		{
			OnReferenceLibraryBrowse_Clicked(sender, e);
		}

		/// <summary>
		/// Raises the node event for selections that the mouse-click handler has not flagged, for
		/// example keyboard navigation. Errors are logged rather than thrown out of the tree
		/// control.
		/// </summary>
		private void trvReferenceLibrary_AfterSelect(object sender, TreeViewEventArgs e)
		{
			try
			{
				if (!_isMouseSelection && e != null && e.Node != null)
				{
					SelectedReferenceLibraryNode = e.Node;
					// Passes null event arguments, so subscribers of
					// ReferenceLibrary_NodeMouseClick must cope with a null e.
					OnReferenceLibrary_NodeMouseClick(sender, null);
				}

				// Cleared on every AfterSelect, so a flag set by one click suppresses at most one
				// selection.
				_isMouseSelection = false;
			}
			catch (Exception ex)
			{
				ErrorUtil.LogError(ex);
			}
		}

		private void trvReferenceLibrary_NodeMouseClick(object sender, TreeNodeMouseClickEventArgs e)
		{
			_isMouseSelection = true;

			if (e != null && e.Node != null)
			{
				// When the clicked node is already selected, the flag is dropped at once.
				// Otherwise it could linger and swallow the next keyboard selection.
				if (SelectedReferenceLibraryNode == e.Node)
				{
					_isMouseSelection = false;
				}
				SelectedReferenceLibraryNode = e.Node;
			}
			// Raised for every click, even when e or its node is null.
			OnReferenceLibrary_NodeMouseClick(sender, e);
		}

		private void grdFields_AddClick(object sender, EventArgs e)
		{
			OnAddIdentificationField_Clicked(sender, e);
		}

		private void grdFields_DeleteAll_Clicked(object sender, EventArgs e)
		{
			OnDeleteAllIdentificationField_Clicked(sender, e);
		}

		/// <summary>
		/// Fills each dropdown editor of the identification grid from the edited row's model. The
		/// lists cascade: the Field list depends on the row's Segment, Component on Segment and
		/// FieldValue, and SubComponent on all three. Any failure is logged, and the editor keeps
		/// whatever list it had.
		/// </summary>
		private void grdFields_CellEditorInitialized(object sender, GridViewCellEventArgs e)
		{
			try
			{
				if (e.ActiveEditor is RadDropDownListEditor && ((RadDropDownListEditor)e.ActiveEditor).EditorElement is RadDropDownListEditorElement
				&& e.Row.DataBoundItem is HL7MessageComparisonIdentificationFieldModel)
				{
					RadDropDownListEditorElement editor = (RadDropDownListEditorElement)((RadDropDownListEditor)e.ActiveEditor).EditorElement;
					HL7MessageComparisonIdentificationFieldModel model = (HL7MessageComparisonIdentificationFieldModel)e.Row.DataBoundItem;

					List<string> possibleValues;
					switch (e.Column.Name)
					{
						case COLUMN_SEGMENT:
							// The list starts with the specification's segment keys, or is empty
							// when the row has no specification. The loop then adds each other
							// row's upper-cased segment that passes HL7Util.IsValidSegment and is
							// not yet present. For example, keys {MSH, PID} and rows "pid" and
							// "ZX1" give MSH, PID, ZX1 when ZX1 is valid, and "pid" adds no
							// duplicate. A row whose Segment is null makes ToUpper throw, which is
							// caught and logged.
							possibleValues = model.SpecificationDefinition == null ? new List<string>() : new List<string>(model.SpecificationDefinition.Segments.Keys);
							foreach (HL7MessageComparisonIdentificationFieldModel field in this.Identification.Fields)
							{
								string segmentId = field.Segment.ToUpper();
								if (!possibleValues.Contains(segmentId) && HL7Util.IsValidSegment(segmentId))
								{
									possibleValues.Add(segmentId);
								}
							}
							possibleValues.Sort();
							editor.DataSource = possibleValues;
							break;
						case COLUMN_FIELD:
							// Key is the text shown in the dropdown and Value is the value written
							// to the cell.
							editor.DisplayMember = "Key";
							editor.ValueMember = "Value";
							editor.DataSource = SpecificationDefinitionUtil.GetPossibleField(model.SpecificationDefinition, model.Segment);
							break;
						case COLUMN_COMPONENT:
							editor.DisplayMember = "Key";
							editor.ValueMember = "Value";
							editor.DataSource = SpecificationDefinitionUtil.GetPossibleComponent(model.SpecificationDefinition, model.Segment, model.FieldValue);
							break;
						case COLUMN_SUBCOMPONENT:
							editor.DisplayMember = "Key";
							editor.ValueMember = "Value";
							editor.DataSource = SpecificationDefinitionUtil.GetPossibleSubComponent(model.SpecificationDefinition, model.Segment, model.FieldValue, model.ComponentValue);
							break;
					}
				}
			}
			catch (Exception ex)
			{
				ErrorUtil.LogError(ex);
			}
		}

		/// <summary>
		/// Sorts by the model's FieldValue, ComponentValue or SubComponentValue instead of the
		/// displayed cell text. Every sort descriptor writes SortResult in turn, so with several
		/// descriptors the last one whose two values are both non-null decides the order.
		/// </summary>
		private void grdFields_CustomSorting(object sender, GridViewCustomSortingEventArgs e)
		{
			try
			{
				GridViewRowInfo row1 = e.Row1;
				GridViewRowInfo row2 = e.Row2;
				if (row1 != null && row2 != null)
				{
					HL7MessageComparisonIdentificationFieldModel model1 = row1.DataBoundItem as HL7MessageComparisonIdentificationFieldModel;
					HL7MessageComparisonIdentificationFieldModel model2 = row2.DataBoundItem as HL7MessageComparisonIdentificationFieldModel;

					if (model1 != null && model2 != null)
					{
						foreach (SortDescriptor descriptor in grdFields.SortDescriptors)
						{
							IComparable sortingValue1 = null;
							IComparable sortingValue2 = null;
							switch (descriptor.PropertyName)
							{
								case COLUMN_FIELD:
									sortingValue1 = model1.FieldValue;
									sortingValue2 = model2.FieldValue;
									break;
								case COLUMN_COMPONENT:
									sortingValue1 = model1.ComponentValue;
									sortingValue2 = model2.ComponentValue;
									break;
								case COLUMN_SUBCOMPONENT:
									sortingValue1 = model1.SubComponentValue;
									sortingValue2 = model2.SubComponentValue;
									break;
							}

							if (sortingValue1 != null && sortingValue2 != null)
							{
								// For a descending sort the operands are swapped, so if a compares
								// lower than b, then b sorts first.
								e.SortResult = descriptor.Direction == ListSortDirection.Ascending ?
												sortingValue1.CompareTo(sortingValue2) : sortingValue2.CompareTo(sortingValue1);
							}
							else
							{
								// Columns not listed in the switch, such as Segment, leave both
								// values null. The grid is then told the comparison is not
								// handled, so its default comparison applies.
								e.Handled = false;
							}
						}
					}
				}
			}
			catch (Exception ex)
			{
				ErrorUtil.LogError(ex);
			}
		}

		private void grdFilters_AddClick(object sender, EventArgs e)
		{
			OnAddHL7MessageComparisonFilterEntry_Clicked(sender, e);
		}

		private void grdFilters_DeleteAll_Clicked(object sender, EventArgs e)
		{
			OnDeleteAddHL7MessageComparisonFilterEntry_Clicked(sender, e);
		}

		/// <summary>
		/// Works like the identification grid's editor setup, but for filter entries. It also
		/// restricts the operator column.
		/// </summary>
		private void grdFilters_CellEditorInitialized(object sender, GridViewCellEventArgs e)
		{
			try
			{
				if (e.ActiveEditor is RadDropDownListEditor && ((RadDropDownListEditor)e.ActiveEditor).EditorElement is RadDropDownListEditorElement
				&& e.Row.DataBoundItem is HL7MessageComparisonFilterEntryModel)
				{
					RadDropDownListEditor editor = (RadDropDownListEditor)e.ActiveEditor;
					RadDropDownListEditorElement dropDownListEditorElement = (RadDropDownListEditorElement)editor.EditorElement;
					HL7MessageComparisonFilterEntryModel model = (HL7MessageComparisonFilterEntryModel)e.Row.DataBoundItem;

					List<string> possibleValues;
					switch (e.Column.Name)
					{
						case COLUMN_OPERATOR_TYPE:
							if (e.RowIndex == 0)
							{
								// On the first row the operator dropdown refuses selection and the
								// edit ends at once, so the first entry's operator cannot be
								// changed from the grid.
								editor.AllowItemSelection = false;
								editor.EndEdit();
							}
							break;
						case COLUMN_SEGMENT:
							possibleValues = model.SpecificationDefinition == null ? new List<string>() : new List<string>(model.SpecificationDefinition.Segments.Keys);
							// The segment choices are merged from the filter entries here, not
							// from the identification fields.
							foreach (HL7MessageComparisonFilterEntryModel field in this.Filter.Entries)
							{
								string segmentId = field.Segment.ToUpper();
								if (!possibleValues.Contains(segmentId) && HL7Util.IsValidSegment(segmentId))
								{
									possibleValues.Add(segmentId);
								}
							}
							possibleValues.Sort();
							dropDownListEditorElement.DataSource = possibleValues;
							break;
						case COLUMN_FIELD:
							dropDownListEditorElement.DisplayMember = "Key";
							dropDownListEditorElement.ValueMember = "Value";
							// Unlike the identification grid, this call passes true as the third
							// argument to GetPossibleField.
							dropDownListEditorElement.DataSource = SpecificationDefinitionUtil.GetPossibleField(model.SpecificationDefinition, model.Segment, true);
							break;
						case COLUMN_COMPONENT:
							dropDownListEditorElement.DisplayMember = "Key";
							dropDownListEditorElement.ValueMember = "Value";
							dropDownListEditorElement.DataSource = SpecificationDefinitionUtil.GetPossibleComponent(model.SpecificationDefinition, model.Segment, model.FieldValue);
							break;
						case COLUMN_SUBCOMPONENT:
							dropDownListEditorElement.DisplayMember = "Key";
							dropDownListEditorElement.ValueMember = "Value";
							dropDownListEditorElement.DataSource = SpecificationDefinitionUtil.GetPossibleSubComponent(model.SpecificationDefinition, model.Segment, model.FieldValue, model.ComponentValue);
							break;
					}
				}
			}
			catch (Exception ex)
			{
				ErrorUtil.LogError(ex);
			}
		}

		/// <summary>
		/// Replaces the Criteria cell's default editor only when the selected entry's operation is
		/// InTable and it has a specification. In every other case the grid keeps its usual editor.
		/// </summary>
		private void grdFilters_EditorRequired(object sender, EditorRequiredEventArgs e)
		{
			try
			{
				if (COLUMN_CRITERIA == grdFilters.CurrentCell.ColumnInfo.Name
				&& SelectedFilterEntry != null && SelectedFilterEntry.OperationType == FilterOperationType.InTable
				&& SelectedFilterEntry.SpecificationDefinition != null)
				{
					// Auto-commit is switched off while the dropdown is open, so the table choice
					// is committed only when the edit ends. The one-shot CellEndEdit handler
					// switches it back on.
					grdFilters.CellEndEdit += grdFilters_CellEndEdit;
					grdFilters.AutoCommitOnValueChanged = false;
					CxDropDownListEditor dropDownListEditor = new CxDropDownListEditor() { DropDownStyle = Telerik.WinControls.RadDropDownStyle.DropDownList };

					RadDropDownListEditorElement editor = dropDownListEditor.EditorElement as RadDropDownListEditorElement;

					editor.DefaultItemsCountInDropDown = 15;
					editor.DisplayMember = "Key";
					editor.ValueMember = "Value";
					// Each table becomes (LongName, Id) and the list is sorted by LongName. For
					// example, tables {Id "T2", LongName "Beta"} and {Id "T1", LongName "Alpha"}
					// list Alpha before Beta, and choosing Alpha stores "T1" in the cell.
					editor.DataSource = SelectedFilterEntry.SpecificationDefinition.Tables.Values.Select(entry => new KeyValuePair<string, string>(entry.LongName, entry.Id)).OrderBy(entry => entry.Key);
					e.Editor = dropDownListEditor;
				}
			}
			catch (Exception ex)
			{
				ErrorUtil.LogError(ex);
			}
		}

		/// <summary>
		/// Undoes the setup made by EditorRequired. It removes itself, so it runs once per Criteria
		/// edit, and it restores auto-commit for the next edits of other cells.
		/// </summary>
		private void grdFilters_CellEndEdit(object sender, GridViewCellEventArgs e)
		{
			try
			{
				grdFilters.CellEndEdit -= grdFilters_CellEndEdit;
				grdFilters.AutoCommitOnValueChanged = true;
			}
			catch (Exception ex)
			{
				ErrorUtil.LogError(ex);
			}
		}

		/// <summary>
		/// Same ordering rules as the identification grid's custom sort, applied to filter entries.
		/// </summary>
		private void grdFilters_CustomSorting(object sender, GridViewCustomSortingEventArgs e)
		{
			try
			{
				GridViewRowInfo row1 = e.Row1;
				GridViewRowInfo row2 = e.Row2;
				if (row1 != null && row2 != null)
				{
					HL7MessageComparisonFilterEntryModel model1 = row1.DataBoundItem as HL7MessageComparisonFilterEntryModel;
					HL7MessageComparisonFilterEntryModel model2 = row2.DataBoundItem as HL7MessageComparisonFilterEntryModel;

					if (model1 != null && model2 != null)
					{
						foreach (SortDescriptor descriptor in grdFilters.SortDescriptors)
						{
							IComparable sortingValue1 = null;
							IComparable sortingValue2 = null;
							switch (descriptor.PropertyName)
							{
								case COLUMN_FIELD:
									sortingValue1 = model1.FieldValue;
									sortingValue2 = model2.FieldValue;
									break;
								case COLUMN_COMPONENT:
									sortingValue1 = model1.ComponentValue;
									sortingValue2 = model2.ComponentValue;
									break;
								case COLUMN_SUBCOMPONENT:
									sortingValue1 = model1.SubComponentValue;
									sortingValue2 = model2.SubComponentValue;
									break;
							}

							if (sortingValue1 != null && sortingValue2 != null)
							{
								e.SortResult = descriptor.Direction == ListSortDirection.Ascending ?
												sortingValue1.CompareTo(sortingValue2) : sortingValue2.CompareTo(sortingValue1);
							}
							else
							{
								e.Handled = false;
							}
						}
					}
				}
			}
			catch (Exception ex)
			{
				ErrorUtil.LogError(ex);
			}
		}

		/// <summary>
		/// The view only reports the requested mode. Columns change when the presenter assigns the
		/// DataFilteringMode property.
		/// </summary>
		private void btnBasicMode_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
		{
			OnDataFilteringMode_Changing(this, new ObjectEventArgs(DataFilteringMode.Basic));
		}

		private void btnAdvancedMode_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
		{
			OnDataFilteringMode_Changing(this, new ObjectEventArgs(DataFilteringMode.Advanced));
		}

		/// <summary>
		/// Reports the Tag of SelectedTab as it stands when the changing event fires. A null
		/// SelectedTab throws, and the error is logged.
		/// </summary>
		private void tabControlOption_SelectedIndexChanging(object sender, SelectedIndexChangingEventArgs e)
		{
			try
			{
				OnSelectedTabChanging(this, new ObjectEventArgs(tabControlOption.SelectedTab.Tag));
			}
			catch (Exception ex)
			{
				ErrorUtil.LogError(ex);
			}
		}

		#endregion

		#region IView Members

		public MessageGapAnalysisConfigModel Config
		{
			get
			{
				return _config;
			}
			// Assigning a new config clears all old bindings before binding to the new one.
			// Assigning null leaves the controls unbound.
			set
			{
				_config = value;
				ResetAllBinding();
			}
		}

		public HL7MessageComparisonIdentificationModel Identification
		{
			get
			{
				return _identification;
			}
			set
			{
				_identification = value;
				// A new BindingSource wraps the fields list, so the value must not be null. The
				// segment dropdown also reads this model's Fields.
				grdFields.DataSource = new BindingSource { DataSource = _identification.Fields };
			}
		}

		public HL7MessageComparisonFilterModel Filter
		{
			get
			{
				return _filter;
			}
			set
			{
				// The old model is unhooked before being replaced, so its changes no longer
				// refresh this form's radio buttons. The grid is rebound before the new model is
				// hooked.
				if (_filter != null)
				{
					_filter.PropertyChanged -= Filter_PropertyChanged;
				}
				_filter = value;
				ResetFiltersBindings();
				if (_filter != null)
				{
					_filter.PropertyChanged += Filter_PropertyChanged;
				}
			}
		}

		public DocumentSelectionTreeModel ReferenceDocumentSelectionTree
		{
			get
			{
				// Created on first use around the tree's node collection and reused afterwards.
				if (_referenceDocumentSelectionTree == null)
				{
					_referenceDocumentSelectionTree = new DocumentSelectionTreeModel(trvReferenceLibrary.Nodes);
				}
				return _referenceDocumentSelectionTree;
			}
		}

		public TreeNode SelectedReferenceLibraryNode
		{
			get { return trvReferenceLibrary.SelectedNode; }
			set { trvReferenceLibrary.SelectedNode = value; }
		}

		public HL7MessageComparisonFilterEntryModel SelectedFilterEntry
		{
			// Null when no row is selected or when the selected row is not bound to a filter
			// entry.
			get { return grdFilters.SelectedDataBoundItem as HL7MessageComparisonFilterEntryModel; }
		}

		public DataFilteringMode DataFilteringMode
		{
			// Write-only. Advanced mode shows the link back to basic, hides the advanced link and
			// shows the eight columns below. Segment, Field, Component, SubComponent and Delete
			// are never touched, so they stay visible in both modes.
			set
			{
				bool isAdvancedMode = value == DataFilteringMode.Advanced;
				btnBasicMode.Visible = isAdvancedMode;
				btnAdvancedMode.Visible = !isAdvancedMode;
				grdFilters.Columns[COLUMN_ENABLED].IsVisible = isAdvancedMode;
				grdFilters.Columns[COLUMN_OPERATOR_TYPE].IsVisible = isAdvancedMode;
				grdFilters.Columns[COLUMN_OPENING_PARENTHESES].IsVisible = isAdvancedMode;
				grdFilters.Columns[COLUMN_HL7_MESSAGE_DIFFERENCE_SIDE].IsVisible = isAdvancedMode;
				grdFilters.Columns[COLUMN_ISTYPE].IsVisible = isAdvancedMode;
				grdFilters.Columns[COLUMN_OPERATION_TYPE].IsVisible = isAdvancedMode;
				grdFilters.Columns[COLUMN_CRITERIA].IsVisible = isAdvancedMode;
				grdFilters.Columns[COLUMN_CLOSING_PARENTHESES].IsVisible = isAdvancedMode;
				// Widths are refitted to the displayed cells because the set of visible columns
				// has just changed.
				grdFilters.BestFitColumns(BestFitColumnMode.DisplayedCells);
			}
		}

		public void InitializeLibraryResources()
		{
			trvReferenceLibrary.ImageList = DocumentPackageTypeUtil.CreateDocumentPackageTypeImageList();
		}

		public void CloseMessageGapAnalysisOption()
		{
			// Close and then Dispose. The Dispose override clears the bindings, unhooks the
			// handlers and unregisters from the presenter.
			this.Close();
			this.Dispose();
		}

		public void ShowOptionsSection(MessageComparisonOptionsSection section)
		{
			// The changing handler is detached while the tab is switched in code, so a switch
			// requested by the presenter does not raise SelectedTabChanging back to it.
			tabControlOption.SelectedIndexChanging -= new EventHandler<SelectedIndexChangingEventArgs>(tabControlOption_SelectedIndexChanging);
			// The match is on the section stored in the Tag. If that tab has been removed because
			// the config disables it, nothing is found and the current tab stays selected.
			Almevan.Shared.UI.TabPage tab = tabControlOption.TabPages.FirstOrDefault(entry => section.Equals(entry.Tag));
			if (tab != null)
			{
				tabControlOption.SelectedTab = tab;
			}
			tabControlOption.SelectedIndexChanging += new EventHandler<SelectedIndexChangingEventArgs>(tabControlOption_SelectedIndexChanging);
		}
		#endregion IView Members

		#region Event Handlers
		/// <summary>
		/// Each raiser checks for subscribers first, so an event with no handler is a no-op rather
		/// than a null call.
		/// </summary>
		protected void OnReferenceLibraryBrowse_Clicked(object sender, EventArgs e)
		{
			if (ReferenceLibraryBrowse_Clicked != null)
			{
				ReferenceLibraryBrowse_Clicked(sender, e);
			}
		}

		protected void OnReferenceLibrary_NodeMouseClick(object sender, TreeNodeMouseClickEventArgs e)
		{
			if (ReferenceLibrary_NodeMouseClick != null)
			{
				ReferenceLibrary_NodeMouseClick(sender, e);
			}
		}

		protected void OnAddIdentificationField_Clicked(object sender, EventArgs e)
		{
			if (AddIdentificationField_Clicked != null)
			{
				AddIdentificationField_Clicked(sender, e);
			}
		}

		protected void OnDeleteAllIdentificationField_Clicked(object sender, EventArgs e)
		{
			if (DeleteAllIdentificationField_Clicked != null)
			{
				DeleteAllIdentificationField_Clicked(sender, e);
			}
		}

		protected void OnAddHL7MessageComparisonFilterEntry_Clicked(object sender, EventArgs e)
		{
			if (AddHL7MessageComparisonFilterEntry_Clicked != null)
			{
				AddHL7MessageComparisonFilterEntry_Clicked(sender, e);
			}
		}

		protected void OnDeleteAddHL7MessageComparisonFilterEntry_Clicked(object sender, EventArgs e)
		{
			if (DeleteAddHL7MessageComparisonFilterEntry_Clicked != null)
			{
				DeleteAddHL7MessageComparisonFilterEntry_Clicked(sender, e);
			}
		}

		protected void OnOk_Clicked(object sender, EventArgs e)
		{
			if (Ok_Clicked != null)
			{
				Ok_Clicked(sender, e);
			}
		}

		protected void OnCancel_Clicked(object sender, EventArgs e)
		{
			if (Cancel_Clicked != null)
			{
				Cancel_Clicked(sender, e);
			}
		}

		protected void OnDataFilteringMode_Changing(object sender, ObjectEventArgs e)
		{
			if (DataFilteringMode_Changing != null)
			{
				DataFilteringMode_Changing(sender, e);
			}
		}

		protected void OnSelectedTabChanging(object sender, ObjectEventArgs e)
		{
			if (SelectedTabChanging != null)
			{
				SelectedTabChanging(sender, e);
			}
		}
		#endregion Event Handlers

		#region Private Methods

		private void InitializeDisplay()
		{
			try
			{
				// These tags link the tab pages to sections for ShowOptionsSection,
				// SelectedTabChanging and the tab removal in ResetAllBinding.
				tabPageReferenceProfile.Tag = MessageComparisonOptionsSection.Reference;
				tabMessageComparisonPage.Tag = MessageComparisonOptionsSection.Comparison;
				tabPageFilters.Tag = MessageComparisonOptionsSection.Filter;
				tabPageSettings.Tag = MessageComparisonOptionsSection.Settings;

				GridViewComboBoxColumn column_OperatorType = grdFilters.Columns[COLUMN_OPERATOR_TYPE] as GridViewComboBoxColumn;
				if (column_OperatorType != null)
				{
					column_OperatorType.DisplayMember = "Key";
					column_OperatorType.ValueMember = "Value";
					// The OperatorType.None value is excluded from the operator choices.
					column_OperatorType.DataSource = OperatorTypeUtil.GetKeyValuePairsExcept(OperatorType.None);
				}

				GridViewComboBoxColumn column_HL7MessageDifferenceSide = grdFilters.Columns[COLUMN_HL7_MESSAGE_DIFFERENCE_SIDE] as GridViewComboBoxColumn;
				if (column_HL7MessageDifferenceSide != null)
				{
					column_HL7MessageDifferenceSide.DisplayMember = "Key";
					column_HL7MessageDifferenceSide.ValueMember = "Value";
					column_HL7MessageDifferenceSide.DataSource = HL7MessageDifferenceSideUtil.GetKeyValuePairs();
				}

				GridViewComboBoxColumn column_IsType = grdFilters.Columns[COLUMN_ISTYPE] as GridViewComboBoxColumn;
				if (column_IsType != null)
				{
					column_IsType.DisplayMember = "Key";
					column_IsType.ValueMember = "Value";
					column_IsType.DataSource = FilterIsTypeUtil.GetKeyValuePairs();
				}

				GridViewComboBoxColumn column_OperationType = grdFilters.Columns[COLUMN_OPERATION_TYPE] as GridViewComboBoxColumn;
				if (column_OperationType != null)
				{
					column_OperationType.DisplayMember = "Key";
					column_OperationType.ValueMember = "Value";
					column_OperationType.DataSource = FilterOperationTypeUtil.GetKeyValuePairs();
				}
			}
			catch (Exception ex)
			{
				ErrorUtil.LogError(ex);
			}
		}

		/// <summary>
		/// WinForms refuses a second binding for the same control property, so every binding added
		/// in ResetAllBinding must be cleared here first. The filter radio buttons are handled
		/// separately, by ClearFiltersBindings.
		/// </summary>
		private void ClearAllBinding()
		{
			radCompareBy_Position.DataBindings.Clear();
			radCompareBy_Field.DataBindings.Clear();
			grdFields.DataBindings.Clear();
			chkUseReferenceSpecification.DataBindings.Clear();
			rbUseLocal.DataBindings.Clear();
			rbUseServer.DataBindings.Clear();
			txtReferenceLibraryPath.DataBindings.Clear();
			trvReferenceLibrary.DataBindings.Clear();
			ckAutoApplyChanges.DataBindings.Clear();
			ckIgnoreEmptyFields.DataBindings.Clear();
			ckIgnoreWhiteSpace.DataBindings.Clear();
			ckCaseSensitiveComparison.DataBindings.Clear();
			chkCompareSegmentPosition.DataBindings.Clear();
			chkIncludeLeadingZeros.DataBindings.Clear();
			chkMaximumDifferences.DataBindings.Clear();
			txtMaximumDifferences.DataBindings.Clear();
		}

		private void ResetAllBinding()
		{
			ClearAllBinding();
			if (Config != null)
			{
				// The read-only state of the filter controls follows the config, although the
				// filter data itself is bound through the Filter property.
				rbFilterExclude.ReadOnly = Config.IsReadOnly;
				rbFilterInclude.ReadOnly = Config.IsReadOnly;
				grdFilters.ReadOnly = Config.IsReadOnly;
				// Most bindings use OnPropertyChanged, so the model is updated as soon as a
				// control's value changes.
				radCompareBy_Position.DataBindings.Add("Checked", Config, "IsCompareByPosition", false, DataSourceUpdateMode.OnPropertyChanged);
				radCompareBy_Field.DataBindings.Add("Checked", Config, "IsCompareByField", false, DataSourceUpdateMode.OnPropertyChanged);
				// The identification grid is enabled only while comparison by field is selected.
				grdFields.DataBindings.Add(COLUMN_ENABLED, Config, "IsCompareByField", false, DataSourceUpdateMode.OnPropertyChanged);
				chkUseReferenceSpecification.DataBindings.Add("Checked", _config, "UseReferenceSpecification", false, DataSourceUpdateMode.OnPropertyChanged);
				rbUseLocal.DataBindings.Add("Checked", _config, "UseLocal", false, DataSourceUpdateMode.OnPropertyChanged);
				rbUseServer.DataBindings.Add("Checked", _config, "UseServer", false, DataSourceUpdateMode.OnPropertyChanged);
				// The path is written back only on validation, when the text box is validated, not
				// on every keystroke.
				txtReferenceLibraryPath.DataBindings.Add("Text", _config, "ReferenceLibraryPath", false, DataSourceUpdateMode.OnValidation);
				// These three bind control to control: the tree and both source radio buttons are
				// enabled only while the reference-specification checkbox is checked.
				trvReferenceLibrary.DataBindings.Add(COLUMN_ENABLED, chkUseReferenceSpecification, "Checked", false, DataSourceUpdateMode.OnPropertyChanged);
				rbUseLocal.DataBindings.Add(COLUMN_ENABLED, chkUseReferenceSpecification, "Checked", false, DataSourceUpdateMode.OnPropertyChanged);
				rbUseServer.DataBindings.Add(COLUMN_ENABLED, chkUseReferenceSpecification, "Checked", false, DataSourceUpdateMode.OnPropertyChanged);
				ckAutoApplyChanges.DataBindings.Add("Checked", _config, "AutoApplyChanges", false, DataSourceUpdateMode.OnPropertyChanged);
				ckIgnoreEmptyFields.DataBindings.Add("Checked", Config, "IgnoreEmptyFields", false, DataSourceUpdateMode.OnPropertyChanged);
				ckIgnoreWhiteSpace.DataBindings.Add("Checked", Config, "IgnoreWhiteSpace", false, DataSourceUpdateMode.OnPropertyChanged);
				ckCaseSensitiveComparison.DataBindings.Add("Checked", Config, "CaseSensitiveComparison", false, DataSourceUpdateMode.OnPropertyChanged);
				chkCompareSegmentPosition.DataBindings.Add("Checked", Config, "CompareSegmentPosition", false, DataSourceUpdateMode.OnPropertyChanged);
				chkIncludeLeadingZeros.DataBindings.Add("Checked", Config, "IncludeLeadingZeros", false, DataSourceUpdateMode.OnPropertyChanged);
				chkMaximumDifferences.DataBindings.Add("Checked", Config, "MaximumDifferencesEnabled", false, DataSourceUpdateMode.OnPropertyChanged);
				txtMaximumDifferences.DataBindings.Add("Text", Config, "MaximumDifferencesCount", false, DataSourceUpdateMode.OnPropertyChanged);

				// The local/server choice panels are shown when the workgroup edition is running
				// or the local-folder setting is on. Otherwise a single label replaces them.
				bool isWorkgroupUsingLocalFolder = ApplicationContext.Instance.IsWorkgroupEdition ||
													ApplicationContext.Instance.AppSettings.GetAppSettingsEntry<bool>(AppSettingType.WorkgroupUseLocalFolderSupport, false);

				panUseServer.Visible = isWorkgroupUsingLocalFolder;
				panUseLocal.Visible = isWorkgroupUsingLocalFolder;
				lblUseLocal.Visible = !isWorkgroupUsingLocalFolder;


                // Removal is not undone. A tab removed for one config stays gone if a later config
                // allows it.
                if (!Config.TabAvailable(MessageComparisonOptionsSection.Reference))
				{
					tabControlOption.TabPages.Remove(tabPageReferenceProfile);
				}
                if (!Config.TabAvailable(MessageComparisonOptionsSection.Comparison))
				{
					tabControlOption.TabPages.Remove(tabMessageComparisonPage);
				}
                if (!Config.TabAvailable(MessageComparisonOptionsSection.Filter))
				{
					tabControlOption.TabPages.Remove(tabPageFilters);
				}
				if (!Config.TabAvailable(MessageComparisonOptionsSection.Settings))
				{
					tabControlOption.TabPages.Remove(tabPageSettings);
				}
			}
		}

		private void ClearFiltersBindings()
		{
			// Setting the data source to null first detaches the grid from the previous entries
			// list.
			grdFilters.DataSource = null;
			rbFilterInclude.DataBindings.Clear();
			rbFilterExclude.DataBindings.Clear();
		}

		private void ResetFiltersBindings()
		{
			ClearFiltersBindings();
			if (Filter != null)
			{
				grdFilters.DataSource = new BindingSource { DataSource = Filter.Entries };
				// The two radio buttons are bound to separate include and exclude flags on the
				// filter model.
				rbFilterInclude.DataBindings.Add("Checked", Filter, "HL7MessageComparisonFilterTypeIncludeSelected", false, DataSourceUpdateMode.OnPropertyChanged);
				rbFilterExclude.DataBindings.Add("Checked", Filter, "HL7MessageComparisonFilterTypeExcludeSelected", false, DataSourceUpdateMode.OnPropertyChanged);
			}
		}

		/// <summary>
		/// Runs on every property change of the filter model, whatever e.PropertyName is.
		/// </summary>
		private void Filter_PropertyChanged(object sender, PropertyChangedEventArgs e)
		{
			// Mono's bindings follow no PropertyChanged of their object: each choice, in its own panel, is read again.
			BaseControl.ReadBindings(rbFilterInclude, rbFilterExclude);
		}

		private void UpdateReferenceDisplay()
		{
			txtReferenceLibraryPath.Enabled = chkUseReferenceSpecification.Checked && _config.UseLocal;
			btnReferenceLibraryBrowse.Enabled = chkUseReferenceSpecification.Checked && _config.UseLocal;
		}

		private void chkMaximumDifferences_CheckedChanged(object sender, EventArgs e)
		{
			// The checked label text reads together with the count box and its label that follow
			// it. Both are shown only while the box is checked.
			this.chkMaximumDifferences.Text = this.chkMaximumDifferences.Checked ? "Stop comparison after finding" : "Stop comparison after reaching a difference threshold";
			this.txtMaximumDifferences.Visible = this.chkMaximumDifferences.Checked;
			this.lblMaximumDifferenceCount.Visible = this.chkMaximumDifferences.Checked;
		}

		#endregion Private Methods

		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				// Any error while unhooking is swallowed, so components and the base form are
				// still disposed.
				try
				{
					//Clear binding otherwise the form won't be disposed
					ClearAllBinding();
					ClearFiltersBindings();
					btnOk.Click -= btnOk_Click;
					btnCancel.Click -= btnCancel_Click;
					btnReferenceLibraryBrowse.Click -= btnReferenceLibraryBrowse_Click;
					trvReferenceLibrary.AfterSelect -= trvReferenceLibrary_AfterSelect;
					trvReferenceLibrary.NodeMouseClick -= trvReferenceLibrary_NodeMouseClick;
					grdFields.AddClick -= grdFields_AddClick;
					grdFields.DeleteAll_Clicked -= grdFields_DeleteAll_Clicked;
					grdFields.CellEditorInitialized -= grdFields_CellEditorInitialized;
					grdFields.CustomSorting -= grdFields_CustomSorting;
					grdFilters.AddClick -= grdFilters_AddClick;
					grdFilters.DeleteAll_Clicked -= grdFilters_DeleteAll_Clicked;
					grdFilters.CellEditorInitialized -= grdFilters_CellEditorInitialized;
					grdFilters.EditorRequired -= grdFilters_EditorRequired;
					// Also removes the Criteria end-edit handler, in case an edit was still open.
					// Removing a handler that is not subscribed has no effect.
					grdFilters.CellEndEdit -= grdFilters_CellEndEdit;
					grdFilters.CustomSorting -= grdFilters_CustomSorting;
					btnBasicMode.LinkClicked -= btnBasicMode_LinkClicked;
					btnAdvancedMode.LinkClicked -= btnAdvancedMode_LinkClicked;
					tabControlOption.SelectedIndexChanging -= tabControlOption_SelectedIndexChanging;

					if (_presenter != null)
					{
						// Ends the presenter's link to this view, which was made in View_Load.
						_presenter.UnregisterView();
					}
				}
				catch
				{
				}
				if (components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose(disposing);
		}
	}
}
