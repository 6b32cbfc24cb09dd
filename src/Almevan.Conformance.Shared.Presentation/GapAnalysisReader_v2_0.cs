/*
 * Reads a saved gap analysis project from XML into a GapAnalysisModel and its
 * GapAnalysisFilterModel, using one forward-only XmlReader. The readers are called in a fixed
 * order: sending system type, selection type, reference specification, then either a query
 * specification or a file-based message setup, and finally the filter tree, table filters and
 * attribute lists. All private readers share the reader's position, so their call order must match
 * the element order in the document. A required element that is not found raises
 * XmlElementNotFoundException. Library lookup failures become a GenericException with localized
 * text, and listed message files that no longer exist are dropped and reported through
 * GapAnalysisLoading_Error.
 */
using Almevan.ServerAdapter.HL7;
using Almevan.Shared;
using Almevan.Shared.Comparison;
using Almevan.Shared.HL7;
using Almevan.Shared.HL7.UI.Presentation;
using Almevan.Shared.UI.Presentation;
using Almevan.Shared.Util;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml;
using System.Xml.XPath;

namespace Almevan.Conformance.Shared.Presentation
{
  /// <summary>
  /// Keeps no parsing state between calls apart from ResourceManager; every read builds fresh model
  /// objects and fills them as the reader moves forward.
  /// </summary>
  public class GapAnalysisReader_v2_0 : IGapAnalysisReader
  {
    #region Constructors.

    /// <summary>
    /// The resource manager is used only to look up the localized title and label strings placed in
    /// GenericException; it is stored without a null check.
    /// </summary>
    public GapAnalysisReader_v2_0(System.Resources.ResourceManager resourceManager)
    {
      ResourceManager = resourceManager;
    }

    #endregion // Constructors.

    #region Events.

    /// <summary>
    /// Raised with null EventArgs when some, but not all, listed message files were found; loading
    /// continues with the files that exist.
    /// </summary>
    public event EventHandler<EventArgs> GapAnalysisLoading_Error;

    #endregion // Events.

    #region Public Properties.

    public System.Resources.ResourceManager ResourceManager { get; private set; }

    #endregion // Public Properties.

    #region Public methods.

    /// <summary>
    /// Expects the reader on the project root element. An empty root returns a model with default
    /// values, and nothing is consumed past the root.
    /// </summary>
    public GapAnalysisModel ReadGapAnalysisModel(XmlReader reader)
    {
      GapAnalysisModel gapAnalysisModel = new GapAnalysisModel();

      if (!reader.IsEmptyElement)
      {
        // SelectionType must be read before ReadQuerySpecificationDefinition, because that method
        // picks its branch from it.
        ReadSendingSystemType(reader, ref gapAnalysisModel);
        ReadSelectionType(reader, ref gapAnalysisModel);
        ReadReferenceSpecificationDefinition(reader, ref gapAnalysisModel);
        ReadQuerySpecificationDefinition(reader, ref gapAnalysisModel);
        ReadGapAnalysisFilterModel(reader, ref gapAnalysisModel);

        // After the attribute lists, the reader must sit on the root end tag, or ReadEndElement
        // throws an XmlException.
        reader.ReadEndElement();    
      }

      return gapAnalysisModel;
    }

    /// <summary>
    /// GapAnalysisElements is found by a forward search. GapAnalysisData and GapAnalysisAttributes
    /// are only checked at the current node, so they must directly follow it in that order.
    /// </summary>
    public GapAnalysisFilterModel ReadGapAnalysisFilterModel(XmlReader reader)
    {
      GapAnalysisFilterModel gapAnalysisFilterModel = new GapAnalysisFilterModel();
  
      ReadGapAnalysisElements(reader, ref gapAnalysisFilterModel);
      ReadGapAnalysisData(reader, ref gapAnalysisFilterModel);
      ReadGapAnalysisAttributes(reader, ref gapAnalysisFilterModel);

      return gapAnalysisFilterModel;
    }

    #endregion // Public methods.

    #region Event invoke.

    /// <summary>
    /// Does nothing when no handler is attached.
    /// </summary>
    protected void OnGapAnalysisLoading_Error(object sender, EventArgs e)
    {
      if (GapAnalysisLoading_Error != null)
      {
        GapAnalysisLoading_Error(sender, e);
      }
    }

    #endregion // Event invoke.

    #region Private methods.

    private void ReadSendingSystemType(XmlReader reader, ref GapAnalysisModel gapAnalysisModel)
    {
      // ReadToFollowing skips any nodes before the target, so unrelated elements ahead of it are
      // ignored. It cannot find an element the reader has already passed.
      if (!reader.ReadToFollowing(LOCAL_NAME_SENDING_SYSTEM_TYPE))
      {
        throw new XmlElementNotFoundException(LOCAL_NAME_SENDING_SYSTEM_TYPE, reader);
      }

      // Content that does not parse falls back to Conformance instead of failing.
      // ReadElementContentAsString also moves the reader past the end tag.
      gapAnalysisModel.SendingSystemType = EnumUtil.TryParse<ComparisonSendingSystemType>(reader.ReadElementContentAsString(), ComparisonSendingSystemType.Conformance);
    }

    private void ReadSelectionType(XmlReader reader, ref GapAnalysisModel gapAnalysisModel)
    {
      if (!reader.ReadToFollowing(LOCAL_NAME_SELECTION_TYPE))
      {
        throw new XmlElementNotFoundException(LOCAL_NAME_SELECTION_TYPE, reader);
      }

      // Unparseable content falls back to Profile, and that value then selects the Profile branch
      // when the query side is read.
      gapAnalysisModel.SelectionType = EnumUtil.TryParse<LogReferenceSelectionType>(reader.ReadElementContentAsString(), LogReferenceSelectionType.Profile);
    }

    private void ReadReferenceSpecificationDefinition(XmlReader reader, ref GapAnalysisModel gapAnalysisModel)
    {
      if (!reader.ReadToFollowing(LOCAL_NAME_REFERENCE_SPECIFICATION_DEFINITION))
      {
        throw new XmlElementNotFoundException(LOCAL_NAME_REFERENCE_SPECIFICATION_DEFINITION, reader);
      }

      try
      {
        // GetLibrary and the lookups below may throw ServerAdapterException, which the catch block
        // turns into a GenericException.
        Library library = Almevan.ServerAdapter.Adapter.Instance.GetLibrary();

        // A non-empty Id attribute takes priority, and the definition is resolved from the Id
        // string. Without one, the document is found by RootName and Name, and the definition
        // comes from that document.
        if (!string.IsNullOrEmpty(reader["Id"]))
        {
          gapAnalysisModel.ReferenceLibraryDocument = library.GetDocumentById(reader["Id"]);
          gapAnalysisModel.ReferenceSpecificationDefinition = DocumentLibraryHL7Util.GetSpecificationDefinition(reader["Id"]);
        }
        else
        {
          gapAnalysisModel.ReferenceLibraryDocument = library.GetDocumentByRootNameAndName(reader["RootName"], reader["Name"]);

          if (gapAnalysisModel.ReferenceLibraryDocument != null)
          {
            gapAnalysisModel.ReferenceSpecificationDefinition = DocumentLibraryHL7Util.GetSpecificationDefinition(gapAnalysisModel.ReferenceLibraryDocument);
          }
        }

        // A missing document and a missing definition fail in the same way, with the same
        // localized message as a server adapter failure.
        if ((gapAnalysisModel.ReferenceLibraryDocument == null) || (gapAnalysisModel.ReferenceSpecificationDefinition == null))
        {
          string ttl = ResourceUtil.GetResource(ResourceManager, "ttlGapAnalysisLoadingCannotLoadProfile");
          string lbl = ResourceUtil.GetResource(ResourceManager, "lblGapAnalysisLoadingCannotLoadProfile");
          throw new GenericException(ttl, lbl);
        }
      }
      catch (Almevan.ServerAdapter.ServerAdapterException)
      {
        // The adapter exception is replaced rather than wrapped, so callers only see the localized
        // title and label.
        string ttl = ResourceUtil.GetResource(ResourceManager, "ttlGapAnalysisLoadingCannotLoadProfile");
        string lbl = ResourceUtil.GetResource(ResourceManager, "lblGapAnalysisLoadingCannotLoadProfile");
        throw new GenericException(ttl, lbl);
      }
    }

    private void ReadQuerySpecificationDefinition(XmlReader reader, ref GapAnalysisModel gapAnalysisModel)
    {
      // Profile compares against a second library document. File compares against HL7 message
      // files, which are split using the delimiter regexes read below. Any other value reads
      // nothing here.
      if (gapAnalysisModel.SelectionType == LogReferenceSelectionType.Profile)
      {
        if (!reader.ReadToFollowing(LOCAL_NAME_QUERY_SPECIFICATION_DEFINITION))
        {
          throw new XmlElementNotFoundException(LOCAL_NAME_QUERY_SPECIFICATION_DEFINITION, reader);
        }

        try
        {
          Library library = Almevan.ServerAdapter.Adapter.Instance.GetLibrary();

          if (!string.IsNullOrEmpty(reader["Id"]))
          {
            gapAnalysisModel.QueryLibraryDocument = library.GetDocumentById(reader["Id"]);
            gapAnalysisModel.QuerySpecificationDefinition = DocumentLibraryHL7Util.GetSpecificationDefinition(reader["Id"]);
          }
          else
          {
            gapAnalysisModel.QueryLibraryDocument = library.GetDocumentByRootNameAndName(reader["RootName"], reader["Name"]);

            if (gapAnalysisModel.QueryLibraryDocument != null)
            {
              gapAnalysisModel.QuerySpecificationDefinition = DocumentLibraryHL7Util.GetSpecificationDefinition(gapAnalysisModel.QueryLibraryDocument);
            }
          }

          if ((gapAnalysisModel.QueryLibraryDocument == null) || (gapAnalysisModel.QuerySpecificationDefinition == null))
          {
            string ttl = ResourceUtil.GetResource(ResourceManager, "ttlGapAnalysisLoadingCannotLoadProfile");
            string lbl = ResourceUtil.GetResource(ResourceManager, "lblGapAnalysisLoadingCannotLoadProfile");
            throw new GenericException(ttl, lbl);
          }
        }
        catch (Almevan.ServerAdapter.ServerAdapterException)
        {
          string ttl = ResourceUtil.GetResource(ResourceManager, "ttlGapAnalysisLoadingCannotLoadProfile");
          string lbl = ResourceUtil.GetResource(ResourceManager, "lblGapAnalysisLoadingCannotLoadProfile");
          throw new GenericException(ttl, lbl);
        }
      }
      else if (gapAnalysisModel.SelectionType == LogReferenceSelectionType.File)
      {
        // The three regex elements are found by forward search, so they must appear in this order.
        if (!reader.ReadToFollowing(LOCAL_NAME_MESSAGE_BEGINNING_DELIMITER_REGEX))
        {
          throw new XmlElementNotFoundException(LOCAL_NAME_MESSAGE_BEGINNING_DELIMITER_REGEX, reader);
        }

        // Stored as raw text; the pattern is not compiled or validated here.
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

        // An empty FileMessages element skips the block entirely: FileMessages is not assigned
        // here and no error is raised.
        if (!reader.IsEmptyElement)
        {
          gapAnalysisModel.FileMessages = new Dictionary<OpenSaveEntry, List<string>>();

          int fileExpected = 0;

          // Moves from the FileMessages start tag to its first child node.
          reader.Read();

          // ReadFileMessage consumes each whole File element, so the loop needs no Read of its
          // own. It stops at the first node that is not a File element, normally the FileMessages
          // end tag.
          while (((reader.MoveToContent() == XmlNodeType.Element) && (reader.LocalName == LOCAL_NAME_FILE)))
          {
            // Counts every listed File entry, including ones that ReadFileMessage skips because
            // the file is absent.
            fileExpected++;

            ReadFileMessage(reader, ref gapAnalysisModel);
          }

          // When every listed file is missing, loading fails. For example, 3 listed and 0 found
          // throws a GenericException.
          if (gapAnalysisModel.FileMessages.Count == 0)
          {
            string ttl = ResourceUtil.GetResource(ResourceManager, "ttlGapAnalysisLoadingCannotLoadHL7FilesError");
            string lbl = ResourceUtil.GetResource(ResourceManager, "lblGapAnalysisLoadingCannotLoadHL7FilesError");
            throw new GenericException(ttl, lbl);
          }

          // Partial loss only raises the event. For example, 3 listed and 2 found fires
          // GapAnalysisLoading_Error, and loading continues with 2 entries.
          if (fileExpected != gapAnalysisModel.FileMessages.Count)
          {
            OnGapAnalysisLoading_Error(this, null);
          }
        }
      }
    }

    private void ReadGapAnalysisFilterModel(XmlReader reader, ref GapAnalysisModel gapAnalysisModel)
    {
      // Wraps the public filter reader so ReadGapAnalysisModel can call every step in the same ref
      // style.
      gapAnalysisModel.GapAnalysisFilter = ReadGapAnalysisFilterModel(reader);
    }

    private void ReadGapAnalysisElements(XmlReader reader, ref GapAnalysisFilterModel gapAnalysisFilterModel)
    {
      if (!reader.ReadToFollowing(LOCAL_NAME_GAP_ANALYSIS_ELEMENTS))
      {
        throw new XmlElementNotFoundException(LOCAL_NAME_GAP_ANALYSIS_ELEMENTS, reader);
      }

      if (!reader.IsEmptyElement)
      {
        // The list is only created when the element has children; an empty GapAnalysisElements
        // leaves the model's initial value.
        gapAnalysisFilterModel.SavedMsgTypeNodes = new List<MsgTypeNode>();

        reader.Read();

        while ((reader.MoveToContent() == XmlNodeType.Element) && (reader.Name == MessageFilterNode.XML_ATTRIBUTE_MESSAGE_FILTER))
        {
          // The message type is the first three characters of Name, so "ADT_A01" gives "ADT". A
          // Name shorter than three characters makes Substring throw.
          string msgType = reader["Name"].Substring(0, 3);

          // MessageFilter entries that share a three-letter prefix are grouped under one
          // MsgTypeNode, which is created with Full selection the first time that prefix is seen.
          MsgTypeNode msgTypeNode = gapAnalysisFilterModel.SavedMsgTypeNodes.FirstOrDefault(entry => entry.Name == msgType);
          if (msgTypeNode == null)
          {
            msgTypeNode = new MsgTypeNode(msgType, SelectionType.Full);
            gapAnalysisFilterModel.SavedMsgTypeNodes.Add(msgTypeNode);
          }

          // IsEmptyElement is captured first because ReadMessageFilterNode does not advance past
          // an empty element, so the extra Read below does that. A non-empty element is already
          // past its end tag after ReadEndElement inside the call.
          bool isEmptyElement = reader.IsEmptyElement;
          MessageFilterNode messageFilterNode = ReadMessageFilterNode(reader, msgTypeNode);
          if (isEmptyElement)
          {
            reader.Read();
          }

          msgTypeNode.MessageFilterNodes.Add(messageFilterNode);
        }
      }

      // Consumes the GapAnalysisElements end tag, or the empty element itself, leaving the reader
      // where GapAnalysisData is expected.
      reader.Read();
    }

    private void ReadGapAnalysisData(XmlReader reader, ref GapAnalysisFilterModel gapAnalysisFilterModel)
    {
      // Checks only the current node (after MoveToContent skips whitespace), so GapAnalysisData
      // must come immediately after GapAnalysisElements.
      if ((reader.MoveToContent() != XmlNodeType.Element) || (reader.Name != LOCAL_NAME_GAP_ANALYSIS_DATA))
      {
        throw new XmlElementNotFoundException(LOCAL_NAME_GAP_ANALYSIS_DATA, reader);
      }

      if (!reader.IsEmptyElement)
      {
        gapAnalysisFilterModel.SavedTableFilterNodes = new List<TableFilterNode>();

        // The Read runs first on each pass. On the first pass it moves from the GapAnalysisData
        // start tag to the first child, and after that it moves past each TableFilter. This
        // expects TableFilter elements to be empty, since ReadTableFilterNode reads attributes
        // only.
        while (reader.Read() && ((reader.MoveToContent() == XmlNodeType.Element) && (reader.Name == TableFilterNode.XML_ATTRIBUTE_TABLE_FILTER)))
        {
          gapAnalysisFilterModel.SavedTableFilterNodes.Add(ReadTableFilterNode(reader, null));
        }
      }

      // Moves past the GapAnalysisData end tag, or past the empty element, toward
      // GapAnalysisAttributes.
      reader.Read();
    }

    private void ReadGapAnalysisAttributes(XmlReader reader, ref GapAnalysisFilterModel gapAnalysisFilterModel)
    {
      if ((reader.MoveToContent() != XmlNodeType.Element) || (reader.LocalName != LOCAL_NAME_GAP_ANALYSIS_ATTRIBUTES))
      {
        throw new XmlElementNotFoundException(LOCAL_NAME_GAP_ANALYSIS_ATTRIBUTES, reader);
      }

      if (!reader.IsEmptyElement)
      {
        reader.Read();

        // Each of the eight lists is optional, but present lists must appear in this fixed order.
        // A list out of order is not matched, so the reader is not on the end tag when
        // ReadEndElement is called at the end.
        if (reader.MoveToContent() == XmlNodeType.Element && reader.LocalName == "MessageAttributes")
        {
          // A list that is present replaces the model's initial contents completely, even when it
          // is empty; a list that is absent keeps them.
          gapAnalysisFilterModel.MessageAttributes.Clear();
          if (!reader.IsEmptyElement)
          {
            // ReadString returns the element text and leaves the reader on the
            // DifferenceAttributeType end tag. The Read in the next condition check moves past it,
            // and DifferenceAttributeType.Read converts the text into a value.
            while (reader.Read() && ((reader.MoveToContent() == XmlNodeType.Element) && (reader.LocalName == "DifferenceAttributeType")))
            {
              gapAnalysisFilterModel.MessageAttributes.Add(DifferenceAttributeType.Read(reader.ReadString()));
            }
          }
          // Consumes the list's end tag, or the empty list element, so the next list check sees
          // the following sibling.
          reader.Read();
        }

        if (reader.MoveToContent() == XmlNodeType.Element && reader.LocalName == "SegmentGroupLinkAttributes")
        {
          gapAnalysisFilterModel.SegmentGroupLinkAttributes.Clear();
          if (!reader.IsEmptyElement)
          {
            while (reader.Read() && ((reader.MoveToContent() == XmlNodeType.Element) && (reader.LocalName == "DifferenceAttributeType")))
            {
              gapAnalysisFilterModel.SegmentGroupLinkAttributes.Add(DifferenceAttributeType.Read(reader.ReadString()));
            }
          }
          reader.Read();
        }

        if (reader.MoveToContent() == XmlNodeType.Element && reader.LocalName == "SegmentAttributes")
        {
          gapAnalysisFilterModel.SegmentAttributes.Clear();
          if (!reader.IsEmptyElement)
          {
            while (reader.Read() && ((reader.MoveToContent() == XmlNodeType.Element) && (reader.LocalName == "DifferenceAttributeType")))
            {
              gapAnalysisFilterModel.SegmentAttributes.Add(DifferenceAttributeType.Read(reader.ReadString()));
            }
          }
          reader.Read();
        }

        if (reader.MoveToContent() == XmlNodeType.Element && reader.LocalName == "SegmentLinkAttributes")
        {
          gapAnalysisFilterModel.SegmentLinkAttributes.Clear();
          if (!reader.IsEmptyElement)
          {
            while (reader.Read() && ((reader.MoveToContent() == XmlNodeType.Element) && (reader.LocalName == "DifferenceAttributeType")))
            {
              gapAnalysisFilterModel.SegmentLinkAttributes.Add(DifferenceAttributeType.Read(reader.ReadString()));
            }
          }
          reader.Read();
        }

        if (reader.MoveToContent() == XmlNodeType.Element && reader.LocalName == "DataTypeAttributes")
        {
          gapAnalysisFilterModel.DataTypeAttributes.Clear();
          if (!reader.IsEmptyElement)
          {
            while (reader.Read() && ((reader.MoveToContent() == XmlNodeType.Element) && (reader.LocalName == "DifferenceAttributeType")))
            {
              gapAnalysisFilterModel.DataTypeAttributes.Add(DifferenceAttributeType.Read(reader.ReadString()));
            }
          }
          reader.Read();
        }

        if (reader.MoveToContent() == XmlNodeType.Element && reader.LocalName == "FieldLinkAttributes")
        {
          gapAnalysisFilterModel.FieldLinkAttributes.Clear();
          if (!reader.IsEmptyElement)
          {
            while (reader.Read() && ((reader.MoveToContent() == XmlNodeType.Element) && (reader.LocalName == "DifferenceAttributeType")))
            {
              gapAnalysisFilterModel.FieldLinkAttributes.Add(DifferenceAttributeType.Read(reader.ReadString()));
            }
          }
          reader.Read();
        }

        if (reader.MoveToContent() == XmlNodeType.Element && reader.LocalName == "TableAttributes")
        {
          gapAnalysisFilterModel.TableAttributes.Clear();
          if (!reader.IsEmptyElement)
          {
            while (reader.Read() && ((reader.MoveToContent() == XmlNodeType.Element) && (reader.LocalName == "DifferenceAttributeType")))
            {
              gapAnalysisFilterModel.TableAttributes.Add(DifferenceAttributeType.Read(reader.ReadString()));
            }
          }
          reader.Read();
        }

        if (reader.MoveToContent() == XmlNodeType.Element && reader.LocalName == "TableEntryAttributes")
        {
          gapAnalysisFilterModel.TableEntryAttributes.Clear();
          if (!reader.IsEmptyElement)
          {
            while (reader.Read() && ((reader.MoveToContent() == XmlNodeType.Element) && (reader.LocalName == "DifferenceAttributeType")))
            {
              gapAnalysisFilterModel.TableEntryAttributes.Add(DifferenceAttributeType.Read(reader.ReadString()));
            }
          }
          reader.Read();
        }

        // Consumes the GapAnalysisAttributes end tag. An empty GapAnalysisAttributes element is
        // left under the reader, and all lists keep their initial contents.
        reader.ReadEndElement();    
      }
    }

    private void ReadFileMessage(XmlReader reader, ref GapAnalysisModel gapAnalysisModel)
    {
      // The element text is a file path. Reading it also moves past the File end tag, which is
      // what lets the caller's loop advance.
      string messageFile = reader.ReadElementContentAsString();

      // FileInfo resolves a relative path against the process's current directory. A missing file
      // is skipped here, and the caller notices the gap through its count.
      if (new System.IO.FileInfo(messageFile).Exists)
      {
        // Only the file entry is registered; the message list is left null and is not filled in
        // here.
        gapAnalysisModel.FileMessages.Add(new OpenSaveEntry(messageFile), null);
      }
    }

    /// <summary>
    /// The parent is the MsgTypeNode grouping this message. For an empty element the method returns
    /// without moving the reader, so the caller must step past it.
    /// </summary>
    private MessageFilterNode ReadMessageFilterNode(XmlReader reader, BaseNode parent)
    {
      if ((reader.MoveToContent() != XmlNodeType.Element) || (reader.Name != MessageFilterNode.XML_ATTRIBUTE_MESSAGE_FILTER))
      {
        throw new XmlElementNotFoundException(MessageFilterNode.XML_ATTRIBUTE_MESSAGE_FILTER, reader);
      }

      bool serializeChildren = false;

      // A missing or unparseable SerializeChildren leaves false, which gives Partial selection;
      // "true" in any letter case gives Full.
      bool.TryParse(reader["SerializeChildren"], out serializeChildren);

      MessageFilterNode messageFilterNode = new MessageFilterNode(parent, reader["Name"], serializeChildren ? SelectionType.Full : SelectionType.Partial);

      if (!reader.IsEmptyElement)
      {
        reader.Read();

        // Only SegmentLinkFilter children are read. The loop stops at the end tag, and any other
        // child element makes ReadEndElement throw.
        while ((reader.MoveToContent() == XmlNodeType.Element) && (reader.Name == SegmentLinkFilterNode.XML_ATTRIBUTE_SEGMENT_LINK_FILTER))
        {
          bool isEmptyElement = reader.IsEmptyElement;
          messageFilterNode.SegmentLinkFilterNodes.Add(ReadSegmentLinkFilterNode(reader, messageFilterNode));
          if (isEmptyElement)
          {
            reader.Read();
          }
        }

        reader.ReadEndElement();    
      }

      return messageFilterNode;
    }

    /// <summary>
    /// Recursive: a segment link can contain nested segment links and field links, in any order.
    /// </summary>
    private SegmentLinkFilterNode ReadSegmentLinkFilterNode(XmlReader reader, BaseNode parent)
    {
      if ((reader.MoveToContent() != XmlNodeType.Element) || (reader.Name != SegmentLinkFilterNode.XML_ATTRIBUTE_SEGMENT_LINK_FILTER))
      {
        throw new XmlElementNotFoundException(SegmentLinkFilterNode.XML_ATTRIBUTE_SEGMENT_LINK_FILTER, reader);
      }

      bool serializeChildren = false;

      bool.TryParse(reader["SerializeChildren"], out serializeChildren);

      SegmentLinkFilterNode segmentLinkFilterNode = new SegmentLinkFilterNode(parent, reader["Name"], serializeChildren ?  SelectionType.Full : SelectionType.Partial);

      if (!reader.IsEmptyElement)
      {
        reader.Read();

        while (reader.MoveToContent() == XmlNodeType.Element)
        {
          // Starts from IsEmptyElement because the recursive readers leave an empty element under
          // the reader, so it must be stepped past here.
          bool readNext = reader.IsEmptyElement;

          if (reader.Name == SegmentLinkFilterNode.XML_ATTRIBUTE_SEGMENT_LINK_FILTER)
          {
            segmentLinkFilterNode.SegmentLinkFilterNodes.Add(ReadSegmentLinkFilterNode(reader, segmentLinkFilterNode));
          }
          else if (reader.Name == FieldLinkFilterNode.XML_ATTRIBUTE_FIELD_LINK_FILTER)
          {
            segmentLinkFilterNode.FieldLinkFilterNodes.Add(ReadFieldLinkFilterNode(reader, segmentLinkFilterNode));
          }
          else
          {
            // An unrecognized element is stepped over with a single Read, which moves past it
            // cleanly only when it has no child nodes.
            readNext = true;
          }

          if (readNext)
          {
            reader.Read();
          }
        }

        reader.ReadEndElement();    
      }

      return segmentLinkFilterNode;
    }

    private FieldLinkFilterNode ReadFieldLinkFilterNode(XmlReader reader, BaseNode parent)
    {
      if ((reader.MoveToContent() != XmlNodeType.Element) || (reader.Name != FieldLinkFilterNode.XML_ATTRIBUTE_FIELD_LINK_FILTER))
      {
        throw new XmlElementNotFoundException(FieldLinkFilterNode.XML_ATTRIBUTE_FIELD_LINK_FILTER, reader);
      }

      bool serializeChildren = false;

      bool.TryParse(reader["SerializeChildren"], out serializeChildren);

      // Field links take their label from the Description attribute, not from Name.
      FieldLinkFilterNode fieldLinkFilterNode = new FieldLinkFilterNode(parent, reader["Description"], serializeChildren ? SelectionType.Full : SelectionType.Partial);

      if (!reader.IsEmptyElement)
      {
        reader.Read();

        // Field links nest recursively; only FieldLinkFilter children are accepted before the end
        // tag.
        while ((reader.MoveToContent() == XmlNodeType.Element) && (reader.Name == FieldLinkFilterNode.XML_ATTRIBUTE_FIELD_LINK_FILTER))
        {
          bool isEmptyElement = reader.IsEmptyElement;
          fieldLinkFilterNode.FieldLinkFilterNodes.Add(ReadFieldLinkFilterNode(reader, fieldLinkFilterNode));
          if (isEmptyElement)
          {
            reader.Read();
          }
        }

        reader.ReadEndElement();    
      }

      return fieldLinkFilterNode;
    }

    /// <summary>
    /// Reads attributes only and never moves the reader; table filters always get Partial
    /// selection, and top-level callers pass a null parent.
    /// </summary>
    private TableFilterNode ReadTableFilterNode(XmlReader reader, BaseNode parent)
    {
      if ((reader.MoveToContent() != XmlNodeType.Element) || (reader.Name != TableFilterNode.XML_ATTRIBUTE_TABLE_FILTER))
      {
        throw new XmlElementNotFoundException(TableFilterNode.XML_ATTRIBUTE_TABLE_FILTER, reader);
      }

      return new TableFilterNode(parent, reader["Name"], reader["Description"], SelectionType.Partial);
    }

    #endregion // Private methods.

    #region Variables.

    /// <summary>
    /// Element local names that the readers search for or compare against the reader's current
    /// node.
    /// </summary>
    public static string LOCAL_NAME_GAP_ANALYSIS_PROJECT = "GapAnalysisProject";
    public static string LOCAL_NAME_REFERENCE_SPECIFICATION_DEFINITION = "ReferenceSpecificationDefinition";
    public static string LOCAL_NAME_QUERY_SPECIFICATION_DEFINITION = "QuerySpecificationDefinition";
    public static string LOCAL_NAME_SENDING_SYSTEM_TYPE = "SendingSystemType";
    public static string LOCAL_NAME_SELECTION_TYPE = "SelectionType";
    public static string LOCAL_NAME_MESSAGE_BEGINNING_DELIMITER_REGEX = "MessageBeginningDelimiterRegex";
    public static string LOCAL_NAME_MESSAGE_ENDING_DELIMITER_REGEX = "MessageEndingDelimiterRegex";
    public static string LOCAL_NAME_SEGMENT_ENDING_DELIMITER_REGEX = "SegmentEndingDelimiterRegex";
    public static string LOCAL_NAME_FILE_MESSAGES = "FileMessages";
    public static string LOCAL_NAME_FILE = "File";
    public static string LOCAL_NAME_VERSION = "Version";

    /// <summary>
    /// Names in the filter section. GapAnalysisElements is found by forward search, while the other
    /// two are compared against the current node.
    /// </summary>
    private static string LOCAL_NAME_GAP_ANALYSIS_ELEMENTS = "GapAnalysisElements";
    private static string LOCAL_NAME_GAP_ANALYSIS_DATA = "GapAnalysisData";
    private static string LOCAL_NAME_GAP_ANALYSIS_ATTRIBUTES = "GapAnalysisAttributes";

    #endregion // Variables.
  }
}
