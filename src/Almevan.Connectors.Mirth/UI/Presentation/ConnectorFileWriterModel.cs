/*
 * Exposes a connector's file-writer settings as bindable properties, reading and writing each
 * value straight through to _connector.FileWriter. Each setter calls OnPropertyChanged with a
 * matching name only when the stored value actually changes. The single Host field is shown three
 * ways: as Directory when the scheme is File, and otherwise split at its first '/' into HostPrefix
 * and HostSuffix. Those two parts are cached in private fields, and setting Directory clears the
 * cache. Each boolean setting appears as a Yes/No pair of properties over one flag, and the
 * Properties set lists the connector fields the model covers.
 */
using System;
using System.Collections.Generic;

namespace Almevan.Connectors.Mirth.UI.Presentation
{
    public class ConnectorFileWriterModel : ConnectorBaseModel
    {
        #region Properties

        /// <summary>
        /// Each constant's value equals the name of the property that uses it. That property's
        /// setter hands the constant to OnPropertyChanged, so renaming a property means changing
        /// its constant to match.
        /// </summary>
        public static String PROPERTY_FILE_METHOD_TYPE = "FileMethodType";
        public static String PROPERTY_DIRECTORY = "Directory";
        public static String PROPERTY_HOST_PREFIX = "HostPrefix";
        public static String PROPERTY_HOST_SUFFIX = "HostSuffix";
        public static String PROPERTY_FILENAME = "Filename";

        /// <summary>
        /// The Yes/No constants come in pairs because each pair of properties below reads one
        /// boolean field, and a change raises both names.
        /// </summary>
        public static String PROPERTY_ANONYMOUS_YES_SELECTED = "AnonymousYesSelected";
        public static String PROPERTY_ANONYMOUS_NO_SELECTED = "AnonymousNoSelected";
        public static String PROPERTY_USERNAME = "Username";
        public static String PROPERTY_PASSWORD = "Password";
        public static String PROPERTY_TIMEOUT = "Timeout";
        public static String PROPERTY_SECURE_MODE_YES_SELECTED = "SecureModeYesSelected";
        public static String PROPERTY_SECURE_MODE_NO_SELECTED = "SecureModeNoSelected";
        public static String PROPERTY_PASSIVE_MODE_YES_SELECTED = "PassiveModeYesSelected";
        public static String PROPERTY_PASSIVE_MODE_NO_SELECTED = "PassiveModeNoSelected";
        public static String PROPERTY_VALIDATE_CONNECTION_YES_SELECTED = "ValidateConnectionYesSelected";
        public static String PROPERTY_VALIDATE_CONNECTION_NO_SELECTED = "ValidateConnectionNoSelected";
        public static String PROPERTY_APPEND_TO_FILE_YES_SELECTED = "AppendToFileYesSelected";
        public static String PROPERTY_APPEND_TO_FILE_NO_SELECTED = "AppendToFileNoSelected";
        public static String PROPERTY_FILE_TYPE_BINARY_SELECTED = "FileTypeBinarySelected";
        public static String PROPERTY_FILE_TYPE_ASCII_SELECTED = "FileTypeASCIISelected";

        public static String PROPERTY_FILE_ENCODING_TYPE = "FileEncodingType";
        public static String PROPERTY_TEMPLATE = "Template";

        /// <summary>
        /// Directory, HostPrefix and HostSuffix all test this value in their getters, so what they
        /// return shifts when the scheme changes.
        /// </summary>
        public FileMethodType FileMethodType
        {
            get { return _connector.FileWriter.Scheme; }
            set
            {
                if (value != _connector.FileWriter.Scheme)
                {
                    _connector.FileWriter.Scheme = value;
                    OnPropertyChanged(PROPERTY_FILE_METHOD_TYPE);
                }
            }
        }

        public string Directory
        {
            get
            {
                // With any scheme other than File, the host is edited through HostPrefix and
                // HostSuffix instead, so Directory shows blank even though Host may hold a value.
                if (FileMethodType != FileMethodType.File)
                {
                    return string.Empty;
                }

                return _connector.FileWriter.Host;
            }
            set
            {
                // Null is stored as an empty string, so this setter never puts a null into Host
                // for the IndexOf calls in the host getters to meet.
                value = value ?? string.Empty;
                if (value != _connector.FileWriter.Host)
                {
                    _connector.FileWriter.Host = value;
                    // Clearing both caches makes the next HostPrefix or HostSuffix read split the
                    // new Host afresh; without it they would keep showing parts of the old value.
                    _hostPrefix = null;
                    _hostSuffix = null;
                    OnPropertyChanged(PROPERTY_DIRECTORY);
                }
            }
        }

        /// <summary>
        /// Lazy cache of the part of Host before its first '/'; null means it has not been computed
        /// yet.
        /// </summary>
        private string _hostPrefix;
        public string HostPrefix
        {
            get
            {
                if (_hostPrefix == null)
                {
                    // Only an index above zero splits the host: "server/out/in" gives the prefix
                    // "server". No slash (-1) or a leading slash (0, as in "/data") leaves the
                    // whole Host as the prefix.
                    var suffixStartIndex = _connector.FileWriter.Host.IndexOf('/');

                    _hostPrefix = suffixStartIndex > 0
                        ? _connector.FileWriter.Host.Substring(0, suffixStartIndex)
                        : _connector.FileWriter.Host;
                }

                // The cache is filled even in File mode, but the getter shows blank then because
                // Directory carries the host.
                return FileMethodType == FileMethodType.File ? string.Empty : _hostPrefix;
            }
            set
            {
                value = value ?? string.Empty;
                // Compares against the cached field, not the getter, so a prefix that was never
                // read (null) counts as changed even when the new value is empty.
                if (value != _hostPrefix)
                {
                    _hostPrefix = value;
                    // HostSuffix is read before Host is overwritten, so outside File mode an
                    // uncached suffix is first split from the old Host and kept. For example, Host
                    // "old/out" with new prefix "new" becomes "new/out". An empty suffix leaves
                    // Host as the prefix alone, with no trailing '/'.
                    _connector.FileWriter.Host = !string.IsNullOrEmpty(HostSuffix)
                        ? HostPrefix + "/" + HostSuffix
                        : HostPrefix;

                    OnPropertyChanged(PROPERTY_HOST_PREFIX);
                }
            }
        }

        /// <summary>
        /// Lazy cache of everything after the first '/' of Host, so any further slashes stay inside
        /// it; null means it has not been computed yet.
        /// </summary>
        private string _hostSuffix;
        public string HostSuffix
        {
            get
            {
                if (_hostSuffix == null)
                {
                    var suffixStartIndex = _connector.FileWriter.Host.IndexOf('/');

                    // For "server/out/in" the index is 6, so Substring(7, 13 - 6 - 1) yields
                    // "out/in". With no slash, or a slash at index 0, the suffix is empty.
                    _hostSuffix = suffixStartIndex > 0
                        ? _connector.FileWriter.Host.Substring(suffixStartIndex + 1, _connector.FileWriter.Host.Length - suffixStartIndex - 1)
                        : string.Empty;
                }
                
                return FileMethodType == FileMethodType.File ? string.Empty : _hostSuffix;
            }
            set
            {
                value = value ?? string.Empty;
                if (value != _hostSuffix)
                {
                    _hostSuffix = value;
                    // Rebuilds Host the same way as the prefix setter; HostPrefix is read here, so
                    // an uncached prefix still comes from the old Host. Setting "" drops the '/'
                    // and leaves Host equal to the prefix.
                    _connector.FileWriter.Host = !string.IsNullOrEmpty(HostSuffix) 
                        ? HostPrefix + "/" + HostSuffix
                        : HostPrefix;

                    OnPropertyChanged(PROPERTY_HOST_SUFFIX);
                }
            }
        }

        public string Filename
        {
            get { return _connector.FileWriter.OutputPattern; }
            set
            {
                value = value ?? string.Empty;
                if (value != _connector.FileWriter.OutputPattern)
                {
                    _connector.FileWriter.OutputPattern = value;
                    OnPropertyChanged(PROPERTY_FILENAME);
                }
            }
        }

        /// <summary>
        /// First of the Yes/No pairs: both properties read FTPAnonymous, the No side as its
        /// inverse, so exactly one of the two is true at any time.
        /// </summary>
        public bool AnonymousYesSelected
        {
            get { return _connector.FileWriter.FTPAnonymous; }
            set
            {
                // Only a true value acts, and only when this side is not already selected; setting
                // false is ignored, because deselection happens by selecting the partner. Both
                // names are raised, the partner's first, so the opposite control updates too.
                if (value && value != AnonymousYesSelected)
                {
                    _connector.FileWriter.FTPAnonymous = true;

                    OnPropertyChanged(PROPERTY_ANONYMOUS_NO_SELECTED);
                    OnPropertyChanged(PROPERTY_ANONYMOUS_YES_SELECTED);
                }
            }
        }

        public bool AnonymousNoSelected
        {
            get { return !_connector.FileWriter.FTPAnonymous; }
            set
            {
                if (value && value != AnonymousNoSelected)
                {
                    _connector.FileWriter.FTPAnonymous = false;

                    OnPropertyChanged(PROPERTY_ANONYMOUS_YES_SELECTED);
                    OnPropertyChanged(PROPERTY_ANONYMOUS_NO_SELECTED);
                }
            }
        }

        /// <summary>
        /// Username and Password follow the string pattern used throughout: null becomes empty, and
        /// the setter writes and notifies only on a real difference.
        /// </summary>
        public string Username
        {
            get { return _connector.FileWriter.Username; }
            set
            {
                value = value ?? string.Empty;
                if (value != _connector.FileWriter.Username)
                {
                    _connector.FileWriter.Username = value;
                    OnPropertyChanged(PROPERTY_USERNAME);
                }
            }
        }

        public string Password
        {
            get { return _connector.FileWriter.Password; }
            set
            {
                value = value ?? string.Empty;
                if (value != _connector.FileWriter.Password)
                {
                    _connector.FileWriter.Password = value;
                    OnPropertyChanged(PROPERTY_PASSWORD);
                }
            }
        }

        public int Timeout
        {
            get { return _connector.FileWriter.Timeout; }
            set
            {
                // Negative values are clamped to zero, e.g. -5 stores 0; zero or more passes
                // through unchanged. Clamping happens before the comparison, so setting -5 when 0
                // is already stored raises nothing.
                value = value >= 0 ? value : 0;
                if (value != _connector.FileWriter.Timeout)
                {
                    _connector.FileWriter.Timeout = value;
                    OnPropertyChanged(PROPERTY_TIMEOUT);
                }
            }
        }

        /// <summary>
        /// Same Yes/No pattern as the anonymous pair, here over the Secure flag.
        /// </summary>
        public bool SecureModeYesSelected
        {
            get { return _connector.FileWriter.Secure; }
            set
            {
                if (value && value != SecureModeYesSelected)
                {
                    _connector.FileWriter.Secure = true;

                    OnPropertyChanged(PROPERTY_SECURE_MODE_NO_SELECTED);
                    OnPropertyChanged(PROPERTY_SECURE_MODE_YES_SELECTED);
                }
            }
        }

        public bool SecureModeNoSelected
        {
            get { return !_connector.FileWriter.Secure; }
            set
            {
                if (value && value != SecureModeNoSelected)
                {
                    _connector.FileWriter.Secure = false;

                    OnPropertyChanged(PROPERTY_SECURE_MODE_YES_SELECTED);
                    OnPropertyChanged(PROPERTY_SECURE_MODE_NO_SELECTED);
                }
            }
        }

        /// <summary>
        /// Same Yes/No pattern over the Passive flag.
        /// </summary>
        public bool PassiveModeYesSelected
        {
            get { return _connector.FileWriter.Passive; }
            set
            {
                if (value && value != PassiveModeYesSelected)
                {
                    _connector.FileWriter.Passive = true;

                    OnPropertyChanged(PROPERTY_PASSIVE_MODE_NO_SELECTED);
                    OnPropertyChanged(PROPERTY_PASSIVE_MODE_YES_SELECTED);
                }
            }
        }

        public bool PassiveModeNoSelected
        {
            get { return !_connector.FileWriter.Passive; }
            set
            {
                if (value && value != PassiveModeNoSelected)
                {
                    _connector.FileWriter.Passive = false;

                    OnPropertyChanged(PROPERTY_PASSIVE_MODE_YES_SELECTED);
                    OnPropertyChanged(PROPERTY_PASSIVE_MODE_NO_SELECTED);
                }
            }
        }

        /// <summary>
        /// Same Yes/No pattern over the ValidateConnections flag.
        /// </summary>
        public bool ValidateConnectionYesSelected
        {
            get { return _connector.FileWriter.ValidateConnections; }
            set
            {
                if (value && value != ValidateConnectionYesSelected)
                {
                    _connector.FileWriter.ValidateConnections = true;

                    OnPropertyChanged(PROPERTY_VALIDATE_CONNECTION_NO_SELECTED);
                    OnPropertyChanged(PROPERTY_VALIDATE_CONNECTION_YES_SELECTED);
                }
            }
        }

        public bool ValidateConnectionNoSelected
        {
            get { return !_connector.FileWriter.ValidateConnections; }
            set
            {
                if (value && value != ValidateConnectionNoSelected)
                {
                    _connector.FileWriter.ValidateConnections = false;

                    OnPropertyChanged(PROPERTY_VALIDATE_CONNECTION_YES_SELECTED);
                    OnPropertyChanged(PROPERTY_VALIDATE_CONNECTION_NO_SELECTED);
                }
            }
        }

        /// <summary>
        /// Same Yes/No pattern over OutputAppend: No selected means the output is not appended to
        /// an existing file.
        /// </summary>
        public bool AppendToFileYesSelected
        {
            get { return _connector.FileWriter.OutputAppend; }
            set
            {
                if (value && value != AppendToFileYesSelected)
                {
                    _connector.FileWriter.OutputAppend = true;

                    OnPropertyChanged(PROPERTY_APPEND_TO_FILE_NO_SELECTED);
                    OnPropertyChanged(PROPERTY_APPEND_TO_FILE_YES_SELECTED);
                }
            }
        }

        public bool AppendToFileNoSelected
        {
            get { return !_connector.FileWriter.OutputAppend; }
            set
            {
                if (value && value != AppendToFileNoSelected)
                {
                    _connector.FileWriter.OutputAppend = false;

                    OnPropertyChanged(PROPERTY_APPEND_TO_FILE_YES_SELECTED);
                    OnPropertyChanged(PROPERTY_APPEND_TO_FILE_NO_SELECTED);
                }
            }
        }

        /// <summary>
        /// Binary and ASCII form a pair over the single Binary flag: ASCII selected simply means
        /// Binary is false.
        /// </summary>
        public bool FileTypeBinarySelected
        {
            get { return _connector.FileWriter.Binary; }
            set
            {
                if (value && value != FileTypeBinarySelected)
                {
                    _connector.FileWriter.Binary = true;

                    OnPropertyChanged(PROPERTY_FILE_TYPE_ASCII_SELECTED);
                    OnPropertyChanged(PROPERTY_FILE_TYPE_BINARY_SELECTED);
                }
            }
        }

        public bool FileTypeASCIISelected
        {
            get { return !_connector.FileWriter.Binary; }
            set
            {
                if (value && value != FileTypeASCIISelected)
                {
                    _connector.FileWriter.Binary = false;

                    OnPropertyChanged(PROPERTY_FILE_TYPE_BINARY_SELECTED);
                    OnPropertyChanged(PROPERTY_FILE_TYPE_ASCII_SELECTED);
                }
            }
        }

        public FileEncodingType FileEncodingType
        {
            get { return _connector.FileWriter.CharsetEncoding; }
            set
            {
                // Writes and notifies only when the new encoding differs from the stored one.
                if (value != _connector.FileWriter.CharsetEncoding)
                {
                    _connector.FileWriter.CharsetEncoding = value;
                    OnPropertyChanged(PROPERTY_FILE_ENCODING_TYPE);
                }
            }
        }

        public string Template
        {
            get { return _connector.FileWriter.Template; }
            set
            {
                // Null becomes empty before the comparison, so setting null over an empty template
                // raises no notification.
                value = value ?? string.Empty;
                if (value != _connector.FileWriter.Template)
                {
                    _connector.FileWriter.Template = value;
                    OnPropertyChanged(PROPERTY_TEMPLATE);
                }
            }
        }

        /// <summary>
        /// Returns the shared static set rather than a per-instance copy, so every instance reports
        /// the same fourteen connector fields.
        /// </summary>
        public override HashSet<ConnectorPropertyType> Properties => PROPERTIES;

        /// <summary>
        /// Host is listed once even though it backs Directory, HostPrefix and HostSuffix; Scheme
        /// backs FileMethodType.
        /// </summary>
        public static HashSet<ConnectorPropertyType> PROPERTIES = new HashSet<ConnectorPropertyType>
        {
            ConnectorPropertyType.Scheme,
            ConnectorPropertyType.Host,
            ConnectorPropertyType.OutputPattern,
            ConnectorPropertyType.FTPAnonymous,
            ConnectorPropertyType.Username,
            ConnectorPropertyType.Password,
            ConnectorPropertyType.Timeout,
            ConnectorPropertyType.Secure,
            ConnectorPropertyType.Passive,
            ConnectorPropertyType.ValidateConnections,
            ConnectorPropertyType.OutputAppend,
            ConnectorPropertyType.Binary,
            ConnectorPropertyType.CharsetEncoding,
            ConnectorPropertyType.Template
        };

        #endregion Properties

        #region Public Methods

        #region Constructors

        public ConnectorFileWriterModel()
        {
            // A fresh Connector is tagged as a file writer, so the parameterless model starts with
            // a connector rather than a null _connector.
            _connector = new Connector
            {
                ConnectorType = ConnectorType.FileWriter
            };
        }

        public ConnectorFileWriterModel(Connector connector)
        {
            // A null argument falls back to the same new file-writer Connector the parameterless
            // constructor builds. A non-null one is used as given, with no check of its
            // ConnectorType.
            _connector = connector ?? new Connector
            {
                ConnectorType = ConnectorType.FileWriter
            };
        }

        #endregion Constructors

        #endregion Public Methods
    }
}
