/*
 * Passes a connector log event to the ErrorUtil method for its LogType. A null event is ignored,
 * and so is any LogType other than the four handled.
 */
using Almevan.Connectors;
using Almevan.Shared.Util;
using System;

namespace Almevan.Connectors.Util
{
	/// <summary>
	/// Connector log event handler.
	/// </summary>
	public class ConnectorLogEventHandler
	{
		/// <summary>
		/// Log entry.
		/// </summary>
		public static void Log(object sender, LogEventArgs e)
		{
			if (e != null)
			{
				switch (e.LogType)
				{
					case LogType.Debug:
						ErrorUtil.LogDebug(e.Message);
						break;
					case LogType.Info:
						ErrorUtil.LogInfo(e.Message);
						break;
					case LogType.Warning:
						ErrorUtil.LogWarn(e.Message);
						break;
					case LogType.Error:
						// Error events carrying an exception use the overload that also takes the
						// exception; otherwise only the message is logged.
						if (e.Exception != null)
						{
							ErrorUtil.LogError(e.Message, e.Exception);
						}
						else
						{
							ErrorUtil.LogError(e.Message);
						}
						break;
				}
			}
		}
	}
}
