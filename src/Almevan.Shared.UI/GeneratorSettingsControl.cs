/*
 * Hosts the settings screen for value generators and exposes it to
 * GeneratorSettingsControlPresenter as an IGeneratorSettingsControlView. The presenter registers
 * itself in the constructor and then drives the control through properties such as VariableTypes,
 * Generator, SelectedVariable and GeneratorSettingMode, while link, selector-bar, combo-box and
 * format-box actions come back to it as this class's public events through the On… raise methods.
 * In Basic mode the format box is two-way bound to the current GeneratorModel's Format. This
 * binding is torn down and rebuilt whenever the generator, the mode or the precondition-button
 * state changes. Type-specific editors and the preview are opened through NavigationManager and
 * then hosted in panGeneratorSettings and tabPagePreview, which dispose their previous children on
 * each swap.
 */
#region NameSpace

using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using Almevan.Shared.UI;
using Almevan.Shared.UI.Presentation;
using Almevan.Shared.UI.Resources;
using Almevan.Shared.UI.Util;
using Almevan.Shared.Util;

#endregion

namespace Almevan.Shared.UI
{
  public partial class GeneratorSettingsControl : BaseControl, IGeneratorSettingsControlView
  {
    #region -- Member Variables --
    private GeneratorSettingsControlPresenter _presenter;
    private GeneratorModel _generator;
    private Variable _selectedVariable;
    /// <summary>
    /// Shared entry for the UnstructuredData type, used to find, remove and re-add it in the
    /// combo's BindingList. KeyValuePair is a struct, so Remove and Contains match any entry whose
    /// display name and type both equal this one, not just this instance.
    /// </summary>
    private static KeyValuePair<string, VariableType> KVP_UNSTRUCTURED_DATA = new KeyValuePair<string, VariableType>(VariableTypeUtil.GetDisplayName(VariableType.UnstructuredData), VariableType.UnstructuredData);

    private BasicAdvancedMode _generatorSettingMode;
    private bool _preconditionButtonsVisible;

    #endregion -- Member Variables --

    #region -- Events --

    public event EventHandler<EventArgs> BasicMode_Clicked;
    public event EventHandler<EventArgs> AdvancedMode_Clicked;
    public event EventHandler<EventArgs> ShowPreprocessors_Clicked;
    public event EventHandler<CancelEventArgs> EditPrecondition_Clicked;
    public event EventHandler<EventArgs> RemovePrecondition_Clicked;
    public event EventHandler<EventArgs> Generator_SelectionChanged;
    public event EventHandler<EventArgs> Generator_Add_Clicked;
    public event EventHandler<IndexEventArgs> Generator_Remove_Clicked;
    public event EventHandler<IndexChangedEventArgs> Generator_Index_Changed;
    public event EventHandler<ObjectEventArgs> Type_SelectionChanged;
    public event EventHandler<EventArgs> Format_Changed;

    #endregion -- Events --

    #region -- Constructor --

    public GeneratorSettingsControl(GeneratorSettingsControlPresenter presenter)
    {
      _presenter = presenter;
      InitializeComponent();
      // Collapses the preview column of the 75/25 percent layout until AddVariablePreview widens
      // it again.
      tlpMain.ColumnStyles[1].Width = 0;
      // Runs after InitializeComponent, so every control exists by the time the presenter starts
      // setting properties on the view.
      _presenter.RegisterView(this, Resource.ResourceManager);
    }

    #endregion -- Constructor --

    #region -- Event Handlers --

    #region -- btnBasicMode --

    private void btnBasicMode_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
    {
      OnBasicMode_Clicked(sender, e);
    }

    #endregion

    #region -- btnAdvancedMode --

    private void btnAdvancedMode_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
    {
      OnAdvancedMode_Clicked(sender, e);
    }

    #endregion

    #region -- btnShowPreprocessors --

    private void btnShowPreprocessors_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
    {
      OnShowPreprocessors_Clicked(sender, e);
    }

    #endregion

    #region -- btnEditPrecondition --
    private void btnEditPrecondition_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
    {
      // The link's own event args are dropped and a fresh CancelEventArgs is raised. This code
      // never reads its Cancel flag afterwards.
      OnEditPrecondition_Clicked(sender, new CancelEventArgs());
    }
    #endregion

    #region -- btnRemovePrecondition --
    private void btnRemovePrecondition_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
    {
      OnRemovePrecondition_Clicked(sender, e);
    }
    #endregion

    #region -- pshGeneratorSelector --

    private void pshGeneratorSelector_SelectedIndexChanged(object sender, EventArgs e)
    {
      OnGenerator_SelectionChanged(sender, e);
    }

    private void pshGeneratorSelector_AddClicked(object sender, EventArgs e)
    {
      OnGenerator_Add_Clicked(sender, e);
    }

    private void pshGeneratorSelector_RemoveClicked(object sender, IndexEventArgs e)
    {
      OnGenerator_Remove_Clicked(sender, e);
    }

    private void pshGeneratorSelector_ButtonIndexChanged(object sender, IndexChangedEventArgs e)
    {
      OnGenerator_Index_Changed(sender, e);
    }

    #endregion

    #region -- cbxType --

    private void cbxType_SelectionChangeCommitted(object sender, EventArgs e)
    {
      // Because ValueMember is "Value", SelectedValue here is the VariableType of the chosen
      // entry, not its display text.
      OnType_SelectionChaned(sender, new ObjectEventArgs(cbxType.SelectedValue));
    }

    /// <summary>
    /// Attached only when VariableTypes includes UnstructuredData. While the combo has focus, it
    /// hides that type if the generator already has more than one variable. Any exception,
    /// including one from a missing Generator, is logged and not rethrown.
    /// </summary>
    private void cbxType_Enter_UnstructuredData(object sender, EventArgs e)
    {
      try
      {
        BindingList<KeyValuePair<string, VariableType>> dataSource = cbxType.DataSource as BindingList<KeyValuePair<string, VariableType>>;
        if ((dataSource != null) && (this.Generator.Variables.Count > 1))
        {
          dataSource.Remove(KVP_UNSTRUCTURED_DATA);
        }
      }
      catch (Exception ex)
      {
        ErrorUtil.LogError(ex);
      }
    }

    private void cbxType_Leave_UnstructuredData(object sender, EventArgs e)
    {
      try
      {

        BindingList<KeyValuePair<string, VariableType>> dataSource = cbxType.DataSource as BindingList<KeyValuePair<string, VariableType>>;
        // Puts the entry back at the end of the list when focus leaves. The Contains check stops a
        // second copy from being added when Enter never removed it.
        if ((dataSource != null) && (!dataSource.Contains(KVP_UNSTRUCTURED_DATA)))
        {
          dataSource.Add(KVP_UNSTRUCTURED_DATA);
        }
      }
      catch (Exception ex)
      {
        ErrorUtil.LogError(ex);
      }
    }

    #endregion

    #region -- txtFormat --

    private void txtFormat_PropertyChanged(object sender, PropertyChangedEventArgs e)
    {
      // Other property notifications from the box are ignored, so Format_Changed only follows
      // edits to the bound Value.
      if (e.PropertyName == CxValidationTextBox.PROPERTY_VALUE)
      {
        OnFormat_Changed(sender, e);
      }
    }

    #endregion

    #endregion -- Event Handlers --

    #region -- Properties --

    public bool PreprocessorEnabled { get; set; }

    public bool IsMessageMaker { get; set; }

    #region VariableTypes

    /// <summary>
    /// The getter returns the list last stored in cbxType.Tag, in caller order, or an empty list if
    /// null was assigned. The combo itself shows the sorted pairs built in the setter.
    /// </summary>
    public List<VariableType> VariableTypes
    {
      get { return cbxType.Tag as List<VariableType>; }
      set
      {
        value = value ?? new List<VariableType>();

        // Entries are ordered by display name. For example, three types whose names sort as A, B,
        // C appear as A, B, C no matter what order the input list used.
        BindingList<KeyValuePair<string, VariableType>> dataSource = new BindingList<KeyValuePair<string, VariableType>>(VariableTypeUtil.GetKeyValuePairs(value.ToArray()).OrderBy(entry => entry.Key).ToList());
        if (value.Contains(VariableType.UnstructuredData))
        {
          // Removing and re-adding moves UnstructuredData from its sorted slot to the last
          // position.
          dataSource.Remove(KVP_UNSTRUCTURED_DATA);
          dataSource.Add(KVP_UNSTRUCTURED_DATA);
          // Detaching before attaching keeps exactly one subscription of each handler, however
          // many times the list is reassigned.
          cbxType.Enter -= cbxType_Enter_UnstructuredData;
          cbxType.Leave -= cbxType_Leave_UnstructuredData;
          cbxType.Enter += cbxType_Enter_UnstructuredData;
          cbxType.Leave += cbxType_Leave_UnstructuredData;
        }

        // The handler is detached while Tag, display/value members and DataSource are replaced,
        // and reattached once the new list is in place.
        cbxType.SelectionChangeCommitted -= cbxType_SelectionChangeCommitted;

        cbxType.Tag = value;
        cbxType.DisplayMember = "Key";
        cbxType.ValueMember = "Value";
        cbxType.DataSource = dataSource;

        cbxType.SelectionChangeCommitted += cbxType_SelectionChangeCommitted;
      }
    }

    #endregion VariableTypes

    #region Generator

    public GeneratorModel Generator
    {
      get { return _generator; }
      set
      {
        // Assigning a generator, even the same one or null, drops the old format binding and
        // rebinds according to the current mode.
        _generator = value;
        ResetGeneratorBinding();

      }
    }

    #endregion Generator

    public Variable SelectedVariable
    {
      get { return _selectedVariable; }
      set
      {
        _selectedVariable = value;
        // A null variable leaves the combo's current selection untouched.
        ResetTypeBinding();
      }
    }

    public List<string> Variables
    {
      set
      {
        // A null list produces an empty StringCollection, which clears the selector bar's buttons.
        StringCollection buttonTexts = new StringCollection();
        if (value != null)
        {
          buttonTexts.AddRange(value.ToArray());
        }

        pshGeneratorSelector.ButtonTexts = buttonTexts;
      }
    }

    public int SelectedVariableIndex
    {
      // Reads and writes the selector bar's selection directly; the designer starts it at -1.
      get { return pshGeneratorSelector.SelectionIndex; }
      set { pshGeneratorSelector.SelectionIndex = value; }
    }

    #region GeneratorSettingMode

    public BasicAdvancedMode GeneratorSettingMode
    {
      get { return _generatorSettingMode; }
      set
      {
        // The field is stored first because ResetGeneratorBinding below reads it to decide whether
        // to bind.
        _generatorSettingMode = value;

        btnEditPrecondition.Visible = value == BasicAdvancedMode.Basic && PreconditionButtonsVisible;
        // The && chain stops before Generator.ContainsPrecondition unless the mode is Basic and
        // the precondition buttons are enabled, so Generator is only read in that case.
        ButtonRemovePreconditionVisible = value == BasicAdvancedMode.Basic && PreconditionButtonsVisible && Generator.ContainsPrecondition;
        // Each mode link is shown only while its own mode is active: btnBasicMode in Basic,
        // btnAdvancedMode in Advanced.
        btnBasicMode.Visible = value == BasicAdvancedMode.Basic;
        btnAdvancedMode.Visible = value == BasicAdvancedMode.Advanced ;

        btnShowPreprocessors.Visible = PreprocessorEnabled && value == BasicAdvancedMode.Basic;
        pshGeneratorSelector.Visible = value == BasicAdvancedMode.Basic;
        // The selector bar and format row appear only in Basic mode, matching the format binding
        // that ResetGeneratorBinding creates only in that mode.
        tlpFormat.Visible = (value == BasicAdvancedMode.Basic);
        ResetGeneratorBinding();
      }
    }

    #endregion GeneratorSettingMode

    #region Example

    public string Example
    {
      set { lblExampleValue.Text = value; }
    }

    #endregion Example

    #region ExampleVisible

    public bool ExampleVisible
    {
      set { panExample.Visible = value; }
    }

    #endregion ExampleVisible

    #region PreconditionButtonsVisible

    public bool PreconditionButtonsVisible
    {
      get { return _preconditionButtonsVisible; }
      set
      {
        _preconditionButtonsVisible = value;
        // Non-short-circuit & on bools gives the same result as && here. Both precondition links
        // show only when the mode is Basic and the new value is true.
        btnEditPrecondition.Visible = (GeneratorSettingMode == BasicAdvancedMode.Basic) & value;
        ButtonRemovePreconditionVisible = (GeneratorSettingMode == BasicAdvancedMode.Basic) & value;

        // Rebinding must be done because .Visible gets reset when some EndEdit commands are executed in the UI
        ResetGeneratorBinding();
      }
    }

    #endregion PreconditionButtonsVisible

    #region ButtonEditPreconditionText

    public string ButtonEditPreconditionText
    {
      get { return btnEditPrecondition.Text; }
      set { btnEditPrecondition.Text = value; }
    }

    #endregion ButtonEditPreconditionText

    #region ButtonShowPreprocessorsText

    public string ButtonShowPreprocessorsText
    {
      get { return btnShowPreprocessors.Text; }
      set { btnShowPreprocessors.Text = value; }
    }

    #endregion ButtonShowPreprocessorsText

    #region ButtonRemovePreconditionVisible

    /// <summary>
    /// A pass-through to btnRemovePrecondition.Visible, so the getter reports whatever the mode and
    /// precondition setters last applied.
    /// </summary>
    public bool ButtonRemovePreconditionVisible
    {
      get { return btnRemovePrecondition.Visible; }
      set { btnRemovePrecondition.Visible = value; }
    }

    #endregion ButtonRemovePreconditionVisible

    #endregion -- Properties --

    #region -- Methods --

    #region -- Public --

    public void AddVariable(string name)
    {
      pshGeneratorSelector.Add(name);
    }

    public void EditVariableName(string name)
    {
      // Renames the button at the current selection, so a variable must be selected first.
      pshGeneratorSelector.SetButtonText(SelectedVariableIndex, name);
    }

    public void SetVariablePreviews(List<string> previews)
    {
      // The preview strings are handed to the selector bar as button descriptions.
      pshGeneratorSelector.SetButtonDescriptions(previews);
    }

    public void ShowEmptyGeneratorSettings()
    {
      // Disposing a child control also removes it from its parent's Controls. For that reason the
      // loop walks the list returned by GetListFromEnumerator rather than the live collection, and
      // then Clear empties whatever remains.
      foreach (var control in panGeneratorSettings.Controls.GetEnumerator().GetListFromEnumerator<Control>())
      {
        control.Dispose();
      }
      panGeneratorSettings.Controls.Clear();
    }


    public JavascriptDebuggerControlPresenter ShowJavascriptDebuggerControl()
    {
      // The debugger and the preprocessor editor are opened against TopForm, while the
      // type-specific editors below receive this control. Each Show… method returns the presenter
      // that NavigationManager hands back.
      return NavigationManager.Instance.ShowJavascriptDebuggerControl(this.TopForm, true);
    }

    public GeneratorPreprocessorEditorPresenter ShowGeneratorPreprocessorEditor(GeneratorModel data)
    {
      return NavigationManager.Instance.ShowGeneratorPreprocessorEditor(this.TopForm, data);
    }

    public GeneratorSettingsDateTimeControlPresenter ShowGeneratorSettingsDateTime()
    {
      return NavigationManager.Instance.ShowGeneratorSettingsDateTime(this);
    }

    public GeneratorSettingsTableControlPresenter ShowGeneratorSettingsTable()
    {
      return NavigationManager.Instance.ShowGeneratorSettingsTable(this);
    }

    public GeneratorSettingsSQLQueryControlPresenter ShowGeneratorSettingsSQLQuery()
    {
      return NavigationManager.Instance.ShowGeneratorSettingsSQLQuery(this);
    }

    public GeneratorSettingsNumericControlPresenter ShowGeneratorSettingsNumeric()
    {
      return NavigationManager.Instance.ShowGeneratorSettingsNumeric(this);
    }

    public GeneratorSettingsStringControlPresenter ShowGeneratorSettingsString()
    {
      return NavigationManager.Instance.ShowGeneratorSettingsString(this);
    }

    public GeneratorSettingsStaticControlPresenter ShowGeneratorSettingsStatic()
    {
      return NavigationManager.Instance.ShowGeneratorSettingsStatic(this);
    }

    public GeneratorSettingsLoremIpsumControlPresenter ShowGeneratorSettingsLoremIpsum()
    {
      return NavigationManager.Instance.ShowGeneratorSettingsLoremIpsum(this);
    }
    public GeneratorSettingsBooleanControlPresenter ShowGeneratorSettingsBoolean()
    {
      return NavigationManager.Instance.ShowGeneratorSettingsBoolean(this);
    }
    public GeneratorSettingsTextFileControlPresenter ShowGeneratorSettingsTextFile()
    {
      return NavigationManager.Instance.ShowGeneratorSettingsTextFile(this);
    }

    public GeneratorSettingsExcelFileControlPresenter ShowGeneratorSettingsExcelFile()
    {
      return NavigationManager.Instance.ShowGeneratorSettingsExcelFile(this);
    }

    public GeneratorSettingsSubstringControlPresenter ShowGeneratorSettingsSubstring()
    {
      return NavigationManager.Instance.ShowGeneratorSettingsSubstring(this);
    }

    public GeneratorSettingsEncryptionControlPresenter ShowGeneratorSettingsEncryption()
    {
      return NavigationManager.Instance.ShowGeneratorSettingsEncryption(this);
    }

    public GeneratorSettingsHL7FieldControlPresenter ShowGeneratorSettingsHL7Field()
    {
      return NavigationManager.Instance.ShowGeneratorSettingsHL7Field(this);
    }

    public GeneratorSettingsUnstructuredDataControlPresenter ShowGeneratorSettingsUnstructuredData()
    {
      return NavigationManager.Instance.ShowGeneratorSettingsUnstructuredData(this);
    }

    public GeneratorSettingsKeepOriginalControlPresenter ShowGeneratorSettingsKeepOriginal()
    {
      return NavigationManager.Instance.ShowGeneratorSettingsKeepOriginal(this);
    }
	  public GeneratorSettingsDirectoryListingControlPresenter ShowGeneratorSettingsDirectoryListing()
	  {
		  return NavigationManager.Instance.ShowGeneratorSettingsDirectoryListing(this);
	  }

    public GeneratorSettingsEnvironmentVariableControlPresenter ShowGeneratorSettingsEnvironmentVariable()
    {
      return NavigationManager.Instance.ShowGeneratorSettingsEnvironmentVariable(this);
    }

    public VariablePreviewControlPresenter ShowVariablePreview()
    {
      return NavigationManager.Instance.ShowVariablePreview(this);
    }

    void IBaseView.Show()
    {
      // The explicit IBaseView member forwards to the WinForms Control.Show of this control.
      this.Show();
    }

    #endregion -- Public --

    #region -- Protected --

    public void ShowGeneratorSettings(UserControl generatorSettings)
    {
      foreach (var control in panGeneratorSettings.Controls.GetEnumerator().GetListFromEnumerator<Control>())
      {
        control.Dispose();
      }
      panGeneratorSettings.Controls.Clear();

      if (generatorSettings != null)
      {
        // The environment-variable editor fills the panel. Every other editor docks to the top and
        // sizes to its content, so a tall editor makes the AutoScroll panel scroll instead of
        // stretching.
        bool dockInMiddle = generatorSettings is GeneratorSettingsEnvironmentVariableControl;
        generatorSettings.Dock = dockInMiddle ? DockStyle.Fill : DockStyle.Top;
        generatorSettings.AutoSize = true;
        generatorSettings.AutoSizeMode = AutoSizeMode.GrowAndShrink;
        // Passing null leaves the panel empty after the old editor has been disposed.
        panGeneratorSettings.Controls.Add(generatorSettings);
      }
    }

    public void AddVariablePreview(VariablePreviewControl variablePreview)
    {
      // Gives the preview column its 25 percent share beside the 75 percent generator column. This
      // happens even when variablePreview is null, in which case the column shows an empty tab
      // page.
      tlpMain.ColumnStyles[1].Width = 25;

      foreach (var control in tabPagePreview.Controls.GetEnumerator().GetListFromEnumerator<Control>())
      {
        control.Dispose();
      }
      tabPagePreview.Controls.Clear();

      if (variablePreview != null)
      {
        variablePreview.Dock = DockStyle.Fill;
        tabPagePreview.Controls.Add(variablePreview);
      }
    }

    protected void OnBasicMode_Clicked(object sender, EventArgs e)
    {
      // Each raise method checks for subscribers, so clicks with no listener are ignored rather
      // than throwing. The ?.Invoke form used below does the same.
      if (this.BasicMode_Clicked != null)
      {
        this.BasicMode_Clicked(sender, e);
      }
    }

    protected void OnAdvancedMode_Clicked(object sender, EventArgs e)
    {
      if (this.AdvancedMode_Clicked != null)
      {
        this.AdvancedMode_Clicked(sender, e);
      }
    }

    protected void OnShowPreprocessors_Clicked(object sender, EventArgs e)
    {
      if (this.ShowPreprocessors_Clicked != null)
      {
        this.ShowPreprocessors_Clicked(sender, e);
      }
    }

    protected void OnEditPrecondition_Clicked(object sender, CancelEventArgs e)
    {
      EditPrecondition_Clicked?.Invoke(sender, e);
    }

    protected void OnRemovePrecondition_Clicked(object sender, EventArgs e)
    {
      RemovePrecondition_Clicked?.Invoke(sender, e);
    }

    protected void OnGenerator_SelectionChanged(object sender, EventArgs e)
    {
      if (this.Generator_SelectionChanged != null)
      {
        this.Generator_SelectionChanged(sender, e);
      }
    }

    protected void OnGenerator_Add_Clicked(object sender, EventArgs e)
    {
      if (Generator_Add_Clicked != null)
      {
        Generator_Add_Clicked(sender, e);
      }
    }

    protected void OnGenerator_Remove_Clicked(object sender, IndexEventArgs e)
    {
      if (Generator_Remove_Clicked != null)
      {
        Generator_Remove_Clicked(sender, e);
      }
    }

    protected void OnGenerator_Index_Changed(object sender, IndexChangedEventArgs e)
    {
      if (Generator_Index_Changed != null)
      {
        Generator_Index_Changed(sender, e);
      }
    }

    protected void OnType_SelectionChaned(object sender, ObjectEventArgs e)
    {
      if (this.Type_SelectionChanged != null)
      {
        this.Type_SelectionChanged(sender, e);
      }
    }

    protected void OnFormat_Changed(object sender, EventArgs e)
    {
      if (this.Format_Changed != null)
      {
        this.Format_Changed(sender, e);
      }
    }

    #endregion -- Protected --

    #region -- Private --

    private void ResetTypeBinding()
    {
      if (this.SelectedVariable != null)
      {
        // Selects the combo entry whose VariableType equals the variable's type.
        cbxType.SelectedValue = this.SelectedVariable.Type;
      }
    }

    private void ClearGeneratorBinding()
    {
      // Mono keeps a binding removed from the box listening to it: it would write the box's next values into the
      // generator shown before.
      FormUtil.StopBindings(new Control[] { txtFormat });
      txtFormat.DataBindings.Clear();
      // Clearing the constraint keeps the previous generator's format rule from validating text
      // meant for the next one.
      txtFormat.ValidationConstraint = null;
    }

    private void ResetGeneratorBinding()
    {
      if (_generatorSettingMode == BasicAdvancedMode.Basic)
      {
        // The handler is detached before the old binding is cleared so that unbinding does not
        // surface as a Format_Changed event.
        txtFormat.PropertyChanged -= txtFormat_PropertyChanged;
      }

      ClearGeneratorBinding();

      if ((this.Generator != null) && (_generatorSettingMode == BasicAdvancedMode.Basic))
      {
        // With OnPropertyChanged, every change to the box's Value is written straight into the
        // generator's Format. Adding the binding also pushes the generator's current Format into
        // the box, which is why the handler is still detached at this point. For example, Basic
        // mode with a generator set binds the box, while Advanced mode or a null generator leaves
        // it unbound with no constraint.
        txtFormat.DataBindings.Add(CxValidationTextBox.PROPERTY_VALUE, this.Generator, GeneratorModel.PROPERTY_FORMAT, false, DataSourceUpdateMode.OnPropertyChanged);
        txtFormat.ValidationConstraint = Generator.FormatConstraint;
      }

      // Note: Must add this AFTER all of the bindings are complete
      if (_generatorSettingMode == BasicAdvancedMode.Basic)
      {
        // Reattached last so that only later edits to Value raise Format_Changed.
        txtFormat.PropertyChanged += txtFormat_PropertyChanged;
      } 
    }

    #endregion -- Private --

    #region -- Dispose --

    protected override void Dispose(bool disposing)
    {
      if (disposing)
      {
        try
        {
          // Handlers are removed from child controls before the hosted editors are disposed, so
          // events raised during teardown do not reach this view or the presenter.
          btnBasicMode.LinkClicked -= btnBasicMode_LinkClicked;
          btnAdvancedMode.LinkClicked -= btnAdvancedMode_LinkClicked;

          pshGeneratorSelector.SelectedIndexChanged -= pshGeneratorSelector_SelectedIndexChanged;
          pshGeneratorSelector.AddClicked -= pshGeneratorSelector_AddClicked;
          pshGeneratorSelector.RemoveClicked -= pshGeneratorSelector_RemoveClicked;
          pshGeneratorSelector.ButtonIndexChanged -= pshGeneratorSelector_ButtonIndexChanged;

          cbxType.SelectionChangeCommitted -= cbxType_SelectionChangeCommitted;
          cbxType.Enter -= cbxType_Enter_UnstructuredData;
          cbxType.Leave -= cbxType_Leave_UnstructuredData;

          txtFormat.PropertyChanged -= txtFormat_PropertyChanged;

          // The format binding is stopped and cleared so the box no longer writes into the last
          // generator.
          ClearGeneratorBinding();

          // Must unregister
          if (_presenter != null)
          {
            // Called only when a presenter was supplied, because the constructor accepts whatever
            // reference it is given.
            _presenter.UnregisterView();
          }

          // Must unreference control otherwise they will never get released
          foreach (var control in panGeneratorSettings.Controls.GetEnumerator().GetListFromEnumerator<Control>())
          {
            control.Dispose();
          }
          // The catch is empty, so a failure anywhere in the teardown above is swallowed. The
          // container and the base class are still disposed after it.
          panGeneratorSettings.Controls.Clear();
        }
        catch {}

        if (components != null)
        {
          components.Dispose();
        }
      }

      base.Dispose(disposing);
    }

    #endregion -- Dispose --

    #endregion -- Methods --
  }
}
