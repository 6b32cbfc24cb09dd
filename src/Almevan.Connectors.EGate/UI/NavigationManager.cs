using System.Windows.Forms;
using Almevan.Shared.UI;
using Almevan.Shared.UI.Presentation;

namespace Almevan.Connectors.EGate.UI
{
	/// <summary>
	/// Provides single point of navigation for all data access configuration UI. All data access configuration model
	/// parts must navigate though this class.
	/// Navigation method names should be in imperative and must have Show prefix.
	/// Navigation method must have as the owner as first argument. The model presenter class should be the last one.
	/// Navigation classm may provide variable number of parameters after the form owner, with model presenter class
	/// being the last one always.
	/// </summary>
	public class NavigationManager
	{
		#region Singleton
		// Singleton getter
		public static NavigationManager Instance
		{
			get 
			{
				// Synchronizes the instance getter with locking, so the same instance 
				// is returned in case it is called in multiple threads.
				if (_instance == null)
				{
					lock (padlock)
					{
						if (_instance == null)
						{
							_instance = new NavigationManager();
						}
					}
				}
				return _instance; 
			}
		}

		#endregion /Singleton

		#region Fields

		private static readonly object padlock = new object();

		private static NavigationManager _instance;

		#endregion /Fields

		#region Constructors

		/// <summary>
		/// Hide constructor. Prevents default constructor creation.
		/// </summary>
		protected NavigationManager()
		{
		}

		#endregion /Constructors

		#region Show methods

		public DataAccessConnectionEditorPresenter ShowDataAccessConnectionEditor(Form owner, DataAccessConnectionEditorModel data) 
		{
			DataAccessConnectionEditorPresenter editor = new DataAccessConnectionEditorPresenter(data);
			new DataAccessConnectionEditor(editor).ShowModal(owner);
			return editor;
		}

		#endregion /Show methods
	}
}
