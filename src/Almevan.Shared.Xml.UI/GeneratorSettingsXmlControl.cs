using Almevan.Shared.UI;
using Almevan.Shared.Xml.UI.Presentation;

namespace Almevan.Shared.Xml.UI
{
    /// <summary>
    /// Generator settings of the XML de-identification: the shared settings plus the XML field variable, whose XPath comes from the profile.
    /// </summary>
    public class GeneratorSettingsXmlControl : GeneratorSettingsControl, IGeneratorSettingsXmlControlView
    {
        #region Constructors

        public GeneratorSettingsXmlControl(GeneratorSettingsXmlControlPresenter presenter)
            : base(presenter)
        {
            presenter.RegisterView(this, Resources.Resource.ResourceManager);
        }

        #endregion

        #region Public Properties

        public SpecificationDefinitionXml SpecificationDefinition { get; set; }

        public GeneratorSettingsXmlFieldControlPresenter ShowGeneratorSettingsXmlField()
        {
            return NavigationManager.Instance.ShowGeneratorSettingsXmlField(this);
        }

        #endregion
    }
}
