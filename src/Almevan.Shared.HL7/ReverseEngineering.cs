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
    /// The HL7 v2 reverse-engineering engine: builds a specification (the generated specification) from a reference
    /// specification and the messages of a log. Each step runs on a worker thread and raises its Finished event:
    /// initialization (messages of the current sending/receiving application), segment analysis (message structures
    /// and the segments they hold), data type analysis (fields: usage, repetitions, lengths and data types) and
    /// message flows analysis (messages grouped by the identification fields).
    /// </summary>
    public class ReverseEngineering
    {
        #region Events

        public event EventHandler<ReverseEngineeringErrorEventArgs> ReverseEngineering_Error;
        public event EventHandler<ReverseEngineeringProgressEventArgs> ReverseEngineering_Step;
        public event EventHandler<ReverseEngineeringQuestionEventArgs> ReverseEngineering_Question;
        public event EventHandler InitializationStep_Finished;
        public event EventHandler SegmentAnalysisStep_Finished;
        public event EventHandler DataTypeAnalysisStep_Finished;
        public event EventHandler DataTypeAnalysisStep_Error;
        public event EventHandler MessageFlowsAnalysisStep_Finished;

        #endregion

        #region Properties

        /// <summary>
        /// The kind of field analysis of the data type step: DATATYPEANALYSIS (advanced) also asks which data type to use
        /// where the values don't fit the reference one; the others (FIELDANALYSIS, and ProbabilisticFieldAnalysis that gap
        /// analysis uses) analyse usage, repetitions and lengths and keep the data types.
        /// </summary>
        public ReverseEngineeringStep FieldAnalysisType { get; set; }

        /// <summary>
        /// The specification the log is compared with; the generated specification starts as its copy.
        /// </summary>
        public SpecificationDefinition ReferenceSpecificationDefinition { get; set; }

        /// <summary>
        /// The specification built from the log.
        /// </summary>
        public SpecificationDefinition GeneratedSpecificationDefinition { get; set; }

        /// <summary>
        /// When set, the messages are read through <see cref="MessagePointers"/> and <see cref="SegmentPointers"/>.
        /// </summary>
        public bool LowMemoryUsageModeEnabled { get; set; }

        /// <summary>
        /// The files of the log, kept in the generated specification.
        /// </summary>
        public List<OpenSaveEntry> SourceFiles { get; set; }

        /// <summary>
        /// The messages of the log (normal mode).
        /// </summary>
        public List<Message.Message> Messages { get; set; }

        /// <summary>
        /// The segments of the log by segment name (normal mode).
        /// </summary>
        public Dictionary<string, List<MessageSegmentPair>> Segments { get; set; }

        /// <summary>
        /// The segments analysed by segment name (normal mode); Segments when not set.
        /// </summary>
        public Dictionary<string, List<MessageSegmentPair>> SegmentGrouping { get; set; }

        /// <summary>
        /// The message pointers of the log (low memory usage mode).
        /// </summary>
        public List<MessagePointer> MessagePointers { get; set; }

        /// <summary>
        /// The segment pointers of the log by segment name (low memory usage mode).
        /// </summary>
        public Dictionary<string, List<MessageSegmentPointerPair>> SegmentPointers { get; set; }

        /// <summary>
        /// The segment pointers analysed by segment name (low memory usage mode); SegmentPointers when not set.
        /// </summary>
        public Dictionary<string, List<MessageSegmentPointerPair>> SegmentPointerGrouping { get; set; }

        /// <summary>
        /// The application whose messages are analysed; null for all the messages.
        /// </summary>
        public SendingAndReceivingApplication CurrentSendingAndReceivingApplication { get; set; }

        /// <summary>
        /// Whether the tables of the coded fields are made anew from the values of the log.
        /// </summary>
        public bool GenerateNewTableWithContent { get; set; }

        /// <summary>
        /// Whether the length of the fields is taken from the log.
        /// </summary>
        public bool OverrideFieldLength { get; set; }

        /// <summary>
        /// Whether the usage of the fields is taken from the log.
        /// </summary>
        public bool OverrideFieldUsage { get; set; }

        /// <summary>
        /// Whether the maximum repetitions of the fields are taken from the log.
        /// </summary>
        public bool OverrideFieldMax { get; set; }

        /// <summary>
        /// Whether the message flows of the log are collected.
        /// </summary>
        public bool CollectMessageFlows { get; set; }

        /// <summary>
        /// The fields whose values identify the messages of one flow.
        /// </summary>
        public MessageFlowIdentification MessageFlowIdentification { get; set; }

        #endregion

        #region Public Methods

        public void StartInitializationStep()
        {
            StartStep(InitializationStep);
        }

        public void StartSegmentAnalysisStep()
        {
            StartStep(SegmentAnalysisStep);
        }

        public void StartDataTypeAnalysisStep()
        {
            StartStep(DataTypeAnalysisStep);
        }

        public void StartMessageFlowsAnalysisStep()
        {
            StartStep(MessageFlowsAnalysisStep);
        }

        /// <summary>
        /// Asks the running step to stop; it ends without raising its Finished event.
        /// </summary>
        public void RequestStop()
        {
            _stopRequested = true;
        }

        /// <summary>
        /// Forgets the worker thread of the step that ended, so the next step can start.
        /// </summary>
        public void ResetThread()
        {
            _thread = null;
        }

        #endregion

        #region Steps

        /// <summary>
        /// Whether the running step must stop: a stop was requested, or another step has been started since.
        /// </summary>
        private bool StopRequested
        {
            get { return _stopRequested || Thread.CurrentThread != _thread; }
        }

        private void StartStep(ThreadStart step)
        {
            _stopRequested = false;
            _thread = new Thread(step);
            _thread.IsBackground = true;
            _thread.Start();
        }

        /// <summary>
        /// Keeps the messages of the current sending/receiving application and prepares the generated specification.
        /// </summary>
        private void InitializationStep()
        {
            try
            {
                OnStep(new ReverseEngineeringProgressEventArgs(ReverseEngineeringStep.SpecificationConstruction, null, 1, 1));
                var app = CurrentSendingAndReceivingApplication;
                if (app != null)
                {
                    if (!LowMemoryUsageModeEnabled && Messages != null)
                    {
                        Messages = Messages.Where(m => m.SendingApplication == app.SendingApplication && m.ReceivingApplication == app.ReceivingApplication).ToList();
                        Segments = MessageSegmentPair.ExtractSegmentFromMessage(Messages);
                        SegmentGrouping = Segments;
                    }
                    else if (LowMemoryUsageModeEnabled && MessagePointers != null)
                    {
                        MessagePointers = MessagePointers.Where(m => m.SendingApplication == app.SendingApplication && m.ReceivingApplication == app.ReceivingApplication).ToList();
                        SegmentPointers = MessageSegmentPointerPair.ExtractSegmentFromMessage(MessagePointers);
                        SegmentPointerGrouping = SegmentPointers;
                    }
                }

                if (StopRequested)
                {
                    return;
                }

                GeneratedSpecificationDefinition = new SpecificationDefinition(ReferenceSpecificationDefinition);
                GeneratedSpecificationDefinition.ReverseEngineeringSourceFiles = SourceFiles != null ? new List<OpenSaveEntry>(SourceFiles) : new List<OpenSaveEntry>();

                int messageCount = LowMemoryUsageModeEnabled ? (MessagePointers != null ? MessagePointers.Count : 0) : (Messages != null ? Messages.Count : 0);
                OnStep(new ReverseEngineeringProgressEventArgs(ReverseEngineeringStep.CollectAllMessages, messageCount, messageCount, true, false));
                OnFinished(InitializationStep_Finished);
            }
            catch (Exception exception)
            {
                OnError(exception);
            }
        }

        /// <summary>
        /// Keeps the message structures seen, with the segments their messages hold, and the definitions of those segments.
        /// </summary>
        private void SegmentAnalysisStep()
        {
            try
            {
                if (GeneratedSpecificationDefinition == null)
                {
                    GeneratedSpecificationDefinition = new SpecificationDefinition(ReferenceSpecificationDefinition);
                }

                var spec = GeneratedSpecificationDefinition;
                var messagesByStructure = GetMessageSegmentNames().GroupBy(m => m.Key, m => m.Value).Where(g => !string.IsNullOrEmpty(g.Key)).ToList();
                var segmentNames = GetSegmentNames();
                var stepNames = messagesByStructure.Select(g => g.Key).Concat(segmentNames).ToList();
                int total = stepNames.Count;
                int index = 0;
                var usedMessageDefinitions = new List<MessageDefinition>();

                foreach (var structure in messagesByStructure)
                {
                    if (StopRequested)
                    {
                        return;
                    }

                    index++;
                    OnStep(new ReverseEngineeringProgressEventArgs(ReverseEngineeringStep.ConstructMessagesModel, stepNames, structure.Key, index, total));
                    usedMessageDefinitions.Add(AnalyseMessageStructure(spec, structure.Key, structure.ToList()));
                }

                foreach (string key in spec.Messages.Keys.ToList())
                {
                    if (!usedMessageDefinitions.Contains(spec.Messages[key]))
                    {
                        spec.RemoveMessage(key);
                    }
                }

                foreach (string segmentName in segmentNames)
                {
                    if (StopRequested)
                    {
                        return;
                    }

                    index++;
                    OnStep(new ReverseEngineeringProgressEventArgs(ReverseEngineeringStep.AddingSegments, stepNames, segmentName, index, total));
                    if (spec.GetSegment(segmentName) == null)
                    {
                        spec.AddSegment(new SegmentDefinition { Name = segmentName, LongName = segmentName });
                    }
                }

                foreach (string key in spec.Segments.Keys.ToList())
                {
                    if (!segmentNames.Contains(key))
                    {
                        spec.RemoveSegment(key);
                    }
                }

                OnStep(new ReverseEngineeringProgressEventArgs(ReverseEngineeringStep.AddingSegments, index, total, true, false));
                OnFinished(SegmentAnalysisStep_Finished);
            }
            catch (Exception exception)
            {
                OnError(exception);
            }
        }

        /// <summary>
        /// Analyses the fields of each segment: usage, repetitions and lengths (when asked to override them) and data types.
        /// </summary>
        private void DataTypeAnalysisStep()
        {
            try
            {
                var spec = GeneratedSpecificationDefinition;
                var segmentNames = GetSegmentNames();
                int structureCount = GetMessageSegmentNames().Select(m => m.Key).Where(id => !string.IsNullOrEmpty(id)).Distinct().Count();
                int total = structureCount + segmentNames.Count;
                int index = structureCount;

                foreach (string segmentName in segmentNames)
                {
                    if (StopRequested)
                    {
                        return;
                    }

                    index++;
                    var segmentDefinition = spec.GetSegment(segmentName);
                    if (segmentDefinition == null)
                    {
                        continue;
                    }

                    var occurrences = GetSegmentOccurrences(segmentName);
                    int fieldCount = occurrences.Count > 0 ? occurrences.Max(o => ((Segment)o.Element).GetMaxFieldId()) : 0;
                    for (int position = 1; position <= fieldCount; position++)
                    {
                        if (StopRequested)
                        {
                            return;
                        }

                        OnStep(new ReverseEngineeringProgressEventArgs(ReverseEngineeringStep.AddingSegments, segmentName, index, total, position, fieldCount));
                        AnalyseField(spec, segmentDefinition, position, occurrences, index, total);
                    }
                }

                OnStep(new ReverseEngineeringProgressEventArgs(ReverseEngineeringStep.AddingSegments, index, total, true, false));
                if (!CollectMessageFlows)
                {
                    OnStep(new ReverseEngineeringProgressEventArgs(ReverseEngineeringStep.Export, 1, 1, true, false));
                }
                OnFinished(DataTypeAnalysisStep_Finished);
            }
            catch (Exception exception)
            {
                if (DataTypeAnalysisStep_Error != null)
                {
                    DataTypeAnalysisStep_Error(this, EventArgs.Empty);
                }
                OnError(exception);
            }
        }

        /// <summary>
        /// Groups the messages into flows by the values of the identification fields, and keeps each distinct sequence
        /// of message structures as a message flow of the generated specification.
        /// </summary>
        private void MessageFlowsAnalysisStep()
        {
            try
            {
                var identification = MessageFlowIdentification;
                var flows = new Dictionary<string, List<string>>();
                if (identification != null && identification.ContainsIdentifier)
                {
                    int messageCount = LowMemoryUsageModeEnabled ? (MessagePointers != null ? MessagePointers.Count : 0) : (Messages != null ? Messages.Count : 0);
                    int index = 0;
                    foreach (var message in GetMessages())
                    {
                        if (StopRequested)
                        {
                            return;
                        }

                        index++;
                        OnStep(new ReverseEngineeringProgressEventArgs(ReverseEngineeringStep.CollectNodeMessageFlows, null, message.MsgStructID, index, messageCount));
                        string key = GetFlowKey(message, identification);
                        if (key == null)
                        {
                            continue;
                        }

                        List<string> flow;
                        if (!flows.TryGetValue(key, out flow))
                        {
                            flow = new List<string>();
                            flows.Add(key, flow);
                        }
                        flow.Add(message.MsgStructID);
                    }
                }

                var spec = GeneratedSpecificationDefinition;
                foreach (var flow in flows.Values)
                {
                    if (!spec.MessageFlows.Any(f => f.MessageTypes.SequenceEqual(flow)))
                    {
                        spec.MessageFlows.Add(new MessageFlow { MessageTypes = flow });
                    }
                }

                OnStep(new ReverseEngineeringProgressEventArgs(ReverseEngineeringStep.CollectNodeMessageFlows, flows.Count, flows.Count, true, false));
                OnStep(new ReverseEngineeringProgressEventArgs(ReverseEngineeringStep.Export, 1, 1, true, false));
                OnFinished(MessageFlowsAnalysisStep_Finished);
            }
            catch (Exception exception)
            {
                OnError(exception);
            }
        }

        #endregion

        #region Analysis

        /// <summary>
        /// Keeps in the message definition (found by structure or trigger event, else created) the segments its messages
        /// hold, adding those it lacks, and widens the maximum of the segments seen repeated; returns the definition.
        /// </summary>
        private MessageDefinition AnalyseMessageStructure(SpecificationDefinition spec, string msgStructID, List<List<string>> messages)
        {
            var messageDefinition = spec.GetMessage(msgStructID);
            if (messageDefinition == null)
            {
                string[] parts = msgStructID.Split('_');
                messageDefinition = new MessageDefinition
                {
                    MsgStructID = msgStructID,
                    MsgType = parts[0],
                    EventType = parts.Length > 1 ? parts[1] : null
                };
                spec.AddMessage(messageDefinition);
            }

            var presence = new Dictionary<string, int>();
            var repetitions = new Dictionary<string, int>();
            var order = new List<string>();
            foreach (var message in messages)
            {
                foreach (var group in message.GroupBy(name => name))
                {
                    if (!presence.ContainsKey(group.Key))
                    {
                        presence[group.Key] = 0;
                        repetitions[group.Key] = 0;
                        order.Add(group.Key);
                    }
                    presence[group.Key]++;
                    repetitions[group.Key] = Math.Max(repetitions[group.Key], group.Count());
                }
            }

            var links = messageDefinition.GetAllSegmentLink();
            messageDefinition.RemoveNonUsedSegmentLink(links.Where(l => presence.ContainsKey(l.Name)).ToList());
            foreach (var link in links.Where(l => presence.ContainsKey(l.Name)))
            {
                int max;
                if (repetitions[link.Name] > 1 && int.TryParse(link.Max, out max) && max < repetitions[link.Name])
                {
                    link.Max = "*";
                }
            }

            foreach (string segmentName in order.Where(n => !links.Any(l => l.Name == n)))
            {
                var link = new SegmentLink
                {
                    Name = segmentName,
                    Usage = presence[segmentName] == messages.Count ? UsageType.R : UsageType.RE
                };
                link.Max = repetitions[segmentName] > 1 ? "*" : "1";
                messageDefinition.GetOrCreateSegmentGroupOrSegmentReferences().Add(new SegmentGroupOrSegmentLink { SegmentReference = link });
            }

            return messageDefinition;
        }

        /// <summary>
        /// Analyses one field position of a segment over all its occurrences.
        /// </summary>
        private void AnalyseField(SpecificationDefinition spec, SegmentDefinition segmentDefinition, int position, List<MessageElementPair> occurrences, int index, int total)
        {
            int present = 0;
            int maxRepetitions = 0;
            int maxLength = 0;
            int maxComponents = 0;
            var values = new List<MessageElementPair>();
            foreach (var occurrence in occurrences)
            {
                var fields = ((Segment)occurrence.Element).GetFieldById(position).Where(f => !f.IsEmpty).ToList();
                if (fields.Count > 0)
                {
                    present++;
                }
                maxRepetitions = Math.Max(maxRepetitions, fields.Count);
                foreach (var field in fields)
                {
                    maxLength = Math.Max(maxLength, field.GetTotalLength());
                    maxComponents = Math.Max(maxComponents, field.HasChildren ? field.Components.Count : 1);
                    values.Add(new MessageElementPair(occurrence.Message, occurrence.MessagePointer, field));
                }
            }

            var fieldLinks = segmentDefinition.GetOrCreateFieldReferences();
            var link = segmentDefinition.GetFieldLinkByPosition(position - 1);
            if (link == null)
            {
                while (fieldLinks.Count < position)
                {
                    fieldLinks.Add(new FieldLink { Name = string.Format("{0}.{1}", segmentDefinition.Name, fieldLinks.Count + 1), DataType = "ST", Usage = UsageType.O });
                }
                link = fieldLinks[position - 1];
                link.Usage = present == occurrences.Count ? UsageType.R : present > 0 ? UsageType.RE : UsageType.O;
                link.Length = maxLength;
            }

            if (OverrideFieldLength && maxLength > 0)
            {
                link.Length = maxLength;
            }

            if (OverrideFieldUsage)
            {
                link.Usage = present == occurrences.Count ? UsageType.R : present > 0 ? UsageType.RE : UsageType.X;
            }

            int min;
            if (maxRepetitions > 1 && (OverrideFieldMax || (int.TryParse(link.Max, out min) && min < maxRepetitions)))
            {
                link.Max = "*";
            }
            else if (OverrideFieldMax && maxRepetitions == 1 && !(int.TryParse(link.Min, out min) && min > 1))
            {
                link.Max = "1";
            }

            if (GenerateNewTableWithContent && link.IsTableSet())
            {
                GenerateTable(spec, link.Table, values);
            }

            if (FieldAnalysisType == ReverseEngineeringStep.DATATYPEANALYSIS || FieldAnalysisType == ReverseEngineeringStep.AdvancedFieldAnalysis)
            {
                AnalyseDataType(spec, segmentDefinition, link, position, maxComponents, values, index, total);
            }
        }

        /// <summary>
        /// Where values hold more components than the field's data type defines, asks (ReverseEngineering_Question)
        /// which data type to use: an existing one, or the generated one (a new data type with as many components as seen).
        /// </summary>
        private void AnalyseDataType(SpecificationDefinition spec, SegmentDefinition segmentDefinition, FieldLink link, int position, int maxComponents, List<MessageElementPair> values, int index, int total)
        {
            var baseDefinition = spec.GetField(link.DataType);
            int definedComponents = baseDefinition != null && baseDefinition.FieldReferences != null && baseDefinition.FieldReferences.Count > 0 ? baseDefinition.FieldReferences.Count : 1;
            if (maxComponents <= definedComponents || ReverseEngineering_Question == null || _dontAskAgain)
            {
                return;
            }

            var generated = baseDefinition != null ? new FieldDefinition(baseDefinition) : new FieldDefinition { Name = link.Name };
            generated.DataType = spec.GetNewFieldDataType(link.DataType);
            var components = generated.GetOrCreateFieldReferences();
            while (components.Count < maxComponents)
            {
                components.Add(new FieldLink { Name = string.Format("{0}.{1}", generated.DataType, components.Count + 1), DataType = "ST", Usage = UsageType.O });
            }

            var process = new ReverseEngineeringProcess
            {
                ElementList = values,
                BaseDefinition = baseDefinition,
                ReferenceSpecificationDefinition = ReferenceSpecificationDefinition,
                SpecificationDefinition = spec,
                SegmentNames = new HashSet<string> { segmentDefinition.Name },
                SegmentName = segmentDefinition.Name,
                FieldIndex = position,
                ElementName = link.Name,
                ElementDescription = link.Description,
                ElementPosition = string.Format("{0}.{1}", segmentDefinition.Name, position),
                BaseLinkLength = link.Length,
                LinkLength = link.Length,
                BaseLinkUsage = link.Usage,
                LinkUsage = link.Usage
            };
            var nonCompliant = values.Where(v => { var f = (Field)v.Element; return f.HasChildren && f.Components.Count > definedComponents; }).ToList();
            var selection = new ReverseEngineeringDataTypeSelection(process, generated, nonCompliant, string.Format("{0}/{1}", index, total), LowMemoryUsageModeEnabled);
            selection.CurrentDataType = link.DataType;

            OnStep(new ReverseEngineeringProgressEventArgs(ReverseEngineeringStep.AddingSegments, index, total, false, true));
            var question = new ReverseEngineeringQuestionEventArgs(selection);
            ReverseEngineering_Question(this, question);
            var answer = question.DataTypeSelection;
            if (answer == null)
            {
                return;
            }

            _dontAskAgain = answer.DontAskMeAgain;
            var selected = answer.SelectedFieldDefinition ?? (answer.IsGenerated ? answer.GeneratedFieldDefinition : null);
            if (selected != null)
            {
                if (!spec.ContainsField(selected.DataType))
                {
                    spec.AddField(selected);
                }
                link.DataType = selected.DataType;
            }
        }

        /// <summary>
        /// Makes the field's table anew from the coded values of the log, with their counts (descriptions kept from the
        /// table the specification had).
        /// </summary>
        private static void GenerateTable(SpecificationDefinition spec, string tableId, List<MessageElementPair> values)
        {
            var tableMetadata = spec.GetOrCreateTableMetadataById(tableId);
            if (tableMetadata == null)
            {
                return;
            }

            var referenceTable = tableMetadata.Table;
            var table = new Table.Table
            {
                Id = tableId,
                Name = referenceTable != null ? referenceTable.Name : tableId,
                Type = referenceTable != null ? referenceTable.Type : default(TableType),
                Entries = new List<TableEntry>()
            };
            foreach (var group in values.Select(v => (Field)v.Element).Select(f => f.HasChildren ? (f.Components[0] != null ? f.Components[0].Value : null) : f.Value)
                                        .Where(v => !string.IsNullOrEmpty(v)).GroupBy(v => v).OrderBy(g => g.Key))
            {
                var referenceEntries = referenceTable != null ? referenceTable.GetTableEntry(group.Key, true) : null;
                var referenceEntry = referenceEntries != null ? referenceEntries.FirstOrDefault() : null;
                table.Entries.Add(new TableEntry(group.Key, referenceEntry != null ? referenceEntry.Description : string.Empty, string.Empty) { Count = group.Count().ToString() });
            }
            tableMetadata.Table = table;
        }

        /// <summary>
        /// The values of the identification fields of a message, joined; null when the message holds none of them.
        /// </summary>
        private static string GetFlowKey(Message.Message message, MessageFlowIdentification identification)
        {
            var values = new List<string>();
            foreach (var identifier in identification.Identifiers)
            {
                var segment = message.Segments.FirstOrDefault(s => s != null && s.Name == identifier.Segment);
                string value = segment != null ? segment.GetElementValue(identifier.Field, identifier.Component, identifier.SubComponent, message.FieldDelimiter, message.CharacterEncoding) : string.Empty;
                if (identification.ConsiderIdAsNumeric && !string.IsNullOrEmpty(value))
                {
                    value = value.TrimStart('0');
                }
                values.Add(value ?? string.Empty);
            }
            return values.All(string.IsNullOrEmpty) ? null : string.Join("|", values);
        }

        #endregion

        #region Messages

        /// <summary>
        /// The messages analysed (read one at a time from their pointers in low memory usage mode).
        /// </summary>
        private IEnumerable<Message.Message> GetMessages()
        {
            if (LowMemoryUsageModeEnabled)
            {
                return (MessagePointers ?? new List<MessagePointer>()).Select(p => p.GetMessageObject()).Where(m => m != null);
            }
            return Messages ?? new List<Message.Message>();
        }

        /// <summary>
        /// The structure (MsgStructID) of each message analysed, with the names of its segments in order.
        /// </summary>
        private IEnumerable<KeyValuePair<string, List<string>>> GetMessageSegmentNames()
        {
            if (LowMemoryUsageModeEnabled)
            {
                return (MessagePointers ?? new List<MessagePointer>()).Select(p => new KeyValuePair<string, List<string>>(p.Name, p.SegmentPointers.Select(s => s.Name).ToList()));
            }
            return (Messages ?? new List<Message.Message>()).Select(m => new KeyValuePair<string, List<string>>(m.MsgStructID, m.Segments.Where(s => s != null).Select(s => s.Name).ToList()));
        }

        private List<string> GetSegmentNames()
        {
            return LowMemoryUsageModeEnabled
                ? (SegmentPointerGrouping ?? SegmentPointers ?? new Dictionary<string, List<MessageSegmentPointerPair>>()).Keys.ToList()
                : (SegmentGrouping ?? Segments ?? new Dictionary<string, List<MessageSegmentPair>>()).Keys.ToList();
        }

        /// <summary>
        /// The occurrences of a segment in the messages analysed, each with its message (or message pointer) and the segment as element.
        /// </summary>
        private List<MessageElementPair> GetSegmentOccurrences(string segmentName)
        {
            if (LowMemoryUsageModeEnabled)
            {
                var pointers = SegmentPointerGrouping ?? SegmentPointers;
                List<MessageSegmentPointerPair> pairs;
                if (pointers == null || !pointers.TryGetValue(segmentName, out pairs))
                {
                    return new List<MessageElementPair>();
                }
                return pairs.Select(p => new MessageElementPair(null, p.MessagePointer, p.SegmentPointer.GetSegmentObject())).Where(p => p.Element != null).ToList();
            }

            var segments = SegmentGrouping ?? Segments;
            List<MessageSegmentPair> result;
            return segments != null && segments.TryGetValue(segmentName, out result)
                ? result.Select(p => new MessageElementPair(p.Message, p.Message != null ? p.Message.MessagePointer : null, p.Segment)).ToList()
                : new List<MessageElementPair>();
        }

        #endregion

        #region Raise Events

        private void OnStep(ReverseEngineeringProgressEventArgs e)
        {
            if (ReverseEngineering_Step != null)
            {
                ReverseEngineering_Step(this, e);
            }
        }

        private void OnFinished(EventHandler handler)
        {
            if (!StopRequested && handler != null)
            {
                handler(this, EventArgs.Empty);
            }
        }

        private void OnError(Exception exception)
        {
            if (ReverseEngineering_Error != null)
            {
                ReverseEngineering_Error(this, new ReverseEngineeringErrorEventArgs(exception));
            }
        }

        #endregion

        #region Fields

        private volatile Thread _thread;
        private volatile bool _stopRequested;

        /// <summary>
        /// Set when the user answered a data type question with "don't ask me again": the other data types are kept.
        /// </summary>
        private bool _dontAskAgain;

        #endregion
    }
}
