/*
 * Models a manual task whose one addition to BaseTaskDefinition is a free-text Instruction.
 * CreateTaskExecution records a ManualTaskExecution carrying a snapshot of the task's settings,
 * and CreateNewFromExecution turns such a run back into a definition. Pattern search adds
 * Instruction matches ahead of those of the base class, and XML places the Instruction element
 * between the base attributes and the base elements. No default fake execution script is offered.
 */
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using System.Xml;
using Almevan.Shared;
using Almevan.Test.BusinessObject.Util;

namespace Almevan.Test.BusinessObject
{
    public class ManualTaskDefinition : BaseTaskDefinition
    {
        public const string XML_ELEMENT_INSTRUCTION = "Instruction";

        public ManualTaskDefinition()
        {
        }

        /// <summary>
        /// Clones child elements through CopyProperties with copySubElements true.
        /// </summary>
        public ManualTaskDefinition(ManualTaskDefinition copy)
        {
            CopyProperties(copy, true);
        }

        public override TestElementType Type { get { return TestElementType.ManualTask; } }

        public string Instruction { get; set; }

        public override BaseTaskDefinition Copy()
        {
            return new ManualTaskDefinition(this);
        }

        /// <summary>
        /// Copies the task's settings into the new execution and turns each validation into an
        /// instantiated one through CreateInstantiatedValidation. The execution is added to this
        /// task's TaskExecutions before it is returned.
        /// </summary>
        public override BaseTaskExecution CreateTaskExecution(string actionExecutionId)
        {
            var manualTaskExecution = new ManualTaskExecution(actionExecutionId)
                {
                    ValidationType = ValidationType,
                    SpecificationId = SpecificationId, 
                    ExpectedMessageCount = ExpectedMessageCount,
                    Instruction = Instruction,
                    LogsFilePath = LogsFilePath,
                    LogsFileAppend = LogsFileAppend
                };

            if (ContainsValidation)
            {
                manualTaskExecution.Validations.AddRange(Validations.Select(entry => entry.CreateInstantiatedValidation<Validation>()));
            }
            TaskExecutions.Add(manualTaskExecution);
            return manualTaskExecution;
        }

        /// <summary>
        /// The shared fields come from the base helper; Instruction is taken only when the
        /// execution really is a ManualTaskExecution, and otherwise stays null.
        /// </summary>
        public override BaseTaskDefinition CreateNewFromExecution(BaseTaskExecution taskExecution)
        {
            var manualTask = new ManualTaskDefinition();
            CopyTaskExecutionProperties(manualTask, taskExecution);
            var manualTaskExecution = taskExecution as ManualTaskExecution;
            if (manualTaskExecution != null)
            {
                manualTask.Instruction = manualTaskExecution.Instruction;
            }

            return manualTask;
        }

        /// <summary>
        /// With useRegex, all matches go into one entry, and an invalid pattern makes Regex throw
        /// ArgumentException. Without it, string.Contains does an ordinal, case-sensitive test. A
        /// null or empty Instruction adds nothing, and the base class's matches always follow.
        /// </summary>
        public override List<ObjectPropertyMatchPatternArgs> GetMatchesArgs(string pattern, bool useRegex)
        {
            var matchesArgs = new List<ObjectPropertyMatchPatternArgs>();

            if (!string.IsNullOrEmpty(Instruction))
            {
                if (useRegex)
                {
                    var regexMatchesCollection = Regex.Matches(Instruction, pattern);
                    if (regexMatchesCollection.Count > 0)
                    {
                        matchesArgs.Add(new ObjectPropertyMatchPatternArgs(this, XML_ELEMENT_INSTRUCTION, regexMatchesCollection));
                    }
                }
                else if (Instruction.Contains(pattern))
                {
                    matchesArgs.Add(new ObjectPropertyMatchPatternArgs(this, XML_ELEMENT_INSTRUCTION));
                }
            }

            matchesArgs.AddRange(base.GetMatchesArgs(pattern, useRegex));
            return matchesArgs;
        }

        /// <summary>
        /// The parsed copy is discarded, so its children are taken over without cloning.
        /// </summary>
        public override void ReadXml(XmlReader reader)
        {
            var copy = ScenarioSuiteReaderUtil.ReadTask<ManualTaskDefinition>(reader);
            CopyProperties(copy, false);
        }
        
        /// <summary>
        /// The order is attributes, then Instruction, then the base elements, because XmlWriter
        /// needs every attribute before the first child element.
        /// </summary>
        public override void WriteXml(XmlWriter writer)
        {
            WriteXmlAttributes(writer);

            if (!string.IsNullOrEmpty(Instruction))
            {
                writer.WriteElementString(XML_ELEMENT_INSTRUCTION, Instruction);
            }

            WriteXmlElements(writer);
        }

        /// <summary>
        /// Returns null, so a manual task has no default fake execution script.
        /// </summary>
        protected override JsScript CreateDefaultFakeExecution()
        {
            return null;
        }

        /// <summary>
        /// The base class copies the shared fields first; a null copy leaves Instruction unchanged.
        /// </summary>
        private void CopyProperties(ManualTaskDefinition copy, bool copySubElements)
        {
            base.CopyProperties(copy, copySubElements);

            if (copy != null)
            {
                Instruction = copy.Instruction;
            }
        }
    }
}
