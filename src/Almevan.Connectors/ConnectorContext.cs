namespace Almevan.Connectors
{
	using System;
	using System.Collections.Generic;
	using System.Reflection;
	using Util;

	public class ConnectorContext
	{
		/// <summary> Sigleton design pattern </summary>
		static ConnectorContext _instance;
		/// <summary> Lock for static methods </summary>
		static readonly object padlock = new object();
		
		/// <summary> Dictionary of connector type </summary>
		Dictionary<Type, List<Type>> _connectors;		

		protected ConnectorContext()
		{
		}

		/// <summary> Dictionary of connector </summary>
		Dictionary<Type, List<Type>> Connectors
		{
			get
			{
				if (_connectors == null)
				{
					_connectors = new Dictionary<Type, List<Type>>();
				}
				return _connectors;
			}
			set { _connectors = value; }
		}
		
		/// <summary>
		/// Singleton intenciator
		/// </summary>		
		/// <returns>Instance of the ConnectorContext class</returns>
		public static ConnectorContext Instance
		{
			get
			{
				if (_instance == null)
				{
					lock (padlock)
					{
						if (_instance == null)
						{
							_instance = new ConnectorContext();
						}
					}
				}
				return _instance;
			}
		}
		
		/// <summary> Returns the connector version </summary>
		public string ConnectorVersion => 
			Assembly.GetCallingAssembly().GetName().Version.ToString();
				
		/// <summary> Loads the connector for the type </summary>		
		public void LoadConnectors()
		{
			Connectors = ConnectorUtil.LoadConnectors();
		}

		/// <summary> Gets connector for a specific type</summary>
		/// <param name="implentedType">Implemented type</param>
		/// <returns>List of connectors</returns>
		public List<Type> GetConnectors(Type implentedType)
		{
			if (implentedType != null)
			{
				// Return the connectors registered for the type.
				if (Connectors.ContainsKey(implentedType))
				{
					return Connectors[implentedType];
				}
			}
			return new List<Type>();
		}
	}
}
