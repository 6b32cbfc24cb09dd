using System;
using System.ComponentModel;
using System.Xml;
using Almevan.Shared.Entity;

namespace Almevan.Shared
{
	/// <summary>
	/// Represents a utility that provides multiple development environment readers.
	/// </summary>
	public class DevelopmentEnvironmentReaderUtil
	{
		#region Events
		/// <summary>
		/// Occurs when an unknown version is read.
		/// </summary>
		public static event EventHandler<CancelEventArgs> UnknownVersionReading;
		#endregion Events

		#region Shared/Public
		#region Shared
		#region Methods
		/// <summary>
		/// Try to read a development environment from <see cref="XmlReader"/> markup.
		/// </summary>
		/// <param name="reader">The XML reader.</param>
		/// <returns>Development environment if found; otherwise null.</returns>
		public static DevelopmentEnvironment ReadDevelopmentEnvironment(XmlReader reader)
		{
			IDevelopmentEnvironmentReader developmentEnvironmentReader = DevelopmentEnvironmentReaderUtil.GetReader(!String.IsNullOrEmpty(reader["Version"]) ? reader["Version"] : "4.2");
			if (developmentEnvironmentReader != null)
			{
				return developmentEnvironmentReader.ReadDevelopmentEnvironment(reader);
			}

			return null;
		}
		#endregion Methods

		#region Events/Handlers
		/// <summary>
		/// Handles when an unknown version is read.
		/// </summary>
		/// <returns><c>true</c> if the default implementation should be applied; otherwise <c>false</c>.</returns>
		protected static bool OnUnknownVersionReading()
		{
			CancelEventArgs cancelEventArgs = new CancelEventArgs();
			if (DevelopmentEnvironmentReaderUtil.UnknownVersionReading != null)
			{
				DevelopmentEnvironmentReaderUtil.UnknownVersionReading.Invoke(typeof(DevelopmentEnvironmentReaderUtil), cancelEventArgs);
			}

			return !cancelEventArgs.Cancel;
		}
		#endregion Events/Handlers
		#endregion Shared
		#endregion Shared/Public

		#region Shared/Private
		#region Methods
		private static IDevelopmentEnvironmentReader GetReader(string version)
		{
			if (version == "4.2" || version == "3.8")
			{
				return new DevelopmentEnvironmentReader_v4_2();
			}
			else if (DevelopmentEnvironmentReaderUtil.OnUnknownVersionReading())
			{
				return new DevelopmentEnvironmentReader_v4_2();
			}
			else
			{
				return null;
			}
		}
		#endregion Methods
		#endregion Shared/Private
	}
}
