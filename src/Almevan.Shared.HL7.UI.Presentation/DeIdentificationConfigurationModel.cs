/*
 * Exposes the de-identification settings as bindable properties that read and write the
 * application settings on each access, keeping no state of their own. The three de-identifier
 * switches share one DeIdentificationOptions flags value, which HasOption tests and SetOption
 * updates bit by bit. The save frequency is a single enum value from which
 * PersistDeIdentificationContext and the Always and Once selection properties are all derived, so
 * SetSaveFrequency notifies all three. Every setter writes and raises PropertyChanged only when
 * the stored value actually changes.
 */
using System;

namespace Almevan.Shared.HL7.UI.Presentation
{
    /// <summary>
    /// Options of the de-identification, kept in the application settings: the options of the de-identifier and
    /// where and how often the de-identification context (the values already replaced) is saved.
    /// </summary>
    public class DeIdentificationConfigurationModel : ReferenceSpecificationConfigurationModel
    {
        #region Constructors

        public DeIdentificationConfigurationModel(AppSettings appSettings)
            : base(appSettings)
        {
        }

        #endregion

        #region Properties

        public bool GenerateValueOnEmptyField
        {
            get { return HasOption(DeIdentificationOptions.GenerateValueOnEmptyField); }
            set { SetOption(DeIdentificationOptions.GenerateValueOnEmptyField, value, nameof(GenerateValueOnEmptyField)); }
        }

        public bool IgnoreQuote
        {
            get { return HasOption(DeIdentificationOptions.IgnoreQuote); }
            set { SetOption(DeIdentificationOptions.IgnoreQuote, value, nameof(IgnoreQuote)); }
        }

        /// <summary>
        /// Gets or sets a value indicating whether identifiers keep their leading zeros (are not read as numbers).
        /// </summary>
        public bool IncludeLeadingZeros
        {
            // Inverted flag: true here means ConsiderIdAsNumeric is cleared, so setting true
            // removes that bit and setting false adds it.
            get { return !HasOption(DeIdentificationOptions.ConsiderIdAsNumeric); }
            set { SetOption(DeIdentificationOptions.ConsiderIdAsNumeric, !value, nameof(IncludeLeadingZeros)); }
        }

        /// <summary>
        /// Gets or sets a value indicating whether the de-identification context is saved: the save frequency the
        /// de-identification reads (Never while it is not saved).
        /// </summary>
        public bool PersistDeIdentificationContext
        {
            get { return SaveFrequency.PersistDeIdentificationContextEnabled(); }
            set
            {
                // Only a change between on and off writes anything: turning it on selects Once,
                // never Always, and turning it off selects Never.
                if (value != PersistDeIdentificationContext)
                {
                    SetSaveFrequency(value ? PersistentDictionarySaveFrequency.Once : PersistentDictionarySaveFrequency.Never);
                }
            }
        }

        /// <summary>
        /// Gets or sets the file of the de-identification context.
        /// </summary>
        public string PersistDeIdentificationContextPath
        {
            // Falls back to an empty string when no path is stored.
            get { return _appSettings.GetAppSettingsEntry<string>(AppSettingType.PersistDeIdentificationContextPath, string.Empty); }
            set
            {
                if (value != PersistDeIdentificationContextPath)
                {
                    _appSettings.SetAppSettingsEntry(AppSettingType.PersistDeIdentificationContextPath, value);
                    OnPropertyChanged(nameof(PersistDeIdentificationContextPath));
                }
            }
        }

        public bool SaveFrequencyAlwaysSelected
        {
            get { return SaveFrequency == PersistentDictionarySaveFrequency.Always; }
            set
            {
                // Setting false is ignored, radio-button style: the selection moves only when
                // another frequency is chosen.
                if (value)
                {
                    SetSaveFrequency(PersistentDictionarySaveFrequency.Always);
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
                    SetSaveFrequency(PersistentDictionarySaveFrequency.Once);
                }
            }
        }

        private PersistentDictionarySaveFrequency SaveFrequency
        {
            // Read-only, and a missing entry counts as Never; writes go through SetSaveFrequency
            // so the dependent properties are notified.
            get { return _appSettings.GetAppSettingsEntry<PersistentDictionarySaveFrequency>(AppSettingType.PersistentDictionarySaveFrequency, PersistentDictionarySaveFrequency.Never); }
        }

        #endregion

        #region Methods

        private bool HasOption(DeIdentificationOptions option)
        {
            // True only when every bit of option is set in the stored flags, which default to
            // None; for example, stored IgnoreQuote|GenerateValueOnEmptyField gives true for
            // IgnoreQuote and false for ConsiderIdAsNumeric.
            return (_appSettings.GetAppSettingsEntry<DeIdentificationOptions>(AppSettingType.DeIdentificationOptions, DeIdentificationOptions.None) & option) == option;
        }

        private void SetOption(DeIdentificationOptions option, bool enabled, string propertyName)
        {
            var options = _appSettings.GetAppSettingsEntry<DeIdentificationOptions>(AppSettingType.DeIdentificationOptions, DeIdentificationOptions.None);
            // OR adds the bit and AND NOT removes it, leaving the other options untouched; an
            // unchanged result skips both the write and the notification.
            var newOptions = enabled ? options | option : options & ~option;
            if (newOptions != options)
            {
                _appSettings.SetAppSettingsEntry(AppSettingType.DeIdentificationOptions, newOptions);
                OnPropertyChanged(propertyName);
            }
        }

        private void SetSaveFrequency(PersistentDictionarySaveFrequency saveFrequency)
        {
            if (saveFrequency != SaveFrequency)
            {
                _appSettings.SetAppSettingsEntry(AppSettingType.PersistentDictionarySaveFrequency, saveFrequency);
                // All three properties derive from the same stored frequency, so each is notified
                // on any change; going from Once to Always, for example, flips both selection
                // properties.
                OnPropertyChanged(nameof(PersistDeIdentificationContext));
                OnPropertyChanged(nameof(SaveFrequencyAlwaysSelected));
                OnPropertyChanged(nameof(SaveFrequencyOnceSelected));
            }
        }

        #endregion
    }
}
