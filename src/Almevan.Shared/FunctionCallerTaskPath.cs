/*
 * Splits a "scenario/action/task" path into its three parts and joins them back. The constructor
 * peels sections from the end of the path, and ToString always uses '/' between the parts.
 */
using System.Text;

namespace Almevan.Shared {
	public class FunctionCallerTaskPath {
		#region Serialized Fields
		public static char[] PATH_DELIMITERS = new[] { '/', '\\' };
		#endregion

		#region Constructors
		public FunctionCallerTaskPath() { }

		public FunctionCallerTaskPath(string taskPath) {
			// The order matters because each call removes the section it returns: "S/A/T" gives
			// Task T, then Action A, then Scenario S. "A/T" leaves Scenario null, and any section
			// before the third from the end, as in "X/S/A/T", is dropped.
			Task = ExtractLastTaskPathSection(ref taskPath);
			Action = ExtractLastTaskPathSection(ref taskPath);
			Scenario = ExtractLastTaskPathSection(ref taskPath);
		}

		public FunctionCallerTaskPath(string scenario, string action, string task) {
			Scenario = scenario;
			Action = action;
			Task = task;
		}
		#endregion

		#region Properties
		public string Scenario { get; set; }
		public string Action { get; set; }
		public string Task { get; set; }
		public bool IsSet { get { return !string.IsNullOrEmpty(Task); } }
		#endregion

		#region Methods
		public override string ToString() {
			var result = new StringBuilder();
			result.Append(Task);
			if (!string.IsNullOrEmpty(Action)) {
				// Action and Scenario are prepended only when Action is set, so a Scenario with no
				// Action is omitted from the output.
				result.Insert(0, PATH_DELIMITERS[0]);
				result.Insert(0, Action);
				if (!string.IsNullOrEmpty(Scenario)) {
					result.Insert(0, PATH_DELIMITERS[0]);
					result.Insert(0, Scenario);
				}
			}
			return result.ToString();
		}

		private static string ExtractLastTaskPathSection(ref string path) {
			string lastSection = null;
			if (!string.IsNullOrEmpty(path)) {
				var lastCharIndex = path.Length - 1;
				var lastIndexOfPathDelimiter = path.LastIndexOfAny(PATH_DELIMITERS);
				// A path with no delimiter is consumed whole and becomes empty, so the calls after
				// it return null.
				if (lastIndexOfPathDelimiter == -1) {
					lastSection = path;
					path = string.Empty;
				} else if (lastIndexOfPathDelimiter < lastCharIndex) {
					lastSection = path.Substring(lastIndexOfPathDelimiter + 1);
					path = path.Substring(0, lastIndexOfPathDelimiter);
				}
			}
			return lastSection;
		}
		#endregion		
	}
}
