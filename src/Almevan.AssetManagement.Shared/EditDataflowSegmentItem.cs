/*
 * WinForms dialog for editing a dataflow segment item's type, its key/value properties and its
 * documents, acting as the view for a presenter. Grid and button clicks are raised again as view
 * events for the presenter to handle. On the first idle after load the form registers itself with
 * the presenter. Assigning DataflowSegmentItemInformation rebinds the type combo and both grids to
 * that model. Dispose detaches the grid handlers and unregisters the view.
 */
using Almevan.AssetManagement.Shared.Presentation;
using Almevan.AssetManagement.Shared.Resources;
using Almevan.Shared;
using Almevan.Shared.UI;
using Almevan.Shared.Util;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

namespace Almevan.AssetManagement.Shared
{
	public partial class EditDataflowSegmentItem : BaseForm, IEditDataflowSegmentItemView
	{
		#region Constants

		/// <summary>
		/// Names the properties grid's key column, and is also used as DisplayMember for
		/// KeyValuePair lists, whose Key property holds the display text.
		/// </summary>
		private const string COLUMN_PROPERTY_KEY = "Key";

		#endregion

		#region Fields

		/// <summary>
		/// Supplied by the constructor, registered in View_Load and unregistered in Dispose.
		/// </summary>
		private EditDataflowSegmentItemPresenter _presenter;
		/// <summary>
		/// Null until the setter runs; while null, ResetAllBinding binds nothing.
		/// </summary>
		private DataflowSegmentItemInformationModel _dataflowSegmentItemInformation;

		#endregion

		#region Events

		/// <summary>
		/// Ok_Clicked and Cancel_Clicked pass the clicked button as sender; the other events pass
		/// the form itself.
		/// </summary>
		public event EventHandler<EventArgs> AddProperty_Clicked;
		public event EventHandler<ObjectEventArgs> DeleteProperty_Clicked;
		public event EventHandler<EventArgs> DeleteProperties_Clicked;
		public event EventHandler<EventArgs> AddDocument_Clicked;
		public event EventHandler<ObjectEventArgs> DeleteDocument_Clicked;
		public event EventHandler<EventArgs> DeleteDocuments_Clicked;
		public event EventHandler<EventArgs> Ok_Clicked;
		public event EventHandler<EventArgs> Cancel_Clicked;

		#endregion

		#region Constructors

		public EditDataflowSegmentItem(EditDataflowSegmentItemPresenter presenter)
		{
			this._presenter = presenter;
			InitializeComponent();
		}

		#endregion

		#region Events

		protected override void OnLoad(EventArgs e)
		{
			base.OnLoad(e);
			// Registration waits until the message queue is empty after loading, rather than
			// running inside OnLoad.
			Application.Idle += View_Load;
		}

		private void View_Load(object sender, EventArgs e)
		{
			// Idle fires repeatedly, so the handler unsubscribes first to make registration happen
			// only once.
			Application.Idle -= View_Load;
			_presenter.RegisterView(this, Resource.ResourceManager);
		}

		private void grdProperties_AddClick(object sender, EventArgs e)
		{
			OnAddProperty_Clicked(EventArgs.Empty);
		}

		private void grdProperties_CellEditorInitialized(object sender, Telerik.WinControls.UI.GridViewCellEventArgs e)
		{
			try
			{
				// Each time a Key cell editor opens, its list is rebuilt from the property types
				// not yet used by any row. For example, if the model's properties already use two
				// types, only the remaining types are offered.
				if (e.Column.Name == COLUMN_PROPERTY_KEY)
				{
					var editor = e.ActiveEditor as Telerik.WinControls.UI.RadDropDownListEditor;
					if (editor != null)
					{
						var editorElement = editor.EditorElement as Telerik.WinControls.UI.RadDropDownListEditorElement;
						if (editorElement != null)
						{
							// Keep only available types
							DataflowSegmentItemPropertyType[] usedTypes =
								this.DataflowSegmentItemInformation
									.Properties
									.Select((entry) => entry.Key)
									.ToArray();
							editorElement.DisplayMember = COLUMN_PROPERTY_KEY;
							editorElement.ValueMember = "Value";
							editorElement.DataSource = DataflowSegmentItemPropertyTypeUtil.GetKVPsExcept(usedTypes);
						}
					}
				}
			}
			catch (Exception ex)
			{
				// A failure while preparing the editor is logged and swallowed, so the grid stays
				// usable.
				ErrorUtil.LogError(ex);
			}
		}

		private void grdProperties_DeleteClick(object sender, Telerik.WinControls.UI.GridViewCellEventArgs e)
		{
			// Passes the row's bound object, an entry of the model's Properties list, to the
			// presenter.
			OnDeleteProperty_Clicked(new ObjectEventArgs(e.Row.DataBoundItem));
		}

		private void grdProperties_DeleteAll_Clicked(object sender, EventArgs e)
		{
			OnDeleteProperties_Clicked(EventArgs.Empty);
		}

		private void grdDocuments_AddClick(object sender, EventArgs e)
		{
			OnAddDocument_Clicked(EventArgs.Empty);
		}

		private void grdDocuments_DeleteClick(object sender, Telerik.WinControls.UI.GridViewCellEventArgs e)
		{
			OnDeleteDocument_Clicked(new ObjectEventArgs(e.Row.DataBoundItem));
		}

		private void grdDocuments_DeleteAll_Clicked(object sender, EventArgs e)
		{
			OnDeleteDocuments_Clicked(EventArgs.Empty);
		}

		private void btnOk_Click(object sender, EventArgs e)
		{
			OnOk_Clicked(sender, e);
		}

		private void btnCancel_Click(object sender, EventArgs e)
		{
			OnCancel_Clicked(sender, e);
		}

		#endregion

		#region Properties

		public DataflowSegmentItemInformationModel DataflowSegmentItemInformation
		{
			get
			{
				return _dataflowSegmentItemInformation;
			}
			set
			{
				_dataflowSegmentItemInformation = value;
				// Every assignment rebinds, even when the same object is assigned again.
				ResetAllBinding();
			}
		}

		#endregion

		#region Methods

		public void CloseEditDataflowSegmentItem()
		{
			this.Close();
		}

		public void InitializeDisplay()
		{
			List<KeyValuePair<string, DataflowSegmentItemType>> cbxTypeValues = new List<KeyValuePair<string, DataflowSegmentItemType>>();
			// Enum.GetValues yields the values sorted by their underlying number; each one is
			// shown under its display name and stored as the enum value.
			foreach (DataflowSegmentItemType type in Enum.GetValues(typeof(DataflowSegmentItemType)))
			{
				cbxTypeValues.Add(new KeyValuePair<string, DataflowSegmentItemType>(DataflowSegmentItemTypeUtil.GetDisplayName(type), type));
			}

			cbxType.DisplayMember = COLUMN_PROPERTY_KEY;
			cbxType.ValueMember = "Value";
			cbxType.DataSource = cbxTypeValues;
		}

		protected void OnAddProperty_Clicked(EventArgs e)
		{
			if (AddProperty_Clicked != null)
				AddProperty_Clicked(this, e);
		}

		protected void OnDeleteProperty_Clicked(ObjectEventArgs e)
		{
			if (DeleteProperty_Clicked != null)
				DeleteProperty_Clicked(this, e);
		}

		protected void OnDeleteProperties_Clicked(EventArgs e)
		{
			if (DeleteProperties_Clicked != null)
				DeleteProperties_Clicked(this, e);
		}

		protected void OnAddDocument_Clicked(EventArgs e)
		{
			if (AddDocument_Clicked != null)
				AddDocument_Clicked(this, e);
		}

		protected void OnDeleteDocument_Clicked(ObjectEventArgs e)
		{
			if (DeleteDocument_Clicked != null)
				DeleteDocument_Clicked(this, e);
		}

		protected void OnDeleteDocuments_Clicked(EventArgs e)
		{
			if (DeleteDocuments_Clicked != null)
				DeleteDocuments_Clicked(this, e);
		}

		/// <summary>
		/// Forwards the original sender (the OK button) rather than the form.
		/// </summary>
		protected void OnOk_Clicked(object sender, EventArgs e)
		{
			if (Ok_Clicked != null)
				Ok_Clicked(sender, e);
		}
		protected void OnCancel_Clicked(object sender, EventArgs e)
		{
			if (Cancel_Clicked != null)
				Cancel_Clicked(sender, e);
		}

		private void ClearAllBinding()
		{
			// Clears only the combo's binding; the grids keep their sources until the next reset
			// replaces them.
			cbxType.DataBindings.Clear();
		}


		private void ResetAllBinding()
		{
			ClearAllBinding();
			if (DataflowSegmentItemInformation != null)
			{
				// Two-way binding: with OnPropertyChanged, a new selection is written to the
				// model's Type at once, not on validation.
				cbxType.DataBindings.Add("SelectedValue", DataflowSegmentItemInformation, "Type", false, DataSourceUpdateMode.OnPropertyChanged);

				// Each reset wraps the model's current lists in new BindingSources. When the model
				// is null, this branch is skipped and the grids keep their previous sources.
				grdProperties.DataSource = new BindingSource() { DataSource = this.DataflowSegmentItemInformation.Properties };
				grdDocuments.DataSource = new BindingSource() { DataSource = this.DataflowSegmentItemInformation.Documents };
			}
		}

		protected override void Dispose(bool disposing)
		{
			try
			{
				if (disposing)
				{
					// This inner catch lets components and the base class still be disposed if
					// unbinding or unregistering throws.
					try
					{
						ClearAllBinding();

						grdProperties.AddClick -= grdProperties_AddClick;
						grdProperties.CellEditorInitialized -= grdProperties_CellEditorInitialized;
						grdProperties.DeleteClick -= grdProperties_DeleteClick;
						grdProperties.DeleteAll_Clicked -= grdProperties_DeleteAll_Clicked;

						grdDocuments.AddClick -= grdDocuments_AddClick;
						grdDocuments.DeleteClick -= grdDocuments_DeleteClick;
						grdDocuments.DeleteAll_Clicked -= grdDocuments_DeleteAll_Clicked;

						if (_presenter != null)
						{
							_presenter.UnregisterView();
						}
					}
					catch { }

					if (components != null)
					{
						components.Dispose();
					}
				}
				// The outer catch swallows any exception raised during the rest of disposal,
				// including from the base class.
				base.Dispose(disposing);
			}
			catch { }
		}
		#endregion
	}
}
