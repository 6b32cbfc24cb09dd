/*
 * Wraps one definition and its matching execution record (suite, scenario, action or task level)
 * with an iteration number so a view can bind to uniform properties. Each read-only property works
 * out its value on each read by checking the runtime type of the stored execution or definition
 * object and reading the matching member. Nothing is cached, and the objects are set only by the
 * constructors, so there is no call order to keep.
 */
using Almevan.Test.BusinessObject;
using Almevan.Shared.Util;
using Almevan.Shared.HL7.Util;
using Almevan.Shared.HL7;

namespace Almevan.Test.Shared.Presentation
{
    public class ExecutionEntryModel
    {
        #region Constructor

        /// <summary>
        /// Each constructor pairs a definition with the execution of the same level; the iteration
        /// is stored already formatted as a string for display.
        /// </summary>
        public ExecutionEntryModel(ScenarioSuiteDefinition definition, ScenarioSuiteExecution execution, int iteration)
        {
            DefinitionObject = definition;
            ExecutionObject = execution;
            ExecutionIteration = iteration.ToString();
        }
        public ExecutionEntryModel(ScenarioDefinition definition, ScenarioExecution execution, int iteration)
        {
            DefinitionObject = definition;
            ExecutionObject = execution;
            ExecutionIteration = iteration.ToString();
        }
        public ExecutionEntryModel(ActionDefinition definition, ActionExecution execution, int iteration)
        {
            DefinitionObject = definition;
            ExecutionObject = execution;
            ExecutionIteration = iteration.ToString();
        }
        public ExecutionEntryModel(BaseTaskDefinition definition, BaseTaskExecution execution, int iteration)
        {
            DefinitionObject = definition;
            ExecutionObject = execution;
            ExecutionIteration = iteration.ToString();
        }

        #endregion

        #region Properties

        /// <summary>
        /// Held as object so one model can serve every level; properties below recover the concrete
        /// type with type checks.
        /// </summary>
        public object DefinitionObject { get; private set; }

        public object ExecutionObject { get; private set; }

        public string ExecutionIteration { get; private set; }

        /// <summary>
        /// Start time formatted with DateUtil.StandardFormat, checked in the order suite, scenario,
        /// action, task; any other execution type, including null, gives an empty string.
        /// </summary>
        public string ExecutionTime
        {
            get
            {
                if (ExecutionObject is ScenarioSuiteExecution) return ((ScenarioSuiteExecution)ExecutionObject).StartTime.ToString(DateUtil.StandardFormat);
                if (ExecutionObject is ScenarioExecution) return ((ScenarioExecution)ExecutionObject).StartTime.ToString(DateUtil.StandardFormat);
                if (ExecutionObject is ActionExecution) return ((ActionExecution)ExecutionObject).StartTime.ToString(DateUtil.StandardFormat);
                if (ExecutionObject is BaseTaskExecution) return ((BaseTaskExecution)ExecutionObject).StartTime.ToString(DateUtil.StandardFormat);
                return string.Empty;
            }
        }

        /// <summary>
        /// Null when the execution object matches none of the four checked types, which lets
        /// callers tell "no verdict available" apart from any real status.
        /// </summary>
        public ExecutionStatus? ExecutionStatus
        {
            get
            {
                if (ExecutionObject is ScenarioSuiteExecution)  return ((ScenarioSuiteExecution)ExecutionObject).Verdict;
                if (ExecutionObject is ScenarioExecution)       return ((ScenarioExecution)ExecutionObject).Verdict;
                if (ExecutionObject is ActionExecution)         return ((ActionExecution)ExecutionObject).Verdict;
                if (ExecutionObject is BaseTaskExecution)       return ((BaseTaskExecution)ExecutionObject).Verdict;
                return null;
            }
        }

        /// <summary>
        /// Falls back to an empty string when ExecutionStatus has no value, so the display lookup
        /// is only called with a real status.
        /// </summary>
        public string ExecutionStatusDisplayName
        {
            get 
            {
                if (!this.ExecutionStatus.HasValue) return string.Empty;
                return ExecutionStatusUtil.GetDisplayName(this.ExecutionStatus.Value);
            }
        }

        /// <summary>
        /// Returns the Error member of the matching level as read, without replacing null; only an
        /// unmatched type gives an empty string.
        /// </summary>
        public string ExecutionError
        {
            get
            {
                if (ExecutionObject is ScenarioSuiteExecution) return ((ScenarioSuiteExecution)ExecutionObject).Error;
                if (ExecutionObject is ScenarioExecution) return ((ScenarioExecution)ExecutionObject).Error;
                if (ExecutionObject is ActionExecution) return ((ActionExecution)ExecutionObject).Error;
                if (ExecutionObject is BaseTaskExecution) return ((BaseTaskExecution)ExecutionObject).Error;
                return string.Empty;
            }
        }

        /// <summary>
        /// For the checked task kinds a null request field becomes an empty string, while an
        /// unmatched type returns null, so null here means this kind has no request to show.
        /// </summary>
        public string ExecutionRequest
        {
            get
            {
                if (ExecutionObject is OutboundMessageTaskExecution) return ((OutboundMessageTaskExecution)ExecutionObject).OutboundMessage ?? string.Empty;
                if (ExecutionObject is ManualTaskExecution) return ((ManualTaskExecution)ExecutionObject).Instruction ?? string.Empty;
                if (ExecutionObject is SQLQueryTaskExecution) return ((SQLQueryTaskExecution)ExecutionObject).SQLQuery ?? string.Empty;
                // Joined with one space, e.g. FilePath "run.exe" and Parameters "-v" give "run.exe
                // -v".
                if (ExecutionObject is CommandLineTaskExecution) { var commandLine = (CommandLineTaskExecution)ExecutionObject; return string.Format("{0} {1}", commandLine.FilePath, commandLine.Parameters); }
                if (ExecutionObject is WebServiceTaskExecution) return ((WebServiceTaskExecution)ExecutionObject).Request ?? string.Empty;
                return null;
            }
        }

        /// <summary>
        /// True only for an outbound message execution whose UseXmlFormat flag is set; every other
        /// kind reads false.
        /// </summary>
        public bool UseXmlRequest
        {
            get { return (ExecutionObject is OutboundMessageTaskExecution) && (((OutboundMessageTaskExecution)ExecutionObject).UseXmlFormat); }
        }

        /// <summary>
        /// Derived from the definition, not the execution; when the util cannot classify it, the
        /// value falls back to TestElementType.Other.
        /// </summary>
        public TestElementType TestElementType
        {
            get
            {
                var tet = TestElementTypeUtil.GetTestElementTypeFromObject(this.DefinitionObject);
                if (!tet.HasValue) return TestElementType.Other;
                return tet.Value;
            }
        }        

        #endregion
    }
}
