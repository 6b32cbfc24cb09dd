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

        #region Properties

        /// <summary>
        /// The program the task starts.
        /// </summary>
        public string FilePath
        {
            get { return Task.FilePath; }
            set
            {
                if (IsReadOnly || Equals(value, FilePath))
                {
                    return;
                }

                Task.FilePath = value;
                OnPropertyChanged(nameof(FilePath));
            }
        }

        /// <summary>
        /// The parameters given to the program.
        /// </summary>
        public string Parameters
        {
            get { return Task.Parameters; }
            set
            {
                if (IsReadOnly || Equals(value, Parameters))
                {
                    return;
                }

                Task.Parameters = value;
                OnPropertyChanged(nameof(Parameters));
            }
        }

        #endregion
    }
}
