/*
 * Option control for one gap-analysis setting, whether all filter elements are shown. The base
 * control binds it to that option and its label. The constructor registers the view with the
 * presenter and its resources, and Dispose unregisters it.
 */
using Almevan.Conformance.Shared.Presentation;
using Almevan.Conformance.Shared.Resources;
using Almevan.Shared.HL7;

namespace Almevan.Conformance.Shared
{
    /// <summary>
    /// Dialog of the filter elements: whether all the filter elements are shown.
    /// </summary>
    public class ConfigureFilterElement : GapAnalysisOptionControl, IConfigureFilterElementView
    {
        #region Members

        private readonly ConfigureFilterElementPresenter _presenter;

        #endregion

        #region Constructors

        public ConfigureFilterElement(ConfigureFilterElementPresenter presenter)
            : base(GapAnalysisOptions.ShowAllFilterElements, "Show all the filter elements")
        {
            _presenter = presenter;
            _presenter.RegisterView(this, Resource.ResourceManager);
        }

        #endregion

        #region Methods

        protected override void Dispose(bool disposing)
        {
            // Unregisters only on explicit disposal, so the presenter stops addressing a view that
            // is being torn down. The base control is disposed in both cases.
            if (disposing && _presenter != null)
            {
                _presenter.UnregisterView();
            }
            base.Dispose(disposing);
        }

        #endregion
    }
}
