/*
 * Presenter that connects a generator list view to its model. It subscribes to the view's add,
 * delete-all, copy, selection and property events, edits the view's GeneratorsDetail collection in
 * response, and re-raises changes as GeneratorsDetail_DataChanged. RegisterView must succeed
 * before the other members are useful, because every handler reads the view it stores, and
 * UnregisterView detaches those same handlers. Selecting a generator, or changing its ValueType or
 * the list, creates a settings sub-presenter through the view on first use and gives it the
 * generator, the variable types allowed for its value type, and the environments. Most methods
 * pass failures to ManageException instead of throwing.
 */
using Almevan.Shared;
using Almevan.Shared.HL7;
using Almevan.Shared.HL7.UI.Presentation;
using Almevan.Shared.UI.Presentation;
using Almevan.Shared.Util;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Resources;
using System.Windows.Forms;

namespace Almevan.Test.Shared.Presentation
{
	public class GeneratorsDetailControlPresenter : PresenterBase
	{
		/// <summary>
		/// Set only when the base class accepts the view; until then it is null, and calls that
		/// read it end up in ManageException.
		/// </summary>
		private IGeneratorsDetailControlView _view;
		private ResourceManager _resourceManager;
		/// <summary>
		/// Created the first time a non-null generator is displayed, and set back to null when the
		/// generator list becomes empty, so the next selection asks the view for a new control.
		/// </summary>
		private GeneratorSettingsHL7ControlPresenter _generatorSettingsControlPresenter;

		public void RegisterView(IGeneratorsDetailControlView view, ResourceManager resourceManager)
		{
			try
			{
				base.RegisterView(view, resourceManager);
				// Handlers are attached only when the base registration accepted the view;
				// otherwise nothing is subscribed and _view stays null.
				if (IsViewRegistered)
				{
					_view = view;
					_resourceManager = resourceManager;
					_view.Generators_AddClick += View_Generators_AddClick;
					_view.Generators_DeleteAllClick += View_Generators_DeleteAllClick;
					_view.Generators_SelectionChanged += View_Generators_SelectionChanged;
					_view.CopyGenerator_Clicked += View_CopyGenerator_Clicked;
					_view.GeneratorsDetail_PropertyChanging += View_GeneratorsDetail_PropertyChanging;
					_view.GeneratorsDetail_PropertyChanged += View_GeneratorsDetail_PropertyChanged;
					_view.InitializeDisplay();
				}
			}
			catch (Exception ex)
			{
				ManageException(Almevan.Shared.ErrorType.UnexpectedError, ex);
			}
		}

		public void UnregisterView()
		{
			try
			{
				if (_view != null)
				{
					_view.Generators_AddClick -= View_Generators_AddClick;
					_view.Generators_DeleteAllClick -= View_Generators_DeleteAllClick;
					_view.Generators_SelectionChanged -= View_Generators_SelectionChanged;
					_view.CopyGenerator_Clicked -= View_CopyGenerator_Clicked;
					_view.GeneratorsDetail_PropertyChanging -= View_GeneratorsDetail_PropertyChanging;
					_view.GeneratorsDetail_PropertyChanged -= View_GeneratorsDetail_PropertyChanged;
				}
				// Also removes the subscription that DisplayGeneratorSettingAndPreview adds when
				// it creates the settings presenter.
				if (_generatorSettingsControlPresenter != null)
					_generatorSettingsControlPresenter.GeneratorSettings_PropertyChanged -= GeneratorSettingsControlPresenter_GeneratorSettings_PropertyChanged;
			}
			catch
			{ }
		}

		/// <summary>
		/// Raised after every property change the view reports and after every settings change; the
		/// args carry the view's current GeneratorsDetail.
		/// </summary>
		public event EventHandler<GeneratorsDetailDataChangedEventArgs> GeneratorsDetail_DataChanged;

		public void DisplayData(GeneratorsDetailModel data)
		{
			try
			{
				_view.GeneratorsDetail = data;
			}
			catch (Exception ex)
			{
				ManageException(Almevan.Shared.ErrorType.UnexpectedError, ex);
			}
		}

		public GeneratorModel GetSelectedGenerator()
		{
			try
			{
				return _view.SelectedGenerator;
			}
			catch (Exception ex)
			{
				ManageException(Almevan.Shared.ErrorType.UnexpectedError, ex);
			}
			// Reached only after an exception from the view has been handled.
			return null;
		}

		public void SetSelectedGenerator(GeneratorModel generator)
		{
			try
			{
				_view.SelectedGenerator = generator;
			}
			catch (Exception ex)
			{
				ManageException(Almevan.Shared.ErrorType.UnexpectedError, ex);
			}
		}

		/// <summary>
		/// Unlike the event handlers, this has no try/catch and no read-only or null check, so a
		/// caller must make sure GeneratorsDetail and its Generators are set. Each new generator
		/// starts with exactly one StringVariable.
		/// </summary>
		public void CreateNewGenerator(string baseName)
		{
			List<string> namesList = _view.GeneratorsDetail.NameList;
			GeneratorModel newGenerator = new GeneratorModel
			{
				Name = GetGeneratorUniqueName(baseName, namesList)
			};

            newGenerator.Variables.Add(new StringVariable());
			_view.GeneratorsDetail.Generators.Add(newGenerator);
		}

		private void View_Generators_AddClick(object sender, EventArgs e)
		{
			try
			{
				if (_view.GeneratorsDetail != null && _view.GeneratorsDetail.Generators != null && _view.GeneratorsDetail.IsReadOnly == false)
				{
					// An empty or null NewVariableBaseName falls back to the "namNewVariableName"
					// resource text.
					string baseName = !string.IsNullOrEmpty(_view.GeneratorsDetail.NewVariableBaseName) ? _view.GeneratorsDetail.NewVariableBaseName : ResourceUtil.GetResource(_resourceManager, "namNewVariableName");

					CreateNewGenerator(baseName);
				}

			}
			catch (Exception ex)
			{
				ManageException(Almevan.Shared.ErrorType.UnexpectedError, ex);
			}
		}

		private void View_Generators_DeleteAllClick(object sender, EventArgs e)
		{
			try
			{
				if (_view.GeneratorsDetail != null && _view.GeneratorsDetail.Generators != null && _view.GeneratorsDetail.Generators.Count > 0)
				{
					bool isDeleteAllAccepted = true;

					// A single generator is cleared without asking; the Yes/No confirmation
					// appears only for two or more, and any answer other than Yes keeps the list.
					if (_view.GeneratorsDetail.Generators.Count > 1)
					{
						string title = ResourceUtil.GetResource(_resourceManager, "ttlVariablesDetailControlDeleteAllVariables");
						string message = ResourceUtil.GetResource(_resourceManager, "lblVariablesDetailControlDeleteAllVariables");
						isDeleteAllAccepted = _view.ShowQuestion(new Almevan.Shared.QuestionMessage(title, message, MessageBoxButton.YesNo)) == DialogResult.Yes;
					}
					if (isDeleteAllAccepted)
					{
						_view.GeneratorsDetail.Generators.Clear();
					}
				}
			}
			catch (Exception ex)
			{
				ManageException(Almevan.Shared.ErrorType.UnexpectedError, ex);
			}
		}

		private void View_Generators_SelectionChanged(object sender, EventArgs e)
		{
			try
			{
				DisplayGeneratorSettingAndPreview(_view.SelectedGenerator);
			}
			catch (Exception ex)
			{
				ManageException(Almevan.Shared.ErrorType.UnexpectedError, ex);
			}
		}

		private void View_CopyGenerator_Clicked(object sender, ObjectEventArgs e)
		{
			try
			{
				GeneratorModel Generator = e.Object as GeneratorModel;
				if (Generator != null)
				{
					// The copy is built from the source generator's underlying object, but its
					// name comes from the default resource base rather than the source's name, and
					// is then made unique.
					GeneratorModel newGenerator = new GeneratorModel(new Generator(Generator.GetObjectFromModel(), true));
					string baseName = ResourceUtil.GetResource(_resourceManager, "namNewVariableName");
					List<string> namesList = _view.GeneratorsDetail.NameList;
					newGenerator.Name = GetGeneratorUniqueName(baseName, namesList);
					_view.GeneratorsDetail.Generators.Add(newGenerator);
				}
			}
			catch (Exception ex)
			{
				ManageException(Almevan.Shared.ErrorType.UnexpectedError, ex);
			}
		}

		private void View_GeneratorsDetail_PropertyChanging(Object sender, PropertyChangingEventArgs e)
		{
			try
			{
				GeneratorModel generatorModel = sender as GeneratorModel;
				DataChangingEventArgs datachangingEventArgs = e as DataChangingEventArgs;

				// Only Name changes on a GeneratorModel that carry DataChangingEventArgs are
				// checked, since only those expose the proposed NewValue.
				if (generatorModel != null && datachangingEventArgs != null && e.PropertyName == "Name")
				{
					// A non-string proposed value is looked up as the empty string.
					string generatorName = datachangingEventArgs.NewValue is string ? (string)datachangingEventArgs.NewValue : string.Empty;

					if (_view.GeneratorsDetail.NameList.Contains(generatorName))
					{
						string title = ResourceUtil.GetResource(_resourceManager, "ttlVariablesDetailControlVariableAlreadyExists");
						string message = String.Format(ResourceUtil.GetResource(_resourceManager, "lblVariablesDetailControlVariableAlreadyExists"), generatorName);

						_view.ShowWarning(new Almevan.Shared.WarningMessage(title, message));
						// Cancel is set on the shared event args, so the raiser can see that the
						// rename was rejected after the warning.
						datachangingEventArgs.Cancel = true;
					}
				}
			}
			catch (Exception ex)
			{
				ManageException(Almevan.Shared.ErrorType.UnexpectedError, ex);
			}
		}

		private void View_GeneratorsDetail_PropertyChanged(Object sender, PropertyChangedEventArgs e)
		{
			try
			{
				// The empty-list case is tested first, so a rename or ValueType change that leaves
				// no generators only hides the settings control.
				if (_view.GeneratorsDetail.Generators.Count == 0)
				{
					_view.HideGeneratorSettingsControl();
					_generatorSettingsControlPresenter = null;
				}
				else if ("Name" == e.PropertyName && e is DataChangedEventArgs)
				{
					DataChangedEventArgs dataChangedEventArgs = e as DataChangedEventArgs;
					// Each rename appends an old/new pair, so renaming A to B and then B to C
					// leaves two entries, (A,B) and (B,C).
					_view.GeneratorsDetail.GeneratorsToRename.Add(new KeyValuePair<string, string>(dataChangedEventArgs.OldValue as string, dataChangedEventArgs.NewValue as string));
				}
				else if ("ValueType" == e.PropertyName || "Generators" == e.PropertyName)
				{
					// The allowed variable types depend on ValueType, so the settings control is
					// reloaded for the current selection.
					DisplayGeneratorSettingAndPreview(_view.SelectedGenerator);
				}

				// Raised for every property change, including names that match none of the
				// branches above.
				OnGeneratorsDetail_DataChanged(this, new GeneratorsDetailDataChangedEventArgs(_view.GeneratorsDetail));
			}
			catch (Exception ex)
			{
				ManageException(Almevan.Shared.ErrorType.UnexpectedError, ex);
			}
		}

		/// <summary>
		/// Forwards edits made in the settings sub-presenter as a change to the whole detail; there
		/// is no try/catch here.
		/// </summary>
		private void GeneratorSettingsControlPresenter_GeneratorSettings_PropertyChanged(object sender, PropertyChangedEventArgs e)
		{
			OnGeneratorsDetail_DataChanged(this, new GeneratorsDetailDataChangedEventArgs(_view.GeneratorsDetail));
		}

		protected void OnGeneratorsDetail_DataChanged(object sender, GeneratorsDetailDataChangedEventArgs e)
		{
			if (GeneratorsDetail_DataChanged != null)
				GeneratorsDetail_DataChanged(sender, e);
		}

		/// <summary>
		/// Same notification as the handlers above, but an exception thrown by a subscriber is
		/// passed to the single-argument ManageException.
		/// </summary>
		private void GenerateDataChangedEvent()
		{
			try
			{
				GeneratorsDetailDataChangedEventArgs eventArgs = new GeneratorsDetailDataChangedEventArgs(_view.GeneratorsDetail);
				OnGeneratorsDetail_DataChanged(this, eventArgs);
			}
			catch (Exception ex)
			{
				ManageException(ex);
			}
		}

		private void DisplayGeneratorSettingAndPreview(GeneratorModel generator)
		{
			try
			{
				// A null selection leaves whatever settings control is already shown untouched.
				if (generator != null)
				{
					// The sub-presenter is created and subscribed only once, so repeated
					// selections reuse it without stacking handlers.
					if (_generatorSettingsControlPresenter == null)
					{
						_generatorSettingsControlPresenter = _view.ShowGeneratorSettingsControl();
						_generatorSettingsControlPresenter.GeneratorSettings_PropertyChanged += GeneratorSettingsControlPresenter_GeneratorSettings_PropertyChanged;
					}

					if (_generatorSettingsControlPresenter != null)
					{
						// The loading icon covers the lookup of the library document for
						// Context.Instance.ReferenceSpecificationId and of the reference
						// specification.
						_view.ShowLoadingIcon();
						GeneratorSettingsHL7FieldProvider provider = new GeneratorSettingsHL7FieldProvider()
						{
							LibraryDocument = ServerAdapter.DocumentLibraryUtil.GetLibraryDocumentById(Almevan.Shared.HL7.UI.Presentation.Context.Instance.ReferenceSpecificationId),
							SpecificationDefinition = Almevan.Shared.HL7.UI.Presentation.Context.Instance.GetReferenceSpecification()
						};
						_view.HideLoadingIcon();

						// ToList passes a new list of the current generators rather than the
						// view's collection itself.
						_generatorSettingsControlPresenter.DisplayData(generator, provider, GetVariableTypesFor(generator), _view.GeneratorsDetail.Generators.ToList(),
							_view.GeneratorsDetail.Environments, _view.GeneratorsDetail.ActiveEnvironment);
					}
				}
			}
			catch (Exception ex)
			{
				ManageException(Almevan.Shared.ErrorType.UnexpectedError, ex);
			}
		}

		/// <summary>
		/// The lookup wraps the candidate in "${...}" to match the form of the entries in NameList.
		/// Example: with base "New" and a list holding "${New}" and "${New 1}", count goes to 1
		/// ("New 1", taken) and then to 2, returning "New 2".
		/// </summary>
		private static string GetGeneratorUniqueName(String baseName, List<String> existingNames)
		{
			int count = 0;
			String uniqueName = baseName;

			while (existingNames.Contains("${" + uniqueName + "}"))
			{
				count++;
				uniqueName = String.Format("{0} {1}", baseName, count.ToString());
			}
			return uniqueName;
		}

		/// <summary>
		/// Maps a generator's ValueType to the variable types its settings may offer. Numeric gets
		/// seven types including String, the field, document and Value types get the same list
		/// without String, Dataset gets only Numeric, and Field gets only HL7Field.
		/// </summary>
		private static List<VariableType> GetVariableTypesFor(GeneratorModel generator)
		{

			if (generator != null)
			{
				switch (generator.ValueType)
				{
					case GeneratorValueType.Numeric:
						return new List<VariableType>()
						{
							VariableType.Numeric,
							VariableType.String,
							VariableType.Static,
							VariableType.DateTime,
							VariableType.Substring,
							VariableType.TextFile,
							VariableType.Table
						};
					case GeneratorValueType.HL7Field:
					case GeneratorValueType.XMLField:
					case GeneratorValueType.JSONField:
					case GeneratorValueType.JSON:
					case GeneratorValueType.XML:
					case GeneratorValueType.Value:
						return new List<VariableType>()
						{
							VariableType.Numeric,
							VariableType.Static,
							VariableType.DateTime,
							VariableType.Substring,
							VariableType.TextFile,
							VariableType.Table
						};
					case GeneratorValueType.Dataset:
						return new List<VariableType>()
						{
							VariableType.Numeric
						};
					case GeneratorValueType.Field:
						return new List<VariableType>()
						{
							VariableType.HL7Field
						};
				}
			}
			// A null generator or an unlisted value type gets an empty list, and every call
			// returns a new list.
			return new List<VariableType>();

		}
	}
}
