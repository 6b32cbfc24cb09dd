using Almevan.Shared.UI.Presentation;
using Almevan.Shared.UI.Resources;

namespace Almevan.Shared.UI
{
    /// <summary>
    /// Settings of the KeepOriginal generator: it has none to edit; the control says what the generator does.
    /// </summary>
    public class GeneratorSettingsKeepOriginalControl : GeneratorSettingsDescriptionControl<GeneratorSettingsKeepOriginalModel, KeepOriginalVariable>, IGeneratorSettingsKeepOriginalControlView
    {
        #region Constructor

        public GeneratorSettingsKeepOriginalControl(GeneratorSettingsKeepOriginalControlPresenter presenter)
            : base(presenter.UnregisterView, "Keeps the original value of the field.")
        {
            presenter.RegisterView(this, Resource.ResourceManager);
        }

        #endregion
    }
}
