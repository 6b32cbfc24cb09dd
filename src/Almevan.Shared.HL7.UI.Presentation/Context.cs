/*
 * Exposes the HL7 user interface settings through one process-wide instance whose properties map
 * to entries of the shared application settings of ApplicationContext. Each getter reads its
 * entry, many of them passing an explicit default value to the settings store. Each setter writes
 * its entry and then calls SaveAppSettings, so assigning several properties in a row saves several
 * times. The reference specification is resolved on demand from the stored identifier through the
 * HL7 document library helper, and the class keeps no state besides the instance itself.
 */
namespace Almevan.Shared.HL7.UI.Presentation
{
    #region Namespaces       

    
    using Almevan.Shared;
    using Almevan.Shared.HL7.Specification;
    using Almevan.Shared.HL7.WebService;
    using Almevan.Shared.HL7.Message;
    using Almevan.Shared.HL7.MessageTemplateConfiguration;
    using Almevan.ServerAdapter.HL7;

    #endregion

    /// <summary>
    /// Singleton for the application's context.
    /// </summary>
    public sealed class Context
    {
        #region Variables

        /// <summary>
        /// Single instance, created on the first read of Instance and returned on every later read.
        /// </summary>
        private static Context _instance;
        /// <summary>
        /// Lock object guarding the creation of the instance.
        /// </summary>
        private static readonly object padlock = new object();

        /// <summary>
        /// Default passed on every read of UseReferenceSpecification.
        /// </summary>
        private static bool APP_SETTINGS_USE_REFERENCE_SPECIFICATION_DEFAUT_VALUE = true;

        /// <summary>
        /// Default passed on every read of DataFilterAdvancedMode.
        /// </summary>
        private static bool APP_SETTINGS_DATA_FILTER_ADVANCED_MODE_DEFAUT_VALUE = false;

        #endregion
        
        #region Constructor
        /// <summary>
        /// Private, so Instance is the only way to obtain a Context.
        /// </summary>
        private Context()
        {
        }
        #endregion

        #region Properties

        /// <summary>
        /// Gets the context instance.
        /// </summary>
        public static Context Instance
        {
            get
            {
                // The first test skips the lock once the instance exists; the second, inside the
                // lock, stops two threads that both saw null from each creating a Context.
                if (_instance == null)
                {
                    lock (Context.padlock)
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
        /// Gets or sets the reference specification ID
        /// </summary>
        public string ReferenceSpecificationId
        {
            get
            {
                // Falls back to the adapter's default specification identifier, which
                // GetReferenceSpecification then resolves.
                return ApplicationContext.Instance.AppSettings.GetAppSettingsEntry(AppSettingType.ReferenceSpecificationId, Adapter.DefaultSpecificationId);
            }
            set
            {
                ApplicationContext.Instance.AppSettings.SetAppSettingsEntry(AppSettingType.ReferenceSpecificationId, value);
                // Saving right after the write stores the new identifier; the same write-then-save
                // pair follows in every setter of this class.
                ApplicationContext.Instance.SaveAppSettings();
            }
        }

        public bool UseReferenceSpecification
        {
            get
            {
                return ApplicationContext.Instance.AppSettings.GetAppSettingsEntry(AppSettingType.UseReferenceSpecification, APP_SETTINGS_USE_REFERENCE_SPECIFICATION_DEFAUT_VALUE);
            }
            set
            {
                ApplicationContext.Instance.AppSettings.SetAppSettingsEntry(AppSettingType.UseReferenceSpecification, value);
                ApplicationContext.Instance.SaveAppSettings();
            }
        }

        public string DeIdentificationSettingsPath
        {
            get
            {
                // No default is passed here, so what an absent entry yields is decided by the
                // settings store.
                return ApplicationContext.Instance.AppSettings.GetAppSettingsEntry(AppSettingType.DefaultDeidentificationSettingsPath);
            }
            set
            {
                ApplicationContext.Instance.AppSettings.SetAppSettingsEntry(AppSettingType.DefaultDeidentificationSettingsPath, value);
                ApplicationContext.Instance.SaveAppSettings();
            }
        }

        public PersistentDictionarySaveFrequency PersistentDictionarySaveFrequency
        {
            get
            {
                // Read through the generic overload typed to the enum and with no default, unlike
                // the option properties below, which pass None.
                return ApplicationContext.Instance.AppSettings.GetAppSettingsEntry<PersistentDictionarySaveFrequency>(AppSettingType.PersistentDictionarySaveFrequency);
            }
            set
            {
                ApplicationContext.Instance.AppSettings.SetAppSettingsEntry(AppSettingType.PersistentDictionarySaveFrequency, value);
                ApplicationContext.Instance.SaveAppSettings();
            }
        }

        public string PersistDeIdentificationContextPath
        {
            get
            {
                return ApplicationContext.Instance.AppSettings.GetAppSettingsEntry(AppSettingType.PersistDeIdentificationContextPath);
            }
            set
            {
                ApplicationContext.Instance.AppSettings.SetAppSettingsEntry(AppSettingType.PersistDeIdentificationContextPath, value);
                ApplicationContext.Instance.SaveAppSettings();
            }
        }

        public bool CaseSensitiveDataFilter
        {
            // Read-only in this class and read with a default of true; no setter here writes this
            // entry.
            get { return ApplicationContext.Instance.AppSettings.GetAppSettingsEntry(AppSettingType.CaseSensitiveDataFilter, true); }
        }

        public bool DataFilterAdvancedMode
        {
            // Getter and setter share the FilterAdvanceMode key.
            get { return ApplicationContext.Instance.AppSettings.GetAppSettingsEntry(AppSettingType.FilterAdvanceMode, APP_SETTINGS_DATA_FILTER_ADVANCED_MODE_DEFAUT_VALUE); }
            set
            {
                ApplicationContext.Instance.AppSettings.SetAppSettingsEntry(AppSettingType.FilterAdvanceMode, value);
                ApplicationContext.Instance.SaveAppSettings();
            }
        }

        public string MessageBeginningDelimiterRegex
        {
            get
            {
                // The three delimiter patterns are stored and returned as plain strings; nothing
                // in this class checks them as regular expressions.
                return ApplicationContext.Instance.AppSettings.GetAppSettingsEntry(AppSettingType.MessageBeginningDelimiterRegex);
            }
            set
            {
                ApplicationContext.Instance.AppSettings.SetAppSettingsEntry(AppSettingType.MessageBeginningDelimiterRegex, value);
                ApplicationContext.Instance.SaveAppSettings();
            }
        }

        public string MessageEndingDelimiterRegex
        {
            get
            {
                return ApplicationContext.Instance.AppSettings.GetAppSettingsEntry(AppSettingType.MessageEndingDelimiterRegex);
            }
            set
            {
                ApplicationContext.Instance.AppSettings.SetAppSettingsEntry(AppSettingType.MessageEndingDelimiterRegex, value);
                ApplicationContext.Instance.SaveAppSettings();
            }
        }

        public string SegmentEndingDelimiterRegex
        {
            get
            {
                return ApplicationContext.Instance.AppSettings.GetAppSettingsEntry(AppSettingType.SegmentEndingDelimiterRegex);
            }
            set
            {
                ApplicationContext.Instance.AppSettings.SetAppSettingsEntry(AppSettingType.SegmentEndingDelimiterRegex, value);
                ApplicationContext.Instance.SaveAppSettings();
            }
        }

        public DeIdentificationOptions DeIdentificationOptions
        {
            // DeIdentificationOptions.None is passed as the default, as are the None values of the
            // two option properties below.
            get { return ApplicationContext.Instance.AppSettings.GetAppSettingsEntry(AppSettingType.DefaultDeidentificationOptions, DeIdentificationOptions.None); }
            set
            {
                ApplicationContext.Instance.AppSettings.SetAppSettingsEntry(AppSettingType.DefaultDeidentificationOptions, value);
                ApplicationContext.Instance.SaveAppSettings();
            }
        }

        public HL7MessageValidatorOptions HL7MessageValidatorOptions
        {
            get { return ApplicationContext.Instance.AppSettings.GetAppSettingsEntry(AppSettingType.HL7MessageValidatorOptions, HL7MessageValidatorOptions.None); }
            set
            {
                ApplicationContext.Instance.AppSettings.SetAppSettingsEntry(AppSettingType.HL7MessageValidatorOptions, value);
                ApplicationContext.Instance.SaveAppSettings();
            }
        }

        public MessageGenerationOptions MessageGenerationOptions
        {
            get
            {
                return ApplicationContext.Instance.AppSettings.GetAppSettingsEntry(AppSettingType.MessageGenerationOptions, MessageGenerationOptions.None);
            }
            set
            {
                ApplicationContext.Instance.AppSettings.SetAppSettingsEntry(AppSettingType.MessageGenerationOptions, value);
                ApplicationContext.Instance.SaveAppSettings();
            }
        }

        public string FileEncoding
        {
            get
            {
                // The generic overload is given the string type explicitly, with "utf-8" as the
                // default encoding name.
                return ApplicationContext.Instance.AppSettings.GetAppSettingsEntry<string>(AppSettingType.DefaultEncodingOfHl7File, "utf-8");
            }
            set
            {
                ApplicationContext.Instance.AppSettings.SetAppSettingsEntry(AppSettingType.DefaultEncodingOfHl7File, value);
                // Any string is stored; the value is not checked against known encodings here.
                ApplicationContext.Instance.SaveAppSettings();
            }
        }

        public GenerateMessageTemplateConfiguration GenerateMessageTemplateConfiguration
        {
            get
            {
                // The default argument is evaluated on every read, so each call builds a new
                // GenerateMessageTemplateConfiguration, even when the stored entry is what is
                // returned.
                return ApplicationContext.Instance.AppSettings.GetAppSettingsEntry(AppSettingType.GenerateMessageTemplateConfiguration, new GenerateMessageTemplateConfiguration());
            }
            set
            {
                ApplicationContext.Instance.AppSettings.SetAppSettingsEntry(AppSettingType.GenerateMessageTemplateConfiguration, value);
                ApplicationContext.Instance.SaveAppSettings();
            }
        }

        #endregion

        #region Methods

        public SpecificationDefinition GetReferenceSpecification()
        {
            // Reads ReferenceSpecificationId on each call, so a value saved since the last call is
            // used, then resolves it through GetSpecificationDefinition.
            return this.GetSpecificationDefinition(this.ReferenceSpecificationId);
        }

        public SpecificationDefinition GetSpecificationDefinition(string specificationId)
        {
            // The lookup is delegated entirely to the HL7 document library helper, which decides
            // what an unknown identifier returns.
            return DocumentLibraryHL7Util.GetSpecificationDefinition(specificationId);
        }

        #endregion      
    }
}
