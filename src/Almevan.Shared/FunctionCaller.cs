/*
 * Defines the @Name(parameters) call syntax matched in expressions, builds slash-separated task
 * paths, and reduces index expressions such as @Last()-1 to one number. Everything is static, and
 * the two pattern strings are composed from the name constants when the type is initialized.
 */
using System;
using System.Text;
using System.Text.RegularExpressions;
using Almevan.Shared.Util;

namespace Almevan.Shared {

    public class FunctionCallerException : Exception {

        public FunctionCallerException(string message) : base(message) {
        }
    }


    public class FunctionCaller {
        public const string FUNCTION_GROUP_FUNCTION_NAME = "FunctionName";
        public const string FUNCTION_GROUP_PARAMETERS = "Parameters";
        public const string FUNCTION_NAME_HL7 = "HL7";
        public const string FUNCTION_NAME_XML = "XML";
        public const string FUNCTION_NAME_JSON = "JSON";
        public const string FUNCTION_NAME_DATASET = "DataSet";
        public const string FUNCTION_NAME_VALUE = "Value";
        public const string FUNCTION_NAME_COUNT = "Count";
        public const string FUNCTION_NAME_LIST = "List";
        public const string FUNCTION_NAME_LAST = "Last";
        public const string FUNCTION_NAME_ENCODE_BASE_64 = "EncodeBase64";
        public const string FUNCTION_NAME_CONVERT_DATE_TIME = "ConvertDateTime";
        public const char FUNCTION_PARAMETER_DELIMITER = ',';
        public const string PATTERN_INDEX_PARAMETER_NUMBER = "Number";
        public const string PATTERN_INDEX_PARAMETER_OPERATOR = "Operator";

        /// <summary>
        /// Matches one run of digits with an optional trailing + or -, which is the operator that
        /// applies to the next number.
        /// </summary>
        public static string PATTERN_INDEX_PARAMETER = string.Format(@"((?<{0}>[0-9]+)(?<{1}>[-+])?)", PATTERN_INDEX_PARAMETER_NUMBER, PATTERN_INDEX_PARAMETER_OPERATOR);
        /// <summary>
        /// Matches @, one of the ten function names and a parenthesized argument list;
        /// double-quoted text in the list may contain a closing parenthesis, while outside quotes
        /// the first one ends the match.
        /// </summary>
        public static string PATTERN_FUNCTION = string.Format(@"@(?<{0}>(?:{1})|(?:{2})|(?:{3})|(?:{4})|(?:{5})|(?:{6})|(?:{7})|(?:{8})|(?:{9})|(?:{10}))\((?<{11}>(?:(?:""[^""]*"")|[^\)])*)\)", FUNCTION_GROUP_FUNCTION_NAME, FUNCTION_NAME_HL7, FUNCTION_NAME_XML, FUNCTION_NAME_JSON, FUNCTION_NAME_DATASET, FUNCTION_NAME_VALUE, FUNCTION_NAME_COUNT, FUNCTION_NAME_LIST, FUNCTION_NAME_LAST, FUNCTION_NAME_ENCODE_BASE_64, FUNCTION_NAME_CONVERT_DATE_TIME, FUNCTION_GROUP_PARAMETERS);

        public static string GetTaskPath(string scenarioName) {
            return GetTaskPath(scenarioName, string.Empty);
        }

        public static string GetTaskPath(string scenarioName, string actionName) {
            return GetTaskPath(scenarioName, actionName, string.Empty);
        }

        /// <summary>
        /// Each level is appended only when every level before it is non-empty, so (A, B, C) gives
        /// A/B/C, (A, B, empty) gives A/B/, and an empty scenario gives an empty string whatever
        /// follows.
        /// </summary>
        public static string GetTaskPath(string scenarioName, string actionName, string taskName) {
            StringBuilder taskPath = new StringBuilder();
            if (!string.IsNullOrEmpty(scenarioName)) {
                taskPath.AppendFormat("{0}/", scenarioName);
                if (!string.IsNullOrEmpty(actionName)) {
                    taskPath.AppendFormat("{0}/", actionName);
                    if (!string.IsNullOrEmpty(taskName)) {
                        taskPath.Append(taskName);
                    }
                }
            }
            return taskPath.ToString();
        }

        public static string SimplifyIndex(string index, int count) {
            if (!string.IsNullOrEmpty(index)) {
                string lastString = string.Format("@{0}()", FUNCTION_NAME_LAST);
                // Spaces are stripped before @Last() is replaced with count minus one, so @Last()
                // - 1 with count 5 becomes 4-1.
                index = index.Replace(" ", string.Empty).Replace(lastString, (count - 1).ToString());

                Regex regex = new Regex(PATTERN_INDEX_PARAMETER);
                MatchCollection matches = regex.Matches(index);
                // With a single matched term the rewritten string is returned as is; arithmetic
                // runs only when two or more terms match.
                if (matches.Count > 1) {
                    int result = 0;
                    bool subtract = false;
                    foreach (Match match in matches) {
                        string value = match.Groups[PATTERN_INDEX_PARAMETER_NUMBER].Value;
                        string oper = match.Groups[PATTERN_INDEX_PARAMETER_OPERATOR].Value;

                        if (subtract) {
                            result -= value.TryParseInt();
                        } else {
                            result += value.TryParseInt();
                        }

                        // The operator after a number sets the sign of the next one: for 4-1 the
                        // first match adds 4 and sets subtract, then 1 is subtracted, giving 3.
                        subtract = oper == "-";
                    }

                    index = result.ToString();
                }
            }
            return index;
        }

    }
}
