/*
 * Holds one lazily created, lock-guarded instance whose Config property wraps ApplicationContext's
 * AppSettings in a ConfigModel when read and unwraps it when set.
 */
using Almevan.Shared;

namespace Almevan.Reader.Presentation
{
	public sealed class Context
	{
		#region Constructors

		/// <summary>
		/// Private, default constructor.
		/// </summary>
		Context()
		{
		}
		#endregion

		#region Singleton

		static Context _instance = null;
		static readonly object padlock = new object();

		/// <summary>
		/// Create a required singleton instance.
		/// </summary>
		public static Context Instance
		{
			get
			{
				// Locking keeps concurrent first reads from creating two instances.
				lock(padlock)
				{
					if(_instance == null)
					{
						_instance = new Context();
					}

					return _instance;
				}
			}
		}
		#endregion

		#region Properties
		/// <summary>
		/// Application Config
		/// </summary>
		public ConfigModel Config
		{
			get
			{
				return new ConfigModel(ApplicationContext.Instance.AppSettings);
			}
			set
			{
				// A null model resets the settings to a new default AppSettings instead of storing
				// null.
				ApplicationContext.Instance.AppSettings = value == null ? new AppSettings() : value.GetObjectFromModel();
			}
		}
		#endregion
	}
}
