/*
 * Locates, unpacks and runs the EGate command-line tools, then reports their results through
 * static events. Tools come from the folder named in the registry or are unpacked from embedded
 * resources into a temp working folder. Each Async method builds a quoted command line, clears its
 * own output buffer, attaches its own pair of handlers to the shared ProcessUtil events and starts
 * the process. Each handler pair collects output lines and, on exit, detaches itself, matches the
 * text against known error strings and raises the matching Finished event. Export and extract
 * results are then read from fixed folders under the working path.
 */
using System;
using System.IO;
using System.Reflection;
using System.Text;
using System.Text.RegularExpressions;
using Almevan.Shared;
using Almevan.Shared.Util;
using Almevan.Connectors.EGate.UI.Presentation.Resources;
using Microsoft.Win32;
using System.Threading;

namespace Almevan.Connectors.EGate.UI.Presentation {
    public class STCUtil {

        /// <summary>
        /// Manifest resource names are formed as this prefix, a dot and the file name, as
        /// ExtractStcRegUtil does for each tool file.
        /// </summary>
        public const String RESOURCE_PATH_STC_REG_UTIL = "Almevan.Connectors.EGate.UI.Presentation.Resources.StcRegUtil";
        public const String RESOURCE_PATH_GLOBAL_TEMPLATE_REFERENCES = "Almevan.Connectors.EGate.UI.Presentation.Resources.Etd.Templates";

        /// <summary>
        /// SearchWorkingDirectory tries this key first and falls back to the Wow6432Node key, where
        /// 32-bit entries appear when read from a 64-bit process.
        /// </summary>
        public const String REGISTRY_ENTRY_32_BITS = @"Software\Software Technologies Corporation\EGate\EGate GUI";
        public const String REGISTRY_ENTRY_64_BITS = @"Software\Wow6432Node\Software Technologies Corporation\EGate\EGate GUI";

        public const String RESOURCE_STC_REG_UTIL = "stcregutil.exe";
        public const String RESOURCE_STC_COMMON = "stc_common.dll";
        public const String RESOURCE_STC_MONK = "stc_monk.dll";
        public const String RESOURCE_STC_MONK_EXT = "stc_monkext.dll";
        public const String RESOURCE_STC_REG_CLIENT = "stc_regclient.dll";
        public const String RESOURCE_STC_STC_APIS = "stc_stcapis.dll";

        public const String RESOURCE_STC_IQ_UTIL = "stciqutil.exe";

        public const String WORKING_FOLDER = "eGateConnector";
        public const String SCHEMA_EXPORT_FOLDER = "SchemaExport";
        public const String GLOBAL_TEMPLATE_REFERENCES_FOLDER = "GlobalTemplateReferences";
        public const String EXTRACT_MESSAGES_FOLDER = "ExtractMessages";

        public const String BIN_FOLDER = "bin";

        /// <summary>
        /// Matched with plain Contains against the whole collected output, so the text must match
        /// exactly, including case.
        /// </summary>
        public const String ERROR_CONNECTION_FAILED = @"Error: connection failed (0x20050000)";
        public const String ERROR_ACCESS_DENIED = @"Error: insufficient rights (0x20000100)";
        /// <summary>
        /// Regular expression, not a literal: [^\s]* accepts any schema name that has no
        /// whitespace.
        /// </summary>
        public const String ERROR_SCHEMA_NOT_FOUND = @"ERROR: schema [^\s]* does NOT exist";

        public static event EventHandler<ExportSchemaEventArgs> ExportSchema_Finished;
        public static event EventHandler<ExportSchemaEventArgs> ExportFullSchema_Finished;
        public static event EventHandler<ExtractMessagesEventArgs> ExtractMessages_Finished;

        /// <summary>
        /// Output buffers, one per operation, so each Exited handler only sees lines from its own
        /// kind of run; setting a property to null resets it and the getter makes a new empty
        /// builder on next use.
        /// </summary>
        private static StringBuilder _exportSchemaResult;
        private static StringBuilder _exportFullSchemaResult;
        private static StringBuilder _extractMessagesResult;

        private static Assembly Assembly {
            get {
                return typeof(STCUtil).Assembly;
            }
        }

        private static StringBuilder ExportSchemaResult {
            get {
                if (_exportSchemaResult == null) {
                    _exportSchemaResult = new StringBuilder();
                }
                return _exportSchemaResult;
            }
            set {
                _exportSchemaResult = value;
            }
        }

        private static StringBuilder ExportFullSchemaResult {
            get {
                if (_exportFullSchemaResult == null) {
                    _exportFullSchemaResult = new StringBuilder();
                }
                return _exportFullSchemaResult;
            }
            set {
                _exportFullSchemaResult = value;
            }
        }

        private static StringBuilder ExtractMessagesResult {
            get {
                if (_extractMessagesResult == null) {
                    _extractMessagesResult = new StringBuilder();
                }
                return _extractMessagesResult;
            }
            set {
                _extractMessagesResult = value;
            }
        }

        /// <summary>
        /// Sits under the user's temp folder; ExtractStcRegUtil unpacks the tools straight into it,
        /// and DeleteWorkingDirectory removes it with all its subfolders.
        /// </summary>
        public static String WorkingPath {
            get {
                return Path.Combine(Path.GetTempPath(), WORKING_FOLDER);
            }
        }

        public static String ExportDirectory {
            get {
                return Path.Combine(WorkingPath, SCHEMA_EXPORT_FOLDER);
            }
        }

        public static String ExtractMessagesDirectory {
            get {
                return Path.Combine(WorkingPath, EXTRACT_MESSAGES_FOLDER);
            }
        }

        public static String GlobalTemplateReferencesDirectory {
            get {
                return Path.Combine(WorkingPath, GLOBAL_TEMPLATE_REFERENCES_FOLDER);
            }
        }

        /// <summary>
        /// Returns the BaseDirectory value of the first key found, or an empty string when neither
        /// key exists or the value is absent; the Async methods treat that empty string as a
        /// request to use WorkingPath.
        /// </summary>
        public static String SearchWorkingDirectory() {
            var monkRegistryKey = Registry.LocalMachine.OpenSubKey(REGISTRY_ENTRY_32_BITS);
            if (monkRegistryKey == null) {
                monkRegistryKey = Registry.LocalMachine.OpenSubKey(REGISTRY_ENTRY_64_BITS);
            }
            if (monkRegistryKey != null) {
                var baseDirectory = monkRegistryKey.GetValue("BaseDirectory");
                if (baseDirectory != null) {
                    return baseDirectory.ToString();
                }
            }
            return String.Empty;
        }

        /// <summary>
        /// Lets callers pass either an install root or its bin folder: if the given folder lacks
        /// stcregutil.exe but its bin subfolder has it, the bin folder is returned. Otherwise, and
        /// for null or empty input, the input comes back unchanged. The same probe picks the folder
        /// for both executables.
        /// </summary>
        public static String GetWorkingDirectory(String workingDirectory) {
            if (!String.IsNullOrEmpty(workingDirectory) && !File.Exists(Path.Combine(workingDirectory, RESOURCE_STC_REG_UTIL))) {
                var subDirectory = Path.Combine(workingDirectory, BIN_FOLDER);
                if (File.Exists(Path.Combine(subDirectory, RESOURCE_STC_REG_UTIL))) {
                    return subDirectory;
                }
            }
            return workingDirectory;
        }

        /// <summary>
        /// The chained &amp;&amp; stops at the first resource that fails to extract, so any later
        /// files are not written and null is returned; on full success the folder is returned for
        /// use as a workingPath argument.
        /// </summary>
        public static String ExtractStcRegUtil() {
            var extractResource = ResourceUtil.ExtractResource(Assembly, String.Format("{0}.{1}", RESOURCE_PATH_STC_REG_UTIL, RESOURCE_STC_REG_UTIL), Path.Combine(WorkingPath, RESOURCE_STC_REG_UTIL))
                && ResourceUtil.ExtractResource(Assembly, String.Format("{0}.{1}", RESOURCE_PATH_STC_REG_UTIL, RESOURCE_STC_COMMON), Path.Combine(WorkingPath, RESOURCE_STC_COMMON))
                && ResourceUtil.ExtractResource(Assembly, String.Format("{0}.{1}", RESOURCE_PATH_STC_REG_UTIL, RESOURCE_STC_MONK), Path.Combine(WorkingPath, RESOURCE_STC_MONK))
                && ResourceUtil.ExtractResource(Assembly, String.Format("{0}.{1}", RESOURCE_PATH_STC_REG_UTIL, RESOURCE_STC_MONK_EXT), Path.Combine(WorkingPath, RESOURCE_STC_MONK_EXT))
                && ResourceUtil.ExtractResource(Assembly, String.Format("{0}.{1}", RESOURCE_PATH_STC_REG_UTIL, RESOURCE_STC_REG_CLIENT), Path.Combine(WorkingPath, RESOURCE_STC_REG_CLIENT))
                && ResourceUtil.ExtractResource(Assembly, String.Format("{0}.{1}", RESOURCE_PATH_STC_REG_UTIL, RESOURCE_STC_STC_APIS), Path.Combine(WorkingPath, RESOURCE_STC_STC_APIS));
            return extractResource ? WorkingPath : null;
        }

        /// <summary>
        /// The name passed to the resource lookup is mapped by ResourceUtil.GetResourcePath, while
        /// the target file keeps the path as given under GlobalTemplateReferencesDirectory; returns
        /// that target path, or null if extraction fails.
        /// </summary>
        public static String ExtractGlobalTemplateReference(String path) {
            var resourcePath = ResourceUtil.GetResourcePath(path);
            var targetPath = Path.Combine(GlobalTemplateReferencesDirectory, path);
            return ResourceUtil.ExtractResource(Assembly, String.Format("{0}.{1}", RESOURCE_PATH_GLOBAL_TEMPLATE_REFERENCES, resourcePath), targetPath) ? targetPath : null;
        }

        /// <summary>
        /// Runs on a background thread so the caller does not wait and the thread cannot keep the
        /// process alive; the method returns before the folder is gone.
        /// </summary>
        public static void DeleteWorkingDirectory() {
            var thread = new Thread(DeleteWorkingDirectoryThread) {
                IsBackground = true
            };
            thread.Start();
        }

        /// <summary>
        /// Returns false without starting anything when stcregutil.exe is not in the resolved
        /// folder; true means only that the run was started, and the outcome arrives later through
        /// ExportSchema_Finished.
        /// </summary>
        public static Boolean ExportSchemaAsync(String workingPath, String registryHost, String schemaName, String username, String password) {
            workingPath = !String.IsNullOrEmpty(workingPath) ? workingPath : WorkingPath;
            workingPath = GetWorkingDirectory(workingPath);
            var fileName = Path.Combine(workingPath, RESOURCE_STC_REG_UTIL);
            // -e writes a single export file at GetSchemaExportPath, which GetSchemaExport later
            // reads; that path is wrapped in plain quotes rather than passed through
            // QuoteArgument.
            var arguments = String.Format(@"-rh {0} -rs {1} -un {2} -up {3} -e ""{4}""", QuoteArgument(registryHost), QuoteArgument(schemaName), QuoteArgument(username), QuoteArgument(password), GetSchemaExportPath(schemaName));
            if (!File.Exists(fileName)) {
                return false;
            }
            // Clear output from any earlier run before the new process can start writing lines.
            ExportSchemaResult = null;
            ProcessUtil.RunCommandAsync_OutputReceived -= ExportSchemaAsync_OutputReceived; //To prevent duplicates
            ProcessUtil.RunCommandAsync_Exited -= ExportSchemaAsync_Exited; //To prevent duplicates
            // Each handler removes itself in the Exited handler, so the subscription lasts for one
            // run only.
            ProcessUtil.RunCommandAsync_OutputReceived += ExportSchemaAsync_OutputReceived;
            ProcessUtil.RunCommandAsync_Exited += ExportSchemaAsync_Exited;
            ProcessUtil.RunCommandAsync(fileName, arguments);
            return true;
        }

        /// <summary>
        /// Same flow as ExportSchemaAsync, but -ef exports the whole schema into ExportDirectory
        /// and completion is reported through ExportFullSchema_Finished.
        /// </summary>
        public static Boolean ExportFullSchemaAsync(String workingPath, String registryHost, String schemaName, String username, String password) {
            workingPath = !String.IsNullOrEmpty(workingPath) ? workingPath : WorkingPath;
            workingPath = GetWorkingDirectory(workingPath);
            var fileName = Path.Combine(workingPath, RESOURCE_STC_REG_UTIL);
            var arguments = String.Format(@"-rh {0} -rs {1} -un {2} -up {3} -ef ""{4}""", QuoteArgument(registryHost), QuoteArgument(schemaName), QuoteArgument(username), QuoteArgument(password), ExportDirectory);
            if (!File.Exists(fileName)) {
                return false;
            }
            ExportFullSchemaResult = null;
            ProcessUtil.RunCommandAsync_OutputReceived -= ExportFullSchemaAsync_OutputReceived; //To prevent duplicates
            ProcessUtil.RunCommandAsync_Exited -= ExportFullSchemaAsync_Exited; //To prevent duplicates
            ProcessUtil.RunCommandAsync_OutputReceived += ExportFullSchemaAsync_OutputReceived;
            ProcessUtil.RunCommandAsync_Exited += ExportFullSchemaAsync_Exited;
            ProcessUtil.RunCommandAsync(fileName, arguments);
            return true;
        }

        /// <summary>
        /// Runs stciqutil.exe to write messages into ExtractMessagesDirectory; returns false when
        /// the tool is missing, otherwise true once started, with the outcome reported through
        /// ExtractMessages_Finished.
        /// </summary>
        public static Boolean ExtractMessagesAsync(String workingPath, String registryHost, String schemaName, String username, String password, String iQueue, String publisher, String eventType, DateTime startDate, DateTime endDate, Boolean archivedMessagesOnly, Boolean liveMessagesOnly) {
            workingPath = !String.IsNullOrEmpty(workingPath) ? workingPath : WorkingPath;
            workingPath = GetWorkingDirectory(workingPath);
            var fileName = Path.Combine(workingPath, RESOURCE_STC_IQ_UTIL);
            // The -dt range is added only when both dates are set (not DateTime.MinValue); each is
            // converted to UTC and written as month, day, four-digit year, then hours, minutes,
            // seconds and milliseconds separated by colons.
            var dateRange = startDate != DateTime.MinValue && endDate != DateTime.MinValue ? String.Format(" -dt \"{0}-{1}\"", startDate.ToUniversalTime().ToString("MMddyyyy:HH:mm:ss:fff"), endDate.ToUniversalTime().ToString("MMddyyyy:HH:mm:ss:fff")) : String.Empty;
            // archivedMessagesOnly wins when both flags are true; with both false neither option
            // is added.
            var archivedMessageOnly = archivedMessagesOnly ? " -ar" : liveMessagesOnly ? " -live" : String.Empty;
            var arguments = String.Format(@"-rh {0} -rs {1} -un {2} -up {3} -iq {4} -pub {5} -event {6}{7} -qd -od ""{8}""{9}", QuoteArgument(registryHost), QuoteArgument(schemaName), QuoteArgument(username), QuoteArgument(password), QuoteArgument(iQueue), QuoteArgument(publisher), QuoteArgument(eventType), dateRange, ExtractMessagesDirectory, archivedMessageOnly);
            if (!File.Exists(fileName)) {
                return false;
            }
            ExtractMessagesResult = null;
            ProcessUtil.RunCommandAsync_OutputReceived -= ExtractMessagesAsync_OutputReceived; //To prevent duplicates
            ProcessUtil.RunCommandAsync_Exited -= ExtractMessagesAsync_Exited; //To prevent duplicates
            ProcessUtil.RunCommandAsync_OutputReceived += ExtractMessagesAsync_OutputReceived;
            ProcessUtil.RunCommandAsync_Exited += ExtractMessagesAsync_Exited;
            ProcessUtil.RunCommandAsync(fileName, arguments);
            return true;
        }

        /// <summary>
        /// The .exp file only exists once the tool started by ExportSchemaAsync has written it, so
        /// this is meant to be called after ExportSchema_Finished reports success.
        /// </summary>
        public static SchemaExport GetSchemaExport(String schemaName) {
            return SchemaExportReader.ReadExport(GetSchemaExportPath(schemaName));
        }

        public static String GetSchemaExportPath(String schemaName) {
            return Path.Combine(ExportDirectory, schemaName + ".exp");
        }

        /// <summary>
        /// Builds paths inside the schema's runtime folder under ExportDirectory, i.e.
        /// ExportDirectory\schemaName\runtime\directoryPath\fileName.
        /// </summary>
        public static String GetResourcePath(String schemaName, String directoryPath, String fileName) {
            return Path.Combine(ExportDirectory, schemaName, "runtime", directoryPath, fileName);
        }

        /// <summary>
        /// Shortcut for the overload above with directoryPath fixed to monk_scripts\common.
        /// </summary>
        public static String GetResourcePath(String schemaName, String fileName) {
            return Path.Combine(ExportDirectory, schemaName, "runtime", "monk_scripts", "common", fileName);
        }

        /// <summary>
        /// Escapes a value as one command-line argument using the Windows rule where backslashes
        /// count only before a quote. Example: a"b gives "a\"b", and dir\ gives "dir\\" so the
        /// trailing backslash does not escape the closing quote. Null or empty values are returned
        /// unchanged, without quotes.
        /// </summary>
        private static String QuoteArgument(String value) {
            if (String.IsNullOrEmpty(value)) {
                return value;
            }
            // Doubles any run of backslashes in front of a quote and adds one more backslash to
            // escape that quote.
            var escaped = Regex.Replace(value, @"(\\*)""", @"$1$1\""");
            // Doubles trailing backslashes because the closing quote is appended right after them.
            escaped = Regex.Replace(escaped, @"(\\+)$", "$1$1");
            return "\"" + escaped + "\"";
        }

        /// <summary>
        /// Skips null events and blank lines, so an empty buffer at exit means the tool printed
        /// nothing.
        /// </summary>
        private static void ExportSchemaAsync_OutputReceived(Object sender, ProcessOutputEventArgs e) {
            if (e != null && !String.IsNullOrEmpty(e.Data)) {
                ExportSchemaResult.AppendLine(e.Data);
            }
        }

        /// <summary>
        /// Detaching first means output arriving after exit is not added to the buffer, and the
        /// next run starts with a single subscription.
        /// </summary>
        private static void ExportSchemaAsync_Exited(Object sender, EventArgs e) {
            ProcessUtil.RunCommandAsync_OutputReceived -= ExportSchemaAsync_OutputReceived;
            ProcessUtil.RunCommandAsync_Exited -= ExportSchemaAsync_Exited;

            var result = ExportSchemaResult.ToString();
            // Checks run in a fixed order (connection, access, missing schema) and the first match
            // decides the message; output that matches none of them, or no output at all, counts
            // as success.
            if (!String.IsNullOrEmpty(result)) {
                if (result.Contains(ERROR_CONNECTION_FAILED)) {
                    var message = ResourceUtil.GetResource(Resources.Resource.ResourceManager, "lblSTCUtil_ExportSchema_ConnectionFailed");
                    OnExportSchema_Finished(sender, new ExportSchemaEventArgs(ExportSchemaStatus.Failed, message));
                    return;
                }
                else if (result.Contains(ERROR_ACCESS_DENIED)) {
                    var message = ResourceUtil.GetResource(Resources.Resource.ResourceManager, "lblSTCUtil_ExportSchema_AccessDenied");
                    OnExportSchema_Finished(sender, new ExportSchemaEventArgs(ExportSchemaStatus.Failed, message));
                    return;
                }
                else if (Regex.Match(result, ERROR_SCHEMA_NOT_FOUND).Success) {
                    var message = ResourceUtil.GetResource(Resources.Resource.ResourceManager, "lblSTCUtil_ExportSchema_SchemaNotFound");
                    OnExportSchema_Finished(sender, new ExportSchemaEventArgs(ExportSchemaStatus.Failed, message));
                    return;
                }
            }

            OnExportSchema_Finished(sender, new ExportSchemaEventArgs(ExportSchemaStatus.Succeeded));
        }

        private static void ExportFullSchemaAsync_OutputReceived(Object sender, ProcessOutputEventArgs e) {
            if (e != null && !String.IsNullOrEmpty(e.Data)) {
                ExportFullSchemaResult.AppendLine(e.Data);
            }
        }

        /// <summary>
        /// Same classification as ExportSchemaAsync_Exited, reported through
        /// ExportFullSchema_Finished.
        /// </summary>
        private static void ExportFullSchemaAsync_Exited(Object sender, EventArgs e) {
            ProcessUtil.RunCommandAsync_OutputReceived -= ExportFullSchemaAsync_OutputReceived;
            ProcessUtil.RunCommandAsync_Exited -= ExportFullSchemaAsync_Exited;

            var result = ExportFullSchemaResult.ToString();
            if (!String.IsNullOrEmpty(result)) {
                if (result.Contains(ERROR_CONNECTION_FAILED)) {
                    var message = ResourceUtil.GetResource(Resources.Resource.ResourceManager, "lblSTCUtil_ExportSchema_ConnectionFailed");
                    OnExportFullSchema_Finished(sender, new ExportSchemaEventArgs(ExportSchemaStatus.Failed, message));
                    return;
                }
                else if (result.Contains(ERROR_ACCESS_DENIED)) {
                    var message = ResourceUtil.GetResource(Resources.Resource.ResourceManager, "lblSTCUtil_ExportSchema_AccessDenied");
                    OnExportFullSchema_Finished(sender, new ExportSchemaEventArgs(ExportSchemaStatus.Failed, message));
                    return;
                }
                else if (Regex.Match(result, ERROR_SCHEMA_NOT_FOUND).Success) {
                    var message = ResourceUtil.GetResource(Resources.Resource.ResourceManager, "lblSTCUtil_ExportSchema_SchemaNotFound");
                    OnExportFullSchema_Finished(sender, new ExportSchemaEventArgs(ExportSchemaStatus.Failed, message));
                    return;
                }
            }

            OnExportFullSchema_Finished(sender, new ExportSchemaEventArgs(ExportSchemaStatus.Succeeded));
        }

        private static void ExtractMessagesAsync_OutputReceived(Object sender, ProcessOutputEventArgs e) {
            if (e != null && !String.IsNullOrEmpty(e.Data)) {
                ExtractMessagesResult.AppendLine(e.Data);
            }
        }

        /// <summary>
        /// Same error checks as the export handlers, but the Failed event args carry no message
        /// text.
        /// </summary>
        private static void ExtractMessagesAsync_Exited(Object sender, EventArgs e) {
            ProcessUtil.RunCommandAsync_OutputReceived -= ExtractMessagesAsync_OutputReceived;
            ProcessUtil.RunCommandAsync_Exited -= ExtractMessagesAsync_Exited;

            var result = ExtractMessagesResult.ToString();
            if (!String.IsNullOrEmpty(result)) {
                if (result.Contains(ERROR_CONNECTION_FAILED)) {
                    var message = ResourceUtil.GetResource(Resources.Resource.ResourceManager, "lblSTCUtil_ExtractMessages_ConnectionFailed");
                    OnExtractMessages_Finished(sender, new ExtractMessagesEventArgs(ExtractMesagesStatus.Failed));
                    return;
                }
                else if (result.Contains(ERROR_ACCESS_DENIED)) {
                    var message = ResourceUtil.GetResource(Resources.Resource.ResourceManager, "lblSTCUtil_ExtractMessages_AccessDenied");
                    OnExtractMessages_Finished(sender, new ExtractMessagesEventArgs(ExtractMesagesStatus.Failed));
                    return;
                }
                else if (Regex.Match(result, ERROR_SCHEMA_NOT_FOUND).Success) {
                    var message = ResourceUtil.GetResource(Resources.Resource.ResourceManager, "lblSTCUtil_ExtractMessages_SchemaNotFound");
                    OnExtractMessages_Finished(sender, new ExtractMessagesEventArgs(ExtractMesagesStatus.Failed));
                    return;
                }
            }

            // On success the event carries the .evt files found in ExtractMessagesDirectory,
            // listed with the flag set to true.
            var extractorFiles = FileUtil.ListFileInDirectory(ExtractMessagesDirectory, "*.evt", true);
            OnExtractMessages_Finished(sender, new ExtractMessagesEventArgs(ExtractMesagesStatus.Succeeded, extractorFiles));
        }

        /// <summary>
        /// Does nothing when no handler is attached, so a finished run with no listener is silently
        /// dropped.
        /// </summary>
        protected static void OnExportSchema_Finished(Object sender, ExportSchemaEventArgs e) {
            if (ExportSchema_Finished != null) {
                ExportSchema_Finished(sender, e);
            }
        }

        protected static void OnExportFullSchema_Finished(Object sender, ExportSchemaEventArgs e) {
            if (ExportFullSchema_Finished != null) {
                ExportFullSchema_Finished(sender, e);
            }
        }

        protected static void OnExtractMessages_Finished(Object sender, ExtractMessagesEventArgs e) {
            if (ExtractMessages_Finished != null) {
                ExtractMessages_Finished(sender, e);
            }
        }

        /// <summary>
        /// One retry after the first failure; if the second attempt also throws, the error is
        /// swallowed and the folder may stay in place.
        /// </summary>
        private static void DeleteWorkingDirectoryThread() {
            try {
                FileUtil.DeleteDirectory(WorkingPath);
            }
            catch {
                try {
                    FileUtil.DeleteDirectory(WorkingPath);
                }
                catch {

                } 
            }
        }

    }
}
