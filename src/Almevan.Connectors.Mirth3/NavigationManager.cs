/*
 * Builds presenter and control pairs for the connection-information and importer-configuration
 * screens, places each control in the editor it is given, and returns the presenter so the caller
 * can drive that screen. Callers reach one shared instance through Instance, which is created on
 * first use under a lock.
 */
using Almevan.Connectors.Mirth3.UI;
using Almevan.Connectors.Mirth3.UI.Presentation;

namespace Almevan.Connectors.Mirth3
{
    public class NavigationManager
    {
        private static NavigationManager _instance;
        private static readonly object padlock = new object();

        /// <summary>
        /// Being protected, this constructor keeps outside code from creating instances, so they
        /// use Instance.
        /// </summary>
        protected NavigationManager()
        {
        }

        public static NavigationManager Instance
        {
            get
            {
                // The unlocked check skips locking once the instance exists. The check repeated
                // inside the lock stops a thread that waited there from replacing an instance
                // another thread just created.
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

        public DataAccessConnectionInformationControlPresenter ShowDataAccessConnectionInformationControl(IDataAccessConnectionEditor dataAccessConnectionEditor)
        {
            // The presenter must exist first because the control's constructor takes it.
            DataAccessConnectionInformationControlPresenter dataAccessConnectionInformationControlPresenter = new DataAccessConnectionInformationControlPresenter();
            DataAccessConnectionInformationControl control = new DataAccessConnectionInformationControl(dataAccessConnectionInformationControlPresenter);
            // A null editor throws here, after the presenter and control were already built.
            dataAccessConnectionEditor.AddConnectionControl(control);
            return dataAccessConnectionInformationControlPresenter;
        }

        public DataImporterConfigurationControlPresenter ShowDataImporterConfigurationControl(IDataImporterConfigurationEditor dataImporterConfigurationEditor)
        {
            var configurationControlPresenter = new DataImporterConfigurationControlPresenter();
            var configurationControl = new DataImporterConfigurationControl(configurationControlPresenter);
            dataImporterConfigurationEditor.AddConfigurationControl(configurationControl);
            return configurationControlPresenter;
        }
    }
}
