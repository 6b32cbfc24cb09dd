using System;
using System.Collections.Generic;
using System.ComponentModel;
using Almevan.Test.BusinessObject;

namespace Almevan.Test.Shared.Presentation
{
    /// <summary>
    /// Model of the HL7 file reader task detail.
    /// </summary>
    public class HL7FileReaderTaskDetailModel : BaseTaskDetailModel<FileReaderTaskDefinition>
    {
        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="HL7FileReaderTaskDetailModel"/> class.
        /// </summary>
        public HL7FileReaderTaskDetailModel(FileReaderTaskDefinition task, bool isReadOnly, ScenarioSuiteDefinition scenarioSuite)
            : base(task, isReadOnly, scenarioSuite)
        {
        }

        #endregion

        #region Properties

        /// <summary>
        /// Gets or sets the UseLibrary.
        /// </summary>
        public bool UseLibrary
        {
            get { return Task.UseLibrary; }
            set
            {
                if (IsReadOnly || Equals(value, UseLibrary))
                {
                    return;
                }

                Task.UseLibrary = value;
                OnPropertyChanged(nameof(UseLibrary));
            }
        }

        /// <summary>
        /// Gets or sets the Filename.
        /// </summary>
        public string Filename
        {
            get { return Task.Filename; }
            set
            {
                if (IsReadOnly || Equals(value, Filename))
                {
                    return;
                }

                Task.Filename = value;
                OnPropertyChanged(nameof(Filename));
            }
        }

        /// <summary>
        /// Gets or sets the DirectoryPath.
        /// </summary>
        public string DirectoryPath
        {
            get { return Task.DirectoryPath; }
            set
            {
                if (IsReadOnly || Equals(value, DirectoryPath))
                {
                    return;
                }

                Task.DirectoryPath = value;
                OnPropertyChanged(nameof(DirectoryPath));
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
