/*
 * Loads, saves and edits a keyed list of settings stored as XML in a per-application file. The
 * default path is the application code plus ".config" under the application's file path, and
 * SetFilePath can replace it. The no-path overloads use that default. GetAppSettingsEntry and
 * SetAppSettingsEntry both load through the private loader, which reports through loaded whether
 * an IOException occurred, and then write back through SaveAppSettingsXml. Each synchronized call
 * holds a lock on the type only for its own duration.
 */
using System;
using System.Linq;
using System.Runtime.CompilerServices;

namespace Almevan.Shared.Util
{
    public class AppSettingsUtil
    {
        private const string APP_SETTINGS_FILE_NAME = "{0}.config";
        private static string _appSettingsFilePath;
        private static string AppSettingsFilePath
        {
            get
            {
                if (string.IsNullOrEmpty(_appSettingsFilePath))
                {
                    // Built only on the first read while no path is set; e.g. application code
                    // "abc" gives "abc.config" inside AppFilePath.
                    _appSettingsFilePath = System.IO.Path.Combine(ApplicationContext.Instance.AppFilePath, string.Format(APP_SETTINGS_FILE_NAME, ApplicationContext.Instance.ApplicationCodeValue));
                }
                return _appSettingsFilePath;
            }
        }

        [MethodImpl(MethodImplOptions.Synchronized)]
        public static void SetFilePath(string path)
        {
            // A null or empty path is ignored, so the current or default path stays in use.
            if (!string.IsNullOrEmpty(path))
            {
                _appSettingsFilePath = path;
            }
        }

        [MethodImpl(MethodImplOptions.Synchronized)]
        public static AppSettings LoadAppSettingsXml()
        {
            return LoadAppSettingsXml(AppSettingsFilePath);
        }

        [MethodImpl(MethodImplOptions.Synchronized)]
        public static AppSettings LoadAppSettingsXml(string pathSource)
        {
            bool loaded;
            return LoadAppSettingsXml(pathSource, out loaded);
        }

        [MethodImpl(MethodImplOptions.Synchronized)]
        private static AppSettings LoadAppSettingsXml(string pathSource, out bool loaded)
        {
            // loaded turns false only on an IOException; a missing file or any other error leaves
            // it true, which still lets callers write defaults.
            loaded = true;
            AppSettings appSettings = new AppSettings { FilePath = pathSource };
            try
            {
                if (!System.IO.File.Exists(pathSource))
                {
                    // A missing file yields empty settings whose FilePath is the requested path.
                    return appSettings;
                }
                appSettings = XmlUtil.Deserialize<AppSettings>(pathSource);
                appSettings.FilePath = pathSource;
            }
            catch (System.IO.IOException)
            {
                // Let it go...
                loaded = false;
                // appSettings is still the fresh instance here, so callers get empty settings with
                // no path.
                appSettings.FilePath = null;
            }
            catch (Exception ex)
            {
                // Other errors are logged; the fresh settings come back, or null if
                // deserialization returned null and setting its path threw.
                ErrorUtil.LogError(ex);
            }
            return appSettings;
        }

        [MethodImpl(MethodImplOptions.Synchronized)]
        public static void SaveAppSettingsXml(AppSettings appSettings)
        {
            SaveAppSettingsXml(AppSettingsFilePath, appSettings);
        }

        [MethodImpl(MethodImplOptions.Synchronized)]
        public static void SaveAppSettingsXml(string pathDestination, AppSettings appSettings)
        {
            try
            {
                // FilePath is updated before the write, so it changes even when serialization
                // fails.
                appSettings.FilePath = pathDestination;
                XmlUtil.Serialize(pathDestination, appSettings);
            }
            catch (System.IO.IOException)
            {
                // Let it go...
            }
            catch (Exception ex)
            {
                ErrorUtil.LogError(ex);
            }
        }

        public static string GetAppSettingsEntry(string pathSource, AppSettingType key, string defaultValue)
        {
            string returnedValue = defaultValue;
            bool loaded;
            AppSettings appSettings = LoadAppSettingsXml(pathSource, out loaded);
            if (appSettings != null && appSettings.Settings != null && appSettings.Settings.Count > 0)
            {
                var occurences = from e in appSettings.Settings where e.Key.Equals(key) select e;
                if (occurences.Count() > 0)
                {
                    // Only the first setting with the key is read; later duplicates are ignored.
                    return occurences.First().Value;
                }
            }
            // With no match, a non-empty default is appended and saved unless the load hit an
            // IOException, creating the file if absent; e.g. a missing file and default "1" write
            // one setting and return "1".
            if (loaded && !string.IsNullOrEmpty(defaultValue)) // Set the new settings to reflect the new app setting
            {
                if (appSettings == null)
                {
                    appSettings = new AppSettings();
                }
                appSettings.Settings.Add(new Setting { Key = key, Value = defaultValue });
                SaveAppSettingsXml(pathSource, appSettings);
            }
            return returnedValue;
        }

        public static void SetAppSettingsEntry(string pathDestination, AppSettingType key, string value)
        {
            bool loaded;
            AppSettings appSettings = LoadAppSettingsXml(pathDestination, out loaded);
            // After an IOException nothing is written, so the file is not replaced by a single
            // entry.
            if (!loaded)
            {
                return;
            }
            if (appSettings != null && appSettings.Settings != null && appSettings.Settings.Count > 0)
            {
                var occurences = from e in appSettings.Settings where e.Key.Equals(key) select e;
                if (occurences.Count() > 0)
                {
                    // Updates the first matching setting in place; duplicates keep their old
                    // values.
                    occurences.First().Value = value;
                }
                else
                {
                    appSettings.Settings.Add(new Setting { Key = key, Value = value });
                }
            }
            else
            {
                // Missing or empty settings are replaced by a new instance, and the save then
                // gives it the destination path.
                appSettings = new AppSettings();
                appSettings.Settings.Add(new Setting { Key = key, Value = value });
            }
            SaveAppSettingsXml(pathDestination, appSettings);
        }
    }
}
