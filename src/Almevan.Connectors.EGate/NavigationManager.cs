/*
 * Builds each connector UI piece by creating a presenter, wrapping it in its matching view and
 * then either handing the view to a caller-supplied editor to host or calling ShowModal on it with
 * an owner form. Every method returns the presenter it created. One lazily created shared instance
 * serves all requests and keeps no other state, so the methods can be called in any order.
 */
using Almevan.Connectors.EGate.UI;
using Almevan.Connectors.EGate.UI.Presentation;
using System.Windows.Forms;
namespace Almevan.Connectors.EGate
{
    #region NavigationManager

    public class NavigationManager
    {
        #region Instance

        private static NavigationManager _instance;

        /// <summary>
        /// Protected rather than private, so derived classes can still construct; other code goes
        /// through Instance.
        /// </summary>
        protected NavigationManager() { }

        private static readonly object padlock = new object();

        public static NavigationManager Instance
        {
            get
            {
                // The outer check skips taking the lock once the instance exists.
                if (_instance == null)
                {
                    lock (padlock)
                    {
                        // Re-checked under the lock so two threads that both saw null cannot each
                        // create an instance.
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

        #region DataAccessConnectionInformation methods

        public DataAccessConnectionInformationControlPresenter ShowDataAccessConnectionInformationControl(IDataAccessConnectionEditor dataAccessConnectionEditor)
        {
            // The presenter comes first because the view takes it in its constructor.
            var presenter = new DataAccessConnectionInformationControlPresenter();
            var control = new DataAccessConnectionInformationControl(presenter);
            // The editor receives only the control, so the returned presenter is the caller's only
            // reference to it.
            dataAccessConnectionEditor.AddConnectionControl(control);

            return presenter;
        }

        #endregion

        #region DataImporterConfiguration methods

        public DataImporterConfigurationControlPresenter ShowDataImporterConfigurationControl(IDataImporterConfigurationEditor dataImporterConfigurationEditor)
        {
            var presenter = new DataImporterConfigurationControlPresenter();
            var control = new DataImporterConfigurationControl(presenter);
            dataImporterConfigurationEditor.AddConfigurationControl(control);

            return presenter;
        }

        #endregion

        #region SchemaSelector methods

        public SchemaSelectorPresenter ShowSchemaSelector(Form owner)
        {
            var presenter = new SchemaSelectorPresenter();
            var schemaSelector = new SchemaSelector(presenter);
            schemaSelector.ShowModal(owner);

            return presenter;
        }

        #endregion

        #region EventTypeSelector methods

        public EventTypeSelectorPresenter ShowEventTypeSelector(Form owner, EventTypeModel data)
        {
            // The model goes to the presenter, not to the view, which reaches it only through the
            // presenter.
            var presenter = new EventTypeSelectorPresenter(data);
            var schemaSelector = new EventTypeSelector(presenter);
            schemaSelector.ShowModal(owner);

            return presenter;
        }

        #endregion

        #region TriggerEventConfiguration methods

        public TriggerEventConfigurationPresenter ShowTriggerEventConfiguration(Form owner, TriggerEventConfigurationModel data)
        {
            var presenter = new TriggerEventConfigurationPresenter(data);
            var schemaSelector = new TriggerEventConfiguration(presenter);
            schemaSelector.ShowModal(owner);

            return presenter;
        }

        #endregion

        #endregion
    }

    #endregion
}
