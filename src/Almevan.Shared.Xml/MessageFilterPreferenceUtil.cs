using System;
using System.ComponentModel;
using Almevan.Shared.Util;

namespace Almevan.Shared.Xml
{
	/// <summary>
	/// Class MessageFilterPreferenceUtil
	/// </summary>
	public class MessageFilterPreferenceUtil
	{
		#region Properties

		#region Internal

		private static bool _loadCancelled;

		#endregion Internal

		#endregion Properties

		#region Events

		#region Public

		/// <summary>
		/// Event triggered when the xml contains an unknown version
		/// </summary>
		public static event EventHandler<CancelEventArgs> UnknownVersionReading;
		
		#endregion Public

		#endregion Events

		#region Methods

		#region Public

		/// <summary>
		/// Load a message filter preference file, including his specification definitions header
		/// </summary>
		/// <param name="pathSource">Full path of a message filter preference file</param>
		/// <returns>MessageFilterPreference</returns>
		public static MessageFilterPreference LoadMessageFilterPreference(string pathSource)
		{
			try
			{
				MessageFilterPreferenceReaderUtil.UnknownVersionReading += MessageFilterPreferenceReaderUtil_UnknownVersionReading;
				MessageFilterPreference messageFilterPreference = XmlUtil.Deserialize<MessageFilterPreference>(pathSource, null, true);

				return (_loadCancelled) ? null : messageFilterPreference;
			}
			finally
			{
				_loadCancelled = false;
				MessageFilterPreferenceReaderUtil.UnknownVersionReading -= MessageFilterPreferenceReaderUtil_UnknownVersionReading;
			}
		}

		/// <summary>
		/// Save a message filter preference file
		/// </summary>
		/// <param name="pathDestination">Full path of the destination file</param>
		/// <param name="messageFilterPreference">MessageFilterPreference to save</param>
		public static void SaveMessageFilterPreference(string pathDestination, MessageFilterPreference messageFilterPreference)
		{
			XmlUtil.Serialize<MessageFilterPreference>(pathDestination, messageFilterPreference);
		}
		
		#endregion Public

		#region Private

		private static void MessageFilterPreferenceReaderUtil_UnknownVersionReading(object sender, CancelEventArgs e)
		{
			OnUnknownVersionReading(sender, e);
			_loadCancelled = e.Cancel;
		}

		#region Events

		private static void OnUnknownVersionReading(object sender, CancelEventArgs e)
		{
			EventHandler<CancelEventArgs> handler = UnknownVersionReading;
			if (handler != null) handler(sender, e);
		}

		#endregion Events

		#endregion Private

		#endregion Methods
	}
}
