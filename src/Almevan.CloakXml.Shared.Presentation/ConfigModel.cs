/*
 * Exposes de-identification options as bindable boolean and string properties that read and write
 * entries of one application settings object. Two flag properties share a single
 * DeIdentificationOptions entry. The two save-frequency properties act as a pair over one
 * enumeration entry, and each remaining property maps to its own entry. Every write goes through
 * one helper that stores the entry, marks the model dirty and raises PropertyChanged.
 * GetObjectFromModel hands back the same settings object the writes went into.
 */
using System.ComponentModel;
using Almevan.Shared;
using Almevan.Shared.Xml;

namespace Almevan.CloakXml.Shared.Presentation
{
    /// <summary>
    /// The options of the XML de-identification (CloakXml): the de-identification options and the persisted de-identification context.
    /// </summary>
    public class ConfigModel : INotifyPropertyChanged
    {
        #region Members

        /// <summary>
        /// Single backing store for every property; nothing is cached, so each getter reads the
        /// current entry again.
        /// </summary>
        private readonly AppSettings _appSettings;

        #endregion

        #region Events

        public event PropertyChangedEventHandler PropertyChanged;

        #endregion

        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="ConfigModel"/> class on a copy of the application settings.
        /// </summary>
        public ConfigModel(AppSettings appSettings)
        {
            _appSettings = appSettings;
        }

        #endregion

        #region Properties

        /// <summary>
        /// Whether the options were changed since they were loaded.
        /// </summary>
        public bool IsDirty { get; set; }

        /// <summary>
        /// Reads one bit of the shared options entry; writing it rewrites the whole entry with only
        /// this bit changed.
        /// </summary>
        public bool GenerateValueOnEmptyField
        {
            get { return Options.IsFlagEnabled(DeIdentificationOptions.GenerateValueOnEmptyField); }
            set { SetOption(DeIdentificationOptions.GenerateValueOnEmptyField, value, nameof(GenerateValueOnEmptyField)); }
        }

        public bool WriteXmlContentInCData
        {
            get { return Options.IsFlagEnabled(DeIdentificationOptions.WriteXmlContentInCData); }
            set { SetOption(DeIdentificationOptions.WriteXmlContentInCData, value, nameof(WriteXmlContentInCData)); }
        }

        /// <summary>
        /// Each boolean entry here passes false as its default, and the path passes an empty
        /// string.
        /// </summary>
        public bool IncludeLeadingZeros
        {
            get { return _appSettings.GetAppSettingsEntry(AppSettingType.IncludeLeadingZeros, false); }
            set { SetEntry(AppSettingType.IncludeLeadingZeros, value, nameof(IncludeLeadingZeros)); }
        }

        public bool PersistDeIdentificationContext
        {
            get { return _appSettings.GetAppSettingsEntry(AppSettingType.PersistDeIdentificationContextXml, false); }
            set { SetEntry(AppSettingType.PersistDeIdentificationContextXml, value, nameof(PersistDeIdentificationContext)); }
        }

        public string PersistDeIdentificationContextPath
        {
            get { return _appSettings.GetAppSettingsEntry(AppSettingType.PersistDeIdentificationContextPathXml, string.Empty); }
            set { SetEntry(AppSettingType.PersistDeIdentificationContextPathXml, value, nameof(PersistDeIdentificationContextPath)); }
        }

        public bool SaveFrequencyAlwaysSelected
        {
            get { return SaveFrequency == PersistentDictionarySaveFrequency.Always; }
            set
            {
                // Setting false writes nothing, so the entry changes only when one of the pair is
                // selected; the other property then reads false because both compare the same
                // stored value.
                if (value)
                {
                    SetEntry(AppSettingType.PersistentDictionaryXmlSaveFrequency, PersistentDictionarySaveFrequency.Always, nameof(SaveFrequencyAlwaysSelected));
                }
            }
        }

        public bool SaveFrequencyOnceSelected
        {
            get { return SaveFrequency == PersistentDictionarySaveFrequency.Once; }
            set
            {
                if (value)
                {
                    SetEntry(AppSettingType.PersistentDictionaryXmlSaveFrequency, PersistentDictionarySaveFrequency.Once, nameof(SaveFrequencyOnceSelected));
                }
            }
        }

        /// <summary>
        /// Read fresh on each access with None as the default, so every flag edit starts from the
        /// stored value.
        /// </summary>
        private DeIdentificationOptions Options => _appSettings.GetAppSettingsEntry(AppSettingType.DeIdentificationOptionsXml, DeIdentificationOptions.None);

        /// <summary>
        /// Always is the default passed, so SaveFrequencyAlwaysSelected reads true whenever that
        /// default is returned.
        /// </summary>
        private PersistentDictionarySaveFrequency SaveFrequency => _appSettings.GetAppSettingsEntry(AppSettingType.PersistentDictionaryXmlSaveFrequency, PersistentDictionarySaveFrequency.Always);

        #endregion

        #region Public methods

        /// <summary>
        /// Returns the application settings holding the options.
        /// </summary>
        public AppSettings GetObjectFromModel()
        {
            return _appSettings;
        }

        #endregion

        #region Private methods

        private void SetOption(DeIdentificationOptions flag, bool enabled, string propertyName)
        {
            // Example: stored flags are GenerateValueOnEmptyField only; enabling
            // WriteXmlContentInCData stores both flags, and disabling GenerateValueOnEmptyField
            // afterwards leaves only WriteXmlContentInCData.
            SetEntry(AppSettingType.DeIdentificationOptionsXml, enabled ? Options.SetFlagEnabled(flag) : Options.SetFlagDisabled(flag), propertyName);
        }

        private void SetEntry<T>(AppSettingType type, T value, string propertyName)
        {
            _appSettings.SetAppSettingsEntry(type, value);
            // Set on every write, even when the new value equals the stored one; nothing in this
            // class clears it.
            IsDirty = true;
            // Raised after the store, so a handler reading the property sees the new value.
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }

        #endregion
    }
}
