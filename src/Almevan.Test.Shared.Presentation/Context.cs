/*
 * Holds one shared Context, created lazily under a lock, with a read-only flag and access to the
 * application settings as a ConfigModel.
 */
using System;
using Almevan.Test.Shared.Presentation;

namespace Almevan.Test.Shared.Presentation
{
    public sealed class Context
    {
        private static readonly object padlock = new object();
        private static Context _instance = null;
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
                        // The check is repeated inside the lock so two threads that both saw null
                        // still create only one instance.
                        if (_instance == null)
                        {
                            _instance = new Context();
                        }
                    }
                }
                return _instance;
            }
        }

        public Boolean IsReadOnly { get; set; }
        public ConfigModel Config
        {
            get
            {
                // Each read wraps the current application settings in a new ConfigModel.
                return new ConfigModel(Almevan.Shared.ApplicationContext.Instance.AppSettings);
            }
            set
            {

                // Assigning null installs a new default AppSettings.
                Almevan.Shared.ApplicationContext.Instance.AppSettings = value != null ? value.GetObjectFromModel() : new Almevan.Shared.AppSettings();
            }
        }
    }
}
