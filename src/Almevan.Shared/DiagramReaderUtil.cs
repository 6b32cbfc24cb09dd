using System;
using System.ComponentModel;
using System.Xml;

namespace Almevan.Shared
{
	/// <summary>
	/// Represents a utility that provides multiple diagram readers.
	/// </summary>
	public class DiagramReaderUtil
	{
		#region Constants
		/// <summary>
		/// Name of the attribute <see cref="DiagramDocument.VersionNumber"/>.
		/// </summary>
		public const string XML_ATTRIBUTE_VERSION = "Version";
		#endregion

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
		/// Reads a diagram from the <see cref="XmlReader"/> object.
		/// </summary>
		/// <param name="reader">The XML reader.</param>
		/// <returns>Diagram.</returns>
		public static Diagram ReadDiagram(XmlReader reader)
		{
			IDiagramReader diagramReader = DiagramReaderUtil.GetReader(reader);
			if (diagramReader != null)
			{
				return diagramReader.ReadDiagram(reader);
			}

			return null;
		}
		/// <summary>
		/// Reads an icon manager from the <see cref="XmlReader"/> object.
		/// </summary>
		/// <param name="reader">The XML reader.</param>
		/// <returns>Icon manager.</returns>
		public static DiagramItemIconManager ReadDiagramItemIconManager(XmlReader reader)
		{
			IDiagramReader diagramReader = DiagramReaderUtil.GetReader(!String.IsNullOrEmpty(reader[XML_ATTRIBUTE_VERSION]) ? reader[XML_ATTRIBUTE_VERSION] : "3.5.2");
			if (diagramReader != null)
			{
				return diagramReader.ReadDiagramItemIconManager(reader);
			}

			return null;
		}
		/// <summary>
		/// Reads a diagram item from the <see cref="XmlReader"/> object.
		/// </summary>
		/// <param name="reader">The XML reader.</param>
		/// <returns>Diagram item.</returns>
		public static DiagramItem ReadDiagramItem(XmlReader reader)
		{
			return DiagramReaderUtil.ReadDiagramItem(reader, "3.5.2");
		}
		/// <summary>
		/// Reads a diagram item from the <see cref="XmlReader"/> object.
		/// </summary>
		/// <param name="reader">The XML reader.</param>
		/// <param name="version">The diagram version.</param>
		/// <returns>Diagram item.</returns>
		public static DiagramItem ReadDiagramItem(XmlReader reader, string version)
		{
			return DiagramReaderUtil.GetReader(version).ReadDiagramItem(reader);
		}
		/// <summary>
		/// Reads a diagram item from the <see cref="XmlReader"/> object.
		/// </summary>
		/// <param name="reader">The XML reader.</param>
		/// <returns>Diagram item.</returns>
		public static DiagramItemIcon ReadDiagramItemIcon(XmlReader reader)
		{
			return DiagramReaderUtil.GetReader("3.5.2").ReadDiagramItemIcon(reader);
		}
		/// <summary>
		/// Reads a dataflow from the <see cref="XmlReader"/> object.
		/// </summary>
		/// <param name="reader">The XML reader.</param>
		/// <returns>Dataflow.</returns>
		public static Dataflow ReadDataflow(XmlReader reader)
		{
			return DiagramReaderUtil.ReadDataflow(reader, "3.5.2");
		}
		/// <summary>
		/// Reads a dataflow from the <see cref="XmlReader"/> object.
		/// </summary>
		/// <param name="reader">The XML reader.</param>
		/// <param name="version">The diagram, dataflow version.</param>
		/// <returns>Dataflow.</returns>
		public static Dataflow ReadDataflow(XmlReader reader, string version)
		{
			return DiagramReaderUtil.GetReader(version).ReadDataflow(reader);
		}
		/// <summary>
		/// Reads a dataflow segment from the <see cref="XmlReader"/> object.
		/// </summary>
		/// <param name="reader">The XML reader.</param>
		/// <returns>Dataflow segment.</returns>
		public static DataflowSegment ReadDataflowSegment(XmlReader reader)
		{
			return DiagramReaderUtil.GetReader("3.5.2").ReadDataflowSegment(reader);
		}
		/// <summary>
		/// Reads a dataflow segment item from the <see cref="XmlReader"/> object.
		/// </summary>
		/// <param name="reader">The XML reader.</param>
		/// <returns>Dataflow segment item.</returns>
		public static DataflowSegmentItem ReadDataflowSegmentItem(XmlReader reader)
		{
			return DiagramReaderUtil.GetReader("3.5.2").ReadDataflowSegmentItem(reader);
		}
		/// <summary>
		/// Reads a diagram import source to the <see cref="XmlReader"/> object.
		/// </summary>
		/// <param name="reader">The XML reader.</param>
		/// <returns>Diagram import source.</returns>
		public static DiagramImportSource ReadDiagramImportSource(XmlReader reader)
		{
			return DiagramReaderUtil.GetReader("3.5.2").ReadDiagramImportSource(reader);
		}
		/// <summary>
		/// Reads a diagram import context to the <see cref="XmlReader"/> object.
		/// </summary>
		/// <param name="reader">The XML reader.</param>
		/// <returns>Diagram import context.</returns>
		public static DiagramImportContext ReadDiagramImportContext(XmlReader reader)
		{
			return DiagramReaderUtil.GetReader("3.5.2").ReadDiagramImportContext(reader);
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
			if (DiagramReaderUtil.UnknownVersionReading != null)
			{
				DiagramReaderUtil.UnknownVersionReading.Invoke(typeof(DiagramReaderUtil), cancelEventArgs);
			}

			return !cancelEventArgs.Cancel;
		}
		#endregion Events/Handlers
		#endregion Shared
		#endregion Shared/Public

		#region Shared/Private
		#region Methods
		private static IDiagramReader GetReader(XmlReader reader)
		{
			return DiagramReaderUtil.GetReader(reader[XML_ATTRIBUTE_VERSION]);
		}
		private static IDiagramReader GetReader(string version)
		{
			switch (version)
			{
				case "2.2": return new DiagramReader_v2_2();
				case "2.3": return new DiagramReader_v2_3();
				case "2.4": return new DiagramReader_v2_4();
				case "2.5": return new DiagramReader_v2_5();
				case "2.6": return new DiagramReader_v2_6();
				case "3.5": return new DiagramReader_v3_5();
				case "3.5.2": return new DiagramReader_v3_5_2();
				default:
				{
					if (DiagramReaderUtil.OnUnknownVersionReading())
					{
						return new DiagramReader_v3_5_2();
					}
					else
					{
						return null;
					}
				}
			}
		}
		#endregion Methods
		#endregion Shared/Private
	}
}
