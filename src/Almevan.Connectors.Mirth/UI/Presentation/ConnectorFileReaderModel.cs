/*
 * Presents a file-reader connector's settings as bindable properties, reading and writing them
 * straight through to `_connector.FileReader`. Each setter normalizes its input (null strings
 * become empty, negative integers become 0), writes only when the value differs from what is
 * stored, and then calls OnPropertyChanged with the matching name constant. On/off options are
 * exposed as Yes/No property pairs over one stored flag, so a pair behaves like two radio buttons.
 * The stored Host is shared by three views: Directory edits it whole, while HostPrefix and
 * HostSuffix cache its two halves around the first '/' and rebuild it.
 */
using System;
using System.Collections.Generic;

namespace Almevan.Connectors.Mirth.UI.Presentation
{
    public class ConnectorFileReaderModel : ConnectorBaseModel
    {
        /// <summary>
        /// These name constants are the strings handed to OnPropertyChanged; each one equals the
        /// name of the property it announces, so renaming a property means changing its constant
        /// too or listeners bound by name stop hearing about it.
        /// </summary>
        static public string PROPERTY_FILE_METHOD_TYPE = "FileMethodType";
        static public string PROPERTY_DIRECTORY = "Directory";
        static public string PROPERTY_HOST_PREFIX = "HostPrefix";
        static public string PROPERTY_HOST_SUFFIX = "HostSuffix";
        static public string PROPERTY_FILENAME_FILTER_PATTERN = "FilenameFilterPattern";
        static public string PROPERTY_USE_FILENAME_FILTER_PATTERN_REGEX = "UseFilenameFilterPatternRegex";
        static public string PROPERTY_ANONYMOUS_YES_SELECTED = "AnonymousYesSelected";
        static public string PROPERTY_ANONYMOUS_NO_SELECTED = "AnonymousNoSelected";
        static public string PROPERTY_USERNAME = "Username";
        static public string PROPERTY_PASSWORD = "Password";
        static public string PROPERTY_TIMEOUT = "Timeout";
        static public string PROPERTY_SECURE_MODE_YES_SELECTED = "SecureModeYesSelected";
        static public string PROPERTY_SECURE_MODE_NO_SELECTED = "SecureModeNoSelected";
        static public string PROPERTY_PASSIVE_MODE_YES_SELECTED = "PassiveModeYesSelected";
        static public string PROPERTY_PASSIVE_MODE_NO_SELECTED = "PassiveModeNoSelected";
        static public string PROPERTY_VALIDATE_CONNECTION_YES_SELECTED = "ValidateConnectionYesSelected";
        static public string PROPERTY_VALIDATE_CONNECTION_NO_SELECTED = "ValidateConnectionNoSelected";
        static public string PROPERTY_POLLING_TIME_INTERVAL_SELECTED = "PollingTimeIntervalSelected";
        static public string PROPERTY_POLLING_TIME_TIME_SELECTED = "PollingTimeTimeSelected";
        static public string PROPERTY_POLLING_TIME_FREQUENCY = "PollingTimeFrequency";
        static public string PROPERTY_POLLING_TIME = "PollingTime";
        static public string PROPERTY_DELETE_FILE_AFTER_READ_YES_SELECTED = "DeleteFileAfterReadYesSelected";        
        static public string PROPERTY_DELETE_FILE_AFTER_READ_NO_SELECTED = "DeleteFileAfterReadNoSelected";
        static public string PROPERTY_MOVE_TO_DIRECTORY = "MoveToDirectory";
        static public string PROPERTY_MOVE_TO_FILENAME = "MoveToFilename";
        static public string PROPERTY_ERROR_MOVE_TO_DIRECTORY = "ErrorMoveToDirectory";
        static public string PROPERTY_CHECK_FILE_AGE_YES_SELECTED = "CheckFileAgeYesSelected";
        static public string PROPERTY_CHECK_FILE_AGE_NO_SELECTED = "CheckFileAgeNoSelected";
        static public string PROPERTY_FILE_AGE = "FileAge";
        static public string PROPERTY_SORT_FILE_TYPE = "SortFileType";
        static public string PROPERTY_FILE_TYPE_BINARY_SELECTED = "FileTypeBinarySelected";
        static public string PROPERTY_FILE_TYPE_ASCII_SELECTED = "FileTypeASCIISelected";
        static public string PROPERTY_FILE_ENCODING_TYPE = "FileEncodingType";
        static public string PROPERTY_PROCESS_BATCH_FILES_YES_SELECTED = "ProcessBatchFilesYesSelected";
        static public string PROPERTY_PROCESS_BATCH_FILES_NO_SELECTED = "ProcessBatchFilesNoSelected";
        /// <summary>
        /// The same static set is returned by Properties for every instance, so it lists the
        /// connector property types this model edits; a change to one caller's copy would be seen
        /// by all instances.
        /// </summary>
        static public HashSet<ConnectorPropertyType> PROPERTIES = new HashSet<ConnectorPropertyType>(new ConnectorPropertyType[]
        {
            ConnectorPropertyType.Scheme,
            ConnectorPropertyType.Host,
            ConnectorPropertyType.FileFilter,
            ConnectorPropertyType.Regex,
            ConnectorPropertyType.FTPAnonymous,
            ConnectorPropertyType.Username,
            ConnectorPropertyType.Password,
            ConnectorPropertyType.Timeout,
            ConnectorPropertyType.Secure,
            ConnectorPropertyType.Passive,
            ConnectorPropertyType.ValidateConnections,
            ConnectorPropertyType.PollingType,
            ConnectorPropertyType.PollingFrequency,
            ConnectorPropertyType.PollingTime,
            ConnectorPropertyType.AutoDelete,
            ConnectorPropertyType.MoveToDirectory,
            ConnectorPropertyType.MoveToPattern,
            ConnectorPropertyType.MoveToErrorDirectory,
            ConnectorPropertyType.CheckFileAge,
            ConnectorPropertyType.FileAge,
            ConnectorPropertyType.SortAttribute,
            ConnectorPropertyType.Binary,
            ConnectorPropertyType.CharsetEncoding,
            ConnectorPropertyType.ProcessBatchFiles
        });
        /// <summary>
        /// Caches of the two halves of Host; null means "not yet split", which makes the next
        /// HostPrefix or HostSuffix read derive the value again from the current Host.
        /// </summary>
        string _hostPrefix;
        string _hostSuffix;

        /// <summary>
        /// Starts from a fresh connector marked as FileReader, so every property below reads and
        /// writes that new connector's FileReader settings.
        /// </summary>
        public ConnectorFileReaderModel() 
            : base()
        {
            _connector = new Connector() { ConnectorType = ConnectorType.FileReader };
        }

        /// <summary>
        /// A null argument falls back to a fresh FileReader connector, so `_connector` is never
        /// null after either constructor runs.
        /// </summary>
        public ConnectorFileReaderModel(Connector connector)
            : base()
        {
            _connector = connector ?? new Connector() { ConnectorType = ConnectorType.FileReader };
        }

        /// <summary>
        /// The scheme decides which host view shows content: File makes Directory return Host, any
        /// other scheme makes HostPrefix and HostSuffix return it instead.
        /// </summary>
        public FileMethodType FileMethodType
        {
            get
            {
                return _connector.FileReader.Scheme;
            }
            set
            {
                if (value != _connector.FileReader.Scheme)
                {
                    _connector.FileReader.Scheme = value;
                    // Only the FileMethodType name is raised here, even though the values read by
                    // Directory, HostPrefix and HostSuffix also change with the scheme.
                    OnPropertyChanged(PROPERTY_FILE_METHOD_TYPE);             
                }
            }
        }

        public string Directory
        {
            get
            {
                // Under any non-File scheme the directory is hidden as an empty string, while the
                // stored Host itself is left unchanged.
                if (FileMethodType == FileMethodType.File)
                {
                    return _connector.FileReader.Host;
                }
                return string.Empty;
            }
            set
            {
                value = value ?? string.Empty;
                // Comparing after the null-to-empty step means setting null when Host is already
                // empty raises nothing.
                if (value != _connector.FileReader.Host)
                {
                    _connector.FileReader.Host = value;
                    // Both caches are cleared so the halves are split again from the new Host. For
                    // example, after Directory becomes "srv/in", the next HostPrefix read yields
                    // "srv" rather than a stale value.
                    _hostPrefix = null;
                    _hostSuffix = null;
                    OnPropertyChanged(PROPERTY_DIRECTORY);
                }
            }
        }

        public string HostPrefix
        {
            get
            {
                if (_hostPrefix == null)
                {
                    // Only the first '/' counts. For "srv/in/data" the index is 3, so the prefix
                    // is "srv". With no slash (index -1) or a slash at position 0, the whole Host
                    // becomes the prefix, so "/data" stays "/data".
                    var index = _connector.FileReader.Host.IndexOf('/');
                    _hostPrefix = index > 0 ? _connector.FileReader.Host.Substring(0, index) : _connector.FileReader.Host;
                }
                // The cache is filled even under the File scheme, but it is returned only for
                // other schemes.
                if (FileMethodType != FileMethodType.File)
                {
                    return _hostPrefix;
                }
                return string.Empty;
            }
            set
            {
                value = value ?? string.Empty;
                // The comparison is against the cached field, not the getter, so it works the same
                // whichever scheme is active.
                if (value != _hostPrefix)
                {
                    _hostPrefix = value;
                    // The rebuild reads through the getters, so it uses the split values only when
                    // the scheme is not File. Reading HostSuffix here may first split the old
                    // Host. Example: Host "srv/in" with prefix set to "box" gives "box/in"; with
                    // an empty suffix it gives just "box", with no trailing slash.
                    _connector.FileReader.Host = !string.IsNullOrEmpty(HostSuffix) ? HostPrefix + "/" + HostSuffix : HostPrefix;
                    OnPropertyChanged(PROPERTY_HOST_PREFIX);
                }
            }
        }

        public string HostSuffix
		{
            get
            {
                if (_hostSuffix == null)
                {
                    // The split uses the same first-slash rule as the prefix, so the two halves
                    // always come from one consistent cut of the same Host.
                    var index = _connector.FileReader.Host.IndexOf('/');
                    // The suffix is everything after the first slash. For "srv/in/data" (index 3,
                    // length 11) that is Substring(4, 7) = "in/data". With no slash, or a slash at
                    // position 0, the suffix is empty.
                    _hostSuffix = index > 0 ? _connector.FileReader.Host.Substring(index + 1, _connector.FileReader.Host.Length - index - 1) : string.Empty;
                }
                // Like the prefix, the suffix is visible only for non-File schemes; under File the
                // getter returns an empty string.
                if (FileMethodType != FileMethodType.File)
                {
                    return _hostSuffix;
                }
                return string.Empty;
            }
            set
            {
                value = value ?? string.Empty;
                // This compares against the cached field, so the first set after a cache reset
                // always writes, because null never equals a normalized string.
                if (value != _hostSuffix)
                {
                    _hostSuffix = value;
                    // Clearing the suffix to empty drops the slash entirely, so Host becomes the
                    // prefix alone. Reading HostPrefix here may first split the old Host.
                    _connector.FileReader.Host = !string.IsNullOrEmpty(HostSuffix) ? HostPrefix + "/" + HostSuffix : HostPrefix;
                    OnPropertyChanged(PROPERTY_HOST_SUFFIX);
                }
            }
        }

        public string FilenameFilterPattern
        {
            get
            {
                return _connector.FileReader.FileFilter;
            }
            set
            {
                // A null pattern is stored as an empty string, so readers of FileFilter never see
                // null from this setter.
                value = value ?? string.Empty;
                if (value != _connector.FileReader.FileFilter)
                {
                    _connector.FileReader.FileFilter = value;
                    OnPropertyChanged(PROPERTY_FILENAME_FILTER_PATTERN);
                }
            }
        }

        public bool UseFilenameFilterPatternRegex
        {
            get
            {
                return _connector.FileReader.Regex;
            }
            set
            {
                // The flag is copied as given; the model never checks the pattern's syntax.
                if (value != _connector.FileReader.Regex)
                {
                    _connector.FileReader.Regex = value;
                    OnPropertyChanged(PROPERTY_USE_FILENAME_FILTER_PATTERN_REGEX);
                }
            }
        }

        /// <summary>
        /// The getter and its No partner both read one stored FTPAnonymous flag, so exactly one of
        /// the pair is true at any time.
        /// </summary>
        public bool AnonymousYesSelected
        {
            get
            {
                return _connector.FileReader.FTPAnonymous;
            }
            set
            {
                // Only setting true has an effect; setting false, or setting true when already
                // selected, is ignored. The flag therefore changes only when the partner property
                // is chosen, and both names are raised so each bound control refreshes.
                if (value == true && value != AnonymousYesSelected)
                {
                    _connector.FileReader.FTPAnonymous = true;
                    OnPropertyChanged(PROPERTY_ANONYMOUS_NO_SELECTED);
                    OnPropertyChanged(PROPERTY_ANONYMOUS_YES_SELECTED);
                }
            }
        }

        public bool AnonymousNoSelected
        {
            get
            {
                return !_connector.FileReader.FTPAnonymous;
            }
            set
            {
                // The mirror of the Yes setter: choosing No clears the flag, and the Yes name is
                // raised first, then the No name.
                if (value == true && value != AnonymousNoSelected)
                {
                    _connector.FileReader.FTPAnonymous = false;
                    OnPropertyChanged(PROPERTY_ANONYMOUS_YES_SELECTED);
                    OnPropertyChanged(PROPERTY_ANONYMOUS_NO_SELECTED);
                }
            }
        }

        public string Username
        {
            get
            {
                return _connector.FileReader.Username;
            }
            set
            {
                // Null is normalized to empty before the comparison, so clearing the field twice
                // raises the change only once.
                value = value ?? string.Empty;
                if (value != _connector.FileReader.Username)
                {
                    _connector.FileReader.Username = value;
                    OnPropertyChanged(PROPERTY_USERNAME);
                }
            }
        }

        public string Password
        {
            get
            {
                return _connector.FileReader.Password;
            }
            set
            {
                // The password follows the same null-to-empty and changed-only rules as Username.
                value = value ?? string.Empty;
                if (value != _connector.FileReader.Password)
                {
                    _connector.FileReader.Password = value;
                    OnPropertyChanged(PROPERTY_PASSWORD);
                }
            }
        }

        public int Timeout
        {
            get
            {
                return _connector.FileReader.Timeout;
            }
            set
            {
                // Negative values are clamped to 0. For example, setting -5 while 0 is stored
                // writes nothing and raises no change, so a bound control keeps showing -5 until
                // it is refreshed some other way.
                value = (value >= 0) ? value : 0;
                if (value != _connector.FileReader.Timeout)
                {
                    _connector.FileReader.Timeout = value;
                    OnPropertyChanged(PROPERTY_TIMEOUT);
                }
            }
        }

        public bool SecureModeYesSelected
        {
            get
            {
                return _connector.FileReader.Secure;
            }
            set
            {
                // This Yes/No pair maps the Secure flag with the same true-only, raise-both
                // pattern as the anonymous pair.
                if (value == true && value != SecureModeYesSelected)
                {
                    _connector.FileReader.Secure = true;
                    OnPropertyChanged(PROPERTY_SECURE_MODE_NO_SELECTED);
                    OnPropertyChanged(PROPERTY_SECURE_MODE_YES_SELECTED);
                }
            }
        }

        public bool SecureModeNoSelected
        {
            get
            {
                return !_connector.FileReader.Secure;
            }
            set
            {
                // Setting false here is ignored; the Secure flag becomes true only through
                // SecureModeYesSelected.
                if (value == true && value != SecureModeNoSelected)
                {
                    _connector.FileReader.Secure = false;
                    OnPropertyChanged(PROPERTY_SECURE_MODE_YES_SELECTED);
                    OnPropertyChanged(PROPERTY_SECURE_MODE_NO_SELECTED);
                }
            }
        }

        public bool PassiveModeYesSelected
        {
            get
            {
                return _connector.FileReader.Passive;
            }
            set
            {
                // The Passive flag is handled like the other pairs: the partner's name is raised
                // before this property's own name.
                if (value == true && value != PassiveModeYesSelected)
                {
                    _connector.FileReader.Passive = true;
                    OnPropertyChanged(PROPERTY_PASSIVE_MODE_NO_SELECTED);
                    OnPropertyChanged(PROPERTY_PASSIVE_MODE_YES_SELECTED);
                }
            }
        }

        public bool PassiveModeNoSelected
        {
            get
            {
                return !_connector.FileReader.Passive;
            }
            set
            {
                // Choosing No clears Passive. A false value is ignored, so unchecking a radio
                // button alone never changes the stored flag.
                if (value == true && value != PassiveModeNoSelected)
                {
                    _connector.FileReader.Passive = false;
                    OnPropertyChanged(PROPERTY_PASSIVE_MODE_YES_SELECTED);
                    OnPropertyChanged(PROPERTY_PASSIVE_MODE_NO_SELECTED);
                }
            }
        }

        public bool ValidateConnectionYesSelected
        {
            get
            {
                return _connector.FileReader.ValidateConnections;
            }
            set
            {
                // The ValidateConnections flag uses the same pair pattern, with each setter acting
                // only on a true value that is not already selected.
                if (value == true && value != ValidateConnectionYesSelected)
                {
                    _connector.FileReader.ValidateConnections = true;
                    OnPropertyChanged(PROPERTY_VALIDATE_CONNECTION_NO_SELECTED);
                    OnPropertyChanged(PROPERTY_VALIDATE_CONNECTION_YES_SELECTED);
                }
            }
        }

        public bool ValidateConnectionNoSelected
        {
            get
            {
                return !_connector.FileReader.ValidateConnections;
            }
            set
            {
                // Choosing No stores false for ValidateConnections and raises both names, so both
                // pair controls refresh.
                if (value == true && value != ValidateConnectionNoSelected)
                {
                    _connector.FileReader.ValidateConnections = false;
                    OnPropertyChanged(PROPERTY_VALIDATE_CONNECTION_YES_SELECTED);
                    OnPropertyChanged(PROPERTY_VALIDATE_CONNECTION_NO_SELECTED);
                }
            }
        }

        public bool PollingTimeIntervalSelected
        {
            get
            {
                // PollingType is an enum, not a flag. If it holds any value other than Interval or
                // Time, both getters of this pair return false.
                return _connector.FileReader.PollingType == PollingType.Interval;
            }
            set
            {
                // Setting Interval overwrites whatever polling type was stored. Setting false is
                // ignored, as in the flag pairs.
                if (value == true && value != PollingTimeIntervalSelected)
                {
                    _connector.FileReader.PollingType = PollingType.Interval;
                    OnPropertyChanged(PROPERTY_POLLING_TIME_TIME_SELECTED);
                    OnPropertyChanged(PROPERTY_POLLING_TIME_INTERVAL_SELECTED);
                }
            }
        }

        public bool PollingTimeTimeSelected
        {
            get
            {
                return _connector.FileReader.PollingType == PollingType.Time;
            }
            set
            {
                // Choosing Time raises the Interval name as well, because that getter's result
                // depends on the same stored PollingType.
                if (value == true && value != PollingTimeTimeSelected)
                {
                    _connector.FileReader.PollingType = PollingType.Time;
                    OnPropertyChanged(PROPERTY_POLLING_TIME_INTERVAL_SELECTED);
                    OnPropertyChanged(PROPERTY_POLLING_TIME_TIME_SELECTED);
                }
            }
        }

        public int PollingTimeFrequency
        {
            get
            {
                return _connector.FileReader.PollingFrequency;
            }
            set
            {
                // Negative frequencies clamp to 0, with the same changed-only check after clamping
                // as Timeout.
                value = value >= 0 ? value : 0;
                if (value != _connector.FileReader.PollingFrequency)
                {
                    _connector.FileReader.PollingFrequency = value;
                    OnPropertyChanged(PROPERTY_POLLING_TIME_FREQUENCY);
                }
            }
        }

        public DateTime PollingTime
        {
            get
            {
                return _connector.FileReader.PollingTime;
            }
            set
            {
                // DateTime is compared by value, and no range or kind normalization is applied
                // before storing it.
                if (value != _connector.FileReader.PollingTime)
                {
                    _connector.FileReader.PollingTime = value;
                    OnPropertyChanged(PROPERTY_POLLING_TIME);
                }
            }
        }

        public bool DeleteFileAfterReadYesSelected
        {
            get
            {
                return _connector.FileReader.AutoDelete;
            }
            set
            {
                // AutoDelete uses the pair pattern; choosing Yes raises the No name first, then
                // its own.
                if (value == true && value != DeleteFileAfterReadYesSelected)
                {
                    _connector.FileReader.AutoDelete = true;
                    OnPropertyChanged(PROPERTY_DELETE_FILE_AFTER_READ_NO_SELECTED);
                    OnPropertyChanged(PROPERTY_DELETE_FILE_AFTER_READ_YES_SELECTED);
                }
            }
        }

        public bool DeleteFileAfterReadNoSelected
        {
            get
            {
                return !_connector.FileReader.AutoDelete;
            }
            set
            {
                // Choosing No clears AutoDelete. Here the No name is raised before the Yes name,
                // the reverse of the order used by the other No setters.
                if (value == true && value != DeleteFileAfterReadNoSelected)
                {
                    _connector.FileReader.AutoDelete = false;
                    OnPropertyChanged(PROPERTY_DELETE_FILE_AFTER_READ_NO_SELECTED);
                    OnPropertyChanged(PROPERTY_DELETE_FILE_AFTER_READ_YES_SELECTED);
                }
            }
        }

        public string MoveToDirectory
        {
            get
            {
                return _connector.FileReader.MoveToDirectory;
            }
            set
            {
                // A null directory becomes empty, so the move target read from MoveToDirectory is
                // never null after a set.
                value = value ?? string.Empty;
                if (value != _connector.FileReader.MoveToDirectory)
                {
                    _connector.FileReader.MoveToDirectory = value;
                    OnPropertyChanged(PROPERTY_MOVE_TO_DIRECTORY);
                }
            }
        }

        public string MoveToFilename
        {
            get
            {
                return _connector.FileReader.MoveToPattern;
            }
            set
            {
                // The property name differs from the stored field: MoveToFilename reads and writes
                // the connector's MoveToPattern value.
                value = value ?? string.Empty;
                if (value != _connector.FileReader.MoveToPattern)
                {
                    _connector.FileReader.MoveToPattern = value;
                    OnPropertyChanged(PROPERTY_MOVE_TO_FILENAME);
                }
            }
        }

        public string ErrorMoveToDirectory
        {
            get
            {
                return _connector.FileReader.MoveToErrorDirectory;
            }
            set
            {
                // Same null-to-empty and changed-only rules; the value is stored in
                // MoveToErrorDirectory.
                value = value ?? string.Empty;
                if (value != _connector.FileReader.MoveToErrorDirectory)
                {
                    _connector.FileReader.MoveToErrorDirectory = value;
                    OnPropertyChanged(PROPERTY_ERROR_MOVE_TO_DIRECTORY);
                }
            }
        }

        public bool CheckFileAgeYesSelected
        {
            get
            {
                return _connector.FileReader.CheckFileAge;
            }
            set
            {
                // CheckFileAge follows the pair pattern, so the FileAge value below is kept
                // whichever of the pair is selected.
                if (value == true && value != CheckFileAgeYesSelected)
                {
                    _connector.FileReader.CheckFileAge = true;
                    OnPropertyChanged(PROPERTY_CHECK_FILE_AGE_NO_SELECTED);
                    OnPropertyChanged(PROPERTY_CHECK_FILE_AGE_YES_SELECTED);
                }
            }
        }

        public bool CheckFileAgeNoSelected
        {
            get
            {
                return !_connector.FileReader.CheckFileAge;
            }
            set
            {
                if (value == true && value != CheckFileAgeNoSelected)
                {
                    _connector.FileReader.CheckFileAge = false;
                    OnPropertyChanged(PROPERTY_CHECK_FILE_AGE_YES_SELECTED);
                    OnPropertyChanged(PROPERTY_CHECK_FILE_AGE_NO_SELECTED);
                }
            }
        }

        /// <summary>
        /// The file age is stored regardless of CheckFileAge; negative input clamps to 0, so -1
        /// stores 0.
        /// </summary>
        public int FileAge
        {
            get
            {
                return _connector.FileReader.FileAge;
            }
            set
            {
                value = (value >= 0) ? value : 0;
                if (value != _connector.FileReader.FileAge)
                {
                    _connector.FileReader.FileAge = value;
                    OnPropertyChanged(PROPERTY_FILE_AGE);
                }
            }
        }

        public SortFileType SortFileType
        {
            get
            {
                return _connector.FileReader.SortAttribute;
            }
            set
            {
                // The enum value is passed through unchecked, so any SortFileType value, defined
                // member or not, is stored as given.
                if (value != _connector.FileReader.SortAttribute)
                {
                    _connector.FileReader.SortAttribute = value;
                    OnPropertyChanged(PROPERTY_SORT_FILE_TYPE);
                }
            }
        }

        public bool FileTypeBinarySelected
        {
            get
            {
                return _connector.FileReader.Binary;
            }
            set
            {
                // Binary and ASCII form a pair over the single Binary flag; ASCII is simply its
                // negation.
                if (value == true && value != FileTypeBinarySelected)
                {
                    _connector.FileReader.Binary = true;
                    OnPropertyChanged(PROPERTY_FILE_TYPE_ASCII_SELECTED);
                    OnPropertyChanged(PROPERTY_FILE_TYPE_BINARY_SELECTED);
                }
            }
        }

        public bool FileTypeASCIISelected
        {
            get
            {
                return !_connector.FileReader.Binary;
            }
            set
            {
                // Choosing ASCII clears Binary and raises both names; setting false on either
                // property is ignored.
                if (value == true && value != FileTypeASCIISelected)
                {
                    _connector.FileReader.Binary = false;
                    OnPropertyChanged(PROPERTY_FILE_TYPE_BINARY_SELECTED);
                    OnPropertyChanged(PROPERTY_FILE_TYPE_ASCII_SELECTED);
                }
            }
        }

        public FileEncodingType FileEncodingType
        {
            get
            {
                return _connector.FileReader.CharsetEncoding;
            }
            set
            {
                // The encoding enum is stored as given, and a change is raised only when the value
                // differs from the stored one.
                if (value != _connector.FileReader.CharsetEncoding)
                {
                    _connector.FileReader.CharsetEncoding = value;
                    OnPropertyChanged(PROPERTY_FILE_ENCODING_TYPE);
                }
            }
        }

        public bool ProcessBatchFilesYesSelected
        {
            get
            {
                return _connector.FileReader.ProcessBatchFiles;
            }
            set
            {
                // ProcessBatchFiles uses the same pair pattern; choosing Yes raises the No name
                // first, then its own.
                if (value == true && value != ProcessBatchFilesYesSelected)
                {
                    _connector.FileReader.ProcessBatchFiles = true;
                    OnPropertyChanged(PROPERTY_PROCESS_BATCH_FILES_NO_SELECTED);                    
                    OnPropertyChanged(PROPERTY_PROCESS_BATCH_FILES_YES_SELECTED);
                }
            }
        }

        public bool ProcessBatchFilesNoSelected
        {
            get
            {
                return !_connector.FileReader.ProcessBatchFiles;
            }
            set
            {
                // Choosing No clears ProcessBatchFiles; as with the other pairs, a false value
                // changes nothing.
                if (value == true && value != ProcessBatchFilesNoSelected)
                {
                    _connector.FileReader.ProcessBatchFiles = false;
                    OnPropertyChanged(PROPERTY_PROCESS_BATCH_FILES_YES_SELECTED);
                    OnPropertyChanged(PROPERTY_PROCESS_BATCH_FILES_NO_SELECTED);
                }
            }
        }

        /// <summary>
        /// The override returns the shared static set instead of building a new one, so every call
        /// on every instance gets the same object.
        /// </summary>
        public override HashSet<ConnectorPropertyType> Properties
        {
            get
            {
                return PROPERTIES;
            }
        }
    }
}
