using System;
using System.ComponentModel;
using Almevan.Shared.Util;

namespace Almevan.Shared
{
	/// <summary>
	/// Loads and saves diagram files.
	/// </summary>
	public static class DiagramUtil
	{
		#region Events
		/// <summary>
		/// Occurs when a diagram of an unknown version is read (see <see cref="DiagramReaderUtil.UnknownVersionReading"/>).
		/// </summary>
		public static event EventHandler<CancelEventArgs> UnknownVersionReading
		{
			add { DiagramReaderUtil.UnknownVersionReading += value; }
			remove { DiagramReaderUtil.UnknownVersionReading -= value; }
		}
		#endregion Events

		#region Methods
		/// <summary>
		/// Reads a diagram file.
		/// </summary>
		/// <param name="pathSource">The path of the file.</param>
		/// <returns>Diagram.</returns>
		public static Diagram LoadDiagram(string pathSource)
		{
			return XmlUtil.Deserialize<Diagram>(pathSource);
		}

		/// <summary>
		/// Writes a diagram file, in a folder created when missing (a library document is written in the library's
		/// temporary folder first); an error goes to the caller.
		/// </summary>
		/// <param name="pathDestination">The path of the file.</param>
		/// <param name="diagram">The diagram.</param>
		public static void SaveDiagram(string pathDestination, Diagram diagram)
		{
			FileUtil.CreateDirectoryIfNotExists(pathDestination);
			XmlUtil.Serialize(pathDestination, diagram, null, true);
		}
		#endregion Methods
	}
}
