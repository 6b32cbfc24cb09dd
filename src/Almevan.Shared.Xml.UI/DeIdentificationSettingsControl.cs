namespace Almevan.Shared.Xml.UI
{
	using System;
	using System.ComponentModel;
	using System.Collections.Generic;
	using System.Windows.Forms;
	
	using Almevan.Shared;
	using Almevan.Shared.UI;
	using Almevan.Shared.UI.Presentation;
	using Almevan.Shared.UI.Presentation.Util;
	using Almevan.Shared.Util;
	using Almevan.Shared.Xml.UI.Presentation;
	using Almevan.Shared.Xml.UI.Resources;
	using Telerik.WinControls;
	using Telerik.WinControls.UI;
	
	/// <summary>
	/// De-Identification settings control.
	/// </summary>
	public partial class DeIdentificationSettingsControl : BaseControl, IDeIdentificationSettingsControlView
	{

		#region Constants

		private const string COLUMN_NAME = "Name";
		private const string COLUMN_XPATH = "XPath";
		private const string COLUMN_DATA_TYPE = "DataType";

		#endregion // Constants

		#region Fields

		private DeIdentificationSettingsControlPresenter _presenter;
		private DeIdentificationSettingsModel _deIdentificationSettings;
		private SpecificationDefinitionXml _specificationDefinition;

		#endregion // Fields


		#region Events

		/// <summary>
		/// Occurs when at least one library element was dropped inside the De-Identification settings control.
		/// </summary>
		public event EventHandler<LibraryDragDropEventArgs> DeIdentificationSettings_DragDrop;
		/// <summary>
		/// Occurs when field or data type contents changed.
		/// </summary>
		public event EventHandler<ListChangedEventArgs> DeIdentificationSettings_Changed;
		/// <summary>
		/// Occurs when the selected De-Identify settings tab has been changed.
		/// </summary>
		public event EventHandler<EventArgs> SelectedDeIdentificationSettingsTab_Changed;

		// Fields Event
		/// <summary>
		/// Occurs when the add field button has been clicked.
		/// </summary>
		public event EventHandler<EventArgs> AddField_Clicked;
		/// <summary>
		/// Occurs when the check/uncheck all fields has been clicked.
		/// </summary>
		public event EventHandler<CheckAllClickedEventArgs> CheckAllFields_Clicked;
		/// <summary>
		/// Occurs when the delete field has been clicked.
		/// </summary>
		public event EventHandler<ObjectEventArgs> DeleteField_Clicked;
		/// <summary>
		/// Occurs when the delete all fields has been clicked.
		/// </summary>
		public event EventHandler<EventArgs> DeleteAllFields_Clicked;
		/// <summary>
		/// Occurs when the field selection has been changed.
		/// </summary>
		public event EventHandler<ObjectEventArgs> Field_SelectionChanged;
		/// <summary>
		/// Occurs when at least one field action is needed.
		/// </summary>
		public event EventHandler<GridViewActionsNeededEventArgs> FieldActions_Needed;

		// Data Types Event

		/// <summary>
		/// Occurs when the set reference profile has been clicked.
		/// </summary>
		public event EventHandler<EventArgs> SetReferenceProfile_Clicked;
		/// <summary>
		/// Occurs when the add data type button has been clicked.
		/// </summary>
		public event EventHandler<EventArgs> AddDataType_Clicked;
		/// <summary>
		/// Occurs when the check/uncheck all data types has been clicked.
		/// </summary>
		public event EventHandler<CheckAllClickedEventArgs> CheckAllDataTypes_Clicked;
		/// <summary>
		/// Occurs when the delete data type has been clicked.
		/// </summary>
		public event EventHandler<ObjectEventArgs> DeleteDataType_Clicked;
		/// <summary>
		/// Occurs when the delete all data types has been clicked.
		/// </summary>
		public event EventHandler<EventArgs> DeleteAllDataTypes_Clicked;
		/// <summary>
		/// Occurs when the data type selection has been changed.
		/// </summary>
		public event EventHandler<ObjectEventArgs> DataType_SelectionChanged;
		/// <summary>
		/// Occurs when at least one data type action is needed.
		/// </summary>
		public event EventHandler<GridViewActionsNeededEventArgs> DataTypeActions_Needed;

		#endregion // Events
		#region Constructors

		/// <summary>
		/// Constructor.
		/// </summary>
		/// <param name="presenter">Presenter.</param>
		public DeIdentificationSettingsControl(DeIdentificationSettingsControlPresenter presenter)
		{
			_presenter = presenter;
			this.InitializeComponent();
			this.InitializeDisplay();

			_presenter.RegisterView(this, Almevan.Shared.Xml.UI.Resources.Resource.ResourceManager);
		}

		#endregion // Constructors

		#region Event handling

		private void DeIdentificationSettings_Entries_Changed(object sender, ListChangedEventArgs e)
		{
			this.OnDeIdentificationSettings_Changed(sender, e);
		}

		#region Tab Control

		private void tabControlSettings_SelectedIndexChanged(object sender, EventArgs e)
		{
			this.OnSelectedDeIdentificationSettingsTab_Changed(EventArgs.Empty);
		}

		#endregion // Tab Control

		#region Fields Grid View

		private void grdFields_AddClick(object sender, EventArgs e)
		{
			this.OnAddField_Clicked(EventArgs.Empty);
		}

		private void grdFields_CheckAll_Clicked(object sender, CheckAllClickedEventArgs e)
		{
			this.OnCheckAllFields_Clicked(e);
		}

		private void grdFields_DeleteAll_Clicked(object sender, EventArgs e)
		{
			this.OnDeleteAllFields_Clicked(EventArgs.Empty);
		}

		private void grdFields_DeleteClick(object sender, GridViewCellEventArgs e)
		{
			this.OnDeleteField_Clicked(new ObjectEventArgs(e.Row.DataBoundItem));
		}

		private void grdFields_CurrentRowChanged(object sender, Telerik.WinControls.UI.CurrentRowChangedEventArgs e)
		{
			this.OnField_SelectionChanged(new ObjectEventArgs((e.CurrentRow != null) ? e.CurrentRow.DataBoundItem : null));
		}

		private void grdFields_Actions_Needed(object sender, GridViewActionsNeededEventArgs e)
		{
			this.OnFieldActions_Needed(e);
		}

		private void grdFields_EditorRequired(object sender, EditorRequiredEventArgs e)
		{
			try
			{
				if (this.SpecificationDefinition != null && grdFields.CurrentColumn.Name == COLUMN_XPATH)
				{
					e.EditorType = typeof(RadTextBoxControlEditor);
				}
			}
			catch (Exception ex)
			{
				ErrorUtil.LogError(ex);
			}
		}

		private void grdFields_CellEditorInitialized(object sender, GridViewCellEventArgs e)
		{
			try
			{
				if (this.SpecificationDefinition != null && e.Column.Name == COLUMN_XPATH)
				{
					XPathAutoCompleteUtil.ManageFieldCellEditorInitialized(e.ActiveEditor, this.SpecificationDefinition, this.fieldTextBoxControlEditor_ValueChanged);
				}
			}
			catch (Exception ex)
			{
				ErrorUtil.LogError(ex);
			}
		}

		private void grdFields_DragEnter(object sender, DragEventArgs e)
		{
			try
			{
				LibraryDragDropUtil.ManageDragEnter(e);
			}
			catch (Exception ex)
			{
				ErrorUtil.LogError(ex);
			}
		}

		private void grdFields_DragDrop(object sender, DragEventArgs e)
		{
			try
			{
				this.ManageDragDrop(e);
			}
			catch (Exception ex)
			{
				ErrorUtil.LogError(ex);
			}
		}

		private void grdFields_ToolTipTextNeeded(object sender, ToolTipTextNeededEventArgs e)
		{
			// Checkbox column leads to a children check mark.
			RadCheckmark radCheckmark = sender as RadCheckmark;
			if (radCheckmark != null)
			{
				sender = radCheckmark.Parent?.Parent;
			}
			else // Identifier column leads to a children checkbox editor.
			{
				RadCheckBoxEditorElement radCheckBoxEditorElement = sender as RadCheckBoxEditorElement;
				if (radCheckBoxEditorElement != null)
				{
					sender = radCheckBoxEditorElement.Parent;
				}
			}

			GridCellElement gridCellElement = sender as GridCellElement;
			if (gridCellElement != null)
			{
				string toolTip = GetToolTipPerColumnIndex(gridCellElement.ColumnIndex);
				if (!string.IsNullOrEmpty(toolTip))
				{
					e.ToolTipText = toolTip;
				}
			}
		}

		private void fieldTextBoxControlEditor_ValueChanged(object sender, EventArgs e)
		{
			try
			{
				RadTextBoxControlEditor radTextBoxControlEditor = sender as RadTextBoxControlEditor;
				if (radTextBoxControlEditor != null && radTextBoxControlEditor.Value is string && ((string)radTextBoxControlEditor.Value).EndsWith("/"))
				{
					XPathAutoCompleteUtil.ManageFieldTextBoxControlEditorValueChanged(sender, this.SpecificationDefinition);
				}
			}
			catch (Exception ex)
			{
				ErrorUtil.LogError(ex);
			}
		}

		#endregion // Fields Grid View

		#region Data Types Grid View

		private void lblSetReferenceProfile_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
		{
			this.OnSetReferenceProfile_Clicked(EventArgs.Empty);
		}

		private void grdDataTypes_AddClick(object sender, EventArgs e)
		{
			this.OnAddDataType_Clicked(EventArgs.Empty);
		}

		private void grdDataTypes_CheckAll_Clicked(object sender, CheckAllClickedEventArgs e)
		{
			this.OnCheckAllDataTypes_Clicked(e);
		}

		private void grdDataTypes_DeleteAll_Clicked(object sender, EventArgs e)
		{
			this.OnDeleteAllDataTypes_Clicked(EventArgs.Empty);
		}

		private void grdDataTypes_DeleteClick(object sender, GridViewCellEventArgs e)
		{
			this.OnDeleteDataType_Clicked(new ObjectEventArgs(e.Row.DataBoundItem));
		}

		private void grdDataTypes_CurrentRowChanged(object sender, Telerik.WinControls.UI.CurrentRowChangedEventArgs e)
		{
			this.OnDataType_SelectionChanged(new ObjectEventArgs((e.CurrentRow != null) ? e.CurrentRow.DataBoundItem : null));
		}

		private void grdDataTypes_Actions_Needed(object sender, GridViewActionsNeededEventArgs e)
		{
			this.OnDataTypeActions_Needed(e);
		}

		private void grdDataTypes_EditorRequired(object sender, EditorRequiredEventArgs e)
		{
			try
			{
				if (this.SpecificationDefinition != null && grdDataTypes.CurrentColumn.Name == COLUMN_XPATH)
				{
					e.EditorType = typeof(RadTextBoxControlEditor);
				}
			}
			catch (Exception ex)
			{
				ErrorUtil.LogError(ex);
			}
		}

		private void grdDataTypes_CellEditorInitialized(object sender, GridViewCellEventArgs e)
		{
			try
			{
				if (this.SpecificationDefinition != null && e.Column.Name == COLUMN_XPATH)
				{
					XPathAutoCompleteUtil.ManageDataTypeCellEditorInitialized(e.ActiveEditor, this.SpecificationDefinition, this.dataTypeTextBoxControlEditor_ValueChanged);
				}
			}
			catch (Exception ex)
			{
				ErrorUtil.LogError(ex);
			}
		}

		private void grdDataTypes_DragEnter(object sender, DragEventArgs e)
		{
			try
			{
				LibraryDragDropUtil.ManageDragEnter(e);
			}
			catch (Exception ex)
			{
				ErrorUtil.LogError(ex);
			}
		}

		private void grdDataTypes_DragDrop(object sender, DragEventArgs e)
		{
			try
			{
				this.ManageDragDrop(e);
			}
			catch (Exception ex)
			{
				ErrorUtil.LogError(ex);
			}
		}

		private void dataTypeTextBoxControlEditor_ValueChanged(object sender, EventArgs e)
		{
			try
			{
				RadTextBoxControlEditor radTextBoxControlEditor = sender as RadTextBoxControlEditor;
				if (radTextBoxControlEditor != null && radTextBoxControlEditor.Value is string && ((string)radTextBoxControlEditor.Value).EndsWith("/"))
				{
					XPathAutoCompleteUtil.ManageDataTypeTextBoxControlEditorValueChanged(sender, this.SpecificationDefinition);
				}
			}
			catch (Exception ex)
			{
				ErrorUtil.LogError(ex);
			}
		}

		#endregion // Data Types Grid View

		#endregion // Event handling

		#region Properties

		/// <summary>
		/// De-identify settings.
		/// </summary>
		public DeIdentificationSettingsModel DeIdentificationSettings
		{
			get { return _deIdentificationSettings; }
			set
			{
				if (_deIdentificationSettings != null)
				{
					_deIdentificationSettings.Entries_Changed -= DeIdentificationSettings_Entries_Changed;
				}

				_deIdentificationSettings = value;
				this.ResetDeIdentificationSettingsBindings();
				if (_deIdentificationSettings != null)
				{
					_deIdentificationSettings.Entries_Changed += DeIdentificationSettings_Entries_Changed;
				}
			}
		}

		/// <summary>
		/// Selected settings tab.
		/// </summary>
		public DeIdentificationSettingsTab SelectedDeIdentificationSettingsTab
		{
			get { return (DeIdentificationSettingsTab)this.tabControlSettings.SelectedIndex; }
			set { this.tabControlSettings.SelectedIndex = (int)value; }
		}

		// Field
		/// <summary>
		/// Selected field.
		/// </summary>
		public DeIdentificationFieldModel SelectedField
		{
			get { return this.grdFields.GetCurrentDataBoundItem() as DeIdentificationFieldModel; }
			set { this.grdFields.SetCurrentDataboundItem(value); }
		}

		// Data Type
		/// <summary>
		/// Selected data type.
		/// </summary>
		public DeIdentificationDataTypeModel SelectedDataType
		{
			get { return this.grdDataTypes.GetCurrentDataBoundItem() as DeIdentificationDataTypeModel; }
			set { this.grdDataTypes.SetCurrentDataboundItem(value); }
		}

		/// <summary>
		/// Indicating if the generator settings are visible.
		/// </summary>
		public bool GeneratorSettingsVisible { set { this.panGeneratorSettings.Visible = value; } }

		/// <summary>
		/// Specification definition used for auto complete and highlight on the X-Path value and data type names.
		/// </summary>
		public SpecificationDefinitionXml SpecificationDefinition
		{
			get { return _specificationDefinition; }
			set
			{
				this.grdFields.EditorRequired -= this.grdFields_EditorRequired;
				this.grdFields.CellEditorInitialized -= this.grdFields_CellEditorInitialized;
				this.grdDataTypes.EditorRequired -= this.grdDataTypes_EditorRequired;
				this.grdDataTypes.CellEditorInitialized -= this.grdDataTypes_CellEditorInitialized;

				_specificationDefinition = value;
				List<string> dataTypeNames = null;
				if (_specificationDefinition != null)
				{
					this.grdFields.EditorRequired += this.grdFields_EditorRequired;
					this.grdFields.CellEditorInitialized += this.grdFields_CellEditorInitialized;
					this.grdDataTypes.EditorRequired += this.grdDataTypes_EditorRequired;
					this.grdDataTypes.CellEditorInitialized += this.grdDataTypes_CellEditorInitialized;

					dataTypeNames = _specificationDefinition.GetDataTypeNames();
				}

				if (this.grdDataTypes.Columns[COLUMN_DATA_TYPE] is GridViewComboBoxColumn gridViewComboBoxColumn)
				{
					gridViewComboBoxColumn.DataSource = dataTypeNames;
				}

				// Hide link if project specification has been assigned.
				this.lblSetReferenceProfile.Visible = (_specificationDefinition == null);
			}
		}

		#endregion // Properties
		#region Methods

		/// <summary>
		/// Show the generator settings.
		/// </summary>
		/// <returns>Generator settings presenter.</returns>
		public GeneratorSettingsXmlControlPresenter ShowGeneratorSettings()
		{
			return NavigationManager.Instance.ShowGeneratorSettings(this);
		}

		/// <summary>
		/// Add the generator settings control.
		/// </summary>
		/// <param name="arg_control">Generator settings control</param>
		internal void AddGeneratorSettingsControl(GeneratorSettingsControl arg_control)
		{
			foreach (Control control in CollectionUtil.GetListFromEnumerator<Control>(this.panGeneratorSettings.Controls.GetEnumerator()))
			{
				control.Dispose();
			}
			this.panGeneratorSettings.Controls.Clear();
			arg_control.Dock = DockStyle.Fill;
			this.panGeneratorSettings.Controls.Add(arg_control);
		}

		#region Events raising

		/// <summary>
		/// Raise the DeIdentificationSettings_DragDrop event.
		/// </summary>
		/// <param name="e">Event parameters.</param>
		protected void OnDeIdentificationSettings_DragDrop(LibraryDragDropEventArgs e)
		{
			if (DeIdentificationSettings_DragDrop != null)
			{
				DeIdentificationSettings_DragDrop(this, e);
			}
		}

		/// <summary>
		/// Raise the DeIdentificationSettings_Changed event.
		/// </summary>
		/// <param name="sender">The sender.</param>
		/// <param name="e">Event parameters.</param>
		protected void OnDeIdentificationSettings_Changed(object sender, ListChangedEventArgs e)
		{
			if (DeIdentificationSettings_Changed != null)
			{
				DeIdentificationSettings_Changed(sender, e);
			}
		}

		/// <summary>
		/// Raise the OnSelectedDeIdentificationSettingsTab_Changed event.
		/// </summary>
		/// <param name="e">Event parameters.</param>
		protected void OnSelectedDeIdentificationSettingsTab_Changed(EventArgs e)
		{
			if (this.SelectedDeIdentificationSettingsTab_Changed != null)
			{
				this.SelectedDeIdentificationSettingsTab_Changed(this, e);
			}
		}

		// Fields

		/// <summary>
		/// Raise the OnAddField_Clicked event.
		/// </summary>
		/// <param name="e">Event parameters.</param>
		protected void OnAddField_Clicked(EventArgs e)
		{
			if (this.AddField_Clicked != null)
			{
				this.AddField_Clicked(this, e);
			}
		}

		/// <summary>
		/// Raise the OnCheckAllFields_Clicked event.
		/// </summary>
		/// <param name="e">Event parameters.</param>
		protected void OnCheckAllFields_Clicked(CheckAllClickedEventArgs e)
		{
			if (this.CheckAllFields_Clicked != null)
			{
				this.CheckAllFields_Clicked(this, e);
			}
		}

		/// <summary>
		/// Raise the OnDeleteField_Clicked event.
		/// </summary>
		/// <param name="e">Event parameters.</param>
		protected void OnDeleteField_Clicked(ObjectEventArgs e)
		{
			if (this.DeleteField_Clicked != null)
			{
				this.DeleteField_Clicked(this, e);
			}
		}

		/// <summary>
		/// Raise the OnDeleteAllFields_Clicked event.
		/// </summary>
		/// <param name="e">Event parameters.</param>
		protected void OnDeleteAllFields_Clicked(EventArgs e)
		{
			if (this.DeleteAllFields_Clicked != null)
			{
				this.DeleteAllFields_Clicked(this, e);
			}
		}

		/// <summary>
		/// Raise the OnField_SelectionChanged event.
		/// </summary>
		/// <param name="e">Event parameters.</param>
		protected void OnField_SelectionChanged(ObjectEventArgs e)
		{
			if (this.Field_SelectionChanged != null)
			{
				this.Field_SelectionChanged(this, e);
			}
		}

		/// <summary>
		/// Raise the OnFieldActions_Needed event.
		/// </summary>
		/// <param name="e">Event parameters.</param>
		/// <returns>True if the action has been executed, false otherwise.</returns>
		protected bool OnFieldActions_Needed(GridViewActionsNeededEventArgs e)
		{
			if (this.FieldActions_Needed != null)
			{
				this.FieldActions_Needed(this, e);
			}

			return (e.Cancel == false);
		}

		// Data Types

		/// <summary>
		/// Raise the OnSetReferenceProfile_Clicked event.
		/// </summary>
		/// <param name="e">Event parameters.</param>
		protected void OnSetReferenceProfile_Clicked(EventArgs e)
		{
			if (this.SetReferenceProfile_Clicked != null)
			{
				this.SetReferenceProfile_Clicked(this, e);
			}
		}

		/// <summary>
		/// Raise the OnAddDataType_Clicked event.
		/// </summary>
		/// <param name="e">Event parameters.</param>
		protected void OnAddDataType_Clicked(EventArgs e)
		{
			if (this.AddDataType_Clicked != null)
			{
				this.AddDataType_Clicked(this, e);
			}
		}

		/// <summary>
		/// Raise the OnCheckAllDataTypes_Clicked event.
		/// </summary>
		/// <param name="e">Event parameters.</param>
		protected void OnCheckAllDataTypes_Clicked(CheckAllClickedEventArgs e)
		{
			if (this.CheckAllDataTypes_Clicked != null)
			{
				this.CheckAllDataTypes_Clicked(this, e);
			}
		}

		/// <summary>
		/// Raise the OnDeleteDataType_Clicked event.
		/// </summary>
		/// <param name="e">Event parameters.</param>
		protected void OnDeleteDataType_Clicked(ObjectEventArgs e)
		{
			if (this.DeleteDataType_Clicked != null)
			{
				this.DeleteDataType_Clicked(this, e);
			}
		}

		/// <summary>
		/// Raise the OnDeleteAllDataTypes_Clicked event.
		/// </summary>
		/// <param name="e">Event parameters.</param>
		protected void OnDeleteAllDataTypes_Clicked(EventArgs e)
		{
			if (this.DeleteAllDataTypes_Clicked != null)
			{
				this.DeleteAllDataTypes_Clicked(this, e);
			}
		}

		/// <summary>
		/// Raise the OnDataType_SelectionChanged event.
		/// </summary>
		/// <param name="e">Event parameters.</param>
		protected void OnDataType_SelectionChanged(ObjectEventArgs e)
		{
			if (this.DataType_SelectionChanged != null)
			{
				this.DataType_SelectionChanged(this, e);
			}
		}

		/// <summary>
		/// Raise the OnDataTypeActions_Needed event.
		/// </summary>
		/// <param name="e">Event parameters.</param>
		/// <returns>True if the action has been executed, false otherwise.</returns>
		protected bool OnDataTypeActions_Needed(GridViewActionsNeededEventArgs e)
		{
			if (this.DataTypeActions_Needed != null)
			{
				this.DataTypeActions_Needed(this, e);
			}

			return (e.Cancel == false);
		}

		#endregion // Events raising

		#region Utility methods

		/// <summary>
		/// Gets the tool tip per column index.
		/// </summary>
		/// <param name="columnIndex">Index of the column.</param>
		/// <returns>The tool tip.</returns>
		private string GetToolTipPerColumnIndex(int columnIndex)
		{
			switch (columnIndex)
			{
				case 0: return "Toggle off to disable a rule.";
				case 1: return "Rule names help you to describe the data to be de-identified. It is also used for cross data formats de-identification.";
				case 3: return "Toggle on to use this field as unique patient identifier. Messages with the same unique patient identifier are related to the same patient and are de-identified accordingly.";
				default: return "";
			}
		}

		/// <summary>
		/// Initialize display.
		/// </summary>
		private void InitializeDisplay()
		{
			this.GeneratorSettingsVisible = false;

			this.tabControlSettings.SelectedTab = this.tabPageFields;
			this.tabPageDataTypes.Displayed = false;
		}

		/// <summary>
		/// Clear deIdentificationSettings	bindings.
		/// </summary>
		private void ClearDeIdentificationSettingsBindings()
		{
			this.grdFields.DataSource = null;
			this.grdDataTypes.DataSource = null;
		}

		/// <summary>
		/// Reset deIdentificationSettings	bindings.
		/// </summary>
		private void ResetDeIdentificationSettingsBindings()
		{
			this.ClearDeIdentificationSettingsBindings();

			if (this.DeIdentificationSettings != null)
			{
				this.grdFields.DataSource = new BindingSource { DataSource = this.DeIdentificationSettings.Fields };
				this.grdDataTypes.DataSource = new BindingSource { DataSource = this.DeIdentificationSettings.DataTypes };
			}
		}

		/// <summary>
		/// Manage the drag drop events.
		/// </summary>
		/// <param name="e">Event parameters.</param>
		private void ManageDragDrop(DragEventArgs e)
		{
			LibraryDragDropEventArgs dragDropArgs = LibraryDragDropUtil.ManageDragDrop(e);
			if (dragDropArgs != null)
			{
				this.OnDeIdentificationSettings_DragDrop(dragDropArgs);
			}
		}

		#endregion //Utility methods

		#region Dispose

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		/// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				try
				{
					this.ClearDeIdentificationSettingsBindings();

					// Event handling.

					this.tabControlSettings.SelectedIndexChanged -= this.tabControlSettings_SelectedIndexChanged;

					// Fields
					this.grdFields.AddClick -= this.grdFields_AddClick;
					this.grdFields.CheckAll_Clicked -= this.grdFields_CheckAll_Clicked;
					this.grdFields.DeleteAll_Clicked -= this.grdFields_DeleteAll_Clicked;
					this.grdFields.DeleteClick -= this.grdFields_DeleteClick;
					this.grdFields.CurrentRowChanged -= this.grdFields_CurrentRowChanged;
					this.grdFields.Actions_Needed -= this.grdFields_Actions_Needed;
					this.grdFields.EditorRequired -= this.grdFields_EditorRequired;
					this.grdFields.CellEditorInitialized -= this.grdFields_CellEditorInitialized;
					this.grdFields.DragEnter -= this.grdFields_DragEnter;
					this.grdFields.DragDrop -= this.grdFields_DragDrop;
					this.grdFields.ToolTipTextNeeded -= this.grdFields_ToolTipTextNeeded;

					// Data Types
					this.lblSetReferenceProfile.LinkClicked -= this.lblSetReferenceProfile_LinkClicked;
					this.grdDataTypes.AddClick -= this.grdDataTypes_AddClick;
					this.grdDataTypes.CheckAll_Clicked -= this.grdDataTypes_CheckAll_Clicked;
					this.grdDataTypes.DeleteAll_Clicked -= this.grdDataTypes_DeleteAll_Clicked;
					this.grdDataTypes.DeleteClick -= this.grdDataTypes_DeleteClick;
					this.grdDataTypes.CurrentRowChanged -= this.grdDataTypes_CurrentRowChanged;
					this.grdDataTypes.Actions_Needed -= this.grdDataTypes_Actions_Needed;
					this.grdDataTypes.EditorRequired -= this.grdDataTypes_EditorRequired;
					this.grdDataTypes.CellEditorInitialized -= this.grdDataTypes_CellEditorInitialized;
					this.grdDataTypes.DragEnter -= this.grdDataTypes_DragEnter;
					this.grdDataTypes.DragDrop -= this.grdDataTypes_DragDrop;

					if (this.DeIdentificationSettings != null)
					{
						this.DeIdentificationSettings.Entries_Changed -= DeIdentificationSettings_Entries_Changed;
					}

					if (_presenter != null)
					{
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

		#endregion // Dispose

		#endregion // Methods

	}
}
