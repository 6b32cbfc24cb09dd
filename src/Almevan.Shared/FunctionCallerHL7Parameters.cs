/*
 * Parses and rebuilds the parameter text of an HL7 function call, made of an optional quoted task
 * path with a bracketed ack flag and message index, and a quoted HL7 field address. The string
 * constructor splits the text on commas and applies the two regexes, whose named groups come from
 * the constants above. ToString turns the parsed values back into the "@HL7(...)" form, and any
 * int left at -1 is treated as not specified and omitted.
 */
using Almevan.Shared.Util;
using System.Text;
using System.Text.RegularExpressions;

namespace Almevan.Shared {
	public class FunctionCallerHL7Parameters {
		#region Serialized Fields
		public const string STRINGVALUE_NOT_SPECIFIED = "-";
		public const int INTVALUE_NOT_SPECIFIED = -1;
		public const string FUNCTION_GROUP_TASK = "Task";
		public const string FUNCTION_GROUP_USE_ACK = "UseAck";
		public const string FUNCTION_GROUP_MESSAGE_INDEX = "MsgIndex";
		public const string FUNCTION_USE_ACK = "R";
		public const string FUNCTION_GROUP_HL7_FIELD = "HL7Field";
		public const string FUNCTION_GROUP_SEGMENT = "Segment";
		public const string FUNCTION_GROUP_SEGMENT_REPETITION = "SegmentRepetition";
		public const string FUNCTION_GROUP_FIELD = "Field";
		public const string FUNCTION_GROUP_FIELD_REPETITION = "FieldRepetition";
		public const string FUNCTION_GROUP_COMPONENT = "Component";
		public const string FUNCTION_GROUP_SUB_COMPONENT = "SubComponent";
		/// <summary>
		/// Matches a letter followed by two or three letters or digits, so a segment name has three
		/// or four characters, such as "PID".
		/// </summary>
		public const string PATTERN_SEGMENT = @"[A-Za-z][A-Za-z\d]{2,3}";
		#endregion

		#region Constructors
		public FunctionCallerHL7Parameters() { }

		public FunctionCallerHL7Parameters(FunctionCallerTaskPath taskPath, bool useAck, int messageIndex, string segment, int segmentRepetition, int field, int fieldRepetition, int component, int subComponent) {
			TaskPath = taskPath;
			UseAck = useAck;
			MessageIndex = messageIndex;
			Segment = segment;
			SegmentRepetition = segmentRepetition;
			Field = field;
			FieldRepetition = fieldRepetition;
			Component = component;
			SubComponent = subComponent;
		}

		public FunctionCallerHL7Parameters(string parameterString) {
			// Only this constructor starts MessageIndex at -1; the parameterless one leaves it at
			// 0.
			MessageIndex = INTVALUE_NOT_SPECIFIED;
			parameterString = parameterString ?? string.Empty;
			// Two parts mean "task path, field"; one part is taken as the field alone. Three or
			// more parts leave both strings empty, so nothing is parsed. Splitting is done on
			// every comma, including commas inside quotes.
			var userInput = parameterString.Split(new char[] { ',' });
			var taskPathParameter = userInput.Length == 2 ? userInput[0] : string.Empty;
			var hl7FieldParameter = userInput.Length == 2 ? userInput[1] : userInput.Length == 1 ? userInput[0] : string.Empty;

			if (!string.IsNullOrEmpty(taskPathParameter)) {
				// The pattern is not anchored, so Regex.Match accepts the first match found
				// anywhere in the text. For "\"S/A/T\"[R2]" this gives the path S/A/T, UseAck true
				// and MessageIndex 2.
				var match = Regex.Match(taskPathParameter, PATTERN_PARAMETER_TASK_PATH);
				if (match.Success) {
					TaskPath = new FunctionCallerTaskPath(match.Groups[FUNCTION_GROUP_TASK].Value);
					UseAck = match.Groups[FUNCTION_GROUP_USE_ACK].Value == FUNCTION_USE_ACK;
					MessageIndex = match.Groups[FUNCTION_GROUP_MESSAGE_INDEX].Value.TryParseInt(INTVALUE_NOT_SPECIFIED);
				}
			}
			if (!string.IsNullOrEmpty(hl7FieldParameter)) {
				var match = Regex.Match(hl7FieldParameter, PATTERN_PARAMETER_HL7_FIELD);
				if (match.Success) {
					Segment = match.Groups[FUNCTION_GROUP_SEGMENT].Value;
					// Groups that are absent yield empty values, so repetitions fall back to 1 and
					// the other numbers to -1. For "\"PID[2].3.4\"" this gives Segment PID,
					// SegmentRepetition 2, Field 3, FieldRepetition 1, Component 4 and
					// SubComponent -1.
					SegmentRepetition = match.Groups[FUNCTION_GROUP_SEGMENT_REPETITION].Value.TryParseInt(1);
					Field = match.Groups[FUNCTION_GROUP_FIELD].Value.TryParseInt(INTVALUE_NOT_SPECIFIED);
					FieldRepetition = match.Groups[FUNCTION_GROUP_FIELD_REPETITION].Value.TryParseInt(1);
					Component = match.Groups[FUNCTION_GROUP_COMPONENT].Value.TryParseInt(INTVALUE_NOT_SPECIFIED);
					SubComponent = match.Groups[FUNCTION_GROUP_SUB_COMPONENT].Value.TryParseInt(INTVALUE_NOT_SPECIFIED);
				}
			}
		}
		#endregion

		#region Properties
		private FunctionCallerTaskPath _taskPath;
		public FunctionCallerTaskPath TaskPath {
			// Created on first read, so ToString and callers can check TaskPath.IsSet without a
			// null check.
			get { if (_taskPath == null) { _taskPath = new FunctionCallerTaskPath(); } return _taskPath; }
			set { _taskPath = value; }
		}
		public bool UseAck { get; set; }
		public int MessageIndex { get; set; }
		public string Segment { get; set; }
		public int SegmentRepetition { get; set; }
		public int Field { get; set; }
		public int FieldRepetition { get; set; }
		public int Component { get; set; }
		public int SubComponent { get; set; }
		#endregion

		#region Regex
		/// <summary>
		/// The task path must be wrapped in double quotes. The optional bracket may hold "R",
		/// digits, both or neither; an empty "[]" also matches and leaves both groups empty.
		/// </summary>
		public static string PATTERN_PARAMETER_TASK_PATH = string.Format(@"(?:""(?<{0}>[^""]+)"")(?:\[(?<{1}>{2})?(?<{3}>[0-9]+)?\])?", FUNCTION_GROUP_TASK, FUNCTION_GROUP_USE_ACK, FUNCTION_USE_ACK, FUNCTION_GROUP_MESSAGE_INDEX);
		/// <summary>
		/// The field address must be quoted and nests as
		/// segment[rep].field[rep].component.subcomponent. Each later part is optional and can
		/// appear only after the part before it.
		/// </summary>
		public static string PATTERN_PARAMETER_HL7_FIELD = string.Format(@"(?:""(?<{0}>(?<{1}>{2})(?:\[(?<{3}>[0-9]+)\])?(?:\.(?<{4}>[0-9]+)(?:\[(?<{5}>[0-9]+)\])?)?(?:\.(?<{6}>[0-9]+))?(?:\.(?<{7}>[0-9]+))?)"")", FUNCTION_GROUP_HL7_FIELD, FUNCTION_GROUP_SEGMENT, PATTERN_SEGMENT, FUNCTION_GROUP_SEGMENT_REPETITION, FUNCTION_GROUP_FIELD, FUNCTION_GROUP_FIELD_REPETITION, FUNCTION_GROUP_COMPONENT, FUNCTION_GROUP_SUB_COMPONENT);
		#endregion

		#region Methods
		public override string ToString() {
			var result = new StringBuilder();
			// Without a usable segment the result is an empty string, even if a task path is set.
			if (!string.IsNullOrEmpty(Segment) && Segment != STRINGVALUE_NOT_SPECIFIED) {
				var addParameterSeparatorIfMoreParameter = false;
				result.AppendFormat("@{0}(", "HL7");
				if (TaskPath.IsSet) {
					result.AppendFormat("\"{0}\"", TaskPath);
					addParameterSeparatorIfMoreParameter = true;
				}
				// UseAck true with MessageIndex 3 gives "[R3]". A comma follows whenever a path or
				// a bracket was written, so "[R]" without a path gives "@HL7([R],\"PID\")".
				if (UseAck || MessageIndex != INTVALUE_NOT_SPECIFIED) {
					result.Append("[");
					if (UseAck) {
						result.Append(FUNCTION_USE_ACK);
					}
					if (MessageIndex != INTVALUE_NOT_SPECIFIED) {
						result.Append(MessageIndex);
					}
					result.Append("]");
					addParameterSeparatorIfMoreParameter = true;
				}
				if (addParameterSeparatorIfMoreParameter) {
					result.Append(',');
				}
				result.AppendFormat("\"{0}", Segment);
				// A repetition of 1 or less is left out, because parsing treats a missing
				// repetition as 1.
				if (SegmentRepetition > 1) {
					result.AppendFormat("[{0}]", SegmentRepetition);
				}
				if (Field != INTVALUE_NOT_SPECIFIED) {
					result.AppendFormat(".{0}", Field);
					if (FieldRepetition > 1) {
						result.AppendFormat("[{0}]", FieldRepetition);
					}
					// A component is written only under a set field, and a subcomponent only under
					// a set component, which mirrors the nesting the parse pattern allows.
					if (Component != INTVALUE_NOT_SPECIFIED) {
						result.AppendFormat(".{0}", Component);
						if (SubComponent != INTVALUE_NOT_SPECIFIED) {
							result.AppendFormat(".{0}", SubComponent);
						}
					}
				}
				result.Append("\")");
			}
			return result.ToString();
		}
		#endregion
	}
}
