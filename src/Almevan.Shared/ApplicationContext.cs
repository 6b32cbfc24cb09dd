/*
 * Holds process-wide application state in one lazily created instance: the running application's
 * identity, its folder paths, and its settings. AppSettings, CommonSettings and Modules are loaded
 * on first read through utility classes and cached in fields. The persisted user settings read and
 * write entries of the cached AppSettings object and save to disk right after each write. The path
 * properties are rebuilt on every call from ApplicationCode, so they reflect whatever code is set
 * when they are read. ResetAppSettings drops the cache so that the next read reloads from XML.
 */
#region Using Directives

using Almevan.Shared.Util;

using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.Reflection;
using System.Runtime.InteropServices;

#endregion

namespace Almevan.Shared
{
    public class ApplicationContext
    {
        #region Dll imports

        /// <summary>
        /// Both native imports are used only by ApplicationIsActivated, to compare the process
        /// owning the foreground window with this process.
        /// </summary>
        [DllImport("user32.dll", CharSet = CharSet.Auto, ExactSpelling = true)]
        private static extern IntPtr GetForegroundWindow();

        /// <summary>
        /// The returned thread id is ignored; only the processId out parameter is read.
        /// </summary>
        [DllImport("user32.dll", CharSet = CharSet.Auto, SetLastError = true)]
        private static extern int GetWindowThreadProcessId(IntPtr handle, out int processId);

        #endregion Dll imports

        #region Constants

        /// <summary>
        /// These fragments start with a slash and are joined by string formatting, not
        /// Path.Combine. For example, if the common application data folder is X, BasePath is
        /// "X/Almevan" and CommonFilePath is "X/Almevan/Common".
        /// </summary>
        private const string BASE_PATH = "/Almevan";
        private const string COMMON_FILE_PATH = "/Common";
        /// <summary>
        /// The {0} placeholder is filled with ApplicationCodeValue by AppFilePath.
        /// </summary>
        private const string APP_FILE_PATH = "/Almevan {0}";
        private const string TEMP_FOLDER_PATH = "/Temp";

        #endregion

        #region Singleton Members

        /// <summary>
        /// This object guards the second null check in Instance, so concurrent first calls create
        /// only one instance.
        /// </summary>
        private static readonly object padlock = new object();

        private static ApplicationContext _instance;

        /// <summary>
        /// Protected rather than private, so only Instance or a subclass can create one.
        /// </summary>
        protected ApplicationContext()
        {
        }

        public static ApplicationContext Instance
        {
            get
            {
                // The first check skips the lock once the instance exists. The second check,
                // inside the lock, stops a thread that waited on the lock from creating a second
                // instance.
                if(_instance == null)
                {
                    lock(padlock)
                    {
                        if(_instance == null)
                        {
                            _instance = new ApplicationContext();
                        }
                    }
                }
                return _instance;
            }
        }

        #endregion

        #region Member Variables

        private AppSettings _appSettings;
        private CommonSettings _commonSettings;
        private List<Module> _modules;

        #endregion

        #region Properties

        /// <summary>
        /// Indicates if the application will be used directly and not through the AlmevanMainMenu
        /// </summary>
        public bool IsNotExecutable { set; get; }

        /// <summary>
        /// The ApplicationCode member of AppSettings
        /// </summary>
        public ApplicationCode ApplicationCode { set; get; }

        public string ApplicationDisplayName
        {
            get
            {
                return ApplicationCodeUtil.GetDisplayName(ApplicationCode);
            }
        }

        public string ApplicationCodeValue
        {
            get
            {
                return ApplicationCodeUtil.GetValue(ApplicationCode);
            }
        }

        /// <summary>
        /// Application Icon
        /// </summary>
        public Icon ApplicationIcon { set; get; }

        public bool UseServerDefaultValue { set; get; }

        /// <summary>
        /// Start Up Arguments
        /// </summary>
        public string[] StartApplicationArgs { set; get; }

        /// <summary>
        /// Contains the base path to access the shared folders holding application settings, etc for the app
        /// </summary>
        public string BasePath
        {
            get
            {
                return string.Format("{0}{1}", Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), BASE_PATH);
            }
        }

        /// <summary>
        /// Contains the base path to access the common shared folders holding application settings, etc for all apps
        /// </summary>
        public string CommonFilePath
        {
            get
            {
                return string.Format("{0}{1}", BasePath, COMMON_FILE_PATH);
            }
        }

        /// <summary>
        /// Contains the base path to access the shared folders holding application settings, etc for the app
        /// </summary>
        public string AppFilePath
        {
            get
            {
                // Example: if ApplicationCodeValue returns "V", the result is BasePath + "/Almevan
                // V".
                return string.Format("{0}{1}", BasePath, string.Format(APP_FILE_PATH, ApplicationCodeValue));
            }
        }

        /// <summary>
        /// Contains the base path to access folder used for temp file handling
        /// </summary>
        public string TempFolderPath
        {
            get
            {
                // Temp lives under the per-application folder, giving BasePath + "/Almevan V/Temp"
                // for code value "V".
                return string.Format("{0}{1}", AppFilePath, TEMP_FOLDER_PATH);
            }
        }

        /// <summary>
        /// Application Settings
        /// </summary>
        public AppSettings AppSettings
        {
            get
            {
                // A cached object whose Settings collection is null is treated as not loaded and
                // is replaced by a fresh load.
                if(_appSettings == null || _appSettings.Settings == null)
                {
                    _appSettings = AppSettingsUtil.LoadAppSettingsXml();
                }
                return _appSettings;
            }
            set
            {
                // The value is saved at once. SaveAppSettings reads back through this getter, so
                // assigning null, or an object with null Settings, makes it reload from XML and
                // save that loaded object instead.
                _appSettings = value;
                SaveAppSettings();
            }
        }

        /// <summary>
        /// Common Settings shared by all applications
        /// </summary>
        public CommonSettings CommonSettings
        {
            get
            {
                if(_commonSettings == null)
                {
                    _commonSettings = CommonSettingsUtil.LoadCommonSettingsXml();
                }
                return _commonSettings;
            }
            set
            {
                // As with AppSettings, assigning null makes SaveCommonSettings reload through the
                // getter and write the loaded settings back.
                _commonSettings = value;
                SaveCommonSettings();
            }
        }

        /// <summary>
        /// List of all the modules and whether they are available to use in the application
        /// </summary>
        public List<Module> Modules
        {
            get
            {
                if(_modules == null)
                {
                    // Modules are discovered once and cached. The setter only replaces the cache
                    // and writes nothing to disk.
                    _modules = RegistrationUtil.FindModules();
                }
                return _modules;
            }
            set
            {
                _modules = value;
            }
        }

        /// <summary>
        /// The version of the assembly that is running
        /// </summary>
        public string ApplicationVersion
        {
            get
            {
                return ExecutionAssembly.GetName().Version.ToString();
            }
        }

        public string InstalledApplicationVersion
        {
            get
            {
                return ApplicationUtil.GetInstalledApplicationVersion(ApplicationCode);
            }
        }

        /// <summary>
        /// Returns the assembly for the running app
        /// </summary>
        public Assembly ExecutionAssembly
        {
            get
            {
                // GetEntryAssembly can be null, for example when the process was started by
                // unmanaged code. In that case the assembly of the method that called this getter
                // is used.
                if(Assembly.GetEntryAssembly() != null)
                {
                    return Assembly.GetEntryAssembly();
                }
                return Assembly.GetCallingAssembly();
            }
        }

        /// <summary>
        /// Gets the process name
        /// </summary>
        public string ProcessName
        {
            get
            {
                // Any exception is swallowed and an empty string is returned instead.
                try
                {
                    return Process.GetCurrentProcess().ProcessName;
                }
                catch { }
                return String.Empty;
            }
        }

        public bool IsWorkgroupEdition { get { return ApplicationCode == ApplicationCode.Workgroup; } }
        public bool IsConformance { get { return ApplicationCode == ApplicationCode.Conformance; } }
        /// <summary>
        /// The first read triggers module discovery through Modules, and then checks the list for
        /// the module with id 1.
        /// </summary>
        public bool IsModuleEnabled_Xml { get { return Module.ContainsModule(Modules, 1); } }

        #region Persisted User Settings

        public RecentlyOpenedFiles RecentFiles
        {
            get
            {
                // The `??` guards against the settings lookup returning null, so callers always
                // get an object. A new default instance is passed on each read.
                return AppSettings.GetAppSettingsEntry<RecentlyOpenedFiles>(AppSettingType.RecentlyOpenedFiles, new RecentlyOpenedFiles(), false) ?? new RecentlyOpenedFiles();
            }
            set
            {
                AppSettings.SetAppSettingsEntry(AppSettingType.RecentlyOpenedFiles, value);
                SaveAppSettings();
            }
        }

        public bool ShowTips
        {
            get
            {
                // When read, ShowTips passes true as its default.
                return AppSettings.GetAppSettingsEntry<bool>(AppSettingType.ShowTips, true, true);
            }
            set
            {
                AppSettings.SetAppSettingsEntry(AppSettingType.ShowTips, value);
                SaveAppSettings();
            }
        }

        public HashSet<ToolTipType> HiddenToolTips
        {
            get
            {
                // The third argument is left at its default here, unlike RecentFiles and ShowTips,
                // which pass it explicitly.
                return AppSettings.GetAppSettingsEntry<HashSet<ToolTipType>>(AppSettingType.HiddenToolTips, new HashSet<ToolTipType>());
            }
            set
            {
                AppSettings.SetAppSettingsEntry(AppSettingType.HiddenToolTips, value);
                SaveAppSettings();
            }

        }

        public bool ShowDidYouKnow
        {
            get
            {
                return AppSettings.GetAppSettingsEntry<bool>(AppSettingType.ShowDidYouKnow, true);
            }
            set
            {
                AppSettings.SetAppSettingsEntry(AppSettingType.ShowDidYouKnow, value);
                SaveAppSettings();
            }
        }

        public DiagramItemIconManager DiagramItemIconManager
        {
            get
            {
                return AppSettings.GetAppSettingsEntry<DiagramItemIconManager>(AppSettingType.DiagramItemIconManager, new DiagramItemIconManager(), false) ?? new DiagramItemIconManager();
            }
            set
            {
                AppSettings.SetAppSettingsEntry(AppSettingType.DiagramItemIconManager, value);
                SaveAppSettings();
            }
        }

        public RegexCriteriaManager RegexCriteriaManager
        {
            get
            {
                return AppSettings.GetAppSettingsEntry<RegexCriteriaManager>(AppSettingType.RegexCriteriaManager, new RegexCriteriaManager(), false) ?? new RegexCriteriaManager();
            }
            set
            {
                AppSettings.SetAppSettingsEntry(AppSettingType.RegexCriteriaManager, value);
                SaveAppSettings();
            }
        }

        public string DefaultInboundNetworkConnectionId
        {
            get
            {
                return AppSettings.GetAppSettingsEntry(AppSettingType.DefaultInboundNetworkConnectionId);
            }
            set
            {
                // Null is turned into an empty string so that Equals can be called. The value is
                // compared with the current stored value, so an unchanged value causes no write
                // and no file save.
                value = (value == null) ? string.Empty : value;
                if(!value.Equals(DefaultInboundNetworkConnectionId))
                {
                    AppSettings.SetAppSettingsEntry(AppSettingType.DefaultInboundNetworkConnectionId, value);
                    SaveAppSettings();
                }
            }
        }

        public string DefaultOutboundNetworkConnectionId
        {
            get
            {
                return AppSettings.GetAppSettingsEntry(AppSettingType.DefaultOutboundNetworkConnectionId);
            }
            set
            {
                value = (value == null) ? string.Empty : value;
                if(!value.Equals(DefaultOutboundNetworkConnectionId))
                {
                    AppSettings.SetAppSettingsEntry(AppSettingType.DefaultOutboundNetworkConnectionId, value);
                    SaveAppSettings();
                }
            }
        }

        public string DefaultWebServiceNetworkConnectionId
        {
            get
            {
                return AppSettings.GetAppSettingsEntry(AppSettingType.DefaultWebServiceNetworkConnectionId);
            }
            set
            {
                value = (value == null) ? string.Empty : value;
                if(!value.Equals(DefaultWebServiceNetworkConnectionId))
                {
                    AppSettings.SetAppSettingsEntry(AppSettingType.DefaultWebServiceNetworkConnectionId, value);
                    SaveAppSettings();
                }
            }
        }

        public string HL7ReaderDefaultEncoding
        {
            get
            {
                // "utf-8" is passed as the fallback value for this entry.
                return AppSettings.GetAppSettingsEntry(AppSettingType.HL7ReaderDefaultEncoding, "utf-8");
            }
            set
            {
                // Assigning null stores an empty string, unless the stored value already equals
                // it. GetHL7ReaderDefaultEncoding then receives "" and relies on its own "utf-8"
                // fallback.
                value = (value == null) ? string.Empty : value;
                if(!value.Equals(HL7ReaderDefaultEncoding))
                {
                    AppSettings.SetAppSettingsEntry(AppSettingType.HL7ReaderDefaultEncoding, value);
                    SaveAppSettings();
                }
            }
        }

        #endregion

        #endregion

        #region Public Methods

        public bool ApplicationIsActivated()
        {
            try
            {
                var activatedHandle = GetForegroundWindow();
                // A zero handle means no window has the foreground, so the application cannot be
                // the active one.
                if(activatedHandle == IntPtr.Zero)
                {
                    return false;       // No window is currently activated
                }
                int currentProcessId = Process.GetCurrentProcess().Id;
                int activeProcessId;
                // Returns true only when the foreground window belongs to this process. Any
                // exception from the native calls or from Process falls through to false.
                GetWindowThreadProcessId(activatedHandle, out activeProcessId);
                return activeProcessId == currentProcessId;
            }
            catch { }
            return false;
        }

        /// <summary>
        /// Reads through the AppSettings getter, so an empty cache is first loaded from XML and
        /// that loaded copy is written back.
        /// </summary>
        public void SaveAppSettings()
        {
            AppSettingsUtil.SaveAppSettingsXml(AppSettings);
        }

        public void SaveCommonSettings()
        {
            CommonSettingsUtil.SaveCommonSettingsXml(CommonSettings);
        }

        /// <summary>
        /// Clears only the cache and does not save. Changes made directly to the dropped object are
        /// lost unless they were already saved, and the next AppSettings read reloads from XML.
        /// </summary>
        public void ResetAppSettings()
        {
            _appSettings = null;
        }

        public System.Text.Encoding GetHL7ReaderDefaultEncoding()
        {
            // Turns the stored encoding name into an Encoding, passing "utf-8" as the fallback
            // name to EncodingUtil.
            return EncodingUtil.GetEncoding(HL7ReaderDefaultEncoding, "utf-8");
        }

        #endregion
    }
}
