/*
 * Lets the user edit a JSON path filter: two radio buttons bound to the filter's exclude and
 * include flags, and a grid bound to its list of paths. The constructor stores the presenter,
 * builds the layout, sets the tooltip icons and only then registers itself with the presenter.
 * Each assignment to Data drops and rebuilds every binding, and bindings push edits straight into
 * the model. Dispose removes the bindings before unregistering.
 */
using System;
using System.Windows.Forms;

using Almevan.Shared.Json.UI.Presentation;
using Almevan.Shared.UI;
using Almevan.Shared.UI.Presentation;
using Almevan.Shared.Util;
using Telerik.WinControls.UI;
using Almevan.Shared.UI.Resources;

namespace Almevan.Shared.Json.UI
{
	public partial class JsonComparisonOptionsControl : GenericDialogControl,
														IJsonComparisonOptionsControlView
	{
		#region Attributes
		private readonly JsonComparisonOptionsControlPresenter _presenter;

		private JsonComparisonOptionsModel _data;
		#endregion
		#region Constructor(s)
		public JsonComparisonOptionsControl(JsonComparisonOptionsControlPresenter presenter)
		{
			_presenter = presenter;
			InitializeComponent();

			InitializeDisplay();

			_presenter.RegisterView(this, Resources.Resource.ResourceManager);
		}
		#endregion
		#region Event Handlers
		private void grdFilters_DeleteAll_Clicked(object sender, EventArgs e)
		{
			try
			{
				// Fewer than two paths are cleared without asking: with one path it goes at once,
				// and with zero Clear does nothing. With two or more, only a Yes answer clears the
				// list.
				if ((Data.Filter.JsonPaths.Count < 2)
				 || (ShowQuestion(new QuestionMessage("Remove All JSON Path Filters",
				                                      "Are you sure you want to remove all JSON Path filters?",
				                                      MessageBoxButton.YesNo)) == DialogResult.Yes))
				{
					Data.Filter.JsonPaths.Clear();
				}
			}
			catch (Exception ex)
			{
				ErrorUtil.LogError(ex);
			}
		}
		private void btnCancel_Click(object sender, EventArgs e)
		{
			try
			{
				CloseForm();
			}
			catch (Exception ex)
			{
				ErrorUtil.LogError(ex);
			}
		}
		private void btnOK_Click(object sender, EventArgs e)
		{
			try
			{
				// OK and Cancel run the same code; the form's result comes from each button's
				// DialogResult. Neither handler copies or reverts the model, so edits already made
				// stay.
				CloseForm();
			}
			catch (Exception ex)
			{
				ErrorUtil.LogError(ex);
			}
		}
		#endregion
		#region IJsonComparisonOptionsControlView Implementation
		public JsonComparisonOptionsModel Data
		{
			get => _data;
			set
			{
				_data = value;
				// The old bindings point at the previous Filter object, so they are rebuilt
				// against the new model.
				ResetDataBindings();
			}
		}
		#endregion
		#region Privates
		private void InitializeDisplay()
		{
			try
			{
				pbFiltersExclude.Image = ResourceBranding.Info_ToolTip;
				pbFiltersInclude.Image = ResourceBranding.Info_ToolTip;
			}
			catch (Exception ex)
			{
				ErrorUtil.LogError(ex);
			}
		}

		private void ClearDataBindings()
		{
			try
			{
				// Adding a second binding to the same Checked property throws, so the old bindings
				// must be removed before ResetDataBindings adds new ones.
				radFiltersExclude.DataBindings.Clear();
				radFiltersInclude.DataBindings.Clear();
				grdFilters.DataSource = null;
			}
			catch (Exception ex)
			{
				ErrorUtil.LogError(ex);
			}
		}

		private void ResetDataBindings()
		{
			try
			{
				ClearDataBindings();

				// OnPropertyChanged writes the flag to the model as soon as the button changes,
				// not when focus leaves.
				radFiltersExclude.DataBindings.Add("Checked", Data.Filter, nameof(Data.Filter.IsFilterTypeExclude), false, DataSourceUpdateMode.OnPropertyChanged);
				radFiltersInclude.DataBindings.Add("Checked", Data.Filter, nameof(Data.Filter.IsFilterTypeInclude), false, DataSourceUpdateMode.OnPropertyChanged);

				grdFilters.DataSource = new BindingSource { DataSource = Data.Filter.JsonPaths };
			}
			catch (Exception ex)
			{
				ErrorUtil.LogError(ex);
			}
		}
		private void jsonPathLink_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
		{
			try
			{
				// Failures to open the page are logged here, not raised to the caller.
				System.Diagnostics.Process.Start("https://jsonpath.com/");
			}
			catch (Exception ex)
			{
				ErrorUtil.LogError(ex);
			}
		}
		#endregion

		#region IDisposable Implementation (and Clean Code Support)
		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				// Bindings are cleared first so the controls stop referencing the model before the
				// presenter lets go of the view.
				ClearDataBindings();

				_presenter?.UnregisterView();
				components?.Dispose();
			}
			base.Dispose(disposing);
		}
		#endregion
	}
}
