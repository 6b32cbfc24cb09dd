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

        #endregion
    }
}
