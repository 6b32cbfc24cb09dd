/*
 * Option control for the gap-analysis setting that compares fields by position, bound through the
 * base control to that option and its label. The presenter is registered in the constructor and
 * unregistered on disposal.
 */
using Almevan.Conformance.Shared.Presentation;
using Almevan.Conformance.Shared.Resources;
using Almevan.Shared.HL7;

namespace Almevan.Conformance.Shared
{
    /// <summary>
    /// Dialog of the gap settings: whether the fields are compared by position.
    /// </summary>
    public class ConfigureGapSettings : GapAnalysisOptionControl, IConfigureGapSettingsView
    {
        #region Members

        private readonly ConfigureGapSettingsPresenter _presenter;

        #endregion

        #region Constructors

        public ConfigureGapSettings(ConfigureGapSettingsPresenter presenter)
            : base(GapAnalysisOptions.CompareItemsByPosition, "Compare the fields by position")
        {
            _presenter = presenter;
            _presenter.RegisterView(this, Resource.ResourceManager);
        }

        #endregion

        #region Methods

        protected override void Dispose(bool disposing)
        {
            // Only an explicit Dispose unregisters, detaching the presenter before the base
            // control releases its resources.
            if (disposing && _presenter != null)
            {
                _presenter.UnregisterView();
            }
            base.Dispose(disposing);
        }

        #endregion
    }
}
