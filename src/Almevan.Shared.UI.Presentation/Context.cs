namespace Almevan.Shared.UI.Presentation
{
    /// <summary>
    /// Context of the shared presentation: the user's choices kept in the application settings.
    /// </summary>
    public sealed class Context
    {
        #region Variables

        private static readonly object _padlock = new object();
        private static Context _instance;

        #endregion

        #region Constructors

        private Context()
        {
        }

        #endregion

        #region Properties

        public static Context Instance
        {
            get
            {
                if (_instance == null)
                {
                    lock (_padlock)
                    {
                        if (_instance == null)
                        {
                            _instance = new Context();
                        }
                    }
                }

                return _instance;
            }
        }

        /// <summary>
        /// Gets a value indicating whether the application looks for an update when it starts (yes unless the user said no).
        /// </summary>
        public bool CheckForUpdate
        {
            get { return ApplicationContext.Instance.AppSettings.GetAppSettingsEntry<bool>(AppSettingType.CheckForUpdate, true); }
        }

        /// <summary>
        /// Gets or sets the "Remember my answer" choice of the delete confirmation, kept in the application settings.
        /// </summary>
        public bool RememberAnswerOnDelete
        {
            get { return ApplicationContext.Instance.AppSettings.GetAppSettingsEntry<bool>(AppSettingType.RememberAnswerOnDelete, false); }
            set
            {
                ApplicationContext.Instance.AppSettings.SetAppSettingsEntry(AppSettingType.RememberAnswerOnDelete, value);
                ApplicationContext.Instance.SaveAppSettings();
            }
        }

        /// <summary>
        /// Gets or sets the remembered answer of the delete confirmation, kept in the application settings.
        /// </summary>
        public bool AnswerOnDelete
        {
            get { return ApplicationContext.Instance.AppSettings.GetAppSettingsEntry<bool>(AppSettingType.AnswerOnDelete, false); }
            set
            {
                ApplicationContext.Instance.AppSettings.SetAppSettingsEntry(AppSettingType.AnswerOnDelete, value);
                ApplicationContext.Instance.SaveAppSettings();
            }
        }

        /// <summary>
        /// Gets or sets the library folder the document library currently browses (null for the whole library).
        /// </summary>
        public LibraryFolder DocumentLibraryRoot { get; set; }

        #endregion
    }
}
