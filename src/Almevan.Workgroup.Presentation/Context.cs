/*
 * Gives one shared, lazily created Context whose Config property reads and writes the settings
 * held by ApplicationContext.Instance, wrapping them in a ConfigModel on read and converting back
 * with GetObjectFromModel on write.
 */
using Almevan.Shared;
using System.Resources;

namespace Almevan.Workgroup.Presentation
{
    public class Context
    {
        #region Singleton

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
                        // Checked again under the lock so that two threads that both saw null
                        // create only one instance.
                        if (_instance == null)
                        {
                            _instance = new Context();
                        }
                    }
                }
                return _instance;
            }
        }

        #endregion

        public ConfigModel Config
        {
            get
            {
                // Each read constructs a new ConfigModel.
                return new ConfigModel(ApplicationContext.Instance.AppSettings);
            }
            set
            {
                // Assigning null resets the settings to a new AppSettings.
                ApplicationContext.Instance.AppSettings = value != null ? value.GetObjectFromModel() : new AppSettings();
            }
        }
    }
}
