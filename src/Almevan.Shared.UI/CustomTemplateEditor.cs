/*
 * A WinForms dialog that acts as a passive view for editing custom templates. Clicks, selection
 * changes and model change notifications are forwarded as events to a presenter, and the presenter
 * pushes data back through the ICustomTemplateEditorView properties. The presenter gets the view
 * on the first idle cycle after the form loads. The custom-control, custom-column and
 * possible-value models are each bound to a grid through a new BindingSource. The view listens to
 * their change events, re-raises them and repaints the grid. The sequence combo choices are
 * rebuilt from entry counts whenever rows are added or removed or a model is replaced, and Dispose
 * undoes the bindings and subscriptions.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Almevan.Shared.UI.Presentation;
using Almevan.Shared.UI.Resources;
using Almevan.Shared.UI.Util;
using Almevan.Shared.Util;
using Telerik.WinControls.UI;

namespace Almevan.Shared.UI
{
	public partial class CustomTemplateEditor : BaseForm, ICustomTemplateEditorView, IBaseView
	{
		/// <summary>
		/// These names have to match the Name of the designer's grid columns, because they are used
		/// both to look up columns and as switch cases in the cell-editor handlers.
		/// </summary>
		private const string COLUMN_SEQUENCE = "Sequence";
		private const string COLUMN_GROUP = "Group";
		private const string COLUMN_TYPE = "Type";

		/// <summary>
		/// Supplied at construction. It receives this view in View_Load and is told to unregister
		/// in Dispose.
		/// </summary>
		private CustomTemplateEditorPresenter _presenter;

		/// <summary>
		/// Only stored and returned through the CustomTemplate property; nothing else in this class
		/// reads it.
		/// </summary>
		private CustomTemplateModel _customTemplate;

		/// <summary>
		/// Backing fields for the models shown in the three grids. The CustomControls and
		/// CustomColumns setters move the event subscriptions from the old instance to the new one.
		/// </summary>
		private CustomControlTemplateModel _customControls;
		private CustomColumnTemplateModel _customColumns;
		private CustomColumnTemplatePossibleValueModel _customColumnPossibleValues;

		#region Events raised to parent presenter

		/// <summary>
		/// The presenter subscribes to these events. Each one is raised through a matching
		/// protected On… method further down.
		/// </summary>
		public event EventHandler<EventArgs> CustomControls_DataChanged;
		public event EventHandler<DataChangingEventArgs> CustomControls_Entry_DataChanging;
		public event EventHandler<DataChangedEventArgs> CustomControls_Entry_DataChanged;
		public event EventHandler<EventArgs> CustomColumns_DataChanged;
		public event EventHandler<DataChangedEventArgs> CustomColumns_Entry_DataChanged;
		public event EventHandler<EventArgs> CustomColumnsPossibleValues_DataChanged;
		public event EventHandler<DataChangedEventArgs> CustomColumnsPossibleValues_Entry_DataChanged;
		public event EventHandler<EventArgs> CustomColumnsTableValues_ValueChanged;
		public event EventHandler<EventArgs> Ok_Clicked;
		public event EventHandler<EventArgs> Cancel_Clicked;
		public event EventHandler<EventArgs> New_Clicked;
		public event EventHandler<EventArgs> Rename_Clicked;
		public event EventHandler<EventArgs> Copy_Clicked;
		public event EventHandler<EventArgs> Delete_Clicked;
		public event EventHandler<EventArgs> Templates_SelectedIndexChanged;
		public event EventHandler<EventArgs> TabCustomControls_SelectedIndexChanged;
		public event EventHandler<RowSelectionChangedEventArgs> CustomControls_SelectedIndexChanged;
		public event EventHandler<RowSelectionChangedEventArgs> CustomColumns_SelectedIndexChanged;
		public event EventHandler<RowSelectionChangedEventArgs> CustomColumnsPossibleValues_SelectedIndexChanged;
		public event EventHandler<EventArgs> CustomControls_DeleteAllClicked;
		public event EventHandler<EventArgs> CustomColumns_DeleteAllClicked;
		public event EventHandler<EventArgs> CustomColumnsPossibleValues_DeleteAllClicked;
		public event EventHandler<EventArgs> CustomControls_AddClicked;

		#endregion

		#region Construction/Setup

		/// <summary>
		/// Initializes a new instance of the <see cref="CustomTemplateEditor" /> class.
		/// </summary>
		public CustomTemplateEditor(CustomTemplateEditorPresenter presenter)
		{
			_presenter = presenter;

			// Hooks up all the user controls in the designer
			InitializeComponent();

			// Context menu items are drawn by the shared MenuRenderer instance.
			this.ctxTemplate.Renderer = MenuRenderer.Instance;

			// Hooked in code, so read-only state is recomputed for each custom-column cell every
			// time it is formatted.
			this.grdCustomColumns.CellFormatting += grdCustomColumns_CellFormatting;
		}

		protected override void OnLoad(EventArgs e)
		{
			// Application.Idle fires once the message loop has no pending messages, so the form is
			// shown before the presenter starts loading data.
			base.OnLoad(e);
			// allows the user to see dialog box before intializing
			Application.Idle += View_Load;
		}

		private void View_Load(object sender, EventArgs e)
		{
			// Idle fires on every idle cycle, so the handler detaches itself first; otherwise
			// RegisterView would run again on each one.
			Application.Idle -= View_Load;
			// The presenter receives this view together with the UI resource manager.
			_presenter.RegisterView(this, Resource.ResourceManager);
		}

		#endregion

		#region Private Events

		private void sptMain_SplitterMoved(object sender, SplitterEventArgs e)
		{
			// The four template buttons are right-aligned to the splitter edge, 77 px apart and 8
			// px below the splitter. For example, a SplitterDistance of 400 places them at X 326,
			// 249, 172 and 95.
			btnDelete.Location = new Point((sptMain.SplitterDistance - 74), sptMain.Location.Y + sptMain.Height + 8);
			btnCopy.Location = new Point((sptMain.SplitterDistance - 151), sptMain.Location.Y + sptMain.Height + 8);
			btnRename.Location = new Point((sptMain.SplitterDistance - 228), sptMain.Location.Y + sptMain.Height + 8);
			btnNew.Location = new Point((sptMain.SplitterDistance - 305), sptMain.Location.Y + sptMain.Height + 8);
		}

		private void CustomTemplateEditor_Resize(object sender, EventArgs e)
		{
			// The same layout is applied on resize, because the splitter's height and distance can
			// change with the form.
			btnDelete.Location = new Point((sptMain.SplitterDistance - 74), sptMain.Location.Y + sptMain.Height + 8);
			btnCopy.Location = new Point((sptMain.SplitterDistance - 151), sptMain.Location.Y + sptMain.Height + 8);
			btnRename.Location = new Point((sptMain.SplitterDistance - 228), sptMain.Location.Y + sptMain.Height + 8);
			btnNew.Location = new Point((sptMain.SplitterDistance - 305), sptMain.Location.Y + sptMain.Height + 8);
		}

		private void CustomControlTemplateModel_DataChanged(object sender, EventArgs e)
		{
			// The presenter is notified first, then the grid and its children are invalidated so
			// changed entries are repainted.
			OnCustomControls_DataChanged(sender, e);
			grdCustomControls.Invalidate(true);
		}

		private void CustomControlTemplateEntryModel_DataChanging(object sender, DataChangingEventArgs e)
		{
			// The same DataChangingEventArgs instance reaches the presenter's handler unchanged.
			OnCustomControls_Entry_DataChanging(sender, e);
		}

		private void CustomControlTemplateEntryModel_DataChanged(object sender, DataChangedEventArgs e)
		{
			OnCustomControls_Entry_DataChanged(sender, e);
		}

		private void CustomColumnTemplateModel_DataChanged(object sender, EventArgs e)
		{
			// Same pattern as the control model: forward the event, then repaint the columns grid.
			OnCustomColumns_DataChanged(sender, e);
			grdCustomColumns.Invalidate(true);
		}

		private void CustomColumnTemplateEntryModel_DataChanged(object sender, DataChangedEventArgs e)
		{
			OnCustomColumns_Entry_DataChanged(sender, e);
			grdCustomColumns.Invalidate(true);
		}

		/// <summary>
		/// Editors are created when a cell enters edit mode, so the Group choices are fetched from
		/// CustomControls.GetGroupList() at that point. Any exception, including one from a null
		/// CustomControls, is logged and the editor keeps its previous list.
		/// </summary>
		private void grdCustomControls_CellEditorInitialized(object sender, GridViewCellEventArgs e)
		{
			// sequence and group are both combos so they can only be set when the editor is initialized.
			try
			{
				// Only drop-down editors opened on the Group column are handled; all other columns
				// keep their default editor setup.
				if (e.ActiveEditor is RadDropDownListEditor editor)
				{
					if (e.Column.Name == COLUMN_GROUP)
					{
						if (editor.EditorElement is RadDropDownListEditorElement combo)
						{
							combo.DataSource = CustomControls.GetGroupList();
						}
					}
				}
			}
			catch (Exception ex)
			{
				ErrorUtil.LogError(ex);
			}
		}

		private void grdCustomColumns_CellEditorInitialized(object sender, GridViewCellEventArgs e)
		{
			if (e != null)
			{
				try
				{
					// Both value-changed handlers are removed before one is added, so an editor
					// that is opened again carries at most one of them, matching the column it is
					// now editing.
					if (e.ActiveEditor is RadDropDownListEditor editor && e.Column is GridViewComboBoxColumn itsColumn)
					{
						editor.ValueChanged -= combo_Column_Sequence_ValueChanged;
						editor.ValueChanged -= combo_Column_Type_ValueChanged;

						switch (e.Column.Name)
						{
							case COLUMN_SEQUENCE:
							{
								// The choices start after the existing columns. For example, with
								// 5 entries of which 2 are existing, minIdx is 2 and maxIdx is 5,
								// giving ("3",2), ("4",3) and ("5",4): a one-based label with a
								// zero-based value. If every entry is existing, the list is empty.
								var minIdx = CustomColumns.Entries.Where(p => p.IsExistingColumn).Count();
								var maxIdx = CustomColumns.Entries.Count;

								var sequence = new List<KeyValuePair<string, int>>();

								for (var i = minIdx; i < maxIdx; i++)
								{
									sequence.Add(new KeyValuePair<string, int>((i + 1).ToString(), i));
								}

								if (editor.EditorElement is RadDropDownListEditorElement control)
								{
									// The data source is cleared first, so the new DisplayMember
									// and ValueMember apply when the sequence list is bound again.
									control.DataSource = null;
									control.DisplayMember = @"Key";
									control.ValueMember = @"Value";
									control.DataSource = sequence;
								}

								// Subscribed after the data source is set, so rebinding the list
								// does not write a Sequence into the current row.
								editor.ValueChanged += combo_Column_Sequence_ValueChanged;
								break;
							}
							case COLUMN_TYPE:
							{
								editor.ValueChanged += combo_Column_Type_ValueChanged;
								break;
							}
						}
					}
				}
				catch (Exception ex)
				{
					ErrorUtil.LogError(ex);
				}
			}
		}

		/// <summary>
		/// Writes the chosen value into the current custom-control row. A null or empty value gives
		/// 0. Non-numeric text throws inside int.Parse, which is caught and logged, leaving
		/// Sequence unchanged.
		/// </summary>
		private void combo_Control_Sequence_ValueChanged(object sender, EventArgs e)
		{
			try
			{
				if (sender is RadDropDownListEditor editor)
				{
					if (grdCustomControls.GetCurrentDataBoundItem() is CustomControlTemplateEntryModel model)
					{
						// A null editor value becomes an empty string here, so the later checks
						// never see null.
						var val = editor.Value?.ToString() ?? string.Empty;
						model.Sequence = !string.IsNullOrEmpty(val) ? int.Parse(val) : 0;
					}
				}
			}
			catch (Exception ex)
			{
				ErrorUtil.LogError(ex);
			}
		}

		private void combo_Control_Type_ValueChanged(object sender, EventArgs e)
		{
			try
			{
				if (sender is RadDropDownListEditor editor)
				{
					if (grdCustomControls.GetCurrentDataBoundItem() is CustomControlTemplateEntryModel model)
					{
						var val = editor.Value?.ToString() ?? string.Empty;
						// EnumUtil.TryParse receives the editor text and CustomControlType.Grid.
						model.Type = EnumUtil.TryParse<CustomControlType>(val,CustomControlType.Grid);
					}
				}
			}
			catch (Exception ex)
			{
				ErrorUtil.LogError(ex);
			}
		}

		/// <summary>
		/// Because the Sequence combo's ValueMember is the zero-based index, picking label "4"
		/// yields value 3, and "3" is parsed back into model.Sequence. Empty gives 0, and parse
		/// errors are logged without changing the model.
		/// </summary>
		private void combo_Column_Sequence_ValueChanged(object sender, EventArgs e)
		{
			try
			{
				if (sender is RadDropDownListEditor editor)
				{
					if (grdCustomColumns.GetCurrentDataBoundItem() is CustomColumnTemplateEntryModel model)
					{
						var val = editor.Value?.ToString() ?? string.Empty;
						model.Sequence = !string.IsNullOrEmpty(val) ? int.Parse(val) : 0;
					}
				}
			}
			catch (Exception ex)
			{
				ErrorUtil.LogError(ex);
			}
		}

		private void combo_Column_Type_ValueChanged(object sender, EventArgs e)
		{
			try
			{
				if (sender is RadDropDownListEditor editor)
				{
					if (grdCustomColumns.GetCurrentDataBoundItem() is CustomColumnTemplateEntryModel model)
					{
						var val = editor.Value?.ToString() ?? string.Empty;
						// EnumUtil.TryParse receives the editor text and CustomColumnType.Date.
						model.Type = EnumUtil.TryParse<CustomColumnType>(val,CustomColumnType.Date);
					}
				}
			}
			catch (Exception ex)
			{
				ErrorUtil.LogError(ex);
			}
		}

		private void CustomColumnTemplatePossibleValueModel_DataChanged(object sender, EventArgs e)
		{
			// Same forward-then-repaint pattern for the possible-values grid.
			OnCustomColumnsPossibleValues_DataChanged(sender, e);
			grdCustomColumnsPossibleValues.Invalidate(true);
		}

		private void CustomColumnTemplatePossibleValueEntryModel_DataChanged(object sender, DataChangedEventArgs e)
		{
			OnCustomColumnsPossibleValues_Entry_DataChanged(sender, e);
			grdCustomColumnsPossibleValues.Invalidate(true);
		}

		/// <summary>
		/// Validated fires when focus leaves the combo and validation succeeds. The presenter
		/// therefore sees the final selection or typed text, not each keystroke.
		/// </summary>
		private void cbxCustomColumnsTableValues_Validated(object sender, EventArgs e)
		{
			OnCustomColumnsTableValues_ValueChanged(sender, e);
		}

		private void ctxTemplateNew_Click(object sender, EventArgs e)
		{
			// The context menu and the buttons below raise the same events; only sender tells the
			// sources apart.
			OnNew_Clicked(sender, e);
		}

		private void ctxTemplateRename_Click(object sender, EventArgs e)
		{
			OnRename_Clicked(sender, e);
		}

		private void ctxTemplateCopy_Click(object sender, EventArgs e)
		{
			OnCopy_Clicked(sender, e);
		}

		private void ctxTemplateDelete_Click(object sender, EventArgs e)
		{
			OnDelete_Clicked(sender, e);
		}

		private void btnOk_Click(object sender, EventArgs e)
		{
			// OK and Cancel only notify the presenter; closing the form is left to
			// CloseCustomTemplateEditor.
			OnOk_Clicked(sender, e);
		}

		private void btnCancel_Click(object sender, EventArgs e)
		{
			OnCancel_Clicked(sender, e);
		}

		private void btnNew_Click(object sender, EventArgs e)
		{
			OnNew_Clicked(sender, e);
		}

		private void btnRename_Click(object sender, EventArgs e)
		{
			OnRename_Clicked(sender, e);
		}

		private void btnCopy_Click(object sender, EventArgs e)
		{
			OnCopy_Clicked(sender, e);
		}

		private void btnDelete_Click(object sender, EventArgs e)
		{
			OnDelete_Clicked(sender, e);
		}

		private void btnEditTemplates_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
		{
			try
			{
				// Reveals the template list panel and its buttons, and hides this link, through
				// the TemplatesVisible setter.
				TemplatesVisible = true;
			}
			catch (Exception ex)
			{
				ErrorUtil.LogError(ex);
			}
		}

		private void lstTemplates_SelectedIndexChanged(object sender, EventArgs e)
		{
			OnTemplates_SelectedIndexChanged(sender, e);
		}

		private void tabCustomControls_SelectedIndexChanged(object sender, EventArgs e)
		{
			// Drawing is suspended so the page swap and the presenter's reaction repaint once,
			// after ResumeDrawing.
			ControlUtil.SuspendDrawing(tabCustomControls);

			if (tabCustomControls.SelectedTab != null)
			{
				// A single sptCustomControls is shared by all tabs. Clearing every page removes it
				// from whichever page held it, and it is then added to the selected page. If no
				// tab is selected, it stays detached, but the presenter is still notified.
				foreach (TabPage tabPage in tabCustomControls.TabPages)
				{
					tabPage.Controls.Clear();
				}
				tabCustomControls.SelectedTab.Controls.Add(sptCustomControls);
			}

			OnTabCustomControls_SelectedIndexChanged(sender, e);

			ControlUtil.ResumeDrawing(tabCustomControls);
		}

		private void grdCustomControls_RowSelectionChanged(object sender, RowSelectionChangedEventArgs e)
		{
			OnCustomControls_SelectedIndexChanged(sender, e);
		}

		private void grdCustomControls_RowAdded(object sender, GridViewRowEventArgs e)
		{
			// The sequence choices match the row count, so they are rebuilt whenever a row is
			// added or removed.
			UpdateControlSequenceList();
		}

		private void grdCustomControls_RowRemoved(object sender, EventArgs e)
		{
			UpdateControlSequenceList();
		}

		private void grdCustomControls_DeleteAll_Clicked(object sender, EventArgs e)
		{
			OnCustomControls_DeleteAllClicked(sender, e);
		}

		private void grdCustomColumns_RowSelectionChanged(object sender, RowSelectionChangedEventArgs e)
		{
			OnCustomColumns_SelectedIndexChanged(sender, e);
		}

		private void grdCustomColumns_RowAdded(object sender, GridViewRowEventArgs e)
		{
			// Same as for the control grid: the column sequence list follows the number of
			// entries.
			UpdateColumnSequenceList();
		}

		private void grdCustomColumns_RowRemoved(object sender, EventArgs e)
		{
			UpdateColumnSequenceList();
		}

		private void grdCustomColumns_DeleteAll_Clicked(object sender, EventArgs e)
		{
			OnCustomColumns_DeleteAllClicked(sender, e);
		}

		private void grdCustomColumnsPossibleValues_RowSelectionChanged(object sender, RowSelectionChangedEventArgs e)
		{
			OnCustomColumnsPossibleValues_SelectedIndexChanged(sender, e);
		}

		private void grdCustomColumns_CellFormatting(object sender, CellFormattingEventArgs e)
		{
			try
			{
				// For a row bound to an entry with IsExistingColumn, every cell becomes read-only.
				// Rows whose bound item is not a CustomColumnTemplateEntryModel give a null model
				// and stay editable.
				var model = e.Row.DataBoundItem as CustomColumnTemplateEntryModel;
				e.Row.Cells[e.ColumnIndex].ReadOnly = model != null && model.IsExistingColumn;
			}
			catch (Exception ex)
			{
				ErrorUtil.LogError(ex);
			}
		}

		private void grdCustomControls_AddClick(object sender, EventArgs e)
		{
			OnCustomControls_AddClicked(sender, e);
		}

		private void grdCustomColumnsPossibleValues_DeleteAll_Clicked(object sender, EventArgs e)
		{
			OnCustomColumnsPossibleValues_DeleteAllClicked(sender, e);
		}

		#endregion

		#region ICustomTemplateEditorView Interface

		public CustomTemplateModel CustomTemplate
		{
			// Plain storage; the view never reads this value itself.
			get { return _customTemplate; }
			set { _customTemplate = value; }
		}

		public bool RenameEnabled
		{
			set 
			{ 
				// The button and its context menu item are always enabled together.
				btnRename.Enabled = value;
				ctxTemplateRename.Enabled = value; 
			}
		}

		public bool CopyEnabled
		{
			set
			{
				btnCopy.Enabled = value;
				ctxTemplateCopy.Enabled = value;
			}
		}

		public bool DeleteEnabled
		{
			set 
			{ 
				btnDelete.Enabled = value;
				ctxTemplateDelete.Enabled = value; 
			}
		}

		public bool CustomControlsEnabled
		{
			// Grid visibility serves as the stored state. The setter acts only on a change and
			// collapses Panel1, so the detail panel takes the freed space.
			get { return grdCustomControls.Visible; }

			set
			{
				if (CustomControlsEnabled != value)
				{
					grdCustomControls.Visible = value;
					sptCustomControls.Panel1Collapsed = !value;
				}
			}
		}

		public bool CustomControlDetailEnabled
		{
			// The state is the inverse of Panel2Collapsed, and the setter writes only when it
			// differs.
			get { return !sptCustomControls.Panel2Collapsed; }
			set
			{
				if (CustomControlDetailEnabled != value)
				{
					sptCustomControls.Panel2Collapsed = !value;
				}
			}
		}

		public bool SubCustomControlDetailEnabled
		{
			get { return !sptCustomControlDetails.Panel2Collapsed; }
			set
			{
				// The splitter is re-centred only when the panel is shown; for example, a height
				// of 400 puts SplitterDistance at 200. Hiding the panel leaves the distance as it
				// was.
				if (SubCustomControlDetailEnabled != value)
				{
					sptCustomControlDetails.Panel2Collapsed = !value;
					if (value)
					{
						// The columns and their values share the height (Mono keeps the splitter where the designer's 46 px tall container had it)
						sptCustomControlDetails.SplitterDistance = sptCustomControlDetails.Height / 2;
					}
				}
			}
		}

		public bool CustomColumnPossibleValuesEnabled
		{
			get { return grdCustomColumnsPossibleValues.Visible; }

			set
			{
				// BringToFront raises the grid in the z-order among its siblings, so it draws over
				// any sibling occupying the same area.
				grdCustomColumnsPossibleValues.Visible = value;
				if (value)
				{
					grdCustomColumnsPossibleValues.BringToFront();
				}
			}
		}

		public bool CustomColumnTableValuesEnabled
		{
			get { return panCustomColumnsTableValues.Visible; }

			set
			{
				// Same as the possible-values grid: when shown, the table-values panel is brought
				// to the top of its siblings.
				panCustomColumnsTableValues.Visible = value;
				if (value)
				{
					panCustomColumnsTableValues.BringToFront();
				}
			}
		}

		public string CustomControlDetailTitle
		{
			get { return tabCustomControlDetailsPage.Text; }
			set { tabCustomControlDetailsPage.Text = value; }
		}

		public string SubCustomControlDetailTitle
		{
			get { return tabSubCustomControlDetailsPage.Text; }
			set { tabSubCustomControlDetailsPage.Text = value; }
		}

		public List<CustomTemplate> CustomTemplates
		{
			// Returns null if the list box is bound to anything other than a List<CustomTemplate>.
			get { return lstTemplates.DataSource as List<CustomTemplate>; }
			set
			{
				// The data source is reset to null first, so assigning the same list instance
				// again still rebinds and shows its current contents. Each item is shown by its
				// Name.
				lstTemplates.DataSource = null;
				lstTemplates.DataSource = value;
				lstTemplates.DisplayMember = @"Name";
			}
		}

		public int SelectedCustomTemplateIndex
		{
			// Passes straight through to the template list box's selection, in both directions.
			get { return lstTemplates.SelectedIndex; }
			set { lstTemplates.SelectedIndex = value; }
		}

		public PossibleCustomControlType SelectedCustomControlType
		{
			get
			{
				// The getter never returns null. With no selected tab, or a Tag of another type,
				// it returns a new empty PossibleCustomControlType.
				if (tabCustomControls.SelectedTab == null)
					return new PossibleCustomControlType();

				return tabCustomControls.SelectedTab.Tag as PossibleCustomControlType ?? new PossibleCustomControlType();
			}

			set 
			{
				// With no tab pages, nothing happens. Otherwise the shared splitter is first
				// removed from every page.
				if (tabCustomControls.TabPages.Count > 0)
				{
					foreach (TabPage page in tabCustomControls.TabPages)
					{
						page.Controls.Clear();
					}

					// Null falls back to the first tab and places the splitter there.
					if (value == null)
					{
						// Selected Custom Control Type should never be null
						tabCustomControls.SelectedTab = tabCustomControls.TabPages[0];
						tabCustomControls.SelectedTab.Controls.Add(sptCustomControls);
						return;
					}

					// The page whose Tag compares equal to value with == is selected and receives
					// the splitter. If none matches, the splitter stays detached from every page.
					// Changing SelectedTab also raises SelectedIndexChanged, which runs
					// tabCustomControls_SelectedIndexChanged and notifies the presenter.
					var tabPage = tabCustomControls.TabPages.Where(t => t.Tag is PossibleCustomControlType && (t.Tag as PossibleCustomControlType) == value).FirstOrDefault();
					if (tabPage != null)
					{
						tabCustomControls.SelectedTab = tabPage;
						tabPage.Controls.Add(sptCustomControls);
					}
				}
			}
		}

		public CustomControlTemplateModel CustomControls
		{
			get { return _customControls; }
			set
			{
				if (_customControls != null)
				{
					// Handlers come off the old model first, so it no longer raises events into
					// this view.
					_customControls.DataChanged -= CustomControlTemplateModel_DataChanged;
					_customControls.Entry_DataChanging -= CustomControlTemplateEntryModel_DataChanging;
					_customControls.Entry_DataChanged -= CustomControlTemplateEntryModel_DataChanged;
				}

				_customControls = value;
				
				// Binding needs to be reset if this bound to a new reference
				if (_customControls != null)
				{
					_customControls.DataChanged += CustomControlTemplateModel_DataChanged;
					_customControls.Entry_DataChanging += CustomControlTemplateEntryModel_DataChanging;
					_customControls.Entry_DataChanged += CustomControlTemplateEntryModel_DataChanged;
					
					// The sequence list is rebuilt for the new entry count before the grid is
					// rebound.
					UpdateControlSequenceList();
				}

				// A null model leaves the grid read-only and bound to an empty BindingSource.
				// Every assignment creates a new BindingSource, even for the same model.
				grdCustomControls.ReadOnly = _customControls == null;
				grdCustomControls.DataSource = new BindingSource { DataSource = _customControls?.Entries };
			}
		}

		public CustomControlTemplateEntryModel SelectedCustomControl
		{
			// Returns null when there is no current row or its item is not a control entry.
			get { return grdCustomControls.GetCurrentDataBoundItem() as CustomControlTemplateEntryModel; }
		}

		public CustomColumnTemplateModel CustomColumns
		{
			get { return _customColumns; }
			set
			{
				// The old column model is unsubscribed before the field is replaced.
				if (_customColumns != null)
				{
					_customColumns.DataChanged -= CustomColumnTemplateModel_DataChanged;
					_customColumns.Entry_DataChanged -= CustomColumnTemplateEntryModel_DataChanged;
				}

				_customColumns = value;
				
				// A non-null model is subscribed, made editable and bound through a new
				// BindingSource. Null only hides the grid and does not rebind it.
				if (_customColumns != null)
				{
					// Only want to make the CustomColumns visible if there is custom column data
					// We are locking this grid up if the entries are nill
					grdCustomColumns.Visible = true;
					_customColumns.DataChanged += CustomColumnTemplateModel_DataChanged;
					_customColumns.Entry_DataChanged += CustomColumnTemplateEntryModel_DataChanged;

					grdCustomColumns.ReadOnly = false;
					
					UpdateColumnSequenceList();

					grdCustomColumns.DataSource = new BindingSource { DataSource = _customColumns.Entries };
				}
				else
				{
					grdCustomColumns.Visible = false;
				}
			}
		}

		public CustomColumnTemplateEntryModel SelectedCustomColumn
		{
			// Returns null when no row is current or the item is another type.
			get { return grdCustomColumns.GetCurrentDataBoundItem() as CustomColumnTemplateEntryModel; }
		}

		public CustomColumnTemplatePossibleValueModel CustomColumnPossibleValues
		{
			get { return _customColumnPossibleValues; }
			set
			{
				_customColumnPossibleValues = value;

				if (value != null)
				{
					// Removing each handler before adding it keeps a single subscription when the
					// same instance is assigned again.
					_customColumnPossibleValues.DataChanged -= CustomColumnTemplatePossibleValueModel_DataChanged;
					_customColumnPossibleValues.DataChanged += CustomColumnTemplatePossibleValueModel_DataChanged;
					_customColumnPossibleValues.Entry_DataChanged -= CustomColumnTemplatePossibleValueEntryModel_DataChanged;
					_customColumnPossibleValues.Entry_DataChanged += CustomColumnTemplatePossibleValueEntryModel_DataChanged;

					grdCustomColumnsPossibleValues.ReadOnly = false;

					// Null clears the field but leaves the grid's binding and ReadOnly state
					// untouched. Visibility is driven separately by
					// CustomColumnPossibleValuesEnabled.
					grdCustomColumnsPossibleValues.DataSource = new BindingSource { DataSource = _customColumnPossibleValues.PossibleValues };
				}
			}
		}

		public CustomColumnTemplatePossibleValueEntryModel SelectedCustomColumnPossibleValue
		{
			get { return grdCustomColumnsPossibleValues.GetCurrentDataBoundItem() as CustomColumnTemplatePossibleValueEntryModel; }
		}

		public List<KeyValuePair<string, string>> CustomColumnTableValues
		{
			// Items show Key and store Value; the getter returns null if another list type is
			// bound.
			get { return cbxCustomColumnsTableValues.DataSource as List<KeyValuePair<string, string>>; }
			set
			{
				cbxCustomColumnsTableValues.DataSource = value;
				cbxCustomColumnsTableValues.DisplayMember = @"Key";
				cbxCustomColumnsTableValues.ValueMember = @"Value";
			}
		}

		/// <summary>
		/// this is a combo not just a text box.
		/// In the case the value doesnt exist in the combo.
		/// we will use the text value.
		/// </summary>
		/// <value>The selected custom column table values.</value>
		public string SelectedCustomColumnTableValues
		{
			get
			{
				if (cbxCustomColumnsTableValues.SelectedValue != null)
				{
					return cbxCustomColumnsTableValues.SelectedValue as string;
				}

				// if the value isnt in the combo. just return the text value.
				// this ensures that a value table can be saved that doesnt pre exist at this moment in the data source
				return cbxCustomColumnsTableValues.Text;
			}
			set
			{

				// If no item has this value, SelectedValue stays null and the text is written
				// instead. The getter then returns that text.
				cbxCustomColumnsTableValues.SelectedValue = value;
				if (cbxCustomColumnsTableValues.SelectedValue == null)
				{
					// if the value isnt found in the list of avaiable tables, lets just set the text and if saved it will be stored.
					cbxCustomColumnsTableValues.Text = value;
				}
			}
		}

		public bool TemplatesVisible
		{
			set
			{
				// The Edit Templates link is shown exactly when the template panel is hidden. The
				// property is write-only, so the current state cannot be read back.
				sptMain.Panel1Collapsed = !value;
				btnNew.Visible = value;
				btnRename.Visible = value;
				btnCopy.Visible = value;
				btnDelete.Visible = value;
				btnEditTemplates.Visible = !value;
			}
		}

		public string Title
		{
			// Sets the form's caption.
			set { Text = value; }
		}

		#endregion

		/// <summary>
		/// Fills the Type combo columns of both grids from Enum.GetValues, so every enum member is
		/// offered, each with its display name from the matching util. Because ValueMember is the
		/// enum value, cells hold enum values rather than text. A grid without a Type combo column
		/// is skipped.
		/// </summary>
		public void InitializeDisplay()
		{
			var controlCol = grdCustomControls.Columns[COLUMN_TYPE] as GridViewComboBoxColumn;
			var columnCol = grdCustomColumns.Columns[COLUMN_TYPE] as GridViewComboBoxColumn;

			var types = new List<KeyValuePair<string, CustomControlType>>();
			var colTypes = new List<KeyValuePair<string, CustomColumnType>>();

			foreach (CustomControlType controlType in Enum.GetValues(typeof(CustomControlType)))
			{
				types.Add(new KeyValuePair<string, CustomControlType>(CustomControlTypeUtil.GetDisplayName(controlType), controlType));
			}

			foreach (CustomColumnType columnType in Enum.GetValues(typeof(CustomColumnType)))
			{
				colTypes.Add(new KeyValuePair<string, CustomColumnType>(CustomColumnTypeUtil.GetDisplayName(columnType), columnType));
			}

			if (controlCol != null)
			{
				controlCol.DataSource = types;
				controlCol.DisplayMember = @"Key";
				controlCol.ValueMember = @"Value";
			}

			if (columnCol != null)
			{
				columnCol.DataSource = colTypes;
				columnCol.DisplayMember = @"Key";
				columnCol.ValueMember = @"Value";
			}
		}

		public void CloseCustomTemplateEditor()
		{
			// Closing the form is left to the presenter; the OK and Cancel handlers only raise
			// events.
			Close();
		}

		public void ShowCustomControlTypes(List<PossibleCustomControlType> allCustomControlTypes)
		{
			// Removing all pages drops the previous tab set. With a null or empty list, no tab is
			// selected and the splitter is not placed.
			tabCustomControls.TabPages.Clear();

			if (allCustomControlTypes != null)
			{
				foreach (var customControlType in allCustomControlTypes)
				{
					// The Tag holds the type object itself; SelectedCustomControlType reads it
					// back and matches against it.
					var tabPage = new TabPage { Name = customControlType.Name, Tag = customControlType, Text = customControlType.Text };
					tabCustomControls.TabPages.Add(tabPage);
				}

				// Select first tab
				if (tabCustomControls.SelectedTab != null)
					tabCustomControls.SelectedTab.Controls.Add(sptCustomControls);
			}
		}

		public NameCustomTemplatePresenter ShowNameCustomTemplate()
		{
			// The naming dialog is opened through the NavigationManager singleton with this view
			// as its argument, and its presenter is returned to the caller.
			return NavigationManager.Instance.ShowNameCustomTemplate(this);
		}

		public void RefreshCustomControlRow(int rowIndex)
		{
			// ElementAtOrDefault yields null for a negative or too-large index, so such calls do
			// nothing.
			var row = grdCustomControls.Rows.ElementAtOrDefault(rowIndex);

			if (row != null)
				row.InvalidateRow();
		}

		/// <summary>
		/// Explicit implementation, so IBaseView.Show maps to the Form's Show.
		/// </summary>
		void IBaseView.Show()
		{
			base.Show();
		}

		#region Others Events

		/// <summary>
		/// Raises the <see cref="CustomControls_DataChanged" /> event.
		/// </summary>
		/// <param name="sender">The object that called the event.</param>
		/// <param name="e">The arguments for the event.</param>
		protected void OnCustomControls_DataChanged(object sender, EventArgs e)
		{
			// Every On… method in this region invokes its event only when a handler is attached;
			// with no subscriber, the notification is dropped.
			if (CustomControls_DataChanged != null)
			{
				CustomControls_DataChanged(sender, e);
			}
		}

		/// <summary>
		/// Raises the <see cref="OnCustomControls_Entry_DataChanged" /> event.
		/// </summary>
		/// <param name="sender">The object that called the event.</param>
		/// <param name="e">The arguments for the event.</param>
		protected void OnCustomControls_Entry_DataChanged(object sender, DataChangedEventArgs e)
		{
			if (CustomControls_Entry_DataChanged != null)
			{
				CustomControls_Entry_DataChanged(sender, e);
			}
		}

		/// <summary>
		/// Raises the <see cref="OnCustomControls_Entry_DataChanging" /> event.
		/// </summary>
		/// <param name="sender">The object that called the event.</param>
		/// <param name="e">The arguments for the event.</param>
		protected void OnCustomControls_Entry_DataChanging(object sender, DataChangingEventArgs e)
		{
			// The args are passed through unchanged, so anything the presenter sets on them is
			// visible to the model that raised the change.
			if (CustomControls_Entry_DataChanging != null)
			{
				CustomControls_Entry_DataChanging(sender, e);
			}
		}

		/// <summary>
		/// Raises the <see cref="OnCustomColumns_DataChanged" /> event.
		/// </summary>
		/// <param name="sender">The object that called the event.</param>
		/// <param name="e">The arguments for the event.</param>
		protected void OnCustomColumns_DataChanged(object sender, EventArgs e)
		{
			if (CustomColumns_DataChanged != null)
			{
				CustomColumns_DataChanged(sender, e);
			}
		}

		/// <summary>
		/// Raises the <see cref="OnCustomColumns_Entry_DataChanged" /> event.
		/// </summary>
		/// <param name="sender">The object that called the event.</param>
		/// <param name="e">The arguments for the event.</param>
		protected void OnCustomColumns_Entry_DataChanged(object sender, DataChangedEventArgs e)
		{
			if (CustomColumns_Entry_DataChanged != null)
			{
				CustomColumns_Entry_DataChanged(sender, e);
			}
		}

		/// <summary>
		/// Raises the <see cref="OnCustomColumnsPossibleValues_DataChanged" /> event.
		/// </summary>
		/// <param name="sender">The object that called the event.</param>
		/// <param name="e">The arguments for the event.</param>
		protected void OnCustomColumnsPossibleValues_DataChanged(object sender, EventArgs e)
		{
			if (CustomColumnsPossibleValues_DataChanged != null)
			{
				CustomColumnsPossibleValues_DataChanged(sender, e);
			}
		}

		/// <summary>
		/// Raises the <see cref="OnCustomColumnsPossibleValues_Entry_DataChanged" /> event.
		/// </summary>
		/// <param name="sender">The object that called the event.</param>
		/// <param name="e">The arguments for the event.</param>
		protected void OnCustomColumnsPossibleValues_Entry_DataChanged(object sender, DataChangedEventArgs e)
		{
			if (CustomColumnsPossibleValues_Entry_DataChanged != null)
			{
				CustomColumnsPossibleValues_Entry_DataChanged(sender, e);
			}
		}
		/// <summary>
		/// Raises the <see cref="OnCustomColumnsTableValues_ValueChanged" /> event.
		/// </summary>
		/// <param name="sender">The object that called the event.</param>
		/// <param name="e">The arguments for the event.</param>
		protected void OnCustomColumnsTableValues_ValueChanged(object sender, EventArgs e)
		{
			// Raised from the combo's Validated handler, once editing of the table value is
			// finished.
			if (CustomColumnsTableValues_ValueChanged != null)
			{
				CustomColumnsTableValues_ValueChanged(sender, e);
			}
		}

		/// <summary>
		/// Raises the <see cref="OnOk_Clicked" /> event.
		/// </summary>
		/// <param name="sender">The object that called the event.</param>
		/// <param name="e">The arguments for the event.</param>
		protected void OnOk_Clicked(object sender, EventArgs e)
		{
			if (Ok_Clicked != null)
			{
				Ok_Clicked(sender, e);
			}
		}

		/// <summary>
		/// Raises the <see cref="OnCancel_Clicked" /> event.
		/// </summary>
		/// <param name="sender">The object that called the event.</param>
		/// <param name="e">The arguments for the event.</param>
		protected void OnCancel_Clicked(object sender, EventArgs e)
		{
			if (Cancel_Clicked != null)
			{
				Cancel_Clicked(sender, e);
			}
		}

		/// <summary>
		/// Raises the <see cref="OnNew_Clicked" /> event.
		/// </summary>
		/// <param name="sender">The object that called the event.</param>
		/// <param name="e">The arguments for the event.</param>
		protected void OnNew_Clicked(object sender, EventArgs e)
		{
			// Both the New button and the New context menu item end up here.
			if (New_Clicked != null)
			{
				New_Clicked(sender, e);
			}
		}

		/// <summary>
		/// Raises the <see cref="OnRename_Clicked" /> event.
		/// </summary>
		/// <param name="sender">The object that called the event.</param>
		/// <param name="e">The arguments for the event.</param>
		protected void OnRename_Clicked(object sender, EventArgs e)
		{
			if (Rename_Clicked != null)
			{
				Rename_Clicked(sender, e);
			}
		}

		/// <summary>
		/// Raises the <see cref="OnCopy_Clicked" /> event.
		/// </summary>
		/// <param name="sender">The object that called the event.</param>
		/// <param name="e">The arguments for the event.</param>
		protected void OnCopy_Clicked(object sender, EventArgs e)
		{
			if (Copy_Clicked != null)
			{
				Copy_Clicked(sender, e);
			}
		}

		/// <summary>
		/// Raises the <see cref="OnDelete_Clicked" /> event.
		/// </summary>
		/// <param name="sender">The object that called the event.</param>
		/// <param name="e">The arguments for the event.</param>
		protected void OnDelete_Clicked(object sender, EventArgs e)
		{
			if (Delete_Clicked != null)
			{
				Delete_Clicked(sender, e);
			}
		}

		/// <summary>
		/// Raises the <see cref="OnTemplates_SelectedIndexChanged" /> event.
		/// </summary>
		/// <param name="sender">The object that called the event.</param>
		/// <param name="e">The arguments for the event.</param>
		protected void OnTemplates_SelectedIndexChanged(object sender, EventArgs e)
		{
			if (Templates_SelectedIndexChanged != null)
			{
				Templates_SelectedIndexChanged(sender, e);
			}
		}

		/// <summary>
		/// Raises the <see cref="OnTabCustomControls_SelectedIndexChanged" /> event.
		/// </summary>
		/// <param name="sender">The object that called the event.</param>
		/// <param name="e">The arguments for the event.</param>
		protected void OnTabCustomControls_SelectedIndexChanged(object sender, EventArgs e)
		{
			if (TabCustomControls_SelectedIndexChanged != null)
			{
				TabCustomControls_SelectedIndexChanged(sender, e);
			}
		}

		/// <summary>
		/// Raises the <see cref="OnCustomControls_SelectedIndexChanged" /> event.
		/// </summary>
		/// <param name="sender">The object that called the event.</param>
		/// <param name="e">The arguments for the event.</param>
		protected void OnCustomControls_SelectedIndexChanged(object sender, RowSelectionChangedEventArgs e)
		{
			if (CustomControls_SelectedIndexChanged != null)
			{
				// The grid's RowSelectionChangedEventArgs is handed to the presenter as-is.
				CustomControls_SelectedIndexChanged(sender, e);
			}
		}

		/// <summary>
		/// Raises the <see cref="OnCustomColumns_SelectedIndexChanged" /> event.
		/// </summary>
		/// <param name="sender">The object that called the event.</param>
		/// <param name="e">The arguments for the event.</param>
		protected void OnCustomColumns_SelectedIndexChanged(object sender, RowSelectionChangedEventArgs e)
		{
			if (CustomColumns_SelectedIndexChanged != null)
			{
				CustomColumns_SelectedIndexChanged(sender, e);
			}
		}

		/// <summary>
		/// Raises the <see cref="OnCustomColumnsPossibleValues_SelectedIndexChanged" /> event.
		/// </summary>
		/// <param name="sender">The object that called the event.</param>
		/// <param name="e">The arguments for the event.</param>
		protected void OnCustomColumnsPossibleValues_SelectedIndexChanged(object sender, RowSelectionChangedEventArgs e)
		{
			if (CustomColumnsPossibleValues_SelectedIndexChanged != null)
			{
				CustomColumnsPossibleValues_SelectedIndexChanged(sender, e);
			}
		}

		/// <summary>
		/// Raises the <see cref="OnCustomControls_DeleteAllClicked" /> event.
		/// </summary>
		/// <param name="sender">The object that called the event.</param>
		/// <param name="e">The arguments for the event.</param>
		protected void OnCustomControls_DeleteAllClicked(object sender, EventArgs e)
		{
			if (CustomControls_DeleteAllClicked != null)
			{
				CustomControls_DeleteAllClicked(sender, e);
			}
		}

		/// <summary>
		/// Raises the <see cref="OnCustomColumns_DeleteAllClicked" /> event.
		/// </summary>
		/// <param name="sender">The object that called the event.</param>
		/// <param name="e">The arguments for the event.</param>
		protected void OnCustomColumns_DeleteAllClicked(object sender, EventArgs e)
		{
			if (CustomColumns_DeleteAllClicked != null)
			{
				CustomColumns_DeleteAllClicked(sender, e);
			}
		}

		/// <summary>
		/// Raises the <see cref="OnCustomColumnsPossibleValues_DeleteAllClicked" /> event.
		/// </summary>
		/// <param name="sender">The object that called the event.</param>
		/// <param name="e">The arguments for the event.</param>
		protected void OnCustomColumnsPossibleValues_DeleteAllClicked(object sender, EventArgs e)
		{
			if (CustomColumnsPossibleValues_DeleteAllClicked != null)
			{
				CustomColumnsPossibleValues_DeleteAllClicked(sender, e);
			}
		}

		/// <summary>
		/// Raises the <see cref="OnCustomControls_AddClicked" /> event.
		/// </summary>
		/// <param name="sender">The object that called the event.</param>
		/// <param name="e">The arguments for the event.</param>
		protected void OnCustomControls_AddClicked(object sender, EventArgs e)
		{
			if (CustomControls_AddClicked != null)
			{
				CustomControls_AddClicked(sender, e);
			}
		}
		#endregion

		#region Private Helpers

		/// <summary>
		/// Builds one choice per entry for the Sequence combo column: a one-based label with a
		/// zero-based value. For example, 3 entries give ("1",0), ("2",1) and ("3",2). A null model
		/// or entry list leaves the previous choices in place, and exceptions are logged.
		/// </summary>
		private void UpdateControlSequenceList()
		{
			try
			{
				var itsColumn = grdCustomControls.Columns[COLUMN_SEQUENCE] as GridViewComboBoxColumn;

				if (CustomControls != null && CustomControls.Entries != null)
				{
					var count = CustomControls.Entries.Count;

					var source = new List<KeyValuePair<string, int>>();

					for (var i = 0; i < count; i++)
					{
						source.Add(new KeyValuePair<string, int>((i + 1).ToString(), i));
					}

					if (itsColumn != null)
					{
						itsColumn.DisplayMember = @"Key";
						itsColumn.ValueMember = @"Value";
						itsColumn.DataSource = source;
					}
				}
			}
			catch (Exception ex)
			{
				ErrorUtil.LogError(ex);
			}
		}

		/// <summary>
		/// Unlike the per-edit list in grdCustomColumns_CellEditorInitialized, this column-level
		/// list covers every position from 0. That way a stored Sequence on any row, existing
		/// columns included, has a matching label. A null model or entry list keeps the old list.
		/// </summary>
		private void UpdateColumnSequenceList()
		{
			try
			{
				var itsColumn = grdCustomColumns.Columns[COLUMN_SEQUENCE] as GridViewComboBoxColumn;

				if (CustomColumns != null && CustomColumns.Entries != null)
				{
					var count = CustomColumns.Entries.Count;

					var source = new List<KeyValuePair<string, int>>();

					for (var i = 0; i < count; i++)
					{
						source.Add(new KeyValuePair<string, int>((i + 1).ToString(), i));
					}

					if (itsColumn != null)
					{
						itsColumn.DisplayMember = @"Key";
						itsColumn.ValueMember = @"Value";
						itsColumn.DataSource = source;
					}
				}
			}
			catch (Exception ex)
			{
				ErrorUtil.LogError(ex);
			}
		}

		#endregion

		/// <summary>
		/// The cleanup runs inside a try with an empty catch, so an error while unhooking never
		/// stops the designer components or the base class from being disposed.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				try
				{
					// Unhook events
					// Closing events
					btnCancel.Click -= btnCancel_Click;
					// Designer-wired handlers are detached before the controls are disposed.
					btnOk.Click -= btnOk_Click;

					// Template list events
					lstTemplates.SelectedIndexChanged -= lstTemplates_SelectedIndexChanged;
					ctxTemplateNew.Click -= ctxTemplateNew_Click;
					ctxTemplateRename.Click -= ctxTemplateRename_Click;
					ctxTemplateCopy.Click -= ctxTemplateCopy_Click;
					ctxTemplateDelete.Click -= ctxTemplateDelete_Click;

					// Custom Column Values Events
					cbxCustomColumnsTableValues.Validated -= cbxCustomColumnsTableValues_Validated;

					// Splitter events
					sptMain.SplitterMoved -= sptMain_SplitterMoved;

					// Tab Change events
					tabCustomControls.SelectedIndexChanged -= tabCustomControls_SelectedIndexChanged;

					// Button Events
					btnDelete.Click -= btnDelete_Click;
					btnNew.Click -= btnNew_Click;
					btnRename.Click -= btnRename_Click;
					btnCopy.Click -= btnCopy_Click;
					btnEditTemplates.LinkClicked -= btnEditTemplates_LinkClicked;

					// --- Grids ---
					if (grdCustomControls != null)
					{
						// Unbinding first drops the BindingSource that refers to the model's
						// entries, and only then is the grid disposed.
						grdCustomControls.DataSource = null;
						// Unhook events
						grdCustomControls.CellEditorInitialized -= grdCustomControls_CellEditorInitialized;
						grdCustomControls.RowRemoved -= grdCustomControls_RowRemoved;
						grdCustomControls.RowAdded -= grdCustomControls_RowAdded;
						grdCustomControls.RowSelectionChanged -= grdCustomControls_RowSelectionChanged;
						grdCustomControls.AddClick -= grdCustomControls_AddClick;

						// Dispose control
						grdCustomControls.Dispose();
					}

					if (grdCustomColumns != null)
					{
						grdCustomColumns.DataSource = null;
						// Unhook events
						grdCustomColumns.CellEditorInitialized -= grdCustomColumns_CellEditorInitialized;
						grdCustomColumns.RowRemoved -= grdCustomColumns_RowRemoved;
						grdCustomColumns.RowAdded -= grdCustomColumns_RowAdded;
						grdCustomColumns.RowSelectionChanged -= grdCustomColumns_RowSelectionChanged;

						// Dispose control
						grdCustomColumns.Dispose();
					}

					if (grdCustomColumnsPossibleValues != null)
					{
						grdCustomColumnsPossibleValues.DataSource = null;
						// Unhook events
						grdCustomColumnsPossibleValues.RowSelectionChanged -= grdCustomColumnsPossibleValues_RowSelectionChanged;

						// Dispose control
						grdCustomColumnsPossibleValues.Dispose();
					}

					// models
					if (_customControls != null)
					{
						// Removes the model subscriptions added by the CustomControls and
						// CustomColumns setters.
						_customControls.DataChanged -= CustomControlTemplateModel_DataChanged;
						_customControls.Entry_DataChanged -= CustomControlTemplateEntryModel_DataChanged;
					}

					if (_customColumns != null)
					{
						_customColumns.DataChanged -= CustomColumnTemplateModel_DataChanged;
						_customColumns.Entry_DataChanged -= CustomColumnTemplateEntryModel_DataChanged;
					}

					if (_presenter != null)
					{
						// Counterpart of RegisterView in View_Load.
						_presenter.UnregisterView();
					}
				}
				catch
				{ }


				if (components != null)
				{
					// Releases the designer's component container, such as the context menu.
					components.Dispose();
				}
			}

			// Runs whether or not disposing is true, after the cleanup above.
			base.Dispose(disposing);
		}

	}
}
