using System;
using System.Diagnostics;
using System.Linq;
using log4net;
using log4net.Appender;
using log4net.Config;
using log4net.Layout;
using log4net.Repository.Hierarchy;

namespace Almevan.Shared.Util
{
    /// <summary>
    /// Logging of errors and messages (log4net), and report of errors to the Almevan server.
    /// </summary>
    public static class ErrorUtil
    {
        #region Constants

        private const string LOG_PATTERN = "%date [%thread] %-5level %logger - %message%newline";

        #endregion

        #region Fields

        private static readonly ILog _log;

        #endregion

        #region Events

        /// <summary>
        /// Raised by <see cref="SendErrorToServer"/>: the server adapter reports the error to the utility service.
        /// </summary>
        public static event EventHandler<ReportErrorEventArgs> ReportError_Needed;

        #endregion

        #region Constructor

        static ErrorUtil()
        {
            // The log4net section of the application configuration, when the application has one
            if (!LogManager.GetRepository().Configured && System.Configuration.ConfigurationManager.GetSection("log4net") != null)
            {
                XmlConfigurator.Configure();
            }
            _log = LogManager.GetLogger(typeof(ErrorUtil));
        }

        #endregion

        #region Properties

        /// <summary>
        /// Indicates if the debug level is enabled.
        /// </summary>
        public static bool IsDebug
        {
            get { return _log.IsDebugEnabled; }
        }

        #endregion

        #region Log methods

        /// <summary>
        /// Logs an exception as an error.
        /// </summary>
        public static void LogError(this Exception exception)
        {
            _log.Error(exception != null ? exception.Message : null, exception);
        }

        /// <summary>
        /// Logs a message as an error.
        /// </summary>
        public static void LogError(string message)
        {
            _log.Error(message);
        }

        /// <summary>
        /// Logs a message and its exception as an error.
        /// </summary>
        public static void LogError(string message, Exception exception)
        {
            _log.Error(message, exception);
        }

        /// <summary>
        /// Logs a warning.
        /// </summary>
        public static void LogWarn(string message)
        {
            _log.Warn(message);
        }

        /// <summary>
        /// Logs an information.
        /// </summary>
        public static void LogInfo(string message)
        {
            _log.Info(message);
        }

        /// <summary>
        /// Logs a debug message.
        /// </summary>
        public static void LogDebug(string message)
        {
            _log.Debug(message);
        }

        #endregion

        #region Console methods

        /// <summary>
        /// Shows an information on the console and logs it.
        /// </summary>
        public static void Info(string message)
        {
            Console.WriteLine(message);
            LogInfo(message);
        }

        /// <summary>
        /// Shows a warning on the console and logs it.
        /// </summary>
        public static void Warn(string message)
        {
            Console.WriteLine(message);
            LogWarn(message);
        }

        /// <summary>
        /// Shows an error on the console (error stream) and logs it.
        /// </summary>
        public static void Error(string message)
        {
            Console.Error.WriteLine(message);
            LogError(message);
        }

        #endregion

        #region Configuration

        /// <summary>
        /// Writes the logs to the given file: the configured file appenders are pointed at it, or a file appender is added.
        /// </summary>
        public static void SetFileAppenderFilePath(string filePath)
        {
            FileAppender[] fileAppenders = LogManager.GetRepository().GetAppenders().OfType<FileAppender>().ToArray();
            if (fileAppenders.Length > 0)
            {
                foreach (FileAppender fileAppender in fileAppenders)
                {
                    fileAppender.File = filePath;
                    fileAppender.ActivateOptions();
                }
            }
            else
            {
                PatternLayout layout = new PatternLayout(LOG_PATTERN);
                layout.ActivateOptions();
                FileAppender fileAppender = new FileAppender { File = filePath, AppendToFile = true, Layout = layout };
                fileAppender.ActivateOptions();
                Hierarchy hierarchy = (Hierarchy)LogManager.GetRepository();
                hierarchy.Root.AddAppender(fileAppender);
                hierarchy.Configured = true;
            }
        }

        #endregion

        #region Server report

        /// <summary>
        /// Reports the exception (method, position and stack trace of its first frame) to the Almevan server.
        /// </summary>
        public static void SendErrorToServer(Exception exception)
        {
            if (exception == null || ReportError_Needed == null)
            {
                return;
            }

            StackTrace stackTrace = new StackTrace(exception, true);
            StackFrame frame = stackTrace.FrameCount > 0 ? stackTrace.GetFrame(0) : null;
            string methodName = frame != null && frame.GetMethod() != null ? frame.GetMethod().DeclaringType + "." + frame.GetMethod().Name : string.Empty;
            ReportErrorEntry reportErrorEntry = new ReportErrorEntry(
                methodName,
                frame != null ? frame.GetFileLineNumber() : 0,
                frame != null ? frame.GetFileColumnNumber() : 0,
                frame != null ? frame.GetILOffset() : 0,
                exception.Message,
                exception.ToString());

            ReportError_Needed(null, new ReportErrorEventArgs(reportErrorEntry));
        }

        #endregion
    }
}
