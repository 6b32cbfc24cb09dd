/*
 * Converts between a text form of XML call parameters (an optional quoted task path with an
 * optional [R] flag, then a quoted XPath) and three properties. The string constructor splits the
 * input and matches each part against the static patterns. ToString rebuilds the @XML(...) form,
 * and returns an empty string when XPath is empty.
 */
using System.Text;
using System.Text.RegularExpressions;

namespace Almevan.Shared {
	public class FunctionCallerXMLParameters {
		#region Serialized Fields
		public const string FUNCTION_GROUP_TASK = "Task";
		public const string FUNCTION_GROUP_USE_ACK = "UseAck";
		public const string FUNCTION_USE_ACK = "R";
		public const string FUNCTION_GROUP_X_PATH = "XPath";
		#endregion

		#region Constructors
		public FunctionCallerXMLParameters() { }

		public FunctionCallerXMLParameters(FunctionCallerTaskPath taskPath, bool useAck, string xPath) {
			TaskPath = taskPath;
			UseAck = useAck;
			XPath = xPath;
		}

		public FunctionCallerXMLParameters(string parameterString) {
			parameterString = parameterString ?? string.Empty;
			// Splits only on commas followed by an even number of quotes up to the end, so a comma
			// inside quotes stays in its part: "a,b","c" yields two parts.
			var userInput = Regex.Split(parameterString, @",(?=(?:[^""]*""[^""]*"")*[^""]*$)");
			var taskPathParameter = userInput.Length == 2 ? userInput[0] : string.Empty;
			// A single part is read as the XPath alone; three or more parts leave every property
			// at its default.
			var messageTypeParameter = userInput.Length == 2 ? userInput[1] : userInput.Length == 1 ? userInput[0] : string.Empty;

			if (!string.IsNullOrEmpty(taskPathParameter)) {
				var match = Regex.Match(taskPathParameter, PATTERN_PARAMETER_TASK_PATH);
				if (match.Success) {
					TaskPath = new FunctionCallerTaskPath(match.Groups[FUNCTION_GROUP_TASK].Value);
					// Example: "a.b"[R],"/x" gives task a.b, UseAck true and XPath /x. An absent
					// or empty [] leaves UseAck false.
					UseAck = match.Groups[FUNCTION_GROUP_USE_ACK].Value == FUNCTION_USE_ACK;
				}
			}
			if (!string.IsNullOrEmpty(messageTypeParameter)) {
				var match = Regex.Match(messageTypeParameter, PATTERN_PARAMETER_X_PATH);
				if (match.Success) {
					XPath = match.Groups[FUNCTION_GROUP_X_PATH].Value;
				}
			}
		}
		#endregion

		#region Properties
		private FunctionCallerTaskPath _taskPath;
		public FunctionCallerTaskPath TaskPath {
			// Creates an empty path on first read, so the getter never returns null.
			get { if (_taskPath == null) { _taskPath = new FunctionCallerTaskPath(); } return _taskPath; }
			set { _taskPath = value; }
		}
		public bool UseAck { get; set; }
		public string XPath { get; set; }
		#endregion

		#region Regex
		/// <summary>
		/// Neither pattern is anchored, so the first quoted run in a part is used and surrounding
		/// text is ignored.
		/// </summary>
		public static string PATTERN_PARAMETER_TASK_PATH = string.Format(@"(?:""(?<{0}>[^""]+)"")(?:\[(?<{1}>{2})?\])?", FUNCTION_GROUP_TASK, FUNCTION_GROUP_USE_ACK, FUNCTION_USE_ACK);
		public static string PATTERN_PARAMETER_X_PATH = string.Format(@"(?:""(?<{0}>[^""]+)"")", FUNCTION_GROUP_X_PATH);
		#endregion

		#region Methods
		public override string ToString() {
			var result = new StringBuilder();
			if (!string.IsNullOrEmpty(XPath)) {
				var addParameterSeparatorIfMoreParameter = false;
				result.AppendFormat("@{0}(", "XML");
				if (TaskPath.IsSet) {
					result.AppendFormat("\"{0}\"", TaskPath);
					addParameterSeparatorIfMoreParameter = true;
				}
				if (UseAck) {
					result.AppendFormat("[{0}]", FUNCTION_USE_ACK);
					addParameterSeparatorIfMoreParameter = true;
				}
				// The comma goes before the XPath only when a task path or the flag was written.
				if (addParameterSeparatorIfMoreParameter) {
					result.Append(',');
				}
				result.AppendFormat("\"{0}\")", XPath);
			}
			return result.ToString();
		}
		#endregion
	}
}
