/*
 * Shows a grid of execution entries for one execution detail model. Below the grid, two
 * collapsible panes host a request viewer and a validation viewer. The presenter receives this
 * control in the constructor and drives it through the view interface. The Show methods pass this
 * control to NavigationManager. Setting ExecutionDetail rebinds the grid, and the grid's selection
 * and action-request events are raised again as this control's own events. Each Add method
 * disposes whatever its pane held before adding the new control, so controls replace one another
 * rather than stack up.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Almevan.Shared.UI;
using Almevan.Shared.UI.Presentation;
using Almevan.Shared.Util;
using Almevan.Test.BusinessObject;
using Almevan.Test.Shared.Presentation;
using Almevan.Shared.HL7.UI.Presentation;
using Almevan.Shared.Xml.UI.Presentation;
using Telerik.WinControls.UI;

namespace Almevan.Test.Shared
{
	public class ExecutionDetailControl : BaseControl, IExecutionDetailControlView
	{
		/// <summary>
		/// Must match the Name given to the status column in InitializeComponent, because
		/// CellFormatting finds that column by this name.
		/// </summary>
		private const string COLUMN_EXECUTION_STATUS = "ExecutionStatus";

		private ExecutionDetailControlPresenter _presenter;
		private ExecutionDetailModel _taskExecution;

		private IContainer components;
		private CxGridView grdExecutions;
		private GroupBox panExecutionRequest;
		private SplitContainer sptExecutions;
		private SplitContainer sptCurrentExecution;

		public event EventHandler<RowSelectionChangedEventArgs> Executions_SelectionChanged;
		public event EventHandler<GridViewActionsNeededEventArgs> Actions_Needed;

		public ExecutionDetailControl(ExecutionDetailControlPresenter presenter)
		{
			_presenter = presenter;

			// The child controls are created before Registerview, so they already exist if the
			// presenter calls into the view while registering.
			InitializeComponent();

			_presenter.Registerview(this, Resources.Resource.ResourceManager);
		}

		#region Events

		/// <summary>
		/// In the status column, replaces the bound text with a centred icon from GetIcon16 and
		/// puts the display name in the tooltip. A null status gives no icon and an empty tooltip.
		/// Rows not bound to an ExecutionEntryModel are left as they are.
		/// </summary>
		private void grdExecutions_CellFormatting(object sender, CellFormattingEventArgs e)
		{
			try
			{
				var executionEntryModel = e.Row.DataBoundItem as ExecutionEntryModel;

				if (executionEntryModel != null
					&& e.Column.Name == COLUMN_EXECUTION_STATUS)
				{
					var executionStatus = executionEntryModel.ExecutionStatus;

					e.CellElement.Text = string.Empty;
					e.CellElement.ImageAlignment = ContentAlignment.MiddleCenter;
					e.CellElement.Image = executionStatus.HasValue ? executionStatus.Value.GetIcon16() : null;
					e.CellElement.ToolTipText = executionStatus.HasValue ? executionStatus.Value.GetDisplayName() : string.Empty;
				}
			}
			catch (Exception ex)
			{
				// The exception is logged here instead of being passed on out of the grid's event.
				ex.LogError();
			}
		}

		private void grdExecutions_RowSelectionChanged(object sender, RowSelectionChangedEventArgs e)
		{
			OnExecutions_SelectionChanged(e);
		}

		private void grdExecutions_Actions_Needed(object sender, GridViewActionsNeededEventArgs e)
		{
			OnActions_Needed(e);
		}

		#endregion

		#region ExecutionDetailControl properties

		public ExecutionDetailModel ExecutionDetail
		{
			get { return _taskExecution; }
			// Every assignment rebinds the grid, including null or the same object.
			set
			{
				_taskExecution = value;
				ResetTaskExecutionBindings();
			}
		}

		#endregion

		#region IExecutionDetailControlView Members

		public void HideCurrentExecutionControl()
		{
			sptExecutions.Panel2Collapsed = true;
		}

		public TextEditorControlPresenter ShowBasicExecutionRequestControl()
		{
			return NavigationManager.Instance.ShowRequestTextEditorControl(this);
		}

		public LogMessageListControlPresenter ShowER7ExecutionRequestControl()
		{
			return NavigationManager.Instance.ShowRequestMessageListControlER7(this);
		}

		public MessageListControlPresenter ShowXMLExecutionRequestControl()
		{
			return NavigationManager.Instance.ShowRequestMessageListControlXML(this);
		}

		public void HideExecutionRequestControl()
		{
			// Only the GroupBox's children are disposed; the GroupBox itself stays and is reused
			// by the next request control.
			sptCurrentExecution.Panel1Collapsed = true;

			// ToList takes a copy first, because disposing a control removes it from its parent's
			// Controls while the loop is running.
			foreach (Control control in panExecutionRequest.Controls.OfType<Control>().ToList())
			{
				control.Dispose();
			}

			panExecutionRequest.Controls.Clear();
		}

		public ValidationDetailControlPresenter ShowValidationDetailControl()
		{
			return NavigationManager.Instance.ShowValidationDetailControl(this);
		}

		public void HideValidationDetailControl()
		{
			sptCurrentExecution.Panel2Collapsed = true;

			foreach (Control control in sptCurrentExecution.Panel2.Controls.OfType<Control>().ToList())
			{
				control.Dispose();
			}

			sptCurrentExecution.Panel2.Controls.Clear();
		}

		#endregion

		#region Private methods

		internal void AddExecutionRequestControl(Control newControl)
		{			
			// Clearing first disposes the previous request control. Passing null therefore leaves
			// the pane collapsed and empty.
			HideExecutionRequestControl();

			if (newControl != null)
			{
				// Both the outer lower pane and the inner upper pane are expanded, since an
				// earlier hide may have collapsed either one.
				sptExecutions.Panel2Collapsed = false;
				sptCurrentExecution.Panel1Collapsed = false;

				newControl.Dock = DockStyle.Fill;
				panExecutionRequest.Controls.Add(newControl);
			}
		}

		/// <summary>
		/// Follows the same steps as AddExecutionRequestControl but for the inner lower pane, which
		/// holds the control directly with no GroupBox.
		/// </summary>
		internal void AddValidationControl(Control newControl)
		{
			HideValidationDetailControl();

			if (newControl != null)
			{
				sptExecutions.Panel2Collapsed = false;
				sptCurrentExecution.Panel2Collapsed = false;

				newControl.Dock = DockStyle.Fill;
				sptCurrentExecution.Panel2.Controls.Add(newControl);
			}
		}

		protected void OnExecutions_SelectionChanged(RowSelectionChangedEventArgs e)
		{
			// The null check skips raising the event when no handler is subscribed.
			if (Executions_SelectionChanged != null)
			{
				Executions_SelectionChanged(this, e);
			}
		}

		protected void OnActions_Needed(GridViewActionsNeededEventArgs e)
		{
			if (Actions_Needed != null)
			{
				Actions_Needed(this, e);
			}
		}

		private void ClearTaskExecutionBindings()
		{
			// Setting null detaches the previous BindingSource from the grid.
			grdExecutions.DataSource = null;
		}

		private void ResetTaskExecutionBindings()
		{
			ClearTaskExecutionBindings();

			if (ExecutionDetail != null)
			{
				// AutoGenerateColumns is off, so only the four designer columns show data from the
				// Executions list.
				grdExecutions.DataSource = new BindingSource
				{
					DataSource = ExecutionDetail.Executions
				};

				var taskDefinitionType = ExecutionDetail.TaskDefinitionType;

				if (taskDefinitionType.HasValue)
				{
					// The caption comes from a resource key ending in the enum value's name; for
					// example, a value named Sample reads the key ending
					// "_ExecutionRequest_Sample". Without a value, the caption keeps its previous
					// text.
					panExecutionRequest.Text = ResourceUtil.GetResource(Resources.Resource.ResourceManager, "lblTestElementType_ExecutionDetailControl_ExecutionRequest_" + taskDefinitionType);
				}
			}
		}

		protected override void Dispose(bool disposing)
		{		
			if (disposing)
			{
				// Detaches the event handlers and unregisters from the presenter. Any exception
				// here is swallowed so that components and the base Dispose still run.
				try
				{
					ClearTaskExecutionBindings();

					grdExecutions.CellFormatting -= grdExecutions_CellFormatting;
					grdExecutions.RowSelectionChanged -= grdExecutions_RowSelectionChanged;
					grdExecutions.Actions_Needed -= grdExecutions_Actions_Needed;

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

			base.Dispose(disposing);
		}

		#endregion

		#region Component Designer generated code

		/// <summary>
		/// Builds a read-only grid with four fixed columns, sorting and grouping turned off. The
		/// grid sits in the upper pane of a horizontal splitter, and the lower pane holds an inner
		/// splitter whose upper pane carries the request GroupBox with 20 pixels of left padding.
		/// </summary>
		private void InitializeComponent()
		{
			components = new Container();
			var columnIteration = new GridViewTextBoxColumn();
			var columnTime = new GridViewTextBoxColumn();
			var columnStatus = new GridViewTextBoxColumn();
			var columnError = new GridViewTextBoxColumn();
			grdExecutions = new CxGridView();
			panExecutionRequest = new GroupBox();
			sptExecutions = new SplitContainer();
			sptCurrentExecution = new SplitContainer();
			((ISupportInitialize)grdExecutions).BeginInit();
			((ISupportInitialize)grdExecutions.MasterTemplate).BeginInit();
			sptExecutions.Panel1.SuspendLayout();
			sptExecutions.Panel2.SuspendLayout();
			sptExecutions.SuspendLayout();
			sptCurrentExecution.Panel1.SuspendLayout();
			sptCurrentExecution.SuspendLayout();
			SuspendLayout();
			// 
			// grdExecutions
			// 
			grdExecutions.AccessibleName = "grdExecutions";
			grdExecutions.AccessibleRole = AccessibleRole.Table;
			grdExecutions.AutoSizeRows = true;
			grdExecutions.BackColor = Color.White;
			grdExecutions.Dock = DockStyle.Fill;
			grdExecutions.DrawBorders = true;
			grdExecutions.Location = new Point(0, 0);
			// 
			// grdExecutions.MasterTemplate
			// 
			grdExecutions.MasterTemplate.AllowAddNewRow = false;
			grdExecutions.MasterTemplate.AllowCellContextMenu = false;
			grdExecutions.MasterTemplate.AllowColumnChooser = false;
			grdExecutions.MasterTemplate.AllowColumnHeaderContextMenu = false;
			grdExecutions.MasterTemplate.AllowColumnReorder = false;
			grdExecutions.MasterTemplate.AllowDeleteRow = false;
			grdExecutions.MasterTemplate.AllowRowResize = false;
			grdExecutions.MasterTemplate.AutoGenerateColumns = false;
			grdExecutions.MasterTemplate.AutoSizeColumnsMode = GridViewAutoSizeColumnsMode.Fill;
			columnIteration.AllowResize = false;
			columnIteration.FieldName = "ExecutionIteration";
			columnIteration.HeaderText = "#";
			columnIteration.HeaderTextAlignment = ContentAlignment.MiddleLeft;
			columnIteration.MaxWidth = 30;
			columnIteration.MinWidth = 30;
			columnIteration.Name = "ExecutionIteration";
			columnIteration.Width = 30;
			columnTime.AllowResize = false;
			columnTime.FieldName = "ExecutionTime";
			columnTime.HeaderText = "EXECUTION TIME";
			columnTime.HeaderTextAlignment = ContentAlignment.MiddleLeft;
			columnTime.MaxWidth = 130;
			columnTime.MinWidth = 130;
			columnTime.Name = "ExecutionTime";
			columnTime.Width = 130;
			columnStatus.AllowResize = false;
			columnStatus.FieldName = "ExecutionStatusDisplayName";
			columnStatus.HeaderText = "STATUS";
			columnStatus.HeaderTextAlignment = ContentAlignment.MiddleLeft;
			columnStatus.MaxWidth = 75;
			columnStatus.MinWidth = 75;
			columnStatus.Name = COLUMN_EXECUTION_STATUS;
			columnStatus.Width = 75;
			columnError.FieldName = "ExecutionError";
			columnError.HeaderText = "REASON";
			columnError.HeaderTextAlignment = ContentAlignment.MiddleLeft;
			columnError.MinWidth = 800;
			columnError.Name = "ExecutionError";
			columnError.Width = 800;
			grdExecutions.MasterTemplate.Columns.AddRange(new GridViewDataColumn[] {
				columnIteration,
				columnTime,
				columnStatus,
				columnError});
			grdExecutions.MasterTemplate.EnableFiltering = true;
			grdExecutions.MasterTemplate.EnableGrouping = false;
			grdExecutions.MasterTemplate.EnableSorting = false;
			grdExecutions.MasterTemplate.ShowFilteringRow = false;
			grdExecutions.MasterTemplate.ShowHeaderCellButtons = true;
			grdExecutions.MasterTemplate.ShowRowHeaderColumn = false;
			grdExecutions.Name = "grdExecutions";
			grdExecutions.ReadOnly = true;
			grdExecutions.ShowHeaderCellButtons = true;
			grdExecutions.Size = new Size(717, 147);
			grdExecutions.TabIndex = 26;
			grdExecutions.ThemeName = "AlmevanTheme";
			grdExecutions.RowSelectionChanged += grdExecutions_RowSelectionChanged;
			grdExecutions.Actions_Needed += grdExecutions_Actions_Needed;
			grdExecutions.CellFormatting += grdExecutions_CellFormatting;
			// 
			// panExecutionRequest
			// 
			panExecutionRequest.AccessibleName = "panExecutionRequest";
			panExecutionRequest.Dock = DockStyle.Fill;
			panExecutionRequest.Location = new Point(20, 0);
			panExecutionRequest.Name = "panExecutionRequest";
			panExecutionRequest.Size = new Size(697, 182);
			panExecutionRequest.TabIndex = 2;
			panExecutionRequest.TabStop = false;
			panExecutionRequest.Text = "Execution Request";
			// 
			// sptExecutions
			// 
			sptExecutions.AccessibleName = "sptExecutions";
			sptExecutions.Dock = DockStyle.Fill;
			sptExecutions.Location = new Point(0, 0);
			sptExecutions.Name = "sptExecutions";
			sptExecutions.Orientation = Orientation.Horizontal;
			sptExecutions.Panel1.Controls.Add(grdExecutions);
			sptExecutions.Panel2.Controls.Add(sptCurrentExecution);
			sptExecutions.Size = new Size(717, 646);
			sptExecutions.SplitterDistance = 147;
			sptExecutions.TabIndex = 27;
			// 
			// sptCurrentExecution
			// 
			sptCurrentExecution.AccessibleName = "sptCurrentExecution";
			sptCurrentExecution.Dock = DockStyle.Fill;
			sptCurrentExecution.Location = new Point(0, 0);
			sptCurrentExecution.Name = "sptCurrentExecution";
			sptCurrentExecution.Orientation = Orientation.Horizontal;
			sptCurrentExecution.Panel1.Controls.Add(panExecutionRequest);
			sptCurrentExecution.Panel1.Padding = new Padding(20, 0, 0, 0);
			sptCurrentExecution.Size = new Size(717, 495);
			sptCurrentExecution.SplitterDistance = 182;
			sptCurrentExecution.TabIndex = 0;
			// 
			// ExecutionDetailControl
			// 
			AutoScaleDimensions = new SizeF(6F, 13F);
			AutoScaleMode = AutoScaleMode.Font;
			BackColor = Color.White;
			Controls.Add(sptExecutions);
			Name = "ExecutionDetailControl";
			Size = new Size(717, 646);
			((ISupportInitialize)grdExecutions.MasterTemplate).EndInit();
			((ISupportInitialize)grdExecutions).EndInit();
			sptExecutions.Panel1.ResumeLayout(false);
			sptExecutions.Panel2.ResumeLayout(false);
			sptExecutions.ResumeLayout(false);
			sptCurrentExecution.Panel1.ResumeLayout(false);
			sptCurrentExecution.ResumeLayout(false);
			ResumeLayout(false);
		}

		#endregion
	}
}
