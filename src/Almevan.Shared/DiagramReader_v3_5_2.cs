using System;
using System.Drawing;
using System.IO;
using System.Xml;

using Almevan.Shared.Util;

namespace Almevan.Shared
{
	/// <summary>
	/// Represents a diagram reader implementation (v3.5.2).
	/// </summary>
	public class DiagramReader_v3_5_2 : IDiagramReader
	{
		#region Constants
		/// <summary>
		/// Name of the attribute <see cref="DataAccessConnection.Id"/> in the XML Markup.
		/// </summary>
		public const string XML_ATTRIBUTE_ID = "Id";
		/// <summary>
		/// Name of the attribute <see cref="DataflowSegment.Uid"/> in the XML Markup.
		/// </summary>
		public const string XML_ATTRIBUTE_UID = "Uid";
		/// <summary>
		/// Name of the attribute <see cref="DataflowSegmentItem.Name"/> in the XML Markup.
		/// </summary>
		public const string XML_ATTRIBUTE_NAME = "Name";
		/// <summary>
		/// Name of the attribute <see cref="DataflowSegmentItem.DisplayName"/> in the XML Markup.
		/// </summary>
		public const string XML_ATTRIBUTE_DISPLAY_NAME = "DisplayName";
		/// <summary>
		/// Name of the attribute <see cref="DiagramItem.Description"/> in the XML Markup.
		/// </summary>
		public const string XML_ATTRIBUTE_DESCRIPTION = "Description";
		/// <summary>
		/// Name of the attribute <see cref="DiagramItem.Type"/> in the XML Markup.
		/// </summary>
		public const string XML_ATTRIBUTE_TYPE = "Type";
		/// <summary>
		/// Name of the attribute <see cref="DiagramItem.IconId"/> in the XML Markup.
		/// </summary>
		public const string XML_ATTRIBUTE_ICON_ID = "IconId";
		/// <summary>
		/// Name of the attribute <see cref="DiagramItem.IpAddress"/> in the XML Markup.
		/// </summary>
		public const string XML_ATTRIBUTE_IP_ADDRESS = "IpAddress";
		/// <summary>
		/// Name of the attribute <see cref="DataflowSegmentItem.Vendor"/> in the XML Markup.
		/// </summary>
		public const string XML_ATTRIBUTE_VENDOR = "Vendor";
		/// <summary>
		/// Name of the attribute <see cref="DiagramItem.Location"/> in the XML Markup.
		/// </summary>
		public const string XML_ATTRIBUTE_LOCATION_X = "LocationX";
		/// <summary>
		/// Name of the attribute <see cref="DiagramItem.Location"/> in the XML Markup.
		/// </summary>
		public const string XML_ATTRIBUTE_LOCATION_Y = "LocationY";
		/// <summary>
		/// Name of the attribute <see cref="DiagramItem.InnerLocation"/> in the XML Markup.
		/// </summary>
		public const string XML_ATTRIBUTE_INNER_LOCATION_X = "InnerLocationX";
		/// <summary>
		/// Name of the attribute <see cref="DiagramItem.InnerLocation"/> in the XML Markup.
		/// </summary>
		public const string XML_ATTRIBUTE_INNER_LOCATION_Y = "InnerLocationY";
		/// <summary>
		/// Name of the attribute <see cref="DiagramItemIcon.Image"/> in the XML Markup.
		/// </summary>
		public const string XML_ATTRIBUTE_LENGTH = "Length";
		/// <summary>
		/// Name of the attribute <see cref="DiagramImportSource.SourceType"/> in the XML Markup.
		/// </summary>
		public const string XML_ATTRIBUTE_SOURCE_TYPE = "SourceType";
		/// <summary>
		/// Name of the attribute telling whether a file comes from the library in the XML Markup.
		/// </summary>
		public const string XML_ATTRIBUTE_USE_LIBRARY = "UseLibrary";
		/// <summary>
		/// Name of the attribute <see cref="DiagramImportContext.ImportSourceId"/> in the XML Markup.
		/// </summary>
		public const string XML_ATTRIBUTE_IMPORT_SOURCE_ID = "ImportSourceId";
		/// <summary>
		/// Name of the attribute <see cref="Diagram.RootItem"/> in the XML Markup.
		/// </summary>
		public const string XML_ELEMENT_ROOT_ITEM = "RootItem";
		/// <summary>
		/// Name of the attribute <see cref="Diagram.Dataflows"/> in the XML Markup.
		/// </summary>
		public const string XML_ELEMENT_DATAFLOW = "Dataflow";
		/// <summary>
		/// Name of the attribute <see cref="Diagram.DiagramItemIconManager"/> in the XML Markup.
		/// </summary>
		public const string XML_ELEMENT_ICON = "Icon";
		/// <summary>
		/// Name of the attribute <see cref="DiagramItem.Items"/> in the XML Markup.
		/// </summary>
		public const string XML_ELEMENT_ITEM = "Item";
		/// <summary>
		/// Name of the attribute <see cref="Dataflow.Segments"/> in the XML Markup.
		/// </summary>
		public const string XML_ELEMENT_SEGMENT = "Segment";
		/// <summary>
		/// Name of the attribute <see cref="DataflowSegment.Item1"/> in the XML Markup.
		/// </summary>
		public const string XML_ELEMENT_ITEM_1 = "Item1";
		/// <summary>
		/// Name of the attribute <see cref="DataflowSegment.Item2"/> in the XML Markup.
		/// </summary>
		public const string XML_ELEMENT_ITEM_2 = "Item2";
		/// <summary>
		/// Name of the attribute <see cref="DiagramImportSource.DataAccessConnection"/> in the XML Markup.
		/// </summary>
		public const string XML_ELEMENT_DATA_ACCESS_CONNECTION = "DataAccessConnection";
		/// <summary>
		/// Name of the attribute <see cref="DiagramImportSource.OpenEntry"/> in the XML Markup.
		/// </summary>
		public const string XML_ELEMENT_FILE = "File";
		/// <summary>
		/// Name of the attribute <see cref="Diagram.ImportSourceManager"/> in the XML Markup.
		/// </summary>
		public const string XML_ELEMENT_IMPORT_SOURCE = "ImportSource";
		/// <summary>
		/// Name of the attribute <see cref="Diagram.ImportContext"/> in the XML Markup.
		/// </summary>
		public const string XML_ELEMENT_IMPORT_CONTEXT = "ImportContext";
		/// <summary>
		/// Name of the attribute <see cref="DiagramImportContext.ContentBytes"/> in the XML Markup.
		/// </summary>
		public const string XML_ELEMENT_CONTENT = "Content";
		#endregion

		#region Events
		/// <summary>
		/// <see cref="DiagramReader_v3_5_2"/> event that is raised when [loading_ error].
		/// </summary>
		public event EventHandler<EventArgs> Loading_Error;
		#endregion Events

		#region IDiagramReader
		/// <summary>
		/// Reads a diagram from the <see cref="XmlReader"/> object.
		/// </summary>
		/// <param name="reader">The XML reader.</param>
		/// <returns>Diagram.</returns>
		public Diagram ReadDiagram(XmlReader reader)
		{
			Diagram diagram = new Diagram();
			if (reader.MoveToContent() == XmlNodeType.Element)
			{
				#region Variables 
				bool isEmptyElement = reader.IsEmptyElement;
				#endregion Variables 

				#region Content
				reader.ReadStartElement();
				if (!isEmptyElement)
				{
					DiagramItemIconManager diagramItemIconManager = ApplicationContext.Instance.DiagramItemIconManager;
					while (reader.MoveToContent() == XmlNodeType.Element)
					{
						if (reader.LocalName == XML_ELEMENT_ROOT_ITEM)
						{
							diagram.RootItem = this.ReadDiagramItem(reader);
						}
						else if (reader.LocalName == XML_ELEMENT_DATAFLOW)
						{
							diagram.AddDataflow(this.ReadDataflow(reader));
						}
						else if (reader.LocalName == XML_ELEMENT_IMPORT_SOURCE)
						{
							DiagramImportSource importSource = this.ReadDiagramImportSource(reader);
							diagram.ImportSourceManager.ImportSources.Add(importSource.Id, importSource);
						}
						else if (reader.LocalName == XML_ELEMENT_ICON)
						{
							diagramItemIconManager.AddIcon(this.ReadDiagramItemIcon(reader));
						}
						else
						{
							reader.Skip();
						}
					}

					ApplicationContext.Instance.DiagramItemIconManager = diagramItemIconManager;

					reader.ReadEndElement();
				}
				#endregion Content
			}

			return diagram;
		}
		/// <summary>
		/// Reads an icon manager from the <see cref="XmlReader" /> object.
		/// </summary>
		/// <param name="reader">The XML reader.</param>
		/// <returns>Icon manager.</returns>
		public DiagramItemIconManager ReadDiagramItemIconManager(XmlReader reader)
		{
			DiagramItemIconManager diagramItemIconManager = new DiagramItemIconManager();
			if (reader.MoveToContent() == XmlNodeType.Element)
			{
				#region Variables 
				bool isEmptyElement = reader.IsEmptyElement;
				#endregion Variables 

				#region Content
				reader.ReadStartElement();
				if (!isEmptyElement)
				{
					while (reader.MoveToContent() == XmlNodeType.Element)
					{
						if (reader.LocalName == XML_ELEMENT_ICON)
						{
							DiagramItemIcon icon = this.ReadDiagramItemIcon(reader);
							diagramItemIconManager.AddIcon(icon);
						}
						else
						{
							reader.Skip();
						}
					}
					reader.ReadEndElement();
				}
				#endregion Content
			}
			return diagramItemIconManager;
		}
		/// <summary>
		/// Reads a diagram item from the <see cref="XmlReader"/> object.
		/// </summary>
		/// <param name="reader">The XML reader.</param>
		/// <returns>Diagram item.</returns>
		public DiagramItem ReadDiagramItem(XmlReader reader)
		{
			DiagramItem item = new DiagramItem();
			if (reader.MoveToContent() == XmlNodeType.Element)
			{
				#region Variables
				bool isEmptyElement = reader.IsEmptyElement;
				#endregion Variables

				#region Identification
				item.Id = reader[XML_ATTRIBUTE_ID];
				item.Uid = reader[XML_ATTRIBUTE_UID];
				item.Name = reader[XML_ATTRIBUTE_NAME];
				item.DisplayName = reader[XML_ATTRIBUTE_DISPLAY_NAME];
				item.Description = reader[XML_ATTRIBUTE_DESCRIPTION];
				item.IconId = !String.IsNullOrEmpty(reader[XML_ATTRIBUTE_ICON_ID]) ? reader[XML_ATTRIBUTE_ICON_ID] : GetDiagramItemIconId(reader[XML_ATTRIBUTE_TYPE]);
				item.IpAddress = reader[XML_ATTRIBUTE_IP_ADDRESS];
				item.Vendor = reader[XML_ATTRIBUTE_VENDOR];
				item.Location = new Point(FormatUtil.TryParseInt(reader[XML_ATTRIBUTE_LOCATION_X]),
									   FormatUtil.TryParseInt(reader[XML_ATTRIBUTE_LOCATION_Y]));
				if (!String.IsNullOrEmpty(reader[XML_ATTRIBUTE_INNER_LOCATION_X]) && !String.IsNullOrEmpty(reader[XML_ATTRIBUTE_INNER_LOCATION_Y]))
				{
					item.InnerLocation = new Point(FormatUtil.TryParseInt(reader[XML_ATTRIBUTE_INNER_LOCATION_X]),
											    FormatUtil.TryParseInt(reader[XML_ATTRIBUTE_INNER_LOCATION_Y]));
				}
				#endregion Identification

				#region Content
				reader.ReadStartElement();
				if (!isEmptyElement)
				{
					while (reader.MoveToContent() == XmlNodeType.Element)
					{
						if (reader.LocalName == XML_ELEMENT_ITEM)
						{
							DiagramItem subItem = new DiagramItem();
							subItem.ReadXml(reader);
							item.AddItem(subItem);
						}
						else if (reader.LocalName == XML_ELEMENT_IMPORT_CONTEXT)
						{
							item.ImportContext = this.ReadDiagramImportContext(reader);
						}
						else
						{
							reader.Skip();
						}
					}
					reader.ReadEndElement();
				}
				#endregion Content
			}
			return item;
		}
		/// <summary>
		/// Reads a diagram item from the <see cref="XmlReader"/> object.
		/// </summary>
		/// <param name="reader">The XML reader.</param>
		/// <returns>Diagram item.</returns>
		public DiagramItemIcon ReadDiagramItemIcon(XmlReader reader)
		{
			DiagramItemIcon icon = new DiagramItemIcon();
			if (reader.MoveToContent() == XmlNodeType.Element)
			{
				#region Identification
				icon.Id = reader[XML_ATTRIBUTE_ID];
				icon.Name = reader[XML_ATTRIBUTE_NAME];
				#endregion Identification

				#region Image
				int length = FormatUtil.TryParseInt(reader[XML_ATTRIBUTE_LENGTH]);
				Stream imageStream = StreamUtil.ReadStream(reader, length);
				if (imageStream != null)
				{
					icon.Image = Image.FromStream(imageStream) as Bitmap;
				}
				#endregion Image
			}

			return icon;
		}
		/// <summary>
		/// Reads a dataflow from the <see cref="XmlReader"/> object.
		/// </summary>
		/// <param name="reader">The XML reader.</param>
		/// <returns>Dataflow.</returns>
		public Dataflow ReadDataflow(XmlReader reader)
		{
			Dataflow dataflow = new Dataflow();
			if (reader.MoveToContent() == XmlNodeType.Element)
			{
				#region Variables
				bool isEmptyElement = reader.IsEmptyElement;
				#endregion Variables

				#region Identification
				dataflow.Id = reader[XML_ATTRIBUTE_ID];
				dataflow.Uid = reader[XML_ATTRIBUTE_UID];
				dataflow.Name = reader[XML_ATTRIBUTE_NAME];
				dataflow.DisplayName = reader[XML_ATTRIBUTE_DISPLAY_NAME];
				dataflow.Description = reader[XML_ATTRIBUTE_DESCRIPTION];
				#endregion Identification

				#region Content
				reader.ReadStartElement();
				if (!isEmptyElement)
				{
					while (reader.MoveToContent() == XmlNodeType.Element)
					{
						if (reader.LocalName == XML_ELEMENT_SEGMENT)
						{
							DataflowSegment segment = this.ReadDataflowSegment(reader);
							dataflow.Segments.Add(segment);
						}
						else
						{
							reader.Skip();
						}
					}
					reader.ReadEndElement();
				}
				#endregion Content
			}

			return dataflow;
		}
		/// <summary>
		/// Reads a dataflow segment from the <see cref="XmlReader"/> object.
		/// </summary>
		/// <param name="reader">The XML reader.</param>
		/// <returns>Dataflow segment.</returns>
		public DataflowSegment ReadDataflowSegment(XmlReader reader)
		{
			DataflowSegment dataflowSegment = new DataflowSegment();
			if (reader.MoveToContent() == XmlNodeType.Element)
			{
				#region Variables
				bool isEmptyElement = reader.IsEmptyElement;
				#endregion Variables

				#region Identification
				dataflowSegment.Uid = reader[XML_ATTRIBUTE_UID];
				dataflowSegment.DisplayName = reader[XML_ATTRIBUTE_DISPLAY_NAME];
				dataflowSegment.Type = EnumUtil.TryParse<DataflowSegmentType>(reader[XML_ATTRIBUTE_TYPE], DataflowSegmentType.Other);
				#endregion Identification

				#region Content
				reader.ReadStartElement();
				if (!isEmptyElement)
				{
					while (reader.MoveToContent() == XmlNodeType.Element)
					{
						if (reader.LocalName == XML_ELEMENT_ITEM_1)
						{
							dataflowSegment.Item1 = this.ReadDataflowSegmentItem(reader);
						}
						else if (reader.LocalName == XML_ELEMENT_ITEM_2)
						{
							dataflowSegment.Item2 = this.ReadDataflowSegmentItem(reader);
						}
						else if (reader.LocalName == XML_ELEMENT_IMPORT_CONTEXT)
						{
							dataflowSegment.ImportContext = this.ReadDiagramImportContext(reader);
						}
						else if (reader.LocalName == XML_ELEMENT_FILE)
						{
							bool useLibrary = FormatUtil.TryParseBool(reader[XML_ATTRIBUTE_USE_LIBRARY]);
							string file = reader.ReadElementString();
							OpenSaveEntry openEntry = !String.IsNullOrEmpty(file) ? this.GetFile(useLibrary, file) : null;
							if (openEntry != null)
							{
								dataflowSegment.Documents.Add(openEntry);
							}
						}
						else
						{
							reader.Skip();
						}
					}
					reader.ReadEndElement();
				}
				#endregion Content
			}

			return dataflowSegment;
		}
		/// <summary>
		/// Reads a dataflow segment item from the <see cref="XmlReader"/> object.
		/// </summary>
		/// <param name="reader">The XML reader.</param>
		/// <returns>Dataflow segment item.</returns>
		public DataflowSegmentItem ReadDataflowSegmentItem(XmlReader reader)
		{
			DataflowSegmentItem dataflowSegmentItem = new DataflowSegmentItem();
			if (reader.MoveToContent() == XmlNodeType.Element)
			{
				#region Variables
				bool isEmptyElement = reader.IsEmptyElement;
				#endregion Variables

				#region Identification
				dataflowSegmentItem.Id = reader[XML_ATTRIBUTE_ID];
				dataflowSegmentItem.Uid = reader[XML_ATTRIBUTE_UID];
				dataflowSegmentItem.Type = EnumUtil.TryParse<DataflowSegmentItemType>(reader[XML_ATTRIBUTE_TYPE], DataflowSegmentItemType.Unknown);
				foreach (var property in XmlUtil.GetCustomProperties(reader, new System.Collections.Generic.HashSet<string>
				{
					XML_ATTRIBUTE_ID
					, XML_ATTRIBUTE_UID
					, XML_ATTRIBUTE_TYPE
				}))
				{
					dataflowSegmentItem.Properties[EnumUtil.TryParse<DataflowSegmentItemPropertyType>(property.Key, DataflowSegmentItemPropertyType.Other)] = property.Value;
				}
				#endregion Identification

				#region Content
				reader.ReadStartElement();
				if (!isEmptyElement)
				{
					while (reader.MoveToContent() == XmlNodeType.Element)
					{
						if (reader.LocalName == XML_ELEMENT_FILE)
						{
							bool useLibrary = FormatUtil.TryParseBool(reader[XML_ATTRIBUTE_USE_LIBRARY]);
							string file = reader.ReadElementString();
							OpenSaveEntry openEntry = !String.IsNullOrEmpty(file) ? this.GetFile(useLibrary, file) : null;
							if (openEntry != null)
							{
								dataflowSegmentItem.Documents.Add(openEntry);
							}
						}
						else
						{
							reader.Skip();
						}
					}
					reader.ReadEndElement();
				}
				#endregion Content
			}

			return dataflowSegmentItem;
		}
		/// <summary>
		/// Reads a diagram import source to the <see cref="XmlReader"/> object.
		/// </summary>
		/// <param name="reader">The XML reader.</param>
		/// <returns>Diagram import source.</returns>
		public DiagramImportSource ReadDiagramImportSource(XmlReader reader)
		{
			DiagramImportSource diagramImportSource = new DiagramImportSource();
			if (reader.MoveToContent() == XmlNodeType.Element)
			{
				#region Variables
				bool isEmptyElement = reader.IsEmptyElement;
				#endregion Variables

				#region Identification
				diagramImportSource.Id = reader[XML_ATTRIBUTE_ID];
				diagramImportSource.SourceType = EnumUtil.TryParse<DiagramImportSourceType>(reader[XML_ATTRIBUTE_SOURCE_TYPE], DiagramImportSourceType.Unknown);
				#endregion Identification

				#region Content
				reader.ReadStartElement();
				if (!isEmptyElement)
				{
					while (reader.MoveToContent() == XmlNodeType.Element)
					{
						if (reader.LocalName == XML_ELEMENT_DATA_ACCESS_CONNECTION)
						{
							diagramImportSource.DataAccessConnection = new DataAccessConnection();
							diagramImportSource.DataAccessConnection.ReadXml(reader);
						}
						else if (reader.LocalName == XML_ELEMENT_FILE)
						{
							bool useLibrary = FormatUtil.TryParseBool(reader[XML_ATTRIBUTE_USE_LIBRARY]);
							string file = reader.ReadElementString();
							OpenSaveEntry openEntry = !String.IsNullOrEmpty(file) ? this.GetFile(useLibrary, file) : null;
							if (openEntry != null)
							{
								diagramImportSource.OpenEntry = openEntry;
							}
						}
						else
						{
							reader.Skip();
						}
					}
					reader.ReadEndElement();
				}
				#endregion Content
			}

			return diagramImportSource;
		}
		/// <summary>
		/// Reads a diagram import context to the <see cref="XmlReader"/> object.
		/// </summary>
		/// <param name="reader">The XML reader.</param>
		/// <returns>Diagram import context.</returns>
		public DiagramImportContext ReadDiagramImportContext(XmlReader reader)
		{
			DiagramImportContext diagramImportContext = new DiagramImportContext();
			if (reader.MoveToContent() == XmlNodeType.Element)
			{
				#region Variables
				bool isEmptyElement = reader.IsEmptyElement;
				#endregion Variables
				#region Identification
				diagramImportContext.ImportSourceId = reader[XML_ATTRIBUTE_IMPORT_SOURCE_ID];
				#endregion Identification

				#region Content
				reader.ReadStartElement();
				if (!isEmptyElement)
				{
					while (reader.MoveToContent() == XmlNodeType.Element)
					{
						if (reader.LocalName == XML_ELEMENT_CONTENT)
						{
							int length = FormatUtil.TryParseInt(reader[XML_ATTRIBUTE_LENGTH]);
							MemoryStream contentStream = StreamUtil.ReadStream(reader, length) as MemoryStream;
							if (contentStream != null)
							{
								diagramImportContext.SetContentBytes(contentStream.ToArray());
							}
						}
						else
						{
							reader.Skip();
						}
					}
					reader.ReadEndElement();
				}
				#endregion Content
			}

			return diagramImportContext;
		}
		#endregion IDiagramReader

		#region Events/Handlers
		/// <summary>
		/// Called when [loading_ error].
		/// </summary>
		/// <param name="sender">The sender.</param>
		/// <param name="e">The <see cref="EventArgs" /> instance containing the event data.</param>
		protected void OnLoading_Error(object sender, EventArgs e)
		{
			if (this.Loading_Error != null)
			{
				this.Loading_Error.Invoke(sender, e);
			}
		}
		#endregion Events/Handlers

		private string GetDiagramItemIconId(string type)
		{
			switch (type)
			{
				case "HL7Device":
					return DiagramItemIcon.HL7System.Id;
				case "Hospital":
					return DiagramItemIcon.Hospital.Id;
				case "Server":
					return DiagramItemIcon.Server.Id;
				case "InterfaceEngine":
					return DiagramItemIcon.InterfaceEngine.Id;
				case "UnknownDevice":
				default:
					return DiagramItemIcon.CommonSystem.Id;
			}
		}
		private OpenSaveEntry GetFile(bool useLibrary, string file)
		{
			if (useLibrary)
			{
				GetLibraryDocumentResult libraryResult = LibraryUtil.GetLibraryDocument(file, null);
				if (libraryResult != null && libraryResult.Found)
				{
					return libraryResult.OpenSaveEntry;
				}
			}
			else
			{
				FileInfo fileInfo = new FileInfo(file);
				if (fileInfo.Exists)
				{
					return new OpenSaveEntry(file);
				}
			}

			return null;
		}
	}
}
