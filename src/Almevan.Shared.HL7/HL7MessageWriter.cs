/*
 * Turns in-memory HL7 message trees (segments, fields, components, sub-components) back into
 * delimited text. The text can be guided by a SpecificationDefinition or written element by
 * element as stored. The class can also split that text into typed StringPart runs and export leaf
 * values as CSV or XML. Delimiters come from each message's FieldDelimiter and its
 * CharacterEncoding, read by position as component, repeat, escape and sub-component, with
 * resource defaults for missing characters. The string-returning writers do the work, and the file
 * overloads build the whole text before writing it. The static ValidationErrorOccurred event is
 * shared by all callers and is raised within this class only by the specification-driven writer.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

using Almevan.Shared.HL7.Message;
using Almevan.Shared.HL7.Resources;
using Almevan.Shared.HL7.Specification;
using Almevan.Shared.Util;
using System.Xml;

namespace Almevan.Shared.HL7
{
    /// <summary>
    /// Every member is static, including the event and the header-name fields, so the class holds
    /// no per-instance state and all callers share the same event handlers.
    /// </summary>
    public class HL7MessageWriter
    {
        #region Constants
        /// <summary>
        /// Name of the header segment, read from the resource set when the class is first
        /// initialized. The two field names below are built from it at that moment, so assigning
        /// this field later does not change them.
        /// </summary>
        public static string FIRST_SEGMENT_NAME = ResourceUtil.GetResource(HL7.Resources.Resource.ResourceManager, "namMessageHeaderSegmentName");
        /// <summary>
        /// Segment name plus ".1" marks the field whose content is the field delimiter itself.
        /// Every writer here emits that delimiter as the field's text instead of a separator
        /// followed by a value.
        /// </summary>
        public static string FIRST_SEGMENT_FIRST_FIELD_NAME = string.Format("{0}.1", FIRST_SEGMENT_NAME);
        /// <summary>
        /// Segment name plus ".2" marks the field holding the encoding characters. The writers emit
        /// the component, repeat, escape and sub-component characters in that order as its text.
        /// </summary>
        public static string FIRST_SEGMENT_SECOND_FIELD_NAME = string.Format("{0}.2", FIRST_SEGMENT_NAME);
        #endregion

        #region Events

        /// <summary>
        /// Because the event is static, a handler attached here receives errors from every call.
        /// Within this class it is raised only by the specification-driven writer, with a null
        /// sender, when a field repeats and its link's Max is not "*".
        /// </summary>
        public static event EventHandler<HL7MessageValidationErrorEventArgs> ValidationErrorOccurred;

        #endregion

        #region Methods
        /// <summary>
        /// Writes each pointer's stored content followed by that pointer's own end-of-line
        /// delimiter. A null list leaves the destination untouched. Otherwise File.CreateText
        /// creates or truncates the file, even when every pointer yields null content; such
        /// pointers add neither text nor delimiter.
        /// </summary>
        public static void WriteHL7Message(List<Almevan.Shared.HL7.Message.MessagePointer> messagePointers, string pathDestination)
        {

            if (messagePointers != null)
            {
                using (StreamWriter writer = File.CreateText(pathDestination))
                {
                    foreach (Almevan.Shared.HL7.Message.MessagePointer messagePointer in messagePointers)
                    {
                        string content = messagePointer.GetContent();
                        if (content != null)
                        {
                            writer.Write(content);
                            // The delimiter is taken from each pointer, so pointers written into
                            // one file may end with different delimiters.
                            writer.Write(messagePointer.GetSpecifiedEOLDelimiterOrDefault());
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Builds the complete text with the list overload before touching the disk, so an
        /// exception while building leaves any existing file as it was. File.WriteAllText then
        /// replaces the file's contents.
        /// </summary>
        public static void WriteHL7Message(List<Almevan.Shared.HL7.Message.Message> messageList, Dictionary<string, SpecificationDefinition> dictDefinition, string pathDestination)
        {
            string messageContent = WriteHL7Message(messageList, dictDefinition);
            // Called with the destination file path before writing, because File.WriteAllText
            // fails when the containing directory does not exist.
            FileUtil.CreateDirectoryIfNotExists(pathDestination);
            File.WriteAllText(pathDestination, messageContent);
        }

        /// <summary>
        /// Single-message counterpart of the overload above. The text comes from the
        /// specification-driven writer, so a message whose name the specification lacks produces an
        /// empty file.
        /// </summary>
        public static void WriteHL7Message(Almevan.Shared.HL7.Message.Message message, SpecificationDefinition specificationDefinition, string pathDestination)
        {
            string messageContent = WriteHL7Message(message, specificationDefinition);
            FileUtil.CreateDirectoryIfNotExists(pathDestination);
            File.WriteAllText(pathDestination, messageContent);
        }
        /// <summary>
        /// Joins messages, each followed by its own end-of-line delimiter. A message whose
        /// SpecificationId is a key in the dictionary goes through the specification-driven writer.
        /// Any other message, or every message when the dictionary is null, goes through the
        /// generic writer that emits all named segments. A null list yields an empty string.
        /// </summary>
        public static string WriteHL7Message(List<Almevan.Shared.HL7.Message.Message> messageList, Dictionary<string, SpecificationDefinition> dictDefinition)
        {
            StringBuilder builder = new StringBuilder();
            if (messageList != null)
            {
                for (int i = 0; i < messageList.Count; i++)
                {
                    Almevan.Shared.HL7.Message.Message message = messageList[i];
                    // Read per message, so messages in one output may use different line endings.
                    string eolDelimiter = message.GetSpecifiedEOLDelimiterOrDefault();
                    if (dictDefinition != null &&
                        !string.IsNullOrEmpty(message.SpecificationId) &&
                        dictDefinition.ContainsKey(message.SpecificationId))
                    {
                        // The specification-driven writer ends every segment it writes with a
                        // carriage return, so the message's own delimiter is added after that last
                        // carriage return.
                        builder.Append(WriteHL7Message(message, dictDefinition[message.SpecificationId])).Append(eolDelimiter);
                    }
                    else
                    {
                        builder.Append(WriteHL7Message(message)).Append(eolDelimiter);
                    }

                }
            }

            return builder.ToString();
        }
        /// <summary>
        /// Writes one message, letting the specification decide which segments, fields, components
        /// and sub-components appear and where empty positions need placeholder delimiters.
        /// Segments absent from the specification are dropped. Any exception, including one from a
        /// null message, a null CharacterEncoding or a null specification reached here, is logged
        /// and rethrown as HL7MessageWriterException.
        /// </summary>
        public static string WriteHL7Message(Almevan.Shared.HL7.Message.Message message, SpecificationDefinition specificationDefinition)
        {
            StringBuilder builder = new StringBuilder();

            try
            {
                // The field delimiter is kept as a string. The full string is written as the
                // separator, but only its first character is used for the placeholder delimiters
                // that FillWithDelimiter inserts.
                string fieldDelimiter = !string.IsNullOrEmpty(message.FieldDelimiter) ? message.FieldDelimiter : ResourceUtil.GetResource(HL7.Resources.Resource.ResourceManager, "defDefaultFieldDelimiter");
                string characterEncoding = message.CharacterEncoding;
                // CharacterEncoding is read by position: index 0 component, 1 repeat, 2 escape, 3
                // sub-component. Any index past the end falls back to the matching resource
                // default, so "^~" keeps its own component and repeat characters and uses defaults
                // for the other two.
                char componentDelimiter = characterEncoding.Length > 0 ? characterEncoding[0] : ResourceUtil.GetResource(HL7.Resources.Resource.ResourceManager, "defDefaultComponentDelimiter")[0];
                char repeatDelimiter = characterEncoding.Length > 1 ? characterEncoding[1] : ResourceUtil.GetResource(HL7.Resources.Resource.ResourceManager, "defDefaultRepeatDelimiter")[0];
                char escapeDelimiter = characterEncoding.Length > 2 ? characterEncoding[2] : ResourceUtil.GetResource(HL7.Resources.Resource.ResourceManager, "defDefaultEscapeDelimiter")[0];
                char subComponentDelimiter = characterEncoding.Length > 3 ? characterEncoding[3] : ResourceUtil.GetResource(HL7.Resources.Resource.ResourceManager, "defDefaultSubComponentDelimiter")[0];

                // A message is written only when it has a name and that name is found in the
                // specification. Otherwise the method returns an empty string without raising any
                // error.
                if (!string.IsNullOrEmpty(message.Name) && specificationDefinition.ContainsMessage(message.Name))
                {
                    MessageDefinition messageDefinition = specificationDefinition.GetMessage(message.Name);

                    for (int j = 0; j < message.Segments.Count; j++)
                    {
                        Segment segment = message.Segments[j];
                        // Segments are looked up by name in the specification as a whole, not in
                        // the message definition. An unknown segment produces no output at all,
                        // not even its carriage return.
                        SegmentDefinition segmentDefinitionRef = specificationDefinition.GetSegment(segment.Name);

                        if (segmentDefinitionRef != null)
                        {
                            StringBuilder segmentBuilder = new StringBuilder();

                            segmentBuilder.Append(segment.Name);

                            // Index in segment.Fields of the last field that produced output, -1
                            // before any has. Gaps are measured in list indices, not in the number
                            // parsed from the field name, so placeholders appear only for list
                            // entries that were skipped.
                            int lastFieldInsertedPosition = -1;
                            // Name of the previous non-header field, used to detect repetitions.
                            // The two header fields neither read nor update it.
                            string lastFieldName = string.Empty;


                            // A segment without a field list is written as its name followed by a
                            // single field delimiter.
                            if (segment.Fields == null)
                            {
                                segmentBuilder.Append(fieldDelimiter);
                            }
                            else
                            {
                                for (int i = 0; i < segment.Fields.Count; i++)
                                {
                                    Field field = segment.Fields[i];

                                    FieldLink fieldLink = null;
                                    FieldDefinition fieldDefinition = null;

                                    // A field named "ABC.3" yields position 3, which selects
                                    // FieldReferences[2]. A name without a numeric second part, a
                                    // position below 1 or one beyond the segment definition leaves
                                    // the link null, and the field is then omitted without any
                                    // error.
                                    string[] fieldNameTab = field.Name.Split('.');
                                    int fieldPosition;
                                    if (fieldNameTab.Length > 1 &&
                                        int.TryParse(fieldNameTab[1], out fieldPosition) &&
                                        segmentDefinitionRef.FieldReferences != null &&
                                        fieldPosition - 1 >= 0 &&
                                        segmentDefinitionRef.FieldReferences.Count > fieldPosition - 1)
                                    {
                                        fieldLink = segmentDefinitionRef.FieldReferences[fieldPosition - 1];
                                        // The link's data type names the field definition. A data
                                        // type missing from the specification also leaves the
                                        // field omitted, and because its index is not recorded,
                                        // the next written field gets a placeholder for it.
                                        fieldDefinition = specificationDefinition.GetField(fieldLink.DataType);
                                    }

                                    if (fieldLink != null && fieldDefinition != null)
                                    {
                                        StringBuilder fieldBuilder = new StringBuilder();

                                        // The header's first field is emitted as the field
                                        // delimiter itself, with no separator before it, and the
                                        // second field as the four encoding characters. Together
                                        // with the segment name they form the header's opening
                                        // run.
                                        if (field.Name.Equals(FIRST_SEGMENT_FIRST_FIELD_NAME))
                                        {
                                            fieldBuilder.Append(fieldDelimiter);
                                            lastFieldInsertedPosition = i;
                                        }
                                        else if (field.Name.Equals(FIRST_SEGMENT_SECOND_FIELD_NAME))
                                        {
                                            fieldBuilder.Append(componentDelimiter).Append(repeatDelimiter).Append(escapeDelimiter).Append(subComponentDelimiter);
                                            lastFieldInsertedPosition = i;
                                        }
                                        else
                                        {

                                            string fieldDelimiterAux = fieldDelimiter;
                                            // A field with the same name as the previous one is a
                                            // repetition and is separated by the repeat delimiter
                                            // instead of the field delimiter. When the definition
                                            // does not allow repeats the event is raised first,
                                            // and the field is still written.
                                            if (lastFieldName.Equals(field.Name))
                                            {
                                                // Only a Max of exactly "*" permits repetition. Any
                                                // other value, a numeric limit included, raises the
                                                // error on the second and every later consecutive
                                                // occurrence.
                                                if (!fieldLink.Max.Equals("*"))
                                                {
                                                    string description = ResourceUtil.GetResource(HL7.Resources.Resource.ResourceManager, "lblHL7MessageValidationFieldRepetitionNotAllowed");
                                                    string message2 = ResourceUtil.GetResource(HL7.Resources.Resource.ResourceManager, "msgHL7MessageValidationFieldRepetitionNotAllowed");
                                                    // The path is the text of earlier segments plus this
                                                    // segment so far, so the error range starts at its
                                                    // length. The range is computed before this field's
                                                    // separator is appended. For a 40-character path and
                                                    // a GetTotalLength of 5, the range is 40 to 44
                                                    // inclusive.
                                                    string path = builder.ToString() + segmentBuilder.ToString();
                                                    HL7MessageValidationErrorEventArgs args = new HL7MessageValidationErrorEventArgs(ValidationErrorType.MaxField, description, message2, path, message, typeof(Field), field, path.Length, (path.Length + field.GetTotalLength()) - 1, null);
                                                    OnValidationErrorOccurred(null, args);
                                                }
                                                // The repeat character replaces the separator for
                                                // this field only. lastFieldName is updated next, so
                                                // a third occurrence is compared with the second.
                                                fieldDelimiterAux = repeatDelimiter.ToString();
                                            }
                                            lastFieldName = field.Name;

                                            // A field with a non-empty direct value is written as
                                            // placeholders for skipped list entries, then the
                                            // separator, then the value. A direct value takes
                                            // precedence over any components the field also holds.
                                            if (!string.IsNullOrEmpty(field.Value) == true)
                                            {
                                                // The delimiters are inserted at the front of the
                                                // still-empty fieldBuilder, so they come before the
                                                // separator. With the last written field at index 1
                                                // and this one at 4, two field delimiters are
                                                // inserted, one each for indices 2 and 3.
                                                FillWithDelimiter(lastFieldInsertedPosition, i, fieldDelimiter[0], ref fieldBuilder, true);
                                                fieldBuilder.Append(fieldDelimiterAux).Append(field.Value);
                                                lastFieldInsertedPosition = i;
                                            }
                                            else if (field.Components != null && field.Components.Count > 0)
                                            {

                                                // Components are tracked by their index in
                                                // field.Components, the same way fields are tracked
                                                // in the segment. A skipped component becomes a
                                                // component-delimiter placeholder only when a later
                                                // component is written.
                                                int lastComponentInsertedPosition = -1;
                                                for (int j2 = 0; j2 < field.Components.Count; j2++)
                                                {
                                                    Component component = field.Components[j2];

                                                    FieldLink componentLink = null;
                                                    FieldDefinition componentDefinition = null;

                                                    // Component names are parsed like field names: a
                                                    // component named "ABC.2" selects FieldReferences[1]
                                                    // of the field's own definition. An unmatched
                                                    // component is dropped, and since its index is not
                                                    // recorded, a later written component still gets a
                                                    // placeholder for it.
                                                    string[] componentNameTab = component.Name.Split('.');
                                                    int componentPosition;
                                                    if (componentNameTab.Length > 1 &&
                                                        int.TryParse(componentNameTab[1], out componentPosition) &&
                                                        fieldDefinition.FieldReferences != null &&
                                                        componentPosition - 1 >= 0 &&
                                                        fieldDefinition.FieldReferences.Count > componentPosition - 1)
                                                    {
                                                        componentLink = fieldDefinition.FieldReferences[componentPosition - 1];
                                                        componentDefinition = specificationDefinition.GetField(componentLink.DataType);
                                                    }

                                                    if (componentLink != null && componentDefinition != null)
                                                    {
                                                        StringBuilder componentBuilder = new StringBuilder();

                                                        // The first written piece of a field has no leading
                                                        // delimiter because fieldBuilder is still empty;
                                                        // later pieces are prefixed with the component
                                                        // delimiter. If components at indices 0 and 1 are
                                                        // empty and optional and index 2 holds "v", two
                                                        // placeholders are inserted and no prefix, putting
                                                        // "v" in the third slot.
                                                        if (!string.IsNullOrEmpty(component.Value) == true)
                                                        {
                                                            FillWithDelimiter(lastComponentInsertedPosition, j2, componentDelimiter, ref componentBuilder, true);
                                                            componentBuilder.Append(fieldBuilder.Length > 0 ? componentDelimiter.ToString() : string.Empty).Append(component.Value);
                                                            lastComponentInsertedPosition = j2;
                                                        }
                                                        else if (component.SubComponents != null && component.SubComponents.Count > 0)
                                                        {
                                                            int lastSubComponentInsertedPosition = -1;
                                                            for (int k = 0; k < component.SubComponents.Count; k++)
                                                            {
                                                                SubComponent subComponent = component.SubComponents[k];

                                                                FieldLink subComponentLink = null;
                                                                FieldDefinition subComponentDefinition = null;

                                                                string[] subComponentNameTab = subComponent.Name.Split('.');
                                                                int subComponentPosition;
                                                                if (subComponentNameTab.Length > 1 &&
                                                                    int.TryParse(subComponentNameTab[1], out subComponentPosition) &&
                                                                    componentDefinition.FieldReferences != null &&
                                                                    subComponentPosition - 1 >= 0 &&
                                                                    componentDefinition.FieldReferences.Count > subComponentPosition - 1)
                                                                {
                                                                    subComponentLink = componentDefinition.FieldReferences[subComponentPosition - 1];
                                                                    subComponentDefinition = specificationDefinition.GetField(subComponentLink.DataType);
                                                                }

                                                                // Sub-components without a link or definition are
                                                                // skipped without recording their index, so the next
                                                                // written sub-component receives a placeholder for
                                                                // them.
                                                                if (subComponentLink != null && subComponentDefinition != null)
                                                                {
                                                                    StringBuilder subComponentBuilder = new StringBuilder();


                                                                    if (!string.IsNullOrEmpty(subComponent.Value) == true)
                                                                    {
                                                                        FillWithDelimiter(lastSubComponentInsertedPosition, k, subComponentDelimiter, ref subComponentBuilder, true);
                                                                        // Sub-component placeholders go to the front of the
                                                                        // per-sub-component builder. The prefix is added
                                                                        // only when earlier sub-components already put text
                                                                        // into componentBuilder.
                                                                        subComponentBuilder.Append(componentBuilder.Length > 0 ? subComponentDelimiter.ToString() : string.Empty).Append(subComponent.Value);
                                                                        lastSubComponentInsertedPosition = k;
                                                                    }
                                                                    else if (subComponentLink.Usage == UsageType.R || subComponentLink.Usage == UsageType.RE)
                                                                    {
                                                                        FillWithDelimiter(lastSubComponentInsertedPosition, k, subComponentDelimiter, ref subComponentBuilder, true);
                                                                        subComponentBuilder.Append(componentBuilder.Length > 0 ? subComponentDelimiter.ToString() : string.Empty);
                                                                        lastSubComponentInsertedPosition = k;
                                                                    }
                                                                    componentBuilder.Append(subComponentBuilder);
                                                                }
                                                            }

                                                            // Once the sub-components have produced text, the
                                                            // component gets its placeholders and, if the field
                                                            // already has text, a leading component delimiter.
                                                            // Both are inserted at the front, the delimiter
                                                            // ahead of the placeholders; they are all the same
                                                            // character.
                                                            if (componentBuilder.Length > 0)
                                                            {
                                                                FillWithDelimiter(lastComponentInsertedPosition, j2, componentDelimiter, ref componentBuilder, true);
                                                                componentBuilder.Insert(0, componentBuilder.Length > 0 && fieldBuilder.Length > 0 ? componentDelimiter.ToString() : string.Empty);
                                                                lastComponentInsertedPosition = j2;
                                                            }
                                                            else if (componentLink.Usage == UsageType.R || componentLink.Usage == UsageType.RE)
                                                            {
                                                                FillWithDelimiter(lastComponentInsertedPosition, j2, componentDelimiter, ref componentBuilder, true);
                                                                componentBuilder.Append(componentBuilder.Length > 0 && fieldBuilder.Length > 0 ? componentDelimiter.ToString() : string.Empty);
                                                                if (componentBuilder.Length > 0)
                                                                {
                                                                    lastComponentInsertedPosition = j2;
                                                                }
                                                            }
                                                        }
                                                        else if (componentLink.Usage == UsageType.R || componentLink.Usage == UsageType.RE)
                                                        {
                                                            FillWithDelimiter(lastComponentInsertedPosition, j2, componentDelimiter, ref componentBuilder, true);
                                                            componentBuilder.Append(fieldBuilder.Length > 0 ? componentDelimiter.ToString() : string.Empty);
                                                            lastComponentInsertedPosition = j2;
                                                        }

                                                        fieldBuilder.Append(componentBuilder);
                                                    }
                                                }

                                                // A field whose components produced text is
                                                // completed with placeholders for skipped fields and
                                                // its separator.
                                                if (fieldBuilder.Length > 0)
                                                {
                                                    int length = fieldBuilder.Length;
                                                    FillWithDelimiter(lastFieldInsertedPosition, i, fieldDelimiter[0], ref fieldBuilder, true);
                                                    // The separator must sit in front of the component
                                                    // text but after the placeholders, which were just
                                                    // inserted at the front, so its index is derived
                                                    // from how much the builder grew. With content
                                                    // length 3 and two placeholders the builder grows to
                                                    // 5, the index is 5-1-3=1, and the separator lands
                                                    // after the first placeholder. With no placeholders
                                                    // the index is -1 and is clamped to 0.
                                                    int subFieldBuilderInsertPosition = fieldBuilder.Length - 1 - length;
                                                    fieldBuilder.Insert(subFieldBuilderInsertPosition >= 0 ? subFieldBuilderInsertPosition : 0, fieldDelimiterAux);
                                                    lastFieldInsertedPosition = i;
                                                }
                                                else if (fieldLink.Usage == UsageType.R || fieldLink.Usage == UsageType.RE)
                                                {
                                                    FillWithDelimiter(lastFieldInsertedPosition, i, fieldDelimiter[0], ref fieldBuilder, true);
                                                    fieldBuilder.Append(fieldDelimiterAux);
                                                    lastFieldInsertedPosition = i;
                                                }
                                            }
                                            else if (fieldLink.Usage == UsageType.R || fieldLink.Usage == UsageType.RE)
                                            {
                                                FillWithDelimiter(lastFieldInsertedPosition, i, fieldDelimiter[0], ref fieldBuilder, true);
                                                fieldBuilder.Append(fieldDelimiterAux);
                                                lastFieldInsertedPosition = i;
                                            }
                                        }

                                        // An empty field contributes nothing. The exception is a
                                        // segment whose only field sits at index 0 and yields
                                        // nothing; it still gets one field delimiter after its
                                        // name.
                                        segmentBuilder.Append(!string.IsNullOrEmpty(fieldBuilder.ToString()) ?
                                                fieldBuilder.ToString() :
                                                i == 0 && segment.Fields.Count == 1 ? fieldDelimiter.ToString() : string.Empty);
                                    }

                                }
                            }

                            // Each segment written here ends with a carriage return, whatever the
                            // message's end-of-line setting; the list overload appends that
                            // setting only after the whole message.
                            builder.Append(segmentBuilder).Append("\r");
                        }
                    }

                }
            }
            catch (Exception e)
            {
                ErrorUtil.LogError(e);
                // The exception carries the message and the text of the segments completed so far;
                // the segment in progress is not included.
                throw new HL7MessageWriterException(e.Message, e, message, builder.ToString());
            }

            return builder.ToString();
        }
        /// <summary>
        /// Writes every segment with a non-empty name, in stored order, by collecting the distinct
        /// names and passing them to the filtering overload. Segments with a null or empty name are
        /// left out. A null message gives an empty string.
        /// </summary>
        public static string WriteHL7Message(Almevan.Shared.HL7.Message.Message message)
        {
            List<string> specialSegment = new List<string>();
            if (message != null && message.Segments != null)
            {
                foreach (Segment segment in message.Segments)
                {
                    if (!string.IsNullOrEmpty(segment.Name) && !specialSegment.Contains(segment.Name))
                    {
                        specialSegment.Add(segment.Name);
                    }
                }
            }
            return WriteHL7Message(message, specialSegment);
        }

        /// <summary>
        /// Writes only the segments whose names are in the list, each followed by the message's
        /// end-of-line delimiter, using the message's stored delimiters with no specification. A
        /// null list is treated as empty, so nothing is written. A null message or segment list
        /// also gives an empty string.
        /// </summary>
        public static string WriteHL7Message(Almevan.Shared.HL7.Message.Message message, List<string> specialSegment)
        {
            StringBuilder builder = new StringBuilder();

            specialSegment = specialSegment == null ? new List<string>() : specialSegment;


            if (message != null && message.Segments != null)
            {
                string eolDelimiter = message.GetSpecifiedEOLDelimiterOrDefault();
                foreach (Segment segment in message.Segments)
                {
                    // Membership is tested by name, so every segment sharing a listed name is
                    // written, repetitions included.
                    if (specialSegment.Contains(segment.Name))
                    {
                        string segmentContent = WriteSegment(segment, message.FieldDelimiter, message.CharacterEncoding);
                        builder.Append(segmentContent).Append(eolDelimiter);
                    }
                }
            }
            return builder.ToString();
        }

        #region Write element

        /// <summary>
        /// Produces one segment's text. A non-null raw Value is returned verbatim and overrides the
        /// field list. Otherwise the name is followed by each field in list order, and every
        /// non-header field gets a separator even when empty, so positions follow the list rather
        /// than the field names.
        /// </summary>
        public static string WriteSegment(Segment segment, string fieldDelimiter, string characterEncoding)
        {
            StringBuilder builder = new StringBuilder();

            fieldDelimiter = !string.IsNullOrEmpty(fieldDelimiter) ? fieldDelimiter : ResourceUtil.GetResource(HL7.Resources.Resource.ResourceManager, "defDefaultFieldDelimiter");
            // A null encoding falls back to the hard-coded four-character encoding, while an empty
            // string keeps the resource default for each character. The encoding string is also
            // what WriteField receives.
            characterEncoding = characterEncoding == null ? "^~\\&" : characterEncoding;
            char repeatDelimiter = characterEncoding.Length > 1 ? characterEncoding[1] : ResourceUtil.GetResource(HL7.Resources.Resource.ResourceManager, "defDefaultRepeatDelimiter")[0];


            if (segment.Value != null)
            {
                builder.Append(segment.Value);
            }
            else
            {
                builder.Append(segment.Name);
                if (segment.Fields != null)
                {
                    string lastFieldName = string.Empty;
                    foreach (Field field in segment.Fields)
                    {
                        string fieldContent = WriteField(field, fieldDelimiter, characterEncoding);
                        // Header fields get no separator because their content is the field
                        // delimiter and the encoding characters themselves. Consecutive fields
                        // with the same non-empty name are joined by the repeat delimiter as
                        // repetitions.
                        if (!FIRST_SEGMENT_FIRST_FIELD_NAME.Equals(field.Name) && !FIRST_SEGMENT_SECOND_FIELD_NAME.Equals(field.Name))
                        {
                            if (!string.IsNullOrEmpty(field.Name) && lastFieldName.Equals(field.Name))
                            {
                                builder.Append(repeatDelimiter);
                            }
                            else
                            {
                                builder.Append(fieldDelimiter);
                            }
                            // A null name is stored as empty so lastFieldName can always be
                            // compared. Because empty names are excluded above, a nameless field
                            // never counts as a repetition.
                            lastFieldName = field.Name != null ? field.Name : string.Empty;
                        }


                        builder.Append(fieldContent);
                    }
                }
            }

            return builder.ToString();
        }

        /// <summary>
        /// Produces one field's text. Header fields are rendered as the delimiter or the encoding
        /// characters. A field with children joins its components with the component delimiter. Any
        /// other field writes its Value, and a null value adds nothing. Values are appended as
        /// stored; the escape character appears only among the encoding characters.
        /// </summary>
        public static string WriteField(Field field, string fieldDelimiter, string characterEncoding)
        {
            StringBuilder builder = new StringBuilder();

            fieldDelimiter = !string.IsNullOrEmpty(fieldDelimiter) ? fieldDelimiter : ResourceUtil.GetResource(HL7.Resources.Resource.ResourceManager, "defDefaultFieldDelimiter");
            characterEncoding = characterEncoding == null ? "^~\\&" : characterEncoding;
            char componentDelimiter = characterEncoding.Length > 0 ? characterEncoding[0] : ResourceUtil.GetResource(HL7.Resources.Resource.ResourceManager, "defDefaultComponentDelimiter")[0];
            char repeatDelimiter = characterEncoding.Length > 1 ? characterEncoding[1] : ResourceUtil.GetResource(HL7.Resources.Resource.ResourceManager, "defDefaultRepeatDelimiter")[0];
            char escapeDelimiter = characterEncoding.Length > 2 ? characterEncoding[2] : ResourceUtil.GetResource(HL7.Resources.Resource.ResourceManager, "defDefaultEscapeDelimiter")[0];
            char subComponentDelimiter = characterEncoding.Length > 3 ? characterEncoding[3] : ResourceUtil.GetResource(HL7.Resources.Resource.ResourceManager, "defDefaultSubComponentDelimiter")[0];


            if (FIRST_SEGMENT_FIRST_FIELD_NAME.Equals(field.Name))
            {
                builder.Append(fieldDelimiter);
            }
            else if (FIRST_SEGMENT_SECOND_FIELD_NAME.Equals(field.Name))
            {
                builder.Append(componentDelimiter).Append(repeatDelimiter).Append(escapeDelimiter).Append(subComponentDelimiter);
            }
            else if (field.HasChildren)
            {
                for (int i = 0; i < field.Components.Count; i++)
                {
                    // Only the encoding string is passed down, so WriteComponent derives its own
                    // sub-component delimiter from it.
                    string componentContent = WriteComponent(field.Components[i], characterEncoding);
                    if (i > 0)
                    {
                        builder.Append(componentDelimiter);
                    }
                    builder.Append(componentContent);
                }
            }
            else
            {
                builder.Append(field.Value);
            }

            return builder.ToString();
        }

        /// <summary>
        /// Joins sub-components with the fourth encoding character. An encoding shorter than four
        /// characters falls back to the literal "&amp;" here, not to the resource default the other
        /// writers use.
        /// </summary>
        public static string WriteComponent(Component component, string characterEncoding)
        {
            StringBuilder builder = new StringBuilder();

            characterEncoding = characterEncoding == null ? "^~\\&" : characterEncoding;
            string subComponentDelimiter = characterEncoding.Length > 3 ? characterEncoding.Substring(3, 1) : "&";

            if (component.HasChildren)
            {
                for (int i = 0; i < component.SubComponents.Count; i++)
                {
                    string subComponentContent = WriteSubComponent(component.SubComponents[i]);
                    if (i > 0)
                    {
                        builder.Append(subComponentDelimiter);
                    }
                    builder.Append(subComponentContent);
                }
            }
            else
            {
                builder.Append(component.Value);
            }

            return builder.ToString();
        }

        public static string WriteSubComponent(SubComponent subComponent)
        {
            // A null sub-component or an empty value becomes an empty string, so the joined output
            // keeps a slot for it between delimiters.
            return subComponent != null && !string.IsNullOrEmpty(subComponent.Value) ? subComponent.Value : string.Empty;
        }

        #endregion


        /// <summary>
        /// Renders the message like the generic writer but returns it as consecutive StringPart
        /// runs. Segments named in specialSegment are typed Special and others Normal. Each
        /// segment, field, component or sub-component found in specialObject gets its own Invalid
        /// run, while the delimiter before it stays in the surrounding run. Concatenating the parts
        /// gives the full text, each segment followed by the message's end-of-line delimiter. A
        /// null message gives an empty list.
        /// </summary>
        public static List<StringPart> WriteHL7MessageWithSpecialPart(Almevan.Shared.HL7.Message.Message message, HashSet<string> specialSegment, List<object> specialObject)
        {
            List<StringPart> parts = new List<StringPart>();
            try
            {
                if (message != null)
                {
                    // Null collections are replaced by empty ones so the Contains checks below
                    // need no null tests.
                    specialSegment = specialSegment != null ? specialSegment : new HashSet<string>();
                    specialObject = specialObject != null ? specialObject : new List<object>();

                    #region Get delimiters

                    string fieldDelimiter = !string.IsNullOrEmpty(message.FieldDelimiter) ? message.FieldDelimiter : ResourceUtil.GetResource(HL7.Resources.Resource.ResourceManager, "defDefaultFieldDelimiter");
                    // Delimiters are resolved as in the specification-driven writer. A null
                    // CharacterEncoding throws inside the try and comes back as
                    // HL7MessageWriterException.
                    string characterEncoding = message.CharacterEncoding;

                    char componentDelimiter = characterEncoding.Length > 0 ? characterEncoding[0] : ResourceUtil.GetResource(HL7.Resources.Resource.ResourceManager, "defDefaultComponentDelimiter")[0];
                    char repeatDelimiter = characterEncoding.Length > 1 ? characterEncoding[1] : ResourceUtil.GetResource(HL7.Resources.Resource.ResourceManager, "defDefaultRepeatDelimiter")[0];
                    char escapeDelimiter = characterEncoding.Length > 2 ? characterEncoding[2] : ResourceUtil.GetResource(HL7.Resources.Resource.ResourceManager, "defDefaultEscapeDelimiter")[0];
                    char subComponentDelimiter = characterEncoding.Length > 3 ? characterEncoding[3] : ResourceUtil.GetResource(HL7.Resources.Resource.ResourceManager, "defDefaultSubComponentDelimiter")[0];

                    #endregion
                    if (message.Segments != null)
                    {
                        string eolDelimiter = message.GetSpecifiedEOLDelimiterOrDefault();

                        StringBuilder builder = new StringBuilder();
                        // Type of the run being built. It starts as Normal, so a leading Normal
                        // segment opens no extra run.
                        StringPartType lastType = StringPartType.Normal;

                        foreach (Segment segment in message.Segments)
                        {
                            // When a segment's type differs from the current run, the run is
                            // closed. An empty builder is not turned into a part at this point.
                            if ((specialSegment.Contains(segment.Name) ? StringPartType.Special : StringPartType.Normal) != lastType)
                            {
                                if (builder.Length > 0)
                                {
                                    parts.Add(new StringPart(builder.ToString(), lastType));
                                    builder = new StringBuilder();
                                }
                                lastType = specialSegment.Contains(segment.Name) ? StringPartType.Special : StringPartType.Normal;
                            }

                            if (segment.Value != null)
                            {
                                builder.Append(segment.Value);
                            }
                            else
                            {
                                // A segment marked in specialObject becomes a separate Invalid
                                // part holding just its name. The type then returns to the
                                // segment's own, so the fields that follow go into a run of that
                                // type.
                                if (specialObject.Contains(segment))
                                {
                                    if (builder.Length > 0)
                                    {
                                        parts.Add(new StringPart(builder.ToString(), lastType));
                                        builder = new StringBuilder();
                                    }
                                    parts.Add(new StringPart(segment.Name, StringPartType.Invalid));
                                    lastType = specialSegment.Contains(segment.Name) ? StringPartType.Special : StringPartType.Normal;
                                }
                                else
                                {
                                    builder.Append(segment.Name);
                                }

                                if (segment.Fields != null)
                                {
                                    string lastField = string.Empty;
                                    foreach (Field field in segment.Fields)
                                    {

                                        // If the previous field, component or sub-component left
                                        // the run Invalid, that run is closed here and the type
                                        // returns to the segment's. This keeps this field's
                                        // separator outside the marked run.
                                        switch (lastType)
                                        {
                                            case StringPartType.Normal:
                                            case StringPartType.Special:
                                                break;
                                            default:
                                                if (builder.Length > 0)
                                                {
                                                    parts.Add(new StringPart(builder.ToString(), lastType));
                                                    builder = new StringBuilder();
                                                }
                                                lastType = specialSegment.Contains(segment.Name) ? StringPartType.Special : StringPartType.Normal;
                                                break;
                                        }

                                        // field.Name is dereferenced directly, so a field with a
                                        // null name throws and surfaces as
                                        // HL7MessageWriterException.
                                        if (!field.Name.Equals(FIRST_SEGMENT_FIRST_FIELD_NAME) && !field.Name.Equals(FIRST_SEGMENT_SECOND_FIELD_NAME))
                                        {
                                            if (!lastField.Equals(field.Name))
                                            {
                                                builder.Append(fieldDelimiter);
                                            }
                                            else
                                            {
                                                builder.Append(repeatDelimiter);
                                            }
                                        }
                                        lastField = field.Name;

                                        // A marked field's content, starting right after its
                                        // separator, forms the Invalid run. Its components and
                                        // sub-components stay in that run because the resets below
                                        // are skipped for a marked field.
                                        if (specialObject.Contains(field))
                                        {
                                            if (builder.Length > 0)
                                            {
                                                parts.Add(new StringPart(builder.ToString(), lastType));
                                                builder = new StringBuilder();
                                            }
                                            lastType = StringPartType.Invalid;
                                        }

                                        if (field.Name.Equals(FIRST_SEGMENT_FIRST_FIELD_NAME))
                                        {
                                            builder.Append(fieldDelimiter);
                                        }
                                        else if (field.Name.Equals(FIRST_SEGMENT_SECOND_FIELD_NAME))
                                        {
                                            builder.Append(componentDelimiter).Append(repeatDelimiter).Append(escapeDelimiter).Append(subComponentDelimiter);
                                        }
                                        else if (field.Components != null && field.Components.Count > 0)
                                        {
                                            for (int i = 0; i < field.Components.Count; i++)
                                            {
                                                Component component = field.Components[i];
                                                // Inside an unmarked field, each component first
                                                // returns to the segment's type if a marked
                                                // component before it left the run Invalid, so the
                                                // component delimiter goes into the surrounding run.
                                                if (!specialObject.Contains(field))
                                                {
                                                    switch (lastType)
                                                    {
                                                        case StringPartType.Normal:
                                                        case StringPartType.Special:
                                                            break;
                                                        default:
                                                            if (builder.Length > 0)
                                                            {
                                                                parts.Add(new StringPart(builder.ToString(), lastType));
                                                                builder = new StringBuilder();
                                                            }
                                                            lastType = specialSegment.Contains(segment.Name) ? StringPartType.Special : StringPartType.Normal;
                                                            break;
                                                    }

                                                }

                                                if (i > 0)
                                                {
                                                    builder.Append(componentDelimiter);
                                                }
                                                // A component is split out only when its field is
                                                // not already marked, which keeps a marked field in
                                                // a single run.
                                                if (specialObject.Contains(component) && !specialObject.Contains(field))
                                                {
                                                    if (builder.Length > 0)
                                                    {
                                                        parts.Add(new StringPart(builder.ToString(), lastType));
                                                        builder = new StringBuilder();
                                                    }
                                                    lastType = StringPartType.Invalid;
                                                }
                                                if (component.SubComponents != null && component.SubComponents.Count > 0)
                                                {
                                                    for (int j = 0; j < component.SubComponents.Count; j++)
                                                    {
                                                        SubComponent subComponent = component.SubComponents[j];
                                                        // Sub-components follow the same pattern. They reset
                                                        // only when neither the field nor the component is
                                                        // marked, so only the outermost marked element is
                                                        // split out.
                                                        if (!specialObject.Contains(field) && !specialObject.Contains(component))
                                                        {
                                                            switch (lastType)
                                                            {
                                                                case StringPartType.Normal:
                                                                case StringPartType.Special:
                                                                    break;
                                                                default:
                                                                    if (builder.Length > 0)
                                                                    {
                                                                        parts.Add(new StringPart(builder.ToString(), lastType));
                                                                        builder = new StringBuilder();
                                                                    }
                                                                    lastType = specialSegment.Contains(segment.Name) ? StringPartType.Special : StringPartType.Normal;
                                                                    break;
                                                            }
                                                        }
                                                        if (j > 0)
                                                        {
                                                            builder.Append(subComponentDelimiter);
                                                        }
                                                        if (specialObject.Contains(subComponent) && !specialObject.Contains(component) && !specialObject.Contains(field))
                                                        {
                                                            if (builder.Length > 0)
                                                            {
                                                                parts.Add(new StringPart(builder.ToString(), lastType));
                                                                builder = new StringBuilder();
                                                            }
                                                            lastType = StringPartType.Invalid;
                                                        }
                                                        builder.Append(subComponent.Value);
                                                    }
                                                }
                                                else
                                                {
                                                    builder.Append(component.Value);
                                                }
                                            }
                                        }
                                        else
                                        {
                                            builder.Append(field.Value);
                                        }
                                    }
                                }
                            }
                            // The end-of-line delimiter joins whatever run is current, which is an
                            // Invalid run when the segment's last element was marked. The next
                            // segment then closes that run because its type differs.
                            builder.Append(eolDelimiter);
                        }

                        // The final run is flushed after the loop, since runs are otherwise closed
                        // only when the type changes.
                        if (builder.Length > 0)
                        {
                            parts.Add(new StringPart(builder.ToString(), lastType));
                        }
                    }
                }
            }
            catch (Exception e)
            {
                ErrorUtil.LogError(e);
                throw new HL7MessageWriterException(e.Message, e, message);
            }
            return parts;
        }

        /// <summary>
        /// Set-driven overload. Elements in invalidElements become Invalid runs and those in
        /// validElements Valid runs. Unmarked elements, and the delimiters between them, fall into
        /// Special runs. A null set counts as empty.
        /// </summary>
        public static List<StringPart> WriteHL7MessageWithSpecialPart(Almevan.Shared.HL7.Message.Message message, HashSet<object> validElements, HashSet<object> invalidElements)
        {
            Dictionary<StringPartType, HashSet<object>> elements = new Dictionary<StringPartType, HashSet<object>>();
            elements[StringPartType.Invalid] = invalidElements != null ? invalidElements : new HashSet<object>();
            elements[StringPartType.Valid] = validElements != null ? validElements : new HashSet<object>();
            return WriteHL7MessageWithSpecialPart(message, elements, StringPartType.Special);
        }

        #region Local methods

        /// <summary>
        /// Adds one delimiter for each index strictly between lastInsertedIndex and currentIndex,
        /// that is currentIndex - lastInsertedIndex - 1 of them: for -1 and 2 it adds two, for 3
        /// and 4 none. With toBeginning the delimiters are inserted at index 0, ahead of the
        /// builder's existing text; otherwise they are appended. Every caller in this class passes
        /// true.
        /// </summary>
        private static void FillWithDelimiter(int lastInsertedIndex, int currentIndex, char delimiter, ref StringBuilder builder, bool toBeginning)
        {
            if (currentIndex > lastInsertedIndex + 1)
            {
                for (int i = lastInsertedIndex + 1; i < currentIndex; i++)
                {
                    if (toBeginning)
                    {
                        builder.Insert(0, delimiter);
                    }
                    else
                    {
                        builder.Append(delimiter);
                    }
                }
            }
        }

        /// <summary>
        /// Core of the set-driven split. Before each field the run returns to the segment's type;
        /// before each component, to the field's type. Before each sub-component it returns to the
        /// field's type, else the component's, each falling back to the default. The element's own
        /// type then applies to its content. A type change, or a reset inside a marked element,
        /// closes the current run, so adjacent parts can share a type. A null message or segment
        /// list yields an empty list.
        /// </summary>
        private static List<StringPart> WriteHL7MessageWithSpecialPart(Almevan.Shared.HL7.Message.Message message, Dictionary<StringPartType, HashSet<object>> elements, StringPartType defaultPartType)
        {
            List<StringPart> parts = new List<StringPart>();

            try
            {
                if (message != null && message.Segments != null)
                {
                    #region Get delimiters

                    string fieldDelimiter = !string.IsNullOrEmpty(message.FieldDelimiter) ? message.FieldDelimiter : ResourceUtil.GetResource(HL7.Resources.Resource.ResourceManager, "defDefaultFieldDelimiter");
                    string characterEncoding = message.CharacterEncoding;

                    char componentDelimiter = characterEncoding.Length > 0 ? characterEncoding[0] : ResourceUtil.GetResource(HL7.Resources.Resource.ResourceManager, "defDefaultComponentDelimiter")[0];
                    char repeatDelimiter = characterEncoding.Length > 1 ? characterEncoding[1] : ResourceUtil.GetResource(HL7.Resources.Resource.ResourceManager, "defDefaultRepeatDelimiter")[0];
                    char escapeDelimiter = characterEncoding.Length > 2 ? characterEncoding[2] : ResourceUtil.GetResource(HL7.Resources.Resource.ResourceManager, "defDefaultEscapeDelimiter")[0];
                    char subComponentDelimiter = characterEncoding.Length > 3 ? characterEncoding[3] : ResourceUtil.GetResource(HL7.Resources.Resource.ResourceManager, "defDefaultSubComponentDelimiter")[0];

                    #endregion

                    string eolDelimiter = message.GetSpecifiedEOLDelimiterOrDefault();

                    StringBuilder contentBuilder = new StringBuilder();
                    StringPartType lastType = defaultPartType;

                    foreach (Segment segment in message.Segments)
                    {
                        StringPartType type = GetStringPartTypeForObject(segment, elements, defaultPartType);

                        if (type != lastType)
                        {
                            ChangePartType(parts, type, ref lastType, ref contentBuilder);
                        }

                        // A raw Value replaces the name and all fields, so its whole text takes
                        // the segment's type.
                        contentBuilder.Append(segment.Value != null ? segment.Value : segment.Name);

                        if (segment.Value == null && segment.Fields != null)
                        {
                            string lastField = string.Empty;
                            foreach (Field field in segment.Fields)
                            {
                                // For a marked segment, the run is reset to the segment's type
                                // before each field, closing the current run even when the type is
                                // unchanged. For an unmarked segment, it returns to the default if
                                // a previous field left a marked run open.
                                if (type != defaultPartType)
                                {
                                    ChangePartType(parts, type, ref lastType, ref contentBuilder);
                                }
                                else if (lastType != defaultPartType)
                                {
                                    ChangePartType(parts, defaultPartType, ref lastType, ref contentBuilder);
                                }

                                // Header fields are written in the segment-level run without
                                // consulting their own type.
                                if (!field.Name.Equals(FIRST_SEGMENT_FIRST_FIELD_NAME) && !field.Name.Equals(FIRST_SEGMENT_SECOND_FIELD_NAME))
                                {
                                    if (!lastField.Equals(field.Name))
                                    {
                                        contentBuilder.Append(fieldDelimiter);
                                    }
                                    else
                                    {
                                        contentBuilder.Append(repeatDelimiter);
                                    }
                                }

                                lastField = field.Name;

                                if (field.Name.Equals(FIRST_SEGMENT_FIRST_FIELD_NAME))
                                {
                                    contentBuilder.Append(fieldDelimiter);
                                }
                                else if (field.Name.Equals(FIRST_SEGMENT_SECOND_FIELD_NAME))
                                {
                                    contentBuilder.Append(componentDelimiter).Append(repeatDelimiter).Append(escapeDelimiter).Append(subComponentDelimiter);
                                }
                                else
                                {
                                    // The field's own type governs its content. For an unmarked
                                    // field in a marked segment this switches back to the default,
                                    // so only the segment name and the separators carry the
                                    // segment's type.
                                    StringPartType typeField = GetStringPartTypeForObject(field, elements, defaultPartType);
                                    if (typeField != lastType)
                                    {
                                        ChangePartType(parts, typeField, ref lastType, ref contentBuilder);
                                    }
                                    if (field.Components != null && field.Components.Count > 0)
                                    {
                                        for (int i = 0; i < field.Components.Count; i++)
                                        {
                                            // Before each component the run returns to the field's
                                            // type, or to the default, so the component delimiter
                                            // belongs to the field's run and a marked component is
                                            // split out after it.
                                            if (typeField != defaultPartType)
                                            {
                                                ChangePartType(parts, typeField, ref lastType, ref contentBuilder);
                                            }
                                            else if (lastType != defaultPartType)
                                            {
                                                ChangePartType(parts, defaultPartType, ref lastType, ref contentBuilder);
                                            }

                                            Component component = field.Components[i];
                                            if (i > 0)
                                            {
                                                contentBuilder.Append(componentDelimiter);
                                            }

                                            StringPartType typeComponent = GetStringPartTypeForObject(component, elements, defaultPartType);
                                            if (typeComponent != lastType)
                                            {
                                                ChangePartType(parts, typeComponent, ref lastType, ref contentBuilder);
                                            }

                                            if (component.SubComponents != null && component.SubComponents.Count > 0)
                                            {
                                                for (int j = 0; j < component.SubComponents.Count; j++)
                                                {
                                                    // Sub-component delimiters take the field's type
                                                    // first, then the component's, then the default. A
                                                    // marked field therefore overrides a marked
                                                    // component for these delimiters, while each
                                                    // sub-component's own type still applies to its
                                                    // value.
                                                    if (typeField != defaultPartType)
                                                    {
                                                        ChangePartType(parts, typeField, ref lastType, ref contentBuilder);
                                                    }
                                                    else if (typeComponent != defaultPartType)
                                                    {
                                                        ChangePartType(parts, typeComponent, ref lastType, ref contentBuilder);
                                                    }
                                                    else if (lastType != defaultPartType)
                                                    {
                                                        ChangePartType(parts, defaultPartType, ref lastType, ref contentBuilder);
                                                    }

                                                    SubComponent subComponent = component.SubComponents[j];
                                                    if (j > 0)
                                                    {
                                                        contentBuilder.Append(subComponentDelimiter);
                                                    }

                                                    StringPartType typeSubComponent = GetStringPartTypeForObject(subComponent, elements, defaultPartType);
                                                    if (typeSubComponent != lastType)
                                                    {
                                                        ChangePartType(parts, typeSubComponent, ref lastType, ref contentBuilder);
                                                    }

                                                    contentBuilder.Append(subComponent.Value);
                                                }
                                            }
                                            else
                                            {
                                                contentBuilder.Append(component.Value);
                                            }
                                        }
                                    }
                                    else
                                    {
                                        contentBuilder.Append(field.Value);
                                    }
                                }
                            }
                        }
                        // The end-of-line delimiter stays in the current run, which may carry the
                        // type of the segment's last element.
                        contentBuilder.Append(eolDelimiter);
                    }

                    // Flushes the last run, which no later type change would close.
                    if (contentBuilder.Length > 0)
                    {
                        parts.Add(new StringPart(contentBuilder.ToString(), lastType));
                    }
                }
            }
            catch (Exception e)
            {
                ErrorUtil.LogError(e);
                throw new HL7MessageWriterException(e.Message, e, message);
            }

            return parts;
        }

        /// <summary>
        /// Returns the key of the first set, in dictionary enumeration order, that contains the
        /// object, skipping null sets. An object in no set gets the default. HashSet lookups use
        /// the elements' Equals and GetHashCode, so any overridden equality on message elements
        /// decides what matches.
        /// </summary>
        private static StringPartType GetStringPartTypeForObject(object theObject, Dictionary<StringPartType, HashSet<object>> elements, StringPartType defaultPartType)
        {
            foreach (var pair in elements)
            {
                if (pair.Value != null && pair.Value.Contains(theObject))
                {
                    return pair.Key;
                }
            }
            return defaultPartType;
        }

        /// <summary>
        /// Closes the current run as a part of the old type when it has text, and starts a fresh
        /// builder. An empty run is dropped rather than emitted, and the new type is set in either
        /// case. The type and the builder are passed by reference because the caller keeps using
        /// both.
        /// </summary>
        private static void ChangePartType(List<StringPart> parts, StringPartType newPartType, ref StringPartType partType, ref StringBuilder content)
        {
            if (content.Length > 0)
            {
                parts.Add(new StringPart(content.ToString(), partType));
                content = new StringBuilder();
            }
            partType = newPartType;
        }

        #endregion
        #endregion



        #region Export
        /// <summary>
        /// Parses raw text into messages with CreateMessagesFromString, passing three empty
        /// strings, and exports them to a CSV file.
        /// </summary>
        public static void ExportMessagesAsCSV(string content, SpecificationDefinition specification, string filePath)
        {
            List<Almevan.Shared.HL7.Message.Message> messages = Almevan.Shared.HL7.Message.Message.CreateMessagesFromString(content, string.Empty, string.Empty, string.Empty);
            ExportMessagesAsCSV(messages, specification, filePath);
        }

        /// <summary>
        /// Opens the file for overwrite with Encoding.UTF8, which makes StreamWriter write a byte
        /// order mark at the start, then hands the writer to the TextWriter exporter.
        /// </summary>
        public static void ExportMessagesAsCSV<T>(List<T> messages, SpecificationDefinition specification, string filePath) where T : IMessage
        {
            using (StreamWriter writer = new StreamWriter(filePath, false, Encoding.UTF8))
            {
                ExportMessagesAsCSV(messages, specification, writer);
                writer.Close();
            }
        }

        /// <summary>
        /// Same export into a StringWriter, returning the CSV text instead of writing a file.
        /// </summary>
        public static string ExportMessagesAsCSV<T>(List<T> messages, SpecificationDefinition specification) where T : IMessage
        {
            using (StringWriter stringBuilder = new StringWriter())
            {
                ExportMessagesAsCSV(messages, specification, stringBuilder);

                return stringBuilder.ToString();
            }
        }
        /// <summary>
        /// XML export is delegated to XmlMessageWriter. This overload accepts any IMessage, while
        /// the string overload below requires Message instances.
        /// </summary>
        public static void ExportMessagesAsXML<T>(List<T> messages, string filePath) where T : IMessage
        {
            XmlMessageWriter.WriteXmlMessage(messages, filePath);
        }
        /// <summary>
        /// Returns the generated document's OuterXml as the result.
        /// </summary>
        public static string ExportMessagesAsXML<T>(List<T> messages) where T : Almevan.Shared.HL7.Message.Message
        {
            XmlDocument document = XmlMessageWriter.WriteXmlMessage(messages);
            return document.OuterXml;
        }
        #endregion
        /// <summary>
        /// Saves parsed text under a temporary path named from a new GUID. Returns null when
        /// nothing was written.
        /// </summary>
        public static OpenSaveEntry SaveMessagesToTempFile(string messageContent, Dictionary<string, SpecificationDefinition> definitions)
        {
            string filePath = FileUtil.GetTempFilePath(RandomUtil.GetGUID());
            return SaveMessagesToFile(messageContent, definitions, filePath);
        }

        /// <summary>
        /// List counterpart of the overload above, using the same GUID-named temporary path.
        /// </summary>
        public static OpenSaveEntry SaveMessagesToTempFile(List<Almevan.Shared.HL7.Message.Message> messages, Dictionary<string, SpecificationDefinition> definitions)
        {
            string filePath = FileUtil.GetTempFilePath(RandomUtil.GetGUID());
            return SaveMessagesToFile(messages, definitions, filePath);
        }

        /// <summary>
        /// Parses the text and saves it. Null or empty text returns null, and so does any exception
        /// during parsing or writing; the exception is logged rather than propagated.
        /// </summary>
        public static OpenSaveEntry SaveMessagesToFile(string messageContent, Dictionary<string, SpecificationDefinition> definitions, string filePath)
        {
            try
            {
                if (!string.IsNullOrEmpty(messageContent))
                {
                    List<Almevan.Shared.HL7.Message.Message> messages = Almevan.Shared.HL7.Message.Message.CreateMessagesFromString(messageContent);
                    return SaveMessagesToFile(messages, definitions, filePath);
                }
            }
            catch (Exception e)
            {
                ErrorUtil.LogError(e);
            }
            return null;
        }

        public static OpenSaveEntry SaveMessagesToFile(List<Almevan.Shared.HL7.Message.Message> messages, Dictionary<string, SpecificationDefinition> definitions, string filePath)
        {
            // Writes only when the first message has an MSHSegment whose ContainsField is true;
            // later messages are not checked. On success the returned entry wraps the path.
            // Otherwise null is returned and no file is touched.
            if (messages != null && messages.Count > 0 && messages[0].MSHSegment != null && messages[0].MSHSegment.ContainsField)
            {
                // Uses the dictionary overload, so each message is written with its own
                // specification when its SpecificationId matches, and with the generic writer
                // otherwise.
                WriteHL7Message(messages, definitions, filePath);
                return new OpenSaveEntry(filePath);
            }
            return null;
        }

        #region Local methods

        /// <summary>
        /// Invoking the delegate with no handlers attached would throw, hence the null check before
        /// raising the static event.
        /// </summary>
        protected static void OnValidationErrorOccurred(object sender, HL7MessageValidationErrorEventArgs e)
        {
            if (ValidationErrorOccurred != null)
            {
                ValidationErrorOccurred(sender, e);
            }
        }

        /// <summary>
        /// Writes one CSV line per leaf value. Fields with more than one component expand to one
        /// line per component, and such components with more than one sub-component expand to one
        /// line per sub-component. Single children collapse into their parent's line using the
        /// first child's value. Component and sub-component positions are list index plus one;
        /// fields use field.Position.
        /// </summary>
        private static void ExportMessagesAsCSV<T>(List<T> messages, SpecificationDefinition specification, TextWriter writer) where T : IMessage
        {
            foreach (T messagePointer in messages)
            {
                // GetMessageObject turns each IMessage into the Message whose segments are
                // exported.
                Almevan.Shared.HL7.Message.Message message = messagePointer.GetMessageObject();

                for (int segmentIndex = 0; segmentIndex < message.Segments.Count; segmentIndex++)
                {
                    Segment segment = message.Segments[segmentIndex];
                    // A segment holding raw text is first parsed into fields using the message's
                    // delimiters. ProcessSegment is given a new Segment built from the stored one,
                    // not the stored one itself.
                    if (!string.IsNullOrEmpty(segment.Value))
                    {
                        segment = new Segment(segment);
                        HL7MessageReader.ProcessSegment(segment, segment.Value, message.FieldDelimiter, message.ComponentDelimiter, message.RepeatDelimiter, message.SubComponentDelimiter, message.EscapeDelimiter);
                    }
                    foreach (Field field in segment.Fields)
                    {
                        if (field.HasChildren && field.Components.Count > 1)
                        {
                            for (int componentIndex = 0; componentIndex < field.Components.Count; componentIndex++)
                            {
                                var component = field.Components[componentIndex];
                                if (component.HasChildren && component.SubComponents.Count > 1)
                                {
                                    for (int subComponentIndex = 0; subComponentIndex < component.SubComponents.Count; subComponentIndex++)
                                    {
                                        var subComponent = component.SubComponents[subComponentIndex];
                                        string position = HL7Util.GetPositionFromSubComponent(segment.Name, field.Position, componentIndex + 1, subComponentIndex + 1);
                                        // Without a specification the description is null, which
                                        // makes GetFieldCSV write a two-column line.
                                        string description = specification != null ? specification.GetSubComponentName(segment.Name, field.Position, componentIndex + 1, subComponentIndex + 1) : null;
                                        string value = subComponent.Value;

                                        writer.WriteLine(GetFieldCSV(position, description, value));
                                    }
                                }
                                else
                                {
                                    string position = HL7Util.GetPositionFromComponent(segment.Name, field.Position, componentIndex + 1);
                                    string description = specification != null ? specification.GetComponentName(segment.Name, field.Position, componentIndex + 1) : null;
                                    // A component with exactly one sub-component is exported with
                                    // that sub-component's value.
                                    string value = component.HasChildren ? component.SubComponents[0].Value : component.Value;

                                    writer.WriteLine(GetFieldCSV(position, description, value));
                                }
                            }
                        }
                        else
                        {
                            string position = HL7Util.GetPositionFromField(segment.Name, field.Position);
                            string description = specification != null ? specification.GetFieldName(segment.Name, field.Position) : null;
                            // A field with one component reports the innermost first value. When
                            // that component has several sub-components, only the first
                            // sub-component's value is reported.
                            string value = field.HasChildren ? (field.Components[0].HasChildren ? field.Components[0].SubComponents[0].Value : field.Components[0].Value) : field.Value;

                            writer.WriteLine(GetFieldCSV(position, description, value));
                        }
                    }
                }

                // An empty line separates consecutive messages in the output.
                writer.WriteLine();
            }
        }

        /// <summary>
        /// Builds one CSV line: position, then description when it is not null, then value.
        /// Description and value pass through GetCsvSafeValue, while the position is written
        /// unchanged. For position X.1, no description and value a,b the line is X.1,"a,b". A null
        /// value leaves the last column empty.
        /// </summary>
        public static string GetFieldCSV(string position, string description, string value)
        {
            description = GetCsvSafeValue(description);
            value = GetCsvSafeValue(value);

            if (description == null)
            {
                return string.Format("{0},{1}", position, value);
            }
            return string.Format("{0},{1},{2}", position, description, value);
        }

        /// <summary>
        /// Quotes a value for CSV. Null stays null and inner quotes are doubled. The result is
        /// wrapped in quotes when it contains CR, LF, a comma or a quote, or when it arrived
        /// already quoted. An empty string is returned unchanged.
        /// </summary>
        private static string GetCsvSafeValue(string originalValue)
        {
            if (originalValue == null)
                return null;

            // A value counts as already quoted only when it starts and ends with a quote and is
            // longer than two characters, so a bare pair of quotes is kept as content. Trim strips
            // every leading and trailing quote, not just one pair: two quotes, a, two quotes loses
            // all four and is written as a single quoted a.
            bool isEnclosedByQuote = originalValue.StartsWith("\"") && originalValue.EndsWith("\"") && originalValue.Length > 2;
            string trimmedContent = isEnclosedByQuote ? originalValue.Trim('\"') : originalValue;

            // Doubling happens after trimming, so quotes inside the text survive as doubled pairs:
            // ab"c becomes ab""c, which is then wrapped to give "ab""c".
            trimmedContent = trimmedContent.Replace("\"", "\"\"");

            bool mustEnclosedByQuote = (trimmedContent.Contains("\r") || trimmedContent.Contains("\n") || trimmedContent.Contains(",") || trimmedContent.Contains("\""));

            // Formatted
            if (isEnclosedByQuote || mustEnclosedByQuote)
                return "\"" + trimmedContent + "\"";

            // Raw Value
            return trimmedContent;
        }
        #endregion
    }
}
