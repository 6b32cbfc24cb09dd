/*
 * Records one run of an action: wait durations, loop iteration, start and end times, verdict and
 * error text, keyed by its own Id and its parent's Id. SetVerdictAndError reads the status and
 * errors that each task of an ActionDefinition reports for this Id and folds them into the record,
 * so it needs those task results stored first. WriteXml emits attributes plus an optional Error
 * element. ReadXml lets ScenarioSuiteReaderUtil parse a new instance and copies it in through the
 * same CopyProperties that the copy constructor uses.
 */
using Almevan.Shared;
using Almevan.Shared.Util;
using Almevan.Test.BusinessObject.Util;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;

namespace Almevan.Test.BusinessObject
{
    /// <summary>
    /// Provides the execution result of action instance.
    /// </summary>
    public class ActionExecution : IXmlSerializable
    {
        #region Consts

        public const string XML_ATTRIBUTE_ID = "Id";
        public const string XML_ATTRIBUTE_PARENT_ID = "ParentId";
        public const string XML_ATTRIBUTE_WAIT_BEFORE_START = "WaitBeforeStart";
        public const string XML_ATTRIBUTE_WAIT_AFTER_END = "WaitAfterEnd";
        public const string XML_ATTRIBUTE_LOOP_ITERATION = "LoopIteration";
        public const string XML_ATTRIBUTE_START_TIME = "StartTime";
        public const string XML_ATTRIBUTE_END_TIME = "EndTime";
        public const string XML_ATTRIBUTE_VERDICT = "Verdict";
        public const string XML_ATTRIBUTE_ERROR = "Error";

        #endregion

        #region Constructors

        public ActionExecution()
        {
            // Each new record gets its Id from RandomUtil.GetGUID, and SetVerdictAndError later
            // looks up task results by this Id.
            Id = RandomUtil.GetGUID();
        }

        public ActionExecution(string parentId)
            : this()
        {
            // Only this constructor sets -1; the parameterless one leaves LoopIteration at 0.
            LoopIteration = -1;
            ParentId = parentId;
        }

        public ActionExecution(ActionExecution copy)
        {
            // This constructor does not chain to the parameterless one, so the copy keeps the
            // source Id; with a null source every property stays at its default and Id stays null.
            CopyProperties(copy);
        }

        #endregion

        #region Properties

        /// <summary>
        /// Gets the action execution guid.
        /// </summary>
        public string Id { get; set; }

        public string ParentId { get; set; }

        /// <summary>
        /// Gets the test element type (typeof BaseAction).
        /// </summary>
        public TestElementType Type { get { return TestElementType.Action; } }

        /// <summary>
        /// Gets the wait duration before the start of an action.
        /// </summary>
        public int WaitBeforeStart { get; set; }

        /// <summary>
        /// Gets the wait duration after the end of an action.
        /// </summary>
        public int WaitAfterEnd { get; set; }

        /// <summary>
        /// Gets the iteration loop of an action.
        /// </summary>
        public int LoopIteration { get; set; }

        /// <summary>
        /// Gets the action start date.
        /// </summary>
        public DateTime StartTime { get; set; }

        /// <summary>
        /// Gets the action end date.
        /// </summary>
        public DateTime EndTime { get; set; }

        /// <summary>
        /// Gets the action end status.
        /// </summary>
        public ExecutionStatus Verdict { get; set; }

        /// <summary>
        /// Gets the error message if the verdict is not OK.
        /// </summary>
        public string Error { get; set; }

        #endregion

        /// <summary>
        /// Combines the action's own verdict with every task verdict through
        /// GetStatusDisplayPriority, and gathers all error text. Example: Error "Timeout" and task
        /// "Login" reporting "Step failed" give Error "Timeout", a newline, then "LoginStep
        /// failed".
        /// </summary>
        public static void SetVerdictAndError(ActionDefinition actionDefinition, ActionExecution actionExecution)
        {
            var verdict = actionExecution.Verdict;
            var errors = new List<string>();
            if (!string.IsNullOrEmpty(actionExecution.Error))
            {
                errors.Add(actionExecution.Error);
            }

            // Without tasks the verdict is kept, but Error is still rewritten, so a null Error
            // becomes an empty string.
            if (actionDefinition.ContainsTask)
            {
                foreach (var taskDefinition in actionDefinition.Tasks)
                {
                    verdict = ExecutionStatusUtil.GetStatusDisplayPriority(verdict, taskDefinition.GetExecutionStatus(actionExecution.Id));
                    // Task name and message are joined with no separator between them.
                    errors.AddRange(taskDefinition.GetExecutionErrors(actionExecution.Id).Select(entry => string.Format("{0}{1}", taskDefinition.Name, entry)));
                }
            }

            actionExecution.Verdict = verdict;
            actionExecution.Error = string.Join(Environment.NewLine, errors.ToArray());
        }

        #region Private methods

        private void CopyProperties(ActionExecution copy)
        {
            if (copy != null)
            {
                Id = copy.Id;
                ParentId = copy.ParentId;
                WaitBeforeStart = copy.WaitBeforeStart;
                WaitAfterEnd = copy.WaitAfterEnd;
                LoopIteration = copy.LoopIteration;
                StartTime = copy.StartTime;
                EndTime = copy.EndTime;
                Verdict = copy.Verdict;
                Error = copy.Error;
            }
        }

        #endregion

        #region IXmlSerializable

        public XmlSchema GetSchema()
        {
            return null;
        }

        public void ReadXml(XmlReader reader)
        {
            var copy = ScenarioSuiteReaderUtil.ReadActionExecution(reader);
            // A null result leaves this instance unchanged, because CopyProperties ignores null.
            CopyProperties(copy);
        }

        public void WriteXml(XmlWriter writer)
        {
            // Every attribute is written before the optional Error element, because XmlWriter
            // rejects attributes once element content has started.
            writer.WriteAttributeString(XML_ATTRIBUTE_ID, Id);
            writer.WriteAttributeString(XML_ATTRIBUTE_PARENT_ID, ParentId);
            writer.WriteAttributeString(XML_ATTRIBUTE_WAIT_BEFORE_START, WaitBeforeStart.ToString());
            writer.WriteAttributeString(XML_ATTRIBUTE_WAIT_AFTER_END, WaitAfterEnd.ToString());
            writer.WriteAttributeString(XML_ATTRIBUTE_LOOP_ITERATION, LoopIteration.ToString());
            writer.WriteAttributeString(XML_ATTRIBUTE_START_TIME, StartTime.ToString(DateUtil.StandardFormat));
            writer.WriteAttributeString(XML_ATTRIBUTE_END_TIME, EndTime.ToString(DateUtil.StandardFormat));
            writer.WriteAttributeString(XML_ATTRIBUTE_VERDICT, Verdict.ToString());
            // A null Error and an empty Error both produce no element.
            if (!string.IsNullOrEmpty(Error))
            {
                writer.WriteElementString(XML_ATTRIBUTE_ERROR, Error);
            }
        }

        #endregion
    }
}
