/*
 * Finds, checks and starts installed Almevan applications through the local machine registry. The
 * launch path comes from an InstalledPath value under a per-application key, read from the native
 * registry view first and then from Wow6432Node. Both the installed check and the full executable
 * path come from that lookup, and StartApplication chains them before calling Process.Start. The
 * version is read separately, by matching display names among the Windows Uninstall entries.
 */
using Microsoft.Win32;
using System.Diagnostics;

namespace Almevan.Shared.Util
{
    public class ApplicationUtil
    {
        public static bool IsApplicationInstalled(ApplicationCode applicationCode)
        {
            return !string.IsNullOrEmpty(GetApplicationLaunchPath(applicationCode));
        }

        /// <summary>
        /// Returns null when neither key exists or the key has no InstalledPath value; a value of
        /// any other type is turned into text with ToString.
        /// </summary>
        public static string GetApplicationLaunchPath(ApplicationCode applicationCode)
        {
            string path = $"Software\\Almevan\\Almevan {ApplicationCodeUtil.GetValue(applicationCode)}";
            RegistryKey registryKey = Registry.LocalMachine.OpenSubKey(path);
            if (registryKey == null)
            {
                path = $"Software\\Wow6432Node\\Almevan\\Almevan {ApplicationCodeUtil.GetValue(applicationCode)}";
                registryKey = Registry.LocalMachine.OpenSubKey(path);
            }
            if (registryKey != null)
            {
                object installedPath = registryKey.GetValue("InstalledPath");
                if (installedPath != null)
                {
                    return installedPath.ToString();
                }
            }
            return null;
        }

        public static string GetInstalledApplicationVersion(ApplicationCode applicationCode)
        {
            var path = @"Software\Wow6432Node\Microsoft\Windows\CurrentVersion\Uninstall";
            RegistryKey key = Registry.LocalMachine.OpenSubKey(path);
            if (key == null)
            {
                path = @"Software\Microsoft\Windows\CurrentVersion\Uninstall";
                key = Registry.LocalMachine.OpenSubKey(path);
            }
            if (key != null)
            {
                foreach (string subkey_name in key.GetSubKeyNames())
                {
                    RegistryKey subkey = key.OpenSubKey(subkey_name);
                    // Only the first entry whose DisplayName exactly equals the display name with
                    // every ™ removed counts. The match is case-sensitive, and an entry with no
                    // DisplayName compares as an empty string.
                    if (subkey.GetValue("DisplayName", string.Empty) as string == ApplicationCodeUtil.GetDisplayName(applicationCode).Replace("™", string.Empty))
                    {
                        return subkey.GetValue("DisplayVersion", "1.0.0.0") as string;
                    }
                }
            }
            // Also the result when there is no Uninstall key or no matching entry, so callers
            // cannot tell a missing install from version 1.0.0.0.
            return "1.0.0.0";
        }

        public static string GetApplicationFileName(ApplicationCode applicationCode)
        {
            return $"{ApplicationCodeUtil.GetValue(applicationCode)}.exe";
        }

        public static string GetApplicationLaunchPathAndName(ApplicationCode applicationCode)
        {
            // The two parts are joined with no separator, so InstalledPath must end in one; for a
            // code whose value is Foo, this appends Foo.exe.
            return GetApplicationLaunchPath(applicationCode) + GetApplicationFileName(applicationCode);
        }

        public static bool StartApplication(ApplicationCode applicationCode)
        {
            return StartApplication(applicationCode, null);
        }

        public static bool StartApplication(ApplicationCode applicationCode, string arguments)
        {
            if (IsApplicationInstalled(applicationCode))
            {
                string path = GetApplicationLaunchPathAndName(applicationCode);
                if (arguments != null)
                {
                    Process.Start(path, arguments);
                }
                else
                {
                    Process.Start(path);
                }
                // True only means a launch was attempted; exceptions from Process.Start reach the
                // caller.
                return true;
            }
            return false;
        }
    }
}
