/*
 * Converts between HL7 position strings such as PID[2].3[1].4 and their parts, checks segment
 * names, and turns a character range selected in a message into a MessageSelectionArgs. The
 * position builders all funnel into the six-argument GetPositionFromSubComponent, while
 * GetHL7FieldFromPosition parses in the other direction with a shared regular expression.
 * CreateMessageSelectionArgs writes the message out as text and narrows the selection from segment
 * down to sub-component through HL7MessageReader. It then resolves the matching segment, field,
 * component and table definitions in the specification to build a readable description. Nothing is
 * kept between calls.
 */
using Almevan.Shared.HL7.Message;
using Almevan.Shared.HL7.Specification;
using Almevan.Shared.Table;
using Almevan.Shared.Util;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;

namespace Almevan.Shared.HL7
{
	public static class HL7Util
	{
		public static HL7Field GetHL7FieldFromPosition(string position)
		{
			// The position is wrapped in double quotes before matching, so the pattern sees it in
			// quoted form.
			Match match = Regex.Match(String.Format("\"{0}\"", position), FunctionCallerHL7Parameters.PATTERN_PARAMETER_HL7_FIELD);
			if (match.Success)
			{
				string segment = match.Groups["Segment"].Value;
				// A group that captured nothing has an empty Value, so an absent repetition or
				// deeper level comes back as the fallback -1 given to TryParseInt.
				int segmentRep = FormatUtil.TryParseInt(match.Groups["SegmentRepetition"].Value, -1);
				int field = FormatUtil.TryParseInt(match.Groups["Field"].Value, -1);
				int fieldRep = FormatUtil.TryParseInt(match.Groups["FieldRepetition"].Value, -1);
				int component = FormatUtil.TryParseInt(match.Groups["Component"].Value, -1);
				int subComponent = FormatUtil.TryParseInt(match.Groups["SubComponent"].Value, -1);
				return new HL7Field(segment, segmentRep, field, fieldRep, component, subComponent);
			}
			// Input that does not match yields a default HL7Field, not null.
			return new HL7Field();
		}

		public static string GetPositionFromHL7Field(HL7Field hl7Field)
		{
			return GetPositionFromSubComponent(hl7Field.Segment, hl7Field.SegmentRepetition, hl7Field.Field, hl7Field.FieldRepetition, hl7Field.Component, hl7Field.SubComponent);
		}

		public static string GetPositionFromField(string segment, int? field)
		{
			return GetPositionFromField(segment, null, field, null);
		}

		public static string GetPositionFromField(string segment, int? segmentRepetition, int? field, int? fieldRepetition)
		{
			return GetPositionFromSubComponent(segment, segmentRepetition, field, fieldRepetition, null, null);
		}

		public static string GetPositionFromComponent(string segment, int? field, int? component)
		{
			return GetPositionFromComponent(segment, null, field, null, component);
		}

		public static string GetPositionFromComponent(string segment, int? segmentRepetition, int? field, int? fieldRepetition, int? component)
		{
			return GetPositionFromSubComponent(segment, segmentRepetition, field, fieldRepetition, component, null);
		}

		public static string GetPositionFromSubComponent(string segment, int? field, int? component, int? subComponent)
		{
			return GetPositionFromSubComponent(segment, null, field, null, component, subComponent);
		}

		/// <summary>
		/// Builds "segment[segRep].field[fieldRep].component.subComponent", dropping each part that
		/// is null or not positive. For example ("PID", 2, 3, 1, 4, 0) gives "PID[2].3[1].4", and
		/// ("PID", null, 3, null, null, 5) gives "PID.3", because a sub-component is only written
		/// under a positive component.
		/// </summary>
		public static string GetPositionFromSubComponent(string segment, int? segmentRepetition, int? field, int? fieldRepetition, int? component, int? subComponent)
		{
			if (!String.IsNullOrEmpty(segment))
			{
				segment = ((segmentRepetition.HasValue && segmentRepetition.Value > 0) ? String.Format("{0}[{1}]", segment, segmentRepetition.Value) : segment);
				// field is nullable, and a null field compares false here, so a null or
				// non-positive field returns the segment alone and ignores the component and
				// sub-component.
				if (field > 0)
				{
					string field_str = (fieldRepetition.HasValue && fieldRepetition.Value > 0) ? String.Format("{0}[{1}]", field, fieldRepetition.Value) : field.ToString();
					if (component.HasValue && component.Value > 0)
					{
						if (subComponent.HasValue && subComponent.Value > 0)
						{
							return String.Format("{0}.{1}.{2}.{3}", segment, field_str, component, subComponent);
						}
						return String.Format("{0}.{1}.{2}", segment, field_str, component);
					}
					return String.Format("{0}.{1}", segment, field_str);
				}
				return segment;
			}
			// A null or empty segment yields an empty string whatever the other arguments are.
			return String.Empty;
		}

		/// <summary>
		/// ("CE", 2) gives "CE.2". A null or non-positive component gives just "CE", and an empty
		/// data type gives an empty string.
		/// </summary>
		public static string GetPositionFromDataTypeComponent(string dataType, int? component)
		{
			if (!String.IsNullOrEmpty(dataType))
			{
				if (component.HasValue && component.Value > 0)
				{
					return String.Format("{0}.{1}", dataType, component);
				}
				return dataType;
			}
			return String.Empty;
		}

		public static bool IsValidSegment(string segment)
		{
			// Accepts an uppercase letter followed by two or three uppercase letters or digits, so
			// "PID" and "ZAB1" pass while "pid", "1AB" and "PIDXX" fail.
			return !String.IsNullOrEmpty(segment) && Regex.IsMatch(segment, "^[A-Z][A-Z0-9]{2,3}$");
		}

		/// <summary>
		/// startPositionMessage and endPositionMessage are the selected character range in the
		/// written message text. The index argument is overwritten by each reader call's out value,
		/// so the caller's value only reaches MessageIndex.
		/// </summary>
		public static MessageSelectionArgs CreateMessageSelectionArgs(Message.Message message, int index, int startPositionMessage, int endPositionMessage, int messageStartPosition, LibraryDocument specificationDocument, SpecificationDefinition specificationDefinition)
		{
			MessageSelectionArgs messageSelectionArgs = new MessageSelectionArgs();
			// The delimiter change below applies to this new Message instance, and that instance
			// is the one stored in the result.
			message = new Message.Message(message);
			message.EndOfLineDelimiter = "\n";
			messageSelectionArgs.Message = message;
			messageSelectionArgs.MessageIndex = index;
			messageSelectionArgs.MessageStartPosition = messageStartPosition;
			// Each delimiter string must be non-empty, because only its first character is read
			// and an empty string would throw here.
			char fieldDelimiter = messageSelectionArgs.Message.FieldDelimiter[0];
			char componentDelimiter = messageSelectionArgs.Message.ComponentDelimiter[0];
			char subComponentDelimiter = messageSelectionArgs.Message.SubComponentDelimiter[0];
			char repeatDelimiter = messageSelectionArgs.Message.RepeatDelimiter[0];
			char escapeDelimiter = messageSelectionArgs.Message.EscapeDelimiter[0];
			// The text written here is what the reader calls below search, so selection offsets
			// are measured against this "\n"-delimited form.
			string string_msg = HL7MessageWriter.WriteHL7Message(messageSelectionArgs.Message);
			messageSelectionArgs.MessageContent = string_msg;
			int start = startPositionMessage;
			int end = endPositionMessage;
			List<Segment> segments = HL7MessageReader.GetSelectedSegmentsInMessages(new List<Message.Message>
			{
				message
			}, string_msg, ref start, ref end, out index);
			// Each level only runs if the reader found something and returned a non-negative,
			// ordered range that starts at or before the previous offset. This keeps every
			// Substring argument below non-negative.
			if (segments != null && segments.Count > 0 && start >= 0 && end >= start && startPositionMessage >= start)
			{
				messageSelectionArgs.SegmentObject = segments[0];
				messageSelectionArgs.Segment = segments[0].Name;
				messageSelectionArgs.SegmentIndex = (messageSelectionArgs.Message.Segments != null) ? messageSelectionArgs.Message.Segments.IndexOf(messageSelectionArgs.SegmentObject) : -1;
				// Trims the working text by the distance between the selected start and the
				// segment start before the field search.
				string_msg = string_msg.Substring(startPositionMessage - start);
				int fieldStart = start;
				int fieldEnd = end;
				List<Field> fields = HL7MessageReader.GetSelectedFieldsInSegments(segments, string_msg, fieldDelimiter, repeatDelimiter, escapeDelimiter, ref fieldStart, ref fieldEnd, out index);
				if (fields != null && fields.Count > 0 && fieldStart >= 0 && fieldEnd >= fieldStart && start >= fieldStart)
				{
					messageSelectionArgs.FieldObject = fields[0];
					messageSelectionArgs.Field = messageSelectionArgs.FieldObject.Position;
					messageSelectionArgs.Content = HL7MessageWriter.WriteField(messageSelectionArgs.FieldObject, fieldDelimiter.ToString(), message.CharacterEncoding);
					messageSelectionArgs.FieldIndex = (messageSelectionArgs.SegmentObject.Fields != null) ? messageSelectionArgs.SegmentObject.Fields.IndexOf(messageSelectionArgs.FieldObject) : -1;
					// Counts consecutive same-named fields backwards from the selected one, itself
					// included. With field names [A, B, B, B], selecting index 2 gives 2, and
					// selecting index 1 gives 1. A field whose name does not repeat is reset to 0,
					// so 0 means "not repeated". If the field is not found, FieldIndex is -1 and
					// the count stays 0.
					messageSelectionArgs.FieldRepetition = 0;
					if (messageSelectionArgs.SegmentObject.Fields != null)
					{
						List<Field> segmentFields = messageSelectionArgs.SegmentObject.Fields;
						for (int i = messageSelectionArgs.FieldIndex; i >= 0 && segmentFields[i].Name == messageSelectionArgs.FieldObject.Name; i--)
						{
							messageSelectionArgs.FieldRepetition++;
						}
						int nextIndex = messageSelectionArgs.FieldIndex + 1;
						if (messageSelectionArgs.FieldRepetition == 1 && (nextIndex >= segmentFields.Count || segmentFields[nextIndex].Name != messageSelectionArgs.FieldObject.Name))
						{
							messageSelectionArgs.FieldRepetition = 0;
						}
					}
					string_msg = string_msg.Substring(start - fieldStart);
					int componentStart = fieldStart;
					int componentEnd = fieldEnd;
					List<Component> components = HL7MessageReader.GetSelectedComponentsInFields(fields, string_msg, fieldDelimiter, repeatDelimiter, componentDelimiter, escapeDelimiter, ref componentStart, ref componentEnd, out index);
					if (components != null && components.Count > 0 && componentStart >= 0 && componentEnd >= componentStart && fieldStart >= componentStart)
					{
						// Component and its content are only set when the selection falls in a
						// single component. The sub-component search still runs when several were
						// returned.
						if (components.Count == 1)
						{
							messageSelectionArgs.ComponentObject = components[0];
							// index is the reader's zero-based position, so it is stored
							// one-based.
							messageSelectionArgs.Component = index + 1;
							messageSelectionArgs.Content = HL7MessageWriter.WriteComponent(messageSelectionArgs.ComponentObject, message.CharacterEncoding);
						}
						string_msg = string_msg.Substring(fieldStart - componentStart);
						int subComponentStart = componentStart;
						int subComponentEnd = componentEnd;
						List<SubComponent> subComponents = HL7MessageReader.GetSelectedSubComponentsInComponents(components, string_msg, fieldDelimiter, repeatDelimiter, componentDelimiter, subComponentDelimiter, escapeDelimiter, ref subComponentStart, ref subComponentEnd, out index);
						if (subComponents != null && subComponents.Count == 1)
						{
							messageSelectionArgs.SubComponentObject = subComponents[0];
							messageSelectionArgs.SubComponent = index + 1;
							// Content is overwritten at each deeper level, so it ends up holding
							// the text of the innermost single selection: field, then component,
							// then sub-component value.
							messageSelectionArgs.Content = messageSelectionArgs.SubComponentObject.Value ?? string.Empty;
						}
					}
				}
			}
			string tableEntryDescription = string.Empty;
			// The description starts from the position text and gains names, content and a table
			// description as later steps succeed.
			string text = messageSelectionArgs.Position;
			messageSelectionArgs.SpecificationDocument = specificationDocument;
			messageSelectionArgs.SpecificationDefinition = specificationDefinition;
			if (specificationDefinition != null)
			{
				string segmentName = messageSelectionArgs.Segment;
				if (messageSelectionArgs.Message != null)
				{
					MessageDefinition messageDefinition = messageSelectionArgs.MessageDefinition = specificationDefinition.GetMessage(messageSelectionArgs.Message.Name);
					// Collects every specification segment key whose SegmentId or key equals the
					// selected segment name.
					List<string> segmentNames = (specificationDefinition.Segments != null && specificationDefinition.Segments.Count > 0) ? (from s in specificationDefinition.Segments.Where((KeyValuePair<string, SegmentDefinition> s) => (!string.IsNullOrEmpty(s.Value.SegmentId) && s.Value.SegmentId.Equals(segmentName)) || s.Key.Equals(segmentName))
					select s.Key).ToList() : new List<string>();
					// With several candidates, the first one in the message definition's
					// segment-link order wins. If no link matches, or there is no message
					// definition, the raw segment name is kept. With no candidates at all it is
					// kept as well.
					if (segmentNames.Count > 1 && messageDefinition != null)
					{
						List<SegmentLink> allSegmentLink = messageDefinition.GetAllSegmentLink();
						if (allSegmentLink.Count > 0)
						{
							IEnumerable<SegmentLink> segmentLinksOfName = allSegmentLink.Where((SegmentLink s) => segmentNames.Contains(s.Name));
							if (segmentLinksOfName.Count() > 0)
							{
								segmentName = segmentLinksOfName.First().Name;
							}
						}
					}
					else if (segmentNames.Count == 1)
					{
						segmentName = segmentNames[0];
					}
				}
				SegmentDefinition segment = messageSelectionArgs.SegmentDefinition = specificationDefinition.GetSegment(segmentName);
				// Field, Component and SubComponent are one-based. A missing value becomes -1 and
				// skips that level of lookup.
				int fieldIndex = messageSelectionArgs.Field.GetValueOrDefault() - 1;
				if (segment != null && segment.FieldReferences != null && fieldIndex > -1 && fieldIndex < segment.FieldReferences.Count)
				{
					FieldLink fieldLink = messageSelectionArgs.FieldLink = segment.FieldReferences[fieldIndex];
					text = string.Format("{0} {1}", messageSelectionArgs.Position, fieldLink.Name);
					// tableId is taken from the deepest link reached, so a component or
					// sub-component table replaces the field's table.
					string tableId = fieldLink.Table;
					FieldDefinition fieldDefinition = messageSelectionArgs.FieldDefinition = specificationDefinition.GetField(fieldLink.DataType);
					int componentIndex = messageSelectionArgs.Component.GetValueOrDefault() - 1;
					if (fieldDefinition != null && fieldDefinition.FieldReferences != null && componentIndex > -1 && componentIndex < fieldDefinition.FieldReferences.Count)
					{
						FieldLink componentLink = messageSelectionArgs.ComponentLink = fieldDefinition.FieldReferences[componentIndex];
						text = string.Format("{0} > {1}", text, componentLink.Name);
						tableId = componentLink.Table;
						FieldDefinition componentDefinition = messageSelectionArgs.ComponentDefinition = specificationDefinition.GetField(componentLink.DataType);
						int subComponentIndex = messageSelectionArgs.SubComponent.GetValueOrDefault() - 1;
						if (componentDefinition != null && componentDefinition.FieldReferences != null && subComponentIndex > -1 && subComponentIndex < componentDefinition.FieldReferences.Count)
						{
							FieldLink subComponentLink = messageSelectionArgs.SubComponentLink = componentDefinition.FieldReferences[subComponentIndex];
							text = string.Format("{0} > {1}", text, subComponentLink.Name);
							tableId = subComponentLink.Table;
							messageSelectionArgs.SubComponentDefinition = specificationDefinition.GetField(subComponentLink.DataType);
						}
					}
					if (!string.IsNullOrEmpty(tableId))
					{
						TableMetadata tableMetadata = messageSelectionArgs.TableMetadata = specificationDefinition.GetTableMetadataById(tableId);
						Table.Table table = messageSelectionArgs.Table = ((tableMetadata != null) ? tableMetadata.Table : null);
						if (!string.IsNullOrEmpty(messageSelectionArgs.Content))
						{
							// Matches the first table entry whose Value equals Content exactly. No
							// match leaves the description empty.
							TableEntry tableEntry = messageSelectionArgs.TableEntry = ((table != null && table.Entries != null) ? table.Entries.FirstOrDefault((TableEntry p) => p.Value == messageSelectionArgs.Content) : null);
							tableEntryDescription = ((tableEntry != null) ? tableEntry.Description : string.Empty);
						}
					}
				}
			}
			// For example, a field link named "Sex" with content "F" and an entry described as
			// "Female" produces "<position> Sex = F (Female)". Without content, the text is only
			// the position and names.
			if (!string.IsNullOrEmpty(messageSelectionArgs.Content))
			{
				text = text + " = " + messageSelectionArgs.Content;
				if (!string.IsNullOrEmpty(tableEntryDescription))
				{
					text = string.Format("{0} ({1})", text, tableEntryDescription);
				}
			}
			messageSelectionArgs.Text = text;
			return messageSelectionArgs;
		}
	}
}
