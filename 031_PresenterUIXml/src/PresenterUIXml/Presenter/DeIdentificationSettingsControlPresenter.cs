using System;
using System.Resources;
using System.ComponentModel;
using Almevan.Shared;
using Almevan.Shared.Entity.DeIdentification;
using Almevan.Shared.UI.Presentation;
using Almevan.Shared.Util;

namespace Almevan.Shared.Xml.UI.Presentation
{
    /// <summary>
    /// Presenter of the XML de-identification settings control: the fields (XPaths) and data types to de-identify.
    /// </summary>
    public class DeIdentificationSettingsControlPresenter : PresenterBase
    {
        #region Members

        private IDeIdentificationSettingsControlView _view;
        private ResourceManager _resourceManager;
        private GeneratorSettingsXmlControlPresenter _generatorSettingsPresenter;

        #endregion

        #region Public methods

        /// <summary>
        /// Registers the view of the presenter.
        /// </summary>
        public void RegisterView(IDeIdentificationSettingsControlView view, ResourceManager resourceManager)
        {
            try
            {
                base.RegisterView(view, resourceManager);

                if (IsViewRegistered)
                {
                    _view = view;
                    _resourceManager = resourceManager;
                    _view.DeIdentificationSettings_Changed += View_DeIdentificationSettings_Changed;
                    _view.AddField_Clicked += View_AddField_Clicked;
                    _view.DeleteField_Clicked += View_DeleteField_Clicked;
                    _view.DeleteAllFields_Clicked += View_DeleteAllFields_Clicked;
                    _view.AddDataType_Clicked += View_AddDataType_Clicked;
                    _view.DeleteDataType_Clicked += View_DeleteDataType_Clicked;
                    _view.DeleteAllDataTypes_Clicked += View_DeleteAllDataTypes_Clicked;
                    _view.SetReferenceProfile_Clicked += View_SetReferenceProfile_Clicked;
                    _view.Field_SelectionChanged += View_Field_SelectionChanged;
                }
            }
            catch (Exception ex)
            {
                ManageException(ErrorType.ErrorTechnical, ex);
            }
        }

        /// <summary>
        /// Unregisters the view of the presenter.
        /// </summary>
        public void UnregisterView()
        {
            if (_view != null)
            {
                _view.DeIdentificationSettings_Changed -= View_DeIdentificationSettings_Changed;
                _view.AddField_Clicked -= View_AddField_Clicked;
                _view.DeleteField_Clicked -= View_DeleteField_Clicked;
                _view.DeleteAllFields_Clicked -= View_DeleteAllFields_Clicked;
                _view.AddDataType_Clicked -= View_AddDataType_Clicked;
                _view.DeleteDataType_Clicked -= View_DeleteDataType_Clicked;
                _view.DeleteAllDataTypes_Clicked -= View_DeleteAllDataTypes_Clicked;
                _view.SetReferenceProfile_Clicked -= View_SetReferenceProfile_Clicked;
                _view.Field_SelectionChanged -= View_Field_SelectionChanged;
            }

            _view = null;
        }

        /// <summary>
        /// Raised when the settings change.
        /// </summary>
        public event EventHandler<EventArgs> DeIdentificationSettings_Changed;

        /// <summary>
        /// Raised when the user asks to set the reference profile.
        /// </summary>
        public event EventHandler<EventArgs> SetReferenceProfile_Clicked;

        /// <summary>
        /// Shows settings, with the profile their XPaths and data types come from.
        /// </summary>
        public void DisplayData(DeIdentificationSettings settings, SpecificationDefinitionXml specificationDefinition)
        {
            _view.SpecificationDefinition = specificationDefinition;
            _view.DeIdentificationSettings = new DeIdentificationSettingsModel(settings);
        }

        /// <summary>
        /// Returns the edited settings.
        /// </summary>
        public DeIdentificationSettings GetDeIdentificationSettings()
        {
            return _view.DeIdentificationSettings != null ? _view.DeIdentificationSettings.Settings : new DeIdentificationSettings();
        }

        private void View_DeIdentificationSettings_Changed(object sender, ListChangedEventArgs e)
        {
            DeIdentificationSettings_Changed?.Invoke(this, e);
        }

        private void View_AddField_Clicked(object sender, EventArgs e)
        {
            _view.DeIdentificationSettings.Fields.Add(new DeIdentificationFieldModel(new DeIdentificationField { Enabled = true, Name = string.Format(DeIdentificationFieldBase.NEW_NAME_FORMAT, _view.DeIdentificationSettings.Fields.Count + 1) }));
        }

        private void View_DeleteField_Clicked(object sender, ObjectEventArgs e)
        {
            _view.DeIdentificationSettings.Fields.Remove(e.Object as DeIdentificationFieldModel);
        }

        private void View_DeleteAllFields_Clicked(object sender, EventArgs e)
        {
            _view.DeIdentificationSettings.Fields.Clear();
        }

        private void View_AddDataType_Clicked(object sender, EventArgs e)
        {
            _view.DeIdentificationSettings.DataTypes.Add(new DeIdentificationDataTypeModel(new DeIdentificationDataType { Enabled = true }));
        }

        private void View_DeleteDataType_Clicked(object sender, ObjectEventArgs e)
        {
            _view.DeIdentificationSettings.DataTypes.Remove(e.Object as DeIdentificationDataTypeModel);
        }

        private void View_DeleteAllDataTypes_Clicked(object sender, EventArgs e)
        {
            _view.DeIdentificationSettings.DataTypes.Clear();
        }

        private void View_SetReferenceProfile_Clicked(object sender, EventArgs e)
        {
            SetReferenceProfile_Clicked?.Invoke(this, e);
        }

        /// <summary>
        /// Shows the generator of the field selected in the generator panel below the grid.
        /// </summary>
        private void View_Field_SelectionChanged(object sender, ObjectEventArgs e)
        {
            try
            {
                var field = e.Object as DeIdentificationFieldModel;
                _view.GeneratorSettingsVisible = field != null && field.Field.Generator != null;
                if (field == null || field.Field.Generator == null)
                {
                    return;
                }
                if (_generatorSettingsPresenter == null)
                {
                    _generatorSettingsPresenter = _view.ShowGeneratorSettings();
                    _generatorSettingsPresenter.GeneratorSettings_PropertyChanged += GeneratorSettingsPresenter_GeneratorSettings_PropertyChanged;
                }
                _generatorSettingsPresenter.UpdateSpecificationDefinition(_view.SpecificationDefinition);
                _generatorSettingsPresenter.DisplayData(new GeneratorModel(field.Field.Generator), EnumUtil.GetAll<VariableType>(), false, true, true, null);
            }
            catch (Exception ex)
            {
                ManageException(ErrorType.ErrorTechnical, ex);
            }
        }

        private void GeneratorSettingsPresenter_GeneratorSettings_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            DeIdentificationSettings_Changed?.Invoke(this, e);
        }
        #endregion
    }
}
