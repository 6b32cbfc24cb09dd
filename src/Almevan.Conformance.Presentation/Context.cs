/*
 * Keeps one lazily created GUI context and passes configuration reads and writes through to the
 * shared application context's settings.
 */
using Almevan.Shared;

namespace Almevan.Conformance.Presentation
{
    /// <summary>
    /// The App context of Conformance GUI
    /// </summary>
    public sealed class Context
    {
        private static Context _instance = null;
        private Context() { }
        /// <summary>
        /// The single instance of the context
        /// </summary>
        public static Context Instance
        {
            get
            {
                if (_instance == null)
                {
                    // The second null check inside the lock stops two threads that both passed the
                    // first check from each creating an instance.
                    lock (padlock)
                    {
                        if (_instance == null)
                        {
                            _instance = new Context();
                        }
                    }
                }
                return _instance;
            }
        }

        /// <summary>
        /// Configuration services
        /// </summary>
        public ConfigModel Config
        {
            // Each read wraps the current settings in a new ConfigModel.
            get => new ConfigModel(ApplicationContext.Instance.AppSettings);
            // Assigning null resets the settings to a new AppSettings instead of storing null.
            set => ApplicationContext.Instance.AppSettings = value != null ? value.GetObjectFromModel() : new AppSettings();
        }

        private static readonly object padlock = new object();

    }
}
