/*
 * Keeps the last version the updater found on the server. The value is loaded lazily from a
 * context file in the application folder and written back on every change. Each keyed entry is
 * written as key=value followed by a semicolon on its own line, and the entry under the empty key
 * is written as a bare line; the public property reads and writes that empty-key entry. Read and
 * write failures are swallowed, so the getter returns either the stored value or an empty string.
 */
using Almevan.Shared;
using Almevan.Shared.Util;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace Almevan.ApplicationUpdater
{
    /// <summary>
    /// Context information about the Application Updater.
    /// </summary>
    public class Context
    {
        #region Fields
        private const string CONTEXT_FILE_PATH = "au.ctx";
        private static readonly object padlock = new object();
        private static Context _instance;
        /// <summary>
        /// Null until first used. After that the parsed entries stay cached, and the file is not
        /// read again even if reading failed partway.
        /// </summary>
        private Dictionary<string, string> _lastCheckVersions = null;

        #endregion

        #region Constructor

        /// <summary>
        /// Constructor.
        /// </summary>
        private Context()
        {
        }

        #endregion

        #region Properties

        private string LastCheckVersionFilePath
        {
            get { return Path.Combine(ApplicationContext.Instance.AppFilePath, CONTEXT_FILE_PATH); }
        }

        private Dictionary<string, string> LastCheckVersions
        {
            get
            {
                if (_lastCheckVersions == null)
                {
                    _lastCheckVersions = new Dictionary<string, string>();
                    var filePath = LastCheckVersionFilePath;

                    try
                    {
                        if (File.Exists(filePath))
                        {
                            var fileContent = FileUtil.ReadStringFromFile(filePath, Encoding.GetEncoding(1252));
                            // An empty file becomes a single empty piece, which ends up as an
                            // empty entry under the empty key.
                            var values = !string.IsNullOrEmpty(fileContent) ? fileContent.Split(';') : new string[] { string.Empty };

                            foreach (var value in values)
                            {
                                var keyValuePair = value.Split('=');

                                // A piece with an equals sign keeps its key. A piece without one
                                // is taken as the bare version only while no bare entry exists.
                                // For example, a file holding just 5.1 maps the empty key to 5.1,
                                // while app=5.1; followed by a newline splits into app=5.1 and the
                                // newline, which trims to an empty bare entry.
                                if (keyValuePair.Length > 1)
                                {
                                    _lastCheckVersions[keyValuePair[0].Trim()] = keyValuePair[1].Trim();
                                }
                                else if (!_lastCheckVersions.ContainsKey(string.Empty)) // For migration purposes only.
                                {
                                    _lastCheckVersions[string.Empty] = keyValuePair[0].Trim();
                                }
                            }
                        }
                    }
                    catch { }
                }

                return _lastCheckVersions;
            }
        }

        #endregion

        #region Static Properties

        /// <summary>
        /// Unique instance of the context.
        /// </summary>
        public static Context Instance
        {
            get
            {
                if (_instance == null)
                    lock (padlock)
                        if (_instance == null)
                            _instance = new Context();
                return _instance;
            }
        }

        #endregion

        /// <summary>
        /// Gets or sets the last version checked in the server.
        /// </summary>
        public string LastCheckForUpdateVersion {
            // Reads through LastCheckVersions, so the first access triggers the file load.
            get { return LastCheckVersions.ContainsKey(string.Empty) ? LastCheckVersions[string.Empty] : string.Empty; }
            // Setting the version writes the whole dictionary back at once, so other keys read
            // from the file are kept.
            set { LastCheckVersions[string.Empty] = value; WriteLastCheckVersion(); }
        }

        #region Private Methods

        private void WriteLastCheckVersion()
        {
            try
            {
                var fileContentBuilder = new StringBuilder();

                foreach (var keyValuePair in LastCheckVersions)
                {
                    if (!string.IsNullOrEmpty(keyValuePair.Key))
                    {
                        // Keyed entries get the key=value; format plus a line break, and the bare
                        // entry is written alone on its line, matching the way the reader splits.
                        fileContentBuilder.AppendFormat("{0}={1};{2}", keyValuePair.Key, keyValuePair.Value, System.Environment.NewLine);
                    }
                    else
                    {
                        fileContentBuilder.AppendLine(keyValuePair.Value);
                    }
                }

                FileUtil.WriteStringToFile(LastCheckVersionFilePath, fileContentBuilder.ToString());
            }
            catch { }
        }

        #endregion
    }
}
