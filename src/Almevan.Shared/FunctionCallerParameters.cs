/*
 * Four parameter classes each convert the argument text of one generator call (@List, @Count,
 * @Value and @DataSet) into typed properties and back. Each string constructor splits the text on
 * commas and reads each piece by position. Each piece is matched against a regex, and a property
 * is set only when its named group matches, so pieces that are missing or malformed leave their
 * property at its default. ToString rebuilds the call text from the properties, and quotes each
 * value it writes. A value that contains a comma cannot round-trip, because the split happens
 * before any regex sees the text.
 */
namespace Almevan.Shared
{
    using System.Text;
    using System.Text.RegularExpressions;

    /// <summary>
    /// Sometimes we need to extract information for the @List generator.
    /// Therefore we created this class to extract data to and from a string.
    /// </summary>
    public class FunctionCallerListParameters
    {
        /// <summary>
        /// Matches a double-quoted index made of letters, digits, '@', '-' or space, and captures
        /// the text inside the quotes. This is a static field and not a const, but it can still use
        /// FUNCTION_GROUP_INDEX because a const is fixed at compile time.
        /// </summary>
        public static string PATTERN_PARAMETER_INDEX = $"(?:\"(?<{FUNCTION_GROUP_INDEX}>[@A-Za-z0-9- ]+)\")";
        public const string FUNCTION_GROUP_INDEX = "Index";

        #region Constructors

        public FunctionCallerListParameters()
        {
        }

        /// <summary>
        /// Reads text such as "${Gen}","3", where the first piece names the generator and the
        /// optional second piece is the index. A null input is treated as empty and leaves both
        /// properties null.
        /// </summary>
        public FunctionCallerListParameters(string parameterString)
        {
            parameterString = parameterString ?? string.Empty;
            string[] functionGroups = parameterString.Split(',');
            string functionIndex = functionGroups.Length > 0 ? functionGroups[0] : string.Empty;
            string indexString = functionGroups.Length > 1 ? functionGroups[1] : string.Empty;

            if (!string.IsNullOrEmpty(functionIndex))
            {
                // Regex.Match is not anchored, so the pattern can match anywhere inside the piece
                // and any surrounding characters are ignored.
                Match match = Regex.Match(functionIndex, Generator.PATTERN_GENERATOR_GENERIC);
                if (match.Success)
                {
                    // Wraps the captured name back into ${...}, so GeneratorName holds the
                    // placeholder form and not the bare name.
                    this.GeneratorName = $"${{{match.Groups["GeneratorName"].Value}}}";
                }
            }

            if (!string.IsNullOrEmpty(indexString))
            {
                Match match = Regex.Match(indexString, PATTERN_PARAMETER_INDEX);
                if (match.Success)
                {
                    this.Index = match.Groups[FUNCTION_GROUP_INDEX].Value;
                }
            }
        }

        #endregion

        #region Serializable Properties

        public string GeneratorName { get; set; }
        public string Index { get; set; }

        #endregion

        #region Methods

        public override string ToString()
        {
            StringBuilder builder = new StringBuilder();
            builder.AppendFormat("@{0}(", "List");
            builder.AppendFormat("\"{0}\"", this.GeneratorName);

            if (!string.IsNullOrEmpty(Index))
            {
                builder.Append(',');
                builder.AppendFormat("\"{0}\"", this.Index);
            }
            builder.Append(")");

            return builder.ToString();
        }

        #endregion
    }

    /// <summary>
    /// Sometimes we need to extract information for the @Count generator.
    /// Therefore we created this class to extract data to and from a string.
    /// </summary>
    public class FunctionCallerCountParameters
    {
        #region Constructors

        public FunctionCallerCountParameters()
        {
        }

        /// <summary>
        /// Reads only the first comma-separated piece, so any further arguments are ignored.
        /// </summary>
        public FunctionCallerCountParameters(string parameterString)
        {
            parameterString = parameterString ?? string.Empty;
            string[] functionGroups = parameterString.Split(',');
            string functionIndex = functionGroups.Length > 0 ? functionGroups[0] : string.Empty;

            if (!string.IsNullOrEmpty(functionIndex))
            {
                Match match = Regex.Match(functionIndex, Generator.PATTERN_GENERATOR_GENERIC);
                if (match.Success)
                {
                    // Stores the name in ${...} form, which matches FunctionCallerListParameters.
                    this.GeneratorName = "${" + match.Groups["GeneratorName"].Value + "}";
                }
            }
        }

        #endregion

        #region Serializable Properties

        public string GeneratorName { get; set; }

        #endregion

        #region Methods

        public override string ToString()
        {
            StringBuilder builder = new StringBuilder();
            builder.AppendFormat("@{0}(", "Count");
            builder.AppendFormat("\"{0}\"", this.GeneratorName);
            builder.Append(")");

            return builder.ToString();
        }

        #endregion
    }

    /// <summary>
    /// Sometimes we need to extract information for the @Value generator.
    /// Therefore we created this class to extract data to and from a string.
    /// </summary>
    public class FunctionCallerValueParameters
    {
        /// <summary>
        /// Matches a quoted task path, which may hold any characters except '"', followed by an
        /// optional bracket suffix. The suffix can be [R] or empty brackets [], and any other
        /// content inside the brackets stops the suffix from matching.
        /// </summary>
        public static string PATTERN_PARAMETER_TASK_PATH = $"(?:\"(?<{FUNCTION_GROUP_TASK}>[^\"]+)\")(?:\\[(?<{FUNCTION_GROUP_USE_ACK}>{FUNCTION_USE_ACK})?\\])?";

        public const string FUNCTION_GROUP_TASK = "Task";
        public const string FUNCTION_GROUP_USE_ACK = "UseAck";
        /// <summary>
        /// This is the marker that turns UseAck on when it appears inside the brackets.
        /// </summary>
        public const string FUNCTION_USE_ACK = "R";

        private FunctionCallerTaskPath _taskPath;

        #region Constructors

        public FunctionCallerValueParameters()
        {
        }

        public FunctionCallerValueParameters(FunctionCallerTaskPath taskPath, bool useAck)
        {
            TaskPath = taskPath;
            UseAck = useAck;
        }

        /// <summary>
        /// Parses text such as "A/B"[R]. Only the first comma piece is read, so a task path that
        /// contains a comma is cut short at that comma.
        /// </summary>
        public FunctionCallerValueParameters(string parameterString)
        {
            parameterString = parameterString ?? string.Empty;
            string[] functionGroups = parameterString.Split(',');
            string functionIndex = functionGroups.Length > 0 ? functionGroups[0] : string.Empty;

            if (!string.IsNullOrEmpty(functionIndex))
            {
                Match match = Regex.Match(functionIndex, PATTERN_PARAMETER_TASK_PATH);
                if (match.Success)
                {
                    this.TaskPath = new FunctionCallerTaskPath(match.Groups[FUNCTION_GROUP_TASK].Value);
                    // The group is empty when the suffix is missing or is [], so UseAck is true
                    // only for an explicit [R].
                    this.UseAck = match.Groups[FUNCTION_GROUP_USE_ACK].Value == FUNCTION_USE_ACK;
                }
            }
        }

        #endregion

        #region Serializable Properties

        /// <summary>
        /// The getter creates an empty path on first read, including after null has been assigned,
        /// so callers such as ToString can read IsSet without a null check.
        /// </summary>
        public FunctionCallerTaskPath TaskPath
        {
            get
            {
                if (this._taskPath == null)
                    this._taskPath = new FunctionCallerTaskPath();
                return this._taskPath;
            }

            set
            {
                this._taskPath = value;
            }
        }

        public bool UseAck { get; set; }

        #endregion

        #region Methods

        public override string ToString()
        {
            StringBuilder builder = new StringBuilder();
            builder.AppendFormat("@{0}(", "Value");

            if (this.TaskPath.IsSet)
                builder.AppendFormat("\"{0}\"", this.TaskPath);

            if (this.UseAck)
                builder.AppendFormat("[{0}]", FUNCTION_USE_ACK);

            builder.Append(")");
            return builder.ToString();
        }

        #endregion
    }

    /// <summary>
    /// Sometimes we need to extract information for the @DataSet generator: @DataSet({TaskPath}[{TaskIteration}],{Column},{Row},{Table})
    /// Therefore we created this class to extract data to and from a string.
    /// </summary>
    public class FunctionCallerDatasetParameters
    {
        /// <summary>
        /// Matches a quoted task path with an optional [iteration] suffix, where the iteration is
        /// one or more word characters. Column may also contain '_', Row may not, and Table allows
        /// word characters only.
        /// </summary>
        public static string PATTERN_PARAMETER_TASK_PATH = $"(?:\"(?<{FUNCTION_GROUP_TASK}>[^\"]+)\")(?:\\[(?<{FUNCTION_GROUP_TASK_ITERATION}>\\w+)?\\])?";
        public static string PATTERN_PARAMETER_COLUMN = $"(?:\"(?<{FUNCTION_GROUP_COLUMN}>[@A-Za-z0-9- _]+)\")";
        public static string PATTERN_PARAMETER_ROW = $"(?:\"(?<{FUNCTION_GROUP_ROW}>[@A-Za-z0-9- ]+)\")";
        public static string PATTERN_PARAMETER_TABLE = $"(?:\"(?<{FUNCTION_GROUP_TABLE}>\\w+)\")";

        public const string FUNCTION_GROUP_TASK = "Task";
        public const string FUNCTION_GROUP_TASK_ITERATION = "Iteration";
        public const string FUNCTION_GROUP_COLUMN = "Column";
        public const string FUNCTION_GROUP_ROW = "Row";
        public const string FUNCTION_GROUP_TABLE = "Table";

        private FunctionCallerTaskPath _taskPath;

        #region Constructors

        public FunctionCallerDatasetParameters()
        {
        }

        public FunctionCallerDatasetParameters(FunctionCallerTaskPath taskPath, string taskIteration, string column, string row, string table)
        {
            TaskPath = taskPath;
            TaskIteration = taskIteration;
            Column = column;
            Row = row;
            Table = table;
        }

        /// <summary>
        /// Arguments are positional. With two or more pieces, the order is task path, column, row
        /// and table. With a single piece, that piece is the column and there is no task path. For
        /// example, "T"[2],"Col","R","Tab" sets all five properties, while "Col" sets only Column.
        /// </summary>
        public FunctionCallerDatasetParameters(string parameterString)
        {
            parameterString = parameterString ?? string.Empty;
            string[] functionGroups = parameterString.Split(',');
            // The piece is taken as a task path only when at least one more piece follows it,
            // which keeps a lone argument from being read as a path.
            string taskPathString = functionGroups.Length > 1 ? functionGroups[0] : string.Empty;
            string columnString = functionGroups.Length > 1 ? functionGroups[1] : functionGroups.Length > 0 ? functionGroups[0] : string.Empty;
            string rowString = functionGroups.Length > 2 ? functionGroups[2] : string.Empty;
            string tableString = functionGroups.Length > 3 ? functionGroups[3] : string.Empty;

            if (!string.IsNullOrEmpty(taskPathString))
            {
                Match match = Regex.Match(taskPathString, PATTERN_PARAMETER_TASK_PATH);
                if (match.Success)
                {
                    this.TaskPath = new FunctionCallerTaskPath(match.Groups[FUNCTION_GROUP_TASK].Value);
                    // This is empty when the brackets are missing or empty, because an unmatched
                    // group returns an empty Value.
                    this.TaskIteration = match.Groups[FUNCTION_GROUP_TASK_ITERATION].Value;
                }
            }

            if (!string.IsNullOrEmpty(columnString))
            {
                Match match = Regex.Match(columnString, PATTERN_PARAMETER_COLUMN);
                if (match.Success)
                {
                    this.Column = match.Groups[FUNCTION_GROUP_COLUMN].Value;
                }
            }

            if (!string.IsNullOrEmpty(rowString))
            {
                Match match = Regex.Match(rowString, PATTERN_PARAMETER_ROW);
                if (match.Success)
                {
                    this.Row = match.Groups[FUNCTION_GROUP_ROW].Value;
                }
            }

            if (!string.IsNullOrEmpty(tableString))
            {
                Match match = Regex.Match(tableString, PATTERN_PARAMETER_TABLE);
                if (match.Success)
                {
                    this.Table = match.Groups[FUNCTION_GROUP_TABLE].Value;
                }
            }
        }

        #endregion

        #region Serializable Properties

        /// <summary>
        /// Creates an empty path on first read, which matches the lazy getter in
        /// FunctionCallerValueParameters.
        /// </summary>
        public FunctionCallerTaskPath TaskPath
        {
            get
            {
                if (this._taskPath == null)
                    this._taskPath = new FunctionCallerTaskPath();
                return this._taskPath;
            }

            set
            {
                this._taskPath = value;
            }
        }

        public string TaskIteration { get; set; }

        public string Column { get; set; }

        public string Row { get; set; }

        public string Table { get; set; }

        #endregion

        #region Methods

        /// <summary>
        /// Returns an empty string when Column is empty, because the column is the one argument
        /// this call needs.
        /// </summary>
        public override string ToString()
        {
            StringBuilder builder = new StringBuilder();

            if (!string.IsNullOrEmpty(this.Column))
            {
                builder.AppendFormat("@{0}(", "DataSet");

                // Despite its name, this flag records whether anything was written before the
                // column, so that a separating comma is added only when needed.
                bool commaAdded = false;
                if (this.TaskPath.IsSet)
                {
                    builder.AppendFormat("\"{0}\"", this.TaskPath);
                    commaAdded = true;
                }

                // The iteration is written even without a task path. For example, Column "C" with
                // TaskIteration "2" gives @DataSet([2],"C").
                if (!string.IsNullOrEmpty(TaskIteration))
                {
                    builder.AppendFormat("[{0}]", this.TaskIteration);
                    commaAdded = true;
                }

                if (commaAdded)
                    builder.Append(',');

                builder.AppendFormat("\"{0}\"", this.Column);

                // Row and Table are each written, with a leading comma, only when they are
                // non-empty.
                if (!string.IsNullOrEmpty(Row))
                {
                    builder.AppendFormat("{0}\"{1}\"", ',', this.Row);
                }

                if (!string.IsNullOrEmpty(Table))
                {
                    builder.AppendFormat("{0}\"{1}\"", ',', this.Table);
                }

                builder.Append(")");
            }

            return builder.ToString();
        }

        #endregion
    }
}
