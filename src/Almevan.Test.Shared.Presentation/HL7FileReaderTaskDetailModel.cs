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

        /// <summary>
        /// How the task reads: one file, a directory or a (S)FTP(S) server.
        /// </summary>
        public HL7FileReaderType HL7FileReaderType
        {
            get { return Task.HL7FileReaderType; }
            set
            {
                if (IsReadOnly || Equals(value, HL7FileReaderType))
                {
                    return;
                }

                Task.HL7FileReaderType = value;
                OnPropertyChanged(nameof(HL7FileReaderType));
                OnPropertyChanged(nameof(IsHL7FileReaderTypeFileSelected));
                OnPropertyChanged(nameof(IsHL7FileReaderTypeDirectorySelected));
                OnPropertyChanged(nameof(IsHL7FileReaderTypeFTPSelected));
            }
        }

        /// <summary>
        /// Whether the task reads one file.
        /// </summary>
        public bool IsHL7FileReaderTypeFileSelected => Task.HL7FileReaderType == HL7FileReaderType.File;

        /// <summary>
        /// Whether the task reads the files of a directory.
        /// </summary>
        public bool IsHL7FileReaderTypeDirectorySelected => Task.HL7FileReaderType == HL7FileReaderType.Directory;

        /// <summary>
        /// Whether the task reads from an FTP, SFTP or FTPS server (with a user name, a password and a timeout).
        /// </summary>
        public bool IsHL7FileReaderTypeFTPSelected => Task.HL7FileReaderType == HL7FileReaderType.FTP || Task.HL7FileReaderType == HL7FileReaderType.SFTP || Task.HL7FileReaderType == HL7FileReaderType.FTPS;

        /// <summary>
        /// The pattern of the names of the files read in the directory.
        /// </summary>
        public string FilenamePattern
        {
            get { return Task.FilenamePattern; }
            set
            {
                if (IsReadOnly || Equals(value, FilenamePattern))
                {
                    return;
                }

                Task.FilenamePattern = value;
                OnPropertyChanged(nameof(FilenamePattern));
            }
        }

        /// <summary>
        /// Whether the files of the sub-directories are read too.
        /// </summary>
        public bool RecursiveSearch
        {
            get { return Task.RecursiveSearch; }
            set
            {
                if (IsReadOnly || Equals(value, RecursiveSearch))
                {
                    return;
                }

                Task.RecursiveSearch = value;
                OnPropertyChanged(nameof(RecursiveSearch));
            }
        }

        /// <summary>
        /// Whether the file name pattern is a regular expression.
        /// </summary>
        public bool UseRegex
        {
            get { return Task.UseRegex; }
            set
            {
                if (IsReadOnly || Equals(value, UseRegex))
                {
                    return;
                }

                Task.UseRegex = value;
                OnPropertyChanged(nameof(UseRegex));
            }
        }

        /// <summary>
        /// The user name on the server.
        /// </summary>
        public string Username
        {
            get { return Task.Username; }
            set
            {
                if (IsReadOnly || Equals(value, Username))
                {
                    return;
                }

                Task.Username = value;
                OnPropertyChanged(nameof(Username));
            }
        }

        /// <summary>
        /// The password on the server.
        /// </summary>
        public string Password
        {
            get { return Task.Password; }
            set
            {
                if (IsReadOnly || Equals(value, Password))
                {
                    return;
                }

                Task.Password = value;
                OnPropertyChanged(nameof(Password));
            }
        }

        /// <summary>
        /// The timeout of the server connection.
        /// </summary>
        public int Timeout
        {
            get { return Task.Timeout; }
            set
            {
                if (IsReadOnly || Equals(value, Timeout))
                {
                    return;
                }

                Task.Timeout = value;
                OnPropertyChanged(nameof(Timeout));
            }
        }

        #endregion
    }
}
