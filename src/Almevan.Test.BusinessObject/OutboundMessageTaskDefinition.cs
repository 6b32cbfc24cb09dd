/*
 * Defines a test task that sends an outbound message packet over a network connection or from a
 * file, and keeps the settings that travel between an editable definition, its run records and
 * XML. CreateTaskExecution copies the definition's settings into a new execution and appends it to
 * TaskExecutions. LastExecutionOutboundMessage reads back from the last entry of that list, and
 * CreateNewFromExecution goes the other way, rebuilding a definition from an execution. The copy
 * constructor and ReadXml both go through CopyProperties. WriteXml leaves out attributes whose
 * value is a default or does not apply. GetMatchesArgs searches the path and packet text before
 * adding the base class's matches.
 */
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using System.Xml;
using Almevan.Shared;
using Almevan.Shared.Util;
using Almevan.Test.BusinessObject.Util;

namespace Almevan.Test.BusinessObject
{
/// <summary>
/// UseFile switches the reported element Type between the file-based and network-based outbound
/// task kinds, and it also decides whether the file paths are written to XML.
/// </summary>
public class OutboundMessageTaskDefinition : BaseTaskDefinition
{
    #region XML VARIABLES

    /// <summary>
    /// These names serve as XML attribute and element names in WriteXml, and GetMatchesArgs also
    /// uses them to label which property matched.
    /// </summary>
    public const string XML_ATTRIBUTE_USE_DEFAULT_CONNECTION = "UseDefaultConnection";
    public const string XML_ATTRIBUTE_NETWORK_CONNECTION_ID = "NetworkConnectionId";
    public const string XML_ATTRIBUTE_CONNECTION_ATTEMPTS = "ConnectionAttempts";
    public const string XML_ATTRIBUTE_WAIT_FOR_RESPONSE = "WaitForResponse";
    public const string XML_ATTRIBUTE_USE_XML_FORMAT = "UseXmlFormat";
    public const string XML_ATTRIBUTE_USE_FILE = "UseFile";
    public const string XML_ATTRIBUTE_CONFIGURATION_SPECIFICATION_ID = "ConfigurationSpecificationId";
    public const string XML_ATTRIBUTE_SEGMENT_DELIMITER = "SegmentDelimiter";
    public const string XML_ATTRIBUTE_FILE_PATH = "FilePath";
    public const string XML_ATTRIBUTE_LIBRARY_FILE_PATH ="LibraryFilePath";
    public const string XML_ELEMENT_PACKET = "Packet";
    /// <summary>
    /// The parameterless constructor starts ConnectionAttempts at this value, so a task created
    /// fresh or by CreateNewFromExecution begins with 5 attempts.
    /// </summary>
    public const int DEFAULT_CONNECTION_ATTEMPTS = 5;
    #endregion

    public OutboundMessageTaskDefinition()
    {
        ConnectionAttempts = DEFAULT_CONNECTION_ATTEMPTS;
        WaitForResponse = true;
    }

    /// <summary>
    /// The chained this() call first sets the defaults, and CopyProperties then overwrites every
    /// field with the source's values, including sub-elements because the flag is true.
    /// </summary>
    public OutboundMessageTaskDefinition(OutboundMessageTaskDefinition copy)
        : this()
    {
        CopyProperties(copy, true);
    }

    #region PROPERTIES

    public override TestElementType Type
    {
        get { return (UseFile) ? TestElementType.OutboundHL7FileTask : TestElementType.OutboundHL7Task; }
    }

    public bool UseDefaultConnection { get; set; }
    public string NetworkConnectionId { get; set; }
    public int ConnectionAttempts { get; set; }
    public bool WaitForResponse { get; set; }
    public bool UseXmlFormat { get; set; }
    public bool UseFile { get; set; }
    public string ConfigurationSpecificationId { get; set; }
    public string FilePath { get; set; }
    public string LibraryFilePath { get; set; }
    public string Packet { get; set; }
    public EndOfLineDelimiterType SegmentDelimiter { get; set; }

    #endregion

    #region METHODS
    /// <summary>
    /// Only the last recorded execution is looked at. If it is missing or of another execution
    /// type, the result is an empty string, even when an earlier entry is an outbound execution.
    /// </summary>
    public string LastExecutionOutboundMessage
    {
        get
        {
            if (ContainsTaskExecution)
            {
                OutboundMessageTaskExecution outboundMessageTaskExecution = TaskExecutions.LastOrDefault() as OutboundMessageTaskExecution;
                if (outboundMessageTaskExecution != null)
                {
                    return outboundMessageTaskExecution.OutboundMessage;
                }
            }

            return string.Empty;
        }
    }
    
    public override BaseTaskDefinition Copy()
    {
        return new OutboundMessageTaskDefinition(this);
    }

    /// <summary>
    /// Packet becomes the execution's OutboundMessage. UseFile, FilePath and LibraryFilePath are
    /// not handed over. Each validation is instantiated separately for this run. The execution is
    /// appended to TaskExecutions, which is the list LastExecutionOutboundMessage reads from.
    /// </summary>
    public override BaseTaskExecution CreateTaskExecution(string actionExecutionId)
    {
        OutboundMessageTaskExecution taskExecution = new OutboundMessageTaskExecution(actionExecutionId)
                                                     {
                                                         ValidationType = ValidationType,
                                                         SpecificationId = SpecificationId,
                                                         ExpectedMessageCount = ExpectedMessageCount,
                                                         UseDefaultConnection = UseDefaultConnection,
                                                         NetworkConnectionId = NetworkConnectionId,
                                                         ConnectionAttempts = ConnectionAttempts,
                                                         WaitForResponse = WaitForResponse,
                                                         UseXmlFormat = UseXmlFormat,
                                                         ConfigurationSpecificationId = ConfigurationSpecificationId,
                                                         OutboundMessage = Packet,
                                                         SegmentDelimiter = SegmentDelimiter,
                                                         Encoding = Encoding,
                                                         LogsFilePath = LogsFilePath,
                                                         LogsFileAppend = LogsFileAppend,
                                                         LogsFileEncoding = LogsFileEncoding
                                                     };

        if (ContainsValidation)
        {
            taskExecution.Validations.AddRange(Validations.Select(entry => entry.CreateInstantiatedValidation<Validation>()));
        }

        TaskExecutions.Add(taskExecution);

        return taskExecution;
    }

    /// <summary>
    /// The result starts with constructor defaults (5 attempts, WaitForResponse true). If the
    /// execution is not an OutboundMessageTaskExecution, it keeps those defaults plus whatever
    /// CopyTaskExecutionProperties set. The file settings are never filled in here, because they
    /// are not carried by the execution.
    /// </summary>
    public override BaseTaskDefinition CreateNewFromExecution(BaseTaskExecution taskExecution)
    {
        OutboundMessageTaskDefinition taskDefinition = new OutboundMessageTaskDefinition();

        CopyTaskExecutionProperties(taskDefinition, taskExecution);

        OutboundMessageTaskExecution executionTask = taskExecution as OutboundMessageTaskExecution;
        if (executionTask != null)
        {
            taskDefinition.UseDefaultConnection = executionTask.UseDefaultConnection;
            taskDefinition.NetworkConnectionId = executionTask.NetworkConnectionId;
            taskDefinition.ConnectionAttempts = executionTask.ConnectionAttempts;
            taskDefinition.WaitForResponse = executionTask.WaitForResponse;
            taskDefinition.UseXmlFormat = executionTask.UseXmlFormat;
            taskDefinition.ConfigurationSpecificationId = executionTask.ConfigurationSpecificationId;
            taskDefinition.Packet = executionTask.OutboundMessage;
            taskDefinition.SegmentDelimiter = executionTask.SegmentDelimiter;
        }

        return taskDefinition;
    }

    /// <summary>
    /// Results come in this order: FilePath, LibraryFilePath, Packet, then the base class's
    /// matches. Empty properties are skipped. In regex mode an entry carries the MatchCollection,
    /// and in plain mode it uses an ordinal, case-sensitive Contains. For example, pattern "lib" on
    /// LibraryFilePath "data/lib.txt" yields one entry in either mode. An invalid regex pattern
    /// makes Regex.Matches throw ArgumentException.
    /// </summary>
    public override List<ObjectPropertyMatchPatternArgs> GetMatchesArgs(string pattern, bool useRegex)
    {
        List<ObjectPropertyMatchPatternArgs> results = new List<ObjectPropertyMatchPatternArgs>();

        if (!string.IsNullOrEmpty(FilePath))
        {
            if (useRegex)
            {
                MatchCollection matches = Regex.Matches(FilePath, pattern);
                if (matches.Count > 0)
                {
                    results.Add(new ObjectPropertyMatchPatternArgs(this, XML_ATTRIBUTE_FILE_PATH, matches));
                }
            }
            else if (FilePath.Contains(pattern))
            {
                results.Add(new ObjectPropertyMatchPatternArgs(this, XML_ATTRIBUTE_FILE_PATH));
            }
        }

        if (!string.IsNullOrEmpty(LibraryFilePath))
        {
            if (useRegex)
            {
                MatchCollection matches = Regex.Matches(LibraryFilePath, pattern);
                if (matches.Count > 0)
                {
                    results.Add(new ObjectPropertyMatchPatternArgs(this, XML_ATTRIBUTE_LIBRARY_FILE_PATH, matches));
                }
            }
            else if (LibraryFilePath.Contains(pattern))
            {
                results.Add(new ObjectPropertyMatchPatternArgs(this, XML_ATTRIBUTE_LIBRARY_FILE_PATH));
            }
        }

        if (!string.IsNullOrEmpty(Packet))
        {
            if (useRegex)
            {
                MatchCollection matches = Regex.Matches(Packet, pattern);
                if (matches.Count > 0)
                {
                    results.Add(new ObjectPropertyMatchPatternArgs(this, XML_ELEMENT_PACKET, matches));
                }
            }
            else if (Packet.Contains(pattern))
            {
                results.Add(new ObjectPropertyMatchPatternArgs(this, XML_ELEMENT_PACKET));
            }
        }
        
        results.AddRange(base.GetMatchesArgs(pattern, useRegex));

        return results;
    }

    /// <summary>
    /// The assignment is silently ignored unless the task is file-based and already has a
    /// LibraryFilePath.
    /// </summary>
    public void SetFilePath(string filePath)
    {
        if ((UseFile) && (!string.IsNullOrEmpty(LibraryFilePath)))
        {
            FilePath = filePath;
        }
    }

    protected override JsScript CreateDefaultFakeExecution()
    {
#pragma warning disable CS0618 // Type or member is obsolete
        return new JsScript
#pragma warning restore CS0618 // Type or member is obsolete
               {
                   Enabled = false,
                   Script = @"callback(`MSH|^~\&|GHH LAB, INC.|GOOD HEALTH HOSPITAL|ADT1|GOOD HEALTH HOSPITAL|20210305104622||ACK^A01^ACK|ACK-MSG00001|T|2.5.1" + "\r\n" +
                     @"MSA|AA|MSG00001" + "\r\n" +
                     "`);"
               };
    }

    /// <summary>
    /// The base properties are copied before the null check, so a null copy still reaches
    /// base.CopyProperties while the fields here stay unchanged.
    /// </summary>
    private void CopyProperties(OutboundMessageTaskDefinition copy, bool copySubElements)
    {
        base.CopyProperties(copy, copySubElements);
        if (copy != null)
        {
            UseDefaultConnection = copy.UseDefaultConnection;
            NetworkConnectionId = copy.NetworkConnectionId;
            ConnectionAttempts = copy.ConnectionAttempts;
            WaitForResponse = copy.WaitForResponse;
            UseXmlFormat = copy.UseXmlFormat;
            UseFile = copy.UseFile;
            ConfigurationSpecificationId = copy.ConfigurationSpecificationId;
            FilePath = copy.FilePath;
            LibraryFilePath = copy.LibraryFilePath;
            Packet = copy.Packet;
            SegmentDelimiter = copy.SegmentDelimiter;
        }
    }

    #endregion

    #region XML SERIALIZABLE

    /// <summary>
    /// The reader is parsed into a separate instance and its values are copied onto this one with
    /// copySubElements false, so sub-elements are not taken over by this copy.
    /// </summary>
    public override void ReadXml(XmlReader reader)
    {
        OutboundMessageTaskDefinition taskSerializable = ScenarioSuiteReaderUtil.ReadTask<OutboundMessageTaskDefinition>(reader);

        CopyProperties(taskSerializable, false);
    }

    /// <summary>
    /// The base attributes are written before this class's attributes, and the base elements after
    /// the Packet element. NetworkConnectionId is omitted when the default connection is used.
    /// UseFile is written only when true. The file paths are written only for file-based tasks, so
    /// paths set while UseFile is false are not saved. Packet is passed through SanitizeXmlString
    /// before it is written.
    /// </summary>
    public override void WriteXml(XmlWriter writer)
    {
        WriteXmlAttributes(writer);

        writer.WriteAttributeString(XML_ATTRIBUTE_USE_DEFAULT_CONNECTION, UseDefaultConnection.ToString());

        if (!UseDefaultConnection)
        {
            writer.WriteAttributeString(XML_ATTRIBUTE_NETWORK_CONNECTION_ID, NetworkConnectionId);
        }

        writer.WriteAttributeString(XML_ATTRIBUTE_CONNECTION_ATTEMPTS, ConnectionAttempts.ToString());
        writer.WriteAttributeString(XML_ATTRIBUTE_WAIT_FOR_RESPONSE, WaitForResponse.ToString());
        writer.WriteAttributeString(XML_ATTRIBUTE_USE_XML_FORMAT, UseXmlFormat.ToString());

        if (UseFile)
        {
            writer.WriteAttributeString(XML_ATTRIBUTE_USE_FILE, UseFile.ToString());
        }

        if (!string.IsNullOrEmpty(ConfigurationSpecificationId))
        {
            writer.WriteAttributeString(XML_ATTRIBUTE_CONFIGURATION_SPECIFICATION_ID, ConfigurationSpecificationId);
        }

        writer.WriteAttributeString(XML_ATTRIBUTE_SEGMENT_DELIMITER, SegmentDelimiter.ToString());

        if (UseFile)
        {
            if (!string.IsNullOrEmpty(FilePath))
            {
                writer.WriteAttributeString(XML_ATTRIBUTE_FILE_PATH, FilePath);
            }

            if (!string.IsNullOrEmpty(LibraryFilePath))
            {
                writer.WriteAttributeString(XML_ATTRIBUTE_LIBRARY_FILE_PATH, LibraryFilePath);
            }
        }

        if (!string.IsNullOrEmpty(Packet))
        {
            writer.WriteElementString(XML_ELEMENT_PACKET, XmlUtil.SanitizeXmlString(Packet));
        }

        WriteXmlElements(writer);
    }

    #endregion
}
}
