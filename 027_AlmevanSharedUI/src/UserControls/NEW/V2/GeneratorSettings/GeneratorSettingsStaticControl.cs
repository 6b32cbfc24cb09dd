using Almevan.Shared.UI.Presentation;
using Almevan.Shared.UI.Resources;

namespace Almevan.Shared.UI
{
    /// <summary>
    /// Settings of the Static generator: it has none to edit; the control says what the generator does.
    /// </summary>
    public class GeneratorSettingsStaticControl : GeneratorSettingsDescriptionControl<GeneratorSettingsStaticModel, StaticVariable>, IGeneratorSettingsStaticControlView
    {
        #region Constructor

        public GeneratorSettingsStaticControl(GeneratorSettingsStaticControlPresenter presenter)
            : base(presenter.UnregisterView, "Generates the static value of the variable, the same in every message.")
        {
            presenter.RegisterView(this, Resource.ResourceManager);
        }

        #endregion
    }
}
