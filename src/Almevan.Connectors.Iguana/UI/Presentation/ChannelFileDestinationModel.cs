/*
 * Presents the file-output and FTP settings of one ChannelDestination as change-notifying
 * properties, reading and writing straight through to _channel.ToFile so there is no second copy
 * to keep in step. Every setter follows one pattern: normalize the input (null strings become
 * empty, negative integers become zero), compare it with the stored value, and only on a
 * difference write it and call OnPropertyChanged with the matching name constant. Some name
 * constants are declared here and the rest come from ChannelFileModel for the overridden members.
 * GetObjectFromModel returns the same wrapped ChannelDestination, so every edit made through these
 * properties is already in that object.
 */
using System.Collections.Generic;

namespace Almevan.Connectors.Iguana.UI.Presentation {

    /// <summary>
    /// Destination-side counterpart of ChannelFileModel; every property maps to a Dst-prefixed
    /// member of the wrapped channel's ToFile settings.
    /// </summary>
    public class ChannelFileDestinationModel : ChannelFileModel {

        #region Fields

        /// <summary>
        /// Backing channel that every property reads and writes; both constructors assign it, so it
        /// is never null afterwards.
        /// </summary>
        private ChannelDestination _channel;

        #endregion

        #region Constructors

        /// <summary>
        /// Starts from a fresh ChannelDestination with whatever defaults that type gives its ToFile
        /// settings.
        /// </summary>
        public ChannelFileDestinationModel() {
            _channel = new ChannelDestination();
        }

        /// <summary>
        /// A null argument is replaced by a new ChannelDestination; otherwise the caller's instance
        /// itself is stored, so edits made here change that caller's object.
        /// </summary>
        public ChannelFileDestinationModel( ChannelDestination channelDestination ) {
            _channel = ( channelDestination != null ) ? channelDestination : new ChannelDestination();
        }

        #endregion

        #region Properties

        /// <summary>
        /// Normalizing null to empty before the comparison means assigning null while the directory
        /// is already empty writes nothing and raises no notification.
        /// </summary>
        public override string Directory {
            get { return _channel.ToFile.DstOutputDirectory; }
            set {
                value = ( value != null ) ? value : string.Empty;
                if ( value != _channel.ToFile.DstOutputDirectory ) {
                    _channel.ToFile.DstOutputDirectory = value;
                    OnPropertyChanged( PROPERTY_DIRECTORY );
                }
            }
        }

        /// <summary>
        /// Name passed to OnPropertyChanged; it matches the property name so that anything
        /// listening by name sees the change.
        /// </summary>
        public static string PROPERTY_MESSAGE_DESTINATION_TYPE = "MessageDestinationType";
        public MessageDestinationType MessageDestinationType {
            // The destination type is stored in DstWriteToSeparateFile; enum values are written as
            // given, with no range check.
            get { return _channel.ToFile.DstWriteToSeparateFile; }
            set {
                if ( value != _channel.ToFile.DstWriteToSeparateFile ) {
                    _channel.ToFile.DstWriteToSeparateFile = value;
                    OnPropertyChanged( PROPERTY_MESSAGE_DESTINATION_TYPE );
                }
            }
        }

        public static string PROPERTY_FILE = "File";
        /// <summary>
        /// Single output filename; null is stored as an empty string.
        /// </summary>
        public string File {
            get { return _channel.ToFile.DstSingleOutputFilename; }
            set {
                value = ( value != null ) ? value : string.Empty;
                if ( value != _channel.ToFile.DstSingleOutputFilename ) {
                    _channel.ToFile.DstSingleOutputFilename = value;
                    OnPropertyChanged( PROPERTY_FILE );
                }
            }
        }

        public static string PROPERTY_FILE_ID_TYPE = "FileIDType";
        /// <summary>
        /// The file ID type is stored as given and notifies only when the value actually differs.
        /// </summary>
        public FileIDType FileIDType {
            get { return _channel.ToFile.DstFileIdType; }
            set {
                if ( value != _channel.ToFile.DstFileIdType ) {
                    _channel.ToFile.DstFileIdType = value;
                    OnPropertyChanged( PROPERTY_FILE_ID_TYPE );
                }
            }
        }

        public static string PROPERTY_PADDED_DIGITS = "PaddedDigits";
        /// <summary>
        /// Negative counts are clamped: setting -3 stores 0, and if 0 is already stored no
        /// notification is raised; there is no upper bound.
        /// </summary>
        public int PaddedDigits {
            get { return _channel.ToFile.DstCountOfPaddedDigit; }
            set {
                value = ( value >= 0 ) ? value : 0;
                if ( value != _channel.ToFile.DstCountOfPaddedDigit ) {
                    _channel.ToFile.DstCountOfPaddedDigit = value;
                    OnPropertyChanged( PROPERTY_PADDED_DIGITS );
                }
            }
        }

        public static string PROPERTY_NEXT_FILE_INDEX = "NextFileIndex";
        /// <summary>
        /// Same clamping as PaddedDigits: negative indexes become 0, and any non-negative value is
        /// stored unchanged.
        /// </summary>
        public int NextFileIndex {
            get { return _channel.ToFile.DstNextFileIndex; }
            set {
                value = ( value >= 0 ) ? value : 0;
                if ( value != _channel.ToFile.DstNextFileIndex ) {
                    _channel.ToFile.DstNextFileIndex = value;
                    OnPropertyChanged( PROPERTY_NEXT_FILE_INDEX );
                }
            }
        }

        public static string PROPERTY_OUTPUT_FILE_MASK = "OutputFileMask";
        /// <summary>
        /// The mask string is stored verbatim apart from null becoming empty; nothing here checks
        /// its syntax.
        /// </summary>
        public string OutputFileMask {
            get { return _channel.ToFile.DstOutputFilenameMask; }
            set {
                value = ( value != null ) ? value : string.Empty;
                if ( value != _channel.ToFile.DstOutputFilenameMask ) {
                    _channel.ToFile.DstOutputFilenameMask = value;
                    OnPropertyChanged( PROPERTY_OUTPUT_FILE_MASK );
                }
            }
        }

        public static string PROPERTY_TEMP_FILE_EXTENSION = "TempFileExtension";
        /// <summary>
        /// Temporary file extension text, with null normalized to empty before the comparison.
        /// </summary>
        public string TempFileExtension {
            get { return _channel.ToFile.DstTemporaryFileExtensions; }
            set {
                value = ( value != null ) ? value : string.Empty;
                if ( value != _channel.ToFile.DstTemporaryFileExtensions ) {
                    _channel.ToFile.DstTemporaryFileExtensions = value;
                    OnPropertyChanged( PROPERTY_TEMP_FILE_EXTENSION );
                }
            }
        }

        /// <summary>
        /// Overrides the base encoding property so it reads and writes DstEncoding, notifying under
        /// the base class's name constant.
        /// </summary>
        public override FileEncodingType FileEncodingType {
            get { return _channel.ToFile.DstEncoding; }
            set {
                if ( value != _channel.ToFile.DstEncoding ) {
                    _channel.ToFile.DstEncoding = value;
                    OnPropertyChanged( PROPERTY_FILE_ENCODING_TYPE );
                }
            }
        }

        public static string PROPERTY_ESCAPE_8_BIT_CHARS = "Escape8BitChars";
        /// <summary>
        /// Plain flag mapped to DstEscape; it is stored independently of the escape-method choice
        /// below.
        /// </summary>
        public bool Escape8BitChars {
            get { return _channel.ToFile.DstEscape; }
            set {
                if ( value != _channel.ToFile.DstEscape ) {
                    _channel.ToFile.DstEscape = value;
                    OnPropertyChanged( PROPERTY_ESCAPE_8_BIT_CHARS );
                }
            }
        }

        public static string PROPERTY_ESCAPE_CHARACTER_METHOD_TYPE_AUTOMATICALLY_SELECTED = "EscapeCharacterMethodTypeAutomaticallySelected";
        /// <summary>
        /// One half of a radio-button pair that shares DstEscapeMethod. Setting false does nothing;
        /// setting true while Specific is selected stores Automatically and notifies both names,
        /// because the Specific getter has flipped to false as well. If the method holds neither
        /// value, both getters return false.
        /// </summary>
        public bool EscapeCharacterMethodTypeAutomaticallySelected {
            get { return _channel.ToFile.DstEscapeMethod == EscapeCharacterMethodType.Automatically; }
            set {
                // The value check makes a false assignment a no-op, so the selection can only be
                // moved by setting the other property to true.
                if ( value && ( value != EscapeCharacterMethodTypeAutomaticallySelected ) ) {
                    _channel.ToFile.DstEscapeMethod = EscapeCharacterMethodType.Automatically;
                    OnPropertyChanged( PROPERTY_ESCAPE_CHARACTER_METHOD_TYPE_SPECIFIC_SELECTED );
                    OnPropertyChanged( PROPERTY_ESCAPE_CHARACTER_METHOD_TYPE_AUTOMATICALLY_SELECTED );
                }
            }
        }

        public static string PROPERTY_ESCAPE_CHARACTER_METHOD_TYPE_SPECIFIC_SELECTED = "EscapeCharacterMethodTypeSpecificSelected";
        /// <summary>
        /// Mirror of the Automatically selector: setting true while Automatically is selected
        /// stores Specific and raises both notifications, the partner's name first and then its
        /// own.
        /// </summary>
        public bool EscapeCharacterMethodTypeSpecificSelected {
            get { return _channel.ToFile.DstEscapeMethod == EscapeCharacterMethodType.Specific; }
            set {
                if ( value && ( value != EscapeCharacterMethodTypeSpecificSelected ) ) {
                    _channel.ToFile.DstEscapeMethod = EscapeCharacterMethodType.Specific;
                    OnPropertyChanged( PROPERTY_ESCAPE_CHARACTER_METHOD_TYPE_AUTOMATICALLY_SELECTED );
                    OnPropertyChanged( PROPERTY_ESCAPE_CHARACTER_METHOD_TYPE_SPECIFIC_SELECTED );
                }
            }
        }

        public static string PROPERTY_ESCAPE_CHAR = "EscapeChar";
        /// <summary>
        /// Escape character text; null becomes empty, and no length is enforced, so any string is
        /// stored.
        /// </summary>
        public string EscapeChar {
            get { return _channel.ToFile.DstEscapeChar; }
            set {
                value = ( value != null ) ? value : string.Empty;
                if ( value != _channel.ToFile.DstEscapeChar ) {
                    _channel.ToFile.DstEscapeChar = value;
                    OnPropertyChanged( PROPERTY_ESCAPE_CHAR );
                }
            }
        }

        /// <summary>
        /// Overrides the base flag and writes DstUseFtp; the FTP fields below keep their values
        /// whether this is on or off.
        /// </summary>
        public override bool UseFTP {
            get { return _channel.ToFile.DstUseFtp; }
            set {
                if ( value != _channel.ToFile.DstUseFtp ) {
                    _channel.ToFile.DstUseFtp = value;
                    OnPropertyChanged( PROPERTY_USE_FTP );
                }
            }
        }

        /// <summary>
        /// The protocol also decides which backing field FTPPrivateKeyFile reads and writes, but
        /// this setter notifies only its own name.
        /// </summary>
        public override FTPProtocolType FTPProtocolType {
            get { return _channel.ToFile.DstFtpProtocol; }
            set {
                if ( value != _channel.ToFile.DstFtpProtocol ) {
                    _channel.ToFile.DstFtpProtocol = value;
                    OnPropertyChanged( PROPERTY_FTP_PROTOCOL_TYPE );
                }
            }
        }

        /// <summary>
        /// The authentication choice is stored in DstFtpSecureShellPasswordAuthentication as given.
        /// </summary>
        public override AuthenticationType FTPAuthenticationType {
            get { return _channel.ToFile.DstFtpSecureShellPasswordAuthentication; }
            set {
                if ( value != _channel.ToFile.DstFtpSecureShellPasswordAuthentication ) {
                    _channel.ToFile.DstFtpSecureShellPasswordAuthentication = value;
                    OnPropertyChanged( PROPERTY_FTP_AUTHENTICATION_TYPE );
                }
            }
        }

        /// <summary>
        /// Server name or address, with null normalized to empty.
        /// </summary>
        public override string FTPServer {
            get { return _channel.ToFile.DstFtpServer; }
            set {
                value = ( value != null ) ? value : string.Empty;
                if ( value != _channel.ToFile.DstFtpServer ) {
                    _channel.ToFile.DstFtpServer = value;
                    OnPropertyChanged( PROPERTY_FTP_SERVER );
                }
            }
        }

        /// <summary>
        /// Negative ports are clamped to 0; there is no upper bound, so a value such as 70000 is
        /// stored as given.
        /// </summary>
        public override int FTPPort {
            get { return _channel.ToFile.DstFtpPort; }
            set {
                value = ( value >= 0 ) ? value : 0;
                if ( value != _channel.ToFile.DstFtpPort ) {
                    _channel.ToFile.DstFtpPort = value;
                    OnPropertyChanged( PROPERTY_FTP_PORT );
                }
            }
        }

        /// <summary>
        /// Username, with null normalized to empty before the comparison.
        /// </summary>
        public override string FTPUsername {
            get { return _channel.ToFile.DstFtpUsername; }
            set {
                value = ( value != null ) ? value : string.Empty;
                if ( value != _channel.ToFile.DstFtpUsername ) {
                    _channel.ToFile.DstFtpUsername = value;
                    OnPropertyChanged( PROPERTY_FTP_USERNAME );
                }
            }
        }

        /// <summary>
        /// The password is stored in ToFile exactly as supplied, apart from null becoming empty.
        /// </summary>
        public override string FTPPassword {
            get { return _channel.ToFile.DstFtpPassword; }
            set {
                value = ( value != null ) ? value : string.Empty;
                if ( value != _channel.ToFile.DstFtpPassword ) {
                    _channel.ToFile.DstFtpPassword = value;
                    OnPropertyChanged( PROPERTY_FTP_PASSWORD );
                }
            }
        }

        /// <summary>
        /// Host-fingerprint check flag; it is stored separately from the fingerprint text.
        /// </summary>
        public override bool FTPVerifyHostFingerprint {
            get { return _channel.ToFile.DstFtpSecureShellVerifyHostFingerprint; }
            set {
                if ( value != _channel.ToFile.DstFtpSecureShellVerifyHostFingerprint ) {
                    _channel.ToFile.DstFtpSecureShellVerifyHostFingerprint = value;
                    OnPropertyChanged( PROPERTY_FTP_VERIFY_HOST_FINGERPRINT );
                }
            }
        }

        /// <summary>
        /// Expected host fingerprint text, with null normalized to empty.
        /// </summary>
        public override string FTPHostFingerprint {
            get { return _channel.ToFile.DstFtpSecureShellHostFingerprint; }
            set {
                value = ( value != null ) ? value : string.Empty;
                if ( value != _channel.ToFile.DstFtpSecureShellHostFingerprint ) {
                    _channel.ToFile.DstFtpSecureShellHostFingerprint = value;
                    OnPropertyChanged( PROPERTY_FTP_HOST_FINGERPRINT );
                }
            }
        }

        /// <summary>
        /// Remote path, with null normalized to empty.
        /// </summary>
        public override string FTPPath {
            get { return _channel.ToFile.DstFtpPath; }
            set {
                value = ( value != null ) ? value : string.Empty;
                if ( value != _channel.ToFile.DstFtpPath ) {
                    _channel.ToFile.DstFtpPath = value;
                    OnPropertyChanged( PROPERTY_FTP_PATH );
                }
            }
        }

        /// <summary>
        /// Certificate file path stored in DstFtpSslCertificateKeyFile.
        /// </summary>
        public override string FTPCertificateFile {
            get { return _channel.ToFile.DstFtpSslCertificateKeyFile; }
            set {
                value = ( value != null ) ? value : string.Empty;
                if ( value != _channel.ToFile.DstFtpSslCertificateKeyFile ) {
                    _channel.ToFile.DstFtpSslCertificateKeyFile = value;
                    OnPropertyChanged( PROPERTY_FTP_CERTIFICATE_FILE );
                }
            }
        }

        public override string FTPPrivateKeyFile {
            get {
                // A single UI property backed by two fields chosen by the current protocol: FTPS
                // reads the SSL private key file, SFTP reads the secure-shell one, and any other
                // protocol yields an empty string. Because the two values are kept separately,
                // switching protocol back and forth leaves each one intact.
                return ( FTPProtocolType == FTPProtocolType.FTPS ) ? _channel.ToFile.DstFtpSslPrivateKeyFile :
                       ( ( FTPProtocolType == FTPProtocolType.SFTP ) ? _channel.ToFile.DstFtpSecureShellPrivateKeyFile : string.Empty );
            }
            // The write goes only to the field for the current protocol. Under any protocol other
            // than FTPS or SFTP the assignment is dropped with no notification, so the protocol
            // must be set before this value.
            set {
                value = ( value != null ) ? value : string.Empty;
                // The value is compared with the field for the active protocol, so the same path
                // may already be stored under the other protocol and still count as a change here.
                if ( ( FTPProtocolType == FTPProtocolType.FTPS ) && ( value != _channel.ToFile.DstFtpSslPrivateKeyFile ) ) {
                    _channel.ToFile.DstFtpSslPrivateKeyFile = value;
                    OnPropertyChanged( PROPERTY_FTP_PRIVATE_KEY_FILE );
                }
                else if ( ( FTPProtocolType == FTPProtocolType.SFTP ) && ( value != _channel.ToFile.DstFtpSecureShellPrivateKeyFile ) ) {
                    _channel.ToFile.DstFtpSecureShellPrivateKeyFile = value;
                    OnPropertyChanged( PROPERTY_FTP_PRIVATE_KEY_FILE );
                }
            }
        }

        /// <summary>
        /// Unlike the private key, the public key file is not gated on the protocol and is always
        /// written to the secure-shell field.
        /// </summary>
        public override string FTPPublicKeyFile {
            get { return _channel.ToFile.DstFtpSecureShellPublicKeyFile; }
            set {
                value = ( value != null ) ? value : string.Empty;
                if ( value != _channel.ToFile.DstFtpSecureShellPublicKeyFile ) {
                    _channel.ToFile.DstFtpSecureShellPublicKeyFile = value;
                    OnPropertyChanged( PROPERTY_FTP_PUBLIC_KEY_FILE );
                }
            }
        }

        /// <summary>
        /// Peer-verification flag mapped to DstFtpSslVerifyPeer.
        /// </summary>
        public override bool FTPVerifyPeer {
            get { return _channel.ToFile.DstFtpSslVerifyPeer; }
            set {
                if ( value != _channel.ToFile.DstFtpSslVerifyPeer ) {
                    _channel.ToFile.DstFtpSslVerifyPeer = value;
                    OnPropertyChanged( PROPERTY_FTP_VERIFY_PEER );
                }
            }
        }

        /// <summary>
        /// Certificate authority file path, with null normalized to empty.
        /// </summary>
        public override string FTPCertificateAuthorityFile {
            get { return _channel.ToFile.DstFtpSslCertificateAuthorityFile; }
            set {
                value = ( value != null ) ? value : string.Empty;
                if ( value != _channel.ToFile.DstFtpSslCertificateAuthorityFile ) {
                    _channel.ToFile.DstFtpSslCertificateAuthorityFile = value;
                    OnPropertyChanged( PROPERTY_FTP_CERTIFICATE_AUTHORITY_FILE );
                }
            }
        }

        public static string PROPERTY_FTP_USE_REMOTE_TEMP_FILE = "FTPUseRemoteTempFile";
        /// <summary>
        /// Flag mapped to DstFtpUseRemoteTempFile, with its name constant declared in this class.
        /// </summary>
        public bool FTPUseRemoteTempFile {
            get { return _channel.ToFile.DstFtpUseRemoteTempFile; }
            set {
                if ( value != _channel.ToFile.DstFtpUseRemoteTempFile ) {
                    _channel.ToFile.DstFtpUseRemoteTempFile = value;
                    OnPropertyChanged( PROPERTY_FTP_USE_REMOTE_TEMP_FILE );
                }
            }
        }

        public override MaxReconnectsType FTPMaxReconnectsType {
            // The reconnect mode is stored in DstFtpMaxReconnectsChoiceBox, separately from the
            // numeric FTPMaxReconnects count.
            get { return _channel.ToFile.DstFtpMaxReconnectsChoiceBox; }
            set {
                if ( value != _channel.ToFile.DstFtpMaxReconnectsChoiceBox ) {
                    _channel.ToFile.DstFtpMaxReconnectsChoiceBox = value;
                    OnPropertyChanged( PROPERTY_FTP_MAX_RECONNECTS_TYPE );
                }
            }
        }

        /// <summary>
        /// Negative counts are clamped to 0 before the comparison.
        /// </summary>
        public override int FTPMaxReconnects {
            get { return _channel.ToFile.DstFtpMaxReconnects; }
            set {
                value = ( value >= 0 ) ? value : 0;
                if ( value != _channel.ToFile.DstFtpMaxReconnects ) {
                    _channel.ToFile.DstFtpMaxReconnects = value;
                    OnPropertyChanged( PROPERTY_FTP_MAX_RECONNECTS );
                }
            }
        }

        /// <summary>
        /// Negative intervals are clamped to 0; the unit is whatever DstFtpReconnectInterval uses,
        /// and this code does not convert it.
        /// </summary>
        public override int FTPReconnectInterval {
            get { return _channel.ToFile.DstFtpReconnectInterval; }
            set {
                value = ( value >= 0 ) ? value : 0;
                if ( value != _channel.ToFile.DstFtpReconnectInterval ) {
                    _channel.ToFile.DstFtpReconnectInterval = value;
                    OnPropertyChanged( PROPERTY_FTP_RECONNECT_INTERVAL );
                }
            }
        }

        public static string PROPERTY_FTP_KEEP_LOCAL_FILES = "FTPKeepLocalFiles";
        /// <summary>
        /// Flag mapped to DstKeepLocalFile.
        /// </summary>
        public bool FTPKeepLocalFiles {
            get { return _channel.ToFile.DstKeepLocalFile; }
            set {
                if ( value != _channel.ToFile.DstKeepLocalFile ) {
                    _channel.ToFile.DstKeepLocalFile = value;
                    OnPropertyChanged( PROPERTY_FTP_KEEP_LOCAL_FILES );
                }
            }
        }

        public static string PROPERTY_FTP_OVERWRITE_TYPE = "FTPOverwriteType";
        /// <summary>
        /// Exposed as FTPOverwriteType but stored in DstFtpOverride as an FTPOverrideType value.
        /// </summary>
        public FTPOverrideType FTPOverwriteType {
            get { return _channel.ToFile.DstFtpOverride; }
            set {
                if ( value != _channel.ToFile.DstFtpOverride ) {
                    _channel.ToFile.DstFtpOverride = value;
                    OnPropertyChanged( PROPERTY_FTP_OVERWRITE_TYPE );
                }
            }
        }

        /// <summary>
        /// Returns the shared static PROPERTIES set itself, so every instance hands out the same
        /// HashSet object.
        /// </summary>
        public override HashSet<ChannelPropertyType> Properties {
            get { return PROPERTIES; }
        }

        #endregion

        #region Methods

        /// <summary>
        /// The 33 channel setting identifiers this model covers. Both private key identifiers are
        /// listed even though one FTPPrivateKeyFile property fronts them, and DstOutputDirectory,
        /// which Directory writes, is not among them.
        /// </summary>
        public static HashSet<ChannelPropertyType> PROPERTIES = new HashSet<ChannelPropertyType> {
            ChannelPropertyType.DstWriteToSeparateFile,
            ChannelPropertyType.DstSingleOutputFilename,
            ChannelPropertyType.DstFileIdType,
            ChannelPropertyType.DstCountOfPaddedDigit,
            ChannelPropertyType.DstNextFileIndex,
            ChannelPropertyType.DstOutputFilenameMask,
            ChannelPropertyType.DstTemporaryFileExtensions,
            ChannelPropertyType.DstEncoding,
            ChannelPropertyType.DstEscape,
            ChannelPropertyType.DstEscapeMethod,
            ChannelPropertyType.DstEscapeChar,
            ChannelPropertyType.DstUseFtp,
            ChannelPropertyType.DstFtpProtocol,
            ChannelPropertyType.DstFtpSecureShellPasswordAuthentication,
            ChannelPropertyType.DstFtpServer,
            ChannelPropertyType.DstFtpPort,
            ChannelPropertyType.DstFtpUsername,
            ChannelPropertyType.DstFtpPassword,
            ChannelPropertyType.DstFtpSecureShellVerifyHostFingerprint,
            ChannelPropertyType.DstFtpSecureShellHostFingerprint,
            ChannelPropertyType.DstFtpPath,
            ChannelPropertyType.DstFtpSslCertificateKeyFile,
            ChannelPropertyType.DstFtpSslPrivateKeyFile,
            ChannelPropertyType.DstFtpSecureShellPrivateKeyFile,
            ChannelPropertyType.DstFtpSecureShellPublicKeyFile,
            ChannelPropertyType.DstFtpSslVerifyPeer,
            ChannelPropertyType.DstFtpSslCertificateAuthorityFile,
            ChannelPropertyType.DstFtpUseRemoteTempFile,
            ChannelPropertyType.DstFtpMaxReconnectsChoiceBox,
            ChannelPropertyType.DstFtpMaxReconnects,
            ChannelPropertyType.DstFtpReconnectInterval,
            ChannelPropertyType.DstKeepLocalFile,
            ChannelPropertyType.DstFtpOverride
        };

        /// <summary>
        /// Returns the wrapped channel itself rather than a copy, so it already holds every change
        /// made through the properties.
        /// </summary>
        public override object GetObjectFromModel() { return _channel; }
        #endregion
    }
}
