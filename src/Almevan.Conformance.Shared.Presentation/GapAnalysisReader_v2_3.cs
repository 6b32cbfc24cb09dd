/*
 * Rebuilds a gap analysis model from a saved project's XML with a forward-only XmlReader, and
 * throws when a required element is missing or a referenced profile or file cannot be resolved.
 * ReadGapAnalysisModel reads the settings, then the reference side, then the query side, then the
 * filter, so these must appear in the document in that order. The query side is chosen by the
 * SelectionType read earlier: either a second library profile or a set of HL7 message files with
 * their delimiter regexes. The filter is a tree of message, segment, field and table nodes plus
 * lists of difference attribute types, and each part starts where the reader was left by the
 * previous part. Localized error texts come from the ResourceManager passed in.
 */
namespace Almevan.Conformance.Shared.Presentation
{
	using Almevan.ServerAdapter;
	using Almevan.ServerAdapter.HL7;
	using Almevan.Shared;
	using Almevan.Shared.Comparison;
	using Almevan.Shared.HL7;
	using Almevan.Shared.HL7.UI.Presentation;
	using Almevan.Shared.Util;
	using System;
	using System.Collections.Generic;
	using System.ComponentModel;
	using System.IO;
	using System.Resources;
	using System.Windows.Forms;
	using System.Xml;
	using Adapter = Almevan.ServerAdapter.HL7.Adapter;

	public class GapAnalysisReader_v2_3 : IGapAnalysisReader
	{
		public static string LOCAL_NAME_GAP_ANALYSIS_PROJECT = "GapAnalysisProject";

		// Reference and query profiles definitions
		public static string LOCAL_NAME_REFERENCE_LIBRARY_SPECIFICATION = "ReferenceLibrarySpecification";
		public static string LOCAL_NAME_QUERY_LIBRARY_SPECIFICATION = "QueryLibrarySpecification";

		// Settings
		public static string LOCAL_NAME_SENDING_SYSTEM_TYPE = "SendingSystemType";
		public static string LOCAL_NAME_COMPARE_FIELD_BY_POSITION = "CompareFieldByPosition";
		public static string LOCAL_NAME_SELECTION_TYPE = "SelectionType";

		// Test Data Files
		public static string LOCAL_NAME_MESSAGE_BEGINNING_DELIMITER_REGEX = "MessageBeginningDelimiterRegex";
		public static string LOCAL_NAME_MESSAGE_ENDING_DELIMITER_REGEX = "MessageEndingDelimiterRegex";
		public static string LOCAL_NAME_SEGMENT_ENDING_DELIMITER_REGEX = "SegmentEndingDelimiterRegex";
		public static string LOCAL_NAME_FILE_MESSAGES = "FileMessages";
		public static string LOCAL_NAME_FILE = "File";

		// Gap Analysis Filter
		private static string LOCAL_NAME_GAP_ANALYSIS_ELEMENTS = "GapAnalysisElements";
		private static string LOCAL_NAME_GAP_ANALYSIS_DATA = "GapAnalysisData";
		private static string LOCAL_NAME_GAP_ANALYSIS_ATTRIBUTES = "GapAnalysisAttributes";
		public static string LOCAL_NAME_VERSION = "Version";

		/// <summary>
		/// The resource manager is kept only to look up the title and message text of the
		/// GenericException instances thrown while loading.
		/// </summary>
		public GapAnalysisReader_v2_3(ResourceManager resourceManager)
		{
			this.ResourceManager = resourceManager;
		}

		/// <summary>
		/// Raised when some listed message files could not be resolved but at least one could, so
		/// loading goes on with a partial set.
		/// </summary>
		public event EventHandler<EventArgs> GapAnalysisLoading_Error;

		public ResourceManager ResourceManager { get; private set; }

		/// <summary>
		/// If the current element is empty, the returned model keeps its defaults and nothing is
		/// consumed. Otherwise the six readers run in a fixed order because each relies on
		/// ReadToFollowing or MoveToContent from where the previous one stopped, and
		/// ReadQuerySpecificationDefinition needs SelectionType to be set first. The closing
		/// ReadEndElement expects the reader to be on the enclosing end tag once the filter has
		/// been read.
		/// </summary>
		public GapAnalysisModel ReadGapAnalysisModel(XmlReader reader)
		{
			GapAnalysisModel model = new GapAnalysisModel();
			if (!reader.IsEmptyElement)
			{
				this.ReadSendingSystemType(reader, ref model);
				this.ReadCompareFieldByPosition(reader, ref model);
				this.ReadSelectionType(reader, ref model);
				this.ReadReferenceSpecificationDefinition(reader, ref model);
				this.ReadQuerySpecificationDefinition(reader, ref model);
				this.ReadGapAnalysisFilterModel(reader, ref model);
				reader.ReadEndElement();
			}

			return model;
		}

		/// <summary>
		/// Public so a filter can be loaded on its own; it expects a GapAnalysisElements element
		/// somewhere ahead of the reader, with GapAnalysisData and GapAnalysisAttributes following
		/// it as the next content.
		/// </summary>
		public GapAnalysisFilterModel ReadGapAnalysisFilterModel(XmlReader reader)
		{
			GapAnalysisFilterModel filterModel = new GapAnalysisFilterModel();
			this.ReadGapAnalysisElements(reader, ref filterModel);
			this.ReadGapAnalysisData(reader, ref filterModel);
			this.ReadGapAnalysisAttributes(reader, ref filterModel);
			return filterModel;
		}

		/// <summary>
		/// Passes sender and e through unchanged; the caller in this class sends null event args,
		/// so handlers must not rely on e.
		/// </summary>
		protected void OnGapAnalysisLoading_Error(object sender, EventArgs e)
		{
			if (this.GapAnalysisLoading_Error != null)
			{
				this.GapAnalysisLoading_Error(sender, e);
			}
		}

		private void ReadSendingSystemType(XmlReader reader, ref GapAnalysisModel gapAnalysisModel)
		{
			// ReadToFollowing scans forward through the rest of the document, not only the current
			// element's children, so a later element of the same name could be matched.
			if (!reader.ReadToFollowing(LOCAL_NAME_SENDING_SYSTEM_TYPE))
			{
				throw new XmlElementNotFoundException(LOCAL_NAME_SENDING_SYSTEM_TYPE, reader);
			}

			// The element's text goes to the TryParse extension along with RoutingInterface, and
			// the result is stored.
			gapAnalysisModel.SendingSystemType = reader.ReadElementContentAsString().TryParse(Almevan.Shared.HL7.ComparisonSendingSystemType.RoutingInterface);
		}

		private void ReadCompareFieldByPosition(XmlReader reader, ref GapAnalysisModel gapAnalysisModel)
		{
			if (!reader.ReadToFollowing(LOCAL_NAME_COMPARE_FIELD_BY_POSITION))
			{
				throw new XmlElementNotFoundException(LOCAL_NAME_COMPARE_FIELD_BY_POSITION, reader);
			}

			// Boolean.TryParse accepts only "true" or "false" in any case, with surrounding
			// whitespace; any other text such as "1" or "yes" leaves the value false.
			bool compareFieldByPosition = false;
			Boolean.TryParse(reader.ReadElementContentAsString(), out compareFieldByPosition);
			gapAnalysisModel.CompareFieldByPosition = compareFieldByPosition;
		}

		private void ReadSelectionType(XmlReader reader, ref GapAnalysisModel gapAnalysisModel)
		{
			if (!reader.ReadToFollowing(LOCAL_NAME_SELECTION_TYPE))
			{
				throw new XmlElementNotFoundException(LOCAL_NAME_SELECTION_TYPE, reader);
			}

			gapAnalysisModel.SelectionType = reader.ReadElementContentAsString().TryParse(LogReferenceSelectionType.CompareTwoHL7ValidationProfiles);
		}

		private void ReadReferenceSpecificationDefinition(XmlReader reader, ref GapAnalysisModel gapAnalysisModel)
		{
			if (!reader.ReadToFollowing(LOCAL_NAME_REFERENCE_LIBRARY_SPECIFICATION))
			{
				throw new XmlElementNotFoundException(LOCAL_NAME_REFERENCE_LIBRARY_SPECIFICATION, reader);
			}

			// The reader is still on the start tag found by ReadToFollowing, so reader["Id"] reads
			// that element's Id attribute. Both the library document and the specification
			// definition are looked up with it, and the project only loads if both are found.
			try
			{
				Library library = Adapter.Instance.GetLibrary();
				gapAnalysisModel.ReferenceLibraryDocument = library.GetDocumentById(reader["Id"]);
				gapAnalysisModel.ReferenceSpecificationDefinition = DocumentLibraryHL7Util.GetSpecificationDefinition(reader["Id"]);

				if (gapAnalysisModel.ReferenceLibraryDocument == null || gapAnalysisModel.ReferenceSpecificationDefinition == null)
				{
					string title = ResourceUtil.GetResource(this.ResourceManager, "ttlGapAnalysisLoadingCannotLoadProfile");
					string message = ResourceUtil.GetResource(this.ResourceManager, "lblGapAnalysisLoadingCannotLoadProfile");
					throw new GenericException(title, message);
				}
			}
			catch (ServerAdapterException)
			{
				string title = ResourceUtil.GetResource(this.ResourceManager, "ttlGapAnalysisLoadingCannotLoadProfile");
				string message = ResourceUtil.GetResource(this.ResourceManager, "lblGapAnalysisLoadingCannotLoadProfile");
				throw new GenericException(title, message);
			}
		}

		private void ReadQuerySpecificationDefinition(XmlReader reader, ref GapAnalysisModel gapAnalysisModel)
		{
			// For CompareTwoHL7ValidationProfiles a second library profile is read like the
			// reference one; for CompareTwoHL7FileMessages the delimiter regexes and file list are
			// read; for any other selection type nothing is consumed here.
			if (gapAnalysisModel.SelectionType == LogReferenceSelectionType.CompareTwoHL7ValidationProfiles)
			{
				if (!reader.ReadToFollowing(LOCAL_NAME_QUERY_LIBRARY_SPECIFICATION))
				{
					throw new XmlElementNotFoundException(LOCAL_NAME_QUERY_LIBRARY_SPECIFICATION, reader);
				}

				try
				{
					Library library = Adapter.Instance.GetLibrary();
					gapAnalysisModel.QueryLibraryDocument = library.GetDocumentById(reader["Id"]);
					gapAnalysisModel.QuerySpecificationDefinition = DocumentLibraryHL7Util.GetSpecificationDefinition(reader["Id"]);

					if (gapAnalysisModel.QueryLibraryDocument == null || gapAnalysisModel.QuerySpecificationDefinition == null)
					{
						string title = ResourceUtil.GetResource(this.ResourceManager, "ttlGapAnalysisLoadingCannotLoadProfile");
						string message = ResourceUtil.GetResource(this.ResourceManager, "lblGapAnalysisLoadingCannotLoadProfile");
						throw new GenericException(title, message);
					}
				}
				catch (ServerAdapterException)
				{
					string title = ResourceUtil.GetResource(this.ResourceManager, "ttlGapAnalysisLoadingCannotLoadProfile");
					string message = ResourceUtil.GetResource(this.ResourceManager, "lblGapAnalysisLoadingCannotLoadProfile");
					throw new GenericException(title, message);
				}
			}
			else if (gapAnalysisModel.SelectionType == LogReferenceSelectionType.CompareTwoHL7FileMessages)
			{
				// The three delimiter regexes are stored as raw strings in a fixed order: message
				// beginning, message ending, segment ending.
				if (!reader.ReadToFollowing(LOCAL_NAME_MESSAGE_BEGINNING_DELIMITER_REGEX))
				{
					throw new XmlElementNotFoundException(LOCAL_NAME_MESSAGE_BEGINNING_DELIMITER_REGEX, reader);
				}

				gapAnalysisModel.MessageBeginningDelimiterRegex = reader.ReadElementContentAsString();

				if (!reader.ReadToFollowing(LOCAL_NAME_MESSAGE_ENDING_DELIMITER_REGEX))
				{
					throw new XmlElementNotFoundException(LOCAL_NAME_MESSAGE_ENDING_DELIMITER_REGEX, reader);
				}

				gapAnalysisModel.MessageEndingDelimiterRegex = reader.ReadElementContentAsString();

				if (!reader.ReadToFollowing(LOCAL_NAME_SEGMENT_ENDING_DELIMITER_REGEX))
				{
					throw new XmlElementNotFoundException(LOCAL_NAME_SEGMENT_ENDING_DELIMITER_REGEX, reader);
				}

				gapAnalysisModel.SegmentEndingDelimiterRegex = reader.ReadElementContentAsString();

				if (!reader.ReadToFollowing(LOCAL_NAME_FILE_MESSAGES))
				{
					throw new XmlElementNotFoundException(LOCAL_NAME_FILE_MESSAGES, reader);
				}

				// An empty FileMessages element leaves FileMessages unassigned and raises neither
				// error.
				if (!reader.IsEmptyElement)
				{
					gapAnalysisModel.FileMessages = new Dictionary<OpenSaveEntry, List<string>>();

					// actualCount counts every File element seen, while the dictionary holds only
					// files that could be resolved. For example, three File entries with one
					// missing both locally and on the server give actualCount 3 and Count 2, which
					// raises GapAnalysisLoading_Error; if none resolve, Count is 0 and loading
					// fails instead.
					int actualCount = 0;
					// The loop stops at the first content node that is not a File element,
					// normally the FileMessages end tag.
					while (reader.Read() && reader.MoveToContent() == System.Xml.XmlNodeType.Element && reader.LocalName == LOCAL_NAME_FILE)
					{
						actualCount++;
						this.ReadFileMessage(reader, ref gapAnalysisModel);
					}

					if (gapAnalysisModel.FileMessages.Count == 0)
					{
						string title = ResourceUtil.GetResource(this.ResourceManager, "ttlGapAnalysisLoadingCannotLoadHL7FilesError");
						string message = ResourceUtil.GetResource(this.ResourceManager, "lblGapAnalysisLoadingCannotLoadHL7FilesError");
						throw new GenericException(title, message);
					}

					if (actualCount != gapAnalysisModel.FileMessages.Count)
					{
						this.OnGapAnalysisLoading_Error(this, null);
					}
				}
			}
		}

		private void ReadGapAnalysisFilterModel(XmlReader reader, ref GapAnalysisModel gapAnalysisModel)
		{
			gapAnalysisModel.GapAnalysisFilter = this.ReadGapAnalysisFilterModel(reader);
		}

		/// <summary>
		/// Each MsgType child becomes one saved message type tree; an empty GapAnalysisElements
		/// leaves SavedMsgTypeNodes unassigned.
		/// </summary>
		private void ReadGapAnalysisElements(XmlReader reader, ref GapAnalysisFilterModel gapAnalysisFilterModel)
		{
			if (!reader.ReadToFollowing(LOCAL_NAME_GAP_ANALYSIS_ELEMENTS))
			{
				throw new XmlElementNotFoundException(LOCAL_NAME_GAP_ANALYSIS_ELEMENTS, reader);
			}

			if (!reader.IsEmptyElement)
			{
				gapAnalysisFilterModel.SavedMsgTypeNodes = new List<MsgTypeNode>();
				while (reader.Read() && reader.MoveToContent() == System.Xml.XmlNodeType.Element && reader.Name == MsgTypeNode.XML_ATTRIBUTE_MESSAGE_TYPE)
				{
					gapAnalysisFilterModel.SavedMsgTypeNodes.Add(this.ReadMsgTypeNode(reader));
				}
			}

			// Steps past the GapAnalysisElements end tag, or past the element itself when it is
			// empty, so that GapAnalysisData is the next content node.
			reader.Read();
		}

		private void ReadGapAnalysisData(XmlReader reader, ref GapAnalysisFilterModel gapAnalysisFilterModel)
		{
			// Unlike the elements section this one is not searched for: the next content node must
			// be GapAnalysisData, or the load fails.
			if (reader.MoveToContent() != System.Xml.XmlNodeType.Element ||
				reader.Name != LOCAL_NAME_GAP_ANALYSIS_DATA)
			{
				throw new XmlElementNotFoundException(LOCAL_NAME_GAP_ANALYSIS_DATA, reader);
			}

			if (!reader.IsEmptyElement)
			{
				// Each TableType child becomes one table tree; an empty GapAnalysisData leaves
				// SavedTableTypeNodes unassigned.
				gapAnalysisFilterModel.SavedTableTypeNodes = new List<TableTypeNode>();
				while (reader.Read() && reader.MoveToContent() == System.Xml.XmlNodeType.Element && reader.Name == "TableType")
				{
					gapAnalysisFilterModel.SavedTableTypeNodes.Add(this.ReadTableTypeNode(reader));
				}
			}
			reader.Read();
		}

		private void ReadGapAnalysisAttributes(XmlReader reader, ref GapAnalysisFilterModel gapAnalysisFilterModel)
		{
			if (reader.MoveToContent() != System.Xml.XmlNodeType.Element ||
				reader.LocalName != LOCAL_NAME_GAP_ANALYSIS_ATTRIBUTES)
			{
				throw new XmlElementNotFoundException(LOCAL_NAME_GAP_ANALYSIS_ATTRIBUTES, reader);
			}

			// The eight attribute sections are optional but are only recognized in this fixed
			// order: Message, SegmentGroupLink, Segment, SegmentLink, DataType, FieldLink, Table,
			// TableEntry. A section that is present replaces its list's contents; an absent one
			// keeps whatever the new filter model already holds.
			if (!reader.IsEmptyElement)
			{
				reader.Read();
				if (reader.MoveToContent() == System.Xml.XmlNodeType.Element && reader.LocalName == "MessageAttributes")
				{
					gapAnalysisFilterModel.MessageAttributes.Clear();
					if (!reader.IsEmptyElement)
					{
						// Each DifferenceAttributeType child's text is converted with
						// DifferenceAttributeType.Read; ReadString leaves the reader at the
						// child's end tag, so the next Read moves on to the following sibling.
						while (reader.Read() && reader.MoveToContent() == System.Xml.XmlNodeType.Element && reader.LocalName == "DifferenceAttributeType")
						{
							gapAnalysisFilterModel.MessageAttributes.Add(Almevan.Shared.Comparison.DifferenceAttributeType.Read(reader.ReadString()));
						}
						// Consumes the section's end tag; the Read after it moves on toward the
						// next section.
						reader.ReadEndElement();
					}
					reader.Read();
				}

				if (reader.MoveToContent() == System.Xml.XmlNodeType.Element && reader.LocalName == "SegmentGroupLinkAttributes")
				{
					gapAnalysisFilterModel.SegmentGroupLinkAttributes.Clear();
					if (!reader.IsEmptyElement)
					{
						while (reader.Read() && reader.MoveToContent() == System.Xml.XmlNodeType.Element && reader.LocalName == "DifferenceAttributeType")
						{
							gapAnalysisFilterModel.SegmentGroupLinkAttributes.Add(Almevan.Shared.Comparison.DifferenceAttributeType.Read(reader.ReadString()));
						}
						reader.ReadEndElement();
					}
					reader.Read();
				}

				if (reader.MoveToContent() == System.Xml.XmlNodeType.Element && reader.LocalName == "SegmentAttributes")
				{
					gapAnalysisFilterModel.SegmentAttributes.Clear();

					if (!reader.IsEmptyElement)
					{
						while (reader.Read() && reader.MoveToContent() == System.Xml.XmlNodeType.Element && reader.LocalName == "DifferenceAttributeType")
						{
							gapAnalysisFilterModel.SegmentAttributes.Add(Almevan.Shared.Comparison.DifferenceAttributeType.Read(reader.ReadString()));
						}
						reader.ReadEndElement();
					}
					reader.Read();
				}

				if (reader.MoveToContent() == System.Xml.XmlNodeType.Element && reader.LocalName == "SegmentLinkAttributes")
				{
					gapAnalysisFilterModel.SegmentLinkAttributes.Clear();

					if (!reader.IsEmptyElement)
					{
						while (reader.Read() && reader.MoveToContent() == System.Xml.XmlNodeType.Element && reader.LocalName == "DifferenceAttributeType")
						{
							gapAnalysisFilterModel.SegmentLinkAttributes.Add(Almevan.Shared.Comparison.DifferenceAttributeType.Read(reader.ReadString()));
						}
						reader.ReadEndElement();
					}
					reader.Read();
				}

				if (reader.MoveToContent() == System.Xml.XmlNodeType.Element && reader.LocalName == "DataTypeAttributes")
				{
					gapAnalysisFilterModel.DataTypeAttributes.Clear();

					if (!reader.IsEmptyElement)
					{
						while (reader.Read() && reader.MoveToContent() == System.Xml.XmlNodeType.Element && reader.LocalName == "DifferenceAttributeType")
						{
							gapAnalysisFilterModel.DataTypeAttributes.Add(Almevan.Shared.Comparison.DifferenceAttributeType.Read(reader.ReadString()));
						}
						reader.ReadEndElement();
					}
					reader.Read();
				}

				if (reader.MoveToContent() == System.Xml.XmlNodeType.Element && reader.LocalName == "FieldLinkAttributes")
				{
					gapAnalysisFilterModel.FieldLinkAttributes.Clear();

					if (!reader.IsEmptyElement)
					{
						while (reader.Read() && reader.MoveToContent() == System.Xml.XmlNodeType.Element && reader.LocalName == "DifferenceAttributeType")
						{
							gapAnalysisFilterModel.FieldLinkAttributes.Add(Almevan.Shared.Comparison.DifferenceAttributeType.Read(reader.ReadString()));
						}
						reader.ReadEndElement();
					}
					reader.Read();
				}

				if (reader.MoveToContent() == System.Xml.XmlNodeType.Element && reader.LocalName == "TableAttributes")
				{
					gapAnalysisFilterModel.TableAttributes.Clear();

					if (!reader.IsEmptyElement)
					{
						while (reader.Read() && reader.MoveToContent() == System.Xml.XmlNodeType.Element && reader.LocalName == "DifferenceAttributeType")
						{
							gapAnalysisFilterModel.TableAttributes.Add(Almevan.Shared.Comparison.DifferenceAttributeType.Read(reader.ReadString()));
						}
						reader.ReadEndElement();
					}
					reader.Read();
				}

				if (reader.MoveToContent() == System.Xml.XmlNodeType.Element && reader.LocalName == "TableEntryAttributes")
				{
					gapAnalysisFilterModel.TableEntryAttributes.Clear();

					if (!reader.IsEmptyElement)
					{
						while (reader.Read() && reader.MoveToContent() == System.Xml.XmlNodeType.Element && reader.LocalName == "DifferenceAttributeType")
						{
							gapAnalysisFilterModel.TableEntryAttributes.Add(Almevan.Shared.Comparison.DifferenceAttributeType.Read(reader.ReadString()));
						}
						reader.ReadEndElement();
					}
					reader.Read();
				}

				// Consumes the GapAnalysisAttributes end tag once all recognized sections have
				// been read.
				reader.ReadEndElement();
			}
			else
			{
				// An empty GapAnalysisAttributes has no end tag, so a single Read moves past it
				// and every attribute list keeps its existing contents.
				reader.Read();
			}
		}

		/// <summary>
		/// The element text is treated as a file path. A file that exists locally is keyed by a new
		/// OpenSaveEntry for that path; otherwise the path is looked up as a library document name,
		/// and if that also fails the entry is skipped. Values are left null, so no message content
		/// is loaded here. Dictionary.Add throws if an equal key is already present.
		/// </summary>
		private void ReadFileMessage(XmlReader reader, ref GapAnalysisModel gapAnalysisModel)
		{
			string filePath = reader.ReadElementContentAsString();
			FileInfo fileInfo = new FileInfo(filePath);
			if (fileInfo.Exists)
			{
				gapAnalysisModel.FileMessages.Add(new OpenSaveEntry(filePath), null);
			}
			else   // file not in file system, but the corresponding physical file can be in the server
			{
				OpenSaveEntry openSaveEntry = DocumentLibraryUtil.GetOpenSaveEntryFromFileName(filePath);
				if (openSaveEntry != null)
				{
					gapAnalysisModel.FileMessages.Add(openSaveEntry, null);
				}
			}
		}

		/// <summary>
		/// Builds one message type node from its Name and SelectionType attributes, then reads its
		/// MessageFilter children. Enum.Parse throws if SelectionType is absent, since reader[...]
		/// then returns null, or if the text is not a member name or number.
		/// </summary>
		private MsgTypeNode ReadMsgTypeNode(XmlReader reader)
		{
			if (reader.MoveToContent() != System.Xml.XmlNodeType.Element || reader.Name != MsgTypeNode.XML_ATTRIBUTE_MESSAGE_TYPE)
			{
				throw new XmlElementNotFoundException(MsgTypeNode.XML_ATTRIBUTE_MESSAGE_TYPE, reader);
			}
			MsgTypeNode node = new MsgTypeNode(reader["Name"], (SelectionType)Enum.Parse(typeof(SelectionType), reader["SelectionType"]));
			if (!reader.IsEmptyElement)
			{
				while (reader.Read() && reader.MoveToContent() == System.Xml.XmlNodeType.Element && reader.Name == MessageFilterNode.XML_ATTRIBUTE_MESSAGE_FILTER)
				{
					node.MessageFilterNodes.Add(this.ReadMessageFilterNode(reader, node));
				}
				// Only non-empty elements have an end tag to consume; an empty element is left for
				// the caller's loop to step past.
				reader.ReadEndElement();
			}

			return node;
		}

		/// <summary>
		/// Second level of the tree: each message filter keeps its parent message type node and
		/// owns the segment link filters nested in it.
		/// </summary>
		private MessageFilterNode ReadMessageFilterNode(XmlReader reader, BaseNode parent)
		{
			if (reader.MoveToContent() != System.Xml.XmlNodeType.Element || reader.Name != MessageFilterNode.XML_ATTRIBUTE_MESSAGE_FILTER)
			{
				throw new XmlElementNotFoundException(MessageFilterNode.XML_ATTRIBUTE_MESSAGE_FILTER, reader);
			}
			MessageFilterNode node = new MessageFilterNode(parent, reader["Name"], (SelectionType)Enum.Parse(typeof(SelectionType), reader["SelectionType"]));
			if (!reader.IsEmptyElement)
			{
				while (reader.Read() && reader.MoveToContent() == System.Xml.XmlNodeType.Element && reader.Name == SegmentLinkFilterNode.XML_ATTRIBUTE_SEGMENT_LINK_FILTER)
				{
					node.SegmentLinkFilterNodes.Add(this.ReadSegmentLinkFilterNode(reader, node));
				}
				reader.ReadEndElement();
			}

			return node;
		}

		/// <summary>
		/// Segment link filters can nest to any depth and can also hold field link filters. Child
		/// elements of any other name are neither added nor rejected; the loop only ends at a
		/// non-element content node such as this node's end tag.
		/// </summary>
		private SegmentLinkFilterNode ReadSegmentLinkFilterNode(XmlReader reader, BaseNode parent)
		{
			if (reader.MoveToContent() != System.Xml.XmlNodeType.Element || reader.Name != SegmentLinkFilterNode.XML_ATTRIBUTE_SEGMENT_LINK_FILTER)
			{
				throw new XmlElementNotFoundException(SegmentLinkFilterNode.XML_ATTRIBUTE_SEGMENT_LINK_FILTER, reader);
			}
			SegmentLinkFilterNode node = new SegmentLinkFilterNode(parent, reader["Name"], (SelectionType)Enum.Parse(typeof(SelectionType), reader["SelectionType"]));
			if (!reader.IsEmptyElement)
			{
				while (reader.Read() && reader.MoveToContent() == System.Xml.XmlNodeType.Element)
				{
					if (reader.Name == SegmentLinkFilterNode.XML_ATTRIBUTE_SEGMENT_LINK_FILTER)
					{
						node.SegmentLinkFilterNodes.Add(this.ReadSegmentLinkFilterNode(reader, node));
					}
					else if (reader.Name == FieldLinkFilterNode.XML_ATTRIBUTE_FIELD_LINK_FILTER)
					{
						node.FieldLinkFilterNodes.Add(this.ReadFieldLinkFilterNode(reader, node));
					}
				}
				reader.ReadEndElement();
			}

			return node;
		}

		/// <summary>
		/// Field link filters take their label from the Description attribute rather than Name, and
		/// they can nest recursively inside each other.
		/// </summary>
		private FieldLinkFilterNode ReadFieldLinkFilterNode(XmlReader reader, BaseNode parent)
		{
			if (reader.MoveToContent() != System.Xml.XmlNodeType.Element || reader.Name != FieldLinkFilterNode.XML_ATTRIBUTE_FIELD_LINK_FILTER)
			{
				throw new XmlElementNotFoundException(FieldLinkFilterNode.XML_ATTRIBUTE_FIELD_LINK_FILTER, reader);
			}
			FieldLinkFilterNode node = new FieldLinkFilterNode(parent, reader["Description"], (SelectionType)Enum.Parse(typeof(SelectionType), reader["SelectionType"]));
			if (!reader.IsEmptyElement)
			{
				while (reader.Read() && reader.MoveToContent() == System.Xml.XmlNodeType.Element && reader.Name == FieldLinkFilterNode.XML_ATTRIBUTE_FIELD_LINK_FILTER)
				{
					node.FieldLinkFilterNodes.Add(this.ReadFieldLinkFilterNode(reader, node));
				}
				reader.ReadEndElement();
			}

			return node;
		}

		/// <summary>
		/// Children named TableFilter are added; other child elements are skipped. No
		/// ReadEndElement is called here, so the loop ends on the TableType end tag and the
		/// caller's loop steps past it.
		/// </summary>
		private TableTypeNode ReadTableTypeNode(XmlReader reader)
		{
			if (reader.MoveToContent() != System.Xml.XmlNodeType.Element || reader.Name != "TableType")
			{
				throw new XmlElementNotFoundException("TableType", reader);
			}
			TableTypeNode tableTypeNode = new TableTypeNode
			{
				Name = reader["Name"],
				SelectionType = (SelectionType)Enum.Parse(typeof(SelectionType), reader["SelectionType"])
			};
			if (!reader.IsEmptyElement)
			{
				while (reader.Read() && reader.MoveToContent() == System.Xml.XmlNodeType.Element)
				{
					if (reader.Name == TableFilterNode.XML_ATTRIBUTE_TABLE_FILTER)
					{
						tableTypeNode.TableFilterNodes.Add(this.ReadTableFilterModel(reader, tableTypeNode));
					}
				}
			}

			return tableTypeNode;
		}

		/// <summary>
		/// TableFilter has no children that are read: the node is built from its Name, Description
		/// and SelectionType attributes without moving the reader, and the caller's loop advances.
		/// </summary>
		private TableFilterNode ReadTableFilterModel(XmlReader reader, BaseNode parent)
		{
			if (reader.MoveToContent() != System.Xml.XmlNodeType.Element || reader.Name != TableFilterNode.XML_ATTRIBUTE_TABLE_FILTER)
			{
				throw new XmlElementNotFoundException(TableFilterNode.XML_ATTRIBUTE_TABLE_FILTER, reader);
			}

			return new TableFilterNode(parent, reader["Name"], reader["Description"], (Almevan.Shared.SelectionType)Enum.Parse(typeof(Almevan.Shared.SelectionType), reader["SelectionType"]));
		}
	}
}
