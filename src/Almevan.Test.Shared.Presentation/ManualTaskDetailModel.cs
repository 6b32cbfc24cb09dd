using System;
using System.Collections.Generic;
using System.ComponentModel;
using Almevan.Test.BusinessObject;

namespace Almevan.Test.Shared.Presentation
{
    /// <summary>
    /// Model of the manual task detail.
    /// </summary>
    public class ManualTaskDetailModel : BaseTaskDetailModel<ManualTaskDefinition>
    {
        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="ManualTaskDetailModel"/> class.
        /// </summary>
        public ManualTaskDetailModel(ManualTaskDefinition task, bool isReadOnly, ScenarioSuiteDefinition scenarioSuite)
            : base(task, isReadOnly, scenarioSuite)
        {
        }

        #endregion

        #region Properties

        /// <summary>
        /// Gets or sets the Instruction.
        /// </summary>
        public string Instruction
        {
            get { return Task.Instruction; }
            set
            {
                if (IsReadOnly || Equals(value, Instruction))
                {
                    return;
                }

                Task.Instruction = value;
                OnPropertyChanged(nameof(Instruction));
            }
        }

        /// <summary>
        /// Gets or sets the SpecificationId.
        /// </summary>
        public string SpecificationId
        {
            get { return Task.SpecificationId; }
            set
            {
                if (IsReadOnly || Equals(value, SpecificationId))
                {
                    return;
                }

                Task.SpecificationId = value;
                OnPropertyChanged(nameof(SpecificationId));
            }
        }

        /// <summary>
        /// The encoding of the messages of the task.
        /// </summary>
        public string Encoding
        {
            get { return Task.Encoding; }
            set
            {
                if (IsReadOnly || Equals(value, Encoding))
                {
                    return;
                }

                Task.Encoding = value;
                OnPropertyChanged(nameof(Encoding));
            }
        }

        #endregion
    }
}
