using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using Almevan.Shared.HL7.Message;
using Almevan.Shared.HL7.Specification;
using Almevan.Shared.Table;

namespace Almevan.Shared.HL7
{
    /// <summary>
    /// Builds a specification from HL7 message logs, step by step, each step on a thread of its own:
    /// initialization (the selected messages), segment analysis (the messages and segments of the reference
    /// specification that the log holds), data type analysis (usage, length and repetitions of the fields, tables
    /// of the values found) and message flows analysis (the sequences of message types of the messages that
    /// share an identifier).
    /// </summary>
    public class ReverseEngineering
    {
        #region Members

        private Thread _thread;
        private volatile bool _stopRequested;

        #endregion

        #region Events

        /// <summary>
        /// Occurs when a step fails.
        /// </summary>
        public event EventHandler<ReverseEngineeringErrorEventArgs> ReverseEngineering_Error;

        /// <summary>
        /// Occurs for each element processed by a step.
        /// </summary>
        public event EventHandler<ReverseEngineeringProgressEventArgs> ReverseEngineering_Step;

        /// <summary>
        /// Occurs when the user must choose a data type.
        /// </summary>
        public event EventHandler<ReverseEngineeringQuestionEventArgs> ReverseEngineering_Question;

        /// <summary>
        /// Occurs when the initialization step is finished.
        /// </summary>
        public event EventHandler<EventArgs> InitializationStep_Finished;

        /// <summary>
        /// Occurs when the segment analysis step is finished.
        /// </summary>
        public event EventHandler<EventArgs> SegmentAnalysisStep_Finished;

        /// <summary>
        /// Occurs when the data type analysis step is finished.
        /// </summary>
        public event EventHandler<EventArgs> DataTypeAnalysisStep_Finished;

        /// <summary>
        /// Occurs when the data type analysis step fails.
        /// </summary>
        public event EventHandler<EventArgs> DataTypeAnalysisStep_Error;

        /// <summary>
        /// Occurs when the message flows analysis step is finished.
        /// </summary>
        public event EventHandler<EventArgs> MessageFlowsAnalysisStep_Finished;

        #endregion

        #region Properties

        /// <summary>
        /// Gets or sets the specification the log is compared with; its definitions are copied into the generated one.
        /// </summary>
        public SpecificationDefinition ReferenceSpecificationDefinition { get; set; }

        /// <summary>
        /// Gets or sets the specification built from the log.
        /// </summary>
        public SpecificationDefinition GeneratedSpecificationDefinition { get; set; }

        /// <summary>
        /// Gets or sets the files of the log.
        /// </summary>
        public List<OpenSaveEntry> SourceFiles { get; set; }

        /// <summary>
        /// Gets or sets the messages of the log (normal mode).
        /// </summary>
        public List<Message.Message> Messages { get; set; }

        /// <summary>
        /// Gets or sets the segments of the log, by segment name (normal mode).
        /// </summary>
        public Dictionary<string, List<MessageSegmentPair>> Segments { get; set; }

        /// <summary>
        /// Gets or sets the segments of the log grouped for the analysis, by segment name (normal mode).
        /// </summary>
        public Dictionary<string, List<MessageSegmentPair>> SegmentGrouping { get; set; }

        /// <summary>
        /// Gets or sets the message pointers of the log (low memory usage mode).
        /// </summary>
        public List<MessagePointer> MessagePointers { get; set; }

        /// <summary>
        /// Gets or sets the segment pointers of the log, by segment name (low memory usage mode).
        /// </summary>
        public Dictionary<string, List<MessageSegmentPointerPair>> SegmentPointers { get; set; }

        /// <summary>
        /// Gets or sets the segment pointers of the log grouped for the analysis, by segment name (low memory usage mode).
        /// </summary>
        public Dictionary<string, List<MessageSegmentPointerPair>> SegmentPointerGrouping { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether the log is read through message pointers.
        /// </summary>
        public bool LowMemoryUsageModeEnabled { get; set; }

        /// <summary>
        /// Gets or sets the pair of sending and receiving applications whose messages are analysed; null for all messages.
        /// </summary>
        public SendingAndReceivingApplication CurrentSendingAndReceivingApplication { get; set; }

        /// <summary>
        /// Gets or sets the kind of field analysis.
        /// </summary>
        public ReverseEngineeringStep FieldAnalysisType { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether the tables of the coded fields are made anew from the values of the log.
        /// </summary>
        public bool GenerateNewTableWithContent { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether the usage of the fields is taken from the log.
        /// </summary>
        public bool OverrideFieldUsage { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether the maximum repetitions of the fields are taken from the log.
        /// </summary>
        public bool OverrideFieldMax { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether the length of the fields is taken from the log.
        /// </summary>
        public bool OverrideFieldLength { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether the message flows of the log are collected.
        /// </summary>
        public bool CollectMessageFlows { get; set; }

        /// <summary>
        /// Gets or sets the fields identifying the messages of one flow.
        /// </summary>
        public MessageFlowIdentification MessageFlowIdentification { get; set; }

        #endregion

        #region Public methods

        /// <summary>
        /// Starts the initialization step: the messages to analyse are selected and the generated specification is created.
        /// </summary>
        public void StartInitializationStep()
        {
            StartStep(InitializationStep);
        }

        /// <summary>
        /// Starts the segment analysis step.
        /// </summary>
        public void StartSegmentAnalysisStep()
        {
            StartStep(SegmentAnalysisStep);
        }

        /// <summary>
        /// Starts the data type analysis step.
        /// </summary>
        public void StartDataTypeAnalysisStep()
        {
            StartStep(DataTypeAnalysisStep);
        }

        /// <summary>
        /// Starts the message flows analysis step.
        /// </summary>
        public void StartMessageFlowsAnalysisStep()
        {
            StartStep(MessageFlowsAnalysisStep);
        }

        /// <summary>
        /// Asks the running step to stop.
        /// </summary>
        public void RequestStop()
        {
            _stopRequested = true;
        }

        /// <summary>
        /// Forgets the thread of the last step, once it is finished.
        /// </summary>
        public void ResetThread()
        {
            _thread = null;
        }

        #endregion

        #region Steps

        private void StartStep(ThreadStart step)
        {
            _stopRequested = false;
            _thread = new Thread(step);
            _thread.IsBackground = true;
            _thread.Start();
        }

        private void InitializationStep()
        {
            try
            {
                if (CurrentSendingAndReceivingApplication != null)
                {
                    if (!LowMemoryUsageModeEnabled && Messages != null)
                    {
                        Messages = Messages.Where(IsOfCurrentApplications).ToList();
                        Segments = MessageSegmentPair.ExtractSegmentFromMessage(Messages);
                        SegmentGrouping = Segments;
                    }
                    else if (LowMemoryUsageModeEnabled && MessagePointers != null)
                    {
                        MessagePointers = MessagePointers.Where(p => IsOfCurrentApplications(p.GetMessageObject())).ToList();
                        SegmentPointers = MessageSegmentPointerPair.ExtractSegmentFromMessage(MessagePointers);
                        SegmentPointerGrouping = SegmentPointers;
                    }
                }

                GetGeneratedSpecificationDefinition();
                OnReverseEngineering_Step(new ReverseEngineeringProgressEventArgs(ReverseEngineeringStep.INITIALIZATION, null, GetMessageCount(), GetMessageCount()));
                OnStep_Finished(InitializationStep_Finished);
            }
            catch (Exception exception)
            {
                OnReverseEngineering_Error(exception);
            }
        }

        private void SegmentAnalysisStep()
        {
            try
            {
                SpecificationDefinition generated = GetGeneratedSpecificationDefinition();
                int total = GetMessageCount();
                for (int index = 0; index < total && !_stopRequested; index++)
                {
                    Message.Message message = GetMessage(index);
                    if (message == null)
                    {
                        continue;
                    }

                    string msgStructID = message.MsgStructID;
                    if (ReferenceSpecificationDefinition != null && !String.IsNullOrEmpty(msgStructID) && !generated.ContainsMessage(msgStructID)
                        && ReferenceSpecificationDefinition.ContainsMessage(msgStructID))
                    {
                        generated.AddMessage(new MessageDefinition(ReferenceSpecificationDefinition.GetMessage(msgStructID)), ReferenceSpecificationDefinition);
                    }

                    foreach (string segmentName in message.GetSegmentNames())
                    {
                        if (ReferenceSpecificationDefinition != null && !generated.ContainsSegment(segmentName) && ReferenceSpecificationDefinition.ContainsSegment(segmentName))
                        {
                            generated.AddSegment(new SegmentDefinition(ReferenceSpecificationDefinition.GetSegment(segmentName)), ReferenceSpecificationDefinition);
                        }
                    }

                    OnReverseEngineering_Step(new ReverseEngineeringProgressEventArgs(ReverseEngineeringStep.SEGMENTANALYSIS, null, msgStructID, index + 1, total));
                }

                OnStep_Finished(SegmentAnalysisStep_Finished);
            }
            catch (Exception exception)
            {
                OnReverseEngineering_Error(exception);
            }
        }

        private void DataTypeAnalysisStep()
        {
            try
            {
                SpecificationDefinition generated = GetGeneratedSpecificationDefinition();
                Dictionary<string, List<Segment>> segments = GetSegmentsByName();
                int index = 0;
                foreach (KeyValuePair<string, List<Segment>> entry in segments)
                {
                    if (_stopRequested)
                    {
                        break;
                    }

                    index++;
                    SegmentDefinition segmentDefinition = generated.GetSegment(entry.Key);
                    if (segmentDefinition != null && segmentDefinition.FieldReferences != null)
                    {
                        for (int position = 1; position <= segmentDefinition.FieldReferences.Count; position++)
                        {
                            AnalyseField(generated, segmentDefinition.FieldReferences[position - 1], position, entry.Value);
                        }
                    }

                    OnReverseEngineering_Step(new ReverseEngineeringProgressEventArgs(FieldAnalysisType, null, entry.Key, index, segments.Count));
                }

                OnStep_Finished(DataTypeAnalysisStep_Finished);
            }
            catch (Exception exception)
            {
                OnReverseEngineering_Error(exception);
                OnStep_Finished(DataTypeAnalysisStep_Error);
            }
        }

        private void MessageFlowsAnalysisStep()
        {
            try
            {
                SpecificationDefinition generated = GetGeneratedSpecificationDefinition();
                var flows = new Dictionary<string, List<string>>();
                int total = GetMessageCount();
                for (int index = 0; index < total && !_stopRequested; index++)
                {
                    Message.Message message = GetMessage(index);
                    if (message == null)
                    {
                        continue;
                    }

                    string identifier = GetFlowIdentifier(message);
                    if (!String.IsNullOrEmpty(identifier))
                    {
                        List<string> messageTypes;
                        if (!flows.TryGetValue(identifier, out messageTypes))
                        {
                            messageTypes = new List<string>();
                            flows.Add(identifier, messageTypes);
                        }
                        messageTypes.Add(message.Name);
                    }

                    OnReverseEngineering_Step(new ReverseEngineeringProgressEventArgs(ReverseEngineeringStep.MESSAGEFLOWSANALYSIS, null, identifier, index + 1, total));
                }

                foreach (List<string> messageTypes in flows.Values)
                {
                    if (!generated.MessageFlows.Any(flow => flow.MessageTypes.SequenceEqual(messageTypes)))
                    {
                        var messageFlow = new MessageFlow();
                        messageFlow.MessageTypes.AddRange(messageTypes);
                        generated.MessageFlows.Add(messageFlow);
                    }
                }

                OnStep_Finished(MessageFlowsAnalysisStep_Finished);
            }
            catch (Exception exception)
            {
                OnReverseEngineering_Error(exception);
            }
        }

        #endregion

        #region Analysis

        /// <summary>
        /// Takes the usage, length, repetitions and table values of a field from the segments of the log.
        /// </summary>
        private void AnalyseField(SpecificationDefinition generated, FieldLink fieldLink, int position, List<Segment> segments)
        {
            int presentCount = 0;
            int maxLength = 0;
            int maxRepetitions = 0;
            var values = new Dictionary<string, int>();
            foreach (Segment segment in segments)
            {
                List<Field> repetitions = segment.GetFieldById(position).Where(f => !f.IsEmpty).ToList();
                if (repetitions.Count > 0)
                {
                    presentCount++;
                }
                maxRepetitions = Math.Max(maxRepetitions, repetitions.Count);
                foreach (Field field in repetitions)
                {
                    maxLength = Math.Max(maxLength, field.GetTotalLength());
                    string value = field.HasChildren ? (field.GetComponent(1) != null ? field.GetComponent(1).Value : null) : field.Value;
                    if (!String.IsNullOrEmpty(value))
                    {
                        int count;
                        values.TryGetValue(value, out count);
                        values[value] = count + 1;
                    }
                }
            }

            if (OverrideFieldUsage)
            {
                fieldLink.Usage = presentCount == segments.Count && presentCount > 0 ? UsageType.R : (presentCount > 0 ? UsageType.RE : UsageType.O);
            }
            if (OverrideFieldLength && maxLength > 0)
            {
                fieldLink.Length = maxLength;
            }
            if (OverrideFieldMax && maxRepetitions > 0)
            {
                int min;
                if (!int.TryParse(fieldLink.Min, out min) || min <= maxRepetitions)
                {
                    fieldLink.Max = maxRepetitions.ToString();
                }
            }
            if (GenerateNewTableWithContent && !String.IsNullOrEmpty(fieldLink.Table) && values.Count > 0)
            {
                TableMetadata tableMetadata = generated.GetOrCreateTableMetadataById(fieldLink.Table);
                Table.Table referenceTable = tableMetadata.Table;
                var table = new Table.Table
                {
                    Id = fieldLink.Table,
                    Name = referenceTable != null ? referenceTable.Name : fieldLink.Table,
                    Type = referenceTable != null ? referenceTable.Type : default(TableType),
                    Entries = new List<TableEntry>()
                };
                foreach (KeyValuePair<string, int> value in values.OrderBy(v => v.Key))
                {
                    TableEntry referenceEntry = referenceTable != null ? referenceTable.GetTableEntry(value.Key, true).FirstOrDefault() : null;
                    table.Entries.Add(new TableEntry(value.Key, referenceEntry != null ? referenceEntry.Description : String.Empty, String.Empty) { Count = value.Value.ToString() });
                }
                tableMetadata.Table = table;
            }
        }

        /// <summary>
        /// The values of the identifying fields of a message, joined; empty when the message has none of them.
        /// </summary>
        private string GetFlowIdentifier(Message.Message message)
        {
            MessageFlowIdentification identification = MessageFlowIdentification;
            if (identification == null || !identification.ContainsIdentifier)
            {
                return String.Empty;
            }

            var parts = new List<string>();
            foreach (MessageFlowIdentificationField identifier in identification.Identifiers)
            {
                Segment segment = message.GetAllSegment(identifier.Segment).FirstOrDefault();
                string value = segment != null ? segment.GetElementValue(identifier.Field, identifier.Component, identifier.SubComponent, message.FieldDelimiter, message.CharacterEncoding) : null;
                if (!String.IsNullOrEmpty(value) && identification.ConsiderIdAsNumeric)
                {
                    value = value.TrimStart('0');
                }
                parts.Add(value ?? String.Empty);
            }
            return parts.All(String.IsNullOrEmpty) ? String.Empty : String.Join("|", parts);
        }

        private bool IsOfCurrentApplications(Message.Message message)
        {
            return message != null && message.SendingApplication == CurrentSendingAndReceivingApplication.SendingApplication
                && message.ReceivingApplication == CurrentSendingAndReceivingApplication.ReceivingApplication;
        }

        private SpecificationDefinition GetGeneratedSpecificationDefinition()
        {
            if (GeneratedSpecificationDefinition == null)
            {
                GeneratedSpecificationDefinition = new SpecificationDefinition();
                if (ReferenceSpecificationDefinition != null)
                {
                    GeneratedSpecificationDefinition.HL7Version = ReferenceSpecificationDefinition.HL7Version;
                    GeneratedSpecificationDefinition.CustomTemplateId = ReferenceSpecificationDefinition.CustomTemplateId;
                }
                if (SourceFiles != null && SourceFiles.Count > 0)
                {
                    GeneratedSpecificationDefinition.ReverseEngineeringSourceFiles = SourceFiles;
                }
            }
            return GeneratedSpecificationDefinition;
        }

        private int GetMessageCount()
        {
            if (LowMemoryUsageModeEnabled)
            {
                return MessagePointers != null ? MessagePointers.Count : 0;
            }
            return Messages != null ? Messages.Count : 0;
        }

        private Message.Message GetMessage(int index)
        {
            return LowMemoryUsageModeEnabled ? MessagePointers[index].GetMessageObject() : Messages[index];
        }

        private Dictionary<string, List<Segment>> GetSegmentsByName()
        {
            var segments = new Dictionary<string, List<Segment>>();
            if (!LowMemoryUsageModeEnabled)
            {
                Dictionary<string, List<MessageSegmentPair>> grouping = SegmentGrouping ?? Segments ?? MessageSegmentPair.ExtractSegmentFromMessage(Messages);
                foreach (KeyValuePair<string, List<MessageSegmentPair>> entry in grouping)
                {
                    segments[entry.Key] = entry.Value.Select(pair => pair.Segment).ToList();
                }
            }
            else
            {
                for (int index = 0; index < GetMessageCount(); index++)
                {
                    Message.Message message = GetMessage(index);
                    foreach (Segment segment in message.Segments)
                    {
                        List<Segment> list;
                        if (!segments.TryGetValue(segment.Name, out list))
                        {
                            list = new List<Segment>();
                            segments.Add(segment.Name, list);
                        }
                        list.Add(segment);
                    }
                }
            }
            return segments;
        }

        #endregion

        #region Event raisers

        private void OnReverseEngineering_Step(ReverseEngineeringProgressEventArgs e)
        {
            ReverseEngineering_Step?.Invoke(this, e);
        }

        private void OnReverseEngineering_Error(Exception exception)
        {
            ReverseEngineering_Error?.Invoke(this, new ReverseEngineeringErrorEventArgs(exception));
        }

        private void OnStep_Finished(EventHandler<EventArgs> handler)
        {
            if (!_stopRequested)
            {
                handler?.Invoke(this, EventArgs.Empty);
            }
        }

        #endregion
    }
}
