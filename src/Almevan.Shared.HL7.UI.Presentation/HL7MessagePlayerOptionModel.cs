/*
 * Holds the HL7 message player's network and file-splitting options as private fields and persists
 * them through the application settings. Fields are filled without events, either from the
 * settings by GetAppSettings or from another instance by the copy constructor. SaveAppSettings
 * writes them back through the getters. Every public setter goes through SetProperty, so
 * PropertyChanging listeners can refuse a change before it is stored and PropertyChanged is
 * raised. Ports and split values stay as the strings the user typed, and the Validate methods
 * check those strings.
 */
using System;
using System.ComponentModel;
using System.Net;
using System.Resources;

namespace Almevan.Shared.HL7.UI.Presentation
{
    /// <summary>
    /// Options of the HL7 message player: where messages are played to, where they are recorded from and how the
    /// recorded files are split; kept in the application settings. A change can be refused by a PropertyChanging handler.
    /// </summary>
    public class HL7MessagePlayerOptionModel : INotifyPropertyChanging, INotifyPropertyChanged
    {
        #region Constants

        /// <summary>
        /// Each value equals the nameof string that SetProperty passes in its event args, so a
        /// handler comparing the property name against these constants matches events for those
        /// five properties; no constants exist for the other properties.
        /// </summary>
        public const string PROPERTY_DESTINATION_PORT = "DestinationPort";
        public const string PROPERTY_LISTENING_ADDRESS = "ListeningAddress";
        public const string PROPERTY_LISTENING_PORT = "ListeningPort";
        public const string PROPERTY_SPLIT_FILE_COUNT = "SplitFileCount";
        public const string PROPERTY_SPLIT_FILE_SIZE = "SplitFileSize";

        #endregion

        #region Members

        /// <summary>
        /// The constructors and GetAppSettings write these fields directly, bypassing SetProperty,
        /// so loading or copying raises no PropertyChanging or PropertyChanged events.
        /// </summary>
        private string _destinationAddress;
        private string _destinationPort;
        private string _listeningAddress;
        private string _listeningPort;
        private bool _fileCountEnabled;
        private bool _fileSizeEnabled;
        private string _splitFileCount;
        private string _splitFileSize;
        private SplitResultsOptions _splitResultsOptions;
        private bool _alwaysShowPlayOption;
        private bool _alwaysShowRecordOption;
        private bool _playOptionDisplayed;
        private bool _recordOptionDisplayed;

        #endregion

        #region Events

        /// <summary>
        /// SetProperty raises this with a DataChangingEventArgs holding the old and new values;
        /// leaving Cancel set after the handlers run keeps the old value and suppresses
        /// PropertyChanged.
        /// </summary>
        public event PropertyChangingEventHandler PropertyChanging;

        public event PropertyChangedEventHandler PropertyChanged;

        #endregion

        #region Constructors

        /// <summary>
        /// Creates the options from the application settings.
        /// </summary>
        public HL7MessagePlayerOptionModel()
        {
            GetAppSettings();
        }

        /// <summary>
        /// Creates a copy of options, or options from the application settings.
        /// </summary>
        /// <param name="copy">Options to copy, or null.</param>
        public HL7MessagePlayerOptionModel(HL7MessagePlayerOptionModel copy)
        {
            // A null copy falls back to the settings, giving the same result as the parameterless
            // constructor.
            if (copy == null)
            {
                GetAppSettings();
            }
            else
            {
                // The new instance is filled field by field, so no events fire; ResourceManager is
                // shared by reference rather than duplicated.
                _destinationAddress = copy.DestinationAddress;
                _destinationPort = copy.DestinationPort;
                _listeningAddress = copy.ListeningAddress;
                _listeningPort = copy.ListeningPort;
                _fileCountEnabled = copy.FileCountEnabled;
                _fileSizeEnabled = copy.FileSizeEnabled;
                _splitFileCount = copy.SplitFileCount;
                _splitFileSize = copy.SplitFileSize;
                _splitResultsOptions = copy.SplitResultsOptions;
                _alwaysShowPlayOption = copy.AlwaysShowPlayOption;
                _alwaysShowRecordOption = copy.AlwaysShowRecordOption;
                _playOptionDisplayed = copy.PlayOptionDisplayed;
                _recordOptionDisplayed = copy.RecordOptionDisplayed;
                // GetAppSettings does not load these two properties and SaveAppSettings does not
                // store them, so they carry over only through this copy and otherwise keep their
                // default values.
                DefaultOptionSelected = copy.DefaultOptionSelected;
                ResourceManager = copy.ResourceManager;
            }
        }

        #endregion

        #region Properties

        public string DestinationAddress
        {
            get { return _destinationAddress; }
            // Each setter follows this pattern: an equal value is ignored, and a changed value can
            // be vetoed by a PropertyChanging handler before it is stored.
            set { SetProperty(ref _destinationAddress, value, nameof(DestinationAddress)); }
        }

        public string DestinationPort
        {
            get { return _destinationPort; }
            set { SetProperty(ref _destinationPort, value, nameof(DestinationPort)); }
        }

        public string ListeningAddress
        {
            get { return _listeningAddress; }
            set { SetProperty(ref _listeningAddress, value, nameof(ListeningAddress)); }
        }

        public string ListeningPort
        {
            get { return _listeningPort; }
            set { SetProperty(ref _listeningPort, value, nameof(ListeningPort)); }
        }

        public bool FileCountEnabled
        {
            get { return _fileCountEnabled; }
            set { SetProperty(ref _fileCountEnabled, value, nameof(FileCountEnabled)); }
        }

        public bool FileSizeEnabled
        {
            get { return _fileSizeEnabled; }
            set { SetProperty(ref _fileSizeEnabled, value, nameof(FileSizeEnabled)); }
        }

        public string SplitFileCount
        {
            get { return _splitFileCount; }
            set { SetProperty(ref _splitFileCount, value, nameof(SplitFileCount)); }
        }

        public string SplitFileSize
        {
            get { return _splitFileSize; }
            set { SetProperty(ref _splitFileSize, value, nameof(SplitFileSize)); }
        }

        public SplitResultsOptions SplitResultsOptions
        {
            get { return _splitResultsOptions; }
            set { SetProperty(ref _splitResultsOptions, value, nameof(SplitResultsOptions)); }
        }

        public bool AlwaysShowPlayOption
        {
            get { return _alwaysShowPlayOption; }
            set { SetProperty(ref _alwaysShowPlayOption, value, nameof(AlwaysShowPlayOption)); }
        }

        public bool AlwaysShowRecordOption
        {
            get { return _alwaysShowRecordOption; }
            set { SetProperty(ref _alwaysShowRecordOption, value, nameof(AlwaysShowRecordOption)); }
        }

        /// <summary>
        /// Stored under the PlayPageDisplayed settings key, not a key named after this property;
        /// RecordOptionDisplayed likewise uses RecordPageDisplayed.
        /// </summary>
        public bool PlayOptionDisplayed
        {
            get { return _playOptionDisplayed; }
            set { SetProperty(ref _playOptionDisplayed, value, nameof(PlayOptionDisplayed)); }
        }

        public bool RecordOptionDisplayed
        {
            get { return _recordOptionDisplayed; }
            set { SetProperty(ref _recordOptionDisplayed, value, nameof(RecordOptionDisplayed)); }
        }

        /// <summary>
        /// Gets or sets the option page selected when the options are shown.
        /// </summary>
        public HL7MessagePlayerOptionType DefaultOptionSelected { get; set; }

        /// <summary>
        /// Not persisted and raises no events; it is set only by assignment or by the copy
        /// constructor.
        /// </summary>
        public ResourceManager ResourceManager { get; set; }

        #endregion

        #region Methods

        /// <summary>
        /// Reads the options from the application settings.
        /// </summary>
        public void GetAppSettings()
        {
            var settings = ApplicationContext.Instance.AppSettings;
            _destinationAddress = settings.GetAppSettingsEntry<string>(AppSettingType.DestinationAddress, "127.0.0.1");
            _destinationPort = settings.GetAppSettingsEntry<string>(AppSettingType.DestinationPort, string.Empty);
            _listeningAddress = settings.GetAppSettingsEntry<string>(AppSettingType.ListeningAddress, "127.0.0.1");
            _listeningPort = settings.GetAppSettingsEntry<string>(AppSettingType.ListeningPort, string.Empty);
            _fileCountEnabled = settings.GetAppSettingsEntry<bool>(AppSettingType.FileCountEnabled, false);
            _fileSizeEnabled = settings.GetAppSettingsEntry<bool>(AppSettingType.FileSizeEnabled, false);
            _splitFileCount = settings.GetAppSettingsEntry<string>(AppSettingType.SplitFileCount, string.Empty);
            _splitFileSize = settings.GetAppSettingsEntry<string>(AppSettingType.SplitFileSize, string.Empty);
            // When the setting is absent, the enum falls back to its zero value.
            _splitResultsOptions = settings.GetAppSettingsEntry<SplitResultsOptions>(AppSettingType.SplitResultsOptions, default(SplitResultsOptions));
            _alwaysShowPlayOption = settings.GetAppSettingsEntry<bool>(AppSettingType.AlwaysShowPlayOption, true);
            _alwaysShowRecordOption = settings.GetAppSettingsEntry<bool>(AppSettingType.AlwaysShowRecordOption, true);
            _playOptionDisplayed = settings.GetAppSettingsEntry<bool>(AppSettingType.PlayPageDisplayed, true);
            _recordOptionDisplayed = settings.GetAppSettingsEntry<bool>(AppSettingType.RecordPageDisplayed, true);
        }

        /// <summary>
        /// Writes the options to the application settings.
        /// </summary>
        public void SaveAppSettings()
        {
            // Values are read through the getters, so any change a PropertyChanging handler
            // cancelled is not saved.
            var settings = ApplicationContext.Instance.AppSettings;
            settings.SetAppSettingsEntry(AppSettingType.DestinationAddress, DestinationAddress);
            settings.SetAppSettingsEntry(AppSettingType.DestinationPort, DestinationPort);
            settings.SetAppSettingsEntry(AppSettingType.ListeningAddress, ListeningAddress);
            settings.SetAppSettingsEntry(AppSettingType.ListeningPort, ListeningPort);
            settings.SetAppSettingsEntry(AppSettingType.FileCountEnabled, FileCountEnabled);
            settings.SetAppSettingsEntry(AppSettingType.FileSizeEnabled, FileSizeEnabled);
            settings.SetAppSettingsEntry(AppSettingType.SplitFileCount, SplitFileCount);
            settings.SetAppSettingsEntry(AppSettingType.SplitFileSize, SplitFileSize);
            settings.SetAppSettingsEntry(AppSettingType.SplitResultsOptions, SplitResultsOptions);
            settings.SetAppSettingsEntry(AppSettingType.AlwaysShowPlayOption, AlwaysShowPlayOption);
            settings.SetAppSettingsEntry(AppSettingType.AlwaysShowRecordOption, AlwaysShowRecordOption);
            settings.SetAppSettingsEntry(AppSettingType.PlayPageDisplayed, PlayOptionDisplayed);
            settings.SetAppSettingsEntry(AppSettingType.RecordPageDisplayed, RecordOptionDisplayed);
        }

        /// <summary>
        /// Destination and listening ports share the rule in ValidatePort.
        /// </summary>
        public bool ValidateDestinationPort(string value)
        {
            return ValidatePort(value);
        }

        public bool ValidateListeningPort(string value)
        {
            return ValidatePort(value);
        }

        /// <summary>
        /// Checks that an address is an IP address or a host name.
        /// </summary>
        public bool ValidateListeningAddress(string value)
        {
            IPAddress address;
            return !string.IsNullOrEmpty(value) && (IPAddress.TryParse(value, out address) || Uri.CheckHostName(value) != UriHostNameType.Unknown);
        }

        /// <summary>
        /// Split size and split count share the rule in ValidatePositiveNumber.
        /// </summary>
        public bool ValidateFileSize(string value)
        {
            return ValidatePositiveNumber(value);
        }

        public bool ValidateFileCount(string value)
        {
            return ValidatePositiveNumber(value);
        }

        private static bool ValidatePort(string value)
        {
            int port;
            // A null or empty port means unset and is accepted. For example, "8080" gives true,
            // while "0", "65536" and "abc" give false.
            return string.IsNullOrEmpty(value) || (int.TryParse(value, out port) && port > 0 && port <= 65535);
        }

        private static bool ValidatePositiveNumber(string value)
        {
            int number;
            // A null or empty value is accepted as unset. For example, "5" gives true; "0" and
            // "-3" give false, and "9999999999" overflows int so TryParse fails and the result is
            // false.
            return string.IsNullOrEmpty(value) || (int.TryParse(value, out number) && number > 0);
        }

        /// <summary>
        /// Sets a property unless a PropertyChanging handler cancels the change.
        /// </summary>
        private void SetProperty<T>(ref T field, T value, string propertyName)
        {
            // The static object.Equals handles null fields and compares strings by value, so
            // re-assigning the current value raises no events.
            if (Equals(field, value))
            {
                return;
            }
            // The args carry both the current and the proposed value, so a handler can judge the
            // change before it happens.
            var args = new DataChangingEventArgs(this, propertyName, field, value);
            // Every subscribed handler sees the same args object, so Cancel is read only after all
            // of them have run, and a later handler can clear what an earlier one set.
            PropertyChanging?.Invoke(this, args);
            if (!args.Cancel)
            {
                // The field is updated before PropertyChanged is raised, so handlers reading the
                // property see the new value.
                field = value;
                PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        #endregion
    }
}
