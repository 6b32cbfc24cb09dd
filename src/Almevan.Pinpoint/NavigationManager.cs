/*
 * Builds the main window and fills it with the search and filter screen, wiring each view to a
 * freshly created presenter. A single shared instance is reached through Instance.
 */
using Almevan.Pinpoint.Presentation;
using Almevan.Pinpoint.Shared;
using Almevan.Pinpoint.Shared.Presentation;
using Almevan.Shared;
using Almevan.Shared.UI;
using Almevan.Shared.UI.Presentation;

namespace Almevan.Pinpoint
{
    public class NavigationManager
    {
        private static NavigationManager _instance;
        private static readonly object padlock = new object();

        protected NavigationManager() { }

        public static NavigationManager Instance
        {
            get
            {
                // Double-checked locking: the unlocked test avoids the lock once the instance
                // exists, and the second test inside the lock stops two threads that both saw null
                // from each creating one.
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

        public Main ShowMain()
        {
            // Only constructs the window; the caller decides how to show or run it.
            return new Main(new MainPresenter());
        }

        public SearchAndFilterControlPresenter ShowSearchAndFilterControl(Main owner)
        {
            SearchAndFilterControlPresenter searchAndFilterControlPresenter = new SearchAndFilterControlPresenter();
            SearchAndFilterControl searchAndFilterControl = new SearchAndFilterControl(searchAndFilterControlPresenter);
            // Menu entries depend on whether the web service is installed and on the
            // ExperimentalIntegration setting.
            searchAndFilterControl.SetMenuVisibility(MainPresenter.IsPinpointWebServiceInstalled, ApplicationContext.Instance.AppSettings.GetAppSettingsEntry<bool>(AppSettingType.ExperimentalIntegration, true, false), true);
            // The new control replaces, and so disposes, whatever Main was showing before.
            owner.ChangeControl(searchAndFilterControl);

            return searchAndFilterControlPresenter;
        }
    }
}
