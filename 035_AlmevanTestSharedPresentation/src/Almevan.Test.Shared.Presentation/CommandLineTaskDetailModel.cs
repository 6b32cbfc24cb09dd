using System;
using System.Collections.Generic;
using System.ComponentModel;
using Almevan.Test.BusinessObject;

namespace Almevan.Test.Shared.Presentation
{
    /// <summary>
    /// Model of the command line task detail.
    /// </summary>
    public class CommandLineTaskDetailModel : BaseLoggingTaskDetailModel<CommandLineTaskDefinition>
    {
        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="CommandLineTaskDetailModel"/> class.
        /// </summary>
        public CommandLineTaskDetailModel(CommandLineTaskDefinition task, bool isReadOnly, ScenarioSuiteDefinition scenarioSuite)
            : base(task, isReadOnly, scenarioSuite)
        {
        }

        #endregion
    }
}
