/*
 * Keeps one shared instance that builds Ensemble UI controls, each paired with a new presenter,
 * and hands the control to an editor the caller supplies. The caller keeps the returned presenter
 * to drive the control, while the editor decides where the control is shown.
 */
using Almevan.Connectors.Ensemble.UI;
using Almevan.Connectors.Ensemble.UI.Presentation;

namespace Almevan.Connectors.Ensemble
{
    public class NavigationManager
    {
        #region Fields and Constants
        private static readonly object padlock = new object();

        private static NavigationManager _instance;
        #endregion


        #region Constructors
        protected NavigationManager()
        {

        }

        public static NavigationManager Instance
        {
            get
            {
                // The outer test skips the lock once the instance exists; the inner test stops two
                // threads that both passed the outer test from each creating an instance.
                if (_instance == null)
                {
                    lock (padlock)
                    {
                        if (_instance == null)
                        {
                            _instance = new NavigationManager();
                        }
                    }
                }

                return _instance;
            }
        }
        #endregion

        #region Methods

        public DataAccessConnectionInformationControlPresenter ShowDataAccessConnectionInformationControl(IDataAccessConnectionEditor dataAccessConnectionEditor)
        {
            var presenter = new DataAccessConnectionInformationControlPresenter();
            var control = new DataAccessConnectionInformationControl(presenter);

            // A null editor throws here, after the presenter and control have already been built.
            dataAccessConnectionEditor.AddConnectionControl(control);

            return presenter;
        }

        public DataImporterConfigurationControlPresenter ShowDataImporterConfigurationControl(IDataImporterConfigurationEditor dataImporterConfigurationEditor)
        {
            var presenter = new DataImporterConfigurationControlPresenter();
            var control = new DataImporterConfigurationControl(presenter);

            dataImporterConfigurationEditor.AddConfigurationControl(control);

            return presenter;
        }
        #endregion
    }
}
