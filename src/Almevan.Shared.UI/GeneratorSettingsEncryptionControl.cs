using Almevan.Shared.UI.Presentation;
using Almevan.Shared.UI.Resources;

namespace Almevan.Shared.UI
{
    /// <summary>
    /// Settings of the Encryption generator: it has none to edit; the control says what the generator does.
    /// </summary>
    public class GeneratorSettingsEncryptionControl : GeneratorSettingsDescriptionControl<GeneratorSettingsEncryptionModel, EncryptValueVariable>, IGeneratorSettingsEncryptionControlView
    {
        #region Constructor

        public GeneratorSettingsEncryptionControl(GeneratorSettingsEncryptionControlPresenter presenter)
            : base(presenter.UnregisterView, "Replaces the value by its encrypted form.")
        {
            presenter.RegisterView(this, Resource.ResourceManager);
        }

        #endregion
    }
}
