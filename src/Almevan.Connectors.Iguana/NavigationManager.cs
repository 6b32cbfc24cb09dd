/*
 * Holds one shared, lazily created manager that wires editor screens. Each Show method creates a
 * new presenter, builds a control around it, adds the control to the editor passed in and returns
 * the presenter so the caller can drive the screen. A new presenter and control pair is made on
 * every call.
 */
using System.Windows.Forms;
using Almevan.Connectors.Iguana.UI;
using Almevan.Connectors.Iguana.UI.Presentation;


namespace Almevan.Connectors.Iguana
{
    public class NavigationManager
    {
        private static readonly object padlock = new object();
        private static NavigationManager _instance;


        /// <summary>
        /// Outside code can reach the manager only through Instance, which always creates a base
        /// NavigationManager.
        /// </summary>
        protected NavigationManager()
        {
        }


        public static NavigationManager Instance
        {
            get
            {
                // The first check skips the lock once the instance exists. The second check, made
                // inside the lock, stops two threads that both saw null from each creating an
                // instance.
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


        /// <summary>
        /// The presenter is created first because the control's constructor takes it. A null editor
        /// throws only after both objects are built.
        /// </summary>
        public DataAccessConnectionInformationControlPresenter ShowDataAccessConnectionInformationControl(IDataAccessConnectionEditor dataAccessConnectionEditor)
        {
            var presenter = new DataAccessConnectionInformationControlPresenter();
            var control = new DataAccessConnectionInformationControl(presenter);            
            dataAccessConnectionEditor.AddConnectionControl(control);
            return presenter;
        }


        /// <summary>
        /// Follows the same order as the connection screen: presenter, then control, then adding
        /// the control to the editor.
        /// </summary>
        public DataImporterConfigurationControlPresenter ShowDataImporterConfigurationControl(IDataImporterConfigurationEditor dataImporterConfigurationEditor)
        {
            var presenter = new DataImporterConfigurationControlPresenter();
            var control = new DataImporterConfigurationControl(presenter);
            dataImporterConfigurationEditor.AddConfigurationControl(control);
            return presenter;
        }
    }
}
