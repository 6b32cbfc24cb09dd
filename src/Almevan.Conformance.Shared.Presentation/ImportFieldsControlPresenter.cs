/*
 * Drives a dialog that turns pasted text into field entries. RegisterView subscribes to the view's
 * import click. DisplayData loads the saved creator configuration into the view's model, or the
 * defaults below if there is none. On import with non-empty text, the model's configuration is
 * saved to app settings, the creator service builds the fields, the view closes and
 * ImportFields_Completed carries the fields out. RegisterView must be called first, since the
 * other methods use _view.
 */
using System;
using System.Collections.Generic;
using System.Resources;

using Almevan.Shared;
using Almevan.Shared.HL7;
using Almevan.Shared.HL7.Service;
using Almevan.Shared.UI.Presentation;

namespace Almevan.Conformance.Shared.Presentation
{
	public class ImportFieldsControlPresenter : PresenterBase
	{
		/// <summary>
		/// Raised only for non-empty input; empty input closes the view without raising it.
		/// </summary>
		public event EventHandler<ObjectEventArgs<IEnumerable<FieldEntry>>> ImportFields_Completed;

		readonly IFieldsCreatorService _fieldsCreatorService;
		IImportFieldsControlView _view;
		ResourceManager _resourceManager;

		#region -CONSTRUCTOR- 

		public ImportFieldsControlPresenter()
		{
			_fieldsCreatorService = new FieldCreatorService();
		}

		#endregion

		/// <summary>
		/// Register a view/interface that will be operated on by this class.
		/// </summary>
		public void RegisterView(IImportFieldsControlView view, ResourceManager resourceManager)
		{
			try
			{
				base.RegisterView(view, resourceManager);

				_view = view;
				_resourceManager = resourceManager;
				// The handler stays attached until UnregisterView detaches it.
				_view.Import_Clicked += View_Import_Clicked;
			}
			catch (Exception ex)
			{
				ManageException(ErrorType.Error, ex);
			}
		}

		/// <summary>
		/// Unregister a view/interface that was set in a call to <see cref="RegisterView"/>.
		/// </summary>
		public void UnregisterView()
		{
			try
			{
				// _view is null if RegisterView was never called or threw before assigning it.
				if (_view != null)
				{
					_view.Import_Clicked -= View_Import_Clicked;
				}
			}
			catch (Exception ex)
			{
				ManageException(ErrorType.Error, ex);
			}
		}

		public void DisplayData()
		{
			try
			{
				// Reads the same setting View_Import_Clicked writes, so the last used
				// configuration is restored; GetDefaultConfiguration supplies the fallback.
				FieldCreatorConfiguration fieldCreatorConfiguration =
					ApplicationContext.Instance.AppSettings.GetAppSettingsEntry<FieldCreatorConfiguration>(AppSettingType.FieldCreatorConfiguration, GetDefaultConfiguration());

				_view.ImportFieldsModel = ImportFieldsModel.FromConfiguration(fieldCreatorConfiguration);
			}
			catch (Exception ex)
			{
				ManageException(ErrorType.Error, ex);
			}
		}

		private void View_Import_Clicked(object sender, EventArgs e)
		{
			try
			{
				string inputText = _view.ImportFieldsModel.InputText;

				if (!string.IsNullOrEmpty(inputText))
				{
					// The configuration is saved before parsing, so it is kept even if
					// CreateFieldsFromText throws.
					FieldCreatorConfiguration config = _view.ImportFieldsModel.GetConfiguration();
					ApplicationContext.Instance.AppSettings.SetAppSettingsEntry(AppSettingType.FieldCreatorConfiguration, config);
					ApplicationContext.Instance.SaveAppSettings();

					var fields = _fieldsCreatorService.CreateFieldsFromText(inputText, config);

					// The view closes before the event is raised, so subscribers run after the
					// dialog is gone.
					_view.CloseForm();

					OnImportFields_Completed(this, new ObjectEventArgs<IEnumerable<FieldEntry>>(fields));
				}
				else
				{
					_view.CloseForm();
				}
			}
			catch (Exception ex)
			{
				ManageException(ErrorType.Error, ex);
			}
		}

		private void OnImportFields_Completed(object sender, ObjectEventArgs<IEnumerable<FieldEntry>> e)
		{
			// Without this check, raising the event with no subscribers would throw.
			if (ImportFields_Completed != null)
				ImportFields_Completed(sender, e);
		}

		/// <summary>
		/// Gets default configuration for <see cref="FieldEntry"/> creation.
		/// </summary>
		/// <returns>Default values for <see cref="FieldCreatorConfiguration"/></returns>
		private FieldCreatorConfiguration GetDefaultConfiguration()
		{
			// Each attribute gets its own index, from Position at 0 to Description at 7.
			return new FieldCreatorConfiguration
			{
				AttributeIndexes = new FieldCreatorConfiguration.AttributeIndexesConfiguration
				{
					Position = 0,
					Length = 1,
					DataType = 2,
					Usage = 3,
					Max = 4,
					TableId = 5,
					Name = 6,
					Description = 7
				},
				DefaultValues = new FieldCreatorConfiguration.DefaultValuesConfiguration
				{
					Position = string.Empty,
					Length = 0,
					DataType = "ST",
					Usage = Almevan.Shared.HL7.Specification.UsageType.O,
					Max = "1",
					TableId = string.Empty,
					Name = "New Field",
					Description = string.Empty,
				}
			};
		}
	}
}
