/*
 * A user control where the user ticks tables from a file in a grid and chooses one of three import
 * modes. The presenter is registered in the constructor and unregistered in Dispose. Assigning
 * Data rebinds the radio buttons and grid to the new model, and Apply raises Tables_Selected.
 */
using System;
using System.Windows.Forms;
using Almevan.Conformance.Shared.Presentation;
using Almevan.Conformance.Shared.Resources;
using Almevan.Shared.UI;
using Almevan.Shared.Util;

namespace Almevan.Conformance.Shared
{
  public partial class ImportTablesFromFileSelectorControl : GenericDialogControl, IImportTablesFromFileSelectorControlView
  {
    private ImportTablesFromFileSelectorControlPresenter _presenter;
    private ImportTablesFromFileSelectorModel _data;
    public event EventHandler<EventArgs> Tables_Selected;

    public ImportTablesFromFileSelectorControl(ImportTablesFromFileSelectorControlPresenter presenter)
    {
      _presenter = presenter;
      InitializeComponent();
      _presenter.RegisterView(this, Resource.ResourceManager);
    }

    private void btnApply_Click(object sender, EventArgs e)
    {
      // Handlers get only the sender; the chosen mode and rows are read from Data, which the
      // bindings keep current.
      Tables_Selected?.Invoke(this, e);
    }

    public ImportTablesFromFileSelectorModel Data
    {
      get { return _data; }
      set
      {
        _data = value;
        ResetDataBindings();
      }
    }

    private void ResetDataBindings()
    {
      try
      {
        // Clearing first matters because adding a second Checked binding to the same control
        // throws.
        rdbImportMode_ImportMissing.DataBindings.Clear();
        rdbImportMode_ReplaceAll.DataBindings.Clear();
        rdbImportMode_KeepAll.DataBindings.Clear();

        // OnPropertyChanged writes each radio toggle into the model at once, not on validation.
        rdbImportMode_ImportMissing.DataBindings.Add("Checked", Data, nameof(Data.IsImportMissingSelected), false,
          DataSourceUpdateMode.OnPropertyChanged);
        rdbImportMode_ReplaceAll.DataBindings.Add("Checked", Data, nameof(Data.IsReplaceAllSelected), false,
          DataSourceUpdateMode.OnPropertyChanged);
        rdbImportMode_KeepAll.DataBindings.Add("Checked", Data, nameof(Data.IsKeepAllSelected), false,
          DataSourceUpdateMode.OnPropertyChanged);

        grdTableFilters.DataSource = Data.TableFilters;
      }
      catch (Exception ex)
      {
        // Any exception, such as a null Data reaching TableFilters, is logged and swallowed.
        ErrorUtil.LogError(ex);
      }
    }
  }
}
