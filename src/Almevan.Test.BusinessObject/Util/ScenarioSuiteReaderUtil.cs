/*
 * Chooses a version-specific IScenarioSuiteReader and forwards each read request to it. Only
 * ReadScenarioSuite looks at the document's Version attribute, and every other entry point uses
 * the 4.3 reader. An unrecognised version raises UnknownVersionReading: any handler that sets
 * Cancel makes the lookup return null, and otherwise the 4.3 reader is tried. Some of the oldest
 * listed versions yield no reader at all and raise no event.
 */
using Almevan.Test.BusinessObject.Resources;
using System;
using System.ComponentModel;
using System.Xml;

namespace Almevan.Test.BusinessObject.Util
{
    public class ScenarioSuiteReaderUtil
    {
        #region Events

        /// <summary>
        /// The event is static, so a handler stays attached for all reads until it is removed.
        /// </summary>
        public static event EventHandler<CancelEventArgs> UnknownVersionReading;

        #endregion Events

        #region Public Methods

        public static ScenarioSuiteDefinition ReadScenarioSuite(XmlReader reader)
        {
            // A missing Version attribute gives null, which reaches the default case; a null
            // reader makes ReadScenarioSuite return null through the null-conditional call.
            return GetReader(reader["Version"])?.ReadScenarioSuiteDefinition(reader);
        }

        public static ScenarioSuiteExecution ReadScenarioSuiteExecution(XmlReader reader)
        {
            return GetReader().ReadScenarioSuiteExecution(reader);
        }

        public static ScenarioDefinition ReadScenario(XmlReader reader)
        {
            return GetReader().ReadScenarioDefinition(reader);
        }

        public static ScenarioExecution ReadScenarioExecution(XmlReader reader)
        {
            return GetReader().ReadScenarioExecution(reader);
        }

        public static ActionDefinition ReadAction(XmlReader reader)
        {
            return GetReader().ReadActionDefinition(reader);
        }

        public static ActionExecution ReadActionExecution(XmlReader reader)
        {
            return GetReader().ReadActionExecution(reader);
        }

        /// <summary>
        /// Because of the as cast, a task of another type yields null rather than an exception; the
        /// same holds for the other generic readers.
        /// </summary>
        public static T ReadTask<T>(XmlReader reader) where T : BaseTaskDefinition
        {
            return GetReader().ReadTaskDefinition(reader) as T;
        }

        public static T ReadTaskExecution<T>(XmlReader reader) where T : BaseTaskExecution
        {
            return GetReader().ReadTaskExecution(reader) as T;
        }

        public static T ReadValidation<T>(XmlReader reader) where T : Validation
        {
            return GetReader().ReadValidation(reader) as T;
        }

        public static ScenarioSuiteDocument ReadScenarioSuiteDocument(XmlReader reader)
        {
            return GetReader().ReadScenarioSuiteDocument(reader);
        }

        /// <summary>
        /// MoveToContent skips whitespace, comments, processing instructions and the declaration,
        /// so this checks the first content node, which is usually the root element.
        /// </summary>
        public static bool IsScenarioSuite(XmlReader reader)
        {
            // Is Element with name equals to "ScenarioSuite".
            return (reader.MoveToContent() == XmlNodeType.Element) && (reader.Name == "ScenarioSuite");
        }

        #endregion Public Methods

        #region Protected Methods

        /// <summary>
        /// The sender is the type object because there is no instance. With no subscribers, Cancel
        /// stays false and the method returns true, meaning the caller continues with the fallback
        /// reader.
        /// </summary>
        protected static bool OnUnknownVersionReading()
        {
            var args = new CancelEventArgs();
            UnknownVersionReading?.Invoke(typeof(ScenarioSuiteReaderUtil), args);

            return !args.Cancel;
        }

        #endregion Protected Methods

        #region Private Methods

        private static IScenarioSuiteReader GetReader()
        {
            return GetReader("4.3");
        }

        private static IScenarioSuiteReader GetReader(string version)
        {
            // Example: "1.28" maps to the 2.2 reader, "3.6.22" to its own reader, and "1.15" to
            // null. "2.4", "5.0" or a null version reach the default case and raise the event.
            switch (version)
            {
                case "1.0.11":
                case "1.12":
                case "1.13":
                case "1.14":
                case "1.15":
                case "1.16":
                case "1.17":
                case "1.18":
                case "1.19":
                case "1.20":
                case "1.21":
                case "1.22":
                case "1.23":
                case "1.24":
                case "1.25":
                case "1.26":
                    return null;
                case "1.27":
                case "1.28":
                case "1.29":
                case "2.0":
                case "2.1":
                case "2.2":
                    return new ScenarioSuiteReader_v2_2();
                case "2.3":
                    return new ScenarioSuiteReader_v2_3();
                case "2.5":
                    return new ScenarioSuiteReader_v2_5();
                case "3.0":
                    return new ScenarioSuiteReader_v3_0();
                case "3.1":
                    return new ScenarioSuiteReader_v3_1();
                case "3.2":
                    return new ScenarioSuiteReader_v3_2();
                case "3.3":
                    return new ScenarioSuiteReader_v3_3();
                case "3.4":
                    return new ScenarioSuiteReader_v3_4();
                case "3.5":
                    return new ScenarioSuiteReader_v3_5();
                case "3.6":
                    return new ScenarioSuiteReader_v3_6();
                case "3.6.22":
                    return new ScenarioSuiteReader_v3_6_22();
                case "3.6.32":
                    return new ScenarioSuiteReader_v3_6_32();
                case "3.6.39":
                    return new ScenarioSuiteReader_v3_6_39();
                case "3.7":
                    return new ScenarioSuiteReader_v3_7();
                case "4.0":
                    return new ScenarioSuiteReader_v4_0();
                case "4.2":
                    return new ScenarioSuiteReader_v4_2();
                case "4.3":
                    return new ScenarioSuiteReader_v4_3();
                default:
                    return OnUnknownVersionReading() ? new ScenarioSuiteReader_v4_3() : null;
            }
        }

        #endregion Private Methods
    }
}
