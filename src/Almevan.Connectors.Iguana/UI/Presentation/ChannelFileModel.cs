/*
 * Declares the settings shared by file sources and file destinations as abstract properties: a
 * local directory, a file encoding and a group of FTP connection options. The two subclasses
 * supply the storage behind these properties. The class also answers ChannelBaseModel's source and
 * destination questions by testing its own runtime type. The PROPERTY_ strings are names for
 * PropertyChanged notifications about these properties.
 */
namespace Almevan.Connectors.Iguana.UI.Presentation
{
    /// <summary>
    /// Presentation model shared by the file source and file destination of a channel (local directory, encoding and FTP settings).
    /// </summary>
    public abstract class ChannelFileModel : ChannelBaseModel
    {
        #region Constants

        /// <summary>
        /// Each string equals the name of the property it stands for, which name-based binding uses
        /// to find the property to refresh. Renaming a property means changing its string too.
        /// </summary>
        public static string PROPERTY_DIRECTORY = "Directory";
        public static string PROPERTY_FILE_ENCODING_TYPE = "FileEncodingType";
        public static string PROPERTY_USE_FTP = "UseFTP";
        public static string PROPERTY_FTP_PROTOCOL_TYPE = "FTPProtocolType";
        public static string PROPERTY_FTP_AUTHENTICATION_TYPE = "FTPAuthenticationType";
        public static string PROPERTY_FTP_SERVER = "FTPServer";
        public static string PROPERTY_FTP_PORT = "FTPPort";
        public static string PROPERTY_FTP_USERNAME = "FTPUsername";
        public static string PROPERTY_FTP_PASSWORD = "FTPPassword";
        public static string PROPERTY_FTP_VERIFY_HOST_FINGERPRINT = "FTPVerifyHostFingerprint";
        public static string PROPERTY_FTP_HOST_FINGERPRINT = "FTPHostFingerprint";
        public static string PROPERTY_FTP_PATH = "FTPPath";
        public static string PROPERTY_FTP_CERTIFICATE_FILE = "FTPCertificateFile";
        public static string PROPERTY_FTP_PRIVATE_KEY_FILE = "FTPPrivateKeyFile";
        public static string PROPERTY_FTP_PUBLIC_KEY_FILE = "FTPPublicKeyFile";
        public static string PROPERTY_FTP_VERIFY_PEER = "FTPVerifyPeer";
        public static string PROPERTY_FTP_CERTIFICATE_AUTHORITY_FILE = "FTPCertificateAuthorityFile";
        public static string PROPERTY_FTP_MAX_RECONNECTS_TYPE = "FTPMaxReconnectsType";
        public static string PROPERTY_FTP_MAX_RECONNECTS = "FTPMaxReconnects";
        public static string PROPERTY_FTP_RECONNECT_INTERVAL = "FTPReconnectInterval";

        #endregion

        #region Properties

        /// <summary>
        /// Answered by a type test, so a subclass that is neither ChannelFileSourceModel nor
        /// ChannelFileDestinationModel reports false for both.
        /// </summary>
        public override bool IsSourceChannel
        {
            get { return this is ChannelFileSourceModel; }
        }

        public override bool IsDestinationChannel
        {
            get { return this is ChannelFileDestinationModel; }
        }

        public abstract string Directory { get; set; }

        public abstract FileEncodingType FileEncodingType { get; set; }

        /// <summary>
        /// UseFTP, FTPVerifyHostFingerprint and FTPVerifyPeer are the only boolean settings. The
        /// other FTP members hold server, credential, path and certificate or key file values.
        /// </summary>
        public abstract bool UseFTP { get; set; }

        public abstract FTPProtocolType FTPProtocolType { get; set; }

        public abstract AuthenticationType FTPAuthenticationType { get; set; }

        public abstract string FTPServer { get; set; }

        public abstract int FTPPort { get; set; }

        public abstract string FTPUsername { get; set; }

        public abstract string FTPPassword { get; set; }

        public abstract bool FTPVerifyHostFingerprint { get; set; }

        public abstract string FTPHostFingerprint { get; set; }

        public abstract string FTPPath { get; set; }

        public abstract string FTPCertificateFile { get; set; }

        public abstract string FTPPrivateKeyFile { get; set; }

        public abstract string FTPPublicKeyFile { get; set; }

        public abstract bool FTPVerifyPeer { get; set; }

        public abstract string FTPCertificateAuthorityFile { get; set; }

        /// <summary>
        /// This trio matches the database models' MaxReconnectsType, MaxReconnects and
        /// ReconnectInterval, scoped here to the FTP connection.
        /// </summary>
        public abstract MaxReconnectsType FTPMaxReconnectsType { get; set; }

        public abstract int FTPMaxReconnects { get; set; }

        public abstract int FTPReconnectInterval { get; set; }

        #endregion
    }
}
