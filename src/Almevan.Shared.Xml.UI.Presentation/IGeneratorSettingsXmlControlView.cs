/*
 * Extends the general generator settings view with a specification definition and a way to open a
 * per-field XML generator settings control.
 */
using Almevan.Shared.UI.Presentation;

namespace Almevan.Shared.Xml.UI.Presentation {
    public interface IGeneratorSettingsXmlControlView : IGeneratorSettingsControlView, IBaseView {
        #region Getter/Setter Methods
        SpecificationDefinitionXml SpecificationDefinition { get; set; }
        #endregion

        GeneratorSettingsXmlFieldControlPresenter ShowGeneratorSettingsXmlField();
    }
}
