using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;
using System.Text;
using System.IO;
using System.Diagnostics;
using Microsoft.Win32;

namespace Almevan.Shared.Util
{
    public class FileAssociationUtil
    {
        // File association registry locations
        private static string REGISTRY_ENTRY_PERCEIVED_TYPE = "PerceivedType";
        private static string REGISTRY_ENTRY_MRULIST = "MRUList";
        private static string REGISTRY_ENTRY_FRIENDLY_APP_NAME = "FriendlyAppName";
        private static string REGISTRY_SUBKEY_OPEN = "\\shell\\Open";
        private static string REGISTRY_SUBKEY_OPEN_COMMAND = "\\shell\\open\\command";
        private static string REGISTRY_SUBKEY_EDIT_COMMAND = "\\shell\\edit\\command";
        private static string REGISTRY_SUBKEY_APPLICATIONS = "Applications\\";
        private static string REGISTRY_SUBKEY_SYSTEM_FILE_ASSOCIATION = "SystemFileAssociations\\";
        private static string REGISTRY_SUBKEY_FILE_EXTENSION = "Software\\Microsoft\\Windows\\CurrentVersion\\Explorer\\FileExts\\";
        private static string REGISTRY_SUBKEY_PROG_IDS = "\\OpenWithProgids";
        private static string REGISTRY_SUBKEY_OPEN_WITH_LIST = "\\OpenWithList";

        [DllImport("Kernel32.dll", EntryPoint = "GetShortPathName")]
        private static extern uint GetShortPathName(string lpszLongPath, [Out] StringBuilder lpszShortPath, uint cchBuffer);

        public static void Associate(string extension, string programID, string description, string icon, string application)
        {
            Registry.ClassesRoot.CreateSubKey(extension).SetValue(string.Empty, programID);

            if ((programID != null) && (programID.Length > 0))
            {
                using (RegistryKey key = Registry.ClassesRoot.CreateSubKey(programID))
                {
                    if (description != null)
                    {
                        key.SetValue(string.Empty, description);
                    }

                    if (icon != null)
                    {
                        key.CreateSubKey("DefaultIcon").SetValue(string.Empty, ToShortPathName(icon));
                    }

                    if (application != null)
                    {
                        key.CreateSubKey("Shell\\Open\\Command").SetValue(string.Empty, ToShortPathName(application) + " \"%1\"");
                    }
                }
            }
        }

        public static bool IsAssociated(string extension)
        {
            RegistryKey result = Registry.ClassesRoot.OpenSubKey(extension, false);
            return result != null;
        }

        // For a given file extension, query the registry to obtain a list of applications that can open that file type.
        // This method returns a list of applications found in the 3 possible places these file association records
        // can be found in the registry:  <file.ext>\OpenWithProgids, <file.ext>\OpenWithList, HKCU ...Explorer\FileExts\<.ext>.
        // Since this list contains a mix of file type objects and application names, trace through the appropriate
        // sections in the registry to resolve the application names.
        // 
        // Results are returned in a list of KeyValuePair's, where the Key contains a 'friendly' application name for use
        // in a control (if one is available), and the Value contains the application command name.
        //
        // Note: This method does not keep track of where applications are registered (Current User vs. Local Machine).
        public static List<KeyValuePair<string, string>> GetOpenWithList(string extension)
        {
            var listOpenWithApplication = new List<KeyValuePair<string, string>>();
            var application = string.Empty;
            List<string> openWithProgIdsRegistryApplicationNames = new List<string>();
            List<string> openWithListRegistryApplicationNames = new List<string>();
            List<string> openWithPerceivedTypeRegistryApplicationNames = new List<string>();

            if (IsAssociated(extension))
            {
                // Get Current User 'Open With' application list(s).
                // Current User OpenWithProgIds registry subkey can contain mixture of filetype object and application progId.
                using (RegistryKey key = Registry.CurrentUser.OpenSubKey(String.Format("{0}{1}{2}", REGISTRY_SUBKEY_FILE_EXTENSION, extension, REGISTRY_SUBKEY_PROG_IDS)))
                {
                    if (key != null)
                    {
                        openWithProgIdsRegistryApplicationNames = GetApplicationNamesFromProgIds(key, openWithProgIdsRegistryApplicationNames);
                    }
                }
                // Current user OpenWithList registry subkey can contain mixture of filetype object and application progId.
                using (RegistryKey key = Registry.CurrentUser.OpenSubKey(String.Format("{0}{1}{2}", REGISTRY_SUBKEY_FILE_EXTENSION, extension, REGISTRY_SUBKEY_OPEN_WITH_LIST)))
                {
                    if (key != null)
                    {
                        openWithListRegistryApplicationNames = GetApplicationNamesFromMRUList(key, openWithListRegistryApplicationNames);
                    }
                }
                using (RegistryKey key = Registry.CurrentUser.OpenSubKey(String.Format("{0}{1}", REGISTRY_SUBKEY_FILE_EXTENSION, extension)))
                {
                    if (key != null)
                    {
                        openWithPerceivedTypeRegistryApplicationNames = GetApplicationNamesFromPerceivedType(key, openWithPerceivedTypeRegistryApplicationNames);
                    }
                }

                // Extension is directly mapped to an ApplicationID (modifies a HKCR\.xxx Default value to point to a ProgId directly)
                using (RegistryKey key = Registry.ClassesRoot.OpenSubKey(String.Format("{0}{1}", extension, REGISTRY_SUBKEY_PROG_IDS)))
                {
                    if (key != null)
                    {
                        openWithProgIdsRegistryApplicationNames = GetApplicationNamesFromProgIds(key, openWithProgIdsRegistryApplicationNames);
                    }
                }
                // Extension may contain optional OpenWithList in Registry.ClassesRoot (Local Machine) subkey, containing subkey with all application that can open filetype.
                using (RegistryKey key = Registry.ClassesRoot.OpenSubKey(String.Format("{0}{1}", extension, REGISTRY_SUBKEY_OPEN_WITH_LIST)))
                {
                    if (key != null)
                    {
                        openWithListRegistryApplicationNames = GetApplicationNamesFromLocalMachineOpenWithList(key, openWithListRegistryApplicationNames);
                    }
                }
                using (RegistryKey key = Registry.ClassesRoot.OpenSubKey(extension))
                {
                    if (key != null)
                    {
                        openWithPerceivedTypeRegistryApplicationNames = GetApplicationNamesFromPerceivedType(key, openWithPerceivedTypeRegistryApplicationNames);
                    }
                }

                foreach (string app in openWithProgIdsRegistryApplicationNames)
                {
                    using (RegistryKey key = Registry.ClassesRoot.OpenSubKey(String.Format("{0}{1}", app, REGISTRY_SUBKEY_OPEN)))
                    {
                        application = GetFriendlyApplicationName(key);
                    }
                    listOpenWithApplication = CheckFileVersionInfo(null, app, REGISTRY_SUBKEY_OPEN_COMMAND, listOpenWithApplication, ref application);
                    listOpenWithApplication = CheckFileVersionInfo(null, app, REGISTRY_SUBKEY_EDIT_COMMAND, listOpenWithApplication, ref application);
                }

                // get the SystemFileAssociations for each native file type (i.e.,a PerceivedType )
                foreach (string name in openWithPerceivedTypeRegistryApplicationNames)
                {
                    using (RegistryKey key = Registry.ClassesRoot.OpenSubKey(String.Format("{0}{1}{2}", REGISTRY_SUBKEY_SYSTEM_FILE_ASSOCIATION, name, REGISTRY_SUBKEY_OPEN)))
                    {
                        if (key != null)
                        {
                            application = GetFriendlyApplicationName(key);
                        }
                    }

                    using (RegistryKey key = Registry.ClassesRoot.OpenSubKey(String.Format("{0}{1}{2}", REGISTRY_SUBKEY_SYSTEM_FILE_ASSOCIATION, name, REGISTRY_SUBKEY_OPEN_WITH_LIST)))
                    {
                        if (key != null)
                        {
                            // Systemfile associations do not have list, but add this just in case
                            openWithListRegistryApplicationNames = GetApplicationNamesFromLocalMachineOpenWithList(key, openWithListRegistryApplicationNames);
                        }
                    }

                    listOpenWithApplication = CheckFileVersionInfo(REGISTRY_SUBKEY_SYSTEM_FILE_ASSOCIATION, name, REGISTRY_SUBKEY_OPEN_COMMAND, listOpenWithApplication, ref application);
                    listOpenWithApplication = CheckFileVersionInfo(REGISTRY_SUBKEY_SYSTEM_FILE_ASSOCIATION, name, REGISTRY_SUBKEY_EDIT_COMMAND, listOpenWithApplication, ref application);
                }

                foreach (string app in openWithListRegistryApplicationNames)
                {
                    // get the applications data from Registry.ClassesRoot\Applications, and use the friendly name, if there is one.
                    // Otherwise, use the file version information.
                    using (RegistryKey key = Registry.ClassesRoot.OpenSubKey(String.Format("{0}{1}{2}", REGISTRY_SUBKEY_APPLICATIONS, app, REGISTRY_SUBKEY_OPEN)))
                    {
                        if (key != null)
                        {
                            application = GetFriendlyApplicationName(key);
                        }
                    }
                    listOpenWithApplication = CheckFileVersionInfo(REGISTRY_SUBKEY_APPLICATIONS, app, REGISTRY_SUBKEY_OPEN_COMMAND, listOpenWithApplication, ref application);
                    listOpenWithApplication = CheckFileVersionInfo(REGISTRY_SUBKEY_APPLICATIONS, app, REGISTRY_SUBKEY_EDIT_COMMAND, listOpenWithApplication, ref application);
                }
            }

            return listOpenWithApplication;
        }

        #region Private Helper Methods

        // get the application data (application path command and application name), or exit this
        // method if the application does not exist.
        private static List<KeyValuePair<string, string>> CheckFileVersionInfo(string subkey1, string application, string subkey2, List<KeyValuePair<string, string>> kvpList, ref string friendlyAppName)
        {
            string displayName = string.Empty;

            using (RegistryKey key = Registry.ClassesRoot.OpenSubKey(String.Format("{0}{1}{2}", subkey1, application, subkey2)))
            {
                if (key != null)
                {
                    object registrySubKeyDefaultValue = key.GetValue(string.Empty);
                    if (registrySubKeyDefaultValue != null)
                    {
                        string commandName = string.Empty;
                        commandName = SetCommandName(registrySubKeyDefaultValue.ToString());

                        string applicationPath = string.Empty;
                        applicationPath = SetApplicationPath(commandName);

                        // If there is a friendly app name provided, use it.
                        if (!String.IsNullOrEmpty(friendlyAppName))
                        {
                            displayName = friendlyAppName;
                            friendlyAppName = string.Empty;
                        }
                        // Otherwise, retrieve friendly app name, either from a file version description, or the filename.
                        else if (File.Exists(applicationPath))
                        {
                            FileVersionInfo fileVersionInfo = FileVersionInfo.GetVersionInfo(SetApplicationName(commandName));
                            displayName = fileVersionInfo.FileDescription;

                            if (String.IsNullOrEmpty(displayName))
                            {
                                using (RegistryKey appKey = Registry.ClassesRoot.OpenSubKey(String.Format("{0}{1}{2}", REGISTRY_SUBKEY_APPLICATIONS, fileVersionInfo.FileName, REGISTRY_SUBKEY_OPEN)))
                                {
                                    if (appKey != null)
                                    {
                                        displayName = GetFriendlyApplicationName(appKey);
                                    }
                                }
                            }
                            if (String.IsNullOrEmpty(displayName))
                            {
                                displayName = new FileInfo(applicationPath).Name;
                            }

                            // Add only unique application keys to the result list.
                            bool add = true;
                            foreach (KeyValuePair<string, string> kvp in kvpList)
                            {
                                if (kvp.Key == displayName)
                                {
                                    add = false;
                                    break;
                                }
                            }
                            if (add)
                            {
                                kvpList.Add(new KeyValuePair<string, string>(displayName, commandName));
                                displayName = string.Empty;
                            }
                        }
                    }
                }

                return kvpList;
            }
        }

        private static string SetCommandName(string registryCommand)
        {
            // registry command may be of the form:
            // "c:\Program Files\Microsoft Office\Office15\excel.exe" "%1"
            // For the open method report launcher, only the executable path is needed.

            // Strip the arguments starting at the first '%'.
            if (registryCommand.Contains('%'))
            {
                registryCommand = registryCommand.Substring(0, registryCommand.IndexOf('%') - 1);
                registryCommand = registryCommand.Trim();
            }
            return registryCommand;
        }
        private static string SetApplicationPath(string commandName)
        {
            string applicationPath = string.Empty;

            if (commandName.ToLower().Contains(".exe"))
            {
                int index = commandName.ToLower().IndexOf(".exe") + 4;
                if (index >= 0 && index < commandName.Length)
                {
                    applicationPath = commandName.Remove(index);
                }
                else
                {
                    applicationPath = commandName;
                }
            }
            else
            {
                return null;
            }
            return applicationPath.TrimStart('"');
        }
        private static string SetApplicationName(string commandName)
        {
            string applicationName = string.Empty;

            if (commandName.ToLower().Contains(".dll"))
            {
                int indexDll = commandName.ToLower().IndexOf(".dll") + 4;
                int indexExe = commandName.ToLower().IndexOf(".exe") + 4;

                if (indexDll >= 0 && indexExe >= 0 && indexDll < commandName.Length && indexExe < commandName.Length)
                {
                    applicationName = commandName.Remove(indexDll);
                    applicationName = applicationName.Remove(0, indexExe);
                }
                else
                {
                    applicationName = commandName;
                }
            }
            else if (commandName.ToLower().Contains(".exe"))
            {
                int index = commandName.ToLower().IndexOf(".exe") + 4;

                if (index >= 0 && index < commandName.Length)
                {
                    applicationName = commandName.Remove(index);
                }
                else
                {
                    applicationName = commandName;
                }
            }

            applicationName = applicationName.Trim(new char[] { ' ', '\"' });

            if (String.IsNullOrEmpty(applicationName))
            {
                applicationName = commandName;
            }

            return applicationName;
        }

        // Given a RegistryKey for a file type, get the most recently used and application from the MRU subkey for that file type.
        // The 'OpenWithList' entry value contains an MRU list of character code references to values stored in the OpenWithList
        // subkey.
        private static List<string> GetApplicationNamesFromMRUList(RegistryKey key, List<string> openWithListRegistryApplicationNames)
        {
            foreach (string subKeyName in key.GetValueNames())
            {
                // Get the subkey for the OpenWithList, and trace to its MRU, adding only application entries to the OpenWithList.
                if (String.Equals(subKeyName, REGISTRY_ENTRY_MRULIST))
                {
                    object registryEntryValue = key.GetValue(REGISTRY_ENTRY_MRULIST);
                    if (registryEntryValue != null)
                    {
                        string mruList = registryEntryValue.ToString();

                        for (int i = 0; i < mruList.Length; i++)
                        {
                            char mruKeyRef = mruList[i];
                            object applicationName = key.GetValue(mruKeyRef.ToString());
                            if (applicationName != null)
                            {
                                openWithListRegistryApplicationNames.Add(applicationName.ToString());
                            }
                        }
                        break;
                    }
                }
            }
            return openWithListRegistryApplicationNames;
        }

        // Given a RegistryKey for a file type, get the list of applications for that file type.
        private static List<string> GetApplicationNamesFromLocalMachineOpenWithList(RegistryKey key, List<string> openWithListRegistryApplicationNames)
        {

            foreach (string subKeyName in key.GetSubKeyNames())
            {
                openWithListRegistryApplicationNames.Add(subKeyName);
            }
            return openWithListRegistryApplicationNames;
        }

        private static List<string> GetApplicationNamesFromPerceivedType(RegistryKey key, List<string> openWithPerceivedTypeRegistryApplicationNames)
        {
            foreach (string subKeyName in key.GetValueNames())
            {
                if (String.Equals(subKeyName, REGISTRY_ENTRY_PERCEIVED_TYPE))
                {
                    object registryEntryValue = key.GetValue(REGISTRY_ENTRY_PERCEIVED_TYPE);

                    if ((registryEntryValue != null) && (!String.IsNullOrEmpty(registryEntryValue.ToString())))
                    {
                        openWithPerceivedTypeRegistryApplicationNames.Add(registryEntryValue.ToString());
                    }
                }
            }
            return openWithPerceivedTypeRegistryApplicationNames;
        }

        private static List<string> GetApplicationNamesFromProgIds(RegistryKey key, List<string> openWithProgIdsRegistryApplicationNames)
        {
            foreach (string applicationId in key.GetValueNames())
            {
                openWithProgIdsRegistryApplicationNames.Add(applicationId);
            }
            return openWithProgIdsRegistryApplicationNames;
        }

        // get the user friendly name of an application from the application subkey pointed to by a locallymachine\Applications path.
        private static string GetFriendlyApplicationName(RegistryKey key)
        {
            string friendlyAppName = null;

            if (key != null)
            {
                string[] valueNames = key.GetValueNames();

                for (int i = 0; i < valueNames.Length; i++)
                {
                    if (String.Equals(valueNames[i], REGISTRY_ENTRY_FRIENDLY_APP_NAME))
                    {
                        object registryEntryValue = key.GetValue(REGISTRY_ENTRY_FRIENDLY_APP_NAME);
                        if ((registryEntryValue != null) && (!String.IsNullOrEmpty(registryEntryValue.ToString())))
                        {
                            friendlyAppName = registryEntryValue.ToString();
                            break;
                        }
                    }
                    return null;
                }
            }
            return friendlyAppName;
        }

        private static string ToShortPathName(string longName)
        {
            StringBuilder s = new StringBuilder(1000);
            uint iSize = (uint)s.Capacity;
            GetShortPathName(longName, s, iSize);
            return s.ToString();
        }
        #endregion
    }
}
