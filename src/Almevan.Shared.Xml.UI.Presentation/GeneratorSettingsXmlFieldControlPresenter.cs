using System;
using System.Resources;
using System.ComponentModel;
using Almevan.Shared.UI.Presentation;

namespace Almevan.Shared.Xml.UI.Presentation
{
    /// <summary>
    /// Presenter of the settings of an XML field variable.
    /// </summary>
    public class GeneratorSettingsXmlFieldControlPresenter : PresenterBase
    {
        #region Members

        private IGeneratorSettingsXmlFieldControlView _view;
        private ResourceManager _resourceManager;

        #endregion

        #region Public methods

        /// <summary>
        /// Registers the view of the presenter.
        /// </summary>
        public void RegisterView(IGeneratorSettingsXmlFieldControlView view, ResourceManager resourceManager)
        {
            try
            {
                base.RegisterView(view, resourceManager);

                if (IsViewRegistered)
                {
                    _view = view;
                    _resourceManager = resourceManager;
                    _view.GeneratorSettingsXmlField_PropertyChanged += View_GeneratorSettingsXmlField_PropertyChanged;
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
                _view.GeneratorSettingsXmlField_PropertyChanged -= View_GeneratorSettingsXmlField_PropertyChanged;
            }

            _view = null;
        }

        /// <summary>
        /// Raised when a setting of the variable changes.
        /// </summary>
        public event EventHandler<PropertyChangedEventArgs> GeneratorSettings_PropertyChanged;

        /// <summary>
        /// Shows the settings of a variable.
        /// </summary>
        public void DisplayData(GeneratorSettingsXmlFieldModel data)
        {
            _view.GeneratorSettingsXmlField = data;
        }

        /// <summary>
        /// Sets the profile whose XPaths the variable may point at.
        /// </summary>
        public void UpdateSpecificationDefinition(SpecificationDefinitionXml specificationDefinition)
        {
            _view.SpecificationDefinition = specificationDefinition;
        }

        /// <summary>
        /// Shows the current settings again.
        /// </summary>
        public void RefreshDisplay()
        {
            _view.GeneratorSettingsXmlField = _view.GeneratorSettingsXmlField;
        }

        private void View_GeneratorSettingsXmlField_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            GeneratorSettings_PropertyChanged?.Invoke(this, e);
        }
        #endregion
    }
}
