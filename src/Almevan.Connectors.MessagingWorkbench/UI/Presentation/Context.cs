namespace Almevan.Connectors.MessagingWorkbench.UI.Presentation
{
    /// <summary>
    /// Context singleton class
    /// </summary>
    public class Context
    {
        private static Context _instance = null;
        private static readonly object padlock = new object();
        /// <summary>
        /// default constructor for the Context class
        /// </summary>
        protected Context()
        { }

        /// <summary>
        /// Gets the instance of the singleton
        /// </summary>
        public static Context Instance 
        {
            get
            {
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
        /// <summary>
        /// Gets or sets the connector
        /// </summary>
        public Almevan.Connectors.IConnector Connector { get; set; }
    }
}
