using System;
using System.Collections.Generic;
using System.Globalization;
using Microsoft.Win32;

namespace Almevan.Shared.Util
{
    /// <summary>
    /// Information on the operating system (sent in the call context of the Almevan services) and its ODBC drivers.
    /// </summary>
    public static class SystemUtil
    {
        #region Constants

        private const string ODBC_DRIVERS_KEY = @"SOFTWARE\ODBC\ODBCINST.INI\ODBC Drivers";
        private const string ODBC_DATA_SOURCES_KEY = @"SOFTWARE\ODBC\ODBC.INI\ODBC Data Sources";

        #endregion

        #region Public methods

        /// <summary>
        /// Returns the name and version of the operating system.
        /// </summary>
        public static string GetOperatingSystemFullName()
        {
            return Environment.OSVersion.VersionString;
        }

        /// <summary>
        /// Returns the language of the operating system (e.g. "en-US").
        /// </summary>
        public static string GetOperatingSystemLanguage()
        {
            return CultureInfo.InstalledUICulture.Name;
        }

        /// <summary>
        /// Returns the architecture of the operating system.
        /// </summary>
        public static ProcessorArchitecture GetProcessorArchitecture()
        {
            string architecture = Environment.GetEnvironmentVariable("PROCESSOR_ARCHITECTURE") ?? string.Empty;
            if (architecture.Equals("IA64", StringComparison.OrdinalIgnoreCase))
            {
                return ProcessorArchitecture.Itanium64;
            }
            return Environment.Is64BitOperatingSystem ? ProcessorArchitecture.Bit64 : ProcessorArchitecture.Bit32;
        }

        /// <summary>
        /// Returns the names of the ODBC drivers installed on the system (none where there is no ODBC registry).
        /// </summary>
        public static List<string> GetSystemODBCDrivers()
        {
            List<string> result = new List<string>();
            using (RegistryKey key = Registry.LocalMachine.OpenSubKey(ODBC_DRIVERS_KEY))
            {
                if (key != null)
                {
                    result.AddRange(key.GetValueNames());
                }
            }
            return result;
        }

        /// <summary>
        /// Returns the ODBC data sources of the user and of the system (none where there is no ODBC registry).
        /// </summary>
        public static List<ODBCDataSource> GetAllODBCDataSources()
        {
            List<ODBCDataSource> result = new List<ODBCDataSource>();
            foreach (RegistryKey root in new[] { Registry.CurrentUser, Registry.LocalMachine })
            {
                using (RegistryKey key = root.OpenSubKey(ODBC_DATA_SOURCES_KEY))
                {
                    if (key != null)
                    {
                        foreach (string name in key.GetValueNames())
                        {
                            result.Add(new ODBCDataSource(name, key.GetValue(name) as string));
                        }
                    }
                }
            }
            return result;
        }

        #endregion
    }
}
