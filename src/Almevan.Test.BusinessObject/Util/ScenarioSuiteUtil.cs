/*
 * Loads and saves scenario suite files through XmlUtil. While a load runs, it passes the reader's
 * unknown-version event on to its own subscribers. LoadScenarioSuite attaches its handler,
 * deserializes, and treats a cancellation recorded in the static _loadCancelled flag as a null
 * result. Its finally block then resets the flag and detaches the handler, so each load starts
 * from a clean state. IsScenarioSuite inspects only the first element of a file.
 */
using Almevan.Shared;
using Almevan.Shared.Util;
using Almevan.Test.BusinessObject.Resources;
using System;
using System.ComponentModel;
using System.IO;
using System.Xml;

namespace Almevan.Test.BusinessObject.Util
{
    public class ScenarioSuiteUtil
    {
        #region Events

        public static event EventHandler<CancelEventArgs> UnknownVersionReading;

        #endregion Events

        #region Fields

        /// <summary>
        /// The flag is set by the event handler during deserialization and read just after it, so
        /// it is only meaningful within one LoadScenarioSuite call.
        /// </summary>
        private static bool _loadCancelled;

        #endregion Fields

        #region Public Methods

        public static ScenarioSuiteDefinition LoadScenarioSuite(string pathSource)
        {
            try
            {
                // The handler is attached per call and removed in finally, so repeated loads do
                // not stack duplicate handlers.
                ScenarioSuiteReaderUtil.UnknownVersionReading += ScenarioSuiteReaderUtil_UnknownVersionReading;

                var scenarioSuite = XmlUtil.Deserialize<ScenarioSuiteDefinition>(pathSource, null, true);
                // Even if deserialization produced an object, a cancelled unknown version makes
                // the result null.
                return !_loadCancelled ? scenarioSuite : null;
            }
            catch (InvalidOperationException exception) when (exception.InnerException is ScenarioSuiteReaderException)
            {
                // A ScenarioSuiteReaderException wrapped in InvalidOperationException is rethrown
                // on its own so callers see the reader's error; other exceptions propagate
                // unchanged.
                throw exception.InnerException;
            }
            finally
            {
                _loadCancelled = false;
                ScenarioSuiteReaderUtil.UnknownVersionReading -= ScenarioSuiteReaderUtil_UnknownVersionReading;
            }
        }

        public static void SaveScenarioSuite(string pathDestination, ScenarioSuiteDefinition scenarioSuite)
        {
            XmlUtil.Serialize<ScenarioSuiteDefinition>(pathDestination, scenarioSuite);
        }

        public static bool IsScenarioSuite(string filename)
        {
            // Is Element with name equals to "ScenarioSuite".
            var isScenarioSuite = false;
            try
            {
                // The settings set CloseInput, so disposing the reader also closes this file
                // stream.
                var inputStream = new FileStream(filename, FileMode.Open, FileAccess.Read);

                var settings = new XmlReaderSettings
                {
                    CloseInput = true
                };
                using (var reader = XmlReader.Create(inputStream, settings))
                {
                    isScenarioSuite = ScenarioSuiteReaderUtil.IsScenarioSuite(reader);
                }
            }
            catch (Exception ex)
            {
                // A missing, locked or malformed file is logged and gives false instead of
                // throwing.
                ErrorUtil.LogError(ex);
            }

            return isScenarioSuite;
        }

        #endregion Public Methods

        #region Private Methods

        private static void ScenarioSuiteReaderUtil_UnknownVersionReading(object sender, CancelEventArgs e)
        {
            // Subscribers run first, so _loadCancelled reflects whatever they set on e.Cancel.
            OnUnknownVersionReading(sender, e);

            _loadCancelled = e.Cancel;
        }

        private static void OnUnknownVersionReading(object sender, CancelEventArgs e)
        {
            UnknownVersionReading?.Invoke(sender, e);
        }

        #endregion Private Methods
    }
}
