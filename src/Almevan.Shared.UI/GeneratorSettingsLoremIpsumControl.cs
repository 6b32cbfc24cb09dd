using Almevan.Shared.UI.Presentation;
using Almevan.Shared.UI.Resources;

namespace Almevan.Shared.UI
{
    /// <summary>
    /// Settings of the LoremIpsum generator: it has none to edit; the control says what the generator does.
    /// </summary>
    public class GeneratorSettingsLoremIpsumControl : GeneratorSettingsDescriptionControl<GeneratorSettingsLoremIpsumModel, LoremIpsumVariable>, IGeneratorSettingsLoremIpsumControlView
    {
        #region Constructor

        public GeneratorSettingsLoremIpsumControl(GeneratorSettingsLoremIpsumControlPresenter presenter)
            : base(presenter.UnregisterView, "Generates placeholder text (lorem ipsum).")
        {
            presenter.RegisterView(this, Resource.ResourceManager);
        }

        #endregion
    }
}
