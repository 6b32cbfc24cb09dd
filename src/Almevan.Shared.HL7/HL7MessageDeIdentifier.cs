/*
 * Replaces values in HL7 messages according to configured de-identification fields and writes the
 * results into copy messages, leaving the reference messages as the source of the original values.
 * For each message, matching elements are selected by segment, field, component and subcomponent,
 * plus an optional JavaScript precondition. The reference and copy elements are collected per
 * field, and new values are then built from each field's generator variables and format string.
 * Fields are processed in a fixed order (plain, then HL7-field dependent, then unstructured data),
 * so that values replaced earlier can be substituted inside free text later. A context shared by
 * all messages of one batch keeps generated values for ID groups in a persistent dictionary, so
 * the same ID gets the same replacement in every message; a volatile flag lets another thread stop
 * the batch between messages.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Almevan.Shared.Entity.DeIdentification;
using Almevan.Shared.Entity.JavascriptEngine;
using Almevan.Shared.HL7.Entity.DeIdentification;
using Almevan.Shared.HL7.Entity.JavascriptEngine;
using Almevan.Shared.HL7.Message;
using Almevan.Shared.HL7.Specification;
using Almevan.Shared.Service.JavascriptEngine;
using Almevan.Shared.Util;

namespace Almevan.Shared.HL7
{
    /// <summary>
    /// De-identifies HL7 messages by pairing each reference message with a copy message and writing
    /// generated values into the copy's fields, components or subcomponents.
    /// </summary>
    public class HL7MessageDeIdentifier : IHL7MessageDeIdentifier
    {
        #region Members

        #region Events

        /// <summary>
        /// Event used to notify progress
        /// </summary>
        public event EventHandler<LoadingProgressEventArgs> Loading_Progress;

        #endregion  // Events

        #region Properties

        /// <summary>
        /// Specification used to build JavaScript precondition contexts and to convert HL7 field
        /// values to dates or numbers in GetValueInFieldType; it may be null (parameterless
        /// constructor), in which case that conversion is skipped.
        /// </summary>
        public SpecificationDefinition SpecificationDefinition { get; set; }

        /// <summary>
        /// Volatile because RequestStop may be called from another thread while DeIdentifyMessages
        /// is looping; it is only written by the constructor and RequestStop, so once set it stays
        /// set for this instance.
        /// </summary>
        private volatile bool _stopDeIdentifying;

        #endregion // Properties

        #endregion // Members

        #region Constructors

        /// <summary>
        /// Chains to the specification constructor with null, so typed conversion of HL7 field
        /// variables is skipped unless SpecificationDefinition is assigned later.
        /// </summary>
        public HL7MessageDeIdentifier()
            : this(null)
        {
        }

        /// <summary>
        /// The stop flag starts cleared; the specification can be null.
        /// </summary>
        public HL7MessageDeIdentifier(SpecificationDefinition specificationDefinition)
        {
            _stopDeIdentifying = false;
            this.SpecificationDefinition = specificationDefinition;
        }

        #endregion // Constructors

        #region Public Methods

        /// <summary>
        /// De-Identify a list of HL7 message
        /// </summary>
        /// <param name="deIdentificationFields">De-Identification fields</param>
        /// <param name="messages">Reference messages list</param>
        /// <param name="selectedMessages">Copy column messages list</param>
        /// <param name="referenceFields">Reference message fields list</param>
        /// <param name="copyFields">Copy message fields list</param>
        /// <param name="elements">List of fields/components/subcomponents</param>
        /// <returns>List of messages</returns>
        public List<Message.Message> DeIdentifyMessages(List<DeIdentificationField> deIdentificationFields,
            List<Message.Message> messages, List<Message.Message> selectedMessages,
            List<List<Message.Field>> referenceFields, List<List<Message.Field>> copyFields, out List<List<object>> elements)
        {
            // Same batch operation with no option flags, so quotes are kept, empty values are not
            // generated, and IDs are not normalised as numbers.
            return DeIdentifyMessages(deIdentificationFields, messages, selectedMessages,
                referenceFields, copyFields, DeIdentificationOptions.None, out elements);
        }

        /// <summary>
        /// De-Identify a list of HL7 message
        /// </summary>
        /// <param name="deIdentificationFields">De-Identification fields</param>
        /// <param name="messages">Reference messages list</param>
        /// <param name="selectedMessages">Copy column messages list</param>
        /// <param name="referenceFields">Reference message fields list</param>
        /// <param name="copyFields">Copy message fields list</param>
        /// <param name="options">De-Identification options</param>
        /// <param name="elements">List of fields/components/subcomponents</param>
        /// <returns>Modified HL7 messages</returns>
        public List<Message.Message> DeIdentifyMessages(List<DeIdentificationField> deIdentificationFields,
            List<Message.Message> messages, List<Message.Message> selectedMessages,
            List<List<Message.Field>> referenceFields, List<List<Message.Field>> copyFields,
            DeIdentificationOptions options, out List<List<object>> elements)
        {
            // Receives one result per processed message, in input order.
            List<Message.Message> processedMessages = new List<Message.Message>();
            // A single context serves the whole batch, so the variable context and the processed
            // ID groups it holds are shared by all messages.
            var context = new DeIdentificationContext();
            elements = new List<List<object>>();

            foreach (var deIdentificationField in deIdentificationFields)
            {
                // Recycling sequence variables of every listed field, including disabled ones, are
                // registered once before any message is handled.
                context.VariableContext.AddRecyclingSequenceVariables(deIdentificationField.Generator);
            }

            // With no de-identification fields or a null message list, nothing is generated:
            // selectedMessages is returned unchanged (possibly null) and elements stays empty.
            if (deIdentificationFields.Count > 0 && messages != null)
            {
                // The store for generated values per ID group lives at the default preview path of
                // the persistent dictionary.
                var valueDictionaryPersistentPath = PersistentDictionary<DeIdentificationFieldGroupIdentifier, DeIdentificationValueDictionary>.GetDefaultPreviewPath();

                // The dictionary is set to save only at end of session and is disposed when the
                // loop leaves the using block, including after a stop request.
                using (context.ProcessedElements =
                    new GenericPersistentDictionary(valueDictionaryPersistentPath,
                        PersistentDictionarySaveFrequency.EndOfSessionOnly,
                        new DeIdentificationValueDictionaryProvider()))
                {
                    // messages, selectedMessages, referenceFields and copyFields are parallel
                    // lists matched by index.
                    for (int i = 0; i < messages.Count; i++)
                    {
                        // The flag is checked before each message, so the message being processed
                        // completes; messages already done are returned and the rest are dropped,
                        // making the result shorter than the input.
                        if (_stopDeIdentifying)
                            break;

                        Message.Message reference = messages[i];
                        // A missing or short parallel list yields null for this index;
                        // DeIdentifySingleMessage then returns a fresh copy of the reference
                        // instead of de-identifying.
                        Message.Message copy = selectedMessages != null && selectedMessages.Count > i ? selectedMessages[i] : null;
                        List<Message.Field> references = referenceFields != null && referenceFields.Count > i ? referenceFields[i] : null;
                        List<Message.Field> copies = copyFields != null && copyFields.Count > i ? copyFields[i] : null;

                        List<object> elem;
                        // The returned message replaces the copy variable, because the overload
                        // may return a new message rather than the one passed in.
                        copy = this.DeIdentifySingleMessage(deIdentificationFields, reference, copy, references, copies, options, out elem, context);
                        // Progress reports a 1-based count; the completion flag is true only for
                        // the last message, so a stopped batch never reports completion.
                        this.OnLoading_Progress(this, new LoadingProgressEventArgs(i + 1, messages.Count, i + 1 == messages.Count));
                        processedMessages.Add(copy);
                        elements.Add(elem);
                    }
                }
            }
            else
            {
                processedMessages = selectedMessages;
            }

            return processedMessages;
        }

        /// <summary>
        /// De-Identify a single message
        /// </summary>
        /// <param name="deIdentificationFields">De-Identification fields</param>
        /// <param name="message">Message object</param>
        /// <param name="options">De-Identification options</param>
        /// <param name="context">De-Identification context</param>
        /// <returns>Modified HL7 message</returns>
        public Message.Message DeIdentifySingleMessage(List<DeIdentificationField> deIdentificationFields, IMessage message, DeIdentificationOptions options, GenericDeIdentificationContext context)
        {
            // Works on a new copy of the message object, so the caller's message is not modified.
            Message.Message referenceMessage = message.GetMessageObject();
            Message.Message copyMessage = new Message.Message(referenceMessage);
            // Fields of both messages are flattened in segment order; the copy constructor gives
            // both lists the same layout, which the overload relies on to pair a reference field
            // with the copy field at the same index.
            List<Message.Field> references = referenceMessage.Segments.SelectMany(p => p.Fields).ToList();
            List<Message.Field> copies = copyMessage.Segments.SelectMany(p => p.Fields).ToList();
            List<object> elements;

            // The element list produced by the overload is discarded here.
            return this.DeIdentifySingleMessage(deIdentificationFields, referenceMessage, copyMessage, references, copies, options, out elements, context);
        }

        /// <summary>
        /// De-Identify a single message
        /// </summary>
        /// <param name="deIdentificationFields">De-Identification fields</param>
        /// <param name="referenceMessage">Reference message object</param>
        /// <param name="copyMessage">Copy column message object</param>
        /// <param name="referenceFields">Reference message fields list</param>
        /// <param name="copyFields">Copy message fields list</param>
        /// <param name="options">De-Identification options</param>
        /// <param name="elements">List of fields/components/subcomponents</param>
        /// <param name="context">De-Identification context</param>
        /// <returns>Modified HL7 message</returns>
        public Message.Message DeIdentifySingleMessage(List<DeIdentificationField> deIdentificationFields,
            Message.Message referenceMessage, Message.Message copyMessage,
            List<Message.Field> referenceFields, List<Message.Field> copyFields,
            DeIdentificationOptions options, out List<object> elements, GenericDeIdentificationContext context)
        {
            // Collects every copy element that receives a generated value, in discovery order, for
            // the caller.
            elements = new List<object>();

            // All four inputs are required; if any is null, nothing is de-identified and a plain
            // copy of the reference message is returned.
            if (referenceMessage != null && copyMessage != null && referenceFields != null && copyFields != null)
            {
                // One identifier per distinct de-identification field (merged through
                // GetSimilarIdentifier), each holding the element pairs and values found for it in
                // this message.
                List<DeIdentificationFieldIdentifier> groupElementsToProcess = new List<DeIdentificationFieldIdentifier>();
                // Groups the identifiers of ID fields; this group is the key under which generated
                // values are stored in and looked up from the shared context across messages.
                DeIdentificationFieldGroupIdentifier groupIdentifier = new DeIdentificationFieldGroupIdentifier();

                List<DeIdentificationField> standardFields = new List<DeIdentificationField>();
                List<DeIdentificationField> shiftingFields = new List<DeIdentificationField>();
                List<DeIdentificationField> copyDependentFields = new List<DeIdentificationField>();

                // Enforce fields dependancy ordering
                if (deIdentificationFields != null)
                {
                    // Disabled fields and fields whose generator has no variable are dropped here.
                    foreach (var field in deIdentificationFields)
                    {
                        if (field.Enabled && field.Generator.ContainsVariable)
                        {
                            // A field with an unstructured-data variable goes to the last bucket
                            // even if it also has an HL7-field variable.
                            if (field.Generator.ContainsVariableType(VariableType.UnstructuredData))
                            {
                                shiftingFields.Add(field);
                            }
                            else if (field.Generator.ContainsVariableType(VariableType.HL7Field))
                            {
                                copyDependentFields.Add(field);
                            }
                            else
                            {
                                standardFields.Add(field);
                            }
                        }
                    }
                }

                // Final order: plain fields, then fields reading other HL7 fields, then
                // unstructured-data fields. Unstructured replacement searches the free text for
                // values already replaced in this message, so those values must be generated
                // first.
                standardFields.AddRange(copyDependentFields);
                standardFields.AddRange(shiftingFields);

                for (int j = 0; j < standardFields.Count; j++)
                {
                    DeIdentificationField deIdentificationField = standardFields[j];

                    if (deIdentificationField.Generator.ContainsVariable)
                    {
                        if (referenceMessage.Segments != null && copyMessage.Segments != null)
                        {
                            // Gets the fields of the reference message that match the segment,
                            // field, value-existence and precondition rules.
                            List<Message.Field> fieldsList = this.GetFieldsToDeIdentify(deIdentificationField, referenceMessage);

                            if (fieldsList.Any())
                            {
                                for (int fieldIndex = 0; fieldIndex < fieldsList.Count; fieldIndex++)
                                {
                                    Message.Field field = fieldsList[fieldIndex];
                                    // The copy field is found through the reference field's
                                    // position in referenceFields; if it is not found, or the copy
                                    // list is shorter or holds null there, the field is skipped.
                                    var copyIndex = referenceFields.IndexOf(field);
                                    if (copyIndex >= 0 && copyFields.Count > copyIndex && copyFields[copyIndex] != null)
                                    {
                                        Message.Field fieldToCopy = copyFields[copyIndex];
                                        object referenceElement = null, copyElement = null;
                                        string value = string.Empty;

                                        // Component and SubComponent are 1-based. For example,
                                        // Component 2 and SubComponent 3 target
                                        // Components[1].SubComponents[2], but only when the
                                        // reference actually has that subcomponent; otherwise a
                                        // coarser level is chosen below.
                                        if (deIdentificationField.SubComponent > 0 && field.Components != null && field.Components.Count >= deIdentificationField.Component && field.Components[deIdentificationField.Component - 1].SubComponents != null && field.Components[deIdentificationField.Component - 1].SubComponents.Count >= deIdentificationField.SubComponent)
                                        {
                                            referenceElement = field.Components[deIdentificationField.Component - 1].SubComponents[deIdentificationField.SubComponent - 1];

                                            // If the copy lacks the component or subcomponent, all
                                            // of its components are replaced by copies of the
                                            // reference components, so the indexing on the next
                                            // line cannot go out of range.
                                            if (fieldToCopy.Components == null || fieldToCopy.Components.Count < deIdentificationField.Component || fieldToCopy.Components[deIdentificationField.Component - 1].SubComponents == null || fieldToCopy.Components[deIdentificationField.Component - 1].SubComponents.Count < deIdentificationField.SubComponent)
                                                fieldToCopy.Components = field.Components.Select(c => new Message.Component(c)).ToList();

                                            copyElement = fieldToCopy.Components[deIdentificationField.Component - 1].SubComponents[deIdentificationField.SubComponent - 1];
                                            // A subcomponent supplies its raw value, while
                                            // components and fields below are serialised with the
                                            // message encoding.
                                            value = (referenceElement as Message.SubComponent).Value;
                                        }
                                        else if (deIdentificationField.Component > 0 && field.Components != null && field.Components.Count >= deIdentificationField.Component)
                                        {
                                            // Chosen when a component is configured and present,
                                            // either because no subcomponent is set or because the
                                            // requested subcomponent does not exist.
                                            referenceElement = field.Components[deIdentificationField.Component - 1];

                                            if (fieldToCopy.Components == null || fieldToCopy.Components.Count < deIdentificationField.Component)
                                                fieldToCopy.Components = field.Components.Select(c => new Message.Component(c)).ToList();

                                            copyElement = fieldToCopy.Components[deIdentificationField.Component - 1];
                                            // The component is written out in HL7 form, so a
                                            // component with subcomponents yields its encoded text
                                            // rather than a single value.
                                            value = HL7MessageWriter.WriteComponent(referenceElement as Message.Component, referenceMessage.CharacterEncoding);
                                        }
                                        else
                                        {
                                            // Whole-field target, used when neither component nor
                                            // subcomponent applies; the field is serialised with
                                            // the message's field delimiter.
                                            referenceElement = field;
                                            copyElement = fieldToCopy;
                                            value = HL7MessageWriter.WriteField(referenceElement as Message.Field, referenceMessage.FieldDelimiter, referenceMessage.CharacterEncoding);
                                        }

                                        // Remove potential quote/double quote character
                                        string valueToProcess = (!string.IsNullOrEmpty(value) && (DeIdentificationOptionsUtil.IsFlagEnabled(options, DeIdentificationOptions.IgnoreQuote))) ? value.Replace("'", string.Empty).Replace("\"", string.Empty) : value;
                                        // The stripped and trimmed text is only used for the
                                        // emptiness test; the original untrimmed value is what
                                        // goes on to generation.
                                        valueToProcess = !string.IsNullOrEmpty(valueToProcess) ? valueToProcess.Trim() : valueToProcess;

                                        // Empty or whitespace-only elements are skipped unless
                                        // GenerateValueOnEmptyField is set.
                                        if (!string.IsNullOrEmpty(valueToProcess) || DeIdentificationOptionsUtil.IsFlagEnabled(options, DeIdentificationOptions.GenerateValueOnEmptyField))
                                        {
                                            if (deIdentificationField.IsId && DeIdentificationOptionsUtil.IsFlagEnabled(options, DeIdentificationOptions.ConsiderIdAsNumeric))
                                            {
                                                // With ConsiderIdAsNumeric, an ID value is replaced
                                                // by the string form of FormatUtil.TryParseLong, so
                                                // IDs that parse to the same number share one value.
                                                value = FormatUtil.TryParseLong(value, true).ToString();
                                            }

                                            // Preprocessors give the key used for cache lookups;
                                            // value keeps the original text.
                                            string processedValue = value;

                                            if (deIdentificationField.Generator != null)
                                                processedValue = deIdentificationField.Generator.ExecuteGeneratorPreprocessors(value);

                                            // A field equivalent to one already seen reuses that
                                            // identifier, so their elements share one list.
                                            var fieldElementIdentifier =
                                                DeIdentificationFieldIdentifier.GetSimilarIdentifier(deIdentificationField,
                                                    groupElementsToProcess);

                                            if (fieldElementIdentifier == null)
                                            {
                                                fieldElementIdentifier = new DeIdentificationFieldIdentifier(deIdentificationField);
                                                groupElementsToProcess.Add(fieldElementIdentifier);

                                                // Only newly created ID identifiers join the group,
                                                // so each appears once in it.
                                                if (deIdentificationField.IsId)
                                                    groupIdentifier.Identifiers.Add(fieldElementIdentifier);
                                            }

                                            // ID elements are recorded through the group together
                                            // with the field's index, so the group can track the
                                            // related ID values; other fields store the element
                                            // pair directly on their identifier.
                                            if (deIdentificationField.IsId)
                                                groupIdentifier.AddAndUpdateRelativeValue(fieldElementIdentifier, copyIndex, referenceElement, copyElement, value, processedValue);
                                            else
                                                fieldElementIdentifier.AddElement(referenceElement, copyElement, value, processedValue);

                                            // Recorded after the generation checks, so skipped
                                            // empty values are not reported.
                                            elements.Add(copyElement);
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
                // Values are generated only after every field has been scanned, in the order of
                // groupElementsToProcess, which follows the order set above.
                this.DeIdentifyElements(groupElementsToProcess, groupIdentifier, context, options, copyMessage);
            }
            else
            {
                // Fallback result when an input is missing: the reference message is copied
                // without any change.
                copyMessage = new Message.Message(referenceMessage);
            }

            return copyMessage;
        }

        /// <summary>
        /// Request that de-identification stops as soon as possible
        /// </summary>
        public void RequestStop()
        {
            // Takes effect at the next message boundary of DeIdentifyMessages; it does not
            // interrupt the current message.
            _stopDeIdentifying = true;
        }

        /// <summary>
        /// Generates a new value based on De-Identification rules
        /// </summary>
        /// <param name="deIdentificationField">The De-Identification field</param>
        /// <param name="originalValue">The original value (from source file/db)</param>
        /// <param name="message">The HL7 message object</param>
        /// <returns>The new De-Identified value</returns>
        public string GenerateNewValue(DeIdentificationFieldBase deIdentificationField, string originalValue, Message.Message message)
		{
            // The ref flag is required by the private overload but its value is not used here.
            bool add = false;
            // Generates a single value with empty caches and a fresh context, so nothing is reused
            // from or stored for other calls; with no entry element, HL7-field variables read from
            // the given message without an element to resolve against.
            return GenerateNewValue(deIdentificationField, message, null, originalValue, originalValue, new GenericDeIdentificationContext(), new Dictionary<string, KeyValuePair<DeIdentificationFieldBase, object>>(), new DeIdentificationValueDictionary(), ref add);
		}

        #endregion // Public Methods

        #region Private Methods

        #region Event Methods

        /// <summary>
        /// Loading progress event
        /// </summary>
        /// <param name="sender">The sender object</param>
        /// <param name="e">EventArgs containing loading progress</param>
        private void OnLoading_Progress(object sender, LoadingProgressEventArgs e)
        {
            // The event is raised on the calling thread; with no subscribers nothing happens.
            this.Loading_Progress?.Invoke(sender, e);
        }

        #endregion // Event Methods

        /// <summary>
        /// Retrieves fields to De-Identify depending on specified hl7 configuration
        /// </summary>
        /// <param name="deIdentificationField">The De-Identification field</param>
        /// <param name="referenceMessage">Reference message object</param>
        /// <returns>Fields to De-Identify</returns>
        private List<Message.Field> GetFieldsToDeIdentify(DeIdentificationField deIdentificationField, Message.Message referenceMessage)
        {
            // A segment must match the configured segment name (an empty name matches every
            // segment) and must contain the configured field.
            var correspondingSegments = referenceMessage.Segments.Where(s => this.SegmentCorrespondsToDeIdentificationField(deIdentificationField, s) && this.SegmentContainsDeIdentificationField(deIdentificationField, s));
            List<Message.Field> validFields = new List<Message.Field>();

            foreach (var segment in correspondingSegments)
            {
                // A field number of zero or less selects every field of the segment; otherwise
                // only the fields with that id, which can be several repetitions.
                List<Message.Field> fields = deIdentificationField.Field <= 0 ? segment.Fields : segment.GetFieldById(deIdentificationField.Field);
                // Each candidate field must also hold the configured component or subcomponent and
                // pass the precondition script.
                validFields.AddRange(fields.Where(f => this.ValueExists(deIdentificationField, f) && this.PreconditionIsNullOrRespected(deIdentificationField, referenceMessage, segment, f)));
            }

            return validFields;
        }

        /// <summary>
        /// Verifies that a segment corresponds to a segment of a De-Identification field
        /// </summary>
        /// <param name="deIdentificationField">The De-Identification field</param>
        /// <param name="segment">The HL7 segment</param>
        /// <returns>boolean</returns>
        private bool SegmentCorrespondsToDeIdentificationField(DeIdentificationField deIdentificationField, Message.Segment segment)
        {
            // An empty or null segment name acts as a wildcard.
            return string.IsNullOrEmpty(deIdentificationField.Segment) || segment.Name == deIdentificationField.Segment;
        }

        /// <summary>
        /// Verifies that a segment contains a De-Identification field
        /// </summary>
        /// <param name="deIdentificationField">The De-Identification field</param>
        /// <param name="segment">The HL7 segment</param>
        /// <returns>boolean</returns>
        private bool SegmentContainsDeIdentificationField(DeIdentificationField deIdentificationField, Message.Segment segment)
        {
            // A segment with no field list never matches, even with the field wildcard.
            return segment.Fields != null && (deIdentificationField.Field <= 0 || segment.ContainsFieldById(deIdentificationField.Field));
        }

        /// <summary>
        /// Verifies that a value exists for the specified field
        /// </summary>
        /// <param name="deIdentificationField">The De-Identification field</param>
        /// <param name="field">The HL7 field</param>
        /// <returns>boolean</returns>
        private bool ValueExists(DeIdentificationField deIdentificationField, Message.Field field)
        {
            // Component and subcomponent positions of 1 or less always pass, because the value can
            // sit directly in the field. Otherwise the field needs at least Component components,
            // and, when SubComponent is above 1, that component needs at least SubComponent
            // subcomponents. For example, Component 3 and SubComponent 2 require three components,
            // the third having two or more subcomponents.
            return (deIdentificationField.Component <= 1 && deIdentificationField.SubComponent <= 1) || (field.Components != null && field.Components.Count >= deIdentificationField.Component &&
                   (deIdentificationField.SubComponent <= 1 || (deIdentificationField.Component > 0 && field.Components != null && field.Components.Count >= deIdentificationField.Component && field.Components[deIdentificationField.Component - 1].SubComponents != null && field.Components[deIdentificationField.Component - 1].SubComponents.Count >= deIdentificationField.SubComponent)));
        }

        /// <summary>
        /// Verifies that the field precondition is null or respected
        /// </summary>
        /// <param name="deIdentificationField">The De-Identification field</param>
        /// <param name="referenceMessage">Reference message object</param>
        /// <param name="segment">The HL7 segment</param>
        /// <param name="field">The HL7 field</param>
        /// <returns>boolean</returns>
        private bool PreconditionIsNullOrRespected(DeIdentificationField deIdentificationField, Message.Message referenceMessage, Message.Segment segment, Message.Field field)
        {
            // Without a precondition, every field is accepted and no script runs.
            if (deIdentificationField.Generator.Precondition == null)
                return true;

            HL7MessageJavascriptEngineContext context;

            // Setup entry context
            if (deIdentificationField.Component >= 1)
            {
                // The script context is built at the configured depth, so the script sees the
                // targeted component or subcomponent along with its field, segment and message.
                Message.Component component = field.GetComponent(deIdentificationField.Component);

                // A field without children stores its value directly; for component 1, a component
                // named with the ".1" suffix is made from the field value so the script still has
                // a target.
                if (component == null && deIdentificationField.Component == 1 && !field.HasChildren)
                    component = new Message.Component(field.Name + ".1", field.Value);

                if (deIdentificationField.SubComponent >= 1)
                {
                    Message.SubComponent subComponent = component?.GetSubComponent(deIdentificationField.SubComponent);

                    if (subComponent == null && deIdentificationField.SubComponent == 1 && component != null && !component.HasChildren)
                        subComponent = new Message.SubComponent(component.Name + ".1", component.Value);

                    // If no component could be found or made, component and subcomponent can both
                    // be null here.
                    context = new HL7MessageJavascriptEngineContext(this.SpecificationDefinition, referenceMessage, segment, field, component, subComponent, new Message.SubComponentDataTypeInstance(subComponent));
                }
                else
                {
                    context = new HL7MessageJavascriptEngineContext(this.SpecificationDefinition, referenceMessage, segment, field, component, new Message.ComponentDataTypeInstance(component));
                }
            }
            else
            {
                context = new HL7MessageJavascriptEngineContext(this.SpecificationDefinition, referenceMessage, segment, field, new Message.FieldDataTypeInstance(field));
            }

            // Execute script to find expression result
            bool root = true;
            // The result defaults to true; a callback returning text that bool.TryParse rejects
            // sets it to false, while a script that never calls back leaves it true.
            Action<string> resultCallback = (callback) => { bool.TryParse(callback, out root); };

            // Executes javascript
            JurassicJavascriptEngineService jurassicJavascriptEngineService = new JurassicJavascriptEngineService();
            // A new engine service runs the script for each checked field; script errors go to
            // ErrorUtil.LogError instead of being thrown.
            jurassicJavascriptEngineService.Execute(deIdentificationField.Generator.Precondition.Script, context, resultCallback, ErrorUtil.LogError);

            // Any parsed "false" from the script excludes the field from de-identification.
            return root;
        }

        /// <summary>
        /// De-Identifies each element of a group
        /// </summary>
        /// <param name="elementsToProcess">The fields to De-Identify</param>
        /// <param name="groupIdentifier">The group of identifiers of those fields</param>
        /// <param name="context">De-identification context</param>
        /// <param name="options">De-Identification options</param>
        /// <param name="copyMessage">The modified message representation</param>
        private void DeIdentifyElements(List<DeIdentificationFieldIdentifier> elementsToProcess, DeIdentificationFieldGroupIdentifier groupIdentifier, GenericDeIdentificationContext context, DeIdentificationOptions options, Message.Message copyMessage)
        {
            // Nothing is generated or stored for a message where no element qualified.
            if (elementsToProcess.Count > 0)
            {
                DeIdentificationValueDictionary variableValues = null;
                bool addToProcessedElements = false;
                KeyValuePair<KeyValuePair<DeIdentificationFieldGroupIdentifierBase, FilePosition>, DeIdentificationValueDictionary>? match = null;
                var deIdentifiedElements = new Dictionary<string, KeyValuePair<DeIdentificationFieldBase, object>>();

                // With no ID field in the group, the values start empty for every message, so
                // non-ID replacements are not kept between messages.
                if (groupIdentifier.Identifiers.Count == 0)
                {
                    variableValues = new DeIdentificationValueDictionary();
                    // The flag set to true here never leads to storage, because storing below also
                    // requires at least one ID identifier.
                    addToProcessedElements = true; // Target context always get updated with group without ID - No need to keep them in memory
                }
                else if (!context.ProcessedElements.ContainsKey(groupIdentifier))
                {
                    addToProcessedElements = true;

                    // The equal-entry search runs only when the group's complex ID value is
                    // already known to the context.
                    if (groupIdentifier.IsComplexIdValueContainedInContext(context))
                        match = context.ProcessedElements.FindEqualsEntry(groupIdentifier);

                    if (match.HasValue)
                    {
                        // Reusing the matched entry's values gives this group the same
                        // replacements as the equivalent group.
                        variableValues = match.Value.Value;
                    }
                    else
                    {
                        variableValues = new DeIdentificationValueDictionary();
                    }
                }
                else
                {
                    // A known ID group reuses its stored values, which is how one ID receives the
                    // same replacement in every message of the batch.
                    variableValues = context.ProcessedElements[groupIdentifier];
                }

                // Usage tracking of the values and the row indexes of loaded entries are reset
                // before each group is processed.
                variableValues.ResetVariableUsage();
                LoadedValues.ResetRowIndexForLoadedEntries();

                foreach (var deIdentificationFieldIdentifier in elementsToProcess)
                {
                    if (deIdentificationFieldIdentifier.Elements != null && deIdentificationFieldIdentifier.DeIdentificationField != null)
                    {
                        var deIdentificationField = deIdentificationFieldIdentifier.DeIdentificationField;

                        for (int i = 0; i < deIdentificationFieldIdentifier.Elements.Count; i++)
                        {
                            // OriginalElements, Elements, OriginalValues and ProcessedValues are
                            // parallel lists; a shorter list yields null or an empty string for
                            // the index instead of failing.
                            object originalReferenceElement = deIdentificationFieldIdentifier.OriginalElements.Count > i ? deIdentificationFieldIdentifier.OriginalElements[i] : null;
                            object copyElement = deIdentificationFieldIdentifier.Elements.Count > i ? deIdentificationFieldIdentifier.Elements[i] : null;

                            string originalValue = deIdentificationFieldIdentifier.OriginalValues.Count > i ? deIdentificationFieldIdentifier.OriginalValues[i] : string.Empty;
                            string processedValue = deIdentificationFieldIdentifier.ProcessedValues.Count > i ? deIdentificationFieldIdentifier.ProcessedValues[i] : string.Empty;

                            if (copyElement != null)
                            {
                                string newValue = string.Empty;

                                if (deIdentificationField.Generator.ContainsVariable)
                                {
                                    // For non-ID fields, an earlier element of the same identifier
                                    // with the same processed value is reused, so repeated values
                                    // in one message get one replacement; ID fields always go
                                    // through the cached variable values.
                                    object alreadyProcessed =
                                        !deIdentificationField.IsId
                                            ? deIdentificationFieldIdentifier.FindElementWithSameProcessedValue(i, processedValue)
                                            : null;

                                    if (alreadyProcessed != null)
                                    {
                                        // The earlier element was already overwritten by this
                                        // loop, so its Value holds the new value.
                                        if (alreadyProcessed is Message.SubComponent)
                                        {
                                            newValue = (alreadyProcessed as Message.SubComponent).Value;
                                        }
                                        else if (alreadyProcessed is Message.Component)
                                        {
                                            newValue = (alreadyProcessed as Message.Component).Value;
                                        }
                                        else
                                        {
                                            newValue = (alreadyProcessed as Message.Field).Value;
                                        }

                                        // Both the original and the processed text are mapped to
                                        // the new value, so unstructured-data fields generated
                                        // later can find either form in their free text.
                                        if (originalValue != null)
                                            deIdentifiedElements[originalValue] = new KeyValuePair<DeIdentificationFieldBase, object>(deIdentificationField, newValue);

                                        if (processedValue != null)
                                            deIdentifiedElements[processedValue] = new KeyValuePair<DeIdentificationFieldBase, object>(deIdentificationField, newValue);
                                    }
                                    else
                                    {
                                        // May set addToProcessedElements when a variable had no
                                        // cached value, which marks the group for storage.
                                        newValue = this.GenerateNewValue(deIdentificationField, copyMessage, copyElement, originalValue, processedValue, context, deIdentifiedElements, variableValues, ref addToProcessedElements);

                                        // Numeric form keys are added only for fields without
                                        // unstructured data, so free text can match a value
                                        // written with or without leading characters that
                                        // TryParseLong removes.
                                        if (DeIdentificationOptionsUtil.IsFlagEnabled(options, DeIdentificationOptions.ConsiderIdAsNumeric) && !deIdentificationField.Generator.ContainsVariableType(VariableType.UnstructuredData))
                                        {
                                            var newParsedValue = !string.IsNullOrEmpty(newValue) ? FormatUtil.TryParseLong(newValue, true).ToString() : string.Empty;
                                            // For ID fields, the processed value was already
                                            // normalised when collected, so it is used as it is.
                                            var processedParsedValue = deIdentificationField.IsId ? processedValue : (!string.IsNullOrEmpty(processedValue) ? FormatUtil.TryParseLong(processedValue, true).ToString() : string.Empty);
                                            // For ID fields, the raw key is taken again from the
                                            // reference element, because the stored original value
                                            // was replaced by the numeric form during collection.
                                            var processedRawValue = deIdentificationField.IsId ? this.GetUnmodifiedOriginalValue(copyMessage, originalReferenceElement) : processedValue;

                                            // The numeric form of the original is mapped to the
                                            // numeric form of the new value.
                                            deIdentifiedElements[processedParsedValue] = new KeyValuePair<DeIdentificationFieldBase, object>(deIdentificationField, newParsedValue);

                                            // Do not update processed value for ID fields when full processed value is already in dictionnary
                                            // This is to make sure that all parsable values will receive a value in return, either from cache or generator/variables
                                            if (!deIdentificationField.IsId || !deIdentifiedElements.ContainsKey(processedRawValue))
                                                deIdentifiedElements[processedRawValue] = new KeyValuePair<DeIdentificationFieldBase, object>(deIdentificationField, newValue);
                                        }
                                    }
                                }

                                // Put de-identified value
                                if (copyElement is Message.SubComponent)
                                {
                                    (copyElement as Message.SubComponent).Value = newValue;
                                }
                                else if (copyElement is Message.Component)
                                {
                                    (copyElement as Message.Component).SubComponents = null;
                                    (copyElement as Message.Component).Value = newValue;
                                }
                                else
                                {
                                    (copyElement as Message.Field).Components = null;
                                    (copyElement as Message.Field).Value = newValue;
                                }
                            }
                        }

                        // After each field, text and Excel file variables record a reset point on
                        // their instantiated file and column; ColumnId is 1-based and converted to
                        // 0-based here.
                        if (deIdentificationField.Generator != null)
                        {
                            foreach (var variable in deIdentificationField.Generator.Variables)
                            {
                                if (variable.Type == VariableType.TextFile)
                                {
                                    var variableInstance = variable as TextFileVariable;
                                    TextFileValues.SetResetPoint(variableInstance.InstantiatedFilePath, variableInstance.ColumnId - 1);
                                }
                                else if (variable.Type == VariableType.ExcelFile)
                                {
                                    var variableInstance = variable as ExcelFileVariable;
                                    ExcelFileValues.SetResetPoint(variableInstance.InstantiatedFilePath, variableInstance.WorksheetName, variableInstance.ColumnId - 1);
                                }
                            }
                        }
                    }
                }

                // Storage happens only for ID groups, and only when this pass generated at least
                // one value or the group is new.
                if (addToProcessedElements && groupIdentifier.Identifiers.Count > 0)
                {
                    // With an equal entry, that entry's values are updated and this group is
                    // registered as similar to it instead of adding a separate entry.
                    if (match.HasValue)
                    {
                        context.ProcessedElements.UpdateEntry(match.Value.Key, variableValues);
                        context.ProcessedElements.AddSimilarEntry(match.Value.Key.Value, groupIdentifier);
                    }
                    else
                    {
                        context.ProcessedElements.Add(groupIdentifier, variableValues);
                    }

                    // The complex ID value is recorded so later groups can be matched through
                    // IsComplexIdValueContainedInContext.
                    groupIdentifier.AddComplexIdValueToContext(context);
                }
            }
        }

        /// <summary>
        /// Returns the unmodified original value of a message element
        /// </summary>
        /// <param name="message">Source hl7 message</param>
        /// <param name="entryElement">The entry element</param>
        /// <returns>The original value of a generic element object</returns>
        private string GetUnmodifiedOriginalValue(Message.Message message, object entryElement)
        {
            // Any element that is not a subcomponent, component or field yields an empty string.
            string originalValue = string.Empty;

            if (entryElement is Message.SubComponent)
            {
                originalValue = (entryElement as Message.SubComponent).Value;
            }
            else if (entryElement is Message.Component)
            {
                // Components and fields are serialised with the message encoding, as during
                // collection, so the text matches what was first seen.
                originalValue = HL7MessageWriter.WriteComponent(entryElement as Message.Component, message.CharacterEncoding);
            }
            else if (entryElement is Message.Field)
            {
                originalValue = HL7MessageWriter.WriteField(entryElement as Message.Field, message.FieldDelimiter, message.CharacterEncoding);
            }

            return originalValue;
        }

        /// <summary>
        /// Generates a De-Identified field value
        /// </summary>
        /// <param name="deIdentificationField">The De-Identification field used to generate the new value</param>
        /// <param name="copyMessage">The copy (de-identified) message</param>
        /// <param name="entryElement">Current entry element</param>
        /// <param name="originalValue">The original value of the field</param>
        /// <param name="processedValue">The preprocessed value used as input</param>
        /// <param name="context">Generic De-Identification context</param>
        /// <param name="deIdentifiedElements">Current list of De-Identified elements (from current message)</param>
        /// <param name="variableValues">Memory cache for generated values using the kind of variables</param>
        /// <param name="addToProcessedElements">De-Identified specific context flag</param>
        /// <returns>The De-Identified value</returns>
        private string GenerateNewValue(DeIdentificationFieldBase deIdentificationField, Message.Message copyMessage, object entryElement, string originalValue,
            string processedValue, GenericDeIdentificationContext context,
            Dictionary<string, KeyValuePair<DeIdentificationFieldBase, object>> deIdentifiedElements,
            DeIdentificationValueDictionary variableValues, ref bool addToProcessedElements)
        {
            // A null field yields an empty string.
            if (deIdentificationField != null)
            {
                List<Variable> variables = deIdentificationField.Generator.Variables;
                string format = deIdentificationField.Generator.Format;
                bool isId = deIdentificationField.IsId;

                int numberOfArgument = 0;
                List<FormatArgument> arguments = new List<FormatArgument>();
                bool hasProcessedVariable = false;

                // With a format string, the placeholders decide the parameter count; the reported
                // count is raised by one to size the array.
                if (!string.IsNullOrEmpty(format))
                {
                    arguments = StringUtil.GetFormatArguments(format, out numberOfArgument);
                    numberOfArgument++;
                }
                else
                {
                    // Without a format, one parameter per variable is made and the values are
                    // later concatenated in order.
                    numberOfArgument = variables.Count;
                    arguments = new List<FormatArgument>(numberOfArgument);
                }

                // Slots with no variable stay null. With a format, string.Format writes a null as
                // empty; without one, a single null parameter makes the result null, and several
                // are concatenated with nulls as empty.
                object[] parameters = new object[numberOfArgument];

                for (int i = 0; i < numberOfArgument; i++)
                {
                    // A placeholder list shorter than the slot count falls back to a plain
                    // argument with no format.
                    FormatArgument argument = arguments.Count > i ? arguments[i] : new FormatArgument(i, 0, string.Empty);
                    Variable variable = variables.Count > i ? variables[i] : null;

                    if (variable != null)
                    {
                        // A variable without an id gets a new GUID, so its cached values have a
                        // stable key from now on.
                        if (string.IsNullOrEmpty(variable.Id))
                            variable.Id = System.Guid.NewGuid().ToString();

                        // Values are cached per variable id, ID flag and processed value, so the
                        // same input reuses the earlier result.
                        if (variableValues.ContainsValue(variable.Id, isId, processedValue))
                        {
                            object value = variableValues.RetrieveValue(variable.Id, isId, processedValue);

                            // A cached string is turned into a long when the placeholder has a
                            // format specifier, so a numeric format can apply in string.Format.
                            if (value is string && argument.ContainsFormat)
                            {
                                value = FormatUtil.TryParseLong(value as string, true);
                            }

                            parameters[i] = value;
                            hasProcessedVariable = true;
                        }
                        else
                        {
                            // Any uncached variable marks the group for storage and resets the
                            // sequences of the variable context before generating.
                            addToProcessedElements = true;
                            context.VariableContext.ResetSequences();

                            if (variable.Type == VariableType.KeepOriginal)
                            {
                                // The input is kept as it is; the result is not cached and does
                                // not by itself add entries to deIdentifiedElements.
                                parameters[i] = processedValue;
                            }
                            else if (variable.Type == VariableType.UnstructuredData)
                            {
                                var unstructuredDataVariableInstance = variable as UnstructuredDataVariable;
                                string processedValueToReplace = processedValue;

                                // The find pattern type falls back to Regular when no filter
                                // pattern is set or its type does not parse; only enabled pattern
                                // entries are used.
                                FindPatternType matchingType = unstructuredDataVariableInstance.VariableFilterPattern != null ? EnumUtil.TryParse(unstructuredDataVariableInstance.VariableFilterPattern.Type.ToString(), FindPatternType.Regular) : FindPatternType.Regular;
                                List<FindPatternArgument> regex = unstructuredDataVariableInstance.VariableFilterPattern != null && unstructuredDataVariableInstance.VariableFilterPattern.ContainsEntry ? unstructuredDataVariableInstance.VariableFilterPattern.Entries.Where(p => p.Enabled).Select(p => new FindPatternArgument(p.Pattern, p.CaseSensitive)).ToList() : new List<FindPatternArgument>();

                                // Unstructured data like nte-3 or obx-5
                                if (unstructuredDataVariableInstance.DecodeFromBase64Format)
                                {
                                    // Base64 content is decoded before searching and encoded again
                                    // afterwards, so replacements work on the readable text.
                                    processedValueToReplace = processedValueToReplace.DecodeFromBase64();
                                }

                                // We use the already de-identified simple values, since other element already removed
                                // replacements can occur inside the element of unstructured data.
                                foreach (var deIdentifiedElement in deIdentifiedElements)
                                {
                                    // Each original-to-new pair recorded earlier in this message
                                    // is replaced in the free text, ignoring case; this is why
                                    // unstructured fields are ordered last.
                                    processedValueToReplace = processedValueToReplace.Replace(deIdentifiedElement.Key, deIdentifiedElement.Value.Value != null ? deIdentifiedElement.Value.Value.ToString() : string.Empty, StringComparison.InvariantCultureIgnoreCase, true, matchingType, regex, out bool replace);

                                    if (!replace)
                                    {
                                        // When a plain replacement found nothing and the source
                                        // field could output a date, the date is tried again in
                                        // each date format the unstructured variable allows.
                                        if (deIdentifiedElement.Value.Key.Generator.IsGeneratorWithPossibleDateOutput)
                                        {
                                            // This assumes a date variable exists whenever the
                                            // generator reports possible date output.
                                            var dateTimeVariable =
                                                deIdentifiedElement.Value.Key.Generator.Variables.FirstOrDefault(
                                                    p => p.Type == VariableType.DateTime) as DateTimeVariable;
                                            var formats =
                                                dateTimeVariable.GetUnstructuredDataDateFormats(
                                                    variable as UnstructuredDataVariable);
                                            DateTime original = FormatUtil.TryParseDateTime(deIdentifiedElement.Key,
                                                formats, DateTime.MinValue);
                                            DateTime replacement = FormatUtil.TryParseDateTime(
                                                deIdentifiedElement.Value.Value, formats, DateTime.MinValue);

                                            // Both values must parse; DateTime.MinValue marks a
                                            // failed parse.
                                            if (original != DateTime.MinValue && replacement != DateTime.MinValue)
                                            {
                                                // For example, if the original parses to a date and
                                                // one format renders it as it appears in the text,
                                                // that rendering is replaced by the new date in the
                                                // same format, and the loop stops at the first
                                                // format that replaced something.
                                                foreach (var format2 in formats)
                                                {
                                                    var originalString = original.ToString(format2,
                                                        CultureInfo.InvariantCulture);
                                                    var replacementString = replacement.ToString(format2,
                                                        CultureInfo.InvariantCulture);

                                                    processedValueToReplace = processedValueToReplace.Replace(
                                                        originalString, replacementString,
                                                        StringComparison.InvariantCultureIgnoreCase, true, matchingType,
                                                        regex, out replace);

                                                    if (replace)
                                                        break;
                                                }
                                            }
                                        }
                                    }
                                }

                                if (unstructuredDataVariableInstance.DecodeFromBase64Format)
                                {
                                    processedValueToReplace = processedValueToReplace.EncodeToBase64();
                                }

                                // The substituted text is neither cached in variableValues nor
                                // marked as processed, so it is regenerated for each element.
                                parameters[i] = processedValueToReplace;
                            }
                            else if (variable.Type == VariableType.HL7Field)
                            {
                                // The value is read from the copy message, which may already hold
                                // de-identified values from earlier fields, and is not cached.
                                parameters[i] = this.GetValueFromCopyField(copyMessage, entryElement, variable as HL7FieldVariable, argument);
                                hasProcessedVariable = true;
                            }
                            else
                            {
                                object val = null;

                                try
                                {
                                    // Encryption and decryption variables act on the processed
                                    // input value.
                                    if (variable.Type == VariableType.EncryptValue)
                                    {
                                        (variable as EncryptValueVariable).Reference = processedValue;
                                    }
                                    else if (variable.Type == VariableType.DecryptValue)
                                    {
                                        (variable as DecryptValueVariable).Reference = processedValue;
                                    }
                                    // Check if this must override existing variable reference (can be supplied by filter)
                                    else if (variable.Type == VariableType.DateTime)
                                    {
                                        // A date variable uses the input as its reference only
                                        // when it is based on the actual value or has no output
                                        // format.
                                        if (((variable as DateTimeVariable).DateReferenceBase == DateGeneratorReferenceBase.ActualValue || string.IsNullOrEmpty((variable as DateTimeVariable).DateOutputFormat)))
                                            (variable as DateTimeVariable).Reference = processedValue;
                                    }

                                    // Instantiation produces the generated object in
                                    // InstantiatedObject using the shared variable context.
                                    variable.Instantiate(deIdentificationField.Generator, null, context.VariableContext);
                                    val = variable.InstantiatedObject;

                                    // A mapping table gives the entry for the processed value, or
                                    // an empty string when the value is empty or not mapped.
                                    if (val is MappingTable)
                                    {
                                        MappingTable mappingTable = val as MappingTable;

                                        if (!string.IsNullOrEmpty(processedValue)
                                            && mappingTable.ContainsKey(processedValue))
                                        {
                                            val = mappingTable[processedValue];
                                        }
                                        else
                                        {
                                            val = string.Empty;
                                        }
                                    }

                                    // With a decimal scale of 0, a double is cut to a long, for
                                    // example 42.9 becomes 42, so it prints without decimals.
                                    if (variable.Type == VariableType.Numeric && (variable as NumericVariable).DecimalScale == 0 && val is double)
                                    {
                                        val = (long)(double)val;
                                    }
                                }
                                catch (Exception ex)
                                {
                                    // On failure the error is logged and the slot takes whatever
                                    // val held at that point, possibly null.
                                    ErrorUtil.LogError(ex);
                                }

                                parameters[i] = val;
                                hasProcessedVariable = true;
                                // Stored under the variable id, ID flag and processed value so
                                // later identical inputs hit the cache above.
                                variableValues.AddValue(variable.Id, parameters[i], isId, processedValue);
                            }
                        }
                    }
                }

                // Builds new value
                string encodedParameters = !string.IsNullOrEmpty(format)
                        ? string.Format(format, parameters)
                        : (parameters.Length == 1 && parameters[0] == null ? null : string.Concat(parameters));

                // Adds this value to short term cache - Useful for identifed values made of multiple components
                if (hasProcessedVariable)
                {
                    // Only results that used a cached, HL7-field or generated variable are
                    // recorded, mapping both the original and processed inputs to the new value
                    // for later unstructured substitution.
                    if (originalValue != null)
                        deIdentifiedElements[originalValue] = new KeyValuePair<DeIdentificationFieldBase, object>(deIdentificationField, encodedParameters);

                    if (processedValue != null)
                        deIdentifiedElements[processedValue] = new KeyValuePair<DeIdentificationFieldBase, object>(deIdentificationField, encodedParameters);
                }

                // Return new value
                return encodedParameters;
            }

            // Reached only for a null field.
            return string.Empty;
        }

        /// <summary>
        /// Parses and generates a De-Identified value using HL7 variable and reference message
        /// </summary>
        /// <param name="message">The message containing the field value</param>
        /// <param name="entryElement">The entry element containint the field value</param>
        /// <param name="variable">HL7 variable</param>
        /// <param name="argument">Associated format argument</param>
        /// <returns>De-Identified value</returns>
        private string GetValueFromCopyField(Message.Message message, object entryElement, HL7FieldVariable variable, FormatArgument argument)
        {
            string value = string.Empty;

            // The element value is located from the entry element using the variable's segment,
            // field, component and subcomponent; without a message it is empty.
            string hl7Value = message != null ? message.GetElementValue(entryElement, variable.Segment, variable.Field, variable.Component, variable.SubComponent) : string.Empty;

            // Typed results are turned back into text; a parsed date uses its default string form.
            value = this.GetValueInFieldType(hl7Value, variable, argument).ToString();

            return value;
        }

        /// <summary>
        /// Parses and generates a De-Identified value using field type if found in the specification definition
        /// </summary>
        /// <param name="value">The parsed value</param>
        /// <param name="variable">The variable referencing the field</param>
        /// <param name="argument">The format argument for this variable</param>
        /// <returns>De-Identified value</returns>
        private object GetValueInFieldType(string value, HL7FieldVariable variable, FormatArgument argument)
        {
            // Typed conversion needs a specification, a variable, and a placeholder whose text is
            // longer than one character and has a format specifier.
            if (SpecificationDefinition != null && variable != null && argument.Value.Length > 1 && argument.ContainsFormat)
            {
                // The data type comes from the specification's link for the given position; an
                // unknown position or type leaves the value as text.
                FieldLink fieldLink = SpecificationDefinition.GetFieldLink(variable.Segment, variable.Field, variable.Component, variable.SubComponent);
                FieldDefinition fieldDefinition = fieldLink != null ? SpecificationDefinition.GetField(fieldLink.DataType) : null;

                if (fieldDefinition != null)
                {
                    switch (fieldDefinition.BasicType)
                    {
                        case Specification.BasicDataType.Date:
                        case Specification.BasicDataType.Time:
                        case Specification.BasicDataType.Datetime:
                            DateTimeOffset dateValue;
                            // Dates, times and datetimes are parsed so format specifiers can apply
                            // to them.
                            DateUtil.TryParse(value, out dateValue);

                            // A value left at DateTimeOffset.MinValue counts as unparsed, so the
                            // original text is returned instead.
                            return (dateValue != DateTimeOffset.MinValue) ? dateValue : (object)value;
                        case Specification.BasicDataType.Numeric:
                        case Specification.BasicDataType.Sequence:
                            // Numeric and sequence types are returned as the result of
                            // FormatUtil.TryParseInt.
                            return FormatUtil.TryParseInt(value);
                        default:
                            break;
                    }
                }
            }

            // Other types, or cases that cannot be converted, return the text unchanged.
            return value;
        }

        #endregion // Private Methods
    }
}
