namespace Almevan.Connectors.Mirth.UI.Presentation
{
	/// <summary>
	/// Singleton class containing references to the Almevan base classes (ex. Connector)
	/// </summary>
	public class Context
	{
		private static readonly object padlock = new object();
		private static Context _instance;

		protected Context()
		{ }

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
		/// Gets or sets the connector.
		/// </summary>
		public IConnector Connector { get; set; }

	}
}
