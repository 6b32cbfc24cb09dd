/*
 * Edits one generator's list of variables and its format string, switching between a basic mode
 * (one variable, empty format, no preprocessor or precondition) and an advanced mode, and shows
 * the settings control that fits the selected variable's type. View events arrive through the
 * handlers that RegisterView attaches. Most edits end in ResetDisplay or DisplayGeneratorSettings,
 * which rebuild the variable names, the mode and the type-specific child presenter. Child
 * presenters report edits back through GeneratorSettings_PropertyChanged; this class then
 * regenerates the example and forwards the event to its own subscribers. Examples are produced on
 * a background thread by a caller-supplied delegate and handed back to the view, while the second
 * DisplayData overload lists values through a variable preview presenter instead. RegisterView has
 * to run before DisplayData, because every path reads the generator and selection through the
 * view.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Text;
using System.Threading;
using Almevan.Shared.Entity;
using Almevan.Shared.Entity.JavascriptEngine;
using Almevan.Shared.Service;
using Almevan.Shared.Service.JavascriptEngine;
using Almevan.Shared.Util;

namespace Almevan.Shared.UI.Presentation
{
   /// <summary>
   /// Subclasses extend this presenter through the virtual members: RefreshDisplay,
   /// UnbindCurrentGeneratorSetting, SetCurrentGeneratorSettingsPresenter,
   /// DisplayUnknownGeneratorSettings and GetHL7FieldProviderLibraryDocument.
   /// </summary>
   public class GeneratorSettingsControlPresenter : PresenterBase
   {
      #region delegates

      /// <summary>
      /// The caller's example generator is invoked on a background thread in GenerateExampleThread,
      /// and its result reaches the view only through UpdateExample, which marshals the call to the
      /// view's thread when needed.
      /// </summary>
      public delegate GeneratorInstantiatedValue GenerateExampleThreadDelegate(Generator generator);

      #endregion
      #region fields
      /// <summary>
      /// Passed unchanged to the JavaScript debugger each time the precondition editor opens; this
      /// class never assigns it, so it stays null unless the owner sets it.
      /// </summary>
      public Func<string, IEnumerable<IJurassicJavascriptEngineContext>> GetPreconditionEditorJavascriptEngineContext;
      private IGeneratorSettingsControlView _view;
      private System.Resources.ResourceManager _resourceManager;
      /// <summary>
      /// Handed as is to the HL7 field settings model; nothing here assigns it, so it is null
      /// unless a subclass sets it.
      /// </summary>
      protected IGeneratorSettingsHL7FieldProvider _hL7FieldProvider;

      /// <summary>
      /// Holds data already loaded by the Excel-file control when that control is replaced, so the
      /// next Excel-file control can be seeded with it through ReuseExcelFileValues.
      /// </summary>
      private ExcelFileValues _loadedExcelFile;
      /// <summary>
      /// Same role as _loadedExcelFile for the table control, seeded through
      /// ReuseTableLibraryValues.
      /// </summary>
      private TableLibraryValues _loadedTableLibraries;

      /// <summary>
      /// Stays null when only the second DisplayData overload is used; GenerateExample then starts
      /// no thread.
      /// </summary>
      private GenerateExampleThreadDelegate _generateExampleThreadDelegate;
      /// <summary>
      /// Other generators offered to the Table, Excel-file and Substring settings (minus the one
      /// being edited) and to the variable preview; while null, an empty list is offered instead.
      /// </summary>
      private List<GeneratorModel> _generators;
      private List<DevelopmentEnvironment> _environments;
      private DevelopmentEnvironment _activeEnvironment;

      /// <summary>
      /// Forwarded as the sequence-continue flag to most type-specific models; only the first
      /// DisplayData overload changes it from true.
      /// </summary>
      private bool _sequenceContinueEnabled = true;
      private bool _canUseActualValue = false;

      /// <summary>
      /// After DisplayGeneratorSettings shows a control, at most one of these fields is non-null:
      /// the one for the selected variable's type.
      /// </summary>
      private GeneratorSettingsDateTimeControlPresenter _generatorSettingsDateTimeControlPresenter = null;
      private GeneratorSettingsSQLQueryControlPresenter _generatorSettingsSQLQueryControlPresenter = null;
      private GeneratorSettingsTableControlPresenter _generatorSettingsTableControlPresenter = null;
      private GeneratorSettingsNumericControlPresenter _generatorSettingsNumericControlPresenter = null;
      private GeneratorSettingsStringControlPresenter _generatorSettingsStringControlPresenter = null;
      private GeneratorSettingsStaticControlPresenter _generatorSettingsStaticControlPresenter = null;
      private GeneratorSettingsLoremIpsumControlPresenter _generatorSettingsLoremIpsumControlPresenter = null;
      private GeneratorSettingsBooleanControlPresenter _generatorSettingsBooleanControlPresenter = null;
      private GeneratorSettingsTextFileControlPresenter _generatorSettingsTextFileControlPresenter = null;
      private GeneratorSettingsExcelFileControlPresenter _generatorSettingsExcelFileControlPresenter = null;
      private GeneratorSettingsSubstringControlPresenter _generatorSettingsSubstringControlPresenter = null;
      private GeneratorSettingsEncryptionControlPresenter _generatorSettingsEncryptionControlPresenter = null;
      private GeneratorSettingsHL7FieldControlPresenter _generatorSettingsHL7FieldControlPresenter = null;
      private GeneratorSettingsUnstructuredDataControlPresenter _generatorSettingsUnstructuredDataControlPresenter = null;
      private GeneratorSettingsKeepOriginalControlPresenter _generatorSettingsKeepOriginalControlPresenter = null;
      private GeneratorSettingsDirectoryListingControlPresenter _generatorSettingsDirectoryListingControlPresenter = null;
      private GeneratorSettingsEnvironmentVariableControlPresenter _generatorSettingsEnvironmentVariableControlPresenter = null;
      /// <summary>
      /// Set only by the second DisplayData overload; when present, GenerateExample lists preview
      /// values through it.
      /// </summary>
      private VariablePreviewControlPresenter _variablePreviewControlPresenter = null;

      #endregion

      #region events
      /// <summary>
      /// Raised for edits made here (variables added, removed, moved, type changed) and for edits
      /// forwarded from the child presenters.
      /// </summary>
      public event EventHandler<PropertyChangedEventArgs> GeneratorSettings_PropertyChanged;
      /// <summary>
      /// Raised before the precondition editor opens; a subscriber that sets Cancel stops the
      /// editor from opening, and then no default precondition is created.
      /// </summary>
      public event EventHandler<CancelEventArgs> EditPrecondition_Clicked;
      #endregion

      #region overridables
      public void RegisterView(IGeneratorSettingsControlView view, System.Resources.ResourceManager resourceManager)
      {
         try
         {
            // The base registration runs first, and events are subscribed only when it accepted
            // the view; any exception is routed to ManageException instead of reaching the caller.
            base.RegisterView(view, resourceManager);
            if (IsViewRegistered)
            {
               _view = view;
               _resourceManager = resourceManager;
               _view.BasicMode_Clicked += View_BasicMode_Clicked;
               _view.AdvancedMode_Clicked += View_AdvancedMode_Clicked;
               _view.ShowPreprocessors_Clicked += View_ShowPreprocessors_Clicked;
               _view.EditPrecondition_Clicked += View_EditPrecondition_Clicked;
               _view.RemovePrecondition_Clicked += View_RemovePrecondition_Clicked;
               _view.Generator_SelectionChanged += View_Generator_SelectionChanged;
               _view.Generator_Add_Clicked += View_Generator_Add_Clicked;
               _view.Generator_Remove_Clicked += View_Generator_Remove_Clicked;
               _view.Generator_Index_Changed += View_Generator_Index_Changed;
               _view.Type_SelectionChanged += View_Type_SelectionChanged;
               _view.Format_Changed += View_Format_Changed;
            }
         }
         catch (Exception ex)
         {
            ManageException(ErrorType.ApplicationError, ex);
         }
      }

      /// <summary>
      /// Detaches the same handlers RegisterView attached, then unhooks this presenter from the
      /// current child presenter; the empty catch means teardown never throws to the caller.
      /// </summary>
      public void UnregisterView()
      {
         try
         {
            if (_view != null)
            {
               _view.BasicMode_Clicked -= View_BasicMode_Clicked;
               _view.AdvancedMode_Clicked -= View_AdvancedMode_Clicked;
               _view.ShowPreprocessors_Clicked -= View_ShowPreprocessors_Clicked;
               _view.EditPrecondition_Clicked -= View_EditPrecondition_Clicked;
               _view.RemovePrecondition_Clicked -= View_RemovePrecondition_Clicked;
               _view.Generator_SelectionChanged -= View_Generator_SelectionChanged;
               _view.Generator_Add_Clicked -= View_Generator_Add_Clicked;
               _view.Generator_Remove_Clicked -= View_Generator_Remove_Clicked;
               _view.Generator_Index_Changed -= View_Generator_Index_Changed;
               _view.Type_SelectionChanged -= View_Type_SelectionChanged;
               _view.Format_Changed -= View_Format_Changed;
            }
            UnbindCurrentGeneratorSetting();
         }
         catch { }
      }

      /// <summary>
      /// Used when the caller can compute examples. The delegate and both flags are stored before
      /// ResetDisplay, because DisplayGeneratorSettings passes them into the child models; the
      /// example area is shown only when a delegate was given.
      /// </summary>
      public void DisplayData(GeneratorModel generator, List<VariableType> variableTypes,
                              bool showSequenceContinueSetting, bool canUseActualValue, bool canSetPrecondition, GenerateExampleThreadDelegate generateExampleThreadDelegate)
      {
         try
         {
            _generateExampleThreadDelegate = generateExampleThreadDelegate;
            _sequenceContinueEnabled = showSequenceContinueSetting;
            _canUseActualValue = canUseActualValue;
            _view.PreconditionButtonsVisible = canSetPrecondition;
            _view.ExampleVisible = _generateExampleThreadDelegate != null;
            _view.VariableTypes = variableTypes;
            _view.Generator = generator;
            ResetDisplay();
         }
         catch (Exception ex)
         {
            ManageException(ErrorType.ApplicationError, ex);
         }
      }

      /// <summary>
      /// Used for variable preview: keeps the other generators and the environments for the Table,
      /// Excel-file, Substring and EnvironmentVariable settings, hides the example area, and
      /// obtains the preview presenter before ResetDisplay so its first GenerateExample already
      /// lists preview values. Unlike the other overload it has no try/catch, so exceptions reach
      /// the caller.
      /// </summary>
      public void DisplayData(GeneratorModel generator, List<VariableType> variableTypes,
                              List<GeneratorModel> generators, List<DevelopmentEnvironment> environments, DevelopmentEnvironment activeEnvironment)
      {
         _generators = generators;
         _environments = environments;
         _activeEnvironment = activeEnvironment;

         _view.ExampleVisible = false;
         _view.VariableTypes = variableTypes;
         _view.Generator = generator;
         _variablePreviewControlPresenter = _view.ShowVariablePreview();
         ResetDisplay();
      }

      /// <summary>
      /// Calls RefreshDisplay on each listed child presenter that is non-null; after
      /// DisplayGeneratorSettings that is at most the one for the selected type.
      /// </summary>
      public virtual void RefreshDisplay()
      {
         if (_generatorSettingsDateTimeControlPresenter != null)
         {
            _generatorSettingsDateTimeControlPresenter.RefreshDisplay();
         }
         if (_generatorSettingsSQLQueryControlPresenter != null)
         {
            _generatorSettingsSQLQueryControlPresenter.RefreshDisplay();
         }
         if (_generatorSettingsTableControlPresenter != null)
         {
            _generatorSettingsTableControlPresenter.RefreshDisplay();
         }
         if (_generatorSettingsNumericControlPresenter != null)
         {
            _generatorSettingsNumericControlPresenter.RefreshDisplay();
         }
         if (_generatorSettingsStringControlPresenter != null)
         {
            _generatorSettingsStringControlPresenter.RefreshDisplay();
         }
         if (_generatorSettingsStaticControlPresenter != null)
         {
            _generatorSettingsStaticControlPresenter.RefreshDisplay();
         }
         if (_generatorSettingsLoremIpsumControlPresenter != null)
         {
            _generatorSettingsLoremIpsumControlPresenter.RefreshDisplay();
         }
         if (_generatorSettingsBooleanControlPresenter != null)
         {
            _generatorSettingsBooleanControlPresenter.RefreshDisplay();
         }
         if (_generatorSettingsTextFileControlPresenter != null)
         {
            _generatorSettingsTextFileControlPresenter.RefreshDisplay();
         }
         if (_generatorSettingsExcelFileControlPresenter != null)
         {
            _generatorSettingsExcelFileControlPresenter.RefreshDisplay();
         }
         if (_generatorSettingsSubstringControlPresenter != null)
         {
            _generatorSettingsSubstringControlPresenter.RefreshDisplay();
         }
         if (_generatorSettingsEncryptionControlPresenter != null)
         {
            _generatorSettingsEncryptionControlPresenter.RefreshDisplay();
         }
         if (_generatorSettingsHL7FieldControlPresenter != null)
         {
            _generatorSettingsHL7FieldControlPresenter.RefreshDisplay();
         }
         if (_generatorSettingsUnstructuredDataControlPresenter != null)
         {
            _generatorSettingsUnstructuredDataControlPresenter.RefreshDisplay();
         }
         if (_generatorSettingsKeepOriginalControlPresenter != null)
         {
            _generatorSettingsKeepOriginalControlPresenter.RefreshDisplay();
         }
         if (_generatorSettingsDirectoryListingControlPresenter != null)
         {
            _generatorSettingsDirectoryListingControlPresenter.RefreshDisplay();
         }
      }
      #endregion

      #region Menus_Click
      private void View_BasicMode_Clicked(object sender, EventArgs e)
      {
         try
         {
            //message
            String format = _view.Generator.Format;
            if (!String.IsNullOrEmpty(format) &&
                format != "{0}" ||
                _view.Generator.Variables.Count > 1 ||
                _view.Generator.ContainsPreprocessor ||
                _view.Generator.ContainsPrecondition)
            {
               string title = ResourceUtil.GetResource(_resourceManager, "ttlGeneratorSettingsControl_SwitchToBasicModeQuestion");
               string message = ResourceUtil.GetResource(_resourceManager, "lblGeneratorSettingsControl_SwitchToBasicModeQuestion");
               QuestionMessage questionMessage = new QuestionMessage(title, message, MessageBoxButton.YesNo);
               if (_view.ShowQuestion(questionMessage) != System.Windows.Forms.DialogResult.Yes)
               {
                  return;
               }
            }
            // These removals run only after the user answered Yes, or when the check above found
            // nothing that would be lost.
            if (_view.Generator.ContainsPreprocessor)
            {
               _view.Generator.Preprocessors = null;
            }
            // Basic mode keeps only the first variable; for example three variables become just
            // the one at index 0, and the others with their settings are discarded.
            if (_view.Generator.Variables.Count > 1)
            {
               Variable variable = _view.Generator.Variables.FirstOrDefault();
               _view.Generator.Variables.Clear();
               _view.Generator.Variables.Add(variable);
            }
            if (_view.Generator.ContainsPrecondition)
            {
               _view.Generator.Precondition = null;
            }
            // An empty format is what ResetDisplay reads as basic mode, so after these removals it
            // selects Basic unless something above was kept.
            _view.Generator.Format = string.Empty;

            ResetDisplay();
         }
         catch (Exception ex)
         {
            ManageException(ErrorType.ApplicationError, ex);
         }
      }

      private void View_AdvancedMode_Clicked(object sender, EventArgs e)
      {
         try
         {
            //message
            if (_view.SelectedVariable != null &&
                _view.SelectedVariable.Type == VariableType.UnstructuredData)
            {
               string title = ResourceUtil.GetResource(_resourceManager, "ttlGeneratorSettingsControl_ChangeTypeToUnstructuredData");
               string message = ResourceUtil.GetResource(_resourceManager, "lblGeneratorSettingsControl_ChangeTypeToUnstructuredData");
               var warningMessage = new WarningMessage(title, message);
               _view.ShowWarning(warningMessage);
               return;
            }

            // Passes the last variable index, so with one variable and an empty format index 0 is
            // requested. The mode is switched directly, without ResetDisplay, so the settings
            // control and example are left as they are.
            _view.Generator.Format = StringUtil.AddMissingFormatArgument(_view.Generator.Format, _view.Generator.Variables.Count - 1);
            ChangeGeneratorSettingMode(BasicAdvancedMode.Advanced);
         }
         catch (Exception ex)
         {
            ManageException(ErrorType.ApplicationError, ex);
         }
      }

      private void View_ShowPreprocessors_Clicked(object sender, EventArgs e)
      {
         try
         {
            // The editor works on the current generator; its result is applied only in
            // GeneratorPreprocessorEditorPresenter_Close, which also removes this subscription
            // again.
            GeneratorPreprocessorEditorPresenter generatorPreprocessorEditorPresenter = _view.ShowGeneratorPreprocessorEditor(_view.Generator);
            generatorPreprocessorEditorPresenter.Close += GeneratorPreprocessorEditorPresenter_Close;
         }
         catch (Exception ex)
         {
            ManageException(ErrorType.ApplicationError, ex);
         }
      }

      private void View_EditPrecondition_Clicked(object sender, CancelEventArgs e)
      {
         try
         {
            // External subscribers see the click first and can veto the editor through Cancel.
            EditPrecondition_Clicked?.Invoke(sender, e);
            if (e.Cancel)
            {
               return;
            }
            
            // Without a precondition, a default one whose script calls callback(true) is created,
            // and the button text and remove button are updated so the controls match the new
            // state before the editor opens.
            if (!_view.Generator.ContainsPrecondition)
            {
               _view.Generator.Precondition = new JsScript { Script = "callback(true);" };
               _view.ButtonEditPreconditionText = ResourceUtil.GetResource(_resourceManager, "lblGeneratorSettingsControl_EditPrecondition");
               _view.ButtonRemovePreconditionVisible = true;
            }
            // A new JurassicJavascriptEngineService is created each time the editor opens, and the
            // debugger is given the generator's Precondition object.
            JavascriptDebuggerControlPresenter javascriptDebuggerControlPresenter = _view.ShowJavascriptDebuggerControl();
            javascriptDebuggerControlPresenter.Initialize(new JurassicJavascriptEngineService(), GetPreconditionEditorJavascriptEngineContext);
            javascriptDebuggerControlPresenter.DisplayData(_view.Generator.Precondition);
         }
         catch (Exception ex)
         {
            ManageException(ErrorType.ApplicationError, ex);
         }
      }

      private void View_RemovePrecondition_Clicked(object sender, EventArgs e)
      {
         try
         {
            // Any answer other than Yes leaves the precondition, the button text and the remove
            // button unchanged.
            string title = ResourceUtil.GetResource(_resourceManager, "ttlGeneratorSettingsControl_RemovePreconditionQuestion");
            string message = ResourceUtil.GetResource(_resourceManager, "lblGeneratorSettingsControl_RemovePreconditionQuestion");
            QuestionMessage questionMessage = new QuestionMessage(title, message, MessageBoxButton.YesNo);
            if (_view.ShowQuestion(questionMessage) != System.Windows.Forms.DialogResult.Yes)
            {
               return;
            }

            // After removal the edit button reverts to its "add" text and the remove button is
            // hidden, mirroring what View_EditPrecondition_Clicked sets when it creates one.
            _view.Generator.Precondition = null;
            _view.ButtonEditPreconditionText = ResourceUtil.GetResource(_resourceManager, "lblGeneratorSettingsControl_AddPrecondition");
            _view.ButtonRemovePreconditionVisible = false;
         }
         catch (Exception ex)
         {
            ManageException(ErrorType.ApplicationError, ex);
         }
      }
      #endregion

      #region Generator_Clicked()
      private void View_Generator_SelectionChanged(object sender, EventArgs e)
      {
         try
         {
             // ResetDisplay and DisplayGeneratorSettings detach this handler while they rebuild
             // the list, so their own selection updates do not re-enter here.
             DisplayGeneratorSettings();
         }
         catch (Exception ex)
         {
            ManageException(ErrorType.ApplicationError, ex);
         }
      }

      private void View_Generator_Add_Clicked(object sender, EventArgs e)
      {
         try
         {
            //message
            if (_view.SelectedVariable != null &&
                _view.SelectedVariable.Type == VariableType.UnstructuredData)
            {
               string title = ResourceUtil.GetResource(_resourceManager, "ttlGeneratorSettingsControl_ChangeTypeToUnstructuredData");
               string message = ResourceUtil.GetResource(_resourceManager, "lblGeneratorSettingsControl_ChangeTypeToUnstructuredData");
               var warningMessage = new WarningMessage(title, message);
               _view.ShowWarning(warningMessage);
               return;
            }
            // New variables always start as StringVariable; the user changes the type afterwards
            // through View_Type_SelectionChanged.
            var variable = new StringVariable();
            _view.Generator.Variables.Add(variable);
            var newIndex = _view.Generator.Variables.Count - 1;
            // The format is extended only when it is non-empty; in basic mode it stays empty. With
            // variables 0 and 1 already present, newIndex is 2 and the new list entry ends with "
            // {2}".
            if (!String.IsNullOrEmpty(_view.Generator.Format))
            {
               _view.Generator.Format = StringUtil.AddMissingFormatArgument(_view.Generator.Format, newIndex);
            }
            _view.AddVariable(GetGeneratorDisplayNameForIndex(VariableType.String, newIndex));
            _view.SelectedVariableIndex = newIndex;
            OnGeneratorSettings_PropertyChanged(_view.Generator, new PropertyChangedEventArgs("Variables"));
         }
         catch (Exception ex)
         {
            ManageException(ErrorType.ApplicationError, ex);
         }
      }

      private void View_Generator_Remove_Clicked(object sender, IndexEventArgs e)
      {
         try
         {
            // The index comes from the view's event and is not range-checked here; an invalid one
            // throws and is routed to ManageException.
            _view.Generator.Variables.RemoveAt(e.Index);
            if (!String.IsNullOrEmpty(_view.Generator.Format))
            {
               // The index passed is Count after removal, which is the old last index, not
               // e.Index; removing index 0 of three variables passes 2. If only "{0}" remains, the
               // format is cleared so ResetDisplay can later treat the generator as basic.
               var format = StringUtil.RemoveFormatArgument(_view.Generator.Format, _view.Generator.Variables.Count);
               _view.Generator.Format = format == "{0}" ? string.Empty : format;
            }
            // Names are rebuilt because every later variable's position, and so its "{n}" suffix,
            // moved down by one.
            UpdateGeneratorsNames();
            OnGeneratorSettings_PropertyChanged(_view.Generator, new PropertyChangedEventArgs("Variables"));
            DisplayGeneratorSettings();
         }
         catch (Exception ex)
         {
            ManageException(ErrorType.ApplicationError, ex);
         }
      }

      private void View_Generator_Index_Changed(object sender, IndexChangedEventArgs e)
      {
         try
         {
            if (e != null)
            {
               var variables = _view.Generator.Variables;
               // The move is done only when both indices lie inside the list and differ; anything
               // else is ignored without a message.
               if (variables != null &&
                   e.OldIndex != e.NewIndex &&
                   e.OldIndex >= 0 &&
                   e.NewIndex >= 0 &&
                   e.OldIndex < variables.Count &&
                   e.NewIndex < variables.Count)
               {
                  var variable = variables[e.OldIndex];
                  variables.RemoveAt(e.OldIndex);
                  // After RemoveAt the list is one shorter, so a move to the old last slot
                  // appends. With three variables, moving 0 to 2 leaves two items and Add puts it
                  // at the end; moving 2 to 0 inserts it at the front.
                  if (e.NewIndex < variables.Count)
                  {
                     variables.Insert(e.NewIndex, variable);
                  }
                  else
                  {
                     variables.Add(variable);
                  }
                  // The format is not rewritten, so each "{n}" placeholder now refers to whichever
                  // variable sits at position n after the move; names and example are rebuilt to
                  // show that.
                  UpdateGeneratorsNames();
                  GenerateExample();
                  OnGeneratorSettings_PropertyChanged(_view.Generator, new PropertyChangedEventArgs("Variables"));
               }
            }
         }
         catch (Exception ex)
         {
            ManageException(ErrorType.ApplicationError, ex);
         }
      }

      private void View_Type_SelectionChanged(object sender, ObjectEventArgs e)
      {
         try
         {
            var type = (VariableType)e.Object;
            // When the chosen type equals the current one, no replacement happens, but the
            // UnstructuredData check below and the Type event still run.
            if (_view.SelectedVariable.Type != type)
            {
               // The old variable is replaced at the same position by a default instance of the
               // new type, so all its settings are lost; IndexOf finds the selected variable with
               // the list's Equals comparison.
               var variable = Variable.GetDefaultInstance(type);
               var index = _view.Generator.Variables.IndexOf(_view.SelectedVariable);
               _view.Generator.Variables[index] = variable;

               _view.EditVariableName(GetGeneratorDisplayNameForIndex(type, index));
               _view.SelectedVariable = variable;
               DisplayGeneratorSettings();
               GenerateExample();
            }

            // UnstructuredData must stand alone: with several variables the user is informed and
            // the list becomes a single fresh UnstructuredDataVariable, dropping the one just
            // created. The format is cleared in every case, and ResetDisplay then picks Basic
            // unless a preprocessor or precondition exists.
            if (_view.SelectedVariable != null &&
                _view.SelectedVariable.Type == VariableType.UnstructuredData)
            {
               var variables = _view.Generator.Variables;
               if (variables.Count > 1)
               {
                  string title = ResourceUtil.GetResource(_resourceManager, "ttlGeneratorSettingsControl_ChangeTypeToUnstructuredData");
                  string message = ResourceUtil.GetResource(_resourceManager, "lblGeneratorSettingsControl_ChangeTypeToUnstructuredData");
                  var informationMessage = new InformationMessage(title, message);
                  _view.ShowInformation(informationMessage);
                  variables.Clear();
                  variables.Add(new UnstructuredDataVariable());
               }
               _view.Generator.Format = String.Empty;
               ResetDisplay();
            }

            // Raised with the selected variable as sender whether or not the type actually
            // changed.
            OnGeneratorSettings_PropertyChanged(_view.SelectedVariable, new PropertyChangedEventArgs("Type"));
         }
         catch(Exception exception)
         {
            ManageException(ErrorType.ApplicationError, exception);
         }
      }

      private void View_Format_Changed(object sender, EventArgs e)
      {
         try
         {
            // Only the example is regenerated; the mode is not recomputed on a format edit.
            GenerateExample();
         }
         catch (Exception ex)
         {
            ManageException(ErrorType.ApplicationError, ex);
         }
      }

      /// <summary>
      /// Protected so subclasses can attach it to further child presenters; the example is
      /// regenerated before the event is forwarded, so subscribers run after the example thread has
      /// started.
      /// </summary>
      protected void GeneratorSettingsPresenter_GeneratorSettings_PropertyChanged(object sender, PropertyChangedEventArgs e)
      {
         try
         {
            GenerateExample();
            OnGeneratorSettings_PropertyChanged(sender, e);
         }
         catch (Exception ex)
         {
            ManageException(ErrorType.ApplicationError, ex);
         }
      }

      /// <summary>
      /// The table, text-file and Excel-file controls raise this when the preview must change
      /// without a property edit; only the example is regenerated and no event is forwarded.
      /// </summary>
      private void GeneratorSettingsPresenter_RefreshPreview_Needed(object sender, EventArgs e)
      {
         try
         {
            GenerateExample();
         }
         catch (Exception ex)
         {
            ManageException(ErrorType.ApplicationError, ex);
         }
      }

      #endregion

      #region GeneratorPreprocessorEditorView_Clicked()

      private void GeneratorPreprocessorEditorPresenter_Close(object sender, GeneratorPreprocessorEditorEventArgs e)
      {
         try
         {
            // The subscription is removed even when the editor returns no result, so each opened
            // editor calls back here at most once.
            var presenter = sender as GeneratorPreprocessorEditorPresenter;
            if (presenter != null)
            {
               presenter.Close -= GeneratorPreprocessorEditorPresenter_Close;
            }
            if (e != null &&
                e.GeneratorPreprocessorEditor != null)
            {
               // Preprocessors are applied only when the editor supplied its model; the button
               // text then shows the new count and the example is regenerated.
               _view.Generator.GetObjectFromModel().Preprocessors = e.GeneratorPreprocessorEditor.GetObjectFromModel();
               UpdateButtonShowPreprocessorsText();
               GenerateExample();
            }
         }
         catch (Exception ex)
         {
            ManageException(ErrorType.ApplicationError, ex);
         }
      }
      #endregion
      #region methods

      protected void OnGeneratorSettings_PropertyChanged(object sender, PropertyChangedEventArgs e)
      {
         // Subscribers are called only when at least one exists.
         if (GeneratorSettings_PropertyChanged != null)
         {
            GeneratorSettings_PropertyChanged(sender, e);
         }
      }

      /// <summary>
      /// The base returns null, which makes the table settings read-only in
      /// DisplayGeneratorSettings; a subclass overrides this to supply a library.
      /// </summary>
      protected virtual LibraryDocument GetHL7FieldProviderLibraryDocument()
      {
         return null;
      }

      /// <summary>
      /// Only removes this presenter's handlers from the child presenters that are non-null; the
      /// instances stay in their fields until SetCurrentGeneratorSettingsPresenter clears them. The
      /// text-file and Excel-file presenters also lose their RefreshPreview_Needed handler.
      /// </summary>
      protected virtual void UnbindCurrentGeneratorSetting()
      {
         if (_generatorSettingsDateTimeControlPresenter != null)
         {
            _generatorSettingsDateTimeControlPresenter.GeneratorSettings_PropertyChanged -= GeneratorSettingsPresenter_GeneratorSettings_PropertyChanged;
         }
         if (_generatorSettingsSQLQueryControlPresenter != null)
         {
            _generatorSettingsSQLQueryControlPresenter.GeneratorSettings_PropertyChanged -= GeneratorSettingsPresenter_GeneratorSettings_PropertyChanged;
         }
         if (_generatorSettingsTableControlPresenter != null)
         {
            _generatorSettingsTableControlPresenter.GeneratorSettings_PropertyChanged -= GeneratorSettingsPresenter_GeneratorSettings_PropertyChanged;
         }
         if (_generatorSettingsNumericControlPresenter != null)
         {
            _generatorSettingsNumericControlPresenter.GeneratorSettings_PropertyChanged -= GeneratorSettingsPresenter_GeneratorSettings_PropertyChanged;
         }
         if (_generatorSettingsStringControlPresenter != null)
         {
            _generatorSettingsStringControlPresenter.GeneratorSettings_PropertyChanged -= GeneratorSettingsPresenter_GeneratorSettings_PropertyChanged;
         }
         if (_generatorSettingsStaticControlPresenter != null)
         {
            _generatorSettingsStaticControlPresenter.GeneratorSettings_PropertyChanged -= GeneratorSettingsPresenter_GeneratorSettings_PropertyChanged;
         }
         if (_generatorSettingsLoremIpsumControlPresenter != null)
         {
            _generatorSettingsLoremIpsumControlPresenter.GeneratorSettings_PropertyChanged -= GeneratorSettingsPresenter_GeneratorSettings_PropertyChanged;
         }
         if (_generatorSettingsBooleanControlPresenter != null)
         {
            _generatorSettingsBooleanControlPresenter.GeneratorSettings_PropertyChanged -= GeneratorSettingsPresenter_GeneratorSettings_PropertyChanged;
         }
         if (_generatorSettingsTextFileControlPresenter != null)
         {
            _generatorSettingsTextFileControlPresenter.GeneratorSettings_PropertyChanged -= GeneratorSettingsPresenter_GeneratorSettings_PropertyChanged;
            _generatorSettingsTextFileControlPresenter.RefreshPreview_Needed -= GeneratorSettingsPresenter_RefreshPreview_Needed;
         }
         if (_generatorSettingsExcelFileControlPresenter != null)
         {
            _generatorSettingsExcelFileControlPresenter.GeneratorSettings_PropertyChanged -= GeneratorSettingsPresenter_GeneratorSettings_PropertyChanged;
            _generatorSettingsExcelFileControlPresenter.RefreshPreview_Needed -= GeneratorSettingsPresenter_RefreshPreview_Needed;
         }
         if (_generatorSettingsSubstringControlPresenter != null)
         {
            _generatorSettingsSubstringControlPresenter.GeneratorSettings_PropertyChanged -= GeneratorSettingsPresenter_GeneratorSettings_PropertyChanged;
         }
         if (_generatorSettingsEncryptionControlPresenter != null)
         {
            _generatorSettingsEncryptionControlPresenter.GeneratorSettings_PropertyChanged -= GeneratorSettingsPresenter_GeneratorSettings_PropertyChanged;
         }
         if (_generatorSettingsHL7FieldControlPresenter != null)
         {
            _generatorSettingsHL7FieldControlPresenter.GeneratorSettings_PropertyChanged -= GeneratorSettingsPresenter_GeneratorSettings_PropertyChanged;
         }
         if (_generatorSettingsUnstructuredDataControlPresenter != null)
         {
            _generatorSettingsUnstructuredDataControlPresenter.GeneratorSettings_PropertyChanged -= GeneratorSettingsPresenter_GeneratorSettings_PropertyChanged;
         }
         if (_generatorSettingsKeepOriginalControlPresenter != null)
         {
            _generatorSettingsKeepOriginalControlPresenter.GeneratorSettings_PropertyChanged -= GeneratorSettingsPresenter_GeneratorSettings_PropertyChanged;
         }
         if (_generatorSettingsDirectoryListingControlPresenter != null)
         {
            _generatorSettingsDirectoryListingControlPresenter.GeneratorSettings_PropertyChanged -= GeneratorSettingsPresenter_GeneratorSettings_PropertyChanged;
         }
         if (_generatorSettingsEnvironmentVariableControlPresenter != null)
         {
            _generatorSettingsEnvironmentVariableControlPresenter.GeneratorSettings_PropertyChanged -= GeneratorSettingsPresenter_GeneratorSettings_PropertyChanged;
         }
      }

      /// <summary>
      /// Keeps the field matching variableType and sets every other field to null. With null, each
      /// lifted comparison on the nullable enum is false, so every field is cleared, which is how
      /// DisplayGeneratorSettings calls it.
      /// </summary>
      protected virtual void SetCurrentGeneratorSettingsPresenter(VariableType? variableType)
      {
         _generatorSettingsDateTimeControlPresenter = (variableType == VariableType.DateTime) ? _generatorSettingsDateTimeControlPresenter : null;
         _generatorSettingsSQLQueryControlPresenter = (variableType == VariableType.SQLQuery) ? _generatorSettingsSQLQueryControlPresenter : null;
         _generatorSettingsTableControlPresenter = (variableType == VariableType.Table) ? _generatorSettingsTableControlPresenter : null;
         _generatorSettingsNumericControlPresenter = (variableType == VariableType.Numeric) ? _generatorSettingsNumericControlPresenter : null;
         _generatorSettingsStringControlPresenter = (variableType == VariableType.String) ? _generatorSettingsStringControlPresenter : null;
         _generatorSettingsStaticControlPresenter = (variableType == VariableType.Static) ? _generatorSettingsStaticControlPresenter : null;
         _generatorSettingsLoremIpsumControlPresenter = (variableType == VariableType.LoremIpsum) ? _generatorSettingsLoremIpsumControlPresenter : null;
         _generatorSettingsBooleanControlPresenter = (variableType == VariableType.Boolean) ? _generatorSettingsBooleanControlPresenter : null;
         _generatorSettingsTextFileControlPresenter = (variableType == VariableType.TextFile) ? _generatorSettingsTextFileControlPresenter : null;
         _generatorSettingsExcelFileControlPresenter = (variableType == VariableType.ExcelFile) ? _generatorSettingsExcelFileControlPresenter : null;
         _generatorSettingsSubstringControlPresenter = (variableType == VariableType.Substring) ? _generatorSettingsSubstringControlPresenter : null;
         _generatorSettingsEncryptionControlPresenter = (variableType == VariableType.EncryptValue) ? _generatorSettingsEncryptionControlPresenter : null;
         _generatorSettingsHL7FieldControlPresenter = (variableType == VariableType.HL7Field) ? _generatorSettingsHL7FieldControlPresenter : null;
         _generatorSettingsUnstructuredDataControlPresenter = (variableType == VariableType.UnstructuredData) ? _generatorSettingsUnstructuredDataControlPresenter : null;
         _generatorSettingsKeepOriginalControlPresenter = (variableType == VariableType.KeepOriginal) ? _generatorSettingsKeepOriginalControlPresenter : null;
         _generatorSettingsDirectoryListingControlPresenter = (variableType == VariableType.DirectoryListing) ? _generatorSettingsDirectoryListingControlPresenter : null;
         _generatorSettingsEnvironmentVariableControlPresenter = (variableType == VariableType.EnvironmentVariable) ? _generatorSettingsEnvironmentVariableControlPresenter : null;
      }

      /// <summary>
      /// Fallback for a variable type that DisplayGeneratorSettings has no case for; subclasses can
      /// override it to show settings for further types.
      /// </summary>
      protected virtual void DisplayUnknownGeneratorSettings()
      {
         _view.ShowEmptyGeneratorSettings();
      }

      private void ResetDisplay()
      {
         String format = _view.Generator.Format;
         var variables = _view.Generator.Variables;
         //adding default value
         var validFormat = format;
         // With several variables or a preprocessor, the format is passed the last variable index,
         // e.g. 2 for three variables. Otherwise a format of exactly "{0}" is dropped, because one
         // variable needs no format.
         if (variables.Count > 1 || _view.Generator.ContainsPreprocessor)
         {
            validFormat = StringUtil.AddMissingFormatArgument(format, variables.Count - 1);
         }
         else if (format == "{0}")
         {
            validFormat = string.Empty;
         }

         // The generator's format is written back only when normalization changed it.
         if (validFormat != format)
         {
            format = validFormat;
            _view.Generator.Format = validFormat;
         }
         _view.ButtonEditPreconditionText = ResourceUtil.GetResource(_resourceManager, _view.Generator.ContainsPrecondition ? "lblGeneratorSettingsControl_EditPrecondition":"lblGeneratorSettingsControl_AddPrecondition");
         // The selection handler is detached while the names are refilled so the list update
         // cannot run DisplayGeneratorSettings; it runs once explicitly further down.
         _view.Generator_SelectionChanged -= View_Generator_SelectionChanged;
         UpdateGeneratorsNames();
         UpdateButtonShowPreprocessorsText();
         _view.Generator_SelectionChanged += View_Generator_SelectionChanged;

         // Basic only when the normalized format is empty, there is at most one variable and
         // neither preprocessor nor precondition exists. For example, one variable with format
         // "{0}" was normalized to empty above and so shows as Basic.
         BasicAdvancedMode mode = String.IsNullOrEmpty(format) &&
                                  variables.Count <= 1 &&
                                  !(_view.Generator.ContainsPreprocessor ||
                                    _view.Generator.ContainsPrecondition)
                                     ? BasicAdvancedMode.Basic : BasicAdvancedMode.Advanced;
         ChangeGeneratorSettingMode(mode);

         // The child presenter is rebound first, so the example that follows is computed from the
         // normalized format and current variables.
         DisplayGeneratorSettings();
         GenerateExample();
      }

      private void UpdateGeneratorsNames()
      {
         var variableNames = new List<string>();
         var variables = _view.Generator.Variables;
         int index = 0;
         // The index is the list position, so each name's "{n}" suffix matches the format
         // placeholder that refers to that variable.
         foreach (var variable in variables)
         {
            variableNames.Add(GetGeneratorDisplayNameForIndex(variable.Type, index++));
         }
         _view.Variables = variableNames;
      }

      private string GetGeneratorDisplayNameForIndex(VariableType type, int index)
      {
         // The capacity of 4 is only a starting size; the builder grows as needed. The result is
         // the type's display name followed by " {n}", e.g. " {2}" appended for index 2.
         StringBuilder sb = new StringBuilder(4);
         sb.Append(VariableTypeUtil.GetDisplayName(type));
         sb.Append(" {");
         sb.Append(index);
         sb.Append("}");
         return sb.ToString();
      }

      private void ChangeGeneratorSettingMode(BasicAdvancedMode mode)
      {
         // Only changes what the view shows; no generator data is touched.
         _view.GeneratorSettingMode = mode;
      }

      private void DisplayGeneratorSettings()
      {
         try
         {
            // These three handlers are detached because setting SelectedVariable and showing
            // controls can make the view raise them; they are reattached after the selection work
            // completes.
            _view.Generator_SelectionChanged -= View_Generator_SelectionChanged;
            _view.Generator_Index_Changed -= View_Generator_Index_Changed;
            _view.Type_SelectionChanged -= View_Type_SelectionChanged;

            // When the selected index is outside the variable list, nothing is changed and the
            // current control stays on screen.
            if (_view.Generator != null &&
                _view.SelectedVariableIndex >= 0 &&
                _view.SelectedVariableIndex < _view.Generator.Variables.Count)
            {
            _view.SelectedVariable = _view.Generator.Variables[_view.SelectedVariableIndex];

            //keep excel file loaded
            if (_generatorSettingsExcelFileControlPresenter != null)
            {
               _loadedExcelFile = _generatorSettingsExcelFileControlPresenter.GetLoadedExcelFileValues();
            }

            //keep tables libs loaded
            if (_generatorSettingsTableControlPresenter != null)
            {
               _loadedTableLibraries = _generatorSettingsTableControlPresenter.GetLoadedTableLibraryValues();
            }

            // Unbinding comes before the type check, so even when the type is not allowed, the old
            // control no longer reports changes here.
            UnbindCurrentGeneratorSetting();
            if (_view.VariableTypes.Contains(_view.SelectedVariable.Type))
            {
               // Each variable gets settings controls of its own: Mono keeps the bindings a control drops listening to
               // it, so a control shown again for another variable wrote its values into the variables shown before.
               SetCurrentGeneratorSettingsPresenter(null);
               // Other generators are passed without the one being edited, compared by reference;
               // a null list becomes empty. In the base class every field was just cleared, so
               // each case below creates a new control.
               var generators = (_generators ?? new List<GeneratorModel>()).Where(entry => entry != _view.Generator).ToList();
               switch (_view.SelectedVariable.Type)
               {
                  case VariableType.DateTime:
                     if (_generatorSettingsDateTimeControlPresenter == null)
                     {
                        _generatorSettingsDateTimeControlPresenter = _view.ShowGeneratorSettingsDateTime();
                     }
                     // Removing the handler before DisplayData and adding it after keeps changes
                     // raised while the model loads from being forwarded, and never leaves it
                     // attached twice. The DateTime model gets an empty generator list rather than
                     // the other generators, plus the actual-value flag.
                     _generatorSettingsDateTimeControlPresenter.GeneratorSettings_PropertyChanged -= GeneratorSettingsPresenter_GeneratorSettings_PropertyChanged;
                     _generatorSettingsDateTimeControlPresenter.DisplayData(new GeneratorSettingsDateTimeModel(_view.SelectedVariable as DateTimeVariable, new List<GeneratorModel>(), false, _canUseActualValue, _sequenceContinueEnabled));
                     _generatorSettingsDateTimeControlPresenter.GeneratorSettings_PropertyChanged += GeneratorSettingsPresenter_GeneratorSettings_PropertyChanged;
                     break;
                  case VariableType.SQLQuery:
                     if (_generatorSettingsSQLQueryControlPresenter == null)
                     {
                        _generatorSettingsSQLQueryControlPresenter = _view.ShowGeneratorSettingsSQLQuery();
                     }
                     var model = new GeneratorSettingsSQLQueryModel(_view.SelectedVariable as SQLQueryVariable, false, _sequenceContinueEnabled);
                     // When the variable names no connection, the default or first configured
                     // database connection is filled into the model, or an empty string when none
                     // is configured.
                     if (string.IsNullOrEmpty(model.DatabaseConnectionName))
                     {
                        var defaultOrFirstDatabaseConnection = ApplicationContext.Instance.CommonSettings.GetDefaultOrFirstDatabaseConnection();
                        model.DatabaseConnectionName = defaultOrFirstDatabaseConnection?.Name ?? string.Empty;
                     }
                     _generatorSettingsSQLQueryControlPresenter.GeneratorSettings_PropertyChanged -= GeneratorSettingsPresenter_GeneratorSettings_PropertyChanged;
                     _generatorSettingsSQLQueryControlPresenter.DisplayData(model);
                     _generatorSettingsSQLQueryControlPresenter.GeneratorSettings_PropertyChanged += GeneratorSettingsPresenter_GeneratorSettings_PropertyChanged;
                     break;
                  case VariableType.Table:
                     LibraryDocument hl7Library = GetHL7FieldProviderLibraryDocument();
                     // Table settings are editable only when a library exists and is neither
                     // read-only nor locked; with the base GetHL7FieldProviderLibraryDocument they
                     // are always read-only.
                     bool isReadOnly = hl7Library == null || hl7Library.IsReadOnly || hl7Library.IsLocked;
                     if (_generatorSettingsTableControlPresenter == null)
                     {
                        _generatorSettingsTableControlPresenter = _view.ShowGeneratorSettingsTable();

                        //reuse tables lib loaded
                        _generatorSettingsTableControlPresenter.ReuseTableLibraryValues(_loadedTableLibraries);
                     }
                     _generatorSettingsTableControlPresenter.GeneratorSettings_PropertyChanged -= GeneratorSettingsPresenter_GeneratorSettings_PropertyChanged;
                     // Table, text-file and Excel-file controls also raise RefreshPreview_Needed,
                     // which gets the same detach-then-attach treatment as the property event.
                     _generatorSettingsTableControlPresenter.RefreshPreview_Needed -= GeneratorSettingsPresenter_RefreshPreview_Needed;
                     _generatorSettingsTableControlPresenter.DisplayData(new GeneratorSettingsTableModel(_view.SelectedVariable as TableVariable, hl7Library, false, isReadOnly, _sequenceContinueEnabled, generators));
                     _generatorSettingsTableControlPresenter.GeneratorSettings_PropertyChanged += GeneratorSettingsPresenter_GeneratorSettings_PropertyChanged;
                     _generatorSettingsTableControlPresenter.RefreshPreview_Needed += GeneratorSettingsPresenter_RefreshPreview_Needed;
                     break;
                  case VariableType.Numeric:
                     if (_generatorSettingsNumericControlPresenter == null)
                     {
                        _generatorSettingsNumericControlPresenter = _view.ShowGeneratorSettingsNumeric();
                     }
                     _generatorSettingsNumericControlPresenter.GeneratorSettings_PropertyChanged -= GeneratorSettingsPresenter_GeneratorSettings_PropertyChanged;
                     _generatorSettingsNumericControlPresenter.DisplayData(new GeneratorSettingsNumericModel(_view.SelectedVariable as NumericVariable, false, _sequenceContinueEnabled));
                     _generatorSettingsNumericControlPresenter.GeneratorSettings_PropertyChanged += GeneratorSettingsPresenter_GeneratorSettings_PropertyChanged;
                     break;
                  case VariableType.Static:
                     if (_generatorSettingsStaticControlPresenter == null)
                     {
                        _generatorSettingsStaticControlPresenter = _view.ShowGeneratorSettingsStatic();
                     }
                     _generatorSettingsStaticControlPresenter.GeneratorSettings_PropertyChanged -= GeneratorSettingsPresenter_GeneratorSettings_PropertyChanged;
                     _generatorSettingsStaticControlPresenter.DisplayData(new GeneratorSettingsStaticModel(_view.SelectedVariable as StaticVariable, false));
                     _generatorSettingsStaticControlPresenter.GeneratorSettings_PropertyChanged += GeneratorSettingsPresenter_GeneratorSettings_PropertyChanged;
                     break;
                  case VariableType.LoremIpsum:
                     if (_generatorSettingsLoremIpsumControlPresenter == null)
                     {
                        _generatorSettingsLoremIpsumControlPresenter = _view.ShowGeneratorSettingsLoremIpsum();
                     }
                     _generatorSettingsLoremIpsumControlPresenter.GeneratorSettings_PropertyChanged -= GeneratorSettingsPresenter_GeneratorSettings_PropertyChanged;
                     _generatorSettingsLoremIpsumControlPresenter.DisplayData(new GeneratorSettingsLoremIpsumModel(_view.SelectedVariable as LoremIpsumVariable, false));
                     _generatorSettingsLoremIpsumControlPresenter.GeneratorSettings_PropertyChanged += GeneratorSettingsPresenter_GeneratorSettings_PropertyChanged;
                     break;
                  case VariableType.String:
                     if (_generatorSettingsStringControlPresenter == null)
                     {
                        _generatorSettingsStringControlPresenter = _view.ShowGeneratorSettingsString();
                     }
                     _generatorSettingsStringControlPresenter.GeneratorSettings_PropertyChanged -= GeneratorSettingsPresenter_GeneratorSettings_PropertyChanged;
                     _generatorSettingsStringControlPresenter.DisplayData(new GeneratorSettingsStringModel(_view.SelectedVariable as StringVariable, false));
                     _generatorSettingsStringControlPresenter.GeneratorSettings_PropertyChanged += GeneratorSettingsPresenter_GeneratorSettings_PropertyChanged;
                     break;
                  case VariableType.Boolean:
                     if (_generatorSettingsBooleanControlPresenter == null)
                     {
                        _generatorSettingsBooleanControlPresenter = _view.ShowGeneratorSettingsBoolean();
                     }
                     _generatorSettingsBooleanControlPresenter.GeneratorSettings_PropertyChanged -= GeneratorSettingsPresenter_GeneratorSettings_PropertyChanged;
                     _generatorSettingsBooleanControlPresenter.DisplayData(new GeneratorSettingsBooleanModel(_view.SelectedVariable as BooleanVariable, false, _sequenceContinueEnabled));
                     _generatorSettingsBooleanControlPresenter.GeneratorSettings_PropertyChanged += GeneratorSettingsPresenter_GeneratorSettings_PropertyChanged;
                     break;
                  case VariableType.TextFile:
                     if (_generatorSettingsTextFileControlPresenter == null)
                     {
                        _generatorSettingsTextFileControlPresenter = _view.ShowGeneratorSettingsTextFile();
                     }
                     _generatorSettingsTextFileControlPresenter.GeneratorSettings_PropertyChanged -= GeneratorSettingsPresenter_GeneratorSettings_PropertyChanged;
                     _generatorSettingsTextFileControlPresenter.RefreshPreview_Needed -= GeneratorSettingsPresenter_RefreshPreview_Needed;
                     _generatorSettingsTextFileControlPresenter.DisplayData(new GeneratorSettingsTextFileModel(_view.SelectedVariable as TextFileVariable, false, _sequenceContinueEnabled));
                     _generatorSettingsTextFileControlPresenter.GeneratorSettings_PropertyChanged += GeneratorSettingsPresenter_GeneratorSettings_PropertyChanged;
                     _generatorSettingsTextFileControlPresenter.RefreshPreview_Needed += GeneratorSettingsPresenter_RefreshPreview_Needed;
                     break;
                  case VariableType.ExcelFile:
                     if (_generatorSettingsExcelFileControlPresenter == null)
                     {
                        _generatorSettingsExcelFileControlPresenter = _view.ShowGeneratorSettingsExcelFile();

                        //reuse excel file loaded
                        _generatorSettingsExcelFileControlPresenter.ReuseExcelFileValues(_loadedExcelFile);
                     }
                     _generatorSettingsExcelFileControlPresenter.GeneratorSettings_PropertyChanged -= GeneratorSettingsPresenter_GeneratorSettings_PropertyChanged;
                     _generatorSettingsExcelFileControlPresenter.RefreshPreview_Needed -= GeneratorSettingsPresenter_RefreshPreview_Needed;
                     // Generators whose value type is Mapping get the mapping-file model, which
                     // takes no sequence-continue flag; all others get the Excel-file model.
                     if (_view.Generator.ValueType == GeneratorValueType.Mapping)
                     {
                        _generatorSettingsExcelFileControlPresenter.DisplayData(new GeneratorSettingsMappingFileModel(_view.SelectedVariable as ExcelFileVariable, generators, false));
                     }
                     else
                     {
                        _generatorSettingsExcelFileControlPresenter.DisplayData(new GeneratorSettingsExcelFileModel(_view.SelectedVariable as ExcelFileVariable, generators, false, _sequenceContinueEnabled));
                     }
                     _generatorSettingsExcelFileControlPresenter.GeneratorSettings_PropertyChanged += GeneratorSettingsPresenter_GeneratorSettings_PropertyChanged;
                     _generatorSettingsExcelFileControlPresenter.RefreshPreview_Needed += GeneratorSettingsPresenter_RefreshPreview_Needed;
                     break;
                  case VariableType.Substring:
                     {
                        if (_generatorSettingsSubstringControlPresenter == null)
                        {
                           _generatorSettingsSubstringControlPresenter = _view.ShowGeneratorSettingsSubstring();
                        }
                        _generatorSettingsSubstringControlPresenter.GeneratorSettings_PropertyChanged -= GeneratorSettingsPresenter_GeneratorSettings_PropertyChanged;
                        _generatorSettingsSubstringControlPresenter.DisplayData(new GeneratorSettingsSubstringModel(_view.SelectedVariable as SubstringVariable, generators, false));
                        _generatorSettingsSubstringControlPresenter.GeneratorSettings_PropertyChanged += GeneratorSettingsPresenter_GeneratorSettings_PropertyChanged;
                     }
                     break;
                  case VariableType.EncryptValue:
                     {
                        if (_generatorSettingsEncryptionControlPresenter == null)
                        {
                           _generatorSettingsEncryptionControlPresenter = _view.ShowGeneratorSettingsEncryption();
                        }
                        _generatorSettingsEncryptionControlPresenter.GeneratorSettings_PropertyChanged -= GeneratorSettingsPresenter_GeneratorSettings_PropertyChanged;
                        _generatorSettingsEncryptionControlPresenter.DisplayData(new GeneratorSettingsEncryptionModel(_view.SelectedVariable as EncryptValueVariable, false));
                        _generatorSettingsEncryptionControlPresenter.GeneratorSettings_PropertyChanged += GeneratorSettingsPresenter_GeneratorSettings_PropertyChanged;
                     }
                     break;
                  case VariableType.HL7Field:
                     {
                        if (_generatorSettingsHL7FieldControlPresenter == null)
                        {
                           _generatorSettingsHL7FieldControlPresenter = _view.ShowGeneratorSettingsHL7Field();
                        }
                        _generatorSettingsHL7FieldControlPresenter.GeneratorSettings_PropertyChanged -= GeneratorSettingsPresenter_GeneratorSettings_PropertyChanged;
                        // _hL7FieldProvider is passed even when null.
                        _generatorSettingsHL7FieldControlPresenter.DisplayData(new GeneratorSettingsHL7FieldModel(_view.SelectedVariable as HL7FieldVariable, false, _hL7FieldProvider));
                        _generatorSettingsHL7FieldControlPresenter.GeneratorSettings_PropertyChanged += GeneratorSettingsPresenter_GeneratorSettings_PropertyChanged;
                     }
                     break;
                  case VariableType.UnstructuredData:
                     {
                        if (_generatorSettingsUnstructuredDataControlPresenter == null)
                        {
                           _generatorSettingsUnstructuredDataControlPresenter = _view.ShowGeneratorSettingsUnstructuredData();
                        }
                        _generatorSettingsUnstructuredDataControlPresenter.GeneratorSettings_PropertyChanged -= GeneratorSettingsPresenter_GeneratorSettings_PropertyChanged;
                        _generatorSettingsUnstructuredDataControlPresenter.DisplayData(new GeneratorSettingsUnstructuredDataModel(_view.SelectedVariable as UnstructuredDataVariable, false));
                        _generatorSettingsUnstructuredDataControlPresenter.GeneratorSettings_PropertyChanged += GeneratorSettingsPresenter_GeneratorSettings_PropertyChanged;
                     }
                     break;
                  case VariableType.KeepOriginal:
                     {
                        if (_generatorSettingsKeepOriginalControlPresenter == null)
                        {
                           _generatorSettingsKeepOriginalControlPresenter = _view.ShowGeneratorSettingsKeepOriginal();
                        }
                        _generatorSettingsKeepOriginalControlPresenter.GeneratorSettings_PropertyChanged -= GeneratorSettingsPresenter_GeneratorSettings_PropertyChanged;
                        _generatorSettingsKeepOriginalControlPresenter.DisplayData(new GeneratorSettingsKeepOriginalModel(_view.SelectedVariable as KeepOriginalVariable, false));
                        _generatorSettingsKeepOriginalControlPresenter.GeneratorSettings_PropertyChanged += GeneratorSettingsPresenter_GeneratorSettings_PropertyChanged;
                     }
                     break;
                  case VariableType.DirectoryListing:
                     {
                        if (_generatorSettingsDirectoryListingControlPresenter == null)
                        {
                           _generatorSettingsDirectoryListingControlPresenter = _view.ShowGeneratorSettingsDirectoryListing();
                        }
                        _generatorSettingsDirectoryListingControlPresenter.GeneratorSettings_PropertyChanged -= GeneratorSettingsPresenter_GeneratorSettings_PropertyChanged;
                        _generatorSettingsDirectoryListingControlPresenter.DisplayData(new GeneratorSettingsDirectoryListingModel(_view.SelectedVariable as DirectoryListingVariable));
                        _generatorSettingsDirectoryListingControlPresenter.GeneratorSettings_PropertyChanged += GeneratorSettingsPresenter_GeneratorSettings_PropertyChanged;
                     }
                     break;
                  case VariableType.EnvironmentVariable:
                     {
                        if (_generatorSettingsEnvironmentVariableControlPresenter == null)
                        {
                           _generatorSettingsEnvironmentVariableControlPresenter = _view.ShowGeneratorSettingsEnvironmentVariable();
                        }
                        _generatorSettingsEnvironmentVariableControlPresenter.GeneratorSettings_PropertyChanged -= GeneratorSettingsPresenter_GeneratorSettings_PropertyChanged;
                        // The environments and active environment come from the second DisplayData
                        // overload; after only the first overload both are null here.
                        _generatorSettingsEnvironmentVariableControlPresenter.DisplayData(new GeneratorSettingsEnvironmentVariableModel(_view.SelectedVariable as EnvironmentVariable, _environments, _activeEnvironment));
                        _generatorSettingsEnvironmentVariableControlPresenter.GeneratorSettings_PropertyChanged += GeneratorSettingsPresenter_GeneratorSettings_PropertyChanged;
                     }
                     break;
                  default:
                     // Types without a case here fall back to the virtual method.
                     DisplayUnknownGeneratorSettings();
                     break;
               }
            }
            else
            {
               // A type not listed in VariableTypes gets no control: every child field is cleared
               // and the empty settings area is shown.
               SetCurrentGeneratorSettingsPresenter(null);
               _view.ShowEmptyGeneratorSettings();
            }
         }
            // Reattached only when the try block reaches here; handlers were detached at its
            // start.
            _view.Generator_SelectionChanged += View_Generator_SelectionChanged;
            _view.Generator_Index_Changed += View_Generator_Index_Changed;
            _view.Type_SelectionChanged += View_Type_SelectionChanged;
         }
         catch (Exception ex)
         {
            ManageException(ErrorType.ApplicationError, ex);
         }
      }

      private void GenerateExample()
      {
         if (_generateExampleThreadDelegate != null)
         {
            // Each call starts a new background thread, so it does not keep the process alive.
            // GetObjectFromModel is called inside the lambda, so the conversion runs on that new
            // thread.
            var thread = new Thread(() => GenerateExampleThread(_view.Generator.GetObjectFromModel()));
            thread.IsBackground = true;
            thread.Start();
         }
         if (_variablePreviewControlPresenter != null)
         {
            // The preview listing runs synchronously on the caller's thread, independent of the
            // example thread.
            _variablePreviewControlPresenter.ListPreviewValues(_view.Generator, _generators);
         }
      }

      private void GenerateExampleThread(Generator generator)
      {
         try
         {
            // The delegate is checked again on the thread before use.
            if (_generateExampleThreadDelegate != null)
            {
               UpdateExample(_generateExampleThreadDelegate(generator));
            }
         }
         catch (FormatException)
         {
            // A FormatException from the delegate shows an invalid-format message as the example;
            // any other exception is swallowed and the previous example stays.
            UpdateExample(new GeneratorInstantiatedValue(ResourceUtil.GetResource(_resourceManager, "lblGeneratorSettingsControl_Example_InvalidFormat")));
         }
         catch { }
      }

      /// <summary>
      /// Delegate type used to pass UpdateExample through the view's InvokeMethod.
      /// </summary>
      protected delegate void UpdateExampleDelegate(GeneratorInstantiatedValue example);
      private void UpdateExample(GeneratorInstantiatedValue example)
      {
         try
         {
            // Called from the example thread, this re-enters itself through the view on the view's
            // thread; only the second pass touches the view's properties.
            if (_view.InvokeMethodRequired)
            {
               _view.InvokeMethod(new UpdateExampleDelegate(UpdateExample), example);
            }
            else
            {
               // A null result is replaced by a message object, so Example and the variable
               // previews are always set from a non-null value.
               example = example ?? new GeneratorInstantiatedValue(ResourceUtil.GetResource(_resourceManager, "lblGeneratorSettingsControl_Example_NullValue"));
               _view.Example = example.Value;
               _view.SetVariablePreviews(example.GetStringVariableValues());
            }
         }
         catch { }
      }

      private void UpdateButtonShowPreprocessorsText()
      {
         // With preprocessors, the text is built from a resource formatted with their count;
         // otherwise the plain resource is used. Preprocessors.Count is read only in the first
         // branch.
         _view.ButtonShowPreprocessorsText = _view.Generator.ContainsPreprocessor ? _resourceManager.GetResource("lblGeneratorSettingsControl_ShowPreprocessorsWithNumber", _view.Generator.Preprocessors.Count.ToString()) : ResourceUtil.GetResource(_resourceManager, "lblGeneratorSettingsControl_ShowPreprocessors");
      }
      #endregion
   }
}
