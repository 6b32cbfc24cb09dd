/*
 * Finds connector plug-in DLLs in a Connectors folder under the application's startup path and
 * maps each connector kind to the concrete types that provide it. ListConnectorFiles sets the file
 * order: ".UI.Presentation." files first, then ".UI." files, then the rest. LoadConnectors loads
 * each file into the current domain, creates every concrete IConnector type and registers it under
 * each type its GetSupportedConnectors returns. LoadConnectorAssemblies inspects the files through
 * a ConnectorLoader in a temporary AppDomain that it then unloads. Both loaders report failures
 * through the static Log event instead of throwing, and GetConnectors builds instances from the
 * type lists held by ConnectorContext.Instance.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using Almevan.Connectors.Resources;


namespace Almevan.Connectors.Util
{
    /// <summary>
    /// All members are static, so the events are raised with a null sender and handlers attached to
    /// them apply to every caller in the process.
    /// </summary>
    public class ConnectorUtil
    {
        /// <summary>
        /// Load all Connectors (in Connectors directory)
        /// </summary>
        /// <returns>Dictionary with key=Connector found and Value=List of Type</returns>
        public static Dictionary<Type, List<Type>> LoadConnectors()
        {
            // Keyed by supported connector type. Each value lists the implementing types in file
            // order, and one implementing type can appear under several keys.
            Dictionary<Type, List<Type>> connectors = new Dictionary<Type, List<Type>>();

            // The outer catch covers failures outside a single file, such as the ArgumentException
            // from ListFileInDirectory. Whatever was collected so far is still returned.
            try
            {
                //Ensure that same connectors aren't added many times
                //but between versions
                HashSet<string> connectorNameObject = new HashSet<string>();

                //list all dll file in connectors directory
                string thisAssemblyFileName = new FileInfo(System.Reflection.Assembly.GetExecutingAssembly().Location).Name;
                // The order matters because connectors are de-duplicated by Name below. The first
                // file providing a given Name wins, so ".UI.Presentation." files take precedence
                // over ".UI." files, which take precedence over the rest.
                List<FileInfo> files = ConnectorUtil.ListConnectorFiles();

                if (files != null)
                {
                    foreach (FileInfo file in files)
                    {
                        try
                        {
                            // Skips a file with the same file name as the assembly running this
                            // code, so it is not loaded again as a plug-in.
                            if (file.Name != thisAssemblyFileName)
                            {
                                // Per-file flag, so "Connector loaded" is logged once per file, on
                                // the first type registered from it.
                                bool isConnectorFound = false;

                                //read assembly dll
                                System.Reflection.Assembly assembly = System.Reflection.Assembly.LoadFrom(file.FullName);

                                if (assembly != null)
                                {
                                    //read all types in assembly
                                    Type[] assemblytypes = assembly.GetExportedTypes();
                                    if (assemblytypes != null)
                                    {
                                        Type connectorType = typeof(IConnector);
                                        foreach (Type assemblyType in assemblytypes)
                                        {
                                            //if assembly type implements IConnector interface
                                            if (connectorType.IsAssignableFrom(assemblyType) && !assemblyType.IsAbstract && !assemblyType.IsInterface)
                                            {
                                                //read instance connector
                                                IConnector connector = Activator.CreateInstance(assemblyType) as IConnector;
                                                // A type whose instance reports a Name already seen
                                                // is skipped entirely. For example, if two DLLs both
                                                // contain a connector named "X", only the one from
                                                // the earlier file in the list is registered.
                                                if (!connectorNameObject.Contains(connector.Name))
                                                {
                                                    //list received connectors
                                                    foreach (Type receivedConnectorType in connector.GetSupportedConnectors())
                                                    {
                                                        // IConnector itself is never used as a key, so a
                                                        // connector that lists it among its supported types
                                                        // is not registered under the base interface.
                                                        if (receivedConnectorType != connectorType)
                                                        {
                                                            if (!isConnectorFound)
                                                            {
                                                                ConnectorUtil.LogMessage(LogType.Debug, string.Format("Connector loaded: {0}", file.Name));
                                                            }

                                                            if (!connectors.ContainsKey(receivedConnectorType))
                                                            {
                                                                connectors.Add(receivedConnectorType, new List<Type>());
                                                            }
                                                            connectors[receivedConnectorType].Add(assemblyType);

                                                            isConnectorFound = true;
                                                        }
                                                    }

                                                    // The name is recorded even when every supported
                                                    // type was IConnector, so later types with the same
                                                    // Name are still skipped.
                                                    connectorNameObject.Add(connector.Name);
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                        }
                        catch (Exception ex)
                        {
                            // Reads the product version from the file so the error log shows which
                            // build of the plug-in failed.
                            FileVersionInfo fileVersionInfo = FileVersionInfo.GetVersionInfo(file.FullName);
                            ConnectorUtil.LogMessage(LogType.Error, string.Format("Cannot load Connector file. Error: {0} Version={1}", file.Name, fileVersionInfo.ProductVersion), ex);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Reached only for errors outside the per-file try. The partly filled dictionary
                // is still returned.
                ConnectorUtil.LogMessage(LogType.Error, "An error occurred while loading Connectors. Error: {0}", ex);
            }

            return connectors;
        }

        /// <summary>
        /// Get list of assembly name (file name without extension)
        /// </summary>
        /// <returns></returns>
        public static List<string> GetConnectorAssemblyNames()
        {
            // Takes AssemblyName from every entry, including the placeholder entries that
            // LoadConnectorAssemblies adds for files that failed to load.
            return ConnectorUtil.LoadConnectorAssemblies().Select(p => p.AssemblyName).ToList();
        }

        /// <summary>
        /// Load all Connectors
        /// </summary>
        /// <returns>Assembly name</returns>
        public static List<ConnectorAssembly> LoadConnectorAssemblies()
        {
            List<ConnectorAssembly> connectors = new List<ConnectorAssembly>();

            try
            {
                //list all dll file in connectors directory
                FileInfo thisAssemblyFileInfo = new FileInfo(System.Reflection.Assembly.GetExecutingAssembly().Location);
                string thisAssemblyFileName = thisAssemblyFileInfo.Name;
                // Derives the assembly name used to create ConnectorLoader in the temporary
                // domain, e.g. "Almevan.Connectors.dll" becomes "Almevan.Connectors".
                string thisAssemblyNameWithoutExt = thisAssemblyFileInfo.Name.Replace(".dll", string.Empty);
                List<FileInfo> files = ConnectorUtil.ListConnectorFiles();

                if (files != null)
                {
                    //create temp domain
                    AppDomainSetup tempDomainSetup = new AppDomainSetup();
                    tempDomainSetup.ApplicationName = "TempDomain";
                    // Files are inspected inside this separate domain, so the plug-in assemblies
                    // loaded there are released when the domain is unloaded instead of staying in
                    // the current domain.
                    AppDomain tempDomain = AppDomain.CreateDomain("TempDomain", AppDomain.CurrentDomain.Evidence, tempDomainSetup);

                    foreach (FileInfo file in files)
                    {
                        try
                        {
                            if (file.Name != thisAssemblyFileName)
                            {
                                // A new ConnectorLoader is created in the temporary domain for
                                // each file. A null result means nothing is added for that file.
                                ConnectorAssembly connectorAssembly = (tempDomain.CreateInstanceAndUnwrap(thisAssemblyNameWithoutExt, typeof(ConnectorLoader).FullName) as ConnectorLoader).LoadConnector(file);
                                if (connectorAssembly != null)
                                {
                                    connectors.Add(connectorAssembly);
                                }
                            }
                        }
                        catch (Exception ex)
                        {
                            FileVersionInfo fileVersionInfo = FileVersionInfo.GetVersionInfo(file.FullName);
                            // A file that fails still appears in the result. Its file name without
                            // extension fills both of the first two arguments, followed by its
                            // full path and product version.
                            connectors.Add(new ConnectorAssembly(Path.GetFileNameWithoutExtension(file.Name), Path.GetFileNameWithoutExtension(file.Name), file.FullName, fileVersionInfo.ProductVersion));
                            ConnectorUtil.LogMessage(LogType.Error, string.Format("Cannot load Connector file. Error: {0} Version={1}", file.Name, fileVersionInfo.ProductVersion), ex);
                        }
                    }

                    // The domain is shared by every iteration, so it is unloaded only after all
                    // files are processed.
                    AppDomain.Unload(tempDomain);
                }
            }
            catch (Exception ex)
            {
                ConnectorUtil.LogMessage(LogType.Error, "An error occurred while loading Connectors. Error: {0}", ex);
            }

            return connectors;
        }

        /// <summary>
        /// Get Connector instance
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="type"></param>
        /// <returns></returns>
        public static T GetConnectorInstance<T>(Type type)
        {
            // Returns default(T), which is null for reference types, when type is null or cannot
            // be assigned to T. Otherwise a new instance is made through the parameterless
            // constructor.
            T result = default(T);

            if (type != null && typeof(T).IsAssignableFrom(type))
            {
                result = (T)Activator.CreateInstance(type);
            }

            return result;
        }

        /// <summary>
        /// Get Connector instances
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <returns></returns>
        public static List<T> GetConnectors<T>()
        {
            List<T> connectors = new List<T>();

            // Each call creates new instances. A listed type that cannot be assigned to T
            // contributes default(T), so the result always has one entry per listed type.
            List<Type> connectorTypes = ConnectorContext.Instance.GetConnectors(typeof(T));
            foreach (Type connectorType in connectorTypes)
            {
                connectors.Add(ConnectorUtil.GetConnectorInstance<T>(connectorType));
            }

            return connectors;
        }
        /// <summary>
        /// These name markers drive the ordering in ListConnectorFiles. The presentation marker is
        /// tested first because any name containing ".UI.Presentation." also contains ".UI.".
        /// </summary>
        private const string UI_DLL = ".UI.";
        private const string UI_PRESENTATION_DLL = ".UI.Presentation.";

        #region Logging/Error
        /// <summary>
        /// Log carries debug and error messages from loading, and ConnectorError carries errors
        /// reported through ReportConnectorError.
        /// </summary>
        public static event EventHandler<LogEventArgs> Log;
        public static event EventHandler<ConnectorErrorEventArgs> ConnectorError;

        public static void LogMessage(LogType logType, string message)
        {
            // Convenience overload that logs without an exception.
            ConnectorUtil.LogMessage(logType, message, null);
        }

        public static void LogMessage(LogType logType, string message, Exception exception)
        {
            ConnectorUtil.OnLog(new LogEventArgs(logType, message, exception));
        }

        /// <summary>
        /// Wraps the error type, message and exception into event arguments and raises
        /// ConnectorError.
        /// </summary>
        public static void ReportConnectorError(ConnectorErrorType errorType, string message, Exception exception)
        {
            ConnectorUtil.OnConnectorError(new ConnectorErrorEventArgs(errorType, message, exception));
        }

        protected static void OnLog(LogEventArgs e)
        {
            // With no subscribers the message is dropped silently, so logging never fails.
            if (ConnectorUtil.Log != null)
            {
                ConnectorUtil.Log(null, e);
            }
        }

        protected static void OnConnectorError(ConnectorErrorEventArgs e)
        {
            if (ConnectorUtil.ConnectorError != null)
            {
                ConnectorUtil.ConnectorError(null, e);
            }
        }
        #endregion

        #region File Operation

        /// <summary>
        /// List all dll file in Connectors directory
        /// </summary>
        /// <returns></returns>
        private static List<FileInfo> ListConnectorFiles()
        {
            // Lists only top-level "*.dll" files, treated as a search pattern rather than a regex,
            // in the "Connectors" folder under the startup path.
            List<FileInfo> files = ConnectorUtil.ListFileInDirectory(string.Format(@"{0}/Connectors/", Application.StartupPath), @"*.dll", false, false);
            List<FileInfo> result = new List<FileInfo>();

            // With A.dll, B.UI.dll and C.UI.Presentation.dll, this pass takes C, the next takes B,
            // and the last takes A, giving the order C, B, A.
            result.AddRange(files.Where(p => p.FullName.Contains(ConnectorUtil.UI_PRESENTATION_DLL)));
            // The Contains check on result keeps files taken in an earlier pass from being added
            // twice.
            result.AddRange(files.Where(p => !result.Contains(p) && p.FullName.Contains(ConnectorUtil.UI_DLL)));
            result.AddRange(files.Where(p => !result.Contains(p)));

            return result;
        }

        /// <summary>
        /// List file in directory
        /// </summary>
        /// <param name="path"></param>
        /// <param name="extension"></param>
        /// <param name="isExtensionRegex"></param>
        /// <param name="recursive"></param>
        /// <returns></returns>
        private static List<FileInfo> ListFileInDirectory(string path, string extension, bool isExtensionRegex, bool recursive)
        {
            DirectoryInfo directory = null;

            try
            {
                // Any exception from the DirectoryInfo constructor becomes an ArgumentException,
                // and the original exception is discarded.
                directory = new DirectoryInfo(path);
            }
            catch
            {
                throw new ArgumentException("Invalid Directory path");
            }

            List<FileInfo> files = new List<FileInfo>();

            // A missing directory yields an empty list rather than an error.
            if (directory.Exists)
            {
                if (!string.IsNullOrEmpty(extension))
                {
                    if (isExtensionRegex)
                    {
                        // In regex mode the pattern is matched against the full path, not just the
                        // file name.
                        files = directory.GetFiles().Where(p => Regex.IsMatch(p.FullName, extension)).ToList();
                    }
                    else
                    {
                        // In non-regex mode the extension is used as a file-system search pattern
                        // such as "*.dll".
                        files = directory.GetFiles(extension).ToList();
                    }
                }
                else
                {
                    // A null or empty extension lists every file in the directory.
                    files = directory.GetFiles().ToList();
                }

                if (recursive)
                {
                    // Recursion is depth-first, and each directory's own files are added before
                    // the files of its subdirectories.
                    DirectoryInfo[] subDirectories = directory.GetDirectories();
                    if (subDirectories != null && subDirectories.Length > 0)
                    {
                        foreach (var subDirectory in subDirectories)
                        {
                            List<FileInfo> fileInfos = ListFileInDirectory(subDirectory.FullName, extension, isExtensionRegex, recursive);
                            if (fileInfos != null && fileInfos.Count > 0)
                            {
                                files.AddRange(fileInfos.ToList());
                            }
                        }
                    }
                }
            }

            return files;
        }
        #endregion
    }
}
