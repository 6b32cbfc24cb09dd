/*
 * Process-wide singleton, created lazily on first access to Instance, that holds one settable
 * connector reference; Connector stays null until something assigns it.
 */
namespace Almevan.Connectors.Ensemble.UI.Presentation
{
    /// <summary>
    /// Context of the Ensemble connector: holds the connector instance that the provider registers when created.
    /// </summary>
    public class Context
    {
        #region Singleton (ThreadSafe)

        private static readonly object padlock = new object();

        private static Context _instance;

        protected Context()
        {
        }

        public static Context Instance
        {
            get
            {
                // Tested again inside the lock, so threads that raced past the first test still
                // create only one Context.
                if (_instance == null)
                {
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

        #endregion

        #region Properties

        public IConnector Connector { get; set; }

        #endregion
    }
}
