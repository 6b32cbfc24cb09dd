using Almevan.Shared;
using System.Threading;
using System.Windows.Forms;
using ApplicationContext = Almevan.Shared.ApplicationContext;

namespace Almevan.Conformance.Shared.Presentation {
    /// <summary>
    /// Shared context for the Conformance profile editor module.
    /// It allows to keep track of information between support objects.
    /// </summary>
    public sealed class Context {
        #region Constants

        private const bool APP_SETTINGS_REMEMBER_ANSWER_ON_AFFECT_CHANGE_EVERYWHERE_DEFAULT_VALUE = false;
        private const bool APP_SETTINGS_ANSWER_ON_AFFECT_CHANGE_EVERYWHERE_DEFAULT_VALUE = false;
        private const bool APP_SETTINGS_GAP_ANALYSIS_DIFFERENCE_FILTER_ADVANCED_MODE = false;
        private const bool APP_SETTINGS_ANSWER_ON_IMPORT_GAP_ANALYSIS_DIFFERENCE_ADVANCED_FILTERS_DEFAULT_VALUE = false;

        #endregion Constants

        #region Members
        private static readonly object padlock = new object();
        private static Context _instance;

        /// <summary>
        /// Synchronization object. Attribute in the Context class because used by multiple packages.
        /// </summary>
        private Semaphore _semaphore;
        #endregion Members

        private Context() {
        }

        #region Properties
        #region Instance

        /// <summary>
        /// Return singleton instance
        /// </summary>
        public static Context Instance {
            get {
                if (_instance == null) {
                    lock (padlock) {
                        if (_instance == null) {
                            _instance = new Context();
                        }
                    }
                }
                return _instance;
            }
        }
        #endregion Instance

        /// <summary>
        /// Synchronization object. Used by multiple packages.
        /// </summary>
        public Semaphore Semaphore {
            get {
                if (_semaphore == null) {
                    _semaphore = new Semaphore(0, 1);
                }
                return _semaphore;
            }
            set {
                _semaphore = value;
            }
        }

        /// <summary>
        /// Set the return parameter of the ReverseEngingeeringDataTypeSelector.
        /// </summary>
        public DialogResult ReverseEngineeringDataTypeSelectorResult { get; set; }

        /// <summary>
        /// Gets and sets the "Remember and answer to everywhere to affected changes" setting in the
        /// application settings.
        /// </summary>
        public bool RememberAnswerOnAffectChangeEverywhere {
            get {
                return ApplicationContext.Instance.AppSettings.GetAppSettingsEntry<bool>(
                    AppSettingType.RememberAnswerOnAffectChangeEverywhere,
                    APP_SETTINGS_REMEMBER_ANSWER_ON_AFFECT_CHANGE_EVERYWHERE_DEFAULT_VALUE);
            }
            set {
                ApplicationContext.Instance.AppSettings.SetAppSettingsEntry(AppSettingType.RememberAnswerOnAffectChangeEverywhere, value);
                ApplicationContext.Instance.SaveAppSettings();
            }
        }   // end property

        /// <summary>
        /// Gets and sets the "Affect changes everywhere" setting in the
        /// application settings.
        /// </summary>
        public bool AnswerOnAffectChangeEverywhere {
            get {
                return ApplicationContext.Instance.AppSettings.GetAppSettingsEntry<bool>(
                    AppSettingType.AnswerOnAffectChangeEverywhere,
                    APP_SETTINGS_ANSWER_ON_AFFECT_CHANGE_EVERYWHERE_DEFAULT_VALUE);
            }
            set {
                ApplicationContext.Instance.AppSettings.SetAppSettingsEntry(AppSettingType.AnswerOnAffectChangeEverywhere, value);
                ApplicationContext.Instance.SaveAppSettings();
            }
        }   // end property

        /// <summary>
        /// Gets and sets the "Advanced mode" setting in the
        /// application settings.
        /// </summary>
        public bool GapAnalysisDifferenceFilterAdvancedMode {
            get {
                return ApplicationContext.Instance.AppSettings.GetAppSettingsEntry<bool>(
                    AppSettingType.GapAnalysisDifferenceFilterAdvancedMode,
                    APP_SETTINGS_GAP_ANALYSIS_DIFFERENCE_FILTER_ADVANCED_MODE);
            }
            set {
                ApplicationContext.Instance.AppSettings.SetAppSettingsEntry(AppSettingType.GapAnalysisDifferenceFilterAdvancedMode, value);
                ApplicationContext.Instance.SaveAppSettings();
            }
        }

        /// <summary>
        /// Gets and sets the "Answer on import of gap analysis difference advanced filters" setting in the
        /// application settings.
        /// </summary>
        public bool AnswerOnImportGapAnalysisDifferenceAdvancedFilters {
            get {
                return ApplicationContext.Instance.AppSettings.GetAppSettingsEntry<bool>(
                    AppSettingType.AnswerOnImportGapAnalysisDifferenceAdvancedFilters,
                    APP_SETTINGS_ANSWER_ON_IMPORT_GAP_ANALYSIS_DIFFERENCE_ADVANCED_FILTERS_DEFAULT_VALUE);
            }
            set {
                ApplicationContext.Instance.AppSettings.SetAppSettingsEntry(AppSettingType.AnswerOnImportGapAnalysisDifferenceAdvancedFilters, value);
                ApplicationContext.Instance.SaveAppSettings();
            }
        }

        /// <summary>
        /// Gets and sets the "Default gap analysis filters" setting in the
        /// application settings.
        /// </summary>
        public string DefaultGapAnalysisFilters {
            get {
                return ApplicationContext.Instance.AppSettings.GetAppSettingsEntry<string>(AppSettingType.DefaultGapAnalysisFilters, string.Empty, false);
            }
            set {
                ApplicationContext.Instance.AppSettings.SetAppSettingsEntry(AppSettingType.DefaultGapAnalysisFilters, value);
                ApplicationContext.Instance.SaveAppSettings();
            }
        }
        #endregion Properties

        #region Methods

        /// <summary>
        /// Initialize the Semaphore object with it's own properties.
        /// </summary>
        public void InitializeSemaphore() {
            _semaphore = new Semaphore(0, 1);
        }

        /// <summary>
        /// Release the Semaphore.
        /// Throw nothing to let the process continue to release
        /// if the semaphore.Release() method raise an exception.
        /// </summary>
        public void ReleaseSemaphore() {
            if (_semaphore != null) {
                try {
                    _semaphore.Release();
                } catch { }
            }
        }
        #endregion
    }
}
