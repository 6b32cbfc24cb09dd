/*
 * Holds the arguments of a JSON lookup call, an optional task path and a JSON path, and can turn
 * them back into call text. The string constructor splits its input on commas: two parts give the
 * task and then the path, one part gives only the path, and any other count sets neither. Each
 * part must contain a double-quoted run, whose inner text is taken; otherwise that property stays
 * unset. ToString rebuilds text of the form @JSON("task","path") and leaves out the task when it
 * is not set.
 */
using System;
using System.Text;
using System.Text.RegularExpressions;

namespace Almevan.Shared.Entity.FunctionCaller
{
    public class FunctionCallerJSONParameters
    {
        public static string PATTERN_PARAMETER_TASK_PATH = "(?:\"(?<Task>[^\"]+)\")";
        public static string PATTERN_PARAMETER_JSON_PATH = "(?:\"(?<JSONPath>[^\"]+)\")";

        public const string FUNCTION_GROUP_TASK = "Task";
        public const string FUNCTION_GROUP_JSON_PATH = "JSONPath";
        private FunctionCallerTaskPath _taskPath;

        public FunctionCallerJSONParameters()
        {
        }

        public FunctionCallerJSONParameters(FunctionCallerTaskPath taskPath, string jsonPath)
        {
            TaskPath = taskPath;
            JsonPath = jsonPath;
        }

        public FunctionCallerJSONParameters(string parameterString)
        {
            parameterString = parameterString == null ? string.Empty : parameterString;

            // Get the parameters
            var parameters = parameterString.Split(',');
            // Example: "\"Step1\",\"$.name\"" splits into two parts, so the task path is built
            // from Step1 and JsonPath becomes $.name. A bare "\"$.name\"" sets only JsonPath.
            var parameterTaskPath = parameters.Length == 2 ? parameters[0] : string.Empty;
            var parameterJsonLocator = parameters.Length == 2 ? parameters[1] : parameters.Length == 1 ? parameters[0] : string.Empty;

            // Get the task task path
            if (!string.IsNullOrEmpty(parameterTaskPath))
            {
                // Regex.Match finds the first quoted run anywhere in the part, so spaces or other
                // text around the quotes are ignored.
                var match = Regex.Match(parameterTaskPath, PATTERN_PARAMETER_TASK_PATH);
                if (match.Success)
                {
                    TaskPath = new FunctionCallerTaskPath(match.Groups[FUNCTION_GROUP_TASK].Value);
                }
            }

            // Get the args
            if (!string.IsNullOrEmpty(parameterJsonLocator))
            {
                var match = Regex.Match(parameterJsonLocator, PATTERN_PARAMETER_JSON_PATH);
                if (match.Success)
                {
                    JsonPath = match.Groups[FUNCTION_GROUP_JSON_PATH].Value;
                }
            }
        }

        public FunctionCallerTaskPath TaskPath
        {
            get
            {
                // Created on first read, so the getter never returns null. Setting null only makes
                // the next read create a new one.
                if (_taskPath == null)
                {
                    _taskPath = new FunctionCallerTaskPath();
                }
                return _taskPath;
            }
            set
            {
                _taskPath = value;
            }
        }

        public string JsonPath { get; set; }

        public override string ToString()
        {
            var functionString = new StringBuilder();
            // With no JsonPath the result is an empty string, even when a task path is set.
            if (!string.IsNullOrEmpty(JsonPath))
            {
                bool appendCommaSeparator = false;
                functionString.AppendFormat("@{0}(", "JSON");

                if (TaskPath.IsSet)
                {
                    // The task path is written in quotes through its own ToString, and the comma
                    // added after it separates it from the JSON path.
                    functionString.AppendFormat("\"{0}\"", TaskPath);
                    appendCommaSeparator = true;
                }

                if (appendCommaSeparator)
                {
                    functionString.Append(',');
                }

                functionString.AppendFormat("\"{0}\")", JsonPath);
            }
            return functionString.ToString();
        }
    }
}
