/*
 * Holds one lazily created Context and exposes the shared application settings through it as a
 * ConfigModel, converting between the two forms on each get and set.
 */
using Almevan.Shared;

namespace Almevan.Pinpoint.Shared.Presentation
{
    public sealed class Context
    {
        private static readonly object padlock = new object();
        private static Context _instance;

        private Context()
        {
        }

        public static Context Instance
        {
            get
            {
                if (_instance == null)
                {
                    lock (padlock)
                    {
                        // The second check inside the lock stops two threads that both saw null
                        // outside it from each creating an instance.
                        if (_instance == null)
                        {
                            _instance = new Context();
                        }
                    }
                }
                return _instance;
            }
        }

        public ConfigModel Config
        {
            get
            {
                // Each read builds a new ConfigModel over whatever AppSettings the application
                // context holds at that moment.
                return new ConfigModel(ApplicationContext.Instance.AppSettings);
            }
            set
            {
                // Assigning null resets the settings to a new AppSettings rather than storing
                // null.
                ApplicationContext.Instance.AppSettings = value != null ? value.GetObjectFromModel() : new AppSettings();
            }
        }
    }
}
