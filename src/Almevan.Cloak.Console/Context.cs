using System;
using System.IO;
using Almevan.Shared;
using Almevan.Shared.Util;

namespace Almevan.Cloak.Console
{
    /// <summary>
    /// Represents the class that contains the context of the console
    /// </summary>
    public sealed class Context
    {
        #region Constants

        private const string APP_SETTINGS_RESULT_PATH_DEFAULT_VALUE = "result.txt";

        #endregion

        #region Static members

        static readonly object padlock = new object();
        private static Context _instance;

        #endregion

        #region Private Members

        /// <summary>
        /// Path of the result file.
        /// </summary>
        private string _deIdentificationResultPath;

        /// <summary>
        /// Splitting type of the result file.
        /// </summary>
        private SplitResultsOptions _deIdentificationResultType = SplitResultsOptions.NoSplit;

        #endregion

        #region Constructor

        private Context()
        {
        }

        #endregion

        #region Properties


        /// <summary>
        /// Gets the instance.
        /// </summary>
        /// <value>
        /// The instance.
        /// </value>
        public static Context Instance
        {
            get
            {
                if (_instance == null)
                {
                    lock (padlock)
                    {
                        if (_instance == null)
                        {
                            _instance = new Context();
                        }
                    }
                }

                return _instance;
            }
        }

        /// <summary>
        /// Gets or sets the reference specification definition path.
        /// </summary>
        /// <value>
        /// The reference specification definition path.
        /// </value>
        public string ReferenceSpecificationDefinitionPath { get; set; }

        /// <summary>
        /// Gets or sets the de identification rules path.
        /// </summary>
        /// <value>
        /// The de identification rules path.
        /// </value>
        public string DeIdentificationRulesPath { get; set; }

        /// <summary>
        /// Gets or sets the persistent information dictionary path.
        /// </summary>
        /// <value>
        /// The persistent information dictionary path.
        /// </value>
        public string PersistentDictionaryPath { get; set; }

        /// <summary>
        /// Gets or sets the de identification result path.
        /// </summary>
        /// <value>
        /// The de identification result path.
        /// </value>
        public string DeIdentificationResultPath
        {
            get
            {
                if (string.IsNullOrEmpty(_deIdentificationResultPath))
                {
                    _deIdentificationResultPath = Path.Combine(Environment.CurrentDirectory, APP_SETTINGS_RESULT_PATH_DEFAULT_VALUE);
                }

                var deIdentificationResultDirectory = Path.GetDirectoryName(Path.GetFullPath(_deIdentificationResultPath));
                if (!File.Exists(_deIdentificationResultPath) && !Directory.Exists(deIdentificationResultDirectory))
                {
                    Directory.CreateDirectory(deIdentificationResultDirectory);
                }

                return _deIdentificationResultPath;
            }
            set
            {
                _deIdentificationResultPath = value;
            }
        }

        /// <summary>
        /// Gets or sets the de identification result type.
        /// </summary>
        /// <value>
        /// The de identification result type.
        /// </value>
        public SplitResultsOptions DeIdentificationResultType
        {
            get { return _deIdentificationResultType; }
            set { _deIdentificationResultType = value; }
        }

        public int DeIdentificationResultParameter { get; set; }

        /// <summary>
        /// Gets or sets the message beginning delimiter regex.
        /// </summary>
        /// <value>
        /// The message beginning delimiter regex.
        /// </value>
        public string MessageBeginningDelimiterRegex { get; set; }

        /// <summary>
        /// Gets or sets the message ending delimiter regex.
        /// </summary>
        /// <value>
        /// The message ending delimiter regex.
        /// </value>
        public string MessageEndingDelimiterRegex { get; set; }

        /// <summary>
        /// Gets or sets the segment ending delimiter regex.
        /// </summary>
        /// <value>
        /// The segment ending delimiter regex.
        /// </value>
        public string SegmentEndingDelimiterRegex { get; set; }

        #endregion
    }
}
