/*
 * Keeps one lazily created, process-wide Context that holds a settable connector shared by its
 * callers.
 */
namespace Almevan.Connectors.Rhapsody.UI.Presentation
{
    public class Context
    {
        private static readonly object padlock = new object();
        private static Context _instance;
        protected Context()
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
                        // Checked again under the lock so two threads that both saw null create
                        // only one instance.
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
        /// Stays null until a caller assigns it.
        /// </summary>
        public IConnector Connector { get; set; }
}
}
