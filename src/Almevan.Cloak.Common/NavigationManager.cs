/*
 * Opens the Cloak web service dialogs through a single shared instance. Each Show method builds a
 * presenter from the given model, builds the matching dialog around that presenter, shows it
 * modally over the owner, and returns the presenter. The instance is created lazily on first
 * access under a lock.
 */
using System.Windows.Forms;
using Almevan.Cloak.Common.Presentation;
using Almevan.Shared;
using WebServiceStatisticsPresenter = Almevan.Shared.HL7.UI.Presentation.WebServiceStatisticsPresenter;
using WebServiceStatisticsModel = Almevan.Shared.HL7.UI.Presentation.WebServiceStatisticsModel;
using ManageWebServiceLicensePresenter = Almevan.Shared.HL7.UI.Presentation.ManageWebServiceLicensePresenter;
using ManageWebServiceLicense = Almevan.Shared.HL7.UI.ManageWebServiceLicense;

namespace Almevan.Cloak.Common
{
    /// <summary>
    /// Navigation manager
    /// </summary>
    public class NavigationManager
    {
        /// <summary>
        /// Lock object that guards creation of the single instance.
        /// </summary>
        private static readonly object padlock = new object();
        /// <summary>
        /// Stays null until Instance is first read.
        /// </summary>
        private static NavigationManager _instance;

        /// <summary>
        /// Protected so other code cannot create instances directly, though subclasses still can.
        /// </summary>
        protected NavigationManager()
        {
        }

        /// <summary>
        /// Gets the instance
        /// </summary>
        public static NavigationManager Instance
        {
            get
            {
                // Double-checked locking: the outer check skips the lock once the instance exists,
                // and the inner check stops two threads that both saw null from each creating an
                // instance.
                if (_instance == null)
                {
                    lock (padlock)
                    {
                        if (_instance == null)
                            _instance = new NavigationManager();
                    }
                }
                return _instance;
            }
        }

        /// <summary>
        /// Show the view 'ConfigureWebService'
        /// </summary>
        /// <param name="owner">Form : owner</param>
        public ConfigureWebServicePresenter ShowConfigureWebService(ConfigureWebServiceModel data, Form owner)
        {
            // The presenter exists before the dialog, so the dialog can register with it when it
            // loads.
            ConfigureWebServicePresenter presenter = new ConfigureWebServicePresenter(data);
            ConfigureWebService dlg = new ConfigureWebService(presenter);
            dlg.ShowModal(owner);
            return presenter;
        }

        /// <summary>
        /// Show the view 'WebServiceStatistics'
        /// </summary>
        /// <param name="owner">Form : owner</param>
        public WebServiceStatisticsPresenter ShowWebServiceStatistics(WebServiceStatisticsModel data, Form owner)
        {
            WebServiceStatisticsPresenter presenter = new WebServiceStatisticsPresenter(data);
            WebServiceStatistics dlg = new WebServiceStatistics(presenter);
            dlg.ShowModal(owner);
            return presenter;
        }

        /// <summary>
        /// Show the view 'ManageWebServiceLicense'
        /// </summary>
        /// <param name="owner">Form : owner</param>
        public ManageWebServiceLicensePresenter ShowManageWebServiceLicense(ConfigureWebServiceModel data, Form owner)
        {
            // The license dialog is given the same configuration model type as the configuration
            // dialog.
            ManageWebServiceLicensePresenter presenter = new ManageWebServiceLicensePresenter(data);
            ManageWebServiceLicense dlg = new ManageWebServiceLicense(presenter);
            dlg.ShowModal(owner);
            return presenter;
        }
    }
}
