/*
 * Adds XML-field support to the base generator settings presenter. When the selected variable is
 * an XmlField, a field presenter is obtained from the view, given the current specification
 * definition, and its property-changed event is routed to the base handler. Refresh and unbind
 * calls reach that field presenter before the base logic runs. RegisterView must take effect
 * before the other methods, since they read _view.
 */
using System;
using System.Resources;

namespace Almevan.Shared.Xml.UI.Presentation
{
	public class GeneratorSettingsXmlControlPresenter :
        Shared.UI.Presentation.GeneratorSettingsControlPresenter
	{
		private IGeneratorSettingsXmlControlView _view;
        private ResourceManager _resourceManager;
        /// <summary>
        /// Set only while the current variable is an XmlField; null otherwise, so every use is
        /// null-checked.
        /// </summary>
        private GeneratorSettingsXmlFieldControlPresenter _generatorSettingsXmlFieldControlPresenter;

        public void RegisterView(IGeneratorSettingsXmlControlView view,
            ResourceManager resourceManager)
        {
            try
            {
                // The view and resource manager are stored only when IsViewRegistered is true.
                if (IsViewRegistered)
                {
                    _view = view;
                    _resourceManager = resourceManager;
                }
            }
            catch (Exception exception)
            {
                ManageException(Shared.ErrorType.FatalError, exception);
            }
        }

	    public void UpdateSpecificationDefinition(SpecificationDefinitionXml
            specificationDefinition)
        {
            try
            {
                // The definition is kept on the view so that a field presenter created later in
                // DisplayUnknownGeneratorSettings starts with the same definition.
                _view.SpecificationDefinition = specificationDefinition;
                if (_generatorSettingsXmlFieldControlPresenter != null)
                {
                    _generatorSettingsXmlFieldControlPresenter
                        .UpdateSpecificationDefinition(specificationDefinition);
                }
            }
            catch (Exception exception)
            {
                ManageException(Shared.ErrorType.FatalError, exception);
            }
	    }

        public override void RefreshDisplay()
        {
            // The field presenter is refreshed before the base refresh.
            if (_generatorSettingsXmlFieldControlPresenter != null)
            {
                _generatorSettingsXmlFieldControlPresenter.RefreshDisplay();
            }
            base.RefreshDisplay();
        }

        protected override void UnbindCurrentGeneratorSetting()
        {
            if (_generatorSettingsXmlFieldControlPresenter != null)
            {
                // Detaching here keeps a presenter that is being dropped from forwarding further
                // changes.
                _generatorSettingsXmlFieldControlPresenter
                    .GeneratorSettings_PropertyChanged -=
                    GeneratorSettingsPresenter_GeneratorSettings_PropertyChanged;
            }
            base.UnbindCurrentGeneratorSetting();
        }

        protected override void SetCurrentGeneratorSettingsPresenter(
            Shared.VariableType? variableType)
        {
            // The existing field presenter is kept only for an XmlField type; any other type, or
            // null, clears it, so the next XmlField selection gets a new one from the view.
            _generatorSettingsXmlFieldControlPresenter =
                variableType == Shared.VariableType.XmlField ? _generatorSettingsXmlFieldControlPresenter : null;
            base.SetCurrentGeneratorSettingsPresenter(variableType);
        }

        protected override void DisplayUnknownGeneratorSettings()
        {
            if (_view.SelectedVariable.Type == Shared.VariableType.XmlField)
            {
                if (_generatorSettingsXmlFieldControlPresenter == null)
                {
                    _generatorSettingsXmlFieldControlPresenter =
                        _view.ShowGeneratorSettingsXmlField();
                    _generatorSettingsXmlFieldControlPresenter
                        .UpdateSpecificationDefinition(_view.SpecificationDefinition);
                }
                // Removing the handler before adding it again means repeated displays attach it
                // only once. Events raised while DisplayData loads the model are not forwarded.
                _generatorSettingsXmlFieldControlPresenter
                    .GeneratorSettings_PropertyChanged -=
                    GeneratorSettingsPresenter_GeneratorSettings_PropertyChanged;
                // The as cast gives null when SelectedVariable is not an XmlFieldVariable.
                _generatorSettingsXmlFieldControlPresenter.DisplayData(
                    new GeneratorSettingsXmlFieldModel(_view.SelectedVariable
                        as Shared.XmlFieldVariable));
                _generatorSettingsXmlFieldControlPresenter
                    .GeneratorSettings_PropertyChanged +=
                    GeneratorSettingsPresenter_GeneratorSettings_PropertyChanged;
            }
            else
            {
                base.DisplayUnknownGeneratorSettings();
            }
        }
    }
}
