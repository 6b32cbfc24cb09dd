/*
 * A WinForms dialog that lets the user pick an import data source type and hosts the settings
 * control for that type. It forwards combo box and button events to listeners through its public
 * events. The presenter given to the constructor is registered with the view on Load and
 * unregistered on Dispose. InitializeDisplay fills the combo box from every value of the entry
 * type enum. The Show methods hand this view to the navigation manager, which returns the matching
 * sub-presenter, and AddControl replaces whatever the settings panel holds.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

using Almevan.Shared.UI.Presentation;
using Almevan.Shared.Util;
using Almevan.Shared.UI.Resources;

namespace Almevan.Shared.UI
{
  [CLSCompliant(false)]
  public partial class ExtraContentImport : BaseForm, IExtraContentImportView
  {
    #region Properties

    private ExtraContentImportPresenter _presenter;
    private CustomControlValueGrid _valueGrid;

    public CustomControlValueGrid ValueGrid
    {
      get { return _valueGrid; }
      set { _valueGrid = value; }
    }

    /// <summary>
    /// Selected data source type
    /// </summary>
    public ImportExtraContentEntryType SelectedImportExtraContentEntryType
    {
      get
      {
        // When nothing is selected, for example before the list is bound, the getter returns Excel
        // instead of casting null.
        if (this.cbxDataSourceType.SelectedValue == null)
        {
          return ImportExtraContentEntryType.Excel;
        }
        else
        {
          return (ImportExtraContentEntryType)this.cbxDataSourceType.SelectedValue;
        }
      }
      set
      {
        // The value is matched through ValueMember against the enum values bound in
        // InitializeDisplay, so it may raise SelectedIndexChanged just as a user change would.
        this.cbxDataSourceType.SelectedValue = value;
      }
    }
    #endregion

    #region Events

    public event EventHandler<EventArgs> DataSourceType_SelectedIndexChanged;
    public event EventHandler<EventArgs> Ok_Clicked;
    public event EventHandler<EventArgs> Cancel_Clicked;

    #endregion

    #region Constructor

    public ExtraContentImport(ExtraContentImportPresenter presenter)
    {
      _presenter = presenter;

      this.InitializeComponent();
      // Registration waits for Load so the presenter works with a view whose designer controls
      // already exist.
      this.Load += this.View_Load;
    }

    #endregion

    #region Event Handlers
    private void View_Load(object sender, EventArgs e)
    {
      //On form load, call RegisterView in the presenter, pass in a reference to the view and a resource manager.
      _presenter.RegisterView(this, Resource.ResourceManager);
      // From here on, changes of the data source type are relayed to
      // DataSourceType_SelectedIndexChanged listeners.
      this.cbxDataSourceType.SelectedIndexChanged += this.cbxDataSourceType_SelectedIndexChanged;
    }

    private void cbxDataSourceType_SelectedIndexChanged(Object sender, EventArgs e)
    {
      this.OnDataSourceType_SelectedIndexChanged(sender, e);
    }

    private void btnOk_Click(object sender, EventArgs e)
    {
      this.OnOk_Clicked(sender, e);
    }

    private void btnCancel_Click(object sender, EventArgs e)
    {
      this.OnCancel_Clicked(sender, e);
    }

    #endregion

    #region Methods

    public void InitializeDisplay()
    {
      List<KeyValuePair<String, ImportExtraContentEntryType>> kvps = new List<KeyValuePair<String, ImportExtraContentEntryType>>();

      // Each enum value becomes a pair of its display name and the value itself: Key is what the
      // combo box shows, and Value is what SelectedValue returns.
      foreach (ImportExtraContentEntryType item in Almevan.Shared.Util.EnumUtil.GetAll<ImportExtraContentEntryType>())
      {
        kvps.Add(new KeyValuePair<string, ImportExtraContentEntryType>(item.GetDisplayName(), item));
      }

      // The handler is detached while DataSource is assigned so the index changes caused by
      // binding aren't relayed, then reattached. Removing a handler that isn't attached does
      // nothing.
      this.cbxDataSourceType.SelectedIndexChanged -= this.cbxDataSourceType_SelectedIndexChanged;
      this.cbxDataSourceType.DisplayMember = "Key";
      this.cbxDataSourceType.ValueMember = "Value";
      this.cbxDataSourceType.DataSource = kvps;
      this.cbxDataSourceType.SelectedIndexChanged += this.cbxDataSourceType_SelectedIndexChanged;
    }

    public ExtraContentImportExcelControlPresenter ShowExtraContentImportExcelControl()
    {
      return NavigationManager.Instance.ShowExtraContentImportExcelControl(this);
    }

    public ExtraContentImportSQLControlPresenter ShowExtraContentImportSQLControl()
    {
      return NavigationManager.Instance.ShowExtraContentImportSQLControl(this);
    }

    public void CloseExtraContentImport()
    {
      this.Close();
    }

    public void AddControl(Control control)
    {
      // A null control leaves the current settings control in place.
      if (control != null)
      {
        // Clear only detaches children, so each one is disposed first. Disposing a child also
        // removes it from panSettings.Controls, which is why the loop walks the result of
        // GetListFromEnumerator.
        foreach (var item in Almevan.Shared.Util.CollectionUtil.GetListFromEnumerator<Control>(this.panSettings.Controls.GetEnumerator()))
        {
          item.Dispose();
        }

        // Insert control with Dock style Fill
        control.Dock = DockStyle.Fill;
        this.panSettings.Controls.Clear();
        this.panSettings.Controls.Add(control);
      }
    }

    #endregion

    #region Event Handlers

    protected void OnDataSourceType_SelectedIndexChanged(Object sender, EventArgs e)
    {
      // With no subscribers the event field is null, and invoking it would throw
      // NullReferenceException.
      if (DataSourceType_SelectedIndexChanged != null)
      {
        DataSourceType_SelectedIndexChanged(sender, e);
      }
    }

    protected void OnOk_Clicked(Object sender, EventArgs e)
    {
      if (Ok_Clicked != null)
      {
        Ok_Clicked(sender, e);
      }
    }

    protected void OnCancel_Clicked(Object sender, EventArgs e)
    {
      if (Cancel_Clicked != null)
      {
        Cancel_Clicked(sender, e);
      }
    }

    #endregion

    #region Data Binding

    private void ClearAllBinding()
    {

    }
    private void AddAllBinding()
    {

    }

    #endregion

    #region Dispose
    protected override void Dispose(Boolean disposing)
    {
      try
      {
        // Managed cleanup runs only for an explicit Dispose, not from a finalizer.
        if (disposing)
        {
          //Deregister for any events 
          this.Load -= this.View_Load;

          //Unregister the view from the presenter.
          if (_presenter != null)
          {
            // Pairs with the RegisterView call made in View_Load.
            _presenter.UnregisterView();
          }

          // components is of type IContainer and will auto dispose all designer components if disposed explicitly.
          if (this.components != null)
          {
            this.components.Dispose();
          }
        }

        // base.Dispose runs whatever the value of disposing.
        base.Dispose(disposing);
      }
      catch
      {
      }
    }
    #endregion
  }
}
